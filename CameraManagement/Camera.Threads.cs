/*
 * Runs the per-camera worker loops and the HTTP helpers they use. FrameThreadProc polls JPEG
 * frames each time m_pFrameTimerEvent wakes it. When another thread has flagged a load or save
 * request, it serves one such request instead of polling and then sets m_pSettingEndEvent. Failed
 * polls are retried, and after the last failure a CommErr image is posted and the thread waits on
 * the shared retry mutex or a settings request. H264ThreadProc serves H264 live control requests
 * in the same way on m_pH264TimerEvent; otherwise it polls the middleware graph state, reads the
 * stream header through GetH264Header when the stream is healthy, and turns long communication
 * errors into CommErr notifications. Both loops report through InvokeImageUpdated, and
 * RequestCommand opens a cookie session from the top page whenever its cookie container is empty.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Threading;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// Cameraクラス
    /// </summary>
    public partial class Camera : IDisposable
    {
        /// <summary>
        /// ヘッダの読込み
        /// </summary>
        private bool GetH264Header()
        {
            // Reads the current parameter block from the H264 middleware for m_pLib. Any nonzero
            // return is logged and ends the method with false, so every m_nhd field keeps its
            // value from the previous successful read.
            H264Middle.CAM_PARM camparm = new H264Middle.CAM_PARM();
            int H264ret = H264Middle.APIGetCamParm(m_pLib, ref camparm);
            if (H264ret != 0)
            {
                LogOut.WriteLine("[CAM(" + m_nID + ") APIGetCamParm:" + H264ret + "] GetH264Header Error");
                return false;
            }

            try
            {
                // ucAlarmInfo is handled as a bit field: 0x08 is cleared just below and 0x04 is
                // tested later to mark an alarm start.
                int type = camparm.ucAlarmInfo;

                // Example: 0x0C becomes 0x04, so only the alarm-start bit survives into the image
                // type.
                if ((type & 0x08) == 0x08)
                    type = type & ~0x08;	// プリレコード情報除外
                // code, quality, Infotype, rate and time_ms stay zero here and only fill their
                // CameraImageInfo slots.
                int code = 0;
                // Bit 6 of ucVResolution goes to bit 0, and bits 1 to 4 of ucTVSystem go to bits 2
                // to 5, so bit 1 is always zero. Example: ucVResolution 0x40 and ucTVSystem 0x06
                // give 1 | 0x0C = 0x0D.
                int channel = ((camparm.ucVResolution >> 6) & 0x1) | ((camparm.ucTVSystem << 1) & 0x3C);
                int quality = 0;
                int Infotype = 0;
                // The low nibble of resolution becomes the high nibble and the low nibble of
                // quality becomes the low nibble. Example: resolution 0x43 and quality 0x05 give
                // 0x35; bit 6 of resolution is not used here because it went into channel.
                int imginfo = ((camparm.ucVResolution & 0xF) << 4) | (camparm.ucVQuality & 0xF);
                int rate = 0;    //フレームレートは取得無し
                // Bit 0 of ucTVSystem is the one bit of that byte that the channel value leaves
                // out.
                int sendflg = camparm.ucTVSystem & 0x1;
                int clockset = (camparm.bClockSet == true) ? 1 : 0;
                // ucaTime is read with seconds in element 0 and the year, offset by 1900, in
                // element 5; a stored 106 yields 2006.
                int time_Y = camparm.ucaTime[5] + 1900;
                int time_M = camparm.ucaTime[4];
                int time_D = camparm.ucaTime[3];
                int time_h = camparm.ucaTime[2];
                int time_m = camparm.ucaTime[1];
                int time_s = camparm.ucaTime[0];
                int time_ms = 0;
                // usMilliSec becomes the millisecond argument of the DateTime built below, while
                // time_ms is a separate byte that stays zero.
                int time_cs = camparm.usMilliSec;
                try
                {
                    // Built only to validate the fields: an out-of-range month, day, hour, minute
                    // or millisecond throws here. On failure both log lines record the raw values,
                    // and the method returns false before the zoom, mute or PTZ fields are
                    // touched.
                    new DateTime(time_Y, time_M, time_D, time_h, time_m, time_s, time_cs);
                }
                catch (Exception)
                { // ありえない日付の場合
                    LogOut.WriteLine("CAM" + m_nID + " H264HeaderTimeError Y:" + time_Y + " M:" + time_M + " D:" + time_D + " H:" + time_h + " M:" + time_m + " S:" + time_s + " ms:" + time_cs);
                    LogOut.WriteLine("CAM" + m_nID + " H264HeaderTimeError ImgType:" + type + " ImgInfo:" + imginfo + " Rate:" + rate + " Flag:" + sendflg + " " + DateTime.UtcNow);
                    return false;
                }


                //  ズーム倍率の取得
                if ((m_pCameraModel == CameraModel.PTZx30) || (m_pCameraModel == CameraModel.PTZx36)
                    || (m_pCameraModel == CameraModel.ZOOMx30) || (m_pCameraModel == CameraModel.ZOOMx36)
                    || (m_pCameraModel == CameraModel.VCC_HD4000) || (m_pCameraModel == CameraModel.VCC_HD2500))
                { // x30系 HD系
                    // Only these six models take the zoom magnification from the camera; every
                    // other model is pinned at 1.
                    m_nhdZoomPosition = camparm.ucZoomMag;
                }
                else
                {
                    m_nhdZoomPosition = 1;
                }

                // Pan/Tilt/Zoom Mute状態
                m_nhdMutept = camparm.bMutePT;
                // Both mute flags are stored before H264AudioMute is called, so that call sees the
                // values from this read.
                m_nhdMutez = camparm.bMuteZ;
                H264AudioMute();

                // The remote alarm state is kept as 1 or 0.
                m_nhdRemoteAlarm_OnOff = camparm.bRemoteAlarm ? 1 : 0;

                // Pan, tilt and lens positions are refreshed only when the footer status is
                // AddPTZStatus; otherwise they keep their earlier values.
                if (m_pCameraJpegFooterStatus == CameraJpegFooterStatus.AddPTZStatus)
                {
                    m_nhdPanPosition = camparm.usPaPos;
                    m_nhdTiltPosition = camparm.usTiltPos;
                    if ((m_pCameraModel == CameraModel.PTZx30) || (m_pCameraModel == CameraModel.PTZx36)
                        || (m_pCameraModel == CameraModel.ZOOMx30) || (m_pCameraModel == CameraModel.ZOOMx36)
                        || (m_pCameraModel == CameraModel.VCC_HD4000) || (m_pCameraModel == CameraModel.VCC_HD2500))
                    { // x30系
                        m_nhdZoomLensPosition = camparm.usZoomPos; // Zoomレンズ位置は、0x30//4000以外は無効値
                    }
                    else
                    { // x30系以外は０固定
                        m_nhdZoomLensPosition = 0;
                    }
                }

                // Cannot throw, because the same arguments already passed the check above.
                DateTime imgTime = new DateTime(time_Y, time_M, time_D, time_h, time_m, time_s, time_cs);

                //カメラが有効である時はライブデータとしてUI側に実際のイメージを返す
                if (m_bEnabled)
                {
                    //アラームが無効な場合はTypeを初期化する
                    if (AlarmEnable == false)
                    {
                        // With alarms disabled, every header is reported as type 0, whatever bits
                        // the camera sent.
                        type = 0;
                    }
                    else if ((type & 0x04) == 0x04)
                    {
                        //アラームスタートの場合は、Typeに2（アラーム時のデータ）を設定する
                        type = Convert.ToInt32(ImageType.Alarm);
                    }

                    // Every value fits a byte: channel is at most 0x3D and imginfo at most 0xFF.
                    // When neither alarm branch applies, type is cast to ImageType unchanged, so
                    // any raw bits other than 0x08 pass through as they are.
                    CameraImageInfo info = new CameraImageInfo((ImageType)(type), (byte)Infotype, (byte)quality, (byte)code, (byte)imginfo, (byte)rate, imgTime, (byte)sendflg, (byte)time_ms, (byte)channel);
                    // The current live mode is passed on, so InvokeImageUpdated does its JPEG-only
                    // recording and audio readback only when m_CameraLiveMode is Jpeg.
                    InvokeImageUpdated(info, DateTime.MinValue, null, null, m_CameraLiveMode);
                    // Clock syncing applies only to H264-codec models, or to HD cameras whose
                    // display mode is H264Only.
                    if ((m_pCameraModelCodec == CameraModelCodec.H264) ||
                       (this.Definition == Definition.HD && this.DispModeSw == DisplayModeSw.H264Only))
                    {
                        // The clock is pushed when the camera reports bClockSet, or when it
                        // reports January of 2006, 2007 or 2008.
                        if ((clockset == 1) || (time_Y == 2006 && time_M == 1) || (time_Y == 2007 && time_M == 1) || (time_Y == 2008 && time_M == 1))
                        {
                            // m_pSetClockWaitTime limits pushes to one a minute. MinValue means no
                            // push has happened yet; otherwise the next push waits until UtcNow
                            // passes the stored time.
                            if (m_pSetClockWaitTime == DateTime.MinValue || DateTime.UtcNow > m_pSetClockWaitTime)
                            {
                                // The camera is set from this machine's UTC clock, and further
                                // pushes are blocked for 60 seconds from now.
                                SetClock(DateTime.UtcNow);
                                m_pSetClockWaitTime = DateTime.UtcNow.AddMinutes(1);
                            }
                        }
                    }
                }
            }
            catch (ThreadInterruptedException ex)
            {
                // ThreadInterruptedException is logged and rethrown so that the worker loop's
                // interrupt handler receives it; every other exception is logged and becomes a
                // false return.
                LogOut.WriteLine(ex.ToString());
                throw ex;
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
                return false;
            }
            // true means the header was read and validated, including when the camera is disabled
            // and nothing was published.
            return true;
        }

        /// <summary>
        /// Jpeg
        /// フレーム取得要求用スレッド
        /// </summary>
        private void FrameThreadProc()
        {
            // bRet carries the last request or frame result into the next pass, where it decides
            // whether the timer wait happens.
            bool bRet = false;

            do
            {
                try
                {
                    // The back-off grows with m_nConnectLevel. Below 5 it is linear, so level 4
                    // sleeps 20 ms; from 5 up it is quadratic, so level 10 sleeps 100 ms; level 0
                    // does not sleep.
                    if (m_nConnectLevel < 5)
                    {
                        Thread.Sleep(m_nConnectLevel * 5); // カメラが応答を返すことができない時間を考慮して調整する
                    }
                    else if (m_nConnectLevel >= 5)
                    {
                        Thread.Sleep(m_nConnectLevel * m_nConnectLevel); // これ以上カメラに嫌がらせをしない
                    }

                    int type = 0;
                    // A disabled camera always waits for the timer. An enabled camera skips the
                    // wait after a failed pass or when m_nRate is zero, so it polls again after
                    // only the back-off sleep.
                    if ((m_bEnabled == false) || ((bRet == true) && (int)m_nRate != 0))
                    {
                        m_pFrameTimerEvent.WaitOne();
                    }

                    // Only one pending request is served per pass, in this order: saves before
                    // loads. Any request means no frame is polled that pass. Each branch clears
                    // its flag before setting m_pSettingEndEvent, so a woken requester already
                    // sees the request as done.
                    if (m_bRequireSaveSetting)
                    {
                        bRet = SaveSettingsToCameraInternal();
                        // m_bRetSaveSetting holds the save result for the requester; the load
                        // branches leave it unchanged.
                        m_bRetSaveSetting = bRet;

                        m_bRequireSaveSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireSaveCameraSetting) // 他のカメラの設定情報
                    {
                        bRet = SaveCameraSettingsToCameraInternal();
                        m_bRetSaveSetting = bRet;

                        m_bRequireSaveCameraSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireSaveJpegSetting)
                    {
                        bRet = SaveJpegSettingsToCameraInternal();
                        m_bRetSaveSetting = bRet;

                        m_bRequireSaveJpegSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireSaveH264Setting)
                    {
                        bRet = SaveH264SettingsToCameraInternal();
                        m_bRetSaveSetting = bRet;

                        m_bRequireSaveH264Setting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireSaveAudioSetting)
                    {
                        bRet = SaveAudioSettingsToCameraInternal();
                        m_bRetSaveSetting = bRet;

                        m_bRequireSaveAudioSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bAlarmInvaliditySaveSetting)
                    {
                        bRet = SaveAlarmInvaliditySettingsToCameraInternal();
                        m_bRetSaveSetting = bRet;

                        m_bAlarmInvaliditySaveSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireLoadSetting)
                    {
                        // A load result goes only into bRet, which also steers the next timer
                        // wait.
                        bRet = LoadSettingsFromCameraInternal();

                        m_bRequireLoadSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireLoadCameraSetting) // 他のカメラの設定情報
                    {
                        bRet = LoadCameraSettingsFromCameraInternal();
                        m_bRequireLoadCameraSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireLoadJpegSetting)
                    {
                        bRet = LoadJpegSettingsFromCameraInternal();
                        m_bRequireLoadJpegSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireLoadH264Setting)
                    {
                        bRet = LoadH264SettingsFromCameraInternal();
                        m_bRequireLoadH264Setting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else if (m_bRequireLoadAudioSetting)
                    {
                        bRet = LoadAudioSettingsFromCameraInternal();
                        m_bRequireLoadAudioSetting = false;
                        m_pSettingEndEvent.Set();
                    }
                    else
                    {
                        // Makes up to GetImageErrorRetryCount attempts. With a count of zero
                        // nothing is fetched, and bRet keeps its previous value.
                        for (int nRetryCount = 0; nRetryCount < GetImageErrorRetryCount; nRetryCount++)
                        {
                            DateTime dtStart = DateTime.Now;
                            // The alarm retry count is cleared before every attempt, so each
                            // GetOneImage starts from zero.
                            m_nAlarmRetryCount = 0;
                            bRet = GetOneImage(ref type);
                            try
                            {
                                // Releases the shared retry mutex when this thread holds it after
                                // a WaitAny below. When the thread does not own it, ReleaseMutex
                                // throws ApplicationException, which is ignored.
                                m_pRetryLock.ReleaseMutex();
                            }
                            catch (ApplicationException) { }
                            if (bRet)
                            {
                                break;
                            }
                            else
                            {
                                // Only the final failed attempt posts CommErr and blocks.
                                if (nRetryCount >= GetImageErrorRetryCount - 1)
                                {
                                    CameraImageInfo info = new CameraImageInfo((ImageType)((byte)ImageType.CommErr), 0, 0, 0, 0, DateTime.Now, 0);
                                    InvokeImageUpdated(info, DateTime.Now, null, null);

                                    //リトライ設定を越えた状態を示す
                                    m_bCommErr = true;

                                    // After 90 seconds or more without a reply, an empty cookie
                                    // container makes RequestCommand fetch the top page again to
                                    // start a new session.
                                    TimeSpan cummgaptime = DateTime.UtcNow - m_dtLastReceiveReply;
                                    if (cummgaptime.TotalSeconds >= 90)
                                    {
                                        m_pCookieContainer = new CookieContainer();
                                    }
                                    // Blocks until this thread owns the shared retry mutex or a
                                    // settings request is signalled. Failed cameras therefore
                                    // retry one at a time but can still serve configuration
                                    // requests. Ownership gained here is released after the next
                                    // GetOneImage.
                                    WaitHandle[] events = { m_pRetryLock, m_pSettingRequestEvent };
                                    WaitHandle.WaitAny(events);
                                }

                                //次のリトライは、設定されている間隔よりも短い間隔を待たないように待つ
                                if (m_bRequireSaveSetting || m_bRequireLoadSetting || m_bRequireLoadCameraSetting || m_bRequireLoadJpegSetting || m_bRequireLoadH264Setting
                                        || m_bRequireSaveCameraSetting || m_bRequireSaveJpegSetting || m_bRequireSaveH264Setting || m_bRequireSaveAudioSetting || m_bRequireLoadAudioSetting
                                )
                                {
                                    break;
                                }

                                // Paces attempts to one per ImageHttpTimeout. Example: an attempt
                                // that took 500 ms with a 2000 ms timeout is followed by a 1500 ms
                                // sleep, and an attempt that used the whole timeout is retried at
                                // once.
                                TimeSpan consumed = (DateTime.Now - dtStart);
                                int waittime = ImageHttpTimeout - (int)consumed.TotalMilliseconds;
                                if (waittime > 0)
                                {
                                    Thread.Sleep(waittime);
                                }
                            }
                        }
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
            while (m_bRunning);

            // A thread that ends while it holds the shared retry lock would leave it abandoned,
            // and every other camera's WaitAny would then throw.
            try { m_pRetryLock.ReleaseMutex(); } catch (ApplicationException) { }
        }

        /// <summary>
        /// H264
        /// フレーム取得要求用スレッド
        /// </summary>
        private void H264ThreadProc()
        {
            // bRet is shared by the request branches and the status loop, whose exit test reads
            // it.
            bool bRet = false;

            do
            {
                try
                {
                    // Every pass first waits for the H264 timer event, so requests and status
                    // checks run only as often as that event is set.
                    m_pH264TimerEvent.WaitOne();
                    // One request is served per pass, in the order start, stop, add handle, delete
                    // handle, disable, still. Each stores its result in m_bRetH264ThreadSetting
                    // and clears its flag before setting m_pH264ThreadSettingEndEvent.
                    if (m_bRequireH264LiveStart)
                    {
                        bRet = H264LiveStartInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveStart = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if (m_bRequireH264LiveStop)
                    {
                        bRet = H264LiveStopInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveStop = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if (m_bRequireH264LiveAddHandle)
                    {
                        bRet = H264LiveAddHandleInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveAddHandle = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if (m_bRequireH264LiveDelHandle)
                    {
                        bRet = H264LiveDelHandleInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveDelHandle = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if (m_bRequireH264LiveDisable)
                    {
                        bRet = H264LiveDisableInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveDisable = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if (m_bRequireH264LiveStill)
                    {
                        // Before switching to still, the current picture is kept as the pause
                        // image: when H264JpegSetImage returns false and a byte image already
                        // exists, the bitmap is recaptured from the buffer.
                        if (!H264JpegSetImage() && m_pH264PauseByteScfImage != null)
                        {
                            m_pH264PauseImage = CaptureBufferAsBitmap();
                        }

                        // On first use, the byte image comes from H264GetBMPImage, and a bitmap is
                        // captured only if none exists yet.
                        if (m_pH264PauseByteScfImage == null)
                        {
                            m_pH264PauseByteScfImage = H264GetBMPImage();
                            if (m_pH264PauseImage == null)
                            {
                                m_pH264PauseImage = CaptureBufferAsBitmap();
                            }
                        }

                        bRet = H264LiveStillInternal();
                        m_bRetH264ThreadSetting = bRet;
                        m_bRequireH264LiveStill = false;
                        m_pH264ThreadSettingEndEvent.Set();
                    }
                    else if ((int)m_CameraLiveMode != (int)CameraLiveMode.Jpeg)
                    {
                        // リクエスト処理がない場合
                        //カメラとの接続処理
                        if ((int)m_H264CommState != (int)H264CommState.None && m_H264CommState != H264CommState.Disable)
                        {
                            //リトライ間隔制御用のカメラへの接続待ち
                            for (int i = 0; i < GetImageErrorRetryCount; i++)
                            {
                                // Runs only outside JPEG mode and while the comm state is neither
                                // None nor Disable, for up to GetImageErrorRetryCount polls. Each
                                // poll reads the graph state and the communication error code.
                                H264Middle.GraphState H264Status = H264Middle.APIGetStatus(m_pLib);

                                //エラーの状態を確認する
                                m_H264CommErrCode = H264GetComErrorCode();

                                // Play, live, still and stop count as a running graph; every other
                                // state, including MLSTATE_NOTINIT, falls to the failure branch.
                                switch (H264Status)
                                {
                                    case H264Middle.GraphState.MLSTATE_PLAY:
                                    case H264Middle.GraphState.MLSTATE_LIVE:
                                    case H264Middle.GraphState.MLSTATE_STILL:
                                    case H264Middle.GraphState.MLSTATE_STOP:
                                        // The stream counts as healthy only with a success code
                                        // while no retry is in progress. This branch requires
                                        // m_bH264CommErrRetry to be false already, so within this
                                        // method it never clears a retry that has started.
                                        if (m_H264CommErrCode == H264Middle.COMSTATUS.COMSTATUS_SUCCESS && m_bH264CommErrRetry == false)
                                        {
                                            // Both error timestamps restart at each healthy read,
                                            // so error timing later counts from here.
                                            m_pComDateTime = DateTime.UtcNow;
                                            m_pRetryComDateTime = DateTime.UtcNow;
                                            m_bH264CommErr = false;
                                            m_bH264CommErrRetry = false;
                                            // GetH264Header publishes the live header, and its
                                            // result decides whether the loop below stops.
                                            bRet = GetH264Header();
                                            // A status of NONE is left as it is; any other status
                                            // becomes CONNECTION_OK.
                                            if ((int)H264connect_sts != (int)ConnectionStatus.NONE)
                                            {
                                                H264connect_sts = ConnectionStatus.CONNECTION_OK;
                                            }
                                        }
                                        else
                                        {
                                            // The graph is running but the error code is bad: keep
                                            // a pause image as in the still request, then classify
                                            // the error.
                                            if (!H264JpegSetImage() && m_pH264PauseByteScfImage != null)
                                            {
                                                m_pH264PauseImage = CaptureBufferAsBitmap();
                                            }

                                            if (m_pH264PauseByteScfImage == null)
                                            {
                                                m_pH264PauseByteScfImage = H264GetBMPImage();
                                                if (m_pH264PauseImage == null)
                                                {
                                                    m_pH264PauseImage = CaptureBufferAsBitmap();
                                                }
                                            }

                                            // An authentication error maps to PASSWORD_ERROR; any
                                            // other error maps to CONNECTION_ERROR.
                                            if (m_H264CommErrCode == H264Middle.COMSTATUS.COMSTATUS_E_AUTHENTICATION)
                                            {
                                                H264connect_sts = ConnectionStatus.PASSWORD_ERROR;
                                            }
                                            else
                                            {
                                                H264connect_sts = ConnectionStatus.CONNECTION_ERROR;
                                            }

                                            // m_pRetryComDateTime marks when retrying began. It is
                                            // set only on entry into retry, so repeated failures
                                            // do not move it forward.
                                            if (m_bH264CommErrRetry == false)
                                            {
                                                m_pRetryComDateTime = DateTime.UtcNow;
                                            }

                                            m_bH264CommErrRetry = true;
                                        }
                                        break;
                                    default:
                                        // Same mapping as in the running-graph failure case,
                                        // applied to every non-running state.
                                        if (m_H264CommErrCode == H264Middle.COMSTATUS.COMSTATUS_E_AUTHENTICATION)
                                        {
                                            H264connect_sts = ConnectionStatus.PASSWORD_ERROR;
                                        }
                                        else
                                        {
                                            H264connect_sts = ConnectionStatus.CONNECTION_ERROR;
                                        }

                                        if (m_bH264CommErrRetry == false)
                                        {
                                            m_pRetryComDateTime = DateTime.UtcNow;
                                        }

                                        m_bH264CommErrRetry = true;

                                        if (!H264JpegSetImage() && m_pH264PauseByteScfImage != null)
                                        {
                                            m_pH264PauseImage = CaptureBufferAsBitmap();
                                        }

                                        // No BMP is fetched while the graph is not initialised,
                                        // but the retry flag and status are still set.
                                        if (H264Status != H264Middle.GraphState.MLSTATE_NOTINIT && m_pH264PauseByteScfImage == null)
                                        {
                                            m_pH264PauseByteScfImage = H264GetBMPImage();
                                            if (m_pH264PauseImage == null)
                                            {
                                                m_pH264PauseImage = CaptureBufferAsBitmap();
                                            }
                                        }

                                        // false keeps the loop polling until its count runs out or
                                        // a request arrives.
                                        bRet = false;
                                        break;
                                }

                                // Leaves the loop after a clean header read, or at once when any
                                // H264 request flag is set so the next pass can serve it.
                                if ((bRet == true && m_bH264CommErrRetry == false) || (m_bRequireH264LiveStart || m_bRequireH264LiveStop || m_bRequireH264LiveStill || m_bRequireH264LiveAddHandle || m_bRequireH264LiveDelHandle || m_bRequireH264LiveDisable))
                                {
                                    break;
                                }
                            }
                        }


                        #region 通信エラー処理
                        // 通信エラーが発生している場合
                        if (m_bH264CommErrRetry == true)
                        {
                            // dtBase equals DateTime.MinValue, the default value of an unset
                            // DateTime; a timestamp still at that value is started now.
                            DateTime dtBase = new DateTime(1, 1, 1, 0, 0, 0, 0);

                            // リトライ発生時間の初期化
                            if (m_pComDateTime.CompareTo(dtBase) == 0)
                            {
                                m_pComDateTime = DateTime.UtcNow;
                            }

                            if (m_pRetryComDateTime.CompareTo(dtBase) == 0)
                            {
                                m_pRetryComDateTime = DateTime.UtcNow;
                            }

                            /////////////////////////////////////
                            //Unicastモードでエラーストリーム状態
                            //（Errが出たらエラーのデータを返す）
                            /////////////////////////////////////
                            // 時間差を保存
                            TimeSpan commgaptime = (DateTime.UtcNow - m_pRetryComDateTime);

                            // Measured from when retrying began. A negative gap, caused by the
                            // system clock moving back, is treated like a timeout.
                            if (commgaptime.TotalMilliseconds > m_H264ComTimeOut || commgaptime.TotalMilliseconds < 0)
                            { // ここに入った場合はTCP不許可なのでこのタイミングでエラーをビュー内部表示させる
                                // Applies to multicast, or to unicast over TCP.
                                if ((m_CameraLiveMode == CameraLiveMode.H264Multicast) || (int)ProtocolH264 == (int)ProtocolH264.Tcp)
                                {   // コネクションのリトライ５回後までに回復しなかったときの通信エラー
                                    // コネクト失敗当時のレスポンスコードが０なのにコネクト失敗から４秒リトライしても復活しない（パスワード変更したかネットワーク切断している）

                                    // TCPのDefaultは0（失敗したら2秒休み）→しかし初回起動時はリトライカウントしてから通信エラーを返しても意味がないのでその分計算して各タイミングでエラー出すようにしていた
                                    // 従来通りの起動では、
                                    // Timeout==2000、リトライカウント＝５の場合、コネクション失敗から通信エラーまで、
                                    // APIGetStatus（２秒）→通信でエラー（７秒）→ホントにエラー　という流れでトータル１１秒以降が経過した後と似たようなタイミングにする
                                    // このためにデフォルトのタイミングが２秒前とのズレで前後する
                                    if ((m_H264CommErrCode == H264Middle.COMSTATUS.COMSTATUS_SUCCESS && commgaptime.TotalMilliseconds > (m_H264ComTimeOut + 4000))
                                        || (m_H264CommErrCode != H264Middle.COMSTATUS.COMSTATUS_SUCCESS))
                                    {
                                        // Example with m_H264ComTimeOut at 2000: an error code
                                        // reports after more than 2000 ms, but a success code only
                                        // after more than 6000 ms. Resetting m_pRetryComDateTime
                                        // starts a new interval, so CommErr repeats at most once
                                        // per interval.
                                        m_pRetryComDateTime = DateTime.UtcNow;
                                        m_bH264CommErr = true;
                                        CameraImageInfo info = new CameraImageInfo((ImageType)((byte)ImageType.CommErr), 0, 0, 0, 0, DateTime.Now, 0);
                                        InvokeImageUpdated(info, DateTime.Now, null, null, m_CameraLiveMode);
                                        // Records that CommErr was already posted this pass, so
                                        // the general post below is replaced by a 200 ms sleep.
                                        m_bH264ErrUpdateThrough = true;
                                    }
                                }
                            }

                            /////////////////////////////////////
                            //HTTPモードでエラーストリーム状態
                            /////////////////////////////////////
                            if (m_CameraLiveMode == CameraLiveMode.H264Unicast && this.ProtocolH264 == ProtocolH264.Http)
                            {
                                // TCP時の以下の通信エラー時間(5秒)を上回るように
                                // 〃　の受けタイミングと少し時差を設ける
                                // 初回通信でもコネクションが成立したか確認しているので、
                                // Timeout==2000、リトライカウント＝５の場合、コネクション失敗から通信エラーまで、同様のタイミングとする
                                // APIGetStatus（９秒）→通信でエラー（３秒後に初めて通信エラー）→ホントにエラー（５秒）　という流れでトータル１２秒以降が経過した後

                                if (commgaptime.TotalMilliseconds > m_H264HTTPComTimeOut || commgaptime.TotalMilliseconds < 0)
                                { // ここに入った場合はHTTP不許可なのでこのタイミングでエラーをビュー内部表示させる
                                    // HTTP unicast uses m_H264HTTPComTimeOut and allows an extra
                                    // 8000 ms with a success code; with a 2000 ms timeout that
                                    // case waits past 10000 ms. This branch leaves
                                    // m_bH264ErrUpdateThrough false, so the general post below
                                    // also fires in the same pass.
                                    if (((int)m_H264CommErrCode == (int)H264Middle.COMSTATUS.COMSTATUS_SUCCESS && commgaptime.TotalMilliseconds > (m_H264HTTPComTimeOut + 8000))
                                        || (int)m_H264CommErrCode != (int)H264Middle.COMSTATUS.COMSTATUS_SUCCESS)
                                    {
                                        m_pRetryComDateTime = DateTime.UtcNow;
                                        m_bH264CommErr = true;
                                        CameraImageInfo info = new CameraImageInfo((ImageType)((byte)ImageType.CommErr), 0, 0, 0, 0, DateTime.Now, 0);
                                        InvokeImageUpdated(info, DateTime.Now, null, null, m_CameraLiveMode);
                                    }
                                }
                            }


                            // Every 10 seconds of retrying, or after the clock moves back,
                            // m_pComDateTime restarts. m_pH264CommRetryCount is zeroed at that
                            // point only if it has reached H264ErrorRetryCount.
                            TimeSpan hosei = (DateTime.UtcNow - m_pComDateTime);
                            if (hosei.TotalMilliseconds > 10000 || hosei.TotalMilliseconds < 0)
                            {
                                m_pComDateTime = DateTime.UtcNow;
                                if (m_pH264CommRetryCount >= H264ErrorRetryCount)
                                {
                                    // スリープ解除時などに、規定の分だけしてカウンタと時間をリセットする
                                    m_pH264CommRetryCount = 0;
                                }
                            }

                            // While the status is not NONE, each retry pass posts CommErr, unless
                            // the multicast or TCP branch already posted one; in that case the
                            // pass sleeps 200 ms instead.
                            if ((int)H264connect_sts != (int)ConnectionStatus.NONE)
                            {
                                if (m_bH264ErrUpdateThrough == false)
                                {
                                    CameraImageInfo info = new CameraImageInfo((ImageType)((byte)ImageType.CommErr), 0, 0, 0, 0, DateTime.Now, 0);
                                    InvokeImageUpdated(info, DateTime.Now, null, null, m_CameraLiveMode);
                                }
                                else
                                {
                                    Thread.Sleep(200);
                                }
                            }
                            // Cleared every pass, so the suppression lasts for a single pass only.
                            m_bH264ErrUpdateThrough = false;
                        }
                        else if ((int)m_H264CommState == (int)H264CommState.None)
                        {
                            // With no comm state, CommErr is posted on every timer wake.
                            CameraImageInfo info = new CameraImageInfo((ImageType)((byte)ImageType.CommErr), 0, 0, 0, 0, DateTime.Now, 0);
                            InvokeImageUpdated(info, DateTime.Now, null, null, m_CameraLiveMode);
                        }
                        #endregion
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
            while (m_bH264Running);

            return;
        }

        /// <summary>
        /// 接続成功／ライブ画像取得イベント
        /// </summary>
        /// <param name="info">カメラ情報</param>
        /// <param name="triggertime">トリガ時刻</param>
        /// <param name="byteImage">JPEG。JPEG取得リクエストではない場合はnull</param>
        /// <param name="byteAudio">G726。音声情報が付属しない場合はnull</param>
        private void InvokeImageUpdated(CameraImageInfo info, DateTime triggertime, byte[] byteImage, byte[] byteAudio)
        {
            // The four-argument form reports in Jpeg mode, so it always takes the recording and
            // audio readback path.
            InvokeImageUpdated(info, triggertime, byteImage, byteAudio, CameraLiveMode.Jpeg);
        }

        /// <summary>
        /// 接続成功／ライブ画像取得イベント
        /// </summary>
        /// <param name="info">カメラ情報</param>
        /// <param name="triggertime">トリガ時刻</param>
        /// <param name="byteImage">JPEG。JPEG取得リクエストではない場合はnull</param>
        /// <param name="byteAudio">G726。音声情報が付属しない場合はnull</param>
        private void InvokeImageUpdated(CameraImageInfo info, DateTime triggertime, byte[] byteImage, byte[] byteAudio, CameraLiveMode mode)
        {
            // The event arguments are disposed as soon as the handler returns.
            using (ImageUpdateEventArgs e = new ImageUpdateEventArgs(this, info, triggertime, byteImage, byteAudio, mode))
            {
                // With no subscriber, nothing is raised and no recording or audio state is read
                // back.
                if (null != m_ImageUpdateHandler)
                {
                    // Handler exceptions are logged and swallowed, except
                    // ThreadInterruptedException, which is rethrown so the worker loop's interrupt
                    // catch receives it.
                    try
                    {
                        m_ImageUpdateHandler(this, e);
                    }
                    catch (ThreadInterruptedException ex)
                    {
                        LogOut.WriteLine(ex.ToString());
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        LogOut.WriteLine(ex.ToString());
                    }

                    // Only Jpeg-mode events read back isNeededAudio and Recorded; H264 events
                    // leave m_bNeededAudio and m_bRecording unchanged.
                    if ((int)e.CameraLiveMode == (int)CameraLiveMode.Jpeg)
                    {
                        m_bNeededAudio = e.isNeededAudio;
                        // Acts only when the recording state changes, and stores the new state
                        // afterwards.
                        if (m_bRecording != e.Recorded)
                        {
                            //録画が開始されたときに、次回のTimerを開始させる
                            if (this.CameraModel == CameraModel.VCC_HD4000 || this.CameraModel == CameraModel.VCC_HD2500)
                            {
                                // For HD4000 and HD2500 models, when recording starts and
                                // m_nRate's value is above LiveRate_4s, the live timer switches to
                                // the 10-second period. When recording stops, the timer goes back
                                // to m_nRate's period; Change with a due time of 0 fires the timer
                                // at once in both cases.
                                if (e.Recorded == true)
                                {
                                    if ((int)m_nRate > (int)LiveRate.LiveRate_4s)
                                    {
                                        // Timer再度設定（連続記録中の自動リトライ倍率調整）
                                        m_pLiveTimer.Change(0, LiveRateValue.GetValue(LiveRate.LiveRate_10s));
                                    }
                                }
                                else
                                {
                                    // Timer再度設定（時間経過で戻す）
                                    m_pLiveTimer.Change(0, LiveRateValue.GetValue(m_nRate));
                                }
                            }

                            m_bRecording = e.Recorded;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// HTTPリクエスト発行
        /// </summary>
        /// <param name="requesturi">リクエストURI</param>
        /// <returns>レスポンス</returns>
        private HttpWebResponse RequestCommand(Uri requesturi)
        {
            // Frame requests default to ImageHttpTimeout for both connecting and reading.
            return RequestCommand(requesturi, ImageHttpTimeout);
        }

        /// <summary>
        /// HTTPリクエスト発行
        /// </summary>
        /// <param name="requesturi">リクエストURI</param>
        /// <param name="nTimeout">タイムアウト時間（ミリ秒単位）</param>
        /// <returns>レスポンス</returns>
        private HttpWebResponse RequestCommand(Uri requesturi, int nTimeout)
        {
            HttpWebRequest req;

            DateTime st = DateTime.Now;

            // An empty cookie container means there is no session yet, so the top page is fetched
            // first to obtain cookies, using the longer SettingHttpTimeout.
            if (m_pCookieContainer.Count == 0)
            {
                HttpWebRequest connectRequest;
                Uri requesttopuri;

                // Copies the base address under a lock on m_pBaseUri and replaces only its path
                // with UriTopPath.
                lock (m_pBaseUri)
                {
                    UriBuilder uribuilder = new UriBuilder(m_pBaseUri.Uri);
                    uribuilder.Path = UriTopPath; // TopPageへのAccess
                    requesttopuri = uribuilder.Uri;
                }

                connectRequest = (HttpWebRequest)HttpWebRequest.Create(requesttopuri);
                // Credentials are sent with the first request, and KeepAlive is off for this
                // opening fetch.
                connectRequest.PreAuthenticate = true;
                connectRequest.Credentials = m_pCredential;
                connectRequest.CookieContainer = m_pCookieContainer;
                // 接続時はタイムアウトを長めに
                connectRequest.Timeout = SettingHttpTimeout;
                // Reading may take twice the connect timeout; for example, a 5000 ms timeout
                // allows 10000 ms for reads.
                connectRequest.ReadWriteTimeout = connectRequest.Timeout * 2;
                connectRequest.KeepAlive = false;

                // With the proxy disabled, an empty proxy makes the request connect directly and
                // ignore any system proxy.
                if(m_bProxyEnabled)
                {
                    connectRequest.Proxy = m_webproxy;
                }
                else
                {
                    // プロキシなしを明示的に受け入れた
                    connectRequest.Proxy = System.Net.GlobalProxySelection.GetEmptyWebProxy();
                }

                try
                {
                    using (HttpWebResponse response = (HttpWebResponse)connectRequest.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    {
                        // 実際にコネクションにアクセスしに来るのがタイミング悪い場合は猶予期間あり
                        Thread.Sleep(50);

                        try
                        {
                            // The body is read and discarded, ImageStreamWindowSize bytes at a
                            // time, until Read returns 0; the thread yields between reads.
                            byte[] buffer = new byte[ImageStreamWindowSize];
                            int nread = stream.Read(buffer, 0, buffer.Length);
                            while (nread > 0)
                            {
                                nread = stream.Read(buffer, 0, buffer.Length);
                                Thread.Sleep(0);
                            }
                            stream.Close();
                            response.Close();
                            m_pCookieContainer = connectRequest.CookieContainer;
                        }
                        finally
                        {
                            if (null != stream)
                            {
                                stream.Dispose();
                            }
                        }
                    }
                }
                catch (WebException ex1)
                {
                    // A 401 response sets PASSWORD_ERROR, and any other WebException sets
                    // CONNECTION_ERROR. Both return null without making the real request; other
                    // exceptions also return null but leave connect_sts as it was.
                    if (null != ex1.Response &&
                        (int)((HttpWebResponse)(ex1.Response)).StatusCode == 401)
                    {
                        LogOut.WriteLine(requesturi + " :RequestCommand() Password Error : " + ex1.Message);
                        connect_sts = ConnectionStatus.PASSWORD_ERROR;
                        return null;
                    }
                    else
                    {
                        LogOut.WriteLine(requesturi + " :RequestCommand() Connection Error : " + ex1.Message);
                        connect_sts = ConnectionStatus.CONNECTION_ERROR;
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    LogOut.WriteLine(ex.ToString());
                    return null;
                }

                // indexページにアクセスに行く時は失敗する(=403)ので
                if (m_pCookieContainer.Count == 0)
                {
                    // 先頭を記録
                    st = DateTime.Now;
                    // The top page answered but set no cookie, so the failure is logged and null
                    // is returned with connect_sts unchanged.
                    LogOut.WriteLine(requesturi + " -> Index.html Container Count Err");
                    return null; // コネクションではなくてパスワード認証の問題をコールバックエラーとして返す
                }
            }

            // The real request uses the caller's timeout for both connecting and reading, and
            // reuses the session cookies.
            req = (HttpWebRequest)HttpWebRequest.Create(requesturi);
            req.PreAuthenticate = true;
            req.Credentials = m_pCredential;
            req.CookieContainer = m_pCookieContainer;
            req.Timeout = nTimeout;
            req.ReadWriteTimeout = nTimeout;
            if(m_bProxyEnabled)
            {
                req.Proxy = m_webproxy;
            }
            else
            {
                req.Proxy = System.Net.GlobalProxySelection.GetEmptyWebProxy();
            }

            // connect_sts becomes CONNECTION_OK before GetResponse, so an exception from
            // GetResponse reaches the caller with that status already set. The caller must close
            // the returned response.
            connect_sts = ConnectionStatus.CONNECTION_OK;
            return (HttpWebResponse)req.GetResponse();
        }

        /// <summary>
        /// HTTPリクエスト発行
        /// </summary>
        /// <param name="requesturi">リクエストURI</param>
        /// <returns>レスポンス</returns>
        private HttpWebResponse cgibinRequestCommand(Uri requesturi)
        {
            // Settings requests do not open a session from the top page; they use
            // m_pSettingCredential and m_pSettingCookieContainer, and exceptions from GetResponse
            // reach the caller.
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(requesturi);
            req.PreAuthenticate = true;
            req.Credentials = m_pSettingCredential;
            req.CookieContainer = m_pSettingCookieContainer;
            // 接続時はタイムアウトを長めに
            req.Timeout = SettingHttpTimeout;
            req.ReadWriteTimeout = req.Timeout * 2;
            req.KeepAlive = false;

            if(m_bProxyEnabled)
            {
                req.Proxy = m_webproxy;
            }
            else
            {
                req.Proxy = System.Net.GlobalProxySelection.GetEmptyWebProxy();
            }

            return (HttpWebResponse)req.GetResponse();
        }

        /// <summary>
        /// HTTPリクエスト発行
        /// </summary>
        /// <param name="requesturi">リクエストURI</param>
        /// <param name="param">POSTパラメータ</param>
        /// <returns>レスポンス</returns>
        private HttpWebResponse cgibinRequestCommandPost(Uri requesturi, string param, string boundary)
        {
            // Sends param as a multipart form body; boundary has to match the separators already
            // written inside param.
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(requesturi);
            req.Method = "POST";
            req.PreAuthenticate = true;
            req.Credentials = m_pSettingCredential;
            req.CookieContainer = m_pSettingCookieContainer;
            // 接続時はタイムアウトを長めに
            req.Timeout = SettingHttpTimeout;
            req.ReadWriteTimeout = req.Timeout * 2;
            req.Expect = null;
            req.ContentType = "multipart/form-data; boundary=" + boundary;

            if(m_bProxyEnabled)
            {
                req.Proxy = m_webproxy;
            }
            else
            {
                req.Proxy = System.Net.GlobalProxySelection.GetEmptyWebProxy();
            }

            // Disposing the StreamWriter closes the request stream before GetResponse, so the
            // whole body has been sent by then; StreamWriter writes UTF-8 by default.
            Stream stream = req.GetRequestStream();
            using (StreamWriter sw = new StreamWriter(stream))
            {
                sw.Write(param);
            }

            return (HttpWebResponse)req.GetResponse();
        }
    }
}
