/*
 * These tests drive the recorder's camera setting screens through the logged-in main window,
 * against camera servers that answer HTTP on 127.0.0.1. CameraScreensFixture is shared by every
 * test in the class through IClassFixture. It points slots 120 to 122 at the CameraFixture ports
 * and password, enables the first two and loads their settings before the window opens. Tests
 * reach private controls and handlers by name through the Support helpers, answer message boxes
 * with AnswerMessageBoxes, and check both the screen and the values the camera server holds
 * (StubValue). Because the fixture's state is shared, each test puts back what it changes in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using Xunit;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using Screen = TALVATO.VASW50.NetworkRecorder.Tests.CameraSettingTests;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The main window logged in as admin with camera slots 120 and 121 (and 122 when a test enables it)
	/// on stand-in cameras that have a sound board (model_audio 1).
	/// </summary>
	public class CameraScreensFixture : IDisposable
	{
		public readonly CameraFixture Stand = new CameraFixture();
		public readonly MainFixture Main = new MainFixture();
		/// <summary>
		/// Entry n is paired with Stand.Ports[n]. Only the first two slots are enabled by the
		/// constructor; slot 122 is enabled only inside the test that needs it.
		/// </summary>
		public static readonly int[] Cameras = { 120, 121, 122 };

		public CameraScreensFixture()
		{
			for (int n = 0; n < Cameras.Length; n++)
			{
				// All three servers get the audio setting before any slot reads its camera. A
				// later LoadSettingsFromCamera on slot 122 therefore also finds a camera with
				// audio.
				Write(n, "cam_set.cgi?model_audio=1");
				App.CameraManager[Cameras[n]].Host = "127.0.0.1";
				App.CameraManager[Cameras[n]].Port = Stand.Ports[n];
				App.CameraManager[Cameras[n]].Password = CameraFixture.Password;
			}
			// Host, port and password are already set for each slot before Enabled is switched on
			// and the camera's settings are read.
			for (int n = 0; n < 2; n++)
			{
				App.CameraManager[Cameras[n]].Enabled = true;
				App.CameraManager[Cameras[n]].LoadSettingsFromCamera();
			}
			Main.Form.Show();
			Main.Login("admin", "admin");
		}

		/// <summary>A settings write to stand-in n, as the camera's own pages take it.</summary>
		public void Write(int n, string pathAndQuery)
		{
			// This goes straight to the camera over HTTP, bypassing the program. The program sees
			// the change only after it reads the camera again, through LoadSettingsFromCamera or a
			// screen's Reload.
			using (WebClient client = new WebClient())
			{
				client.Credentials = new NetworkCredential("guest", CameraFixture.Password);
				client.DownloadString("http://127.0.0.1:" + Stand.Ports[n] + "/cgi-bin/" + pathAndQuery);
			}
		}

		/// <summary>
		/// Undoes the constructor's changes to the shared CameraManager, disabling the three slots
		/// and clearing their Host, before the window and the camera servers are disposed.
		/// </summary>
		public void Dispose()
		{
			foreach (int id in Cameras)
			{
				App.CameraManager[id].Enabled = false;
				App.CameraManager[id].Host = "";
			}
			Main.Dispose();
			Stand.Dispose();
		}
	}

	public class CameraScreensTests : IClassFixture<CameraScreensFixture>
	{
		private readonly CameraScreensFixture m_fx;

		public CameraScreensTests(CameraScreensFixture fixture)
		{
			m_fx = fixture;
		}

		/// <summary>
		/// The first child of the main form is the screen being shown. Tests compare it with
		/// liveDisplay21 to check that a Close returned to the live display.
		/// </summary>
		private Control Current
		{
			get { return m_fx.Main.Form.Controls[0]; }
		}

		[Fact]
		public void AudioSetAllWritesTheRowAndCloseAsksOnceBeforeTheLiveDisplay()
		{
			m_fx.Main.Call("menu_AudioSetting_Click");
			UC_AudioSettingDisplay display = m_fx.Main.Field<UC_AudioSettingDisplay>("uC_AudioSettingDisplay1");
			PreAudioSetting row = Field<PreAudioSetting[]>(display.CtrCameraSetting, "myUserControl")[CameraScreensFixture.Cameras[0]];
			ComboBox filter = Field<ComboBox>(row, "comboBox5");

			// Index 2 of the filter combo is expected to reach the camera as filter value 2 and
			// the slot's AudioFilter as 2.
			filter.SelectedIndex = 2;
			// the camera takes the value: no SettingWarning; the worker leaves the rows and buttons to
			// the UI thread (with this check on, Mono refuses a control's handle to other threads)
			bool check = Control.CheckForIllegalCrossThreadCalls;
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				// An empty result means Set All raised no message box at all.
				Assert.Empty(Screen.AnswerMessageBoxes(() => Field<Button>(display.CtrCameraSetting, "SetAllButton").PerformClick()));
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = check;
			}
			// After a successful send, the row reports nothing left to set and Set All is disabled
			// again.
			Assert.False(row.askEnabledSetButton());
			Assert.False(Field<Button>(display.CtrCameraSetting, "SetAllButton").Enabled);
			Assert.Equal("2", m_fx.Stand.StubValue(0, "filter"));
			Assert.Equal(2, App.CameraManager[CameraScreensFixture.Cameras[0]].AudioFilter);

			// An unsaved change: the screen's own Close asks once; No leaves it unsent.
			filter.SelectedIndex = 1;
			// The list holds the text of every box that came up. Exactly one OKtoApply question is
			// expected, and the camera keeps filter 2.
			List<string> texts = Screen.AnswerMessageBoxes(() => display.ButtonClose.PerformClick(), DialogResult.No);
			Assert.Equal(new[] { App.LocRM.GetString("CameraSetting.OKtoApply") }, texts.ToArray());
			Assert.Same(m_fx.Main.Field<LiveDisplay2>("liveDisplay21"), Current);
			Assert.Equal("2", m_fx.Stand.StubValue(0, "filter"));
		}

		[Fact]
		public void WebBrowserHandsTheSelectedRowsCameraAddressToTheDefaultBrowser()
		{
			// xdg-open runs the stand-in browser that BROWSER names; it writes the address to the log.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries' folder until the folder holding
			// stubs/browser/browser.sh is found.
			while (!File.Exists(Path.Combine(root, "stubs/browser/browser.sh")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			// The temp file starts empty, so any length above zero shows the browser was started.
			string log = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("BROWSER", Path.Combine(root, "stubs/browser/browser.sh"));
			Environment.SetEnvironmentVariable("NR_BROWSER_LOG", log);
			m_fx.Main.Call("menu_AudioSetting_Click");
			UC_AudioSettingDisplay display = m_fx.Main.Field<UC_AudioSettingDisplay>("uC_AudioSettingDisplay1");
			// a click on the second camera's row selects it and enables the button
			PreAudioSetting row = Field<PreAudioSetting[]>(display.CtrCameraSetting, "myUserControl")[CameraScreensFixture.Cameras[1]];
			// The row's private mouse-down handler is called through reflection with a left click,
			// as a real click on its panel would.
			typeof(PreAudioSetting).GetMethod("panel1_MouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(row, new object[] { row, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });

			Field<Button>(display.CtrCameraSetting, "BrowserButton").PerformClick();
			Assert.True(Support.PumpUntil(() => new FileInfo(log).Length > 0, 10000), "the browser was not started");
			// The address is the camera's HTTP root on the second slot's port, followed by one
			// newline.
			Assert.Equal("http://127.0.0.1:" + m_fx.Stand.Ports[1] + "/\n", File.ReadAllText(log));
		}

		[Fact]
		public void LiveSettingReloadReadsTheCameraAndAReopenedScreenHasTheNewCamera()
		{
			int id = CameraScreensFixture.Cameras[1];
			// The title is changed behind the program's back. The finally block writes CAM2 back
			// so later tests see the usual title.
			m_fx.Write(1, "cam_set.cgi?title=RELOADED");
			try
			{
				// JPEG: the stand-in's codec and definition leave the row's fields disabled.
				m_fx.Main.Call("menu_LiveSettingJpeg_Click");
				CameraSettingJpeg jpeg = m_fx.Main.Field<UC_CameraSettingJpegDisplay>("uC_CameraSettingJpegDisplay1").CtrCameraSetting;
				PreCameraSettingJpeg jpegRow = Field<PreCameraSettingJpeg[]>(jpeg, "myUserControl")[id];
				Assert.False(Field<ComboBox>(jpegRow, "comboBox3").Enabled);
				// Reload reads the camera again, so the row now shows the title written directly
				// to the server.
				Field<Button>(jpeg, "ReloadButton").PerformClick();
				Assert.Equal("RELOADED", jpegRow.retCameraTitle());
				// Nothing was edited, so Close asks no question and goes straight back to the live
				// display.
				Assert.Empty(Screen.AnswerMessageBoxes(() => jpeg.ButtonClose.PerformClick()));
				Assert.Same(m_fx.Main.Field<LiveDisplay2>("liveDisplay21"), Current);

				// A camera enabled meanwhile gets its row when the screen is opened again.
				App.CameraManager[CameraScreensFixture.Cameras[2]].Enabled = true;
				App.CameraManager[CameraScreensFixture.Cameras[2]].LoadSettingsFromCamera();
				// The screen is opened again and its control fetched anew, since the new row only
				// exists in the reopened screen.
				m_fx.Main.Call("menu_LiveSettingJpeg_Click");
				jpeg = m_fx.Main.Field<UC_CameraSettingJpegDisplay>("uC_CameraSettingJpegDisplay1").CtrCameraSetting;
				Assert.NotNull(Field<PreCameraSettingJpeg[]>(jpeg, "myUserControl")[CameraScreensFixture.Cameras[2]]);

				// H.264: the same rows; Close returns to the live display.
				m_fx.Main.Call("menu_LiveSettingH264_Click");
				CameraSettingH264 h264 = m_fx.Main.Field<UC_CameraSettingH264Display>("uC_CameraSettingH264Display1").CtrCameraSetting;
				PreCameraSettingH264[] rows = Field<PreCameraSettingH264[]>(h264, "myUserControl");
				Assert.False(Field<Control>(rows[id], "customTextBox1").Enabled);
				// a row's Set leaves the camera's live audio as it was
				App.CameraManager[id].EnableAudio = true;
				Screen.AnswerMessageBoxes(() => Invoke(rows[id], "setButton_Click", null, EventArgs.Empty));
				Assert.True(App.CameraManager[id].EnableAudio);
				Screen.AnswerMessageBoxes(() => h264.ButtonClose.PerformClick(), DialogResult.No);
				Assert.Same(m_fx.Main.Field<LiveDisplay2>("liveDisplay21"), Current);
			}
			finally
			{
				// Slot 122 is disabled and audio turned off here even when an assertion failed, so
				// later tests see the fixture's state.
				App.CameraManager[CameraScreensFixture.Cameras[2]].Enabled = false;
				App.CameraManager[id].EnableAudio = false;
				m_fx.Write(1, "cam_set.cgi?title=CAM2");
			}
		}

		[Fact]
		public void LiveSettingPasteAllThenSetAllWritesThePastedValueToBothCameras()
		{
			// the second camera's resolution differs from the first's
			m_fx.Write(1, "record_set.cgi?normal_resol=3");
			// Reloads slot 121 so the program holds the different resolution before the screen
			// builds its rows.
			App.CameraManager[CameraScreensFixture.Cameras[1]].LoadSettingsFromCamera();
			m_fx.Main.Call("menu_LiveSettingJpeg_Click");
			CameraSettingJpeg jpeg = m_fx.Main.Field<UC_CameraSettingJpegDisplay>("uC_CameraSettingJpegDisplay1").CtrCameraSetting;
			PreCameraSettingJpeg row = Field<PreCameraSettingJpeg[]>(jpeg, "myUserControl")[CameraScreensFixture.Cameras[0]];
			// Selecting the first row makes Copy take its values. Paste All then puts them into
			// every row, including the second camera's.
			Invoke(row, "panel1_MouseDown", row, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			Field<Button>(jpeg, "CopyButton").PerformClick();
			Field<Button>(jpeg, "PasteAllButton").PerformClick();
			// the sending thread reaches the rows once the Sending dialog is up (held at its cancel check till then)
			object cancelCheck = Field(jpeg, "m_lock_SetAllStatus");
			// The test takes the lock itself before Set All. The sending thread then waits at its
			// cancel check until the dialog is visible. Monitor.Exit must run on the thread that
			// entered, so the release comes from a Forms timer that ticks on this thread while
			// messages are pumped. IsEntered limits it to a single release.
			Monitor.Enter(cancelCheck);
			using (System.Windows.Forms.Timer shown = new System.Windows.Forms.Timer())
			{
				shown.Interval = 100;
				shown.Tick += delegate
				{
					if (Field<Form>(jpeg, "sending").Visible && Monitor.IsEntered(cancelCheck))
						Monitor.Exit(cancelCheck);
				};
				shown.Start();
				Assert.Empty(Screen.AnswerMessageBoxes(() => Field<Button>(jpeg, "SetAllButton").PerformClick()));
			}
			// Both camera servers must now hold the same resolution, the first camera's value
			// pasted into the second.
			Assert.Equal(m_fx.Stand.StubValue(0, "normal_resol"), m_fx.Stand.StubValue(1, "normal_resol"));
			Assert.Empty(Screen.AnswerMessageBoxes(() => jpeg.ButtonClose.PerformClick()));
		}

		[Fact]
		public void ChangeIPRefusesAWrongAddressAndTheCameraTakesTheNewOne()
		{
			// A stand-in of its own answers the search on 127.0.0.1:10001, where SearchCameraCls sends.
			string stub = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(stub, "stubs/camera/bin/CameraStub.exe")))
				stub = Path.GetDirectoryName(stub.TrimEnd('/'));
			// Binding port 0 makes the OS pick a free port. The listener is stopped at once so the
			// new camera process can bind that port.
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Process process = Process.Start(new ProcessStartInfo("mono",
				"\"" + Path.Combine(stub, "stubs/camera/bin/CameraStub.exe") + "\" --port " + port + " --search-port 10001") { UseShellExecute = false });
			// The search is aimed at loopback. The old address is put back in the finally block,
			// since SearchAddress is static.
			IPAddress old = SearchCameraCls.SearchAddress;
			SearchCameraCls.SearchAddress = IPAddress.Loopback;
			SearchCameraForm form = new SearchCameraForm();
			try
			{
				// Gives the new process time to start listening before the search form sends.
				Thread.Sleep(1500);
				form.Show();
				ListView list = Field<ListView>(form, "listView1");
				Label status = Field<Label>(form, "lbl_Status");
				WaitFor(() => list.Items.Count > 0);
				// the user waits for the search to end
				Field<SearchCameraCls>(form, "m_pSearch").Cancel();
				WaitFor(() => status.Text.EndsWith("found."));
				// the stand-in's camera (its MAC ends with its port)
				ListViewItem mine = null;
				foreach (ListViewItem item in list.Items)
					if (item.Text.EndsWith(string.Format("-{0:X2}-{1:X2}", port >> 8, port & 0xFF)))
						mine = item;
				mine.Selected = true;
				TextBox ip = Field<TextBox>(form, "txt_IP");
				Button change = Field<Button>(form, "btn_Edit");

				// 300 is out of range for an IPv4 octet, so the change is refused with
				// IPAddressError and nothing is sent.
				ip.Text = "127.0.0.300";
				Assert.Equal(new[] { App.LocRM.GetString("CameraSetting.IPAddressError") }, Screen.AnswerMessageBoxes(() => change.PerformClick()).ToArray());

				ip.Text = "127.0.0.5";
				change.PerformClick();
				WaitFor(() => status.Text == "The IP address was changed.");
				Assert.Equal("127.0.0.5", mine.SubItems[1].Text);
				using (WebClient client = new WebClient())
				{
					// The camera's /stub/values page lists its settings as name=value lines, and
					// the new ip must be among them.
					Assert.Contains("ip=127.0.0.5\n", client.DownloadString("http://127.0.0.1:" + port + "/stub/values"));
				}
			}
			finally
			{
				form.Close();
				form.Dispose();
				SearchCameraCls.SearchAddress = old;
				process.Kill();
				process.WaitForExit();
				Thread.Sleep(1500);
			}
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 300 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			Assert.True(condition());
		}
	}
}
