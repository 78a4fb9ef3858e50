/*
 * Opens the program's option dialogs (timer schedule, proxy, user registration and rights,
 * password change, backup and restore, NTP clock, startup shortcut and buzzer), fills their
 * controls, presses their buttons and checks what reached the shared settings and managers in App
 * and the files they save. Each test runs in a new temp folder that the constructor makes the
 * working directory and Dispose removes. Message boxes are answered by the nested MessageBoxes
 * class, which records their texts in order so tests can compare them with localized strings. The
 * NTP test answers one SNTP request from a background thread, and the startup test redirects the
 * registry's Common Startup folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.UI.Main;
using TALVATO.VASW50.NetworkRecorder.UI.TimerSetting;
using TALVATO.VASW50.NetworkRecorder.UI.UserRegistration;
using TALVATO.VASW50.NetworkRecorder.UserManagement;
using Xunit;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The option dialogs as the menu opens them (run under Xvfb). Each test works in a folder of
	/// its own, which holds the .\SettingFiles\ the dialogs save into.
	/// </summary>
	public class DialogTests : IDisposable
	{
		private readonly string folder;
		private readonly string previousFolder;

		public DialogTests()
		{
			// xUnit makes a new instance per test, so each test gets a fresh folder; the working
			// directory is process-wide, which is why Dispose puts it back before deleting the
			// folder.
			previousFolder = Environment.CurrentDirectory;
			folder = Path.Combine(Path.GetTempPath(), "DialogTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "SettingFiles"));
			Environment.CurrentDirectory = folder;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = previousFolder;
			// An IOException while deleting leaves the folder behind rather than failing the test.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		[Fact]
		public void TimerSlotsAreSavedThroughTheManagerAndReopenUnchanged()
		{
			// Tab 2 edits the schedule of App.TimerRecorderManager[1], as the checks below show;
			// the same offset puts tab 5 on manager 4 in the next test.
			using (TimerSetting dialog = OpenTimerTab(2))
			{
				TimerSettingControl slots = Field<TimerSettingControl>(dialog, "timerSettingControl");
				SetSlot(slots, 0, 1, 9, 30, 17, 0);		// Monday 09:30-17:00
				SetSlot(slots, 1, 7, 20, 0, 24, 0);		// Sunday 20:00-24:00
				Field<Button>(dialog, "button_Ok").PerformClick();
			}
			// OK saved through the manager: the times come back as plain numbers, day index 1 as
			// Week.Mon and 7 as Week.Sun, and only the two set slots are on.
			TimerRecorderSetting saved = App.TimerRecorderManager[1].TimerRecorderSetting;
			Assert.Equal(new[] { 9, 30, 17, 0 }, new[] { saved.StartHour[0], saved.StartMinute[0], saved.EndHour[0], saved.EndMinute[0] });
			Assert.Equal(Week.Mon, saved.Day[0]);
			Assert.Equal(Week.Sun, saved.Day[1]);
			Assert.True(saved.SetChecked[0] && saved.SetChecked[1] && !saved.SetChecked[2]);

			using (TimerSetting dialog = OpenTimerTab(2))
			{
				TimerSettingControl slots = Field<TimerSettingControl>(dialog, "timerSettingControl");
				// Reopening shows the combo indexes SetSlot chose: hour 9 is index 10, minute 30
				// index 31, hour 17 index 18 and minute 0 index 1.
				Assert.Equal(new[] { 1, 10, 31, 18, 1 }, new[] { slots.Day[0].SelectedIndex, slots.StartHour[0].SelectedIndex, slots.StartMinute[0].SelectedIndex, slots.EndHour[0].SelectedIndex, slots.EndMinute[0].SelectedIndex });
				Assert.Equal(7, slots.Day[1].SelectedIndex);
				Assert.True(slots.Checked[0].Checked && slots.Checked[1].Checked && !slots.Checked[2].Checked);
			}
		}

		[Fact]
		public void OverlappingTimerSlotsAreRefused()
		{
			// Wednesday 08:00-12:00 and every day 11:00-13:00 share 11:00-12:00, so exactly one
			// box appears, answered OK, the dialog stays open and nothing reaches manager 4.
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
			using (TimerSetting dialog = OpenTimerTab(5))
			{
				TimerSettingControl slots = Field<TimerSettingControl>(dialog, "timerSettingControl");
				SetSlot(slots, 0, 3, 8, 0, 12, 0);		// Wednesday 08:00-12:00
				SetSlot(slots, 1, 0, 11, 0, 13, 0);		// every day 11:00-13:00
				Field<Button>(dialog, "button_Ok").PerformClick();
				Assert.Single(boxes.Texts);
				Assert.True(dialog.Visible);
				Assert.False(App.TimerRecorderManager[4].TimerRecorderSetting.SetChecked[0]);
			}
		}

		[Fact]
		public void ProxyRefusesPortZeroAndPushesAValidProxyIntoTheCameras()
		{
			// Port 0 is refused with one message and ProxyPort keeps its old value; 8080 is
			// accepted without another box and pushed into the cameras as a WebProxy.
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
			using (Proxy dialog = new Proxy())
			{
				dialog.Show();
				Field<TextBox>(dialog, "text_ProxyServer").Text = "127.0.0.1";
				Field<TextBox>(dialog, "text_Port").Text = "0";
				Field<Button>(dialog, "btn_Apply").PerformClick();
				Assert.Equal(new[] { Text("Proxy.PortSetError") }, boxes.Texts);
				Assert.NotEqual("0", App.OtherSettings.ProxyPort);

				Field<TextBox>(dialog, "text_Port").Text = "8080";
				Field<Button>(dialog, "btn_Apply").PerformClick();
				Assert.Single(boxes.Texts);
				Assert.Equal("8080", App.OtherSettings.ProxyPort);
				WebProxy proxy = Assert.IsType<WebProxy>(App.CameraManager[0].Proxy);
				Assert.Equal(8080, proxy.Address.Port);
			}
		}

		[Fact]
		public void UserRegistrationAddsAValidUserAndRefusesBadIdsAndPasswords()
		{
			// Copy with a new UserManager resets the shared manager to its defaults, whose entry 0
			// becomes the current user; the added user therefore lands at index 1.
			App.UserManager.Copy(new UserManager());
			App.UserManager.CurrentUser = App.UserManager[0];
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
			using (UserRegistrationForm dialog = new UserRegistrationForm())
			{
				dialog.Show();
				AddUser(dialog, "op 1", "abcd");	// space not allowed in an ID
				AddUser(dialog, "op1", "ab");		// password shorter than 4
				AddUser(dialog, "op1", "abcd");
				AddUser(dialog, "op1", "efgh");		// duplicate ID
				// Boxes come in the order of the refused adds; the valid third add shows none.
				Assert.Equal(new[] { Text("UserRegist.UserIdAlphaNumberOnlyError"), Text("UserRegist.PasswordChar4to16Error"), Text("UserRegist.UserIDDupError") }, boxes.Texts);
				// Apply copies the dialog's list into App.UserManager and saves it, which the
				// reload from file confirms.
				Field<Button>(dialog, "button_Apply").PerformClick();
				dialog.Hide();
			}
			Assert.Equal("op1", App.UserManager[1].Name);
			Assert.Equal("abcd", App.UserManager[1].Password);
			UserManager reloaded = new UserManager();
			reloaded.Load();
			Assert.Equal("abcd", reloaded[1].Password);
		}

		[Fact]
		public void EditedRightsFollowTheirRulesAndAnUnsavedTalkChangeIsAskedAbout()
		{
			// The user gets live view on all 128 cameras and is saved, so the dialog's working
			// copy starts with it.
			User viewer = new User("op1", "abcd");
			for (int i = 0; i < 128; i++)
				viewer.APUserAuthority.LiveView[i] = true;
			App.UserManager.Copy(new UserManager());
			App.UserManager.Add(viewer);
			App.UserManager.Save();
			App.UserManager.CurrentUser = App.UserManager[0];
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.Cancel))
			using (UserRegistrationForm dialog = new UserRegistrationForm())
			{
				dialog.Show();
				// The rights editor works on m_workUserManager, the dialog's own copy, so nothing
				// reaches App.UserManager until Apply.
				User work = Field<UserManager>(dialog, "m_workUserManager")[1];
				using (EditAuthentication edit = new EditAuthentication(work))
				{
					edit.Show();
					Field<Button>(edit, "btn_SelectAll_Talk").PerformClick();
					Field<Button>(edit, "btn_ClearAll_Live").PerformClick();	// refused: Talk needs it
					Field<Button>(edit, "btn_OK").PerformClick();
				}
				// Camera index 5 as a sample: talk and live view on, record untouched.
				Assert.True(work.APUserAuthority.Talk[5] && work.APUserAuthority.LiveView[5] && !work.APUserAuthority.Record[5]);
				// Closing with the unsaved change asks OKtoApply; the Cancel answer keeps the
				// dialog open, and App.UserManager still has no talk right.
				dialog.Close();
				Assert.Equal(new[] { Text("CameraSetting.OKtoApply") }, boxes.Texts);
				Assert.True(dialog.Visible);
				dialog.Hide();
			}
			Assert.False(App.UserManager[1].APUserAuthority.Talk[5]);
		}

		[Fact]
		public void EachClickOnARightsCellTogglesItOnceShowsItAndItIsSaved()
		{
			App.UserManager.Copy(new UserManager());
			App.UserManager.Add(new User("op1", "abcd"));
			App.UserManager.Save();
			App.UserManager.CurrentUser = App.UserManager[0];
			using (UserRegistrationForm dialog = new UserRegistrationForm())
			{
				dialog.Show();
				using (EditAuthentication edit = new EditAuthentication(Field<UserManager>(dialog, "m_workUserManager")[1]))
				{
					edit.Show();
					// clicks as Mono's X11 driver delivers them: pointer on the cell, left button
					// down, the grid's OnMouseDown; Record of camera 1 (the first click after the
					// dialog opens), of camera 2, of camera 1, and of camera 1 again (the current cell)
					DataGrid grid = Field<DataGrid>(edit, "dataGrid1");
					// MouseState is a private static of Mono's X11 driver; it is set to Left only
					// around the OnMouseDown call, so the press is seen with the left button held.
					FieldInfo buttons = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
					const int record = 5, live = 2;
					// Record column 5 is clicked on rows 0, 1, 0, 0; each click flips one cell, so
					// row 0 goes on, row 1 on, row 0 off and row 0 on again, matching expected.
					int[] rows = { 0, 1, 0, 0 };
					bool[] expected = { true, true, false, true };
					for (int i = 0; i < rows.Length; i++)
					{
						System.Drawing.Rectangle cell = grid.GetCellBounds(rows[i], record);
						// Each press puts the pointer in the middle of the cell and focuses the
						// grid first, as a real click would find them.
						System.Drawing.Point middle = new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
						Cursor.Position = grid.PointToScreen(middle);
						grid.Focus();
						buttons.SetValue(null, MouseButtons.Left);
						Invoke(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, middle.X, middle.Y, 0));
						buttons.SetValue(null, MouseButtons.None);
						Pump(200);
						Assert.Equal(expected[i], (bool)grid[rows[i], record]);
					}
					// Live view of cameras 1 and 2, set by the Record rule, show a tick (dark pixels);
					// camera 3's shows none.
					using (System.Drawing.Bitmap shown = Draw(grid))
					{
						// A live-view cell counts as ticked when any pixel in it has brightness
						// below 0.2; record on rows 0 and 1 turned their live view on, row 2 stays
						// clear.
						bool[] ticked = new bool[3];
						for (int row = 0; row < 3; row++)
						{
							System.Drawing.Rectangle cell = grid.GetCellBounds(row, live);
							for (int y = cell.Top; y < cell.Bottom; y++)
								for (int x = cell.Left; x < cell.Right; x++)
									ticked[row] |= shown.GetPixel(x, y).GetBrightness() < 0.2;
						}
						Assert.Equal(new[] { true, true, false }, ticked);
					}
					Field<Button>(edit, "btn_OK").PerformClick();
				}
				Field<Button>(dialog, "button_Apply").PerformClick();
				dialog.Hide();
			}
			UserManager reloaded = new UserManager();
			reloaded.Load();
			UserAuthority rights = reloaded[1].APUserAuthority;
			// After OK, Apply and a reload from file, record on cameras 1 and 2 brought live view
			// and playback along and nothing else: six rights on across all six arrays.
			Assert.True(rights.Record[0] && rights.Record[1] && rights.LiveView[0] && rights.LiveView[1] && rights.Playback[0] && rights.Playback[1]);
			int on = 0;
			foreach (bool[] right in new[] { rights.LiveView, rights.Talk, rights.Playback, rights.Record, rights.PTZControl, rights.CameraMenuSetup })
				on += Array.FindAll(right, r => r).Length;
			Assert.Equal(6, on);
		}

		[Fact]
		public void ChangePasswordNeedsTheCurrentPassword()
		{
			User user = new User("op2", "abcd");
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
			using (ChangePassword dialog = new ChangePassword(user, "wxyz"))
			{
				dialog.Show();
				// The dialog gets the user and the new password; OK with a wrong current password
				// gives one box and Ret false, then the right one gives Ret true and replaces the
				// password.
				Field<TextBox>(dialog, "textBox_Current").Text = "zzzz";
				Field<Button>(dialog, "button_OK").PerformClick();
				Assert.Single(boxes.Texts);
				Assert.False(dialog.Ret);
				Field<TextBox>(dialog, "textBox_Current").Text = "abcd";
				Field<Button>(dialog, "button_OK").PerformClick();
				Assert.True(dialog.Ret);
			}
			Assert.Equal("wxyz", user.Password);
		}

		[Fact]
		public void ChangePasswordSpeaksTheChosenLanguage()
		{
			// Only the thread's UI culture changes, and it is restored in finally so later tests
			// read their default texts.
			System.Globalization.CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de");	// as the login screen's Deutsch sets it
			try
			{
				using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
				using (ChangePassword dialog = new ChangePassword(new User("op2", "abcd"), "wxyz"))
				{
					dialog.Show();
					// OK with the current password as opened brings the wrong-password message, so
					// the title, a label and the box text can all be compared in German.
					Field<Button>(dialog, "button_OK").PerformClick();
					Assert.Equal(new[] { "Kennwort ändern", "Aktuelles Kennwort", "Das aktuelle Kennwort ist falsch." },
						new[] { dialog.Text, Field<Label>(dialog, "label_Current").Text, boxes.Texts[0] });
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = previous;
			}
		}

		[Fact]
		public void BackupCopiesTheRecordingsRestoreBringsThemBackAndTheStorageFolderIsRefused()
		{
			string storage = Path.Combine(folder, "storage");
			string backup = Path.Combine(folder, "backup");
			// Storage holds one data and one index file for CAM001; DataStoragePath points the
			// dialog at it.
			Directory.CreateDirectory(Path.Combine(storage, "DATA", "CAM001"));
			Directory.CreateDirectory(Path.Combine(storage, "INDEX", "CAM001"));
			File.WriteAllText(Path.Combine(storage, "DATA", "CAM001", "0000.dat"), "frames");
			File.WriteAllText(Path.Combine(storage, "INDEX", "CAM001", "0000.idx"), "index");
			App.OtherSettings.DataStoragePath = storage;
			App.OtherSettings.DataStorageCapacity = 1;
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.Yes))
			using (Backup dialog = new Backup())
			{
				dialog.Show();
				// A backup path equal to the storage folder is refused, and no backup folder is
				// created.
				Field<Label>(dialog, "lbl_Path").Text = storage;
				Field<Button>(dialog, "btn_Backup").PerformClick();
				Assert.Equal(new[] { Text("Backup.FolderErrMsg") }, boxes.Texts);
				Assert.False(Directory.Exists(backup));

				// A separate folder is accepted; its completion message is the second box.
				Field<Label>(dialog, "lbl_Path").Text = backup;
				Field<Button>(dialog, "btn_Backup").PerformClick();
				Assert.Equal(Text("Backup.BackupCompleted"), boxes.Texts[1]);

				// DATA is deleted so Restore has to bring it back; the restore question is
				// answered Yes and RestoreCompleted follows.
				Directory.Delete(Path.Combine(storage, "DATA"), true);
				Field<Button>(dialog, "btn_Restore").PerformClick();
				Assert.Equal(new[] { Text("Backup.RestoreMsg"), Text("Backup.RestoreCompleted") }, boxes.Texts.GetRange(2, boxes.Texts.Count - 2));
				Assert.Equal("frames", File.ReadAllText(Path.Combine(storage, "DATA", "CAM001", "0000.dat")));
			}
			Assert.Equal("frames", File.ReadAllText(Path.Combine(backup, "DATA", "CAM001", "0000.dat")));
			Assert.Equal("index", File.ReadAllText(Path.Combine(backup, "INDEX", "CAM001", "0000.idx")));
			// Both trees were copied, and the chosen folder is kept as BackupPath.
			Assert.Equal(backup, App.OtherSettings.BackupPath);
		}

		[Fact]
		public void ClockAsksTheNtpServerAndReportsAnUnreachableOne()
		{
			// A UDP socket on a free loopback port is the NTP server the dialog queries; a
			// background thread answers one request 100 s ahead, and IsBackground keeps it from
			// holding the process if no request comes.
			using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK))
			{
				int port = ((IPEndPoint)server.Client.LocalEndPoint).Port;
				Thread answer = new Thread(() => AnswerNtp(server, TimeSpan.FromSeconds(100)));
				answer.IsBackground = true;
				answer.Start();
				TimeSync.TimeSync timesync = new TimeSync.TimeSync();
				using (Clock dialog = new Clock(timesync))
				{
					dialog.Show();
					// The server is given as host:port; Apply queries it, shows no box and stores
					// an offset of about 100 s.
					Field<TextBox>(dialog, "text_NtpServer").Text = "127.0.0.1:" + port;
					Field<CheckBox>(dialog, "chkBox_Enable").Checked = true;
					Field<Button>(dialog, "btn_Apply").PerformClick();
					Assert.Empty(boxes.Texts);
					Assert.InRange(timesync.Offset.TotalSeconds, 99, 101);
					Assert.Equal("127.0.0.1:" + port, App.OtherSettings.ClockNTPServer);

					// With the socket closed the next query gets no answer and the NTPServerError
					// box appears.
					server.Close();
					Field<Button>(dialog, "btn_Apply").PerformClick();
					Assert.Equal(new[] { Text("Clock.NTPServerError") }, boxes.Texts);
				}
			}
		}

		[Fact]
		public void StartupCreatesAndRemovesTheShortcut()
		{
			const string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
			// Common Startup under the machine's Shell Folders key is pointed at the test folder
			// so the dialog puts its shortcut there; finally puts the old value back, or removes
			// it if there was none.
			RegistryKey shellFolders = Registry.LocalMachine.CreateSubKey(key);
			object before = shellFolders.GetValue("Common Startup");
			shellFolders.SetValue("Common Startup", folder);
			try
			{
				string link = Path.Combine(folder, "Network Recorder.lnk");
				App.OtherSettings.StartupEnabled = false;
				using (StartUp dialog = new StartUp())
				{
					dialog.Show();
					Field<CheckBox>(dialog, "chkBox_Enable").Checked = true;
					Field<Button>(dialog, "btn_Apply").PerformClick();
					Assert.True(File.Exists(link));
					// The file is decoded as UTF-16 and must name Splash.exe.
					Assert.Contains("Splash.exe", System.Text.Encoding.Unicode.GetString(File.ReadAllBytes(link)));
					Assert.True(App.OtherSettings.StartupEnabled);
					Field<CheckBox>(dialog, "chkBox_Enable").Checked = false;
					Field<Button>(dialog, "btn_Apply").PerformClick();
					Assert.False(File.Exists(link));
				}
			}
			finally
			{
				if (before != null)
					shellFolders.SetValue("Common Startup", before);
				else
					shellFolders.DeleteValue("Common Startup", false);
				shellFolders.Close();
			}
		}

		[Fact]
		public void BuzzerSavesTheCommunicationErrorChoiceWhileTheDemoDisablesTheOthers()
		{
			App.OtherSettings.BuzzerCamComErrorEnabled = false;
			using (Buzzer dialog = new Buzzer())
			{
				dialog.Show();
				// The disk-full and alarm boxes come up disabled; only the communication-error
				// choice is changed and saved by Apply.
				Assert.False(Field<CheckBox>(dialog, "chkBox_DiskFull").Enabled);
				Assert.False(Field<CheckBox>(dialog, "chkBox_Alarm").Enabled);
				Field<CheckBox>(dialog, "chkBox_ComError").Checked = true;
				Field<Button>(dialog, "btn_Apply").PerformClick();
			}
			Assert.True(App.OtherSettings.BuzzerCamComErrorEnabled);
		}

		private static TimerSetting OpenTimerTab(int tab)
		{
			TimerSetting dialog = new TimerSetting();
			dialog.Show();
			// DoEvents lets the tab switch be handled before the caller touches the slot controls.
			Field<TabControl>(dialog, "tabControl1").SelectedIndex = tab;
			Application.DoEvents();
			return dialog;
		}

		private static void SetSlot(TimerSettingControl slots, int slot, int day, int startHour, int startMinute, int endHour, int endMinute)
		{
			// Hour and minute lists have a non-time entry at index 0, so values shift by one (9
			// becomes 10, 0 becomes 1); the day index is used as is, 0 every day, 1 Monday, 7
			// Sunday, and radioOn turns the slot on.
			slots.Day[slot].SelectedIndex = day;
			slots.StartHour[slot].SelectedIndex = startHour + 1;
			slots.StartMinute[slot].SelectedIndex = startMinute + 1;
			slots.EndHour[slot].SelectedIndex = endHour + 1;
			slots.EndMinute[slot].SelectedIndex = endMinute + 1;
			slots[slot].radioOn.Checked = true;
		}

		private static void AddUser(UserRegistrationForm dialog, string id, string password)
		{
			// The confirmation always equals the password, so only the ID and password rules can
			// refuse the add.
			dialog.UserID = id;
			dialog.Password = password;
			dialog.PasswordConf = password;
			Field<Button>(dialog, "button_Add").PerformClick();
		}

		/// <summary>
		/// Answers one SNTP request with this machine's time plus offset.
		/// </summary>
		private static void AnswerNtp(UdpClient server, TimeSpan offset)
		{
			// A socket closed before a request arrives ends the thread quietly through the two
			// catches.
			try
			{
				IPEndPoint client = null;
				byte[] request = server.Receive(ref client);
				byte[] reply = new byte[48];
				reply[0] = 0x1C;	// version 3, mode 4 (server)
				reply[1] = 1;		// stratum 1
				// The request's transmit timestamp, bytes 40-47, is echoed as the originate
				// timestamp at bytes 24-31 so the client can pair reply and request.
				Array.Copy(request, 40, reply, 24, 8);
				// Seconds since the NTP epoch in UTC; the fraction bytes stay zero.
				long ticks = (DateTime.UtcNow + offset - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
				ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
				// Writes the low 32 bits big-endian into both the receive (32-35) and transmit
				// (40-43) timestamps: for 0x01020304, i = 3 gets 04 and i = 0 gets 01.
				for (int i = 3; i >= 0; i--, seconds >>= 8)
				{
					reply[32 + i] = (byte)seconds;
					reply[40 + i] = (byte)seconds;
				}
				server.Send(reply, reply.Length, client);
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		private static string Text(string key)
		{
			// Localized text for key, to compare with what a box or dialog showed.
			return App.LocRM.GetString(key);
		}

		/// <summary>
		/// Answers every message box shown while it lives and keeps its texts.
		/// </summary>
		internal class MessageBoxes : IDisposable
		{
			/// <summary>
			/// Texts of the boxes in the order they appeared.
			/// </summary>
			public readonly List<string> Texts = new List<string>();
			private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			private readonly HashSet<Form> answered = new HashSet<Form>();

			public MessageBoxes(DialogResult answer)
			{
				timer.Interval = 50;
				// Every 50 ms, on the UI thread and inside any modal loop, each new MessageBoxForm
				// is recorded once and answered; BeginInvoke sets DialogResult after the tick,
				// which closes the box.
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in ToArray(Application.OpenForms))
					{
						if (form.GetType().Name != "MessageBoxForm" || !answered.Add(form))
							continue;
						lock (Texts)
							Texts.Add(TextOf(form));
						form.BeginInvoke((MethodInvoker)(() => form.DialogResult = answer));
					}
				};
				timer.Start();
			}

			private static Form[] ToArray(FormCollection forms)
			{
				Form[] array = new Form[forms.Count];
				((System.Collections.ICollection)forms).CopyTo(array, 0);
				return array;
			}

			private static string TextOf(Form box)
			{
				// The message is taken as the first non-null private string field; a box without
				// one falls back to its title.
				foreach (FieldInfo field in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (field.FieldType == typeof(string) && field.GetValue(box) != null)
						return (string)field.GetValue(box);
				}
				return box.Text;
			}

			public void Dispose()
			{
				// Stops answering; a box opened afterwards stays open.
				timer.Dispose();
			}
		}
	}
}
