using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.UserManagement;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The main window shown as Main starts it (the camera controller's threads started right after the
	/// window is created, before the login), camera 0 on a stand-in camera, logged in as admin.
	/// </summary>
	public class PtzFixture : IDisposable
	{
		public readonly CameraFixture Stand = new CameraFixture();
		public readonly MainFixture Main = new MainFixture();
		public readonly CameraController PanelAtStart;

		public PtzFixture()
		{
			PanelAtStart = CameraController.Instance;
			PanelAtStart.ZoomPosition_ThreadStart();
			Camera camera = App.CameraManager[0];
			camera.Host = "127.0.0.1";
			camera.Port = Stand.Ports[0];
			camera.Password = CameraFixture.Password;
			camera.Enabled = true;
			Main.Form.Show();
			Main.Login("admin", "admin");
			Application.DoEvents();
		}

		public void Dispose()
		{
			CameraController.Instance.setCameraPTZfin(true);
			CameraController.Instance.Hide();
			PlayRecController.Instance.Hide();
			App.CameraManager[0].Enabled = false;
			Main.Dispose();
			Stand.Dispose();
		}
	}

	public class PtzTests : IClassFixture<PtzFixture>
	{
		private readonly PtzFixture m_pFx;

		public PtzTests(PtzFixture fx)
		{
			m_pFx = fx;
			App.CameraManager[0].CameraModel = CameraModel.PTZx30;
		}

		private static CameraController Panel
		{
			get { return CameraController.Instance; }
		}

		private static Viewport Slot
		{
			get { return LiveDisplay2.Instance.ViewportGrid[Array.IndexOf(App.LayoutManager.AnLayoutId, 0)]; }
		}

		private static bool Enabled(string control)
		{
			return ((Control)Field(Panel, control)).Enabled;
		}

		// A handler of the panel (or any object) as the control calls it; MouseEventArgs fits both kinds.
		private static void Call(object o, string handler, int x = 45, int y = 20)
		{
			o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(o, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		// The query of the last request to opecmd.cgi ("GET /cgi-bin/opecmd.cgi?query | fields").
		private string Last()
		{
			string[] last = (m_pFx.Stand.StubText(0, "/stub/last?path=opecmd.cgi") ?? "").Split(' ');
			return last.Length > 1 ? last[1].Substring(last[1].IndexOf('?') + 1) : "";
		}

		/// <summary>With the camera reporting model, the handler sends query to the stand-in's opecmd.cgi.</summary>
		private void Sends(string query, CameraModel model, string handler)
		{
			App.CameraManager[0].CameraModel = model;
			Call(Panel, handler);
			Assert.True(Support.PumpUntil(() => Last() == query, 5000), handler + " sent " + Last());
		}

		/// <summary>Right-click menu of the slot showing camera 0: selects it and opens the panel.</summary>
		private static void OpenFromViewport()
		{
			Call(Slot, "menuCameraController_Click");
			Application.DoEvents();
		}

		[Fact]
		public void PanelOpensFromMenuViewportAndLiveButtonAndClosingHidesIt()
		{
			OpenFromViewport();
			Assert.Same(Slot, LiveDisplay2.Instance.ViewportGrid.Selection);
			Assert.True(Panel.Visible);
			CameraController shown = Panel;
			shown.Close();
			Assert.False(shown.Visible);
			Assert.False(shown.IsDisposed);

			m_pFx.Main.Call("menu_CameraCtr_Click");
			Assert.True(Panel.Visible);
			Panel.Close();
			Call(LiveDisplay2.Instance, "btnOpenCam_Click");
			Assert.True(Panel.Visible);
			Assert.Same(shown, Panel);
			Panel.Close();
		}

		[Fact]
		public void PanelEnablesByModelAndPtzRight()
		{
			User guest = new User("viewer", "viewer");
			guest.APUserAuthority.SetAll(true);
			guest.APUserAuthority.PTZControl[0] = false;
			App.UserManager.Add(guest);
			try
			{
				m_pFx.Main.Call("menu_LogOff_Click");
				m_pFx.Main.Login("viewer", "viewer");
				OpenFromViewport();
				Assert.False(Enabled("btnClippingView_Off"));
				Assert.False(Enabled("btnUp"));
			}
			finally
			{
				m_pFx.Main.Call("menu_LogOff_Click");
				App.UserManager.Remove(guest);
				m_pFx.Main.Login("admin", "admin");
			}
			// the stand-in's model (PTZ x30) matches none of the panel's models: only the clipping view
			OpenFromViewport();
			Assert.True(Enabled("btnClippingView_Off"));
			Assert.False(Enabled("btnUp"));
			Assert.False(Enabled("btnZoomIn"));
			// a model the panel names gets its controls
			App.CameraManager[0].CameraModel = CameraModel.ADMRE1;
			Panel.setCameraMenuSetup();
			Assert.True(Enabled("btnUp"));
			Assert.True(Enabled("btnFocusAuto"));
			Panel.Close();
		}

		[Fact]
		public void EachControlSendsItsCommandToTheCamera()
		{
			OpenFromViewport();
			((ComboBox)Field(Panel, "cmbPreset")).SelectedIndex = 3;
			((ComboBox)Field(Panel, "cmbAux")).SelectedIndex = 2;
			App.CameraManager[0].CameraJpegFooterStatus = CameraJpegFooterStatus.AddPTZStatus;

			Sends("command=0", CameraModel.TPD_110V, "btnUp_Click");
			Sends("command=44", CameraModel.TPD_110V, "btnRightDown_Click");
			Sends("command=51&cmd=2", CameraModel.Sharp_PT211, "btnUp_MouseDown");
			Sends("command=51&cmd=12", CameraModel.sncrz30n, "btnPanTilt_MouseUp");
			Sends("command=51&cmd=6", CameraModel.scbgm42n, "btnLeftDown_MouseDown");
			Sends("command=18&num=20", CameraModel.PTZx30, "btnZoomIn_Click");
			Sends("command=19&num=20", CameraModel.PTZx30, "btnZoomUp_Click");
			Sends("command=51&cmd=9", CameraModel.Sharp_PT211, "btnZoomIn_MouseDown");
			Sends("command=51&cmd=11", CameraModel.Sharp_PT211, "btnZoomInOut_MouseUp");
			// the slider follows the camera's zoom for the .5 models: set it once they no longer apply
			App.CameraManager[0].CameraModel = CameraModel.sncrz30n;
			Support.PumpUntil(() => false, 500);
			((TrackBar)Field(Panel, "zoomSlidebar")).Value = 5;
			Sends("command=52&num=5", CameraModel.sncrz30n, "zoomSlidebar_MouseUp");
			Sends("command=49&action=0", CameraModel.PTZx30, "btnFocusNear_Click");
			Sends("command=49&action=3", CameraModel.PTZx30, "btnFocusAuto_Click");
			Sends("command=49&action=1", CameraModel.PTZx30, "btnFocusFar_Click");
			Sends("command=50&action=0", CameraModel.PTZx30, "btnIrisPlus_Click");
			Sends("command=50&action=1", CameraModel.PTZx30, "btnIrisMinus_Click");
			Sends("command=11&execution=3", CameraModel.PTZx30, "btnGo_Click");
			Sends("command=8&registration=3", CameraModel.PTZx30, "btnMemory_Click");
			Sends("command=9&num=2", CameraModel.PTZx30, "btnAuxOn_Click");
			Sends("command=10&num=2", CameraModel.PTZx30, "btnAuxOff_Click");
			Sends("command=7&action=1", CameraModel.PTZx30, "btnPan_Click");
			Sends("command=7&action=2", CameraModel.PTZx30, "btnSequence_Click");
			Sends("command=7&action=3", CameraModel.PTZx30, "btnTour_Click");
			Sends("command=48", CameraModel.PTZx30, "btnLeftRight_Click");
			Sends("command=47", CameraModel.PTZx30, "btnUpDown_Click");
			Sends("command=45", CameraModel.PTZx30, "btnMenu_Click");
			Sends("command=46", CameraModel.PTZx30, "btnSet_Click");
			Sends("command=53&num=1", CameraModel.PTZx30, "btnRemoteAlarmGray_Click");
			// a click 45 px right and 20 px down on the panorama (marker centred): pan 90.00, tilt 190.00 - 20.00
			int marker = ((PictureBox)Field(Panel, "picDirectPosi")).Height / 2;
			Sends("command=54&Pan=9000&Tilt=" + (19000 - (20 - marker) * 200), CameraModel.PTZx30, "picPanorama_MouseDown");
			// with no viewport selected (its page left the screen) a press or click does nothing
			typeof(ViewportGrid).GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Viewport) }, null)
				.Invoke(LiveDisplay2.Instance.ViewportGrid, new object[] { null });
			foreach (string handler in new[] { "btnUp_MouseDown", "btnUp_Click", "btnZoomIn_Click", "btnPanTilt_MouseUp", "picPanorama_MouseDown" })
				Call(Panel, handler);
			Panel.Close();
		}

		[Fact]
		public void ClippingViewFollowsTheButtonsAndShowsItsLevel()
		{
			OpenFromViewport();
			Call(Panel, "btnClippingView_Off_Click");
			Assert.True(Slot.ClippingMode);
			// two wheel notches on the viewport: level 2, shown as 40 on the panel's bar
			MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
			wheel.Invoke(Slot, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120) });
			wheel.Invoke(Slot, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120) });
			Assert.Equal(2, Slot.GetClippingZoom);
			ProgressBar bar = (ProgressBar)Field(Panel, "prgClippingZoom");
			Assert.True(Support.PumpUntil(() => bar.Value == 40, 3000), "bar " + bar.Value);

			Call(Panel, "btnClippingView_On_Click");
			Assert.False(Slot.ClippingMode);
			Assert.Equal(0, Slot.GetClippingZoom);
			Panel.Close();
		}

		/// <summary>
		/// The threads started in Main still serve the panel shown after logging in (twice): a command
		/// given on it reaches the camera.
		/// </summary>
		[Fact]
		public void ThreadsStartedInMainServeThePanelShownLater()
		{
			m_pFx.Main.Call("menu_LogOff_Click");
			m_pFx.Main.Login("admin", "admin");
			m_pFx.Main.Call("menu_CameraCtr_Click");
			Assert.Same(m_pFx.PanelAtStart, Panel);
			OpenFromViewport();
			Sends("command=3", CameraModel.TCB_H3, "btnRight_Click");
			Panel.Close();
		}

		[Fact]
		public void WheelTeleZoomsAndTheModelListsMeet()
		{
			OpenFromViewport();
			Call(Panel, "btnWheelZoom_Off_Click");
			Sends("command=19&num=20", CameraModel.PTZx30, "btnZoomUp_Click");
			// one wheel notch towards tele, counted for a .6 model, sent as one zoom step by the .5 loop
			App.CameraManager[0].CameraModel = CameraModel.sncrz30n;
			Assert.True(Panel.MouseWheelZoom(1));
			App.CameraManager[0].CameraModel = CameraModel.Sharp_PT211;
			Assert.True(Support.PumpUntil(() => Last() == "command=18&num=20", 5000), Last());

			// TPD_110V gets the zoom slider and the diagonal buttons
			Panel.setAllControlDisable();
			Panel.setControlEnable(CameraModel.TPD_110V);
			Assert.True(Enabled("zoomSlidebar"));
			Assert.True(Enabled("btnRightUp"));
			Panel.Close();
		}

		[Fact]
		public void PlayRecControllerShowsTheTimeAndDraggingStartsPlayback()
		{
			OpenFromViewport();
			Panel.Close();
			// the demo: the live menu's button and View's item stay disabled, and so does the controller
			Assert.False(LiveDisplay2.Instance.CtrMenu.btnOpenPlayRec.Enabled);
			m_pFx.Main.Call("menu_View_Popup");
			Assert.False(((MenuItem)m_pFx.Main.Form.GetType().GetField("menu_PlayRecCtr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_pFx.Main.Form)).Enabled);
			Call(Slot, "menuPlayRecController_Click");
			PlayRecController controller = PlayRecController.Instance;
			Assert.True(controller.Visible);
			Assert.False(controller.DynamicScale.Enabled);

			// the selected viewport's live time reaches the controller
			Label time = (Label)Field(controller, "lbl_Time");
			time.Text = "";
			Assert.True(Support.PumpUntil(() => time.Text.StartsWith(DateTime.Now.ToString("yyyy/MM/dd")), 10000), "time " + time.Text);

			// dropping the timeline at a time plays the selected viewport from there
			DateTime dropped = DateTime.Now.AddMinutes(-30);
			DynamicScale.DragAndDropScaleEventHandler drop = (DynamicScale.DragAndDropScaleEventHandler)typeof(DynamicScale)
				.GetField("DragAndDropScale", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller.DynamicScale);
			// (only the live display on screen: live displays of other tests subscribed too)
			Array.Find(drop.GetInvocationList(), d => d.Target == LiveDisplay2.Instance)
				.DynamicInvoke(controller.DynamicScale, new DragAndDropScaleEventArgs(dropped));
			try
			{
				Assert.Equal(VideoSelectorState.Play, Slot.State);
				Player player = App.LayoutManager.GetVideoSelector(Slot.ID).Player;
				Assert.Equal(0, player.CameraID);
				Assert.Equal(dropped.ToUniversalTime(), player.PlaybackTime);
			}
			finally
			{
				Slot.ReturnToLiveView();
				controller.Close();
			}
		}
	}
}
