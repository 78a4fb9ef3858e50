/*
 * Tests camera sound in playback, talk to a camera, the speaker volume and H.264 live view from
 * the main window of the shared MainFixture. Because xUnit builds the class anew for each fact,
 * the constructor and Dispose run around every fact. The constructor logs in as admin if nobody
 * is, reserves two loopback ports, starts the CameraStub process on them with audio and codec
 * settings, points VideoStorage at a new temporary folder and moves cameras 0 and 1 into layout
 * slots 0 and 1. Dispose undoes these steps. Facts connect cameras with Connect, put a single slot
 * on screen with ShowCamera, and read the stub's state back over its /stub/ HTTP paths through
 * Stub and AudioBytes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// Camera sound in playback, talk, the speaker volume and H.264 live view, run from the main
	/// window after the administrator logs in, with a stand-in camera (sound board, JPEG+H.264) on
	/// two free ports for cameras 0 and 1.
	/// </summary>
	public class SoundH264Tests : IClassFixture<MainFixture>, IDisposable
	{
		/// <summary>
		/// Used both on the stub's command line and as the cameras' password, so the two must stay
		/// the same.
		/// </summary>
		private const string Password = "secret";
		private readonly MainFixture m_fx;
		private readonly int[] m_anPorts = new int[2];
		private readonly Process m_pStub;
		private readonly string m_sOldFolder;
		private readonly string m_sFolder;
		private readonly int[] m_anLayout;

		public SoundH264Tests(MainFixture fixture)
		{
			m_fx = fixture;
			// A null Menu means the login screen is up; the first fact logs in and shows the form,
			// and later facts find the menu already set.
			if (m_fx.Form.Menu == null)
			{
				m_fx.Login("admin", "admin");
				m_fx.Form.Show();
			}
			string args = "";
			for (int i = 0; i < m_anPorts.Length; i++)
			{
				// Port 0 makes the system choose a free port; the listener is stopped at once so
				// the stub can bind the port it reported.
				TcpListener l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				m_anPorts[i] = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				args += " --port " + m_anPorts[i];
			}
			m_pStub = Process.Start(new ProcessStartInfo("mono", "\"" + FindUp(Path.Combine("stubs", "camera", "bin", "CameraStub.exe")) + "\"" + args
				+ " --password " + Password + " --set model_audio=1 --set model_codec=1 --set audio_hz=1") { UseShellExecute = false });
			// Gives the stub 1.5 s to start listening before the first request to it.
			Thread.Sleep(1500);
			m_sOldFolder = VideoStorage.StorageFolder;
			m_sFolder = Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N"));
			VideoStorage.StorageFolder = Path.Combine(m_sFolder, "store");
			// cameras 0 and 1 in slots 0 and 1
			m_anLayout = (int[])App.LayoutManager.AnLayoutId.Clone();
			for (int cam = 0; cam < 2; cam++)
			{
				int[] ids = App.LayoutManager.AnLayoutId;
				// Swaps cam into slot cam: with ids = {3, 0, …} and cam 0, IndexOf gives 1, ids[1]
				// becomes 3 and ids[0] becomes 0, giving {0, 3, …}.
				ids[Array.IndexOf(ids, cam)] = ids[cam];
				ids[cam] = cam;
			}
		}

		public void Dispose()
		{
			LiveDisplay2.Instance.CtrMenu.Sound = false;
			LiveDisplay2.Instance.CtrMenu.TalkOff();
			Grid.ReturnToLiveAllViewport();
			for (int cam = 0; cam < 2; cam++)
			{
				App.CameraManager[cam].CameraLiveMode = CameraLiveMode.Jpeg;
				App.CameraManager[cam].Enabled = false;
			}
			Array.Copy(m_anLayout, App.LayoutManager.AnLayoutId, m_anLayout.Length);
			if (!m_pStub.HasExited)
			{
				m_pStub.Kill();
				m_pStub.WaitForExit(5000);
			}
			VideoStorage.StorageFolder = m_sOldFolder;
			// A folder that cannot be deleted is left behind instead of failing the fact.
			try { Directory.Delete(m_sFolder, true); } catch (IOException) { }
		}

		[Fact]
		public void RecordedCameraSoundPlaysBackThroughThePlaySoundOfTheSelectedCameraInStep()
		{
			Camera camera = App.CameraManager[0];
			camera.Host = "127.0.0.1";
			camera.Port = Support.ClosedPort();
			camera.Enabled = true;
			// an alarm recording with sound as the camera stores it: a picture, then 5900 bytes of PCM
			const int n = 6;
			for (int i = 0; i < n; i++)
			{
				App.VideoStorage.Store(new CameraImage(0, new CameraImageInfo(ImageType.Alarm, 0, 1, 0, 4, DateTime.Now, 0, (byte)i), Support.Jpeg(), null));
				App.VideoStorage.Store(new CameraImage(0, new CameraImageInfo(ImageType.Alarm, 0, 1, 0, 4, DateTime.Now, 2), null, AudioPacket(DateTime.Now)));
				Thread.Sleep(185);
			}
			Viewport viewport = ShowCamera(0);
			Assert.Null(viewport.PlaySound);
			// The sound button creates the viewport's PlaySound, which is null before the first
			// press.
			Invoke(LiveDisplay2.Instance.CtrMenu, "buttonSound_Click", null, EventArgs.Empty);
			PlaySound sound = viewport.PlaySound;
			Assert.NotNull(sound);

			// the stand-in buffer plays while the queued packets drain at 32000 bytes a second
			object buffer = Field(sound, "secondaryBufferMain");
			PropertyInfo status = buffer.GetType().GetProperty("Status");
			// Reads Status.Playing of the private sound buffer through reflection, since the
			// status type is only known at run time.
			Func<bool> playing = () => (bool)status.PropertyType.GetProperty("Playing").GetValue(status.GetValue(buffer, null), null);
			ArrayList queue = (ArrayList)Field(sound, "m_pAudioDataListMain");
			m_fx.Call("menu_Speed1_Click");
			m_fx.Call("menu_Playback_Live_Click");
			Assert.True(Support.PumpUntil(playing, 10000), "the recorded sound was not played");
			DateTime start = DateTime.UtcNow;
			Assert.True(Support.PumpUntil(() => !playing() && queue.Count == 0, 10000), "the sound did not drain");
			// Six packets of 5900 bytes are 35400 bytes, about 1.1 s at 32000 bytes a second; more
			// than 0.8 s shows that the packets are paced rather than played in a burst.
			double seconds = (DateTime.UtcNow - start).TotalSeconds;
			Assert.True(seconds > 0.8, "played in " + seconds + " s, not at the byte rate");

			// sound off: the slot no longer has a player and asks the camera for no audio
			Invoke(LiveDisplay2.Instance.CtrMenu, "buttonSound_Click", null, EventArgs.Empty);
			Assert.Null(viewport.PlaySound);
		}

		[Fact]
		public void TalkSendsTheCapturedSoundToTheSelectedCameraOverHttpAndUdp()
		{
			// Camera 0 on stub port 0; LoadSettingsFromCamera inside Connect brings in the HTTP
			// audio protocol asserted next.
			Camera camera = Connect(0, 0);
			Assert.Equal(ModelAudioProtocol.ModelAudio_HTTP, camera.AudioProtocol);
			ShowCamera(0);
			UC_LiveDisplay_Menu menu = LiveDisplay2.Instance.CtrMenu;
			Invoke(menu, "buttonTalk_Click", null, EventArgs.Empty);
			Assert.True(menu.Talk);
			// audio_bytes counts what the stub received; three packets of 5900 bytes must arrive
			// within 10 s.
			Assert.True(Support.PumpUntil(() => AudioBytes(m_anPorts[0]) >= 3 * 5900, 10000), "no talk audio reached post_audio.cgi");
			menu.TalkOff();

			// a camera without HTTP audio gets the demand, the attestation and the audio packets over UDP
			camera.AudioProtocol = ModelAudioProtocol.ModelAudio_UDP;
			// audio_bytes keeps counting across both protocols, so the UDP part is measured from
			// this baseline.
			long before = AudioBytes(m_anPorts[0]);
			Invoke(menu, "buttonTalk_Click", null, EventArgs.Empty);
			Assert.True(Support.PumpUntil(() => AudioBytes(m_anPorts[0]) >= before + 2 * 5900, 10000), "no talk audio reached the camera's audio port");
			// The last UDP packet is 5912 bytes, 12 more than the 5900 bytes of sound.
			Assert.StartsWith("audio 5912 bytes", Stub(m_anPorts[0], "/stub/last?path=udp_audio"));
			menu.TalkOff();

			// without the user's talk right the button is off and nothing is captured
			App.UserManager.CurrentUser.APUserAuthority.Talk[0] = false;
			try
			{
				menu.SetSoundButtonSelection();
				Assert.False(menu.Talk);
				Assert.Null(Field(menu, "m_pSoundCapture"));
			}
			finally
			{
				App.UserManager.CurrentUser.APUserAuthority.Talk[0] = true;
			}
		}

		[Fact]
		public void WithoutAMixerTheVolumeStaysDisabled()
		{
			ShowCamera(0);
			UC_LiveDisplay_Menu menu = LiveDisplay2.Instance.CtrMenu;
			SoundManager manager = (SoundManager)Field(menu, "m_pSoundManager");
			Assert.NotNull(manager);
			// The sound manager object exists but is already disposed, and the volume bar is
			// disabled with it.
			Assert.True(manager.IsDisposed);
			Assert.False(((TrackBar)Field(menu, "trackVolume")).Enabled);
		}

		[Fact]
		public void AnH264CameraShowsTheRenderersPictureAndTakesItsStreamSettings()
		{
			// HD, H.264 only (README): the slot gets no JPEG picture
			using (WebClient client = new WebClient())
			{
				client.Credentials = new NetworkCredential("guest", Password);
				// Settings are put on the stub at port 1 before Connect, so that
				// LoadSettingsFromCamera reads them.
				client.DownloadString("http://127.0.0.1:" + m_anPorts[1] + "/cgi-bin/cam_set.cgi?definition=1");
				client.DownloadString("http://127.0.0.1:" + m_anPorts[1] + "/cgi-bin/aspect.cgi?aspect_ratio=3");
			}
			Camera camera = Connect(1, 1);
			Assert.Equal(CameraModelCodec.JpegAndH264, camera.CameraModelCodec);

			// stream, protocol and multicast reach the camera through codec_stream.cgi
			camera.LiveResolutionH264 = 2;
			camera.ProtocolH264 = ProtocolH264.UdpUnicast;
			camera.MultiSetH264 = true;
			Assert.True(camera.SaveH264SettingsToCamera());
			string values = Stub(m_anPorts[1], "/stub/values");
			// ProtocolH264.UdpUnicast is sent as h264_protocol=0, and MultiSetH264 = true as
			// mul_set=1.
			Assert.Contains("h264_resol=2\n", values);
			Assert.Contains("h264_protocol=0\n", values);
			Assert.Contains("mul_set=1\n", values);

			camera.CameraLiveMode = CameraLiveMode.H264Unicast;
			Viewport viewport = ShowCamera(1);
			Assert.True(Support.PumpUntil(() => camera.H264CommState == H264CommState.Live, 10000), "H.264 live view did not start");
			// the slot's date/time follows the H.264 headers
			Support.Pump(2000);
			Assert.True(DateTime.Now - viewport.ImageTime < TimeSpan.FromSeconds(1), "the slot's time stands at " + viewport.ImageTime);
			using (Bitmap bmp = Draw(viewport))
			{
				// Checks one pixel of the drawn slot, at a quarter of its width and height.
				Assert.Equal(Color.DarkSlateGray.ToArgb(), bmp.GetPixel(bmp.Width / 4, bmp.Height / 4).ToArgb());
			}
		}

		/// <summary>
		/// cam picks the camera and n picks the stub port; the two are independent, so any camera
		/// can be pointed at either port.
		/// </summary>
		private Camera Connect(int cam, int n)
		{
			Camera camera = App.CameraManager[cam];
			camera.Host = "127.0.0.1";
			camera.Port = m_anPorts[n];
			camera.Password = Password;
			camera.Enabled = true;
			camera.LoadSettingsFromCamera();
			return camera;
		}

		private static ViewportGrid Grid
		{
			get { return LiveDisplay2.Instance.ViewportGrid; }
		}

		// The single view on the camera's slot, selected.
		private static Viewport ShowCamera(int cam)
		{
			// Switches to one view, finds the slot holding cam, moves to that slot's page, lays
			// the grid out again and selects the viewport through the grid's private
			// Select(Viewport).
			LiveDisplay2.Instance.DoChangeDivision(DisplayMode.One);
			int slot = Array.IndexOf(App.LayoutManager.AnLayoutId, cam);
			App.LayoutManager.Page = App.LayoutManager.SeekPageByLayout(slot);
			Grid.SetLayout();
			Viewport viewport = Grid[slot];
			typeof(ViewportGrid).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Viewport) }, null).Invoke(Grid, new object[] { viewport });
			return viewport;
		}

		// 20-byte header (date at 8..13, big-endian milliseconds at 14) and 5900 bytes of PCM.
		private static byte[] AudioPacket(DateTime local)
		{
			byte[] packet = new byte[20 + 5900];
			packet[1] = 20;
			packet[8] = (byte)(local.Year - 1900);
			packet[9] = (byte)local.Month;
			packet[10] = (byte)local.Day;
			packet[11] = (byte)local.Hour;
			packet[12] = (byte)local.Minute;
			packet[13] = (byte)local.Second;
			// The milliseconds span two bytes, high byte first: 700 ms gives 0x02 then 0xBC; the
			// length 5900 in bytes 18 and 19 is stored the same way.
			packet[14] = (byte)(local.Millisecond >> 8);
			packet[15] = (byte)(local.Millisecond & 0xFF);
			packet[18] = 5900 >> 8;
			packet[19] = 5900 & 0xFF;
			return packet;
		}

		/// <summary>
		/// Returns the number after "audio_bytes=" (12 characters, hence Substring(12)) in the
		/// stub's values, or 0 when that line is absent.
		/// </summary>
		private static long AudioBytes(int port)
		{
			foreach (string line in Stub(port, "/stub/values").Split('\n'))
			{
				if (line.StartsWith("audio_bytes="))
				{
					return long.Parse(line.Substring(12));
				}
			}
			return 0;
		}

		private static string Stub(int port, string path)
		{
			// A plain GET with no credentials, used for the stub's /stub/ paths.
			using (WebClient client = new WebClient())
			{
				return client.DownloadString("http://127.0.0.1:" + port + path);
			}
		}
	}
}
