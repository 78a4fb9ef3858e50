/*
 * Sends operating commands to the camera and moves audio data to it. Most public methods build a
 * short argument string and pass it to ExecuteCameraCommand, which turns it into an HTTP request
 * on a copy of m_pBaseUri, reads the reply to the end and logs any failure. The audio-settings
 * methods do not talk to the camera themselves: they set a request flag and two events, then block
 * until m_pSettingEndEvent is signalled. PanTilt converts a percentage position in the picture
 * into coordinates scaled to the current live resolution. SendCaptureSound picks an HTTP or a
 * socket path, and both report the m_bAttestationError flag as their result.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Net.Sockets;


namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public partial class Camera : IDisposable
    {
        #region カメラへの命令、自動停止の動作

        /// <summary>
        /// Each one-step movement method down to PanTiltLowerRight sends only the command number,
        /// so the query is just "command=N". If the base host is empty, ExecuteCameraCommand
        /// returns without sending anything.
        /// </summary>
        public void TiltUp()
        {
            ExecuteCameraCommand(CameraCommand.TiltUp);
        }

        public void TiltDown()
        {
            ExecuteCameraCommand(CameraCommand.TiltDown);
        }

        public void PanLeft()
        {
            ExecuteCameraCommand(CameraCommand.PanLeft);
        }

        public void PanRight()
        {
            ExecuteCameraCommand(CameraCommand.PanRight);
        }
        public void PanTiltCenterPosition()
        {
            ExecuteCameraCommand(CameraCommand.CenterPosition);
        }
        public void PanTiltUpperLeft()
        {
            ExecuteCameraCommand(CameraCommand.PanTiltUpperLeft);
        }

        public void PanTiltUpperRight()
        {
            ExecuteCameraCommand(CameraCommand.PanTiltUpperRight);
        }

        public void PanTiltLowerLeft()
        {
            ExecuteCameraCommand(CameraCommand.PanTiltLowerLeft);
        }

        public void PanTiltLowerRight()
        {
            ExecuteCameraCommand(CameraCommand.PanTiltLowerRight);
        }

        public void ZoomIn()
        {
            // The step size is fixed. With "num=20", ExecuteCameraCommand adds the leading "&" and
            // the query becomes "command=<ZoomIn number>&num=20".
            const int defaultFocusMove = 20;
            string args = "num=" + defaultFocusMove;

            ExecuteCameraCommand(CameraCommand.ZoomIn, args);
        }

        public void ZoomOut()
        {
            // Uses the same fixed step of 20 as ZoomIn. If one step size is changed, change the
            // other as well so zooming in and out stay symmetric.
            const int defaultFocusMove = 20;
            string args = "num=" + defaultFocusMove;

            ExecuteCameraCommand(CameraCommand.ZoomOut, args);
        }

        public bool SaveAudioSettingsToCamera()
        {
            // Returns false before any flag is set or any wait begins when there is no frame
            // thread.
            if (m_pFrameThread == null)
            {
                return false;
            }

            //保存スレッドで行う。
            lock (m_pSettingEndEvent)
            {
                // The lock on m_pSettingEndEvent is shared with LoadAudioSettingsFromCamera. This
                // means only one save or load request is pending at a time, and the flag tells the
                // handling code which operation was asked for.
                m_bRequireSaveAudioSetting = true;
						
                m_pSettingRequestEvent.Set();
                
                RaiseFrameTimerEvent();

                // Waits with no timeout. m_bRetSaveSetting is read only after the end event fires,
                // so the value returned belongs to this request.
                m_pSettingEndEvent.WaitOne();

                return m_bRetSaveSetting;
            }
        }

        public void LoadAudioSettingsFromCamera()
        {
            // Same handshake as the save method but returns nothing. Without a frame thread it
            // returns silently, and the caller cannot tell that nothing was loaded.
            if (m_pFrameThread == null)
            {
                return;
            }

            //読み込みスレッドで行う。
            lock (m_pSettingEndEvent)
            {
                m_bRequireLoadAudioSetting = true;

                m_pSettingRequestEvent.Set();

                RaiseFrameTimerEvent();

                // Blocks with no timeout until the end event is signalled, still holding the lock,
                // so a concurrent save waits behind this load.
                m_pSettingEndEvent.WaitOne();
            }
        }

		#endregion カメラへの命令、自動停止の動作

		#region カメラへの継続命令、継続停止

		public void ContinueTiltUp()
		{
			// All continuous commands share the PTZ_ContinueCommand command number and differ only
			// in cmd. For example, the query is "command=<PTZ_ContinueCommand
			// number>&cmd=<(int)PTZ_ContinueCommand.TiltUp>".
			string args = "cmd=" + (int)PTZ_ContinueCommand.TiltUp;
			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinueTiltDown()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.TiltDown;
			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanLeft()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanLeft;
			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanRight()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanRight;
			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanTiltUpperLeft()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanTiltUpperLeft;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanTiltUpperRight()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanTiltUpperRight;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanTiltLowerLeft()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanTiltLowerLeft;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinuePanTiltLowerRight()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanTiltLowerRight;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		/// <summary>
		/// Pan/tilt and zoom have separate stop values. This one carries PanTilt_Stop, and
		/// ContinueZoom_Stop sends Zoom_Stop under the same command number.
		/// </summary>
		public void ContinuePanTilt_Stop()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.PanTilt_Stop;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinueZoomOut()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.ZoomOut;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinueZoomIn()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.ZoomIn;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		public void ContinueZoom_Stop()
		{
			string args = "cmd=" + (int)PTZ_ContinueCommand.Zoom_Stop;

			ExecuteCameraCommand(CameraCommand.PTZ_ContinueCommand, args);
		}

		#endregion カメラへの継続命令、継続停止


		#region ズーム倍率　通知

		public void DirectZoom_Indicate(int magnification)
		{
			// The magnification goes out unchanged as num, with no range check here.
			string args = "num=" + magnification;
			ExecuteCameraCommand(CameraCommand.ZoomDirect, args);
		}

		#endregion ズーム倍率　通知

        #region パン・チルト　直接

        // パン/チルト/ズーム
        public void DirectPosition_Move(int x, int y)
        {
            // Because args already starts with "&", ExecuteCameraCommand appends it as it is. For
            // x=100 and y=50 the query ends "&Pan=100&Tilt=50". The values are sent raw under
            // Panorama_Shot, not scaled like PanTilt's.
            string args = string.Format("&Pan={0}&Tilt={1}", x, y);
            ExecuteCameraCommand(CameraCommand.Panorama_Shot, args);
        }

		#endregion　パン・チルト　直接

		#region OSDメニュー

		public void SendOSDMenuCommand()
		{
			// Sends only the OSD_Open command number, with no arguments.
			ExecuteCameraCommand(CameraCommand.OSD_Open);
		}

		#endregion OSDメニュー

		#region OSDサイズ指定表示

		public void SendOSDSetCommand()
		{
			// Sends only the OSD_Set command number, with no arguments.
			ExecuteCameraCommand(CameraCommand.OSD_Set);
		}

		#endregion OSDサイズ指定表示

        #region 　フォーカス操作

        public void FocusControl(FocusAction action)
        {
            // The action enum is sent as its integer value, for example "action=<(int)action>".
            string args = "action=" + (int)action;
            ExecuteCameraCommand(CameraCommand.Focus, args);
        }

        #endregion

        #region 　 自動絞り操作

        public void IrisControl(IrisAction action)
        {
            // Same shape as FocusControl but under the Iris command number.
            string args = "action=" + (int)action;
            ExecuteCameraCommand(CameraCommand.Iris, args);
        }

        #endregion

        public void RegisterPresetPosition(int id)
        {
            // Registering and recalling a preset use different keys: registration here and
            // execution in ExecutePresetPosition.
            string args = "registration=" + id;
            ExecuteCameraCommand(CameraCommand.RegisterPreset, args);
        }

        public void ExecutePresetPosition(int id)
        {
            string args = "execution=" + id;
            ExecuteCameraCommand(CameraCommand.ExecutePreset, args);
        }

        /// <summary>
        /// *注 補助接点1と2がOFFの場合のみ実行可
        /// 補助接点1を短絡してコール設定を行います。
        /// </summary>
        public void AUX_ON(int id)
        {
            // The id is sent as num. AUX_ON and AUX_OFF differ only in command number.
            string args = "num=" + id;
            ExecuteCameraCommand(CameraCommand.AUX_ON, args);
        }

        /// <summary>
        /// コール設定が行われているときのみ実行可能。
        /// </summary>
        public void AUX_OFF(int id)
        {
            string args = "num=" + id;
            ExecuteCameraCommand(CameraCommand.AUX_OFF, args);
        }

        public void ExecuteAutoAction(AutoAction action)
        {
            // The AutoAction enum is sent as its integer value under the AutoAction command.
            string args = "action=" + (int)action;
            ExecuteCameraCommand(CameraCommand.AutoAction, args);
        }

        public void TiltFlip()
        {
            // TiltFlip and PanFlip send only their command numbers.
            ExecuteCameraCommand(CameraCommand.TiltFlip);
        }

        public void PanFlip()
        {
            ExecuteCameraCommand(CameraCommand.PanFlip);
        }


        //画面比率を使ったパンチルト
        public void PanTilt(Point PanTiltPercent)
        {
            // X and Y are percentages of the picture. A value outside 0..100 on either axis drops
            // the request without sending anything.
            if (PanTiltPercent.X < 0 || PanTiltPercent.X > 100)
                return;
            if (PanTiltPercent.Y < 0 || PanTiltPercent.Y > 100)
                return;
            // A call that arrives while another PanTilt is still running returns at once instead
            // of queuing. The flag is set before the try and cleared after the catch.
            if (pantilt_executing)
                return;

            pantilt_executing = true;
            try
            {
                // Stays (0,0) when the resolution matches no case below, and Pan=0&Tilt=0 is then
                // sent.
                Point PanTiltMaxResolution = new Point(0, 0);
                if (m_nDefinition == Definition.HD)
                {
                    // For HD, the maximum size comes from the ResolutionValue lookup, keyed on
                    // model, resolution, image mode, codec, definition and display mode.
                    int MaxWidth = ResolutionValue.GetValueWidth((int)CameraModel, m_nLiveResolution, m_pImageMode, m_pCameraModelCodec, m_nDefinition, m_nDispModeSw);
                    int MaxHeight = ResolutionValue.GetValueHeight((int)CameraModel, m_nLiveResolution, m_pImageMode, m_pCameraModelCodec, m_nDefinition, m_nDispModeSw);
                    // Multiplying before dividing keeps integer precision. For example, MaxWidth
                    // 1280 with X=50 gives 1280*50/100 = 640.
                    PanTiltMaxResolution = new Point(MaxWidth * PanTiltPercent.X / 100, MaxHeight * PanTiltPercent.Y / 100);
                }
                else
                {
                    //各解像度の最大値をセットする
                    if ((int)m_pImageMode == (int)ImageTypeHTTP.Panorama)
                    {
                        // The panorama tables use heights 120/240/480. The CIF tables below use
                        // 143/286/572, and MEGA_CIF and 428x240 map to 640x480 in both.
                        switch (m_nLiveResolution)
                        {
                            case (int)ResolutionID.Panorama_QVGA:
                                // For example, (50,50) on Panorama_QVGA gives (90,60). For (33,0),
                                // 180*33/100 = 59, because the division truncates.
                                PanTiltMaxResolution = new Point(180 * PanTiltPercent.X / 100, 120 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.Panorama_VGA:
                                PanTiltMaxResolution = new Point(360 * PanTiltPercent.X / 100, 240 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.Panorama_MEGA_H:
                            case (int)ResolutionID.Panorama_MEGA_V:
                            case (int)ResolutionID.Panorama_MEGA_T:
                                PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.Panorama_MEGA_CIF:
                            case (int)ResolutionID.Panorama_MEGA_428x240:
                                PanTiltMaxResolution = new Point(640 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                break;
                        }
                    }
                    else
                    {
                        switch (m_nLiveResolution)
                        {
                            case (int)ResolutionID.CIF_QVGA:
                                // For example, (100,100) on CIF_QVGA gives (180,143), the
                                // bottom-right limit for that resolution.
                                PanTiltMaxResolution = new Point(180 * PanTiltPercent.X / 100, 143 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.CIF_VGA:
                                PanTiltMaxResolution = new Point(360 * PanTiltPercent.X / 100, 286 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.CIF_MEGA_H:
                            case (int)ResolutionID.CIF_MEGA_V:
                            case (int)ResolutionID.CIF_MEGA_T:
                                PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 572 * PanTiltPercent.Y / 100);
                                break;
                            case (int)ResolutionID.CIF_MEGA_CIF:
                            case (int)ResolutionID.CIF_MEGA_428x240:
                                PanTiltMaxResolution = new Point(640 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                break;
                        }
                    }
                }
                // This overload sends no Mode parameter. The LiveMode overload appends Mode=0 or
                // Mode=1.
                ExecuteCameraCommand(CameraCommand.PanTiltXY, string.Format("&Pan={0}&Tilt={1}", PanTiltMaxResolution.X, PanTiltMaxResolution.Y));
            }
            catch (Exception)
            {
            }
            // Any exception from the send is swallowed above, so this line runs and the guard is
            // cleared even when sending throws.
            pantilt_executing = false;
        }

        public void PanTilt(Point PanTiltPercent,CameraLiveMode LiveMode)
        {
            // Same range check and busy guard as the single-argument PanTilt. Here LiveMode picks
            // between the HTTP tables (Mode=0) and the H.264 tables (Mode=1).
            if (PanTiltPercent.X < 0 || PanTiltPercent.X > 100)
                return;
            if (PanTiltPercent.Y < 0 || PanTiltPercent.Y > 100)
                return;
            if (pantilt_executing)
                return;

            pantilt_executing = true;
            try
            {
                Point PanTiltMaxResolution = new Point(0, 0);
                if (LiveMode == CameraLiveMode.HTTP)
                {
                    if (m_nDefinition == Definition.HD)
                    {
                        int MaxWidth = ResolutionValue.GetValueWidth((int)CameraModel, m_nLiveResolution, m_pImageMode, m_pCameraModelCodec, m_nDefinition, m_nDispModeSw);
                        int MaxHeight = ResolutionValue.GetValueHeight((int)CameraModel, m_nLiveResolution, m_pImageMode, m_pCameraModelCodec, m_nDefinition, m_nDispModeSw);
                        PanTiltMaxResolution = new Point(MaxWidth * PanTiltPercent.X / 100, MaxHeight * PanTiltPercent.Y / 100);
                    }
                    else
                    {
                        //各解像度の最大値をセットする
                        if ((int)m_pImageMode == (int)ImageTypeHTTP.Panorama)
                        {
                            switch (m_nLiveResolution)
                            {
                                case (int)ResolutionID.Panorama_QVGA:
                                    PanTiltMaxResolution = new Point(180 * PanTiltPercent.X / 100, 120 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.Panorama_VGA:
                                    PanTiltMaxResolution = new Point(360 * PanTiltPercent.X / 100, 240 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.Panorama_MEGA_H:
                                case (int)ResolutionID.Panorama_MEGA_V:
                                case (int)ResolutionID.Panorama_MEGA_T:
                                    PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.Panorama_MEGA_CIF:
                                case (int)ResolutionID.Panorama_MEGA_428x240:
                                    PanTiltMaxResolution = new Point(640 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                    break;
                            }
                        }
                        else
                        {
                            switch (m_nLiveResolution)
                            {
                                case (int)ResolutionID.CIF_QVGA:
                                    PanTiltMaxResolution = new Point(180 * PanTiltPercent.X / 100, 143 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.CIF_VGA:
                                    PanTiltMaxResolution = new Point(360 * PanTiltPercent.X / 100, 286 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.CIF_MEGA_H:
                                case (int)ResolutionID.CIF_MEGA_V:
                                case (int)ResolutionID.CIF_MEGA_T:
                                    PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 572 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)ResolutionID.CIF_MEGA_CIF:
                                case (int)ResolutionID.CIF_MEGA_428x240:
                                    PanTiltMaxResolution = new Point(640 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                    break;
                            }
                        }
                    }
                    ExecuteCameraCommand(CameraCommand.PanTiltXY, string.Format("&Pan={0}&Tilt={1}&Mode=0", PanTiltMaxResolution.X, PanTiltMaxResolution.Y));
                }
                else
                {
                    if (m_nDefinition == Definition.HD)
                    {
                        // The H.264 HD lookup uses ResolutionH264Value, which takes neither the
                        // camera model nor the codec.
                        int MaxWidth = ResolutionH264Value.GetValueWidth(m_nLiveResolution, m_pImageMode, m_nDefinition, m_nDispModeSw);
                        int MaxHeight = ResolutionH264Value.GetValueHeight(m_nLiveResolution, m_pImageMode, m_nDefinition, m_nDispModeSw);
                        PanTiltMaxResolution = new Point(MaxWidth * PanTiltPercent.X / 100, MaxHeight * PanTiltPercent.Y / 100);
                    }
                    else
                    {
                        //各解像度の最大値をセットする
                        if ((int)m_pImageMode == (int)ImageTypeHTTP.Panorama)
                        {
                            // The non-HD H.264 tables switch on m_nLiveResolutionH264, with widths
                            // 176/352/720.
                            switch (m_nLiveResolutionH264)
                            {
                                case (int)(ResolutionH264ID.H264_QVGA):
                                    // For example, (50,25) on H264_QVGA gives (88,30).
                                    PanTiltMaxResolution = new Point(176 * PanTiltPercent.X / 100, 120 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)(ResolutionH264ID.H264_VGA):
                                    PanTiltMaxResolution = new Point(352 * PanTiltPercent.X / 100, 240 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)(ResolutionH264ID.H264_HD):
                                    PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 480 * PanTiltPercent.Y / 100);
                                    break;
                            }
                        }
                        else
                        {
                            switch (m_nLiveResolutionH264)
                            {
                                // The CIF-side H.264 table starts at H264_CIF rather than
                                // H264_QVGA and uses heights 144/288/576. For example, (100,50) on
                                // H264_VGA gives (352,144).
                                case (int)(ResolutionH264ID.H264_CIF):
                                    PanTiltMaxResolution = new Point(176 * PanTiltPercent.X / 100, 144 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)(ResolutionH264ID.H264_VGA):
                                    PanTiltMaxResolution = new Point(352 * PanTiltPercent.X / 100, 288 * PanTiltPercent.Y / 100);
                                    break;
                                case (int)(ResolutionH264ID.H264_HD):
                                    PanTiltMaxResolution = new Point(720 * PanTiltPercent.X / 100, 576 * PanTiltPercent.Y / 100);
                                    break;
                            }
                        }
                    }
                    // Mode=1 marks H.264 coordinates, in contrast to Mode=0 on the HTTP path
                    // above.
                    ExecuteCameraCommand(CameraCommand.PanTiltXY, string.Format("&Pan={0}&Tilt={1}&Mode=1", PanTiltMaxResolution.X, PanTiltMaxResolution.Y));

                }
            }
            catch (Exception)
            {
            }
            pantilt_executing = false;
        }


        public void RemoteAlarm()
        {
            // Sends only the RemoteAlarm command number.
            ExecuteCameraCommand(CameraCommand.RemoteAlarm);
        }

        public void RemoteAlarmOnOff(RemoteAlarmOnOff on_off)
        {
            // The on/off enum is sent as its integer value in num.
            string args = "num=" + (int)on_off;
            ExecuteCameraCommand(CameraCommand.RemoteAlarmOnOff, args);
        }

        /// <summary>
        /// For cameras that take audio over HTTP this hands off to HttpSendCaptureSound. Otherwise
        /// it uses the client socket, connecting it first, and returns false at once if it cannot
        /// be connected.
        /// </summary>
        public bool SendCaptureSound(byte[] captureBytes)
        {
 
            if (AudioSupported && AudioProtocol == ModelAudioProtocol.ModelAudio_HTTP)
            {
                return HttpSendCaptureSound(captureBytes);
            }
            else
            {
                // On the socket path, Connect is called on every send before the socket is
                // checked.
                Connect();
                if (m_pClientSocket == null || m_pClientSocket.Connected == false)
                {
                    return false;
                }

                //戻り値で、認証エラーを知らせる。
                bool retVal = false;
                try
                {
                    // Which step runs depends on m_pAudioState. In SendDemandDone, only
                    // attestation data goes out, and only if no error is flagged, so captureBytes
                    // are dropped. In SendAndReceiveDemandDone, the sound is sent. Any other state
                    // sends nothing but still reports the flag.
                    switch (m_pAudioState)
                    {
                        case AudioState.SendDemandDone:
                            bool error = false;
                            lock (m_pLockObject)
                            {
                                error = m_bAttestationError;
                            }
                            if (!error)
                            {
                                SendAttestationData();
                            }
                            break;
                        case AudioState.SendAndReceiveDemandDone:
                            SendSound(captureBytes);
                            break;
                    }

                    // Reading and clearing the flag together under m_pLockObject means each
                    // recorded error is reported as true exactly once, to one caller.
                    lock (m_pLockObject)
                    {
                        retVal = m_bAttestationError;

                        //認証エラー送信完了でエラーフラグをオフ
                        if (m_bAttestationError)
                        {
                            m_bAttestationError = false;
                        }
                    }
                }
                catch
                {
                }

                // Remains false if an exception is thrown before the flag is read.
                return retVal;
            }
           
        }

        public bool HttpSendCaptureSound(byte[] captureBytes)
        {
            //戻り値で、認証エラーを知らせる。
            bool retVal = true;
            try
            {
                // The HTTP connection is kept alive between calls. The span measures the time
                // since the previous send or connect.
                TimeSpan span = DateTime.UtcNow - m_SendThreadTime;
                if (m_httpSendCon != null)
                {
                    // 100 * 10 ms is one second of idleness. A negative span means the UTC clock
                    // moved backwards. Either case drops the connection so it is rebuilt below.
                    if ((span.TotalMilliseconds > 100 * 10) || (span.TotalMilliseconds < 0))
                        HTTPSendDisConnect();
                }
                if (m_httpSendCon == null)
                {
                    //KeepAlive通信に変更
                    retVal = HTTPSendConnect();
                    // The timestamp is reset on connect, and a 20 ms pause follows before the
                    // first send on the new connection.
                    m_SendThreadTime = DateTime.UtcNow;
                    Thread.Sleep(20);
                }
                // If the connect failed, the sound is not sent; the failure is only logged.
                if(retVal)
                {     
                    HttpSendSound(captureBytes);

                    //送信時間を算出する
                    span = DateTime.UtcNow - m_SendThreadTime;
                    // The timestamp is updated after each send, so the one-second idle limit
                    // counts from the end of the last send.
                    m_SendThreadTime = DateTime.UtcNow;
                }
                else
                    LogOut.WriteLine("【Cam:" + m_nID + " HTTP Audio Send】▼ 音声送信失敗");

                lock (m_pLockObject)
                {
                    // This overwrites the connect result, so the method returns only the
                    // authentication-error flag. A failed connect returns false unless that flag
                    // is set.
                    retVal = m_bAttestationError;

                    //認証エラー送信完了でエラーフラグをオフ
                    if (m_bAttestationError)
                    {
                        m_bAttestationError = false;
                    }
                }
                
            }
            catch
            {
            }

            // If an exception escapes before the flag is read, the catch swallows it and retVal
            // keeps its earlier value, which starts as true.
            return retVal;
            
            
        }

        /// <summary>
        /// カメラへ操作コマンドを送る（cgi-bin/opecmd.cgi?command=番号[&引数]）
        /// </summary>
        private void ExecuteCameraCommand(CameraCommand command)
        {
            ExecuteCameraCommand(command, null);
        }

        private void ExecuteCameraCommand(CameraCommand command, string args)
        {
            // An empty host means no camera address is set, so the command is skipped silently.
            if (m_pBaseUri.Host == "")
                return;

            UriBuilder uri;
            lock (m_pBaseUri)
            {
                // The shared builder is copied under its lock and only the copy is edited, so
                // m_pBaseUri itself is never changed here.
                uri = new UriBuilder(m_pBaseUri.Uri);
            }
            uri.Path = UriCommandExecPath;
            string query = "command=" + (int)command;
            if (!string.IsNullOrEmpty(args))
            {
                // Accepts args with or without a leading "&". "num=20" becomes "&num=20" and
                // "&Pan=1&Tilt=2" is kept as is. Null or empty args leave just "command=N".
                query += args.StartsWith("&") ? args : "&" + args;
            }
            uri.Query = query;
            try
            {
                // The reply body is read to the end in ImageStreamWindowSize chunks and discarded,
                // so the method returns only after the camera has sent its whole reply.
                using (System.Net.HttpWebResponse pResponse = cgibinRequestCommand(uri.Uri))
                using (System.IO.Stream pStream = pResponse.GetResponseStream())
                {
                    byte[] lpBuffer = new byte[ImageStreamWindowSize];
                    while (pStream.Read(lpBuffer, 0, lpBuffer.Length) > 0)
                    {
                    }
                }
            }
            catch (ThreadInterruptedException ie)
            {
                // A thread interrupt is logged and rethrown so it still reaches the caller. Every
                // other exception is logged below and swallowed, so callers see no failure.
                LogOut.WriteLine(ie.ToString());
                throw;
            }
            catch (Exception e)
            {
                LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")コマンド送信で例外発生:" + e.Message);
            }
        }

        private void OnFrameTimer(Object state)
        {
            // Runs on the timer's callback and only signals m_pFrameTimerEvent; the work is done
            // by whatever waits on that event.
            m_pFrameTimerEvent.Set();
        }

        private void OnH264Timer(Object state)
        {
            // Same pattern as OnFrameTimer, for m_pH264TimerEvent.
            m_pH264TimerEvent.Set();
        }

        /// <summary>
        /// アラーム画像取得。
        /// </summary>
        private void GetAlarmImage()
        {
            // m_nBufferIndex starts at 1 and is passed by ref, so GetOneImage can move it. It is
            // reset to 0 once the loop ends.
            m_nBufferIndex = 1;
            bool result = false;
            do
            {
                //アンロード時の停止も行う。
                if (m_bEnabled == false)
                {
                    // Checked before every fetch, so disabling the camera stops the loop between
                    // images.
                    break;
                }

                // Yields the rest of the time slice between fetches. The loop runs until
                // GetOneImage returns false.
                Thread.Sleep(0);
                result = GetOneImage(ref m_nBufferIndex);
            }
            while (result);

            m_nBufferIndex = 0;
        }

    }//class
}//namespace
