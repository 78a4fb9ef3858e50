/*
 * Drives the camera setting, alarm setting, camera layout, camera view and camera search screens
 * through their own controls and the application's shared managers in App, against the CameraStub
 * process that CameraFixture runs on the loopback address. Each test instance builds a form
 * holding UC_CameraSettingNewDisplay, fetches private controls by member name with the Field
 * helper, and presses buttons with PerformClick so the screens' own handlers run. Every test works
 * on camera slot 100, and Dispose returns that slot to its idle state in the shared CameraManager.
 * Message boxes and dialogs shown during a click are answered by a Windows Forms timer, whose
 * ticks run inside the modal window's message loop on the same UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using Xunit;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The camera setting, alarm setting and camera layout screens as Form_Main shows them (under Xvfb),
	/// on the program's own managers, with the stand-in camera of CameraFixture on 127.0.0.1.
	/// </summary>
	public class CameraSettingTests : IClassFixture<CameraFixture>, IDisposable
	{
		/// <summary>
		/// Camera index every test here uses: the key into App.CameraManager, the row of the
		/// settings grid and the index into the alarm screen's row array.
		/// </summary>
		private const int Slot = 100;
		private readonly CameraFixture m_pFixture;
		private readonly Form m_pForm = new Form();
		private readonly UC_CameraSettingNewDisplay m_pDisplay = new UC_CameraSettingNewDisplay();
		private readonly DataGridView m_pGrid;

		/// <summary>
		/// SetState is forced false before the screen is shown, so the Set All test can see the
		/// click turn it back on; the grid is fetched only after ReloadCameraSetting has run.
		/// </summary>
		public CameraSettingTests(CameraFixture fixture)
		{
			m_pFixture = fixture;
			m_pDisplay.ReloadText();
			m_pDisplay.CtrCameraSetting.SetState = false;
			m_pForm.Size = new Size(1040, 800);
			m_pForm.Controls.Add(m_pDisplay);
			m_pForm.Show();
			m_pDisplay.CtrCameraSetting.ReloadCameraSetting();
			m_pGrid = Field<DataGridView>(m_pDisplay.CtrCameraSetting, "dataGridView1");
		}

		/// <summary>
		/// App.CameraManager outlives each test instance, so slot 100 goes back to disabled with an
		/// empty host; otherwise a camera registered by one test would still be running when the
		/// next one reloads the grid.
		/// </summary>
		public void Dispose()
		{
			App.CameraManager[Slot].Enabled = false;
			App.CameraManager[Slot].Host = "";
			m_pForm.Dispose();
		}

		/// <summary>
		/// Edits grid row 100 as a user would: cell 1 is ticked, cell 3 takes the host, cell 4 the
		/// port as text and cell 7 the password. Nothing reaches the camera until Set All is
		/// pressed, as the Cancel test shows.
		/// </summary>
		private void EnterRow(string host, int port, string password)
		{
			DataGridViewRow row = m_pGrid.Rows[Slot];
			row.Cells[1].Value = true;
			row.Cells[3].Value = host;
			row.Cells[4].Value = port.ToString();
			row.Cells[7].Value = password;
		}

		[Fact]
		public void SetAllRegistersTheCameraWhichThenSendsLivePictures()
		{
			// Stub port 1 reports the title CAM2, which the checks below expect to be read back
			// into the camera and the grid.
			EnterRow("127.0.0.1", m_pFixture.Ports[1], CameraFixture.Password);
			Button setAll = Field<Button>(m_pDisplay.CtrCameraSetting, "SetAllButton");
			Assert.True(setAll.Enabled);

			Camera camera = App.CameraManager[Slot];
			// Signalled only by a frame with image bytes; the handler is attached before the click
			// so the first picture after registration cannot be missed.
			ManualResetEvent frame = new ManualResetEvent(false);
			ImageUpdateEventHandler handler = delegate(Camera c, ImageUpdateEventArgs e)
			{
				if (e.CameraImage != null && e.CameraImage.ByteImage != null && e.CameraImage.ByteImage.Length > 0)
					frame.Set();
			};
			camera.ImageUpdated += handler;
			try
			{
				// PerformClick runs the handler synchronously, so registration, the settings read
				// from the camera and the save to disk are finished when it returns; only the live
				// picture arrives later.
				setAll.PerformClick();

				Assert.True(camera.Enabled);
				// the settings were read from the camera (its title and model)
				Assert.Equal("CAM2", camera.Title);
				Assert.Equal("CAM2", m_pGrid.Rows[Slot].Cells[2].Value);
				Assert.Equal("127.0.0.1", camera.Host);
				Assert.Equal(m_pFixture.Ports[1], camera.Port);
				Assert.True(m_pDisplay.CtrCameraSetting.SetState);
				Assert.False(setAll.Enabled);
				// The config file is written relative to the working directory, which
				// CameraFixture moved to its temp folder.
				Assert.Contains("127.0.0.1", File.ReadAllText(Path.Combine("SettingFiles", "CameraSetting.config")));
				Assert.True(frame.WaitOne(15000), "no live picture from the registered camera");
			}
			finally
			{
				// Detached in finally so a failing assertion does not leave the handler on the
				// shared camera.
				camera.ImageUpdated -= handler;
			}
		}

		[Fact]
		public void AnAddressWithAPortIsRefusedWithTheIPAddressMessage()
		{
			string host = App.CameraManager[Slot].Host;
			EnterRow("127.0.0.1:" + m_pFixture.Ports[1], m_pFixture.Ports[1], CameraFixture.Password);
			// The host cell holds an address with a port, which the screen rejects; the single box
			// is answered OK and its text captured, and the camera keeps its earlier host.
			List<string> texts = AnswerMessageBoxes(() => Field<Button>(m_pDisplay.CtrCameraSetting, "SetAllButton").PerformClick());

			Assert.Equal(new[] { App.LocRM.GetString("CameraSetting.IPAddressError") }, texts.ToArray());
			Assert.False(App.CameraManager[Slot].Enabled);
			Assert.Equal(host, App.CameraManager[Slot].Host);
		}

		[Fact]
		public void LeavingWithUnsavedChangesAndCancelKeepsTheScreen()
		{
			EnterRow("127.0.0.1", m_pFixture.Ports[1], CameraFixture.Password);
			// Closing with row 100 changed asks whether to apply; answering Cancel must set
			// CloseCancel and leave the camera unregistered.
			List<string> texts = AnswerMessageBoxes(() => m_pDisplay.ButtonClose.PerformClick(), DialogResult.Cancel);

			Assert.Equal(new[] { App.LocRM.GetString("CameraSetting.OKtoApply") }, texts.ToArray());
			Assert.True(m_pDisplay.CtrCameraSetting.CloseCancel);
			Assert.False(App.CameraManager[Slot].Enabled);
		}

		[Fact]
		public void ViewCameraShowsTheCameraPictureOrTheErrorPictureOnAWrongPassword()
		{
			// RawFormat tells the picture sources apart: the right password yields the camera's
			// JPEG frame.
			Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, ViewCamera(CameraFixture.Password).RawFormat);
			// The communication-error pictures come from UI.Viewport.Resource1 (PNG placeholders).
			Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, ViewCamera("wrong").RawFormat);
		}

		/// <summary>
		/// Opens the view window on stub port 2; Show is enough for the form to put a picture into
		/// pictureBox1, which is read before the using block disposes the form.
		/// </summary>
		private Image ViewCamera(string password)
		{
			using (ViewCameraForm form = new ViewCameraForm(Slot, "127.0.0.1", m_pFixture.Ports[2], password, false, null))
			{
				form.Show();
				return Field<PictureBox>(form, "pictureBox1").Image;
			}
		}

		[Fact]
		public void SearchFindsTheStandInCameraAtTheConfiguredAddress()
		{
			// A stand-in of its own answers the search on 127.0.0.1:10001, where SearchCameraCls sends.
			string stub = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binary's folder until the stub is found. TrimEnd matters
			// because GetDirectoryName of a path ending in a slash returns that same folder:
			// "/a/tests/bin/" gives "/a/tests/bin", and only the trimmed path gives "/a/tests".
			while (!File.Exists(Path.Combine(stub, "stubs/camera/bin/CameraStub.exe")))
				stub = Path.GetDirectoryName(stub.TrimEnd('/'));
			// Asks the system for a free loopback port and releases it at once, so the new process
			// can bind its main listener there.
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
				"\"" + Path.Combine(stub, "stubs/camera/bin/CameraStub.exe") + "\" --port " + port + " --search-port 10001") { UseShellExecute = false });
			// SearchAddress is static and shared by every search, so the old value is kept and put
			// back in finally.
			IPAddress old = SearchCameraCls.SearchAddress;
			SearchCameraCls.SearchAddress = IPAddress.Loopback;
			SearchCameraForm form = new SearchCameraForm();
			try
			{
				Thread.Sleep(1500);
				form.Show();
				ListView list = Field<ListView>(form, "listView1");
				// Polls for up to 100 × 100 ms, pumping messages so the search results reach the
				// list view.
				for (int i = 0; i < 100 && list.Items.Count == 0; i++)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
				Assert.Equal(1, list.Items.Count);
				Assert.Equal("127.0.0.1", list.Items[0].SubItems[1].Text);
			}
			finally
			{
				form.Close();
				form.Dispose();
				SearchCameraCls.SearchAddress = old;
				// The process is killed and waited for even when an assertion fails, so no
				// leftover process answers a later search.
				process.Kill();
				process.WaitForExit();
				Thread.Sleep(1500);
			}
		}

		[Fact]
		public void AlarmSetAllWritesTheCheckedRowToTheCameraAndSavesIt()
		{
			// Registers camera 100 directly on stub port 0, bypassing the setting screen, and
			// reads its settings from the camera before the alarm screen is built.
			Camera camera = App.CameraManager[Slot];
			camera.Host = "127.0.0.1";
			camera.Port = m_pFixture.Ports[0];
			camera.Password = CameraFixture.Password;
			camera.Enabled = true;
			camera.LoadSettingsFromCamera();

			UI.AlarmSetting.UC_AlarmSettingDisplay display = new UI.AlarmSetting.UC_AlarmSettingDisplay();
			display.ReloadText();
			m_pForm.Controls.Clear();
			m_pForm.Controls.Add(display);
			UI.AlarmSetting.AlarmSetting screen = Field<UI.AlarmSetting.AlarmSetting>(display, "alarmSetting1");
			// The alarm screen keeps one row control per camera, so index 100 is this test's
			// camera; before any edit it reports nothing to set.
			UI.AlarmSetting.PreAlarmSetting row = Field<UI.AlarmSetting.PreAlarmSetting[]>(screen, "myUserControl")[Slot];
			Assert.False(row.askEnabledSetButton());

			// 1 MB camera buffer, 30/70 split, rate 5, resolution 2, quality Fine
			Field<CheckBox>(row, "checkBox1").Checked = true;
			// Each selected index is what the camera stores: comboBox1 index 2 becomes Content 2,
			// comboBox2 3 buffering_area 3, comboBox5 5 buffering_rate 5, comboBox3 2 alarm_resol
			// 2 and comboBox4 3 alarm_quality 3.
			Field<ComboBox>(row, "comboBox1").SelectedIndex = 2;
			Field<ComboBox>(row, "comboBox2").SelectedIndex = 3;
			Field<ComboBox>(row, "comboBox5").SelectedIndex = 5;
			Field<ComboBox>(row, "comboBox3").SelectedIndex = 2;
			Field<ComboBox>(row, "comboBox4").SelectedIndex = 3;
			Assert.True(row.askEnabledSetButton());
			Button setAll = Field<Button>(screen, "SetAllButton");
			Assert.True(setAll.Enabled);
			setAll.PerformClick();

			Assert.Equal("2", m_pFixture.StubValue(0, "Content"));
			Assert.Equal("3", m_pFixture.StubValue(0, "buffering_area"));
			Assert.Equal("5", m_pFixture.StubValue(0, "buffering_rate"));
			Assert.Equal("2", m_pFixture.StubValue(0, "alarm_resol"));
			Assert.Equal("3", m_pFixture.StubValue(0, "alarm_quality"));
			Assert.True(camera.AlarmEnable);
			// Besides the camera, the row is copied into App.AlarmRecorderManager, where the
			// buffer-area choice arrives as AlarmArea.OneMB.
			Assert.Equal(AlarmArea.OneMB, App.AlarmRecorderManager[Slot].AlarmSetting.AlarmArea);
			Assert.False(row.askEnabledSetButton());
			Assert.True(File.Exists(Path.Combine("SettingFiles", "AlarmSetting.config")));
		}

		[Fact]
		public void LayoutExchangeThroughTheDialogIsSavedBySet()
		{
			UI.CameraLayout.UC_CameraLayout layout = new UI.CameraLayout.UC_CameraLayout();
			m_pForm.Controls.Clear();
			m_pForm.Controls.Add(layout);
			layout.setCameraState();
			Label[] slots = Field<Label[]>(layout, "allCamera");
			try
			{
				// drag slot 1 (its camera selected in the list, as the mouse-down does) onto slot 2
				// and answer the dialog with Exchange
				Field<ListView>(layout, "listView1").Items[0].Selected = true;
				// The drop handler opens EditCameraLayout modally and returns only when it closes,
				// so a timer ticking inside that modal loop picks Exchange and presses OK on the
				// first visible dialog.
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
				{
					timer.Interval = 50;
					timer.Tick += delegate
					{
						foreach (Form form in System.Linq.Enumerable.Cast<Form>(Application.OpenForms))
						{
							UI.CameraLayout.EditCameraLayout edit = form as UI.CameraLayout.EditCameraLayout;
							if (edit != null && edit.Visible)
							{
								edit.RadioExchange.Checked = true;
								edit.ButtonOK.PerformClick();
								return;
							}
						}
					};
					timer.Start();
					// label_DragDrop is private and is called through reflection with slot 1 as
					// the drop target and slot 0 as the dragged label, stored under the Label
					// type's full name.
					layout.GetType().GetMethod("label_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(layout,
						new object[] { slots[1], new DragEventArgs(new DataObject(typeof(Label).FullName, slots[0]), 1, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
				}
				Assert.Equal("002", slots[0].Text);
				Assert.Equal("001", slots[1].Text);

				// Set writes the exchange into App.LayoutManager; ids are zero-based, so slots 0
				// and 1 now hold cameras 1 and 0, and GetTestCameraNo(1) starts 1, 0, 2, 3.
				layout.ButtonSet.PerformClick();
				Assert.Equal(1, App.LayoutManager.AnLayoutId[0]);
				Assert.Equal(0, App.LayoutManager.AnLayoutId[1]);
				Assert.Equal(new[] { 1, 0, 2, 3 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(layout.GetTestCameraNo(1), 4)));
			}
			finally
			{
				// Restores the default layout and saves it, so the shared LayoutManager does not
				// carry the exchange into later tests.
				Field<Button>(layout, "btn_Default").PerformClick();
				layout.ButtonSet.PerformClick();
			}
		}

		/// <summary>
		/// Runs action while a 50 ms timer answers each message box that opens meanwhile and
		/// returns their texts in the order shown. The answered set takes each box once, its text
		/// is its first non-null private string field, and DialogResult is set through BeginInvoke
		/// so the box closes after the tick returns.
		/// </summary>
		internal static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
		{
			List<string> texts = new List<string>();
			HashSet<Form> answered = new HashSet<Form>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
					{
						if (form.GetType().Name != "MessageBoxForm" || !answered.Add(form))
							continue;
						foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
						{
							if (field.FieldType == typeof(string) && field.GetValue(form) != null)
							{
								texts.Add((string)field.GetValue(form));
								break;
							}
						}
						form.BeginInvoke((MethodInvoker)(() => form.DialogResult = answer));
					}
				};
				timer.Start();
				// The timer is disposed as soon as action returns, so boxes opened by later code
				// are not answered.
				action();
			}
			return texts;
		}
	}
}
