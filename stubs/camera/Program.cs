// Stand-in for the IP camera device (not part of the program): a small HTTP server on 127.0.0.1, one
// port per camera, speaking what CameraManagement.Camera sends (Basic auth as user "guest", index.html
// with the NOBSESS cookie, liveimg.cgi frames it draws with the 16/32-byte footer, alarm buffering,
// the cgi-bin settings pages and their writes, clock_set.cgi, opecmd.cgi, post_audio.cgi), and
// answering the UDP camera search on a port of 127.0.0.1.
//
// Usage: mono stubs/camera/bin/CameraStub.exe --port P [--port P2 ...] [options]
//   --password PW       password of user "guest" (default empty)
//   --set NAME=VALUE    starting value of a settings item on every camera (e.g. --set model_zoom=255)
//   --alarm-file PATH   an alarm is raised on a camera each time PATH is created or touched
//                       ("{port}" in PATH is replaced by the camera's port)
//   --alarm-frames N    images in one alarm buffer download (default 10)
//   --log PATH          one line per request received
//   --search-port P     answer the UDP camera search on 127.0.0.1:P; replies go to the sender's
//                       address, port --search-reply-port (default 10000)
// Without credentials: GET /stub/last?path=opecmd.cgi (last request to that name on this port),
// GET /stub/values (the values this camera holds).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NAudio.Codecs;

namespace CameraStub
{
	/// <summary>One item of a settings page: kind input/hidden/select/radio, options as "0-6" or "0,1,255".</summary>
	class Field
	{
		public string Page, Kind, Name, Default, Options;
		public Field(string page, string kind, string name, string def, string options)
		{
			Page = page; Kind = kind; Name = name; Default = def; Options = options;
		}
	}

	/// <summary>What one camera holds.</summary>
	class Cam
	{
		public int No, Port;
		public Dictionary<string, string> Values = new Dictionary<string, string>();
		public Dictionary<string, string> Last = new Dictionary<string, string>();
		public TimeSpan ClockOffset;
		public DateTime LastFrame = DateTime.MinValue;
		public long Frames, AudioBytes;
		// Alarm file stamp already downloaded, stamp being reported on live frames and its time,
		// stamp and start time of the alarm buffer being downloaded.
		public DateTime AlarmHandled, AlarmStamp, AlarmTime, RunStamp, RunTime;

		public DateTime Now { get { return DateTime.UtcNow + ClockOffset; } }
		public string V(string name)
		{
			lock (this) { string v; return Values.TryGetValue(name, out v) ? v : ""; }
		}
		public int I(string name, int def, int max)
		{
			int v;
			return int.TryParse(V(name), out v) && v >= 0 && v <= max ? v : def;
		}
		public bool Pal { get { return V("tv_format") == "1"; } }
		public byte[] Mac()
		{
			return Enumerable.Range(1, 6).Select(k => Convert.ToByte(V("mac" + k), 16)).ToArray();
		}
	}

