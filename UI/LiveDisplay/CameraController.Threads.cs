/*
 * Sends camera commands for whichever viewport is selected in the live display, and keeps the
 * panel in step with the camera's state. The focus, iris, aux and remote alarm click handlers each
 * start a short-lived background thread. That thread looks up the camera ID again when it runs,
 * makes one camera call and swallows any failure. ZoomPosition_ThreadStart starts two long-running
 * loops that share static fields with the rest of the form. One loop sends the pan/tilt command
 * held in opecmd, which the direction mouse-down handlers write. The other polls every 200 ms for
 * buffer alarm, clipping zoom, wheel zoom, zoom position, remote alarm and the panorama marker.
 * Worker threads reach controls only through the Set helpers, which marshal each change to the UI
 * thread with Invoke.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	public sealed partial class CameraController : System.Windows.Forms.Form
	{
        /// <summary>
        /// オートフォーカスボタンがクリックされたときのイベントハンドラ
        /// </summary>
        private void btnFocusAuto_Click(object sender, System.EventArgs e)
        {
            // A camera ID can only be resolved when a viewport is selected.
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                //AUTO FOCUSを動作
                try
                {
                    // Here the ID is used only in the thread name. The worker reads the ID again
                    // when it runs, so it acts on whatever is selected at that moment.
                    int pcamid = this.getCameraID();
                    // The camera call runs on a background thread so a slow camera cannot freeze
                    // the UI. Background threads do not keep the process alive.
                    Thread thBtnFocusAuto = new Thread(new ThreadStart(this.ControllerBtnFocusAuto));
                    // The ID in the name only labels the thread, for example "BtnFocusAuto3" for
                    // camera 3, so it can be told apart in a debugger's thread list.
                    thBtnFocusAuto.Name = "BtnFocusAuto" + pcamid;
                    thBtnFocusAuto.IsBackground = true;
                    // Each click starts a new thread, so quick repeated clicks can leave several
                    // calls to the same camera running at once.
                    thBtnFocusAuto.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// ControllerBtnFocusAuto　オートフォーカスコントローラー敏捷
        /// </summary>
        private void ControllerBtnFocusAuto()
        {
            //AUTO FOCUSを動作
            try
            {
                // If the selection has gone before this runs, getCameraID throws and the catch
                // below drops the request without any message.
                int pcamid = this.getCameraID();
                // The camera manager is indexed by the layout's camera ID, not by the viewport
                // number.
                ApplicationData.ApplicationData.CameraManager[pcamid].FocusControl(CameraManagement.FocusAction.AutoFocus);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// ファーボタンがクリックされたときのイベントハンドラ
        /// </summary>
        private void btnFocusFar_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    // Same pattern as auto focus: the click only starts the thread, and the worker
                    // picks the camera when it runs.
                    Thread thBtnFocusFar = new Thread(new ThreadStart(this.ControllerBtnFocusFar));
                    thBtnFocusFar.Name = "BtnFocusFar" + pcamid;
                    thBtnFocusFar.IsBackground = true;
                    thBtnFocusFar.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// ControllerBtnFocusFar　ファーフォーカスコントローラー敏捷
        /// </summary>
        private void ControllerBtnFocusFar()
        {
            try
            {
                int pcamid = this.getCameraID();
                // Any exception from the camera call is swallowed, so a failed far-focus request
                // leaves no trace in the UI.
                ApplicationData.ApplicationData.CameraManager[pcamid].FocusControl(CameraManagement.FocusAction.FocusFar);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// アイリス+がクリックされたときのイベントハンドラ
        /// </summary>
        private void btnIrisPlus_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    // The iris plus and minus handlers differ only in the worker they start and
                    // the action that worker sends.
                    Thread thBtnIrisPlus = new Thread(new ThreadStart(this.ControllerBtnIrisPlus));
                    thBtnIrisPlus.Name = "BtnIrisPlus" + pcamid;
                    thBtnIrisPlus.IsBackground = true;
                    thBtnIrisPlus.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// ControllerBtnIrisPlus　アイリスプラスコントローラー敏捷
        /// </summary>
        private void ControllerBtnIrisPlus()
        {
            try
            {
                int pcamid = this.getCameraID();
                // The iris buttons are enabled or disabled by the model layout code, and this
                // handler does not check that state again.
                ApplicationData.ApplicationData.CameraManager[pcamid].IrisControl(CameraManagement.IrisAction.IrisPlus);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// アイリス−がクリックされたときのイベントハンドラ
        /// </summary>
        private void btnIrisMinus_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    Thread thBtnIrisMinus = new Thread(new ThreadStart(this.ControllerBtnIrisMinus));
                    thBtnIrisMinus.Name = "BtnIrisMinus" + pcamid;
                    thBtnIrisMinus.IsBackground = true;
                    thBtnIrisMinus.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// ControllerBtnIrisMinus　アイリスマイナスコントローラー敏捷
        /// </summary>
        private void ControllerBtnIrisMinus()
        {
            try
            {
                int pcamid = this.getCameraID();
                // Like the other single-action workers, this does not report success or failure
                // back to the UI thread.
                ApplicationData.ApplicationData.CameraManager[pcamid].IrisControl(CameraManagement.IrisAction.IrisMinus);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Auxボタン－ONを押した時の処理
        /// </summary>
        private void btnAuxOn_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    // The aux output number is not captured here. The worker reads the combo box
                    // when it runs.
                    Thread thBtnAuxOn = new Thread(new ThreadStart(this.ControllerBtnAuxOn));
                    thBtnAuxOn.Name = "BtnAuxOn" + pcamid;
                    thBtnAuxOn.IsBackground = true;
                    thBtnAuxOn.Start();

                }
                catch (Exception)
                { }

                // Focus goes back to the zoom slider so that mouse wheel zoom keeps working after
                // a button click.
                this.zoomSlidebar.Focus();
            }
        }

        private void ControllerBtnAuxOn()
        {
            try
            {
                int pcamid = this.getCameraID();
                // The aux combo index is passed directly as the output number.
                int paux = this.cmbAux.SelectedIndex;
                // An empty selection gives index -1, and that value is passed to AUX_ON unchanged.
                ApplicationData.ApplicationData.CameraManager[pcamid].AUX_ON(paux);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Auxボタン－OFFを押した時の処理
        /// </summary>
        private void btnAuxOff_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    Thread thBtnAuxOff = new Thread(new ThreadStart(this.ControllerBtnAuxOff));
                    thBtnAuxOff.Name = "BtnAuxOff" + pcamid;
                    thBtnAuxOff.IsBackground = true;
                    thBtnAuxOff.Start();
                }
                catch (System.Exception)
                { }

                // The focus reset runs even if starting the thread failed, because it sits outside
                // the try block.
                this.zoomSlidebar.Focus();
            }
        }

        private void ControllerBtnAuxOff()
        {
            try
            {
                int pcamid = this.getCameraID();
                // As with AUX_ON, the index is read when the worker runs, so it follows any change
                // made to the combo box after the click.
                int paux = this.cmbAux.SelectedIndex;
                ApplicationData.ApplicationData.CameraManager[pcamid].AUX_OFF(paux);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// btnRemoteAlarmGrayがクリックされたときのイベントハンドラ
        /// </summary>
        private void btnRemoteAlarmGray_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    // The gray and red buttons both start the same toggle worker, so the button
                    // pressed does not choose the direction.
                    Thread thBtnRemoteALM = new Thread(new ThreadStart(this.ControllerBtnRemoteALM));
                    thBtnRemoteALM.Name = "BtnRemoteALM" + pcamid;
                    thBtnRemoteALM.IsBackground = true;
                    thBtnRemoteALM.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// btnRemoteAlarmRedがクリックされたときのイベントハンドラ
        /// </summary>
        private void btnRemoteAlarmRed_Click(object sender, System.EventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                try
                {
                    int pcamid = this.getCameraID();
                    // Only one alarm button is visible at a time. The polling loop swaps them when
                    // the camera's alarm state changes.
                    Thread thBtnRemoteALM = new Thread(new ThreadStart(this.ControllerBtnRemoteALM));
                    thBtnRemoteALM.Name = "BtnRemoteALM" + pcamid;
                    thBtnRemoteALM.IsBackground = true;
                    thBtnRemoteALM.Start();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// ControllerBtnRemoteALM　リモートアラームコントローラー敏捷
        /// </summary>
        private void ControllerBtnRemoteALM()
        {
            try
            {
                int pcamid = this.getCameraID();
                //リモートアラーム
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].RemoteAlarm_OnOff == 1, true))
                {
                    ApplicationData.ApplicationData.CameraManager[pcamid].RemoteAlarmOnOff(CameraManagement.RemoteAlarmOnOff.Off);
                }
                else
                {
                    ApplicationData.ApplicationData.CameraManager[pcamid].RemoteAlarmOnOff(CameraManagement.RemoteAlarmOnOff.On);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// PTZ操作で他のコントロールにフォーカスが行くので３倍表示にしたとき
        /// ワイドでズーム倍率を操作できなくなるので、CAMERACONTROLENLARGE
        /// コントロールをクリックした時にフォーカスを再設定
        /// </summary>
        private void CameraController_Click(object sender, System.EventArgs e)
        {
            // Clicking the form returns focus to the zoom slider so wheel zoom works again.
            this.zoomSlidebar.Focus();
        }

        #region PAN-TILT
        /// <summary>
        /// 選択中ビューポートのカメラID取得
        /// </summary>
        /// <returns></returns>
        private int getCameraID()
        {
            // Viewport設定は必須
            int[] layoutIds = ApplicationData.ApplicationData.LayoutManager.AnLayoutId;
            // The selected viewport ID is used as an index into the layout's camera ID array.
            // There must be a selection, or this throws.
            int pid = layoutIds[LiveDisplay2.Instance.ViewportGrid.Selection.ID];

            // Nothing checks the range here. An ID past the end of the layout array throws, and
            // only callers that wrap this call in a try swallow the error.
            return pid;
        }
        #endregion PAN-TILT

        #region イベントハンドラ

        /// <summary>
        /// The Load handler is empty, so the worker loops do not start when the form loads.
        /// Something must call ZoomPosition_ThreadStart.
        /// </summary>
        private void CameraController_Load(object sender, System.EventArgs e)  
        {
        }
        #endregion

        /// <summary>
        /// Level values 0 to 5 come from m_clipping_zoom, which the model layout and the polling
        /// loop read from the selected viewport.
        /// </summary>
        private void SetClippingValue(Int32 val)
        {
            // Six entries, so level 5 maps to 100, which is the top of the bar only if its maximum
            // is 100.
            int[] clipping_zoom = new int[] { 0, 20, 40, 60, 80, 100 };

            // This method is called from the zoom tracking thread, so the update is marshalled to
            // the UI thread. Invoke blocks the worker until the control has been updated.
            if (this.prgClippingZoom.InvokeRequired)
            {
                SetClippingValueDelegate del = new SetClippingValueDelegate(this.SetClippingValue);
                // On the UI thread the same method runs again, and InvokeRequired is then false,
                // so it takes the else branch.
                this.Invoke(del, new object[] { val });
            }
            else
            {
                // Only levels 0 to 5 are accepted, and each maps to a percentage; for example,
                // level 3 shows 60. Any other value leaves the bar unchanged.
                if ((val >= 0) && (val <= 5))
                {
                    this.prgClippingZoom.Value = clipping_zoom[val];
                }
            }
        }

        private void SetZoomValue(Int32 val)
        {
            // Same marshalling as for the clipping bar: worker threads must not touch the slider
            // directly.
            if (this.zoomSlidebar.InvokeRequired)
            {
                SetZoomValueDelegate del = new SetZoomValueDelegate(this.SetZoomValue);
                // Invoke waits for the UI thread to run the call. If the slider rejects the value,
                // the exception comes back to this worker thread.
                this.Invoke(del, new object[] { val });
            }
            else
            {
                // A TrackBar throws when the value is outside its minimum-to-maximum range. The
                // polling loop's catch then skips the rest of that tick.
                this.zoomSlidebar.Value = val;
            }
        }

        private void SetRemoteGrayEnable(Boolean true_false)
        {
            if (this.btnRemoteAlarmGray.InvokeRequired)
            {
                // This helper and the remote, direct-position and location helpers that follow all
                // use the same pattern: test InvokeRequired on the target control, then call again
                // through Invoke.
                SetRemoteGrayEnableDelegate del = new SetRemoteGrayEnableDelegate(this.SetRemoteGrayEnable);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.btnRemoteAlarmGray.Enabled = true_false;
            }
        }

        private void SetRemoteGrayVisible(Boolean true_false)
        {
            if (this.btnRemoteAlarmGray.InvokeRequired)
            {
                SetRemoteGrayVisibleDelegate del = new SetRemoteGrayVisibleDelegate(this.SetRemoteGrayVisible);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.btnRemoteAlarmGray.Visible = true_false;
            }
        }

        private void SetRemoteRedEnable(Boolean true_false)
        {
            if (this.btnRemoteAlarmRed.InvokeRequired)
            {
                SetRemoteRedEnableDelegate del = new SetRemoteRedEnableDelegate(this.SetRemoteRedEnable);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.btnRemoteAlarmRed.Enabled = true_false;
            }
        }

        private void SetRemoteRedVisible(Boolean true_false)
        {
            if (this.btnRemoteAlarmRed.InvokeRequired)
            {
                SetRemoteRedVisibleDelegate del = new SetRemoteRedVisibleDelegate(this.SetRemoteRedVisible);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.btnRemoteAlarmRed.Visible = true_false;
            }
        }

        private void SetDirectPosiEnable(Boolean true_false)
        {
            if (this.picDirectPosi.InvokeRequired)
            {
                SetDirectPosiEnableDelegate del = new SetDirectPosiEnableDelegate(this.SetDirectPosiEnable);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.picDirectPosi.Enabled = true_false;
            }
        }

        private void SetDirectPosiVisible(Boolean true_false)
        {
            if (this.picDirectPosi.InvokeRequired)
            {
                SetDirectPosiVisibleDelegate del = new SetDirectPosiVisibleDelegate(this.SetDirectPosiVisible);
                this.Invoke(del, new object[] { true_false });
            }
            else
            {
                this.picDirectPosi.Visible = true_false;
            }
        }

        /// <summary>
        /// The marker position is in the form's client coordinates, as computed from the panorama
        /// image's location in the polling loop.
        /// </summary>
        private void SetDirectPosiLocation(Point pnt)
        {
            if (this.picDirectPosi.InvokeRequired)
            {
                SetDirectPosiLocationDelegate del = new SetDirectPosiLocationDelegate(this.SetDirectPosiLocation);
                this.Invoke(del, new object[] { pnt });
            }
            else
            {
                this.picDirectPosi.Location = pnt;
            }
        }

        /// <summary>
        /// Each call starts two new threads and does not check for loops already running, so
        /// calling it twice gives two loops reading the same opecmd.
        /// </summary>
        public void ZoomPosition_ThreadStart()
        {
            //スレッド起動
            Thread thGetZoomPosition = new Thread(new ThreadStart(this.GetZoomPosition));
            thGetZoomPosition.Name = "GetZoomPosition";
            thGetZoomPosition.IsBackground = true;
            // Both loops stop at their next check once m_pCameraPTZend is true. If that flag is
            // still set from an earlier close, both exit at once.
            thGetZoomPosition.Start();

            //カメラコントロール指令スレッド
            thGetZoomPosition = new Thread(new ThreadStart(this.CameraCommand_thread));
            thGetZoomPosition.Name = "CameraCommand_thread";
            thGetZoomPosition.IsBackground = true;
            thGetZoomPosition.Start();
        }

        /// <summary>
        /// カメラコントロール指令スレッド
        /// </summary>
        private void CameraCommand_thread()
        {
            // Records the last command sent, so the loop can tell whether the pending command
            // changed during the call.
            OpeCmd oldOpeCmd = new OpeCmd();
            // Starting from Nothing means the first real command always differs from the last one
            // sent.
            oldOpeCmd = OpeCmd.Nothing;

            // The loop has no other exit than the end flag. Exceptions inside an iteration are
            // caught, so they do not end the thread.
            while (true)
            {
                //終了通知 
                if (bool.Equals(m_pCameraPTZend, true))
                {
                    CameraController.opecmd = OpeCmd.Nothing;
                    // Clearing opecmd on exit means a later loop does not send a command left over
                    // from this session.
                    break;
                }

                // The loop sleeps only while idle, so a new command is sent as soon as the current
                // call returns.
                if (Equals(CameraController.opecmd, OpeCmd.Nothing))
                {
                    // While idle the loop checks opecmd once per OPECMD_TIME interval, so a new
                    // command waits at most that long before it is sent.
                    Thread.Sleep(OPECMD_TIME);
                    continue;
                }

                try
                {
                    // While the form is hidden or nothing is selected, nothing is sent. The
                    // pending command is then cleared only if it equals the last command sent.
                    if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null && this.Visible, true))
                    {
                        // The camera is resolved on every pass, so a command is sent to whichever
                        // camera is selected when it is sent, not when it was pressed.
                        int pcamid = this.getCameraID();
                        //カメラ操作

                        #region Panoramaパンチルト

                        switch (CameraController.opecmd)
                        {
                            // Example: pressing Up on a supported model sets Up_Continue. This
                            // pass sends ContinueTiltUp, records it in oldOpeCmd, and then clears
                            // it below if nothing replaced it.
                            case OpeCmd.Up:

                                oldOpeCmd = OpeCmd.Up;
                                ApplicationData.ApplicationData.CameraManager[pcamid].TiltUp();
                                break;

                            case OpeCmd.Right:
                                oldOpeCmd = OpeCmd.Right;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanRight();
                                break;

                            case OpeCmd.Down:
                                oldOpeCmd = OpeCmd.Down;
                                ApplicationData.ApplicationData.CameraManager[pcamid].TiltDown();
                                break;

                            case OpeCmd.Left:
                                oldOpeCmd = OpeCmd.Left;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanLeft();
                                break;

                            // Cases up to LeftUp send single-step moves, the _Continue cases send
                            // continuous moves, and PanTiltStop ends continuous motion.
                            case OpeCmd.RightUp:
                                oldOpeCmd = OpeCmd.RightUp;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanTiltUpperRight();
                                break;

                            case OpeCmd.RightDown:
                                oldOpeCmd = OpeCmd.RightDown;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanTiltLowerRight();
                                break;

                            case OpeCmd.LeftDown:
                                oldOpeCmd = OpeCmd.LeftDown;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanTiltLowerLeft();
                                break;

                            case OpeCmd.LeftUp:
                                oldOpeCmd = OpeCmd.LeftUp;
                                ApplicationData.ApplicationData.CameraManager[pcamid].PanTiltUpperLeft();
                                break;

                            case OpeCmd.Up_Continue:
                                oldOpeCmd = OpeCmd.Up_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinueTiltUp();
                                break;

                            case OpeCmd.Right_Continue:
                                oldOpeCmd = OpeCmd.Right_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanRight();
                                break;

                            case OpeCmd.Down_Continue:
                                oldOpeCmd = OpeCmd.Down_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinueTiltDown();
                                break;

                            case OpeCmd.Left_Continue:
                                oldOpeCmd = OpeCmd.Left_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanLeft();
                                break;

                            case OpeCmd.RightUp_Continue:
                                oldOpeCmd = OpeCmd.RightUp_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanTiltUpperRight();
                                break;

                            case OpeCmd.RightDown_Continue:
                                oldOpeCmd = OpeCmd.RightDown_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanTiltLowerRight();
                                break;

                            case OpeCmd.LeftDown_Continue:
                                oldOpeCmd = OpeCmd.LeftDown_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanTiltLowerLeft();
                                break;

                            case OpeCmd.LeftUp_Continue:
                                oldOpeCmd = OpeCmd.LeftUp_Continue;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanTiltUpperLeft();
                                break;

                            // The stop is treated as a command like any other, so it is sent once
                            // and then cleared.
                            case OpeCmd.PanTiltStop:
                                oldOpeCmd = OpeCmd.PanTiltStop;
                                ApplicationData.ApplicationData.CameraManager[pcamid].ContinuePanTilt_Stop();
                                break;

                            case OpeCmd.PanoramaMove:
                                oldOpeCmd = OpeCmd.PanoramaMove;
                                // The jump target is read from the shared static parameters when
                                // the command is sent.
                                ApplicationData.ApplicationData.CameraManager[pcamid].DirectPosition_Move(CameraController.param1, CameraController.param2);
                                break;

                            // A command with no case sends nothing and leaves oldOpeCmd unchanged,
                            // so it is cleared below only if it equals the last command sent.
                            default:
                                break;
                        }

                        #endregion Panoramaパンチルト
                    }

                    // The command is cleared only if it still equals the one just sent. If the UI
                    // wrote a new command during the camera call, that command is kept and sent on
                    // the next pass, so each command is sent once.
                    if (Equals(CameraController.opecmd, oldOpeCmd))
                    {
                        // Example: the loop sends Up_Continue, and during the camera call the UI
                        // writes PanTiltStop. The values no longer match, so the stop stays
                        // pending and goes out on the next pass.
                        CameraController.opecmd = OpeCmd.Nothing;
                    }
                }
                catch (Exception)
                {
                    // On any failure the pending command is dropped, so a failing camera call is
                    // not retried on every loop.
                    CameraController.opecmd = OpeCmd.Nothing;
                }
            }
        }

        /// <summary>
        /// ズーム追従スレッド
        /// </summary>
        private void GetZoomPosition()
        {
            // The camera ID is looked up again on each tick, so switching the selection moves
            // every tracked value to the new camera.
            int pcamid;

            //ワイド・テレマウスホイール連続動作用
            int wheel_cnt = 0;

            //リモートアラーム
            int remote_alm = 0;

            // Starts at 0, so a camera whose alarm is off at first never triggers the swap on the
            // first tick. The buttons keep whatever the model layout set.
            int oldremote_alm = 0;

            //カメラバッファアラーム
            int cambufalm = 0;

            // Starts at 0 for the same reason, so status 0 on the first tick does not rebuild the
            // buttons.
            int oldcambufalm = 0;

            // Starts at the origin, so the first computed marker position is always applied unless
            // it is exactly (0,0).
            Point oldPanoramaPoint = new Point(0, 0);

            while (true)
            {
                //終了通知
                if (bool.Equals(m_pCameraPTZend, true))
                {
                    // This loop also clears the pending pan/tilt command, so whichever loop exits
                    // first leaves no command behind.
                    CameraController.opecmd = OpeCmd.Nothing;
                    break;
                }

                // Every counter below counts 200 ms ticks of this loop.
                Thread.Sleep(200);

                // The catch below covers the whole body, so a failure in any step skips the
                // remaining steps for that tick only.
                try
                {
                    // The null check on LiveDisplay2.Instance lets ticks before the live display
                    // exists pass without touching it.
                    if (bool.Equals(LiveDisplay2.Instance != null && LiveDisplay2.Instance.ViewportGrid.Selection != null && this.Visible, true))
                    {
                        pcamid = this.getCameraID();

                        cambufalm = ApplicationData.ApplicationData.CameraManager[pcamid].BufferAlarm_Status;

                        // Buttons are rebuilt only when the buffer alarm status changes. A status
                        // of 1 disables all controls; any other value restores the controls for
                        // the camera model.
                        if (cambufalm != oldcambufalm)
                        {
                            // Any status other than 1 restores the model layout, including values
                            // other than 0. The tracking below runs only for status 0.
                            if (bool.Equals((cambufalm == 1), false))
                            {
                                this.setButtonEnable(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel, pcamid);
                            }
                            else
                            {
                                this.setAllControlDisable(true);
                            }
                        }
                        // The old status is updated on every tick, so a status that stays at 1
                        // disables the controls only once.
                        oldcambufalm = cambufalm;

                        // When the check returns true, the stored clipping level is shown again
                        // through the marshalled setter.
                        if (bool.Equals(ControllerClippingZoom_Check(), true))
                        {
                            //クリッピングズーム
                            this.SetClippingValue(this.m_clipping_zoom);
                        }

                        //上記異常時には処理を行わない
                        if (bool.Equals((cambufalm == 0), true))
                        {
                            // Wheel zoom, zoom tracking, alarm indicators and the position marker
                            // are handled only for these camera models.
                            if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Panasonic_326S ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Panasonic_638 ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Panasonic_xNVA1 ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Panasonic_326 ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311 ||
                                            ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Other, true))
                            {
                                if (CameraController.continue_cmd == ContinueCmd.WideON ||
                                    CameraController.continue_cmd == ContinueCmd.TeleON)
                                {
                                    // wheel_cnt counts consecutive ticks with Wide or Tele held.
                                    // Continuous zoom starts on the second tick, about 400 ms.
                                    // continue_flg makes sure it starts only once per hold.
                                    wheel_cnt++;

                                    // Example: Wide held for two ticks makes wheel_cnt 2, so
                                    // continuous zoom starts. Further ticks only raise wheel_cnt,
                                    // because continue_flg is already true.
                                    if (bool.Equals(CameraController.continue_flg, false) && wheel_cnt >= 2)
                                    {
                                        CameraController.continue_flg = true;
                                        // Resetting the tracking counter holds off the next slider
                                        // update for at least three ticks after zoom starts.
                                        CameraController.takein_counter = 0;
                                        this.ContinueCmd_Thread(CameraController.continue_cmd, pcamid);
                                    }
                                }
                                else
                                {
                                    // Stop is sent only if a continuous zoom was actually started,
                                    // and wheel_cnt restarts from zero.
                                    if (bool.Equals(CameraController.continue_flg, true) && CameraController.continue_cmd == ContinueCmd.WideTeleOFF)
                                    {
                                        CameraController.continue_flg = false;
                                        this.ContinueCmd_Thread(ContinueCmd.WideTeleOFF, pcamid);
                                    }
                                    // The counter is reset even when no stop was sent, so the next
                                    // hold again needs two ticks.
                                    wheel_cnt = 0;
                                }

                                //マウスホイール動作から２カウント経過後、カウンタ-が１の場合はワンショット送出
                                bool isTele_countIs1 = CameraController.tele_count == 1;
                                // These flags are computed once per tick, before wheel_flg may
                                // change below, so one tick cannot both step once and start
                                // continuous zoom in the same direction.
                                bool isWheel_flg = this.wheel_flg != WheelFlag.Tele_Continue;
                                bool isWide_countIs1 = CameraController.wide_count == 1;
                                bool isWide_flg = this.wheel_flg != WheelFlag.Wide_Continue;

                                // A wheel count of exactly 1 sends a single zoom step. A count
                                // above 1 starts continuous zoom instead.
                                if (isTele_countIs1 && isWheel_flg)
                                {
                                    // A single step is sent only when the count is exactly 1 and
                                    // no continuous tele zoom is running. It repeats on later
                                    // ticks only if the count is set back to 1.
                                    ZoomIn_OneStep();
                                }
                                else if (isWide_countIs1 && isWide_flg)
                                {
                                    ZoomOut_OneStep();
                                }

                                //マウスホイール動作から連続２カウント以上なら、連続動作開始
                                if (bool.Equals((CameraController.tele_count > 1 && isWheel_flg), true))
                                {
                                    // Example: tele_count 3 starts continuous tele zoom and sets
                                    // Tele_Continue. The count then decays to 2, 1 and 0 without
                                    // sending a single step. At 0, with wide_count also 0, the
                                    // stop branch sends WideTeleOFF.
                                    this.wheel_flg = WheelFlag.Tele_Continue;
                                    //スレッド起動
                                    ContinueCmd_Thread(ContinueCmd.TeleON, pcamid);
                                }
                                else if (bool.Equals((CameraController.wide_count > 1 && isWide_flg), true))
                                {
                                    this.wheel_flg = WheelFlag.Wide_Continue;
                                    //スレッド起動
                                    ContinueCmd_Thread(ContinueCmd.WideON, pcamid);
                                }
                                else if (bool.Equals((CameraController.tele_count == 0 && CameraController.wide_count == 0 && this.wheel_flg != WheelFlag.Stop), true))
                                {
                                    // Setting Stop keeps the stop from being sent again on later
                                    // idle ticks. Only a new count above 1 leaves this state.
                                    this.wheel_flg = WheelFlag.Stop;
                                    //スレッド起動
                                    ContinueCmd_Thread(ContinueCmd.WideTeleOFF, pcamid);
                                }

                                // Only one counter is decremented per tick, with tele taking
                                // priority. Wheel input therefore decays by one per 200 ms.
                                if (CameraController.tele_count > 0)
                                {
                                    // Because only tele is decremented while it is above zero, a
                                    // pending wide count waits until tele reaches zero.
                                    CameraController.tele_count--;
                                }
                                else if (CameraController.wide_count > 0)
                                {
                                    CameraController.wide_count--;
                                }

                                //ズーム追従
                                if (bool.Equals(CameraController.takein_ok, true) && CameraController.takein_counter >= 3)
                                {
                                    // When takein_ok is true the slider is refreshed every fourth
                                    // tick, about 800 ms: the counter goes 1, 2 and 3, and on the
                                    // next tick it resets. While takein_ok is false the counter
                                    // keeps rising, so the first tick after it turns true updates
                                    // at once.
                                    CameraController.takein_counter = 0;
                                    // The camera's zoom position goes straight into the slider. A
                                    // value outside the range set by the model layout throws and
                                    // ends this tick.
                                    this.SetZoomValue(ApplicationData.ApplicationData.CameraManager[pcamid].ZoomPosition);
                                }
                                else
                                {
                                    CameraController.takein_counter++;
                                }

                                //リモートアラーム
                                remote_alm = ApplicationData.ApplicationData.CameraManager[pcamid].RemoteAlarm_OnOff;
                                // The red and gray buttons are swapped only when the alarm state
                                // changes. Red is shown for state 1, gray for any other value.
                                // Only one of the two is ever visible and enabled.
                                if (oldremote_alm != remote_alm)
                                {
                                    if (bool.Equals(remote_alm, 1))
                                    {
                                        // Enable and show come before hiding the other button, so
                                        // the two buttons in the shared spot are never both
                                        // hidden.
                                        SetRemoteRedEnable(true);
                                        SetRemoteRedVisible(true);
                                        SetRemoteGrayEnable(false);
                                        SetRemoteGrayVisible(false);
                                        // Each change is logged once with the camera ID, because
                                        // this block runs only when the state changes.
                                        LogOut.WriteLine("REMOTE ALARM ON ->" + pcamid);
                                    }
                                    else
                                    {
                                        SetRemoteGrayEnable(true);
                                        SetRemoteGrayVisible(true);
                                        SetRemoteRedEnable(false);
                                        SetRemoteRedVisible(false);
                                        LogOut.WriteLine("REMOTE ALARM OFF ->" + pcamid);
                                    }
                                }
                                // Recorded on every tick, so the next swap needs a new change in
                                // the camera's reported state.
                                oldremote_alm = remote_alm;

                                //Image Footer
                                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraJpegFooterStatus == CameraJpegFooterStatus.On, true) && CameraController.zoomDirect_mutex)
                                {
                                    Point curDirectPosi = new Point(0, 0);
                                    curDirectPosi.X = ApplicationData.ApplicationData.CameraManager[pcamid].PanPosition;
                                    curDirectPosi.Y = ApplicationData.ApplicationData.CameraManager[pcamid].TiltPosition;

                                    // Tilt is inverted for the screen, so the marker's Y runs
                                    // opposite to the camera's tilt. For example, tilt 4000 gives
                                    // 19000 - 4000 = 15000.
                                    curDirectPosi.Y = 19000 - curDirectPosi.Y; //設定画面は逆になる

                                    // Positions are scaled by 1/200 with integer division, and the
                                    // marker is centred on X by subtracting half its width. For
                                    // example, pan 9050 gives 9050 / 100 = 90, then 90 / 2 = 45,
                                    // so X = 45 + panorama X - marker width / 2.
                                    curDirectPosi.X = (curDirectPosi.X / 100 / 2) + picPanorama.Location.X - (picDirectPosi.Width / 2);
                                    // Continuing the tilt example, 15000 / 100 / 2 = 75 pixels
                                    // below the top edge of the panorama image.
                                    curDirectPosi.Y = (curDirectPosi.Y / 100 / 2) + picPanorama.Location.Y;

                                    //左上大枠から出ていた場合左上大枠位置に
                                    if (bool.Equals(curDirectPosi.X < picPanorama.Location.X, true))
                                    {
                                        // With the panorama at X 10, width 160 and a marker 10
                                        // wide, X is clamped to 10 through 160. For example, 5
                                        // becomes 10 and 170 becomes 160.
                                        curDirectPosi.X = picPanorama.Location.X;
                                    }
                                    //右上大枠から出ていた場合右上大枠位置に
                                    else if (bool.Equals(curDirectPosi.X > (picPanorama.Width + picPanorama.Location.X - picDirectPosi.Width), true))
                                    {
                                        curDirectPosi.X = (picPanorama.Width + picPanorama.Location.X - picDirectPosi.Width);
                                    }

                                    //上大枠から出ていた場合上大枠位置に
                                    if (bool.Equals(curDirectPosi.Y < picPanorama.Location.Y, true))
                                    {
                                        // Y is not centred by half the marker height, so the clamp
                                        // keeps the marker's top edge between the image top and
                                        // the image bottom minus the marker height.
                                        curDirectPosi.Y = picPanorama.Location.Y;
                                    }
                                    //下大枠から出ていた場合下大枠位置に
                                    else if (bool.Equals(curDirectPosi.Y > (picPanorama.Height + picPanorama.Location.Y - picDirectPosi.Height), true))
                                    {
                                        curDirectPosi.Y = (picPanorama.Height + picPanorama.Location.Y - picDirectPosi.Height);
                                    }

                                    // The marker is moved only when its computed position changed,
                                    // which avoids a cross-thread Invoke on every 200 ms tick.
                                    if (bool.Equals(oldPanoramaPoint != curDirectPosi, true))
                                    {
                                        SetDirectPosiLocation(curDirectPosi);
                                    }
                                    // Stored even when unchanged, so the comparison always uses
                                    // the position computed on the last tick that tracked the
                                    // marker.
                                    oldPanoramaPoint = curDirectPosi;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //nothing to do.
                }
            }
        }

        /// <summary>
        /// ワイド・テレマウス連続動作スレッド起動
        /// </summary>
        /// <param name="cmd">連続動作種別</param>
        /// <param name="cameraID">カメラID</param>
        private void ContinueCmd_Thread(ContinueCmd cmd, int cameraID)
        {
            try
            {
                // Every branch of the switch assigns the thread, so it is always set before
                // IsBackground is used.
                Thread th_wideContinue;
                switch (cmd)
                {
                    case ContinueCmd.WideON:
                        // WideON starts the zoom-up worker and TeleON starts the zoom-in worker.
                        th_wideContinue = new Thread(new ThreadStart(this.ControllerContinueZoomUp));
                        th_wideContinue.Name = "ControllerContinueZoomUp" + cameraID;
                        break;

                    case ContinueCmd.TeleON:
                        th_wideContinue = new Thread(new ThreadStart(this.ControllerContinueZoomIn));
                        th_wideContinue.Name = "ControllerContinueZoomIn" + cameraID;
                        break;

                    // The stop worker is the fallback, so a value outside the three known commands
                    // stops zoom instead of leaving it running.
                    case ContinueCmd.WideTeleOFF:
                    // Any unrecognised command starts the stop worker.
                    default:
                        th_wideContinue = new Thread(new ThreadStart(this.ControllerContinueZoom_Stop));
                        th_wideContinue.Name = "ControllerContinueZoom_Stop" + cameraID;
                        break;
                }

                th_wideContinue.IsBackground = true;
                // Each call starts a fresh worker. The polling loop limits the calls through
                // continue_flg and wheel_flg, not through this method.
                th_wideContinue.Start();
            }
            catch (Exception)
            {
                // If the thread fails to start, the flag is reset so the next tick can try again.
                CameraController.continue_flg = false;
            }
        }

        #region Panoramaパンチルト

        /// <summary>
        /// パンチルトmouse上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                // getCameraID runs outside any try, so a press with a layout ID out of range
                // throws in the event handler.
                int pcamid = this.getCameraID();
                // Continuous pan/tilt on button press is issued only for these two models; for
                // other models the press sends nothing.
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    // Only the pending command is written here. The command loop sends it on its
                    // next pass, and this handler neither waits nor checks the result.
                    CameraController.opecmd = OpeCmd.Up_Continue;
                }
            }
        }

        /// <summary>
        /// /パンチルトmouse下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                int pcamid = this.getCameraID();
                // The same model test is repeated in each direction handler, so adding a model
                // with continuous pan/tilt means changing every one of them.
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    CameraController.opecmd = OpeCmd.Down_Continue;
                }
            }
        }

        /// <summary>
        /// パンチルトmouse左
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                int pcamid = this.getCameraID();
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    // A second press before the loop has sent the first simply overwrites opecmd.
                    // Only the latest direction is sent.
                    CameraController.opecmd = OpeCmd.Left_Continue;
                }
            }
        }

        /// <summary>
        /// パンチルトmouse右
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                int pcamid = this.getCameraID();
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    CameraController.opecmd = OpeCmd.Right_Continue;
                }
            }
        }

        /// <summary>
        /// パンチルト 左上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeftUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                int pcamid = this.getCameraID();
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    // The diagonal handlers use the same shared command field as the straight
                    // ones, so diagonal and straight presses replace each other.
                    CameraController.opecmd = OpeCmd.LeftUp_Continue;
                }
            }
        }

        /// <summary>
        /// パンチルト 右上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRightUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bool.Equals(LiveDisplay2.Instance.ViewportGrid.Selection != null, true))
            {
                int pcamid = this.getCameraID();
                if (bool.Equals(ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT211 || ApplicationData.ApplicationData.CameraManager[pcamid].CameraModel == CameraModel.Sharp_PT311, true))
                {
                    CameraController.opecmd = OpeCmd.RightUp_Continue;
                }
            }
        }
        #endregion Panoramaパンチルト
    }
}
