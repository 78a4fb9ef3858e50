/*
 * Builds and rearranges the floating camera-control form so that its buttons, layout and size
 * match the camera in the selected live viewport. ReloadItems re-reads localized texts and button
 * images from the form's resources. setCameraMenuSetup disables everything and then checks the
 * selection, sequence mode and the user's rights. It then either lays out the controls straight
 * away or first queries an unknown camera model on a background thread that calls back on the UI
 * thread. setButtonEnable picks a layout helper and extra controls per CameraModel value, then
 * syncs the clipping-view toggle with the selected viewport.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	using ApplicationData = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
	using Camera = TALVATO.VASW50.NetworkRecorder.CameraManagement.Camera;
	using CameraModel = TALVATO.VASW50.NetworkRecorder.CameraManagement.CameraModel;
	using MainBodySw = TALVATO.VASW50.NetworkRecorder.CameraManagement.MainBodySw;
	using CameraJpegFooterStatus = TALVATO.VASW50.NetworkRecorder.CameraManagement.CameraJpegFooterStatus;

	/// -----------------------------------------------------------------------------
	/// <summary>
	/// フォーム
	/// </summary>
	/// -----------------------------------------------------------------------------
	public sealed partial class CameraController : System.Windows.Forms.Form
	{
		//----------------------------------------------------------------------------
		// CameraController
		//----------------------------------------------------------------------------
		#region リソースデータ取得
		public void ReloadItems()
		{
			// ResourceManager lookups follow the current UI culture, so calling this after a
			// culture change swaps every text and image below into the new language.
			ResourceManager r = new ResourceManager(typeof(CameraController));
			//------------------------------------------------------------------------
			//	表示対象名称変換
			//------------------------------------------------------------------------
			cmbPreset.Items[0] = r.GetString("cmbPreset.Items");

			// The list is cleared before it is refilled so that repeated calls do not pile up
			// duplicate entries; the rebuilt list always has 16 entries, keys Items and Items1 to
			// Items15.
			cmbAux.Items.Clear();
			cmbAux.Items.AddRange( new object[] {r.GetString("cmbAux.Items"),
													r.GetString("cmbAux.Items1"),
													r.GetString("cmbAux.Items2"),
													r.GetString("cmbAux.Items3"),
													r.GetString("cmbAux.Items4"),
													r.GetString("cmbAux.Items5"),
													r.GetString("cmbAux.Items6"),
													r.GetString("cmbAux.Items7"),
													r.GetString("cmbAux.Items8"),
													r.GetString("cmbAux.Items9"),
													r.GetString("cmbAux.Items10"),
													r.GetString("cmbAux.Items11"),
													r.GetString("cmbAux.Items12"),
													r.GetString("cmbAux.Items13"),
													r.GetString("cmbAux.Items14"),
													r.GetString("cmbAux.Items15")});
			// The preset assignment above replaces index 0 in place, so cmbPreset must already
			// hold at least one item or the indexer throws ArgumentOutOfRangeException.
			this.cmbAux.Text = r.GetString("cmbAux.Text");


			//------------------------------------------------------------------------
			//	ボタンコントロール
			//------------------------------------------------------------------------
			btnSequence.DisableImage = (System.Drawing.Image)(r.GetObject("btnSequence.DisableImage"));
			// Each image button takes three images, for its disabled, normal and pressed states; a
			// missing key makes GetObject return null, and the cast then just stores null.
			btnSequence.NormalImage = (System.Drawing.Image)(r.GetObject("btnSequence.NormalImage"));
			btnSequence.PressedImage = (System.Drawing.Image)(r.GetObject("btnSequence.PressedImage"));
			btnPan.DisableImage = (System.Drawing.Image)(r.GetObject("btnPan.DisableImage"));
			btnPan.NormalImage = (System.Drawing.Image)(r.GetObject("btnPan.NormalImage"));
			btnPan.PressedImage = (System.Drawing.Image)(r.GetObject("btnPan.PressedImage"));
			btnGo.DisableImage = (System.Drawing.Image)(r.GetObject("btnGo.DisableImage"));
			btnGo.NormalImage = (System.Drawing.Image)(r.GetObject("btnGo.NormalImage"));
			btnGo.PressedImage = (System.Drawing.Image)(r.GetObject("btnGo.PressedImage"));
			btnMemory.DisableImage = (System.Drawing.Image)(r.GetObject("btnMemory.DisableImage"));
			btnMemory.NormalImage = (System.Drawing.Image)(r.GetObject("btnMemory.NormalImage"));
			btnMemory.PressedImage = (System.Drawing.Image)(r.GetObject("btnMemory.PressedImage"));
			btnAuxOff.DisableImage = (System.Drawing.Image)(r.GetObject("btnAuxOff.DisableImage"));
			btnAuxOff.NormalImage = (System.Drawing.Image)(r.GetObject("btnAuxOff.NormalImage"));
			btnAuxOff.PressedImage = (System.Drawing.Image)(r.GetObject("btnAuxOff.PressedImage"));
			btnAuxOn.DisableImage = (System.Drawing.Image)(r.GetObject("btnAuxOn.DisableImage"));
			btnAuxOn.NormalImage = (System.Drawing.Image)(r.GetObject("btnAuxOn.NormalImage"));
			btnAuxOn.PressedImage = (System.Drawing.Image)(r.GetObject("btnAuxOn.PressedImage"));

			//	MENU
			btnMenu.DisableImage = (System.Drawing.Image)(r.GetObject("btnMenu.DisableImage"));
			btnMenu.NormalImage = (System.Drawing.Image)(r.GetObject("btnMenu.NormalImage"));
			btnMenu.PressedImage = (System.Drawing.Image)(r.GetObject("btnMenu.PressedImage"));

			// btnTour's three images are assigned twice in a row; the second set gives the same
			// result as the first.
			btnTour.DisableImage = (System.Drawing.Image)(r.GetObject("btnTour.DisableImage"));
			btnTour.NormalImage = (System.Drawing.Image)(r.GetObject("btnTour.NormalImage"));
			btnTour.PressedImage = (System.Drawing.Image)(r.GetObject("btnTour.PressedImage"));
			btnTour.DisableImage = (System.Drawing.Image)(r.GetObject("btnTour.DisableImage"));
			btnTour.NormalImage = (System.Drawing.Image)(r.GetObject("btnTour.NormalImage"));
			btnTour.PressedImage = (System.Drawing.Image)(r.GetObject("btnTour.PressedImage"));
			btnFocusAuto.DisableImage = (System.Drawing.Image)(r.GetObject("btnFocusAuto.DisableImage"));
			btnFocusAuto.NormalImage = (System.Drawing.Image)(r.GetObject("btnFocusAuto.NormalImage"));
			btnFocusAuto.PressedImage = (System.Drawing.Image)(r.GetObject("btnFocusAuto.PressedImage"));

			btnSet.DisableImage = (System.Drawing.Image)(r.GetObject("btnSet.DisableImage"));
			btnSet.NormalImage = (System.Drawing.Image)(r.GetObject("btnSet.NormalImage"));
			btnSet.PressedImage = (System.Drawing.Image)(r.GetObject("btnSet.PressedImage"));


			//------------------------------------------------------------------------
			//	ラベルコントロール
			//------------------------------------------------------------------------
			picZoomLabel.DisableImage = (System.Drawing.Image)(r.GetObject("picZoomLabel.DisableImage"));
			picZoomLabel.NormalImage = (System.Drawing.Image)(r.GetObject("picZoomLabel.NormalImage"));
			picZoomLabel.PressedImage = (System.Drawing.Image)(r.GetObject("picZoomLabel.PressedImage"));

			picIrisLabel.DisableImage = (System.Drawing.Image)(r.GetObject("picIrisLabel.DisableImage"));
			picIrisLabel.NormalImage = (System.Drawing.Image)(r.GetObject("picIrisLabel.NormalImage"));
			picIrisLabel.PressedImage = (System.Drawing.Image)(r.GetObject("picIrisLabel.PressedImage"));

			picFocusLabel.DisableImage = (System.Drawing.Image)(r.GetObject("picFocusLabel.DisableImage"));
			picFocusLabel.NormalImage = (System.Drawing.Image)(r.GetObject("picFocusLabel.NormalImage"));
			picFocusLabel.PressedImage = (System.Drawing.Image)(r.GetObject("picFocusLabel.PressedImage"));

			picClippingZoomLabel.DisableImage = (System.Drawing.Image)(r.GetObject("picClippingZoomLabel.DisableImage"));
			picClippingZoomLabel.NormalImage = (System.Drawing.Image)(r.GetObject("picClippingZoomLabel.NormalImage"));
			picClippingZoomLabel.PressedImage = (System.Drawing.Image)(r.GetObject("picClippingZoomLabel.PressedImage"));
			// Unlike the image casts, this unboxes to a value type, so a missing Size key throws
			// NullReferenceException instead of storing null.
			this.picClippingZoomLabel.Size = (System.Drawing.Size)(r.GetObject("picClippingZoomLabel.Size"));

			// InitializeValue runs last, after every text and image has been reloaded.
			InitializeValue();
		}
		#endregion
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Instanceプロパティ
		/// </summary>
		/// <value>なし</value>
		/// <returns>なし</returns>
		/// <remarks>なし</remarks>
		/// -----------------------------------------------------------------------------
		public static CameraController Instance
		{
			// Lazily creates the single form; a form the user has closed is disposed, so the next
			// access builds a fresh instance instead of returning the dead one.
			get
			{
				if( _instance == null || _instance.IsDisposed )
				{
					_instance = new CameraController();
				}
				return _instance;
			}
		}

		/// -----------------------------------------------------------------------------
		/// <summary>
		/// PTZ完了フラグ設定
		/// </summary>
		/// <param></param>
		/// <returns>なし</returns>
		/// <remarks>なし</remarks>
		/// -----------------------------------------------------------------------------
		public void setCameraPTZfin(bool true_false)
		{
			// Stores the caller's flag as given, with no check or side effect.
			m_pCameraPTZend = true_false;
		}

		#region CreateRoundRectRgn
		/// <summary>
		/// Right and Bottom are edge coordinates, not a width and height, and each corner arc sits
		/// in an ellipseWidth by ellipseHeight box, so the corner radii are half those values.
		/// </summary>
		public static System.Drawing.Region CreateRoundRectRgn(
			int Left, 
			int Top,
			int Right,
			int Bottom,
			int ellipseWidth,
			int ellipseHeight)
		{
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

			path.StartFigure();
			// Arcs are added clockwise from the top-left corner (180 to 270 degrees), and
			// GraphicsPath joins each arc to the next with a straight edge. Example: Left 0, Top
			// 0, Right 100, Bottom 50 and a 20 by 20 ellipse put the corner boxes at (0,0),
			// (80,0), (80,30) and (0,30), each 20 wide, giving 10-pixel rounded corners.
			path.AddArc(new System.Drawing.Rectangle(Left, Top, ellipseWidth, ellipseHeight), 180, 90);
			path.AddArc(new System.Drawing.Rectangle(Right - ellipseWidth, Top, ellipseWidth, ellipseHeight), 270, 90);
			path.AddArc(new System.Drawing.Rectangle(Right - ellipseWidth, Bottom - ellipseHeight, ellipseWidth, ellipseHeight), 0, 90);
			path.AddArc(new System.Drawing.Rectangle(Left, Bottom - ellipseHeight, ellipseWidth, ellipseHeight), 90, 90);
			// CloseFigure draws the last straight edge, from the bottom-left arc back up to the
			// start of the top-left arc.
			path.CloseFigure();

			return new System.Drawing.Region(path);
		}
		#endregion

		private void CameraController_Paint(object sender, PaintEventArgs e)
		{
		}

		/// -----------------------------------------------------------------------------
		/// <summary>
		/// 表示内容更新
		/// </summary>
		/// <param></param>
		/// <returns>なし</returns>
		/// <remarks>なし</remarks>
		/// -----------------------------------------------------------------------------
		/// 
		public void setCameraMenuSetup()
		{
			// With no selected viewport, the method leaves every control as it already was.
			if( LiveDisplay2.Instance.ViewportGrid.Selection == null )
			{
				return ;
			}

			// Everything is disabled first, so each early return below leaves the controller fully
			// disabled.
			setAllControlDisable();

			// While sequential display runs, PTZ controls stay disabled.
			if( LiveDisplay2.Instance.SequentialFlg == true)
			{
				return;
			}

			/// ------------------------------------------------------------------------
			/// 連続再生中はＰＴＺボタンを無効にする
			/// ------------------------------------------------------------------------

			int curCameraID = getCameraID();

			/// ------------------------------------------------------------------------
			/// ユーザ権限判定
			/// ------------------------------------------------------------------------
			if ( ApplicationData.CameraManager[curCameraID].Enabled == false ||
				 ApplicationData.UserManager.CurrentUser.APUserAuthority.LiveView[curCameraID] == false ||
				 ApplicationData.UserManager.CurrentUser.APUserAuthority.PTZControl[curCameraID] == false)
			{
				return ;
			}


			///	-----------------------------------------------------------------------
			///	各カメラのボタンをアクティブにする
			///	-----------------------------------------------------------------------

			CameraModel model = ApplicationData.CameraManager[curCameraID].CameraModel;

			// An Unknown model cannot be laid out yet, so its settings are fetched from the camera
			// off the UI thread to keep the form responsive.
			if( model == CameraModel.Unknown )
			{
				//thread.IsBackgroundがfalseだと、落とせないかもしれないので。。
				
				System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.getCameraModel));
				// getCameraID is called again here only to name the thread; the worker reads the
				// ID once more when it starts.
				thread.Name = "getCameraModelThread" + this.getCameraID();
				thread.IsBackground = true;
				thread.Start();
			}
			else
			{
				// With the model already known, the layout runs right away on the calling thread.
				setButtonEnable( model ,curCameraID);
			}
		}

		/// <summary>
		/// Runs on the worker thread started by setCameraMenuSetup.
		/// </summary>
		private void getCameraModel()
		{
			// Any exception, including one thrown by Invoke on a disposed form, is caught and
			// ignored, and the controls keep the disabled state set before the thread started.
			try
			{
				// The camera ID is read when the thread runs, not taken from the value
				// setCameraMenuSetup computed.
				int curCameraID = getCameraID();

				ApplicationData.CameraManager[curCameraID].LoadSettingsFromCamera();

				// The model is read after LoadSettingsFromCamera returns. If it is still Unknown,
				// setButtonEnable matches none of its branches and only resets the size, hides the
				// extras and syncs the clipping toggle.
				CameraModel model = ApplicationData.CameraManager[curCameraID].CameraModel;

				// WinForms controls must be touched on the thread that created them, so the layout
				// is marshalled through Invoke, which waits for it to finish.
				this.Invoke(new MethodInvoker(delegate { setButtonEnable( model ,curCameraID); }));
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Takes the camera's model and ID, then shows, enables and positions the controls for that
		/// model under a lock on the form.
		/// </summary>
		private void setButtonEnable(CameraModel cameraModel ,int cameraID)
		{
			//サイズ戻し
			base.Height = 430;

			// Height is reset to 430, and the model-only extras are hidden first; each branch
			// below then raises or lowers the height and re-shows only what its model supports.
			// Example: a footer-enabled camera in the first new-PTZ branch goes 430 to 560.
			btnRemoteAlarmGray.Visible = false;
			btnRemoteAlarmRed.Visible = false;
			btnWheelZoom_On.Visible = false;
			btnWheelZoom_Off.Visible = false;
			picPanorama.Visible = false;

			/// ------------------------------------------------------------------------
			/// cameraModelによりCameraController内容をリフレッシュ
			/// ------------------------------------------------------------------------
			lock (this)
			{
				// Each model branch ends with the camera-menu permission check after its enable
				// calls, so a user without CameraMenuSetup rights always gets btnMenu disabled,
				// whatever setAllControlEnable set.
				if( cameraModel == CameraModel.ADMRE1 )	//	SNC-RE10
				{
					setAllControlEnable();
					setPanFocus_CameraController();

					/// ------------------------------------------------------------------------
					/// カメラメニュー権限
					/// ------------------------------------------------------------------------
					if( ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup[ cameraID ] == false )
					{
						btnMenu.Enabled = false;
					}
				}
				else if( cameraModel == CameraModel.ADMRE2 )	//	SNC-RE11
				{
					// This model enables only the listed direction, menu, zoom, iris and aux
					// controls. The focus buttons keep the state they had before, which is
					// disabled when reached from setCameraMenuSetup, and their label is hidden to
					// match.
					btnUp.Enabled = true;
					btnLeft.Enabled = true;
					btnRight.Enabled = true;
					btnDown.Enabled = true;
					btnMenu.Enabled = true;
					btnSet.Enabled = true;

					btnZoomUp.Enabled = true;
					btnZoomIn.Enabled = true;

					btnIrisPlus.Enabled = true;
					btnIrisMinus.Enabled = true;

					cmbAux.Enabled = true;
					btnAuxOn.Enabled = true;
					btnAuxOff.Enabled = true;


					picZoomLabel.Visible = true;
					picFocusLabel.Visible = false;
					picIrisLabel.Visible = true;

					setPanFocus_CameraController();

					/// ------------------------------------------------------------------------
					/// カメラメニュー権限
					/// ------------------------------------------------------------------------
					if( ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup[ cameraID ] == false )
					{
						btnMenu.Enabled = false;
					}
				}
				else if( cameraModel == CameraModel.TZORE10 ||			//	VB-M40
						 cameraModel == CameraModel.TZORE11 )			//	VB-M41
				{
					// setAllControlEnable runs before setNewPTZ_CameraController, so the layout
					// helper's visibility changes win over the blanket enable.
					setAllControlEnable();
					setNewPTZ_CameraController( cameraModel ,cameraID );

					// When the camera's JPEG footer is enabled, the form grows to 190 by 560 to
					// make room for the panorama and direct-position pictures; otherwise it is 450
					// high with both hidden.
					if( ApplicationData.CameraManager[cameraID].CameraJpegFooterStatus == CameraJpegFooterStatus.Enabled )
					{
						base.Width = 190 ;
						base.Height = 560;

						picPanorama.Enabled = true;
						picPanorama.Visible = true;

						picDirectPosi.Enabled = true;
						picDirectPosi.Visible = true;
					}
					else
					{
						base.Height = 450;

						picPanorama.Enabled = false;
						picPanorama.Visible = false;

						picDirectPosi.Enabled = false;
						picDirectPosi.Visible = false;
					}

					// The gray and red alarm buttons are both shown; setNewPTZ_CameraController
					// puts them on the same point, (18,174).
					btnRemoteAlarmGray.Enabled = true;
					btnRemoteAlarmGray.Visible = true;
					btnRemoteAlarmRed.Enabled = true;
					btnRemoteAlarmRed.Visible = true;
					// The two wheel-zoom buttons share the point (96,174), and m_nWheelZoom picks
					// which one is enabled and visible, so they act as one toggle.
					if(m_nWheelZoom == true){
						btnWheelZoom_On.Enabled = true;
						btnWheelZoom_On.Visible = true;
						btnWheelZoom_Off.Enabled = false;
						btnWheelZoom_Off.Visible = false;
					}else{
						btnWheelZoom_Off.Enabled = true;
						btnWheelZoom_Off.Visible = true;
						btnWheelZoom_On.Enabled = false;
						btnWheelZoom_On.Visible = false;
					}
					/// ------------------------------------------------------------------------
					/// カメラメニュー権限
					/// ------------------------------------------------------------------------
					if( ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup[ cameraID ] == false )
					{
						btnMenu.Enabled = false;
					}
				}
				else if( cameraModel == CameraModel.TZORD10 ||			//	VB-M50
						 cameraModel == CameraModel.TZORD11 )			//	VB-M51
				{
					// Unlike the previous branch, enabling goes through setControlEnable with the
					// model instead of setAllControlEnable; the rest of this branch matches it.
					setControlEnable(cameraModel);
					setNewPTZ_CameraController( cameraModel ,cameraID );

					if( ApplicationData.CameraManager[cameraID].CameraJpegFooterStatus == CameraJpegFooterStatus.Enabled )
					{
						base.Width = 190 ;
						base.Height = 560;

						picPanorama.Enabled = true;
						picPanorama.Visible = true;

						picDirectPosi.Enabled = true;
						picDirectPosi.Visible = true;
					}
					else
					{
						base.Height = 450;

						picPanorama.Enabled = false;
						picPanorama.Visible = false;

						picDirectPosi.Enabled = false;
						picDirectPosi.Visible = false;
					}

					btnRemoteAlarmGray.Enabled = true;
					btnRemoteAlarmGray.Visible = true;
					btnRemoteAlarmRed.Enabled = true;
					btnRemoteAlarmRed.Visible = true;
					if(m_nWheelZoom == true){
						btnWheelZoom_On.Enabled = true;
						btnWheelZoom_On.Visible = true;
						btnWheelZoom_Off.Enabled = false;
						btnWheelZoom_Off.Visible = false;
					}else{
						btnWheelZoom_Off.Enabled = true;
						btnWheelZoom_Off.Visible = true;
						btnWheelZoom_On.Enabled = false;
						btnWheelZoom_On.Visible = false;
					}
					/// ------------------------------------------------------------------------
					/// カメラメニュー権限
					/// ------------------------------------------------------------------------
					if( ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup[ cameraID ] == false )
					{
						btnMenu.Enabled = false;
					}
				}
				else if( cameraModel == CameraModel.TZORD20 )			//	VB-M42
				{
					setControlEnable(cameraModel);
					setNewPTZ_CameraController( cameraModel ,cameraID );

					// This model ignores the JPEG footer status: the height is always 450, and
					// panorama and direct position stay hidden.
					base.Height = 450;

					picPanorama.Enabled = false;
					picPanorama.Visible = false;

					picDirectPosi.Enabled = false;
					picDirectPosi.Visible = false;

					btnRemoteAlarmGray.Enabled = true;
					btnRemoteAlarmGray.Visible = true;
					btnRemoteAlarmRed.Enabled = true;
					btnRemoteAlarmRed.Visible = true;
					if(m_nWheelZoom == true){
						btnWheelZoom_On.Enabled = true;
						btnWheelZoom_On.Visible = true;
						btnWheelZoom_Off.Enabled = false;
						btnWheelZoom_Off.Visible = false;
					}else{
						btnWheelZoom_Off.Enabled = true;
						btnWheelZoom_Off.Visible = true;
						btnWheelZoom_On.Enabled = false;
						btnWheelZoom_On.Visible = false;
					}
					/// ------------------------------------------------------------------------
					/// カメラメニュー権限
					/// ------------------------------------------------------------------------
					if( ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup[ cameraID ] == false )
					{
						btnMenu.Enabled = false;
					}
				}
				else if( cameraModel == CameraModel.TZOR20 ||			//	SNC-RZ30
					cameraModel == CameraModel.TZOR11 )					//	SNC-RX550
				{
					// Iris buttons and label depend on the camera's MainBodySw; Malfunction turns
					// all three off.
					if( ( (Camera)ApplicationData.CameraManager[cameraID] ).MainBodySw == MainBodySw.Malfunction )
					{
						btnIrisPlus.Enabled = false;
						btnIrisMinus.Enabled = false;
						picIrisLabel.Visible = false;
					}
					else
					{
						btnIrisPlus.Enabled = true;
						btnIrisMinus.Enabled = true;
						picIrisLabel.Visible = true;
					}
					btnRemoteAlarmGray.Enabled = true;
					btnRemoteAlarmGray.Visible = true;
					btnRemoteAlarmRed.Enabled = true;
					btnRemoteAlarmRed.Visible = true;
					// The wheel-zoom On button is shown but disabled, and Off is hidden, so the
					// toggle appears without acting. Unlike the other branches, this one skips the
					// camera-menu permission check.
					btnWheelZoom_On.Enabled = false;
					btnWheelZoom_On.Visible = true;
					btnWheelZoom_Off.Enabled = false;
					btnWheelZoom_Off.Visible = false;
					// Height 415 is set before setNoPTZ_CameraController runs.
					base.Height = 415;
					setNoPTZ_CameraController();
				}

				// The selection is checked again, as this also runs from the worker thread's
				// callback, some time after setCameraMenuSetup first checked it.
				if( LiveDisplay2.Instance.ViewportGrid.Selection != null )
				{
					m_bClippingView = LiveDisplay2.Instance.ViewportGrid.Selection.ClippingMode;
					m_clipping_zoom = LiveDisplay2.Instance.ViewportGrid.Selection.GetClippingZoom;
					// The On and Off clipping buttons sit on the same point, so only the one
					// matching the viewport's ClippingMode is shown. SetClippingValue runs in both
					// cases with the viewport's zoom.
					if( m_bClippingView )
					{
						btnClippingView_Off.Enabled = false;
						btnClippingView_Off.Visible = false;

						btnClippingView_On.Enabled = true;
						btnClippingView_On.Visible = true;

						SetClippingValue( m_clipping_zoom );
					}
					else
					{
						btnClippingView_Off.Enabled = true;
						btnClippingView_Off.Visible = true;

						btnClippingView_On.Enabled = false;
						btnClippingView_On.Visible = false;

						SetClippingValue( m_clipping_zoom );
					}
				}
			}
		}

		/// <summary>
		/// Lays out the controls around the zoom slider and sets the slider range and preset count
		/// per model.
		/// </summary>
		private void setNewPTZ_CameraController( CameraModel cameraModel ,int cameraID )
		{
			// disp_move pushes the whole lower block down by 45 pixels, so btnGo ends at y 248+45
			// = 293.
			int disp_move = 45;

			zoomSlidebar.Visible = true;

			//	Zoomボタンの文字を消す。
			picZoomLabel.Visible = false;

			// The zoom buttons move up to y 138, to x 18 and x 132 on either side of the slider,
			// and the zoom label is hidden because the slider takes its place.
			btnZoomUp.Location		= new Point( 18, 138 );
			btnZoomIn.Location		= new Point( 132, 138 );

			// Rows from top to bottom: preset list at 261, Go and Memory at 293, focus at 325,
			// iris at 355 and aux at 395. Label and minus or near buttons share the columns at x
			// 94 and x 56, with the plus or far buttons at x 132.
			btnGo.Location			= new Point( 56, 248+disp_move );
			btnMemory.Location		= new Point( 96, 248+disp_move );
			cmbPreset.Location		= new Point( 18, 216+disp_move );

			picFocusLabel.Location	= new Point( 94, 280+disp_move );
			btnFocusNear.Location	= new Point( 56, 280+disp_move );
			btnFocusFar.Location	= new Point( 132, 280+disp_move );

			picIrisLabel.Location	= new Point( 94, 310+disp_move );
			btnIrisMinus.Location	= new Point( 56, 310+disp_move );
			btnIrisPlus.Location	= new Point( 132, 310+disp_move );

			cmbAux.Location			= new Point( 18, 350+disp_move );
			btnAuxOn.Location		= new Point( 94, 350+disp_move );
			btnAuxOff.Location		= new Point( 132, 350+disp_move );
			cmbAux.Visible			= true;
			btnAuxOn.Visible		= true;
			btnAuxOff.Visible		= true;

			// On and Off share a point so they act as one toggle; each paired control below does
			// the same.
			btnWheelZoom_On.Location	= new Point( 96, 174 );
			btnWheelZoom_Off.Location	= new Point( 96, 174 );

			btnRemoteAlarmGray.Location = new Point( 18, 174 );
			btnRemoteAlarmRed.Location	= new Point( 18, 174 );

			// The clipping toggle and its label sit at y 212, with the progress bar 16 pixels
			// lower at 228.
			btnClippingView_On.Location	= new Point( 96, 212 );
			btnClippingView_Off.Location= new Point( 96, 212 );
			picClippingZoomLabel.Location = new Point( 15, 212 );
			prgClippingZoom.Location	= new Point( 22, 228 );

			// Preset No.
			if( cameraModel == CameraModel.TZORE10 )			//	VB-M40
			{
				// Each model gets its own preset count and slider Maximum, and the slider Value is
				// taken from the camera's current ZoomPosition.
				setPresetItems(127);
				zoomSlidebar.Maximum	= 30;
				zoomSlidebar.Value		= ( (Camera)ApplicationData.CameraManager[cameraID] ).ZoomPosition;
			}
			else if( cameraModel == CameraModel.TZORE11 )		//	VB-M41
			{
				setPresetItems(255);
				zoomSlidebar.Maximum	= 31;
				zoomSlidebar.Value		= ( (Camera)ApplicationData.CameraManager[cameraID] ).ZoomPosition;
			}
			else if( cameraModel == CameraModel.TZORD10 )			//	VB-M50
			{
				setPresetItems( 8 );
				zoomSlidebar.Maximum	= 30;
				zoomSlidebar.Value		= ( (Camera)ApplicationData.CameraManager[cameraID] ).ZoomPosition;
			}
			else if( cameraModel == CameraModel.TZORD11 )			//	VB-M51
			{
				setPresetItems( 8 );
				zoomSlidebar.Maximum	= 31;
				zoomSlidebar.Value		= ( (Camera)ApplicationData.CameraManager[cameraID] ).ZoomPosition;
			}
			else if( cameraModel == CameraModel.TZORD20 )			//	VB-M42
			{
				setPresetItems( 8 );
				// This model's slider tops out at 10, against 30 or 31 for the others.
				zoomSlidebar.Maximum = 10;
				zoomSlidebar.Value = ( (Camera)ApplicationData.CameraManager[cameraID] ).ZoomPosition;
			}
		}

		/// <summary>
		/// Lays out the controls for models without a zoom slider: preset and zoom buttons move
		/// into the lower button column, and the slider-only extras are hidden.
		/// </summary>
		private void setPanFocus_CameraController()
		{
			// Same 45-pixel shift as the slider layout, on a tighter stack: preset at 195, Go and
			// Memory at 227, zoom at 259, focus at 289, iris at 319 and aux at 359.
			int disp_move = 45;

			zoomSlidebar.Visible	= false;
			btnWheelZoom_On.Visible	= false;
			btnWheelZoom_Off.Visible= false;

			btnRemoteAlarmRed.Visible = false;
			btnRemoteAlarmGray.Visible = false;

			//	SLiDER項目を非表示にすることでZoomラベルを表示。
			picZoomLabel.Visible	= true;

			//	ＧＯ、ＭＥＭＯＲＹボタンをＧＵＩ下位置に
			btnGo.Location			= new Point( 56, 182+disp_move );
			btnMemory.Location		= new Point( 96, 182+disp_move );
			cmbPreset.Location		= new Point( 18, 150+disp_move );


			//	ＺＯＯＭボタンをＧＯボタンの位置に変更
			picZoomLabel.Location	= new Point( 94, 214+disp_move );
			// Without the slider, zoom takes a row like focus and iris, with its label visible
			// between the two buttons.
			btnZoomUp.Location		= new Point( 56, 214+disp_move );
			btnZoomIn.Location		= new Point( 132, 214+disp_move );

			//	ＦＯＣＵＳボタンをＧＵＩ下位置に
			picFocusLabel.Location	= new Point( 94, 244+disp_move );
			btnFocusNear.Location	= new Point( 56, 244+disp_move );
			btnFocusFar.Location	= new Point( 132, 244+disp_move );

			//	ＩＲＩＳボタンをＧＵＩ下位置に
			picIrisLabel.Location	= new Point( 94, 274+disp_move );
			btnIrisMinus.Location	= new Point( 56, 274+disp_move );
			btnIrisPlus.Location	= new Point( 132, 274+disp_move );

			//	ＡＵＸボタンをＧＵＩ下位置に
			cmbAux.Location			= new Point( 18, 314+disp_move );
			btnAuxOn.Location		= new Point( 94, 314+disp_move );
			btnAuxOff.Location		= new Point( 132, 314+disp_move );
			cmbAux.Visible			= true;
			btnAuxOn.Visible		= true;
			btnAuxOff.Visible		= true;

			//	Clipping Zoom
			btnClippingView_On.Location	= new Point( 96, 150 );
			btnClippingView_Off.Location= new Point( 96, 150 );
			picClippingZoomLabel.Location = new Point( 15, 150 );
			prgClippingZoom.Location	= new Point( 22, 166 );

			// Both models that use this layout pass 16 as the preset count.
			setPresetItems( 16 );

		}
	}
}