	static class Program
	{
		static readonly Field[] Fields = {
			new Field("cam_set", "input", "title", "CAM{n}", ""),
			new Field("cam_set", "select", "tv_format", "0", "0,1"),
			new Field("cam_set", "select", "model_zoom", "0", "0-3,255"),
			new Field("cam_set", "select", "model", "1", "0-2"),
			new Field("cam_set", "select", "model_codec", "0", "0-2"),
			new Field("cam_set", "select", "ptz_status", "0", "0,1"),
			new Field("cam_set", "select", "audio_hz", "0", "0-6"),
			new Field("cam_set", "select", "audio_bitnum", "1", "0,1"),
			new Field("cam_set", "select", "audio_codec", "0", "0-7"),
			new Field("cam_set", "select", "model_audio", "0", "0,1"),
			new Field("cam_set", "select", "definition", "0", "0,1"),
			new Field("cam_set", "input", "jpeg_footer_size", "", ""),
			new Field("cam_set", "select", "resolution_type", "0", "0,1"),
			new Field("cam_set", "select", "model_audio_protocol", "1", "0,1"),
			new Field("cam_set", "select", "stream_default", "1", "0,1"),
			new Field("cam_set", "select", "main_body_sw", "0", "0,1"),
			new Field("cam_set", "input", "mac1", "02", ""),
			new Field("cam_set", "input", "mac2", "00", ""),
			new Field("cam_set", "input", "mac3", "7F", ""),
			new Field("cam_set", "input", "mac4", "00", ""),
			new Field("cam_set", "input", "mac5", "{porthi}", ""),
			new Field("cam_set", "input", "mac6", "{portlo}", ""),
			new Field("record_set", "select", "record_sw", "1", "0,1"),
			new Field("record_set", "select", "normal_resol", "1", "0-6"),
			new Field("record_set", "select", "normal_quality", "2", "0-5"),
			new Field("record_set", "select", "normal_audio", "0", "0,1"),
			new Field("record_set", "select", "alarm_resol", "1", "0-6"),
			new Field("record_set", "select", "alarm_quality", "2", "0-4"),
			new Field("record_set", "select", "Content", "0", "0-11"),
			new Field("record_set", "select", "buffering_area", "0", "0-5"),
			new Field("record_set", "select", "buffering_rate", "4", "0-6"),
			new Field("record_set", "select", "alarm_duration", "0", "0-11"),
			new Field("record_set", "select", "alarm_audio", "0", "0,1"),
			new Field("record_set", "select", "pre_alarm", "0", "0,1"),
			new Field("record_set", "input", "Content_ex_sd", "", ""),
			new Field("record_set", "hidden", "alarm_pack_set", "1", ""),
			new Field("codec_stream", "select", "dffc", "0", "0,1"),
			new Field("codec_stream", "select", "h264_resol", "1", "0-4"),
			new Field("codec_stream", "select", "h264_quality", "2", "0-5"),
			new Field("codec_stream", "select", "h264_frame_rate", "0", "0-3"),
			new Field("codec_stream", "select", "h264_protocol", "1", "0,1"),
			new Field("codec_stream", "input", "uni_port", "50000", ""),
			new Field("codec_stream", "hidden", "rtsp_rtp", "0", ""),
			new Field("codec_stream", "hidden", "rtsp_port", "554", ""),
			new Field("codec_stream", "hidden", "rtsp_uri", "", ""),
			new Field("codec_stream", "select", "mul_set", "0", "0,1"),
			new Field("codec_stream", "input", "mul_ip1", "239", ""),
			new Field("codec_stream", "input", "mul_ip2", "192", ""),
			new Field("codec_stream", "input", "mul_ip3", "0", ""),
			new Field("codec_stream", "input", "mul_ip4", "{n}", ""),
			new Field("codec_stream", "input", "mul_port", "37004", ""),
			new Field("aspect", "radio", "aspect_ratio", "0", "0-3"),
			new Field("audio", "select", "snd_send", "0", "0-2"),
			new Field("audio", "select", "snd_recv", "1", "0,1"),
			new Field("audio", "select", "snd_mute_pt", "0", "0,1"),
			new Field("audio", "select", "snd_mute_z", "0", "0,1"),
			new Field("audio", "select", "mic_gain", "3", "0-7"),
			new Field("audio", "select", "filter", "0", "0-2"),
			new Field("audio", "select", "snd_vol", "1", "0-3"),
			new Field("audio", "input", "unicast_port", "34341", ""),
			// Network address, changed by the camera search (not a page).
			new Field("net", "hidden", "ip", "127.0.0.1", ""),
			new Field("net", "hidden", "mask", "255.0.0.0", ""),
			new Field("net", "hidden", "gateway", "127.0.0.1", ""),
		};
		static readonly int[] Widths = { 180, 360, 720, 640, 720, 640, 720 };
		static readonly int[] HeightsNtsc = { 120, 240, 240, 480, 480, 480, 480 };
		static readonly int[] HeightsPal = { 144, 288, 288, 576, 576, 576, 576 };
		static readonly int[] JpegQuality = { 30, 45, 60, 75, 90, 75 };
		static readonly double[] RatesNtsc = { 1, 2, 3, 5, 10, 15, 30 };
		static readonly double[] RatesPal = { 1, 2, 3, 5, 8, 12.5, 25 };
		static readonly int[] AudioHz = { 8000, 12000, 16000, 24000, 32000, 44100, 48000 };

