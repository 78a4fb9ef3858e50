using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using AlarmSetting = TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting.AlarmSetting;
using PreAlarmSetting = TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting.PreAlarmSetting;
using UC_AlarmSettingDisplay = TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting.UC_AlarmSettingDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using TALVATO.VASW50.NetworkRecorder.UI.TimerSetting;
using Xunit;
using Alarm = TALVATO.VASW50.NetworkRecorder.ApplicationData.Alarm;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The alarm setting screen, the timer setting dialog, the alarm list and the buzzer as the
	/// program joins them (under Xvfb), on the stand-in cameras of EngineFixture.
	/// </summary>
	public class AlarmJobsTests : IClassFixture<EngineFixture>
	{
		/// <summary>
		/// Shared by every test of the class, so a camera left connected or enabled carries over
		/// into the next test.
		/// </summary>
		private readonly EngineFixture m_pFx;

		public AlarmJobsTests(EngineFixture fx)
		{
			m_pFx = fx;
		}

		[Fact]
		public void AlarmSettingsPastedToTwoCamerasAreSetOnBothAndReloaded()
		{
			// only the two cameras of this test are registered (a row per enabled camera)
			for (int i = 0; i < 128; i++)
			{
				m_pFx.Disconnect(i);
			}
			Camera[] cameras = { m_pFx.Connect(40, 0), m_pFx.Connect(41, 1) };
			Form form = new Form();
			try
			{
				foreach (Camera camera in cameras)
				{
					// cameras with a sound board whose sound is on (CameraSetting.config gives it)
					using (WebClient client = new WebClient())
					{
						client.Credentials = new NetworkCredential("guest", EngineFixture.Password);
						client.DownloadString("http://127.0.0.1:" + camera.Port + "/cgi-bin/cam_set.cgi?model_audio=1");
					}
					camera.LoadSettingsFromCamera();
					camera.EnableAudio = true;
				}
				UC_AlarmSettingDisplay display = new UC_AlarmSettingDisplay();
				display.ReloadText();
				form.Size = new System.Drawing.Size(1040, 800);
				form.Controls.Add(display);
				form.Show();
				// Controls are found by their designer field names, so renaming one of those
				// fields breaks this test at run time.
				AlarmSetting screen = Field<AlarmSetting>(display, "alarmSetting1");
				PreAlarmSetting[] rows = Field<PreAlarmSetting[]>(screen, "myUserControl");
				// Rows are indexed by camera ID, and the label shows the ID plus one in three
				// digits: row 40 reads "041".
				Assert.Equal("041", Field<Label>(rows[40], "label1").Text);

				// camera 41's row: 2 MB buffer, 20/80 split, rate 4, resolution 1, quality 1;
				// copied and pasted onto every row, then Set All
				Field<CheckBox>(rows[40], "checkBox1").Checked = true;
				// Each selected index is the value the camera should store: index 3 is checked
				// below as Content=3, and comboBox5's index 4 as buffering_rate=4.
				Field<ComboBox>(rows[40], "comboBox1").SelectedIndex = 3;
				Field<ComboBox>(rows[40], "comboBox2").SelectedIndex = 2;
				Field<ComboBox>(rows[40], "comboBox5").SelectedIndex = 4;
				Field<ComboBox>(rows[40], "comboBox3").SelectedIndex = 1;
				Field<ComboBox>(rows[40], "comboBox4").SelectedIndex = 1;
				Field<CheckBox>(rows[40], "checkBox2").Checked = true;
				// the user selects the row (mouse down on it)
				typeof(PreAlarmSetting).GetMethod("Row_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows[40], new object[] { rows[40], null });
				// Copy works on the selected row, which is why the mouse-down on row 40 has to
				// come first.
				Field<Button>(screen, "CopyButton").PerformClick();
				Field<Button>(screen, "PasteAllButton").PerformClick();
				// Row 41 now holds the pasted rate before anything is sent to a camera.
				Assert.Equal(4, Field<ComboBox>(rows[41], "comboBox5").SelectedIndex);
				Field<Button>(screen, "SetAllButton").PerformClick();

				for (int n = 0; n < 2; n++)
				{
					Assert.Equal("3", StubValue(n, "Content"));
					Assert.Equal("2", StubValue(n, "buffering_area"));
					Assert.Equal("4", StubValue(n, "buffering_rate"));
					Assert.Equal("1", StubValue(n, "alarm_resol"));
					Assert.Equal("1", StubValue(n, "alarm_quality"));
					Assert.Equal("1", StubValue(n, "alarm_audio"));
					// the row, reloaded while Set All has it disabled, keeps sound recording on
					Assert.True(Field<CheckBox>(rows[40 + n], "checkBox2").Checked);
				}
				// an alarm on camera 41 is recorded with its sound
				File.WriteAllText(Path.Combine(m_pFx.AlarmDir, "alarm-" + m_pFx.Ports[0]), "alarm");
				// Ports[0] backs camera 40, so the alarm lands on row "041". StoredSound(40) must
				// then find at least one stored audio image.
				Assert.True(Support.PumpUntil(() => StoredSound(40) > 0, 30000), "no alarm sound stored");

				// an edit not set is replaced by the camera's value on Reload
				Field<ComboBox>(rows[41], "comboBox5").SelectedIndex = 0;
				Field<CheckBox>(rows[41], "checkBox1").Checked = true;
				Field<Button>(screen, "ReloadButton").PerformClick();
				// The unsaved index 0 is replaced by the 4 that Set All stored on the camera.
				Assert.Equal(4, Field<ComboBox>(rows[41], "comboBox5").SelectedIndex);
			}
			finally
			{
				// Alarm and sound settings are reset before disconnecting, so that later tests on
				// these slots start with them off.
				form.Dispose();
				foreach (Camera camera in cameras)
				{
					camera.AlarmSetting.Enabled = false;
					camera.EnableAudio = false;
					m_pFx.Disconnect(camera.ID);
				}
			}
		}

		[Fact]
		public void ATimerSlotEnteredInTheDialogRecordsAfterOk()
		{
			const int cam = 42;
			Camera camera = m_pFx.Connect(cam, 2);
			DateTime now = DateTime.Now;
			// The slot runs from two minutes before now to five after, clamped to 0–1440 minutes.
			// At 10:30, now is 630, start is 628 (10:28) and end is 635 (10:35).
			int start = Math.Max(0, now.Hour * 60 + now.Minute - 2);
			int end = Math.Min(1440, now.Hour * 60 + now.Minute + 5);
			try
			{
				using (TimerSetting dialog = new TimerSetting())
				{
					dialog.Show();
					// The tab for camera cam sits at index cam + 1.
					Field<TabControl>(dialog, "tabControl1").SelectedIndex = cam + 1;
					Application.DoEvents();
					TimerSettingControl slots = Field<TimerSettingControl>(dialog, "timerSettingControl");
					slots.Day[0].SelectedIndex = 0;
					// The hour and minute lists are offset by one, so 10:28 selects hour index 11
					// and minute index 29.
					slots.StartHour[0].SelectedIndex = start / 60 + 1;
					slots.StartMinute[0].SelectedIndex = start % 60 + 1;
					slots.EndHour[0].SelectedIndex = end / 60 + 1;
					slots.EndMinute[0].SelectedIndex = end % 60 + 1;
					slots[0].radioOn.Checked = true;
					Field<Button>(dialog, "button_Ok").PerformClick();
				}
				// Recordings are indexed per camera in a folder named after the ID plus one:
				// camera 42 uses CAM043.
				string index = Path.Combine(m_pFx.Storage, "INDEX", "CAM043");
				Assert.True(WaitFor(() => Directory.Exists(index) && Directory.GetFiles(index, "*", SearchOption.AllDirectories).Length > 0, 20000), "nothing recorded inside the slot");
				Assert.False(App.TimerRecorderManager.IsAllStopped);
			}
			finally
			{
				// the recorder stops on the camera's next picture
				App.TimerRecorderManager[cam].TimerRecorderSetting.SetChecked[0] = false;
				// This wait's result is not asserted; it only lets the recorder stop before the
				// camera is disconnected.
				WaitFor(() => App.TimerRecorderManager.IsAllStopped, 5000);
				m_pFx.Disconnect(cam);
			}
		}

		[Fact]
		public void AnAlarmOnTheCameraIsListedUntilAcknowledged()
		{
			const int cam = 43;
			Camera camera = m_pFx.Connect(cam, 3);
			camera.AlarmSetting.Enabled = true;
			camera.AlarmSetting.AlarmArea = AlarmArea.Overall;
			Alarm.Instance.AlarmCheck();
			try
			{
				Thread.Sleep(2000);
				// Ports[3] backs camera 43, whose alarm area was set to Overall above.
				File.WriteAllText(Path.Combine(m_pFx.AlarmDir, "alarm-" + m_pFx.Ports[3]), "alarm");
				Assert.True(WaitFor(() => Array.IndexOf(Alarm.Instance.AlarmCameras, cam) >= 0, 30000), "alarm not listed");

				int left;
				// Every listed item is followed by a space, so "044 " matches an item whose text
				// ends in 044, that is camera 43.
				Assert.Contains("044 ", AcknowledgeInTheList(out left));
				// left is the number of list rows that remain after Acknowledge.
				Assert.Equal(0, left);
				Assert.Empty(Alarm.Instance.AlarmCameras);
			}
			finally
			{
				camera.AlarmSetting.Enabled = false;
				m_pFx.Disconnect(cam);
			}
		}

		[Fact]
		public void ACameraCommunicationErrorSoundsTheBuzzerUntilAcknowledged()
		{
			const int cam = 44;
			string log = Path.Combine(m_pFx.WorkDir, "playsound.log");
			Environment.SetEnvironmentVariable("NR_PLAYSOUND_LOG", log);
			App.OtherSettings.BuzzerCamComErrorEnabled = true;
			Camera camera = App.CameraManager[cam];
			try
			{
				// started as Form_Main's load starts it, with nothing to sound
				for (int i = 0; i < 128; i++)
				{
					m_pFx.Disconnect(i);
				}
				App.BuzzerManager.WatchStart();
				App.BuzzerManager.BuzzerOff();
				Thread.Sleep(2500);
				// Deleting the log after the wait drops whatever was logged while other cameras
				// were being disconnected, so only the new error's sound is matched.
				File.Delete(log);

				// a camera that does not answer: the buzzer loops buzzer.wav (SND_ASYNC | SND_LOOP)
				camera.Host = "127.0.0.1";
				camera.Port = 1;
				camera.Password = EngineFixture.Password;
				camera.CameraLiveMode = CameraLiveMode.Jpeg;
				camera.Enabled = true;
				// 9 is SND_ASYNC (1) plus SND_LOOP (8).
				Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("9 .\\SettingFiles\\buzzer.wav"), 30000), "buzzer did not sound");

				// acknowledging in the alarm list stops it
				int left;
				AcknowledgeInTheList(out left);
				// After the acknowledgement, the log's last line must be the stop call.
				Assert.True(WaitFor(() => File.ReadAllText(log).EndsWith("0 (stop)\n"), 5000), File.ReadAllText(log));
			}
			finally
			{
				App.OtherSettings.BuzzerCamComErrorEnabled = false;
				m_pFx.Disconnect(cam);
				// The shared buzzer setting and the log variable are cleared so that other tests
				// neither sound nor log.
				Environment.SetEnvironmentVariable("NR_PLAYSOUND_LOG", null);
			}
		}

		/// <summary>
		/// Opens the alarm list with a settings screen's alarm button, as the user does, reads the
		/// listed cameras, presses Acknowledge and closes the list.
		/// </summary>
		private static string AcknowledgeInTheList(out int left)
		{
			string listed = "";
			// Stays -1 when the list never became visible, so left = -1 tells that case apart from
			// an empty list.
			int count = -1;
			using (Form form = new Form())
			using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer())
			{
				UC_BaseMenu menu = new UC_BaseMenu();
				form.Controls.Add(menu);
				form.Show();
				user.Interval = 200;
				// Every 200 ms the timer checks whether Alarm.Instance is visible, and once it is,
				// does the user's part one time.
				user.Tick += delegate
				{
					if (!Alarm.Instance.Visible)
						return;
					user.Stop();
					ListView list = Field<ListView>(Alarm.Instance, "listView1");
					foreach (ListViewItem item in list.Items)
						listed += item.Text + " ";
					Field<Button>(Alarm.Instance, "btn_Acknowledge").PerformClick();
					count = list.Items.Count;
					// Setting DialogResult on a form shown as a dialog closes it, which lets
					// ButtonAlarmClick return and the using blocks end.
					Alarm.Instance.DialogResult = DialogResult.Cancel;
				};
				user.Start();
				menu.ButtonAlarmClick(menu.ButtonAlarm, EventArgs.Empty);
			}
			left = count;
			return listed;
		}

		/// <summary>
		/// Reads all of the camera's stored images from DateTime.MinValue onward and counts those
		/// marked as audio.
		/// </summary>
		private static int StoredSound(int cameraId)
		{
			int n = 0;
			using (StorageReader reader = VideoStorage.CreateReader(cameraId, DateTime.MinValue))
			{
				while (reader.Next() != null)
				{
					if (reader.GetImage().CameraImageInfo.isAudio) n++;
				}
			}
			return n;
		}

		private string StubValue(int n, string name)
		{
			using (WebClient client = new WebClient())
			{
				foreach (string line in client.DownloadString("http://127.0.0.1:" + m_pFx.Ports[n] + "/stub/values").Split('\n'))
				{
					if (line.StartsWith(name + "="))
						return line.Substring(name.Length + 1);
				}
			}
			return null;
		}

		/// <summary>
		/// Polls every 100 ms and pumps messages in between, so form timers and UI work keep
		/// running while waiting.
		/// </summary>
		private static bool WaitFor(Func<bool> condition, int ms)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
			while (DateTime.UtcNow < end)
			{
				if (condition())
					return true;
				Application.DoEvents();
				Thread.Sleep(100);
			}
			// One last check after the deadline, so a condition met during the final sleep still
			// counts.
			return condition();
		}
	}
}
