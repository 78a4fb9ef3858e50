// Stand-in for the TimeSync library (NTP time synchronisation) that the Clock dialog drives.
// A small SNTP client (RFC 4330) that really queries the NTP server named in the dialog
// ("host" or "host:port", port 123 by default). "Machine adjust" does NOT set this machine's
// clock: the offset is computed and reported (Offset, console) instead. "Camera adjust" sends
// the NTP time to every enabled camera (Camera.SetClock). While enabled it repeats once an hour.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TimeSync
{
	public class TimeSync
	{
		private const int SyncIntervalMs = 60 * 60 * 1000;
		private const int TimeoutMs = 3000;
		private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private string m_sNTPServer = "";
		private bool m_bEnable = false;
		private bool m_bCameraAdjust = false;
		private TimeSpan m_Offset = TimeSpan.Zero;
		private Timer m_Timer;

		public TimeSync() : this("", false, false)
		{
		}

		public TimeSync(string ntpServer, bool enable, bool cameraAdjust)
		{
			m_sNTPServer = ntpServer;
			m_bEnable = enable;
			m_bCameraAdjust = cameraAdjust;
			m_Timer = new Timer(new TimerCallback(OnTimer), null, SyncIntervalMs, SyncIntervalMs);
		}

		public string NTPServer
		{
			get { return m_sNTPServer; }
			set { m_sNTPServer = value; }
		}

		/// <summary>Machine adjust (reported only, see the top of this file).</summary>
		public bool Enable
		{
			get { return m_bEnable; }
			set { m_bEnable = value; }
		}

		public bool CameraAdjust
		{
			get { return m_bCameraAdjust; }
			set { m_bCameraAdjust = value; }
		}

		/// <summary>Server time minus this machine's time, from the last successful query.</summary>
		public TimeSpan Offset
		{
			get { return m_Offset; }
		}

		/// <summary>Pauses the hourly synchronisation.</summary>
		public void Stop()
		{
			m_Timer.Change(Timeout.Infinite, Timeout.Infinite);
		}

		/// <summary>Resumes the hourly synchronisation.</summary>
		public void ReStart()
		{
			m_Timer.Change(SyncIntervalMs, SyncIntervalMs);
		}

		/// <summary>
		/// Queries the server once and adjusts as set; false when the server does not answer.
		/// </summary>
		public bool SyncAdjust()
		{
			TimeSpan offset;
			if (!Query(m_sNTPServer, out offset))
				return false;
			m_Offset = offset;
			if (m_bEnable)
				Console.WriteLine("TimeSync: {0} differs from this machine by {1:0.000} s (machine clock left unchanged)", m_sNTPServer, offset.TotalSeconds);
			if (m_bCameraAdjust)
			{
				TALVATO.VASW50.NetworkRecorder.CameraManagement.CameraManager cameras = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager;
				for (int i = 0; i < TALVATO.VASW50.NetworkRecorder.CameraManagement.CameraManager.MaxCameraCount; i++)
				{
					if (cameras[i].Enabled)
						cameras[i].SetClock(DateTime.UtcNow + offset);
				}
			}
			return true;
		}

		private void OnTimer(object state)
		{
			if (m_bEnable || m_bCameraAdjust)
			{
				try { SyncAdjust(); }
				catch (Exception) { }
			}
		}

		private static bool Query(string server, out TimeSpan offset)
		{
			offset = TimeSpan.Zero;
			if (server == null || server.Trim().Length == 0)
				return false;
			string host = server.Trim();
			int port = 123;
			int colon = host.LastIndexOf(':');
			if (colon > 0 && host.IndexOf(':') == colon)
			{
				if (!int.TryParse(host.Substring(colon + 1), out port))
					return false;
				host = host.Substring(0, colon);
			}
			try
			{
				using (UdpClient udp = new UdpClient())
				{
					udp.Client.ReceiveTimeout = TimeoutMs;
					udp.Connect(host, port);
					byte[] request = new byte[48];
					request[0] = 0x1B;	// LI 0, version 3, mode 3 (client)
					DateTime t1 = DateTime.UtcNow;
					WriteTimestamp(request, 40, t1);
					udp.Send(request, request.Length);
					IPEndPoint from = null;
					byte[] reply = udp.Receive(ref from);
					DateTime t4 = DateTime.UtcNow;
					// A server reply (mode 4) with a transmit time; stratum 0 is a "kiss of death".
					if (reply.Length < 48 || (reply[0] & 0x07) != 4 || reply[1] == 0)
						return false;
					DateTime t2 = ReadTimestamp(reply, 32);
					DateTime t3 = ReadTimestamp(reply, 40);
					offset = TimeSpan.FromTicks(((t2 - t1).Ticks + (t3 - t4).Ticks) / 2);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		private static DateTime ReadTimestamp(byte[] buffer, int offset)
		{
			ulong seconds = 0, fraction = 0;
			for (int i = 0; i < 4; i++)
			{
				seconds = (seconds << 8) | buffer[offset + i];
				fraction = (fraction << 8) | buffer[offset + 4 + i];
			}
			return NtpEpoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)((fraction * TimeSpan.TicksPerSecond) >> 32));
		}

		private static void WriteTimestamp(byte[] buffer, int offset, DateTime time)
		{
			long ticks = (time - NtpEpoch).Ticks;
			ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
			ulong fraction = ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
			for (int i = 3; i >= 0; i--)
			{
				buffer[offset + i] = (byte)seconds;
				buffer[offset + 4 + i] = (byte)fraction;
				seconds >>= 8;
				fraction >>= 8;
			}
		}
	}
}