		static readonly Dictionary<int, Cam> Cams = new Dictionary<int, Cam>();
		static string Password = "", AlarmFile;
		static int AlarmFrames = 10;
		static StreamWriter Log;
		static readonly ImageCodecInfo JpegCodec = ImageCodecInfo.GetImageEncoders().First(e => e.MimeType == "image/jpeg");

		static int Main(string[] args)
		{
			var ports = new List<int>();
			var sets = new List<string>();
			int searchPort = 0, replyPort = 10000;
			try
			{
				for (int i = 0; i < args.Length; i += 2)
				{
					string v = args[i + 1];
					switch (args[i])
					{
						case "--port": ports.Add(int.Parse(v)); break;
						case "--password": Password = v; break;
						case "--set": if (!v.Contains("=")) throw new FormatException(v); sets.Add(v); break;
						case "--alarm-file": AlarmFile = v; break;
						case "--alarm-frames": AlarmFrames = int.Parse(v); break;
						case "--log": Log = new StreamWriter(v, true) { AutoFlush = true }; break;
						case "--search-port": searchPort = int.Parse(v); break;
						case "--search-reply-port": replyPort = int.Parse(v); break;
						default: throw new FormatException(args[i]);
					}
				}
			}
			catch (Exception)
			{
				ports.Clear();
			}
			if (ports.Count == 0)
			{
				Console.Error.WriteLine("usage: mono CameraStub.exe --port P [--port P2 ...] [--password PW] [--set NAME=VALUE]\n"
					+ "  [--alarm-file PATH(with {port})] [--alarm-frames N] [--log PATH] [--search-port P [--search-reply-port P]]");
				return 2;
			}

			var listener = new HttpListener();
			foreach (int port in ports)
			{
				var cam = new Cam { No = Cams.Count + 1, Port = port };
				foreach (Field f in Fields)
					cam.Values[f.Name] = f.Default.Replace("{n}", cam.No.ToString())
						.Replace("{porthi}", (port >> 8).ToString("X2")).Replace("{portlo}", (port & 0xFF).ToString("X2"));
				foreach (string s in sets)
					cam.Values[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
				// The talk audio of non-HTTP models arrives over UDP at the port audio.cgi gives (unicast_port).
				var audio = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
				cam.Values["unicast_port"] = ((IPEndPoint)audio.Client.LocalEndPoint).Port.ToString();
				new Thread(() => ReceiveAudio(cam, audio)) { IsBackground = true }.Start();
				Cams[port] = cam;
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			}
			listener.Start();
			// Alarm buffer items wait for their time on a pool thread while live frames go on.
			ThreadPool.SetMinThreads(16, 16);
			if (searchPort != 0)
			{
				var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, searchPort));
				new Thread(() => Search(udp, replyPort)) { IsBackground = true }.Start();
			}
			Console.WriteLine("camera stand-in listening on " + string.Join(" ", ports.Select(p => "http://127.0.0.1:" + p + "/"))
				+ (searchPort != 0 ? " and udp 127.0.0.1:" + searchPort : ""));
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		static void WriteLog(string line)
		{
			if (Log == null) return;
			lock (Log) Log.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line);
		}

