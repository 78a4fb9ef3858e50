/*
 * CameraFixture prepares what CameraTests needs: a new temp working directory holding
 * SettingFiles, one CameraStub process started with mono on three free loopback ports with a fixed
 * password and camera settings, and one CameraManager created once the stub answers. xUnit builds
 * the fixture once for the class and disposes it at the end, where the manager is disposed, the
 * process killed and the old directory restored. Each test points its own camera id at one stub
 * port through Point and reads the stub's recorded state back over plain HTTP with StubText and
 * StubValue.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// A temp working directory (CameraManager writes .\SettingFiles\ relative to it), one CameraManager as
	/// the program creates it, and one stand-in camera process on 127.0.0.1 with three ports.
	/// </summary>
	public class CameraFixture : IDisposable
	{
		public const string Password = "secret";
		public readonly CameraManager Manager;
		/// <summary>
		/// Loopback ports of the stub; tests pass an index 0 to 2 into Point, StubText and
		/// StubValue.
		/// </summary>
		public readonly int[] Ports = new int[3];
		private readonly string m_sOldDir;
		private readonly string m_sWorkDir;
		private readonly Process m_pStub;

		public CameraFixture()
		{
			string exe = FindUp(Path.Combine("stubs", "camera", "bin", "CameraStub.exe"));
			m_sOldDir = Environment.CurrentDirectory;
			m_sWorkDir = Path.Combine(Path.GetTempPath(), "cameratests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(m_sWorkDir, "SettingFiles"));
			// The working directory changes before the CameraManager exists, because settings go
			// to SettingFiles relative to it; it is process-wide, so it holds for every test until
			// Dispose.
			Environment.CurrentDirectory = m_sWorkDir;

			string args = "";
			for (int i = 0; i < Ports.Length; i++)
			{
				// Binds port 0 to get a free port, releases it and passes it on, building args
				// such as " --port a --port b --port c".
				TcpListener l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				Ports[i] = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				args += " --port " + Ports[i];
			}
			// A PTZ x30 camera (model_zoom 1, model 1), JPEG + H.264 codec, live quality SuperFine (4).
			args += " --password " + Password + " --set model_zoom=1 --set model=1 --set model_codec=1 --set normal_quality=4";
			m_pStub = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"" + args) { UseShellExecute = false });
			// Waits up to 50 × 200 ms for the stub to answer on its first port before the manager
			// is created.
			for (int i = 0; i < 50 && StubText(0, "/stub/values") == null; i++)
			{
				Thread.Sleep(200);
			}
			Manager = new CameraManager();
		}

		/// <summary>Camera id pointed at stand-in port n with the given password.</summary>
		public Camera Point(int id, int n, string password)
		{
			Camera camera = Manager[id];
			camera.Host = "127.0.0.1";
			camera.Port = Ports[n];
			camera.Password = password;
			return camera;
		}

		/// <summary>GET of one of the stand-in's own pages (no credentials), null when it does not answer.</summary>
		public string StubText(int n, string pathAndQuery)
		{
			try
			{
				using (WebClient client = new WebClient())
				{
					return client.DownloadString("http://127.0.0.1:" + Ports[n] + pathAndQuery);
				}
			}
			catch (WebException)
			{
				// A refused or failed request gives null, which is how the startup loop sees that
				// the stub is not yet listening.
				return null;
			}
		}

		/// <summary>A value "name=value" of /stub/values.</summary>
		public string StubValue(int n, string name)
		{
			foreach (string line in StubText(n, "/stub/values").Split('\n'))
			{
				// The name is matched with its equals sign, so "model" finds "model=1" but not
				// "model_zoom=1"; the value is the rest of the line.
				if (line.StartsWith(name + "="))
				{
					return line.Substring(name.Length + 1);
				}
			}
			return null;
		}

		public void Dispose()
		{
			// The manager goes first so its cameras stop using the stub before the process is
			// killed; the directory is restored before the temp folder is deleted, and a folder
			// still in use is left behind.
			Manager.Dispose();
			if (!m_pStub.HasExited)
			{
				m_pStub.Kill();
			}
			m_pStub.WaitForExit();
			Environment.CurrentDirectory = m_sOldDir;
			try
			{
				Directory.Delete(m_sWorkDir, true);
			}
			catch (IOException)
			{
			}
		}
	}

	public class CameraTests : IClassFixture<CameraFixture>
	{
		private readonly CameraFixture m_pFixture;

		public CameraTests(CameraFixture fixture)
		{
			m_pFixture = fixture;
		}

		private static bool WaitFor(Func<bool> condition)
		{
			// Up to 150 × 100 ms, about 15 s; returns true as soon as the condition holds.
			for (int i = 0; i < 150; i++)
			{
				if (condition())
				{
					return true;
				}
				Thread.Sleep(100);
			}
			return false;
		}

		[Fact]
		public void LiveFramesRaiseImageUpdatedWithJpegAndFooterTime()
		{
			Camera camera = m_pFixture.Point(0, 0, CameraFixture.Password);
			byte[] image = null;
			DateTime imageTime = DateTime.MinValue;
			ImageType type = ImageType.NoDATA;
			ImageUpdateEventHandler handler = delegate(Camera sender, ImageUpdateEventArgs e)
			{
				// Keeps only the first frame with image bytes; later frames leave the captured
				// values alone.
				if (e.CameraImage.ByteImage != null && image == null)
				{
					type = e.CameraImage.ImageType;
					imageTime = e.CameraImage.DateTime;
					image = e.CameraImage.ByteImage;
				}
			};
			camera.ImageUpdated += handler;
			ConnectionStatus status;
			try
			{
				camera.Enabled = true;
				Assert.True(WaitFor(() => image != null), "no frame from the stand-in camera");
				status = camera.ConnectionStatus;
			}
			finally
			{
				camera.ImageUpdated -= handler;
				camera.Enabled = false;
			}
			Assert.Equal(ImageType.Jpeg, type);
			using (Bitmap bitmap = new Bitmap(new MemoryStream(image)))
			{
				Assert.True(bitmap.Width > 0 && bitmap.Height > 0);
			}
			DateTime stubClock = DateTime.Parse(m_pFixture.StubValue(0, "clock"));
			// The footer time must lie between 30 s before and 5 s after the stub's current clock.
			Assert.InRange((stubClock - imageTime).TotalSeconds, -5, 30);
			Assert.Equal(ConnectionStatus.CONNECTION_OK, status);
		}

		[Fact]
		public void WrongPasswordGivesPasswordError()
		{
			Camera camera = m_pFixture.Point(1, 0, "wrong");
			try
			{
				camera.Enabled = true;
				Assert.True(WaitFor(() => camera.ConnectionStatus == ConnectionStatus.PASSWORD_ERROR), "status " + camera.ConnectionStatus);
			}
			finally
			{
				camera.Enabled = false;
			}
		}

		[Fact]
		public void LoadSettingsFromCameraReadsModelCodecAndQuality()
		{
			Camera camera = m_pFixture.Point(2, 0, CameraFixture.Password);
			camera.LoadSettingsFromCamera();
			// These values follow from the fixture's --set arguments; CAM1 is the title stub port
			// 0 reports.
			Assert.Equal(CameraModel.PTZx30, camera.CameraModel);
			Assert.Equal(CameraModelCodec.JpegAndH264, camera.CameraModelCodec);
			Assert.Equal(Quality.SuperFine, camera.Quality);
			Assert.Equal("CAM1", camera.Title);
			Assert.Equal(ConnectionStatus.CONNECTION_OK, camera.ConnectionStatus);
		}

		[Fact]
		public void SaveJpegSettingsToCameraChangesRecordSet()
		{
			Camera camera = m_pFixture.Point(3, 2, CameraFixture.Password);
			camera.LoadSettingsFromCamera();
			camera.Quality = Quality.Basic;
			Assert.True(camera.SaveJpegSettingsToCamera());
			Assert.Equal("0", m_pFixture.StubValue(2, "normal_quality"));
		}

		[Fact]
		public void SetClockReachesClockSetCgi()
		{
			Camera camera = m_pFixture.Point(4, 1, CameraFixture.Password);
			try
			{
				// The camera is enabled before SetClock; the clock is then read back from stub
				// port 1.
				camera.Enabled = true;
				Assert.True(camera.SetClock(new DateTime(2031, 2, 3, 4, 5, 6)));
			}
			finally
			{
				camera.Enabled = false;
			}
			Assert.StartsWith("2031-02-03 04:05", m_pFixture.StubValue(1, "clock"));
		}

		[Fact]
		public void PanLeftReachesOpecmd()
		{
			Camera camera = m_pFixture.Point(5, 2, CameraFixture.Password);
			camera.PanLeft();
			// /stub/last returns the last request the stub got for opecmd.cgi; pan left must send
			// command 1.
			string last = m_pFixture.StubText(2, "/stub/last?path=opecmd.cgi");
			Assert.NotNull(last);
			Assert.Contains("command=1", last);
		}

		[Fact]
		public void SaveThenLoadRestoresHostPortAndEnabled()
		{
			CameraManager manager = m_pFixture.Manager;
			m_pFixture.Point(10, 1, CameraFixture.Password).Enabled = true;
			m_pFixture.Point(11, 2, CameraFixture.Password);
			// Saves cameras 10 and 11, then changes them in memory so only Load can bring the
			// saved values back; camera 11 was never enabled and must stay so.
			Assert.True(manager.Save());

			manager[10].Host = "";
			manager[10].Enabled = false;
			manager[11].Port = 80;
			CameraSetting.Instance = new CameraSetting();
			Assert.True(manager.Load());

			Assert.Equal("127.0.0.1", manager[10].Host);
			Assert.Equal(m_pFixture.Ports[1], manager[10].Port);
			Assert.True(manager[10].Enabled);
			Assert.Equal(m_pFixture.Ports[2], manager[11].Port);
			Assert.False(manager[11].Enabled);
			// Camera 10 is turned off again because the manager is shared with the other tests of
			// the class.
			manager[10].Enabled = false;
		}
	}
}
