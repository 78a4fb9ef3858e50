/*
 * Turns zoom, pan/tilt, panorama, wheel and clipping input on the camera controller form into
 * camera actions. Most mouse handlers do not call the camera themselves. They only record a
 * request in static fields (opecmd, continue_cmd, param1/param2), and the latest write wins. When
 * the zoom slider is released, a background thread sends the slider value as a direct zoom;
 * zoomDirect_mutex allows only one such send at a time. Wheel input only updates capped tele/wide
 * step counters. The toggle buttons swap which button of each On/Off pair is shown and update the
 * matching flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.UI;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// CameraController の概要の説明です。
	/// </summary>
	public sealed partial class CameraController : System.Windows.Forms.Form
	{
		// ズーム指定 mutex
		private static bool zoomDirect_mutex = true;
		
		/// <summary>
		/// These fields are static, so every CameraController instance shares them.
		/// </summary>
		private static bool continue_flg = false;
		/// <summary>
		/// Zoom buttons set this to WideON or TeleON on mouse down and back to WideTeleOFF on
		/// release.
		/// </summary>
		private static ContinueCmd continue_cmd = CameraController.ContinueCmd.WideTeleOFF;
		/// <summary>
		/// False while the zoom slider is held down and true again after it is released.
		/// </summary>
		private static bool takein_ok = true;
		private static int takein_counter = 0;
		
		/// <summary>
		/// Consecutive wheel steps in one direction, each kept in 0..5; a step in the other
		/// direction clears both.
		/// </summary>
		private static int tele_count = 0;
		private static int wide_count = 0;
		/// <summary>
		/// Values run from 0 to 100 in steps of 20.
		/// </summary>
		private enum ClippingRate
		{
			OneSize  =   0 ,
			ToSize   =  20 ,
			TreeSize =  40 ,
			FourSize =  60 ,
			FiveSize =  80 ,
			SixSize  = 100 ,
		}; 
		
		/// <summary>
		/// ON values name the direction being held; the two OFF values end pan/tilt and zoom
		/// respectively.
		/// </summary>
		private enum ContinueCmd
		{
			UpON = 0,
			RightON = 1,	
			DownON = 2,	
			LeftON = 3,	
			RightUpON = 4,	
			RightDownON = 5,	
			LeftDownON = 6,	
			LeftUpON = 7,	
			WideON = 8,
			TeleON = 9,	
			PanTiltOFF = 10,	
			WideTeleOFF = 11,	
		}
		
		/// <summary>
        /// ズーム、チルトのストップ処理用フラグ
        /// </summary>
		private enum WheelFlag
		{
			Tele_Continue = 0,
			Wide_Continue = 1,
			Stop = 2
		}
		
		/// <summary>
        /// 動作指令
        /// </summary>		
		private enum OpeCmd
		{
			Nothing = 0,
			Up = 1,
			Right = 2,
			Down = 3,
			Left = 4,
			RightUp = 5,
			RightDown = 6,
			LeftDown = 7,
			LeftUp = 8,
			Wide = 9,
			Tele = 10,
			Up_Continue = 11,
			Right_Continue = 12,
			Down_Continue = 13,
			Left_Continue = 14,
			RightUp_Continue = 15,
			RightDown_Continue = 16,
			LeftDown_Continue = 17,
			LeftUp_Continue = 18,
			Wide_Continue = 19,
			Tele_Continue = 20,
			PanTiltStop = 21,
			WideTeleStop = 22,
			PanoramaMove = 23
		}
		
		/// <summary>
		/// Holds only the most recent request, so a later handler overwrites any request not yet
		/// acted on.
		/// </summary>
		private static OpeCmd opecmd = OpeCmd.Nothing;
		
		/// <summary>
		/// Pan and tilt targets computed from a panorama click, used together with
		/// OpeCmd.PanoramaMove.
		/// </summary>
		private static int param1 = 0;
		private static int param2 = 0;
		
		/// <summary>
		/// Only sncrz30n and scbgm42n cameras react; for other models opecmd is left as it was.
		/// </summary>
		private void btnLeftDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//左
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
			{
				int nCameraID = getCameraID();
				if ( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncrz30n ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n )
				{
					opecmd = OpeCmd.LeftDown_Continue;
				}
			}
		}
		
		private void btnRightDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			{
				//右
				if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
				{
					int nCameraID = getCameraID();
					if ( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncrz30n ||
					     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n )
					{
						opecmd = OpeCmd.RightDown_Continue;
					}
				}
			}
		}
		
		/// <summary>
		/// The UI thread sleeps for OPECMD_TIME before PanTiltStop replaces the held direction, so
		/// the form does not respond during that pause.
		/// </summary>
		private void btnPanTilt_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// パンチルト stop
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
			{
				int nCameraID = getCameraID();
				if ( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncrz30n ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n )
				{
					Thread.Sleep( OPECMD_TIME );
					opecmd = OpeCmd.PanTiltStop;
				}
			}
		}
		
		private void zoomSlidebar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			takein_ok = false;
		}
		
		private void zoomSlidebar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int nCameraID = getCameraID();

			takein_ok = true;

			// Slider release resets the counter to this fixed negative start.
			takein_counter = -35;
			
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
			{
				if ( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncrz30n || 
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.kmdh10c ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncd6 ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.kmdh10c1 ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n ||
				     ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncyr600
				 )  // SP2-0 ドームズーム追加
				{
					// The flag is a plain bool that is checked and then cleared. The worker thread
					// sets it back when it finishes, and a failed Start restores it here so later
					// releases can still send.
					if ( zoomDirect_mutex == true )
					{
						zoomDirect_mutex = false;
						try
						{
							Thread thZoom = new Thread( new ThreadStart( ControllerZoomSlidebar_change  ) );
							thZoom.Name = "ControllerZoomSlidebar_change" + nCameraID;
							thZoom.IsBackground = true;
							thZoom.Start();
						}
						catch( Exception ex )
						{
							zoomDirect_mutex = true;
							
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs on the background thread started by zoomSlidebar_MouseUp. Any exception is
		/// discarded, and the flag reset after the try always runs, even if the send fails.
		/// </summary>
		private void ControllerZoomSlidebar_change()
		{
			try
			{
				// 指示値を取得
				int nCameraID = getCameraID();
				int nData;
				if( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n || 
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncd6 )
				{
					// For these two models the slider's maximum position is sent as 36; every
					// other position is sent unchanged.
					if( zoomSlidebar.Value == zoomSlidebar.Maximum )
					{
						nData = 36 ;
					}
					else
					{
						nData = zoomSlidebar.Value;
					}
				}
				else
				{
					nData = zoomSlidebar.Value;
				}
				// 動作コマンド送信
				ApplicationData.ApplicationData.CameraManager[nCameraID].DirectZoom_Indicate( nData );
			}
			catch( System.Exception ex )
			{
			}
			zoomDirect_mutex = true;
		}
		
		/// <summary>
        /// ズームアップボタン押下イベントハンドラ
        /// </summary>
		private void btnZoomUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// "Up" maps to WideON, and ControllerContinueZoomUp calls ContinueZoomOut.
			continue_cmd = ContinueCmd.WideON;
		}
		
		/// <summary>
		/// Exceptions from the camera manager are swallowed, so a failed zoom leaves no trace.
		/// </summary>
		private void ControllerContinueZoomUp()
		{
			int nCameraID = getCameraID();
			try
			{
				ApplicationData.ApplicationData.CameraManager[nCameraID].ContinueZoomOut();
			}
			catch( System.Exception ex )
			{
			}
		}
	
		/// <summary>
        /// ズームダウンボタン押下イベントハンドラ
        /// </summary>		
		private void btnZoomIn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Zoom-in maps to TeleON, and ControllerContinueZoomIn calls ContinueZoomIn.
			continue_cmd = ContinueCmd.TeleON;
		}
		
		private void ControllerContinueZoomIn()
		{
			int nCameraID = getCameraID();
			try
			{
				ApplicationData.ApplicationData.CameraManager[nCameraID].ContinueZoomIn();
			}
			catch( System.Exception ex )
			{
			}
		}
		
		/// <summary>
        /// ズームボタンマウスアップイベントハンドラ
        /// </summary>		
		private void btnZoomInOut_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// One release handler serves both zoom buttons and always clears to WideTeleOFF.
			continue_cmd = ContinueCmd.WideTeleOFF;
		}
		
		/// <summary>
        /// ズーム、チルトストップ
        /// </summary>		
		private void ControllerContinueZoom_Stop()
		{
			int nCameraID = getCameraID();
			try
			{
				ApplicationData.ApplicationData.CameraManager[nCameraID].ContinueZoom_Stop();
			}
			catch( System.Exception ex )
			{
			}
		}
		
		/// <summary>
        /// パノラマビューの表示領域内クリック（白線移動）
        /// </summary>
		private void picPanorama_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			{
				// Acts only on a left click, and only when a camera is selected and its JPEG
				// footer status is HasAttached.
				if( e.Button == MouseButtons.Left )
				{
					// SP2-0 ドームズーム追加
			        if ( LiveDisplay2.Instance.ViewportGrid.Selection != null && ApplicationData.ApplicationData.CameraManager[getCameraID()].CameraJpegFooterStatus == CameraJpegFooterStatus.HasAttached )
					{
						// Y is measured from half of picDirectPosi's height above the click point.
						Point p = new Point( e.X, e.Y - ( picDirectPosi.Height / 2 ) );
						
						// Each pixel counts as 200 units. Pan is clamped to 0..35999 and tilt to
						// 0..18999, then tilt is inverted. For example, click x=50 gives pan
						// 10000; p.Y=20 gives 4000, so tilt becomes 15000; a negative p.Y clamps
						// to 0, so tilt becomes 19000.
						param1 = p.X * 2 * 100;
						param2 = p.Y * 2 * 100;
						
						if( param1 < 0 )
						{
							param1 = 0;
						}
						else if( param1 > 35999 )
						{
							param1 = 35999;
						}
						
						if( param2 < 0 )
						{
							param2 = 0;
						}
						else if( param2 > 18999 )
						{
							param2 = 18999;
						}
						param2 = 19000 - param2;
					
						opecmd = OpeCmd.PanoramaMove;
					}
				} 
			}
		}
	
		public bool ClippingView_OnOff
		{
			get{return m_bClippingView;}
		}
		
		public bool WheelZoom_OnOff
		{
			get{return m_nWheelZoom;}
		}
		
		/// <summary>
		/// The On button is shown while wheel zoom is enabled, so clicking it disables wheel zoom
		/// and shows the Off button in its place.
		/// </summary>
		private void btnWheelZoom_On_Click(object sender, System.EventArgs e)
		{
			m_nWheelZoom = false;
			btnWheelZoom_Off.Enabled = true;
			btnWheelZoom_Off.Visible = true;
			btnWheelZoom_On.Enabled = false;
			btnWheelZoom_On.Visible = false;
			LiveDisplay2.Instance.Focus();
		}
		/// <summary>
		/// Re-enables wheel zoom and moves focus to the slider.
		/// </summary>
		private void btnWheelZoom_Off_Click(object sender, System.EventArgs e)
		{
			m_nWheelZoom = true;
			btnWheelZoom_On.Enabled = true;
			btnWheelZoom_On.Visible = true;
			btnWheelZoom_Off.Enabled = false;
			btnWheelZoom_Off.Visible = false;
			zoomSlidebar.Focus();
		}
		
		/// <summary>
		/// zoomEventexec_flg alternates, so only every second wheel event on the slider is
		/// forwarded. The first event only sets the flag, and the second forwards and clears it.
		/// </summary>
		private void zoomSlidebar_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(zoomEventexec_flg)
			{
				this.cameraController_MouseWheel(sender,e);
				zoomEventexec_flg = false;
			}
			else
			{
				zoomEventexec_flg = true;
			}
		}
		/// <summary>
		/// Only the sign of Delta matters. A positive value calls MouseWheelZoom(-1) and a negative
		/// one calls MouseWheelZoom(1). A delta between -119 and 119 gives n = 0 and counts as
		/// positive. The returned value does not change what happens.
		/// </summary>
		private void cameraController_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int n = e.Delta / 120;
        	bool blDir = true;
			if(n < 0)
			{
				n = System.Math.Abs(n);
				blDir = false;
			}
			if(blDir)
			{
				bool ret = MouseWheelZoom(-1);
				if(ret)
				{
					return;
				}
			}
			else
			{
				bool ret = MouseWheelZoom(1);
				if(ret)
				{
				}
			}
		}
		
		//ホイールズーム
		public bool MouseWheelZoom(int val)
		{
			// Returns true only when a camera is selected, the form is visible, the model is in
			// the list and wheel zoom is on. With val -1, three calls give wide_count 3; a
			// following call with 1 clears both counters, and the next call with 1 makes
			// tele_count 1. Any other val returns true with the counters unchanged.
			bool ret = false;
			
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null && this.Visible == true )
			{
				int nCameraID = getCameraID();
				
				if( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncrz30n || 
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.kmdh10c ||
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncd6 ||
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.kmdh10c1 ||
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncyr600 ||
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n )
				{
					if( m_nWheelZoom == true )
					{
						ret = true;
						if( val == -1 )
						{
							if( tele_count > 0 )
							{
								tele_count = 0;
								wide_count = 0;							
							}
							else
							{
								wide_count++;
							}
							if( wide_count >= 5 )
							{
								wide_count = 5;
							}
						}
						else if( val == 1 )
						{
							if( wide_count > 0 )
							{
								tele_count = 0;
								wide_count = 0;							
							}
							else
							{
								tele_count++;
							}
							if( tele_count >= 5 )
							{
								tele_count = 5;
							}
						}
					}
					else
					{
						ret = false;
					}
				}
			}
			return ret;
		}
		
		//クリッピングズーム検査
		private bool ControllerClippingZoom_Check()
		{
			// Returns true only when the selection's clipping zoom differs from the cached
			// m_clipping_zoom, and updates the cache. A repeat call with the same value therefore
			// returns false.
			bool ret = false;
			int clipping_zoom = 0;
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null && this.Visible == true )
			{
				clipping_zoom = LiveDisplay2.Instance.ViewportGrid.Selection.GetClippingZoom;
				if(m_clipping_zoom != clipping_zoom)
				{
					m_clipping_zoom = clipping_zoom;
					ret = true;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// ホイールズーム指示値
		/// </summary>
		private void ControllerWheelZoom_change()
		{
			//マニュアル設定表示時、ウインドウメッセージの表示中に
			//ホイーズーム動かすと、メッセージが変える問題の
			//対応の為タイマーから変更処理呼び出すように変更

			try
			{
				int nData;
				int nCameraID = getCameraID();
				// Pauses the calling thread for 200 ms before reading the slider; the model
				// mapping that follows matches ControllerZoomSlidebar_change.
				System.Threading.Thread.Sleep(200);
				if( ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.scbgm42n || 
				    ApplicationData.ApplicationData.CameraManager[nCameraID].CameraModel == CameraModel.sncd6 )
				{
					if( zoomSlidebar.Value == zoomSlidebar.Maximum )
					{
						nData = 36 ;
					}
					else
					{
						nData = zoomSlidebar.Value;
					}
				}
				else
				{
					nData = zoomSlidebar.Value;
				}
				// 動作コマンド送信
				ApplicationData.ApplicationData.CameraManager[nCameraID].DirectZoom_Indicate( nData );
			}
			catch( System.Exception ex )
			{
			}
			// Sets the flag back whether or not this call was the one that cleared it.
			zoomDirect_mutex = true;
			
		}
		
		/// <summary>
		/// The Off button switches clipping on. Without a selection, the click does nothing.
		/// </summary>
		private void btnClippingView_Off_Click(object sender, System.EventArgs e)
		{
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
			{
				int nCameraID = getCameraID();
				m_bClippingView = true;
				btnClippingView_Off.Visible = false;
				btnClippingView_Off.Enabled = false;
				btnClippingView_On.Visible = true;
				btnClippingView_On.Enabled = true;
				LiveDisplay2.Instance.ViewportGrid.ClippingModeOn(nCameraID);
			}
		}
		/// <summary>
		/// The reverse of the handler above: clears the flag, restores the Off button and turns
		/// clipping mode off for the selected camera.
		/// </summary>
		private void btnClippingView_On_Click(object sender, System.EventArgs e)
		{
			if( LiveDisplay2.Instance.ViewportGrid.Selection != null)
			{
				m_bClippingView = false;
				int nCameraID = getCameraID();
				btnClippingView_Off.Visible = true;
				btnClippingView_Off.Enabled = true;
				btnClippingView_On.Visible = false;
				btnClippingView_On.Enabled = false;
				LiveDisplay2.Instance.ViewportGrid.ClippingModeOff(nCameraID);
			}
		}
		
		/// <summary>
		/// One-argument delegate types, each carrying a bool, Point or int for a single control
		/// setting.
		/// </summary>
		private delegate void SetDirectPosiEnableDelegate( bool de );
		private delegate void SetDirectPosiLocationDelegate( Point de );
		private delegate void SetDirectPosiVisibleDelegate( bool de );
		private delegate void SetClippingValueDelegate( int val );
		private delegate void SetRemoteGrayEnableDelegate( bool de );
		private delegate void SetRemoteGrayVisibleDelegate( bool de );
		private delegate void SetRemoteRedEnableDelegate( bool de );
		private delegate void SetRemoteRedVisibleDelegate( bool de );
		private delegate void SetZoomValueDelegate( int val );
		
		
	}
}