		static void Handle(HttpListenerContext ctx)
		{
			HttpListenerRequest req = ctx.Request;
			HttpListenerResponse res = ctx.Response;
			Cam cam = Cams[req.LocalEndPoint.Port];
			// H.264 cameras ask for "liveimg.cgi%3Fpol=1": the escaped '?' belongs to the path.
			string raw = req.RawUrl;
			int q = raw.IndexOf('?');
			string path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
			bool polled = path.EndsWith("?pol=1");
			if (polled) path = path.Substring(0, path.Length - 6);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			var form = new List<KeyValuePair<string, string>>();
			if (q >= 0) ParseQuery(raw.Substring(q + 1), form);
			string summary = "";
			int status = 200;
			try
			{
				if (name == "post_audio.cgi")
				{
					summary = ReadAudio(cam, req) + " bytes, total " + cam.AudioBytes;
				}
				else
				{
					byte[] body = ReadAll(req.InputStream);
					if ((req.ContentType ?? "").StartsWith("multipart/form-data"))
						ParseMultipart(body, req.ContentType, form);
					else if (body.Length > 0)
						summary = body.Length + " bytes";
					if (form.Count > 0)
						summary = string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value)) + (summary != "" ? " + " + summary : "");
				}
				if (path.StartsWith("/stub/"))
					status = StubInfo(cam, path, form, res);
				else if (!Authorized(req))
				{
					status = 401;
					res.AddHeader("WWW-Authenticate", "Basic realm=\"camera\"");
					Send(res, status, "text/html", Encoding.ASCII.GetBytes("<html><body>401 Unauthorized</body></html>"));
				}
				else
				{
					lock (cam) cam.Last[name] = req.HttpMethod + " " + raw + (summary != "" ? " | " + summary : "");
					status = Answer(cam, path, name, polled, form, res);
				}
			}
			catch (Exception e)
			{
				status = 500;
				summary += " (" + e.GetType().Name + ": " + e.Message + ")";
				try { Send(res, status, "text/plain", Encoding.ASCII.GetBytes(e.Message)); } catch (Exception) { }
			}
			WriteLog(cam.Port + " " + req.HttpMethod + " " + raw + " " + status + (summary != "" ? " | " + summary : ""));
		}

		static int Answer(Cam cam, string path, string name, bool polled, List<KeyValuePair<string, string>> form, HttpListenerResponse res)
		{
			string page = name.EndsWith(".cgi") ? name.Substring(0, name.Length - 4) : name;
			if (path == "/" || path == "/index.html")
			{
				res.AddHeader("Set-Cookie", "NOBSESS=" + Guid.NewGuid().ToString("N") + "; path=/");
				return Send(res, 200, "text/html", Encoding.ASCII.GetBytes("<html><body>CAM" + cam.No + "</body></html>"));
			}
			if (path == "/liveimg.cgi")
			{
				string num = form.Where(kv => kv.Key == "num").Select(kv => kv.Value).FirstOrDefault();
				if (num != null)
					return AlarmItem(cam, int.Parse(num), form.Any(kv => kv.Key == "audio" && kv.Value == "1"), res);
				return LiveFrame(cam, polled, res);
			}
			if (path.StartsWith("/cgi-bin/") && Fields.Any(f => f.Page == page))
			{
				// A write (query or form) changes the items of that page; the page is answered.
				lock (cam)
					foreach (var kv in form)
						if (Fields.Any(f => f.Page == page && f.Name == kv.Key))
							cam.Values[kv.Key] = kv.Value;
				return Send(res, 200, "text/html", Encoding.UTF8.GetBytes(PageHtml(cam, page)));
			}
			if (path == "/cgi-bin/clock_set.cgi")
			{
				if (form.Count > 0)
				{
					Func<string, int> get = n => int.Parse(form.First(kv => kv.Key == n).Value);
					var t = new DateTime(2000 + get("cal_year"), get("cal_mon"), get("cal_day"), get("cal_hour"), get("cal_min"), get("cal_sec"), DateTimeKind.Utc);
					lock (cam)
					{
						cam.ClockOffset = t - DateTime.UtcNow;
						cam.LastFrame = DateTime.MinValue;
					}
				}
				return Send(res, 200, "text/html", Encoding.ASCII.GetBytes("<html><body>" + cam.Now.ToString("yyyy-MM-dd HH:mm:ss") + " UTC</body></html>"));
			}
			if (path == "/cgi-bin/opecmd.cgi" || path == "/cgi-bin/post_audio.cgi")
				return Send(res, 200, "text/plain", Encoding.ASCII.GetBytes("OK"));
			return Send(res, 404, "text/html", Encoding.ASCII.GetBytes("<html><body>404 Not Found</body></html>"));
		}

		static int StubInfo(Cam cam, string path, List<KeyValuePair<string, string>> form, HttpListenerResponse res)
		{
			string text = null;
			lock (cam)
			{
				if (path == "/stub/values")
					text = string.Join("\n", cam.Values.Select(kv => kv.Key + "=" + kv.Value)) + "\nclock=" + cam.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\naudio_bytes=" + cam.AudioBytes + "\n";
				else if (path == "/stub/last")
				{
					string n = form.Where(kv => kv.Key == "path").Select(kv => kv.Value).FirstOrDefault() ?? "";
					if (cam.Last.TryGetValue(n.Substring(n.LastIndexOf('/') + 1), out text)) text += "\n";
				}
			}
			if (text == null) return Send(res, 404, "text/plain", Encoding.ASCII.GetBytes("none\n"));
			return Send(res, 200, "text/plain", Encoding.UTF8.GetBytes(text));
		}

		static string PageHtml(Cam cam, string page)
		{
			var sb = new StringBuilder("<html><head><title>" + page + "</title></head><body>\n<form method=\"post\" action=\"/cgi-bin/" + page + ".cgi\">\n");
			foreach (Field f in Fields.Where(x => x.Page == page))
			{
				string v = cam.V(f.Name), e = WebUtility.HtmlEncode(v);
				if (f.Kind == "input" || f.Kind == "hidden")
				{
					sb.Append("<input type=\"" + (f.Kind == "input" ? "text" : "hidden") + "\" name=\"" + f.Name + "\" value=\"" + e + "\">\n");
					continue;
				}
				var opts = new List<string>();
				foreach (string o in f.Options.Split(','))
				{
					string[] r = o.Split('-');
					for (int k = int.Parse(r[0]); k <= int.Parse(r[r.Length - 1]); k++) opts.Add(k.ToString());
				}
				if (!opts.Contains(v)) opts.Add(v);
				if (f.Kind == "select")
					sb.Append("<select name=\"" + f.Name + "\">" + string.Concat(opts.Select(o => "<option value=\"" + WebUtility.HtmlEncode(o) + "\"" + (o == v ? " selected" : "") + ">" + WebUtility.HtmlEncode(o) + "</option>")) + "</select>\n");
				else
					sb.Append(string.Concat(opts.Select(o => "<input type=\"radio\" name=\"" + f.Name + "\" value=\"" + WebUtility.HtmlEncode(o) + "\"" + (o == v ? " checked" : "") + ">" + WebUtility.HtmlEncode(o) + "\n")));
			}
			return sb.Append("<input type=\"submit\" value=\"Set\">\n</form>\n</body></html>\n").ToString();
		}

		/// <summary>A live frame: the JPEG it draws plus the footer, or only the footer when polled (H.264 cameras).</summary>
		static int LiveFrame(Cam cam, bool polled, HttpListenerResponse res)
		{
			DateTime t, stamp;
			bool alarm;
			long frame;
			int period = cam.Pal ? 40 : 33, max = cam.Pal ? 24 : 29;
			lock (cam)
			{
				// The footer time advances from frame to frame (frame number inside the second).
				t = Slot(cam.Now, period, max);
				if (t <= cam.LastFrame) t = Slot(cam.LastFrame.AddMilliseconds(period), period, max);
				cam.LastFrame = t;
				frame = ++cam.Frames;
				stamp = PendingAlarm(cam);
				alarm = stamp != DateTime.MinValue;
				if (alarm && stamp != cam.AlarmStamp)
				{
					cam.AlarmStamp = stamp;
					cam.AlarmTime = t;
				}
			}
			int resol = cam.I("normal_resol", 1, 6), quality = cam.I("normal_quality", 2, 5);
			// Alarm reported by type bit 0x04 with gain, shutter and tilt 0. Live frames carry 0 there too: the
			// program stores those two bytes as the alarm number, and a live frame is in no alarm run.
			byte[] footer = Footer(cam, alarm ? 4 : 0, 0, 0, resol << 4 | quality, 6, 0, t, t.Millisecond / period, 0);
			if (polled) return Send(res, 200, "application/octet-stream", footer);
			byte[] jpeg = Draw(cam, resol, quality, t, "frame " + frame + (alarm ? "  ALARM" : ""));
			return Send(res, 200, "image/jpeg", jpeg.Concat(footer).ToArray());
		}

		/// <summary>liveimg.cgi?audio=A&amp;num=N: item N of the alarm buffer (images, with audio/pcm items between them
		/// when A is 1), then the end code 8002.</summary>
		static int AlarmItem(Cam cam, int n, bool audio, HttpListenerResponse res)
		{
			DateTime t;
			int step;
			lock (cam)
			{
				if (n == 1)
				{
					cam.RunStamp = PendingAlarm(cam);
					cam.RunTime = cam.RunStamp == cam.AlarmStamp ? cam.AlarmTime : cam.Now;
				}
				if (cam.RunStamp == DateTime.MinValue || n < 1 || n > (audio ? 2 : 1) * AlarmFrames)
				{
					if (cam.RunStamp != DateTime.MinValue) cam.AlarmHandled = cam.RunStamp;
					cam.RunStamp = DateTime.MinValue;
					return Send(res, 200, "text/plain", Encoding.ASCII.GetBytes("8002 "));
				}
				double rate = (cam.Pal ? RatesPal : RatesNtsc)[cam.I("buffering_rate", 4, 6)];
				int perSec = (int)rate;
				step = (int)(1000 / rate);
				DateTime start = cam.RunTime.AddMilliseconds(-cam.RunTime.Millisecond);
				int j = Math.Min(cam.RunTime.Millisecond / step, perSec - 1) + (audio ? (n - 1) / 2 : n - 1);
				t = start.AddSeconds(j / perSec).AddMilliseconds(j % perSec * step);
			}
			// Items after the alarm are sent once the camera has taken them. Gain and shutter carry the item's
			// alarm number (low, high byte): item n of the download, the alarm's first image 1.
			TimeSpan wait = t - cam.Now;
			if (wait > TimeSpan.Zero) Thread.Sleep(wait);
			if (audio && n % 2 == 0)
			{
				bool g711 = cam.V("audio_codec") == "6", bit16 = cam.V("audio_bitnum") != "0";
				int hzIndex = cam.I("audio_hz", 1, 6), hz = AudioHz[hzIndex];
				// 5900 bytes of PCM per item, the packet size the recorder plays (G.711 bytes are doubled by it).
				byte[] samples = Tone(t, hz, g711 || bit16 ? 2950 : 5900, g711, bit16);
				byte[] af = Footer(cam, 4, n & 0xFF, n >> 8, bit16 ? 0 : 1, hzIndex, 2, t, t.Millisecond >> 8, t.Millisecond & 0xFF);
				return Send(res, 200, g711 ? "audio/g.711" : "audio/pcm", samples.Concat(af).ToArray());
			}
			int resol = cam.I("alarm_resol", 1, 6), quality = cam.I("alarm_quality", 2, 5);
			byte[] footer = Footer(cam, 4, n & 0xFF, n >> 8, resol << 4 | quality, cam.I("buffering_rate", 4, 6), 0, t, t.Millisecond / step, 0);
			byte[] jpeg = Draw(cam, resol, quality, t, "ALARM buffer " + n);
			return Send(res, 200, "image/jpeg", jpeg.Concat(footer).ToArray());
		}

		/// <summary>The time of the alarm file when an alarm is raised and not yet downloaded, else MinValue.</summary>
		static DateTime PendingAlarm(Cam cam)
		{
			if (AlarmFile == null || cam.V("record_sw") == "0") return DateTime.MinValue;
			string file = AlarmFile.Replace("{port}", cam.Port.ToString());
			if (!File.Exists(file)) return DateTime.MinValue;
			DateTime stamp = File.GetLastWriteTimeUtc(file);
			return stamp == cam.AlarmHandled ? DateTime.MinValue : stamp;
		}

		static DateTime Slot(DateTime x, int period, int max)
		{
			var sec = new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, x.Second, DateTimeKind.Utc);
			int n = x.Millisecond / period;
			return n > max ? sec.AddSeconds(1) : sec.AddMilliseconds(n * period);
		}

		/// <summary>Footer: ID, type, gain, shutter, image info, rate, flags (bits0-1 stream kind, PAL for video),
		/// clock flags, time (year-1900, month, day, hour, minute, second), two bytes; 16 more zero bytes
		/// (pan, tilt, zoom, preset) when ptz_status is 1.</summary>
		static byte[] Footer(Cam cam, int type, int gain, int shutter, int info, int rate, int kind, DateTime t, int b14, int b15)
		{
			if (kind == 0 && cam.Pal) kind = 1;
			var f = new byte[cam.V("ptz_status") == "1" ? 32 : 16];
			byte[] head = { 0, (byte)type, (byte)gain, (byte)shutter, (byte)info, (byte)rate, (byte)kind, 0,
				(byte)(t.Year - 1900), (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second, (byte)b14, (byte)b15 };
			head.CopyTo(f, 0);
			return f;
		}

		// libgdiplus is not safe for drawing text on several threads at once.
		static readonly object DrawLock = new object();

		static byte[] Draw(Cam cam, int resol, int quality, DateTime t, string line)
		{
			lock (DrawLock) return DrawLocked(cam, resol, quality, t, line);
		}

		static byte[] DrawLocked(Cam cam, int resol, int quality, DateTime t, string line)
		{
			int w = Widths[resol], h = (cam.Pal ? HeightsPal : HeightsNtsc)[resol];
			using (var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
			using (var g = Graphics.FromImage(bmp))
			using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8f, h / 12f), GraphicsUnit.Pixel))
			using (var ep = new EncoderParameters(1))
			using (var ms = new MemoryStream())
			{
				g.Clear(Color.FromArgb(20, 40, 80));
				g.FillRectangle(Brushes.Orange, (float)(t.TimeOfDay.TotalSeconds % 10 / 10 * (w - 16)), h - 10, 16, 8);
				string[] lines = { cam.V("title") + "  (camera " + cam.No + ", port " + cam.Port + ")", t.ToString("yyyy-MM-dd HH:mm:ss.fff") + " UTC", line };
				for (int k = 0; k < lines.Length; k++)
					g.DrawString(lines[k], font, Brushes.White, 4, 4 + k * font.Size * 1.3f);
				ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)JpegQuality[quality]);
				bmp.Save(ms, JpegCodec, ep);
				return ms.ToArray();
			}
		}

		/// <summary>A 440 Hz tone starting at t: 16-bit little-endian or 8-bit unsigned PCM, or G.711 A-law.</summary>
		static byte[] Tone(DateTime t, int hz, int count, bool g711, bool bit16)
		{
			var mem = new MemoryStream();
			double t0 = t.TimeOfDay.TotalSeconds;
			for (int k = 0; k < count; k++)
			{
				short s = (short)(8000 * Math.Sin(2 * Math.PI * 440 * (t0 + (double)k / hz)));
				if (g711) mem.WriteByte(ALawEncoder.LinearToALawSample(s));
				else if (bit16) mem.Write(BitConverter.GetBytes(s), 0, 2);
				else mem.WriteByte((byte)((s >> 8) + 128));
			}
			return mem.ToArray();
		}

		/// <summary>UDP talk audio: the demand (0x6001), the attestation (0x3000) and audio packets (12-byte
		/// header, BE size at 10, then the samples); the samples are counted like post_audio.cgi's.</summary>
		static void ReceiveAudio(Cam cam, UdpClient udp)
		{
			IPEndPoint from = null;
			while (true)
			{
				byte[] d = udp.Receive(ref from);
				int cmd = d.Length >= 4 ? d[2] << 8 | d[3] : 0;
				string kind = cmd == 0x6001 ? "demand" : cmd == 0x3000 ? "attestation" : "audio";
				if (kind == "audio") Interlocked.Add(ref cam.AudioBytes, Math.Max(d.Length - 12, 0));
				lock (cam) cam.Last["udp_audio"] = kind + " " + d.Length + " bytes";
				WriteLog(cam.Port + " UDP audio " + kind + " " + d.Length + " bytes, total " + cam.AudioBytes);
			}
		}

		static long ReadAudio(Cam cam, HttpListenerRequest req)
		{
			var buf = new byte[8192];
			long n = 0;
			int r;
			while ((r = req.InputStream.Read(buf, 0, buf.Length)) > 0)
			{
				n += r;
				Interlocked.Add(ref cam.AudioBytes, r);
			}
			return n;
		}

		static bool Authorized(HttpListenerRequest req)
		{
			string h = req.Headers["Authorization"];
			if (h == null || !h.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(h.Substring(6).Trim())) == "guest:" + Password;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		static int Send(HttpListenerResponse res, int status, string type, byte[] body)
		{
			res.StatusCode = status;
			res.ContentType = type;
			res.ContentLength64 = body.Length;
			res.OutputStream.Write(body, 0, body.Length);
			res.OutputStream.Close();
			return status;
		}

		static byte[] ReadAll(Stream s)
		{
			var mem = new MemoryStream();
			s.CopyTo(mem);
			return mem.ToArray();
		}

		static void ParseQuery(string query, List<KeyValuePair<string, string>> form)
		{
			foreach (string p in query.Split('&').Where(p => p != ""))
			{
				int e = p.IndexOf('=');
				Func<string, string> un = x => Uri.UnescapeDataString(x.Replace('+', ' '));
				form.Add(new KeyValuePair<string, string>(un(e < 0 ? p : p.Substring(0, e)), e < 0 ? "" : un(p.Substring(e + 1))));
			}
		}

		/// <summary>multipart/form-data parts "Content-Disposition: form-data; name=\"X\"", blank line, value.</summary>
		static void ParseMultipart(byte[] body, string contentType, List<KeyValuePair<string, string>> form)
		{
			string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
			foreach (string part in Encoding.UTF8.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
			{
				int n = part.IndexOf("name=\""), sep = part.IndexOf("\r\n\r\n");
				if (n < 0 || sep < 0) continue;
				string value = part.Substring(sep + 4);
				if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
				form.Add(new KeyValuePair<string, string>(part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6), value));
			}
		}

		// Camera search: 512-byte packets laid out as SearchCameraPacket reads them: command (big-endian)
		// at 0, MAC at 2..7, Seq, Version, PacketNo, TotalPacketCnt one byte each at 8..11, 4 spare
		// bytes, data from 16.
		const int DataAt = 16;

		static void Search(UdpClient udp, int replyPort)
		{
			while (true)
			{
				IPEndPoint from = null;
				byte[] p = udp.Receive(ref from);
				if (p.Length != 512) continue;
				int cmd = p[0] << 8 | p[1];
				WriteLog("udp " + from + " command 0x" + cmd.ToString("X4"));
				foreach (Cam cam in Cams.Values)
				{
					byte[] mac = cam.Mac();
					bool mine = p.Skip(DataAt).Take(6).SequenceEqual(mac);
					if (cmd == 0x4031)
					{
						// HBJ_CONNECT_START: HBJ_CONNECT_REQ with address, mask and gateway.
						byte[] data = new[] { "ip", "mask", "gateway" }.SelectMany(n => IPAddress.Parse(cam.V(n)).GetAddressBytes()).ToArray();
						SearchReply(udp, from, replyPort, 0x0031, 2, mac, data);
					}
					else if (cmd == 0x8031 && mine)
					{
						lock (cam) cam.Last["search"] = "REQOK from " + from;
					}
					else if (cmd == 0x1031 && mine)
					{
						// HBJ_CONNECT_RES: take the new address and confirm with HBJ_CONNECT_END 201.
						lock (cam)
						{
							cam.Values["ip"] = string.Join(".", p.Skip(DataAt + 6).Take(4));
							cam.Values["mask"] = string.Join(".", p.Skip(DataAt + 10).Take(4));
							cam.Values["gateway"] = string.Join(".", p.Skip(DataAt + 14).Take(4));
							cam.Last["search"] = "RES from " + from + ": ip=" + cam.Values["ip"] + " mask=" + cam.Values["mask"] + " gateway=" + cam.Values["gateway"];
						}
						SearchReply(udp, from, replyPort, 0x2031, 6, mac, new byte[] { 0, 0, 0, 201 });
					}
				}
			}
		}

		static void SearchReply(UdpClient udp, IPEndPoint to, int port, int cmd, int seq, byte[] mac, byte[] data)
		{
			var p = new byte[512];
			p[0] = (byte)(cmd >> 8); p[1] = (byte)cmd;
			mac.CopyTo(p, 2);
			p[8] = (byte)seq; p[9] = 1; p[10] = 1; p[11] = 1;
			data.CopyTo(p, DataAt);
			udp.Send(p, p.Length, new IPEndPoint(to.Address, port));
		}
	}
}
