/*
 * Runs the shown, logged-in main window against three cameras at CameraManager indexes 0, 1 and 9,
 * each pointed at a local port of CameraFixture. xUnit shares one LiveJobsFixture across all
 * LiveJobsTests. The test constructor therefore brings the window back to the live display at 1x1
 * on its first page before each test. Tests reach private handlers and fields by name through
 * Support's Call, Invoke and Field, and pump the message loop while waiting for timers and frames.
 * Any modal dialog is answered by WhenModal, which must be armed before the call that opens it,
 * because that call blocks until the dialog closes.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CameraLayout;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The main window shown and logged in as admin, cameras 1, 2 and 10 on stand-in cameras.
	/// </summary>
	public class LiveJobsFixture : IDisposable
	{
		/// <summary>
		/// Created before the constructor runs, so its Ports can be read there; Ports[n] serves the
		/// camera at Cameras[n].
		/// </summary>
		public readonly CameraFixture Stand = new CameraFixture();
		public readonly MainFixture Main = new MainFixture();
		public static readonly int[] Cameras = { 0, 1, 9 };

		public LiveJobsFixture()
		{
			// the pages follow the enabled cameras: only these three
			for (int i = 0; i < CameraManager.MaxCameraCount; i++)
			{
				App.CameraManager[i].Enabled = false;
			}
			for (int n = 0; n < Cameras.Length; n++)
			{
				Camera camera = App.CameraManager[Cameras[n]];
				camera.Host = "127.0.0.1";
				camera.Port = Stand.Ports[n];
				camera.Password = CameraFixture.Password;
				camera.Enabled = true;
			}
			// The form is shown before login, and DoEvents lets the messages queued by both run.
			Main.Form.Show();
			Main.Login("admin", "admin");
			Application.DoEvents();
		}

		public LiveDisplay2 Live
		{
			get { return Main.Field<LiveDisplay2>("liveDisplay21"); }
		}

		public void Dispose()
		{
			// Stops any sequential paging a test left running before the cameras are disabled and
			// the window disposed.
			Live.doSequentialEnd();
			foreach (int id in Cameras)
			{
				App.CameraManager[id].Enabled = false;
			}
			// The window is disposed before the cameras it connects to.
			Main.Dispose();
			Stand.Dispose();
		}
	}

	public class LiveJobsTests : IClassFixture<LiveJobsFixture>
	{
		private readonly LiveJobsFixture m_pFx;
		private readonly LiveDisplay2 m_pLive;

		public LiveJobsTests(LiveJobsFixture fx)
		{
			m_pFx = fx;
			m_pLive = fx.Live;
			// If another screen, such as camera layout, is in front, its cancel handler returns to
			// the live display.
			if (m_pFx.Main.Form.Controls[0] != m_pLive)
			{
				m_pFx.Main.Call("LayoutButtonCancel_Click");
			}
			// Each test starts from 1x1 on the first page, because the fixture's state carries
			// over from earlier tests.
			m_pFx.Main.Call("menu_View1x1_Click");
			m_pLive.SetFirstPage();
		}

		// Answers the next modal window the job opens, from a timer that runs inside its modal loop.
		private static void WhenModal(Action<Form> answer)
		{
			// A Windows Forms timer ticks on the UI thread, so it still fires while ShowDialog's
			// modal loop pumps messages.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal && form.Visible)
					{
						// The timer is stopped and disposed before answering, so it acts once even
						// if the answer opens another dialog.
						timer.Stop();
						timer.Dispose();
						answer(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Depth-first search that returns the first control in Controls order that is of type T
		/// and passes match (or any T if match is null). It returns null when nothing matches.
		/// </summary>
		private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = (c is T && (match == null || match((T)c))) ? (T)c : Find<T>(c, match);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private void Select(Viewport viewport)
		{
			// A left press at (5, 5) selects the viewport, as a real click would.
			Invoke(viewport, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}

		private Viewport ShownViewport(int cameraId)
		{
			ViewportGrid grid = m_pLive.ViewportGrid;
			// The slot is the position of cameraId in AnLayoutId.
			Viewport viewport = grid[Array.IndexOf(App.LayoutManager.AnLayoutId, cameraId)];
			// Waits up to 20 seconds for the first frame to reach the viewport.
			Assert.True(Support.PumpUntil(() => viewport.ByteImage != null, 20000), "no picture of camera " + cameraId);
			return viewport;
		}

		private int VisibleSlots()
		{
			int n = 0;
			// Counts the visible slots among the grid's first 128.
			for (int i = 0; i < 128; i++)
			{
				if (m_pLive.ViewportGrid[i].Visible)
				{
					n++;
				}
			}
			return n;
		}

		[Fact]
		public void ViewMenuShowsTheDivisionAndFourSplitOpensThePageOfTheSelection()
		{
			MenuItem view2x2 = m_pFx.Main.Field<MenuItem>("menu_View2x2");
			string[] handlers = { "menu_View4x4_Click", "menu_View3x3_Click", "menu_View2x2_Click", "menu_View1x1_Click" };
			// Paired by index with handlers; only the 2x2 item, at index 2, should be checked.
			int[] slots = { 16, 9, 4, 1 };
			for (int i = 0; i < handlers.Length; i++)
			{
				m_pFx.Main.Call(handlers[i]);
				Assert.Equal(slots[i], VisibleSlots());
				// The popup handler refreshes the check marks before they are read.
				m_pFx.Main.Call("menu_View_Popup");
				Assert.Equal(i == 2, view2x2.Checked);
			}
			// camera 10 in slot 10 is on the third single page and on the second 2x2 page with cameras
			Invoke(m_pLive, "ButtonSend_Click", null, EventArgs.Empty);
			Invoke(m_pLive, "ButtonSend_Click", null, EventArgs.Empty);
			Assert.True(m_pLive.ViewportGrid[9].Visible);
			// Selecting the viewport makes 2x2 open the page that holds it, so it stays visible
			// and the page text reads "002".
			Select(m_pLive.ViewportGrid[9]);
			m_pFx.Main.Call("menu_View2x2_Click");
			Assert.True(m_pLive.ViewportGrid[9].Visible);
			Assert.Equal("002", m_pLive.CtrMenu.TextPage.Text);
		}

		[Fact]
		public void FullScreenHidesTheMenuFillsTheScreenAndComesBack()
		{
			Form form = m_pFx.Main.Form;
			// under a window manager, which holds a maximized window at the screen's size
			using (WindowManager())
			{
				Pump(300);
				// Recorded after the window settles, so the restored bounds can be compared
				// exactly.
				Rectangle normal = form.Bounds;
				m_pFx.Main.Call("button_FullScreen_Click");
				Pump(300);
				Assert.Null(form.Menu);
				// In full screen the window has the size of its screen, and the live display fills
				// the whole client area.
				Assert.Equal(Screen.FromControl(form).Bounds.Size, form.Size);
				Assert.Equal(form.ClientSize, m_pLive.Size);

				m_pFx.Main.Call("button_FullScreen_Click");
				Pump(300);
				Assert.Same(m_pFx.Main.Field<MainMenu>("mainMenu1"), form.Menu);
				Assert.Equal(normal, form.Bounds);
			}
		}

		[Fact]
		public void PageButtonsHoldAndWheelStepThroughThePagesWithCameras()
		{
			MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
			PictureBox send = m_pLive.CtrMenu.ButtonSend;
			// Three enabled cameras at 1x1 give three pages.
			Assert.Equal("1/3", m_pLive.CtrMenu.TextPage.Text);
			// A press followed at once by a release gives a single step.
			Invoke(m_pLive, "ButtonSend_MouseDown", send, left);
			Invoke(m_pLive, "ButtonSend_MouseUp", send, left);
			Application.DoEvents();
			Assert.Equal("2/3", m_pLive.CtrMenu.TextPage.Text);
			Assert.True(m_pLive.ViewportGrid[1].Visible);

			// held for 1.5 s: one step at once, the loop steps every 200 ms after the first second
			Invoke(m_pLive, "ButtonSend_MouseDown", send, left);
			Support.PumpUntil(() => false, 1500);
			Invoke(m_pLive, "ButtonSend_MouseUp", send, left);
			Application.DoEvents();
			// The exact count of steps taken while held depends on timing, so the text is checked
			// against the layout manager's page rather than a fixed number.
			string held = m_pLive.CtrMenu.TextPage.Text;
			Assert.Equal((App.LayoutManager.Page + 1) + "/3", held);
			Assert.True(m_pLive.ViewportGrid[App.LayoutManager.GetLayout()[0]].Visible);

			// wheel down is the next page, up the previous one
			int before = App.LayoutManager.Page;
			// A delta of -120 steps to the next page, and +120 steps back.
			Invoke(m_pLive, "LiveDisplay2_MouseWheel", m_pLive, new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
			// Modulo 3 covers the wrap, for example page 2 to page 0.
			Assert.Equal((before + 1) % 3, App.LayoutManager.Page);
			Invoke(m_pLive, "LiveDisplay2_MouseWheel", m_pLive, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
			Assert.Equal(before, App.LayoutManager.Page);
		}

		[Fact]
		public void SequentialPagesOnItsOwnUntilStopped()
		{
			// Sends the click and then the mouse-up, the pair a real click on that button
			// delivers.
			PictureBoxEXClick("ButtonSequential_Click", "ButtonSequential_MouseUp");
			Assert.True(Support.PumpUntil(() => m_pLive.CtrMenu.ButtonSequential.PressedFlg, 2000));
			// Allows one sequential interval of SequentialTime seconds, plus 3 seconds, for the
			// automatic step.
			Assert.True(Support.PumpUntil(() => m_pLive.CtrMenu.TextPage.Text == "2/3", m_pLive.CtrMenu.SequentialTime * 1000 + 3000));

			PictureBoxEXClick("ButtonSequential_Click", "ButtonSequential_MouseUp");
			Assert.True(Support.PumpUntil(() => !m_pLive.CtrMenu.ButtonSequential.PressedFlg, 2000));
			// The condition never holds, so this waits a full interval plus 1 second; the page
			// must not move after stopping.
			Support.PumpUntil(() => false, m_pLive.CtrMenu.SequentialTime * 1000 + 1000);
			Assert.Equal("2/3", m_pLive.CtrMenu.TextPage.Text);
		}

		private void PictureBoxEXClick(string click, string mouseUp)
		{
			Invoke(m_pLive, click, null, EventArgs.Empty);
			Invoke(m_pLive, mouseUp, null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}

		[Fact]
		public void LiveButtonReturnsEveryViewportToLive()
		{
			ViewportGrid grid = m_pLive.ViewportGrid;
			// Two viewports are put into playback so that the live-all button has more than one to
			// return.
			grid[0].StartPlayback();
			grid[9].StartPlayback();
			Assert.Equal(VideoSelectorState.Play, grid[9].State);
			Invoke(m_pLive, "ButtonLiveAll_Click", null, EventArgs.Empty);
			Assert.Equal(VideoSelectorState.Live, grid[0].State);
			Assert.Equal(VideoSelectorState.Live, grid[9].State);
			// The layout manager's own selector for slot 9 must follow the viewport.
			Assert.Equal(VideoSelectorState.Live, App.LayoutManager.GetVideoSelector(9).State);
		}

		[Fact]
		public void SelectionEnablesTheLiveButtonsByTheUsersRightsForThatCamera()
		{
			UserManagement.UserAuthority rights = App.UserManager.CurrentUser.APUserAuthority;
			UC_LiveDisplay_Menu menu = m_pLive.CtrMenu;
			MenuItem controller = (MenuItem)Field(m_pLive, "menu_CameraController");
			// Clears all three rights for camera index 1 only. The finally block sets them back to
			// true.
			rights.LiveView[1] = rights.PTZControl[1] = rights.CameraMenuSetup[1] = false;
			try
			{
				m_pFx.Main.Call("menu_View2x2_Click");
				// Slot 1 holds the camera without rights, so its buttons and controller item go
				// disabled. Slot 0 then enables them again.
				Select(m_pLive.ViewportGrid[1]);
				Assert.False(menu.buttonPrint.Enabled);
				Assert.False(menu.btnOpenCam.Enabled);
				Invoke(m_pLive, "contextMenu1_Popup", null, EventArgs.Empty);
				Assert.False(controller.Enabled);

				Select(m_pLive.ViewportGrid[0]);
				Assert.True(menu.buttonPrint.Enabled);
				Assert.True(menu.btnOpenCam.Enabled);
				// the demo keeps the play/rec controller closed
				Assert.False(menu.btnOpenPlayRec.Enabled);
				Invoke(m_pLive, "contextMenu1_Popup", null, EventArgs.Empty);
				Assert.True(controller.Enabled);
			}
			finally
			{
				rights.LiveView[1] = rights.PTZControl[1] = rights.CameraMenuSetup[1] = true;
			}
		}

		[Fact]
		public void LayoutScreenExchangesSlotsTestsAsksOnLeavingAndSets()
		{
			// 4x4: cameras 1, 2 and 10 on one page
			m_pFx.Main.Call("menu_View4x4_Click");
			m_pFx.Main.Call("menu_CamLayoutSetting_Click");
			UC_CameraLayout screen = m_pFx.Main.Field<UC_CameraLayout>("uC_CameraLayout1");
			Assert.Same(screen, m_pFx.Main.Form.Controls[0]);
			Label[] slots = (Label[])Field(screen, "allCamera");
			ListView list = (ListView)Field(screen, "listView1");
			try
			{
				// slot 2 dragged onto slot 17, answered Exchange
				list.Items[1].Selected = true;
				WhenModal(delegate(Form f)
				{
					EditCameraLayout edit = (EditCameraLayout)f;
					edit.RadioExchange.Checked = true;
					edit.ButtonOK.PerformClick();
				});
				// The drag arguments are key state 0 at point (0, 0), with Copy both allowed and
				// chosen.
				Invoke(screen, "label_DragDrop", slots[16], new DragEventArgs(new DataObject(slots[1]), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Assert.Equal("017", slots[1].Text);
				Assert.Equal("002", slots[16].Text);

				// test page No.2 shows the edit, Return comes back
				screen.BtnTest2.PerformClick();
				CheckCameraLayout check = m_pFx.Main.Field<CheckCameraLayout>("checkCameraLayout1");
				Assert.Same(check, m_pFx.Main.Form.Controls[0]);
				Assert.Equal(1, Find<ViewportGrid>(check)[0].CameraID);
				Invoke(check.BtmReturn, "OnClick", EventArgs.Empty);
				Assert.Same(screen, m_pFx.Main.Form.Controls[0]);

				// leaving with the edit unsaved asks; Cancel stays on the screen
				WhenModal(delegate(Form f) { f.CancelButton.PerformClick(); });
				m_pFx.Main.Call("menu_CamLayoutSetting_Click");
				Assert.Same(screen, m_pFx.Main.Form.Controls[0]);
				// After Cancel the edit is still unsaved, so the layout manager keeps camera 1 in
				// slot 1.
				Assert.Equal(1, App.LayoutManager.AnLayoutId[1]);

				// Set stores the exchange: slot 1 now holds 16 and slot 16 holds 1, and the live
				// display comes back in front.
				screen.ButtonSet.PerformClick();
				Assert.Same(m_pLive, m_pFx.Main.Form.Controls[0]);
				Assert.Equal(16, App.LayoutManager.AnLayoutId[1]);
				Assert.Equal(1, App.LayoutManager.AnLayoutId[16]);
				Assert.Equal(1, m_pLive.ViewportGrid[16].CameraID);
				// the moved camera's page is counted: SEQ and > reach it
				Assert.True(m_pLive.CtrMenu.ButtonSequential.Enabled);
				Invoke(m_pLive, "ButtonSend_Click", null, EventArgs.Empty);
				Assert.True(m_pLive.ViewportGrid[16].Visible);
				// A fresh LayoutManager loading from storage shows that the exchange was saved,
				// not only held in memory.
				LayoutManager stored = new LayoutManager(App.CameraManager, App.PlayerManager);
				stored.Load();
				Assert.Equal(1, stored.AnLayoutId[16]);
			}
			finally
			{
				// Reopens the screen and sets the default layout, so later tests see cameras back
				// in their own slots; 439 confirms it.
				m_pFx.Main.Call("menu_CamLayoutSetting_Click");
				Invoke(screen, "btn_Default_Click", null, EventArgs.Empty);
				screen.ButtonSet.PerformClick();
			}
			Assert.Equal(1, App.LayoutManager.AnLayoutId[1]);
		}

		[Fact]
		public void CameraInformationShowsTheSelectedCamerasSettingsAndCloses()
		{
			// the live display's menu is the one a right click on a viewport opens
			Assert.Same(Field(m_pLive, "contextMenu1"), m_pLive.ViewportGrid[1].ContextMenu);
			Select(m_pLive.ViewportGrid[1]);
			string port = null;
			bool closed = false;
			WhenModal(delegate(Form f)
			{
				// The port label is read before Close, while the dialog is still up.
				port = ((Label)Field(f, "lbl_vPort")).Text;
				((Button)Field(f, "btn_Close")).PerformClick();
				closed = !f.Visible;
			});
			((MenuItem)Field(m_pLive, "menu_Info")).PerformClick();
			// Slot 1 holds camera index 1, whose port is Ports[1].
			Assert.Equal(m_pFx.Stand.Ports[1].ToString(), port);
			Assert.True(closed);
		}

		[Fact]
		public void SaveImageWritesTheSelectedPictureAsJpegAndPage()
		{
			Viewport viewport = ShownViewport(0);
			Select(viewport);
			string dir = Path.Combine(Path.GetTempPath(), "saveimage-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "shot.jpg");
			// the picture stops changing (a frame on its way is let through first)
			viewport.RealtimeUpdateRequire = false;
			try
			{
				Support.PumpUntil(() => false, 500);
				byte[] shown = viewport.ByteImage;
				WhenModal(delegate(Form f)
				{
					// the file name box holds the name the program proposes
					Find<ComboBox>(f, delegate(ComboBox c) { return c.Text.EndsWith(".jpg"); }).Text = file;
					f.AcceptButton.PerformClick();
				});
				((MenuItem)Field(m_pLive, "menu_SaveImage")).PerformClick();
				// The file holds exactly the shown bytes, and an .htm page with the same base name
				// is written beside it.
				Assert.Equal(shown, File.ReadAllBytes(file));
				Assert.Contains("shot", File.ReadAllText(Path.Combine(dir, "shot.htm")));
			}
			finally
			{
				// Updates are turned back on and the folder removed, even if an assertion failed.
				viewport.RealtimeUpdateRequire = true;
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void PrintButtonPrintsTheCapturedLivePanel()
		{
			ShownViewport(0);
			UI.Print.Print print = m_pFx.Main.Field<UI.Print.Print>("print1");
			PrintDocument document = (PrintDocument)Field(print, "printDocument1");
			// PreviewPrintController renders pages to images instead of a printer. The old
			// controller is put back in finally.
			PreviewPrintController preview = new PreviewPrintController();
			PrintController old = document.PrintController;
			document.PrintController = preview;
			try
			{
				// Accepts the print dialog that ButtonPrint2_Click opens.
				WhenModal(delegate(Form f) { f.AcceptButton.PerformClick(); });
				m_pFx.Main.Call("ButtonPrint2_Click");
				PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
				Assert.Single(pages);
				// the camera's picture (dark blue) fills the top of the page
				using (Bitmap page = new Bitmap(pages[0].Image))
				{
					// Samples the point a quarter of the way across and down the page image, and
					// expects a strong blue with little red.
					Color c = page.GetPixel(page.Width / 4, page.Height / 4);
					Assert.True(c.B > 60 && c.R < 60, "page shows " + c);
				}
			}
			finally
			{
				document.PrintController = old;
			}
		}
	}
}
