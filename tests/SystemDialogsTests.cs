/*
 * Drives the main window's system dialogs through reflection on their private controls and
 * handlers, then checks the settings and visible effects they leave behind. Each test class gets
 * its own MainFixture window through xUnit's class fixture, and the tests in a class share it, so
 * constructors first bring back a shown, logged-in state and tests put changed settings back in
 * finally blocks. Minimizing and tray Exit run on windows of their own, since one leaves the
 * window minimized while running and the other disposes it.
 */
using System;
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
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.Main;
using TALVATO.VASW50.NetworkRecorder.UI.UserManagement;
using TALVATO.VASW50.NetworkRecorder.UI.UserRegistration;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using TALVATO.VASW50.NetworkRecorder.UserManagement;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The system dialogs and the main window's own jobs around them, on the main window shown and
	/// logged in as admin.
	/// </summary>
	public class SystemDialogsTests : IClassFixture<MainFixture>
	{
		private readonly MainFixture m_pMain;

		/// <summary>
		/// Resets the shared window: shown, logged in as admin (logging off first when another user
		/// is current), Normal size and a 1x1 layout, because an earlier test may have left any of
		/// these changed. A null Menu is treated as not logged in. Pump lets the relayout finish
		/// before tests measure viewports.
		/// </summary>
		public SystemDialogsTests(MainFixture main)
		{
			m_pMain = main;
			if (!m_pMain.Form.Visible)
			{
				m_pMain.Form.Show();
			}
			if (m_pMain.Form.Menu == null || App.UserManager.CurrentUser.Name != "admin")
			{
				if (m_pMain.Form.Menu != null)
				{
					m_pMain.Call("menu_LogOff_Click");
				}
				m_pMain.Login("admin", "admin");
			}
			m_pMain.Form.WindowState = FormWindowState.Normal;
			m_pMain.Call("menu_View1x1_Click");
			Pump(200);
		}

		/// <summary>
		/// Read from the form's private field on every access, so it always reflects the current
		/// display.
		/// </summary>
		private LiveDisplay2 Live
		{
			get { return m_pMain.Field<LiveDisplay2>("liveDisplay21"); }
		}

		[Fact]
		public void ClockCameraAdjustSetsTheCamerasClockToTheNtpServersTime()
		{
			// Camera slot 20 is pointed at the second camera of CameraFixture only for this test;
			// finally disables it again.
			const int cam = 20;
			int port;
			// Binding to port 0 lets the OS pick a free loopback port; the socket is closed so the
			// NTP stub can listen on that number.
			using (UdpClient free = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				port = ((IPEndPoint)free.Client.LocalEndPoint).Port;
			}
			string exe = null;
			// Walks up from the test assembly directory until NtpStub.exe is found or the root is
			// passed, which leaves exe null.
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null && exe == null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "stubs", "ntp", "bin", "NtpStub.exe");
				exe = File.Exists(p) ? p : null;
			}
			// Failing here stops the test before any process is started or camera settings are
			// changed.
			Assert.NotNull(exe);
			// The stand-in NTP server is a day ahead of this machine.
			Process ntp = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port + " --offset 86400") { UseShellExecute = false });
			CameraFixture cameras = new CameraFixture();
			CameraManagement.Camera camera = App.CameraManager[cam];
			camera.Host = "127.0.0.1";
			camera.Port = cameras.Ports[1];
			camera.Password = CameraFixture.Password;
			camera.Enabled = true;
			try
			{
				// Gives the NTP stub and the camera stubs time to start listening before Apply
				// queries them.
				Thread.Sleep(1500);
				// MessageBoxes is built with OK as the answer, and the empty Texts check below
				// shows that Apply raised no message box.
				using (DialogTests.MessageBoxes boxes = new DialogTests.MessageBoxes(DialogResult.OK))
				using (Clock dialog = new Clock(m_pMain.Field<TimeSync.TimeSync>("timesync")))
				{
					dialog.Show();
					Field<TextBox>(dialog, "text_NtpServer").Text = "127.0.0.1:" + port;
					Field<CheckBox>(dialog, "chkBox_Camera").Checked = true;
					Field<Button>(dialog, "btn_Apply").PerformClick();
					Assert.Empty(boxes.Texts);
				}
				// Only the date and hour of the camera stub's clock are compared, so the seconds
				// between Apply and this check do not matter.
				Assert.StartsWith(DateTime.UtcNow.AddDays(1).ToString("yyyy-MM-dd HH"), cameras.StubValue(1, "clock"));
				Assert.True(App.OtherSettings.ClockCameraAdjust);
			}
			finally
			{
				// Runs even when an assertion fails, because App settings and cameras are shared
				// with later tests.
				camera.Enabled = false;
				App.OtherSettings.ClockCameraAdjust = false;
				ntp.Kill();
				ntp.WaitForExit();
				cameras.Dispose();
			}
		}

		[Fact]
		public void DisplaySettingTakesTheCameraTitleOffTheViewports()
		{
			// Samples a band 40 pixels wide and one font line high at (4,4) of the first viewport
			// in the 1x1 layout.
			Viewport viewport = Live.ViewportGrid[0];
			App.OtherSettings.DisplayCameraTitle = true;
			Rectangle title = new Rectangle(4, 4, 40, viewport.Font.Height);
			try
			{
				// A different pixel string after OK shows the title is no longer painted in that
				// band.
				string before = Pixels(Draw(viewport), title);
				using (Display dialog = new Display(Live))
				{
					dialog.Show();
					Field<CheckBox>(dialog, "chkBox_CameraTitle").Checked = false;
					Field<Button>(dialog, "btn_OK").PerformClick();
				}
				Assert.False(App.OtherSettings.DisplayCameraTitle);
				Assert.NotEqual(before, Pixels(Draw(viewport), title));
			}
			finally
			{
				App.OtherSettings.DisplayCameraTitle = true;
			}
		}

		/// <summary>
		/// Writes each pixel of area as hex ARGB into one string, so two drawings compare with one
		/// equality check. It disposes the bitmap, so callers pass a fresh Draw result; area must
		/// lie inside the bitmap or GetPixel throws.
		/// </summary>
		private static string Pixels(Bitmap bitmap, Rectangle area)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			using (bitmap)
			{
				for (int y = area.Top; y < area.Bottom; y++)
					for (int x = area.Left; x < area.Right; x++)
						text.Append(bitmap.GetPixel(x, y).ToArgb().ToString("x"));
			}
			return text.ToString();
		}

		[Fact]
		public void AUserAddedInUserRegistrationLogsInToTheCamerasAndMenusItsRightsAllow()
		{
			// Set inside the timer when the rights dialog is still open 3 seconds after OK;
			// checked only after the registration dialog is gone.
			bool stuck = false;
			using (UserRegistrationForm dialog = new UserRegistrationForm())
			{
				dialog.Show();
				dialog.UserID = "viewer";
				dialog.Password = "abcd";
				dialog.PasswordConf = "abcd";
				Field<Button>(dialog, "button_Add").PerformClick();
				ListBox users = Field<ListBox>(dialog, "listBox_User");
				users.SelectedIndex = users.FindStringExact("viewer");
				// The rights dialog opens modal: Live view of camera 1 only, no main menu setup, OK.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				// MaxValue means OK has not been clicked yet.
				DateTime clicked = DateTime.MaxValue;
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						EditAuthentication edit = form as EditAuthentication;
						if (edit == null || !edit.Visible)
							continue;
						if (clicked == DateTime.MaxValue)
						{
							// The grid column index is the private nested Edit enum's LiveView
							// value, so it follows that enum's order; row 0 is the first camera.
							object live = Enum.Parse(typeof(EditAuthentication).GetNestedType("Edit", BindingFlags.NonPublic), "LiveView");
							((System.Data.DataView)Field<DataGrid>(edit, "dataGrid1").DataSource).Table.Rows[0][(int)live] = true;
							clicked = DateTime.UtcNow;
							Field<Button>(edit, "btn_OK").PerformClick();
						}
						else if (DateTime.UtcNow > clicked.AddSeconds(3))
						{
							stuck = true;		// OK did not end the modal dialog
							edit.Close();
						}
						// Handles the first visible rights dialog only, once per tick.
						return;
					}
				};
				// button_Edit opens the rights dialog modally and blocks here in its message loop;
				// this Forms timer ticks inside that loop, ticks LiveView and clicks OK, and after
				// 3 seconds closes the dialog itself so the test cannot hang.
				timer.Start();
				Field<Button>(dialog, "button_Edit").PerformClick();
				// PerformClick has returned, so the modal loop is over and the timer is disposed
				// before it can touch other forms.
				timer.Dispose();
				Field<Button>(dialog, "button_OK").PerformClick();
			}
			Assert.False(stuck);
			User viewer = null;
			// Searches every slot up to MaxUserCount for the added user, skipping empty (null)
			// slots.
			for (int i = 0; i < UserManager.MaxUserCount; i++)
			{
				if (App.UserManager[i] != null && App.UserManager[i].Name == "viewer")
					viewer = App.UserManager[i];
			}
			Assert.NotNull(viewer);
			try
			{
				m_pMain.Call("menu_LogOff_Click");
				m_pMain.Login("viewer", "abcd");
				Assert.Same(viewer, App.UserManager.CurrentUser);
				Assert.False(m_pMain.Field<MenuItem>("menu_Options").Enabled);

				// A picture of camera 1 shows; camera 2, which the user may not view, shows none.
				m_pMain.Call("menu_View2x2_Click");
				// Gives the 2x2 layout time to settle before bounds are read; the assert message
				// dumps the sizes that show why layout failed.
				Pump(300);
				Viewport[] viewports = { Live.ViewportGrid[0], Live.ViewportGrid[1] };
				Assert.True(viewports[1].Visible && viewports[1].Width > 0, "2x2 not laid out: form " + m_pMain.Form.ClientSize + " live " + Live.Size + " grid " + Live.ViewportGrid.Size + " " + viewports[1].Bounds + " " + App.LayoutManager.DisplayMode);
				byte[] red;
				// An all-red JPEG lets a drawn viewport be recognised by its middle pixel.
				using (Bitmap picture = new Bitmap(64, 48))
				using (Graphics g = Graphics.FromImage(picture))
				using (MemoryStream jpeg = new MemoryStream())
				{
					g.Clear(Color.Red);
					picture.Save(jpeg, ImageFormat.Jpeg);
					red = jpeg.ToArray();
				}
				// Feeds the same red frame straight into each viewport through its private
				// StoreImage, in Live state, without any camera.
				MethodInfo store = typeof(Viewport).GetMethod("StoreImage", BindingFlags.Instance | BindingFlags.NonPublic);
				bool[] shown = new bool[2];
				for (int i = 0; i < 2; i++)
				{
					Assert.Equal(i, viewports[i].CameraID);
					store.Invoke(viewports[i], new object[] { red, DateTime.Now, DateTime.UtcNow, VideoSelectorState.Live });
					using (Bitmap drawn = Draw(viewports[i]))
					{
						Color middle = drawn.GetPixel(drawn.Width / 2, drawn.Height / 2);
						// Thresholds rather than exact red allow for JPEG compression. Viewport 0
						// must show red and viewport 1 must not, since the user got LiveView for
						// the first row only.
						shown[i] = middle.R > 200 && middle.G < 60;
					}
				}
				Assert.Equal(new[] { true, false }, shown);
			}
			finally
			{
				// Logs off and removes the user even on failure, then restores admin; the check
				// after finally shows admin's Options menu is enabled again.
				m_pMain.Call("menu_LogOff_Click");
				App.UserManager.Remove(viewer);
				m_pMain.Login("admin", "admin");
			}
			Assert.True(m_pMain.Field<MenuItem>("menu_Options").Enabled);
		}

		[Fact]
		public void HelpAboutNamesTheProgramAndItsVersionAndWebPageSaysWhenNoAddressIsSet()
		{
			using (DialogTests.MessageBoxes boxes = new DialogTests.MessageBoxes(DialogResult.OK))
			{
				// Both handlers run in one MessageBoxes scope, so Texts[0] is the About text and
				// Texts[1] the web-page message.
				m_pMain.Call("menu_About_Click");
				m_pMain.Call("menu_WebPage_Click");
				AssemblyName program = typeof(Form_Main).Assembly.GetName();
				Assert.Equal(2, boxes.Texts.Count);
				// The expected About text is the assembly name, a newline, then the localized
				// Version word, a space and the assembly version.
				Assert.Equal(program.Name + "\n" + App.LocRM.GetString("Version") + " " + program.Version, boxes.Texts[0]);
				Assert.Equal(App.LocRM.GetString("WebPageNotSet"), boxes.Texts[1]);
			}
		}
	}

	/// <summary>
	/// The jobs that minimize the main window, on a main window of their own (a window manager runs
	/// on the test display while they do).
	/// </summary>
	public class MinimizedWindowTests : IClassFixture<MainFixture>
	{
		private readonly MainFixture m_pMain;

		/// <summary>
		/// Shows and logs in only on first use; the tests here reuse the window as left, so each
		/// returns it to Normal.
		/// </summary>
		public MinimizedWindowTests(MainFixture main)
		{
			m_pMain = main;
			if (!m_pMain.Form.Visible)
			{
				m_pMain.Form.Show();
				m_pMain.Login("admin", "admin");
			}
			Application.DoEvents();
		}

		[Fact]
		public void PopupSettingBringsTheMinimizedWindowToTheFrontWhenAnAlarmRecordingStarts()
		{
			// Recorder 7 is driven through its private OnAlarmRecording and OnNoAlarmRecording
			// methods, so no alarm input is needed.
			Recording.AlarmRecorder recorder = App.AlarmRecorderManager[7];
			MethodInfo alarm = typeof(Recording.AlarmRecorder).GetMethod("OnAlarmRecording", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo noAlarm = typeof(Recording.AlarmRecorder).GetMethod("OnNoAlarmRecording", BindingFlags.Instance | BindingFlags.NonPublic);
			Form form = m_pMain.Form;
			// With popups off the alarm must leave the window minimized; after the Popup dialog
			// enables them, the same alarm must restore it.
			App.OtherSettings.PopupEnabled = false;
			using (WindowManager())
			{
				try
				{
					Minimize(form);
					alarm.Invoke(recorder, new object[] { new Recording.AlarmRecordingEventArgs(7) });
					Pump(500);
					Assert.Equal(FormWindowState.Minimized, form.WindowState);
					// Clears the first alarm before the Popup dialog and the second alarm.
					noAlarm.Invoke(recorder, new object[] { new Recording.NoAlarmRecordingEventArgs(7) });

					using (Popup dialog = new Popup())
					{
						dialog.Show();
						Field<CheckBox>(dialog, "chkBox_Enable").Checked = true;
						Field<Button>(dialog, "btn_OK").PerformClick();
					}
					Assert.True(App.OtherSettings.PopupEnabled);
					alarm.Invoke(recorder, new object[] { new Recording.AlarmRecordingEventArgs(7) });
					Pump(500);
					Assert.Equal(FormWindowState.Normal, form.WindowState);
				}
				finally
				{
					// Clears the alarm, turns popups off and restores Normal even after a failure,
					// so the next test starts from a normal window.
					noAlarm.Invoke(recorder, new object[] { new Recording.NoAlarmRecordingEventArgs(7) });
					App.OtherSettings.PopupEnabled = false;
					form.WindowState = FormWindowState.Normal;
					Pump(300);
				}
			}
		}

		/// <summary>
		/// Polls up to 50 times with 50 ms pumps, about 2.5 seconds, for the window manager to
		/// apply the state before asserting.
		/// </summary>
		private static void Minimize(Form form)
		{
			form.WindowState = FormWindowState.Minimized;
			for (int i = 0; i < 50 && form.WindowState != FormWindowState.Minimized; i++)
			{
				Pump(50);
			}
			Assert.Equal(FormWindowState.Minimized, form.WindowState);
		}

		[Fact]
		public void TrayIconCarriesReturnAndExitWhileTheWindowIsMinimized()
		{
			Form_Main form = m_pMain.Form;
			NotifyIcon tray = m_pMain.Field<NotifyIcon>("notifyIcon1");
			ContextMenu menu = m_pMain.Field<ContextMenu>("contextMenu1");
			// The tray menu must be the form's contextMenu1 with Return first and Exit second; the
			// tray Exit test relies on Exit at index 1.
			Assert.Same(menu, tray.ContextMenu);
			Assert.Equal(new[] { m_pMain.Field<MenuItem>("menu_Task_Return"), m_pMain.Field<MenuItem>("menu_Task_Exit") }, new[] { menu.MenuItems[0], menu.MenuItems[1] });

			using (WindowManager())
			{
				Minimize(form);
				Pump(300);
				// Once minimized the tray icon shows; Return must restore Normal and hide the
				// icon, polled for up to 60 × 50 ms.
				Assert.True(tray.Visible);
				menu.MenuItems[0].PerformClick();
				for (int i = 0; i < 60 && tray.Visible; i++)
				{
					Pump(50);
				}
				Assert.Equal(FormWindowState.Normal, form.WindowState);
				Assert.False(tray.Visible);
			}
		}
	}

	/// <summary>
	/// Task tray Exit on a main window of its own, since it ends that window.
	/// </summary>
	public class TrayExitTests : IClassFixture<MainFixture>
	{
		private readonly MainFixture m_pMain;

		/// <summary>
		/// No setup: the test shows and logs in itself, and nothing else runs on this window after
		/// Exit disposes it.
		/// </summary>
		public TrayExitTests(MainFixture main)
		{
			m_pMain = main;
		}

		[Fact]
		public void TrayExitClosesTheMainWindow()
		{
			m_pMain.Form.Show();
			m_pMain.Login("admin", "admin");
			// Index 1 is Exit, as the tray icon test checks; one DoEvents must be enough for the
			// window to be disposed.
			m_pMain.Field<ContextMenu>("contextMenu1").MenuItems[1].PerformClick();
			Application.DoEvents();
			Assert.True(m_pMain.Form.IsDisposed);
		}
	}
}
