/*
 * Holds the per-camera state accessors and the request entry points that hand work to the camera's
 * background threads. Most setters compare the new value first and write under lock(this) only on
 * a change; several then call ResetStatus, ResetAudioStatus or UpdateTimer so the new value takes
 * effect. The Load and Save methods and the H.264 start, stop, still and disable calls all use one
 * handshake: lock an end event, set a request flag, signal a request event, raise a timer event,
 * then block on the end event and read the worker's result flag. The repaint, window size, OSD and
 * mute calls instead go straight to the H264Middle library, and only while a library handle exists
 * and the stream is live.
 */
using System;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Drawing.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// カメラ１台あたりのクラス
	/// </summary>
	public partial class Camera : IDisposable
	{
        /// <summary>
        /// 通信状態
        /// </summary>
        public H264CommState H264CommState
        {
            get
            {
                return m_H264CommState;
            }
        }
        /// <summary>
        /// カメラ種別
        /// </summary>
		public Definition Definition
		{
			set
			{
				// An equal value returns before the lock is taken, so repeated assignments do
				// nothing. The write itself happens under lock(this), matching the other members
				// that lock on the camera instance.
				if(m_nDefinition == value){
					return ;
				}
				lock(this){
					m_nDefinition = value;
				}
			}
			get
			{
				return m_nDefinition;
			}
		}
        /// <summary>
        /// 画像方式
        /// </summary>
		public DisplayModeSw DispModeSw
		{
			set
			{
				if(m_nDispModeSw == value){
					return ;
				}
				lock(this) {
					m_nDispModeSw = value;
					// For an HD camera switched to H.264-only, the live mode is forced to H.264
					// unicast and alarms are turned off, inside the same lock as the mode write.
					if (Definition == Definition.HD && m_nDispModeSw == DisplayModeSw.H264Only) {
						m_CameraLiveMode = CameraLiveMode.H264Unicast;
						AlarmEnable = false;
					}
				}
				// This part runs outside lock(this). If H.264 is in the Live, Still or Disable
				// state and an HD camera is switched to JPEG-only, all views are stopped through
				// index -1. In any other state only the live-mode field is set to Jpeg, and no
				// stop request is sent.
				if (m_H264CommState == H264CommState.Live || m_H264CommState == H264CommState.Still || m_H264CommState == H264CommState.Disable) {
					if (Definition == Definition.HD && m_nDispModeSw == DisplayModeSw.JpegOnly) {
						// H264LiveStop blocks until the H.264 worker signals its end event, so
						// this setter can wait on that thread.
						H264LiveStop(-1);
					}
				} else {
					if (Definition == Definition.HD && m_nDispModeSw == DisplayModeSw.JpegOnly) {
						m_CameraLiveMode = CameraLiveMode.Jpeg;
					}
				}
				return ;
			}
			get
			{
				return m_nDispModeSw;
			}
			}
        /// <summary>
        /// 解像度タイプ
        /// </summary>
		public ResolutionType ResolutionType
		{
			set
			{
				if(m_nResolutionType == value){
					return ;
				}
				lock(this){
					m_nResolutionType = value;
				}
				return ;
			}
			get
			{
				return m_nResolutionType;
			}
            }
        /// <summary>
        /// フッターサイズ
        /// </summary>
        public int JpegFooterSize
        {
            set
            {
	            if (m_nJpegFooterSize == value) {
		            return;
	            }
	            lock (this) {
		            m_nJpegFooterSize = value;
	            }

            }
            get
            {
                return m_nJpegFooterSize;
            }
        }
        /// <summary>
        /// フレームごとのスイッチ
        /// </summary>
        public MainBodySw MainBodySw
		{
			set
			{
				if(m_nMainBodySw == value){
					return ;
				}
				lock(this){
					m_nMainBodySw = value;
				}
				return ;
			}
			get
			{
				return m_nMainBodySw;
			}
		}

        /// <summary>
        /// DirectX表示用INDEX ？
        /// </summary>
        public int[] H264ConnectIDOnView
        {
            get
            {
                // Returns the array field itself, so callers see per-slot changes directly. A slot
                // holding -1 has no H.264 view index assigned, which is what H264LiveStart and
                // H264OnRepaint test for.
                return m_anWndIdx;
            }
        }

        /// <summary>
        /// アラームエリア
        /// </summary>
		public AlarmArea AlarmArea
		{
			set
			{
				// Only a real change is stored and triggers UpdateTimer, so assigning the same
				// area again does not touch the timer.
				if(m_pAlarmSetting.AlarmArea != value){
					m_pAlarmSetting.AlarmArea = value;
					UpdateTimer();
				}
			}
			get
			{
				return m_pAlarmSetting.AlarmArea;
			}
		}
        /// <summary>
        /// 総合判定モード（アラーム、VA）
        /// </summary>
		public AlarmDurationNotPC AlarmDurationNotPC
		{
			set
			{
				// Writes straight into the shared alarm settings, with no change test, lock or
				// timer update. AlarmDurationPC, PreAlarm and ContentEx work the same way.
				m_pAlarmSetting.AlarmDurationNotPC = value;
			}
			get
			{
				return m_pAlarmSetting.AlarmDurationNotPC;
			}
		}
        /// <summary>
        /// 動画１秒あたりのキャプチャ数
        /// </summary>
		public int BufferRate
		{
			set
			{
				// The rate lives in two fields, one per video standard: NTSC mode uses the NTSC
				// field and every other mode uses the PAL field. The int is cast to the matching
				// enum with no range test, and UpdateTimer runs only when the stored value
				// differs.
				if (ImageMode == ImageMode.NTSC) {
					if ((int)m_pAlarmSetting.RateNotPC_NTSC != value) {
						m_pAlarmSetting.RateNotPC_NTSC = (RateNotPC_NTSC)value;
						UpdateTimer();
					}


				}
				else {
					if ((int)m_pAlarmSetting.RateNotPC_PAL != value) {
						m_pAlarmSetting.RateNotPC_PAL = (RateNotPC_PAL)value;
						UpdateTimer();
					}
				}
			}
			get
			{
				// Reads the field the setter would write for the current ImageMode, so changing
				// ImageMode alone changes what this returns.
				if (ImageMode == ImageMode.NTSC) {
					return (int)m_pAlarmSetting.RateNotPC_NTSC;
				}
				return (int)m_pAlarmSetting.RateNotPC_PAL;
			}
			}
        /// <summary>
        /// アラーム継続時間
        /// </summary>
		public AlarmDurationPC AlarmDurationPC
		{
			set
			{
				m_pAlarmSetting.AlarmDurationPC = value;
			}
			get
			{
				return m_pAlarmSetting.AlarmDurationPC;
			}
        }
        /// <summary>
        /// アラーム設定一塊
        /// </summary>
        public AlarmSetting AlarmSetting
        {
            set{
                // Replaces the whole settings object, and the per-field accessors above then act
                // on the new object. No UpdateTimer call is made here.
                m_pAlarmSetting = value;
            }
            get
            {
                return m_pAlarmSetting;
            }
        }
        /// <summary>
        /// 音声を録画中である
        /// </summary>
		public bool EnableAudio
		{
			set
			{
				// On a change the flag is written first, then ResetAudioStatus runs under
				// lock(this). Any exception it throws is logged and swallowed, so the new flag
				// stays set even if the reset failed.
				if(m_bEnableAudio != value){
					m_bEnableAudio = value;
					lock(this){
						try {
							ResetAudioStatus();
						} catch(Exception e){
							LogOut.WriteLine(e.ToString());
						}
					}
				}
			}
			get
			{
				return m_bEnableAudio;
			}
        }
        /// <summary>
        /// ライブ録画の音声受信状態
        /// </summary>
        public bool EnableAudioLiveRec
        {
            set
            {
	            // This is a plain store with no reset step, unlike EnableAudio.
	            m_bEnableAudioLiveRec = value;
			}
            get
            {
                return m_bEnableAudioLiveRec;
            }
        }
        /// <summary>
        /// H264ライブ音声状態
        /// </summary>
        public bool EnableAudioH264
        {
            set
            {
                // Writes the same field as EnableAudio but skips the change test and
                // ResetAudioStatus, so it only records the state. H264AudioMute reads this field
                // when it decides whether to mute.
                m_bEnableAudio = value;
            }
            get
            {
                return m_bEnableAudio;
            }
        }

        /// <summary>
        /// アラーム記録時音声記録有無 
        /// </summary>
        public bool EnableAudioAlarmRec
        {
            set
            {
                // Stored in the shared alarm settings object with no change test or follow-up
                // call.
                m_pAlarmSetting.EnableAudioAlarmRec = value;
                return;
            }
            get
            {
                return m_pAlarmSetting.EnableAudioAlarmRec;
            }
        }
        /// <summary>
        /// プリアラーム？
        /// </summary>
        public int PreAlarm
        {
            set
            {
                m_pAlarmSetting.PreAlarm = value;
            }
            get
            {
                return m_pAlarmSetting.PreAlarm;
            }
        }
        public int ContentEx
        {
            set
            {
                m_pAlarmSetting.ContentEx = value;
            }
            get
            {
                return m_pAlarmSetting.ContentEx;
            }
        }
        /// <summary>
        /// オーディオポート（音声ポート）
        /// </summary>
		public int AudioPort
		{
			set
			{
				// Stores the value only on a change, then calls ResetStatus; exceptions are
				// logged, not thrown. The audio input, mic sense, filter, output level and mute
				// settings below follow the same pattern.
				if(m_nAudioPort != value){
					m_nAudioPort = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}
			}
			get
			{
				return m_nAudioPort;
			}
        }
        /// <summary>
        /// 音声対応機種
        /// </summary>
		public bool AudioSupported
		{
			set
			{
				m_bSoundBoard = value;
			}
			get
			{
				return m_bSoundBoard;
			}
        }
        /// <summary>
        /// ズームポジション
        /// </summary>
        public int ZoomPosition
        {
            get
            {
                // The getter raises the stored value to at least 1 and writes it back, so a read
                // can change the field. Zero or negative values read as 1.
                if (m_nZoomPosition < 1)
                    m_nZoomPosition = 1;
                return m_nZoomPosition;
	        }
        }
        /// <summary>
        /// 通信状況コントロール
        /// </summary>
        public int DelayConnectionSpeed
        {
            set
            {
	            // Values outside 0..255 are dropped silently and the old level is kept. For
	            // example, 300 or -1 leaves the level unchanged.
	            if (value < 0 || 255 < value) {
		            return;
	            }

	            m_nConnectLevel = value;

            }
            get
            {
                return m_nConnectLevel;
            }       
        }
        public int RemoteAlarm_OnOff
        {
            set
            {
                // Only 0 and 1 are accepted; any other value is ignored.
                if (value < 0 || 1 < value)
                {
                    return;
                }

                m_nRemoteAlarm_OnOff = value;

            }
            get
            {
                return m_nRemoteAlarm_OnOff;
            }
        }

        public int BufferAlarm_Status
        {
            set { m_nBuffer_sts = value; }
            get { return m_nBuffer_sts; }
        }
        /// <summary>
        /// パン位置
        /// </summary>
        public int PanPosition
        {
            get {
                // Negative positions are clamped to 0 and written back, as in TiltPosition and
                // ZoomLensPosition. ZoomPosition's floor is 1 instead.
                if (m_nPanPosition < 0)
                    m_nPanPosition = 0;
                return m_nPanPosition; 
            }
        }
        /// <summary>
        /// チルト位置
        /// </summary>
        public int TiltPosition
        {
            get
            {
                if (m_nTiltPosition < 0)
                    m_nTiltPosition = 0;
                return m_nTiltPosition; 
            }
        }
        /// <summary>
        /// ズームポジション
        /// </summary>
        public int ZoomLensPosition
        {
            get
            {
                if (m_nZoomLensPosition < 0)
                    m_nZoomLensPosition = 0;
                return m_nZoomLensPosition; 
            }
        }
        /// <summary>
        /// カメラ接続状態
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                return connect_sts;
            }
            set
            {
                connect_sts = value;
            }
        }
        public int CameraAudioInput
        {
			set
			{
				if(m_nCameraAudioInput != value){
					m_nCameraAudioInput = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}
			}
			get
			{
				return m_nCameraAudioInput;
			}
        }
        public bool CameraAudioOutputSet
        {
			set
			{
				// Unlike the other audio settings, a change here is stored under lock(this) and
				// does not call ResetStatus.
				if(m_bCameraAudioOutputSet != value){
					lock(this){
						m_bCameraAudioOutputSet = value;
					}
				} 
			}
			get
			{
				return m_bCameraAudioOutputSet;
			}
        }
        public int AudioMicSense
        {
			set
			{
				if(m_nAudioMicSense != value){
					m_nAudioMicSense = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}
			}
			get
			{
				return m_nAudioMicSense;
			}
        }
        public int AudioFilter
        {
			set
			{
				if(m_nAudioFilter != value){
					m_nAudioFilter = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}

			}
			get
			{
				return m_nAudioFilter;
			}
        }
        public int CameraAudioOutputLevel
        {
			set
			{
				if(m_nAudioOutLevel != value){
					m_nAudioOutLevel = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}
			}
			get
			{
				return m_nAudioOutLevel;
			}
        }
        public int AudioMutePanTilt
        {
			set
			{
				if(m_nAudioMutePanTilt != value){
					m_nAudioMutePanTilt = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}

			}
			get
			{
				return m_nAudioMutePanTilt;
			}
        }
        public int AudioMuteZoom
        {
			set
			{
				if(m_nAudioMuteZoom != value){
					m_nAudioMuteZoom = value;
					try {
						ResetStatus();
					} catch(Exception e){
						LogOut.WriteLine(e.ToString());
					}
				}
			}
			get
			{
				return m_nAudioMuteZoom;
			}
        }
        /// <summary>
        /// カメラに時刻を送る
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool SetClock(DateTime dt)
        {
	        bool bRet = false;
	        // Returns false without sending any request when the camera is disabled.
	        if (!m_bEnabled) {
		        return bRet;
	        }
	        var url = new UriBuilder(m_pBaseUri.Uri);
	        url.Path = UriSetClockPath;
	        // The year is sent as years since 2000 (a Year of 2000+n is sent as n), and the other
	        // parts as plain numbers. The timezone parameter is a fixed value.
	        url.Query = string.Format ("cal_year={0}&cal_mon={1}&cal_day={2}&cal_hour={3}&cal_min={4}&cal_sec={5}&timezone=26", dt.Year - 2000, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
	        try {
		        using (var pResponse = cgibinRequestCommand(url.Uri)) {
			        {
				        using (var pStream = pResponse.GetResponseStream()) {
					        {
						        // After a short pause the body is read in window-sized chunks
						        // until Read returns 0, and the bytes are discarded. So true only
						        // means the request and the read finished without an exception.
						        Thread.Sleep(50);
						        byte[] lpBuffer = new byte[ImageStreamWindowSize];
						        int nReadSize = pStream.Read(lpBuffer, 0, lpBuffer.Length);
						        while (nReadSize > 0) {
							        nReadSize = pStream.Read(lpBuffer, 0, lpBuffer.Length);
							        Thread.Sleep(0);
						        }

						        pResponse.Close();
					        }
				        }
			        }
		        }
	        } catch (ThreadInterruptedException ie) {
		        // Interrupts are logged and rethrown so they reach the caller. Any other error is
		        // logged, the cookie container is replaced with a fresh one, and false is
		        // returned.
		        LogOut.WriteLine(ie.ToString());
		        throw ie;
	        } catch (Exception e) {
		        LogOut.WriteLine(e.ToString());
		        m_pCookieContainer = new CookieContainer();
		        return false;
	        }
	        bRet = true;

	        return bRet;
        }

        /// <summary>
        /// 動画１コマ毎に呼ぶ関数
        /// </summary>
        public void RaiseFrameTimerEvent()
        {
            // Calls the frame-timer handler directly with a null state. The request methods below
            // use this right after signalling their request event.
            OnFrameTimer(null);
        }
        /// <summary>
        /// Ｈ２６４の１コマ更新時に呼ぶ関数
        /// </summary>
        public void RaiseH264TimerEvent()
        {
            OnH264Timer(null);
        }

        /// <summary>
        /// カメラから解像度を含む全ての設定値を読み込む
        /// </summary>
        public void LoadSettingsFromCamera()
        {
            // Returns at once when no frame thread exists, so the caller never blocks in that
            // case.
            if (m_pFrameThread == null) return;

            AutoResetEvent pEvent;
            // Locking the end event lets only one request run this handshake at a time: set the
            // flag, signal the request event, run the frame timer, then wait on the end event. All
            // Load and Save methods share this lock and event, so their requests are serialized.
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireLoadSetting = true;
                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                // The AutoResetEvent resets itself when this wait is released, leaving it ready
                // for the next request.
                m_pSettingEndEvent.WaitOne();
            }
        }
        /// <summary>
        /// カメラから解像度以外の設定値を読み込む
        /// </summary>
        public void LoadCameraSettingsFromCamera()
        {
            if (m_pFrameThread == null) return;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                // Same handshake as LoadSettingsFromCamera; only the request flag differs. The
                // Jpeg and H.264 loads below differ in the same way.
                m_bRequireLoadCameraSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
            }
        }
        /// <summary>
        /// カメラからJpeg設定値を読み込む
        /// </summary>
        public void LoadJpegSettingsFromCamera()
        {
            if (m_pFrameThread == null) return;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireLoadJpegSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
            }
        }
        /// <summary>
        /// カメラからＨ２６４設定値を読み込む
        /// </summary>
        public void LoadH264SettingsFromCamera()
        {
            if (m_pFrameThread == null) return;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireLoadH264Setting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
            }
        }
        /// <summary>
        /// カメラからMacアドレスを読み込む
        /// </summary>
        public void LoadMacAddressFromCamera()
        {
            // With no host set, the method returns and the stored MAC address stays as it was.
            if (m_pBaseUri.Host == "")
                return;

            // A fresh cookie container for settings requests is created on each call, before the
            // request is built.
            m_pSettingCookieContainer = new CookieContainer();
            try {
                var url = new UriBuilder(m_pBaseUri.Uri);
                url.Path = UriCameraSetPath;

                try {
                    using (var pResponse = cgibinRequestCommand(url.Uri)) {
                        // Only a 200 response is parsed. The six input fields mac1..mac6 are
                        // joined with colons, so values AA, BB, CC, DD, EE, FF give
                        // AA:BB:CC:DD:EE:FF.
                        if(pResponse.StatusCode == HttpStatusCode.OK) {
                            using (var pStream = pResponse.GetResponseStream()) {
                                {
                                    var pParse = new ParseHTML(pStream);
                                    m_pPhysicalAddress = pParse.GetValue("input", "mac1") + ":"
                                                            + pParse.GetValue("input", "mac2") + ":"
                                                            + pParse.GetValue("input", "mac3") + ":"
                                                            + pParse.GetValue("input", "mac4") + ":"
                                                            + pParse.GetValue("input", "mac5") + ":"
                                                            + pParse.GetValue("input", "mac6");
                                }
                            }
                        }
                    }
                } catch (ThreadInterruptedException ie) {
                    // Interrupts propagate. Any other request or parse error is only logged, which
                    // leaves the previous address in place.
                    LogOut.WriteLine(ie.ToString());
                    throw ie;
                } catch (Exception e) {
                    LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")MACアドレス情報取得で例外発生:"+e.Message);
                }
            } catch (UriFormatException e)
            {
                // The outer handler catches a UriFormatException thrown while building the URL and
                // logs the full exception text.
                LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:"
                     + e);
            }
        }

        /// <summary>
        /// 解像度を含めて全ての設定値をカメラに書きこむ
        /// </summary>
        public bool SaveSettingsToCamera()
        {
            if (m_pFrameThread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireSaveSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
                // The result flag is read while the lock is still held, so it belongs to this
                // request and not to one queued after it. Every Save method here returns this same
                // field.
                return m_bRetSaveSetting;
            }
        }
        /// <summary>
        /// 解像度以外の設定値をカメラに書きこむ
        /// </summary>
        public bool SaveCameraSettingsToCamera()
        {
            if (m_pFrameThread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireSaveCameraSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
                return m_bRetSaveSetting;
            }
        }
        public bool SaveJpegSettingsToCamera()
        {
            if (m_pFrameThread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireSaveJpegSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
                return m_bRetSaveSetting;
            }
        }
        public bool SaveH264SettingsToCamera()
        {
            if (m_pFrameThread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent=m_pSettingEndEvent)
            {
                m_bRequireSaveH264Setting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
                return m_bRetSaveSetting;
            }
        }
        /// <summary>
        /// H264の表示を開始する
        /// </summary>
        /// <param name="hMsgWnd"></param>
        /// <param name="hDispWnd"></param>
        /// <param name="mode"></param>
        /// <param name="lWndIdx"></param>
        /// <returns></returns>
        public bool H264LiveStart(IntPtr hMsgWnd, IntPtr hDispWnd, CameraLiveMode mode, int lWndIdx)
        {
            // Returns false without a worker thread, and also for Jpeg mode, which this method
            // does not start.
            if (m_pH264Thread == null)
                return false;

            if (mode == CameraLiveMode.Jpeg)
            {
                return false;
            }

            AutoResetEvent pEvent;
            lock (pEvent = m_pH264ThreadSettingEndEvent)
            {
                m_hMsgWnd = hMsgWnd;
                m_SetWndIdx = lWndIdx;
                // Stores the message window, target slot and display window for the H.264 request.
                // lWndIdx is used as an array index with no range test.
                m_ahDispWnd[lWndIdx] = hDispWnd;
                //初期化要求
                m_pLiveStillMode = false;
                // Starting clears any still or disable mode left over from an earlier call.
                m_pLiveDisableMode = false;
                // There are three cases. With no views or no library handle, a full start is
                // requested and the count is set to 1. A slot that already has an index is
                // restarted with the new mode and the count is unchanged. Otherwise a handle is
                // added and the count grows, e.g. a second window on a fresh slot makes it 2.
                if (0 == m_nH264CommMaxView || IntPtr.Zero == m_pLib){
                    //未接続時は、完全接続処理
                    m_SetCameraLiveMode = mode;
                    m_bRequireH264LiveStart = true;
                    m_nH264CommMaxView = 1;
                }else if (m_anWndIdx[lWndIdx] != -1 )
                {
                    //すでに設定済みのINDEXなら
                    m_SetCameraLiveMode = mode;
                    m_bRequireH264LiveStart = true;
                }
                else
                {
                    m_bRequireH264LiveAddHandle = true;
                    m_nH264CommMaxView++;
                }
                // Same wait as the settings handshake, but on the H.264 worker's request and end
                // events; the result is read under the lock.
                m_pH264ThreadRequestEvent.Set();
                RaiseH264TimerEvent();
                m_pH264ThreadSettingEndEvent.WaitOne();
                return m_bRetH264ThreadSetting;
            }
        }
        /// <summary>
        /// H264の停止
        /// </summary>
        /// <param name="lWndIdx"></param>
        /// <returns></returns>
        public bool H264LiveStop(int lWndIdx)
        {
            // In Jpeg live mode the call reports success without sending a request.
            if (m_CameraLiveMode == CameraLiveMode.Jpeg)
                return true;

            if (m_pH264Thread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent = m_pH264ThreadSettingEndEvent)
            {
                m_SetWndIdx = lWndIdx;
                // Stopping with a count of 1 or less, or passing -1, requests a full stop: the
                // mode goes back to Jpeg and the count to 0. Otherwise only this slot's handle is
                // removed, so a count of 2 drops to 1 and the next stop does the full teardown.
                if (1 >= m_nH264CommMaxView || -1 == lWndIdx)
                {
                    m_SetCameraLiveMode = CameraLiveMode.Jpeg;
                    m_bRequireH264LiveStop = true;
                    m_nH264CommMaxView = 0;
                }
                else
                {
                    m_bRequireH264LiveDelHandle = true;
                    m_nH264CommMaxView--;
                }

                m_pH264ThreadRequestEvent.Set();
                RaiseH264TimerEvent();
                m_pH264ThreadSettingEndEvent.WaitOne();
                return m_bRetH264ThreadSetting;
            }
        }
        /// <summary>
        /// H.264画面表示
        /// </summary>
        /// <param name="true_false"></param>
        /// <returns></returns>
        bool H264LiveDisable(bool true_false)
        {
            // Needs both a worker and a library handle. The mode flag is written before the lock,
            // then a disable request goes through the same wait as H264LiveStart; H264LiveStill
            // does the same with its own flag.
            if (m_pH264Thread == null)
                return false;

            if (IntPtr.Zero == m_pLib)
                return false;

            m_pLiveDisableMode = true_false;
            AutoResetEvent pEvent;
            lock (pEvent = m_pH264ThreadSettingEndEvent)
            {
                m_bRequireH264LiveDisable = true;
                m_pH264ThreadRequestEvent.Set();
                RaiseH264TimerEvent();
                m_pH264ThreadSettingEndEvent.WaitOne();
                return m_bRetH264ThreadSetting;
            }
        }
        /// <summary>
        /// H264画面Still画像化
        /// </summary>
        /// <param name="true_false"></param>
        /// <returns></returns>
        public bool H264LiveStill(bool true_false)
        {
            if (m_pH264Thread == null)
                return false;

            if (IntPtr.Zero == m_pLib)
                return false;

            m_pLiveStillMode = true_false;
            AutoResetEvent pEvent;
            lock (pEvent = m_pH264ThreadSettingEndEvent)
            {
                m_bRequireH264LiveStill = true;
                m_pH264ThreadRequestEvent.Set();
                RaiseH264TimerEvent();
                m_pH264ThreadSettingEndEvent.WaitOne();
                return m_bRetH264ThreadSetting;
            }
        }
        /// <summary>
        /// 一時停止の時あたる
        /// </summary>
        /// <param name="m_pdc"></param>
        /// <param name="lWndIdx"></param>
        /// <returns></returns>
        public bool H264OnRepaint(IntPtr m_pdc, int lWndIdx)
        {
            if (m_CameraLiveMode == CameraLiveMode.Jpeg)
                return true;

            if (m_pH264Thread == null)
                return false;

            // A redraw happens only for a live, error-free stream on a slot with an assigned
            // index, called directly through the library on the caller's thread with the given
            // device context. Any non-zero result is logged and returned as false.
            if (m_pLib == IntPtr.Zero || m_pdc == IntPtr.Zero|| m_anWndIdx[lWndIdx] == -1)
            {
                return false;
            }
            if (m_H264CommState != H264CommState.Live || m_bH264CommErr)
            {
                return false;
            }
            int hResult = H264Middle.APINotify(m_pLib, m_pdc, 1, m_anWndIdx[lWndIdx]);
            if (hResult != 0)
            {
                LogOut.WriteLine("[CAM(" + m_nID + ") APINotify:" + hResult + "] " + "H264OnRepaint Error");
                return false;
            }
            return true;
        }
        /// <summary>
        /// H264の音声のミュート処理
        /// </summary>
        /// <returns></returns>
        bool H264AudioMute()
        {
            // Jpeg mode counts as success with nothing to do; a missing worker or library handle
            // counts as failure.
            if (m_CameraLiveMode == CameraLiveMode.Jpeg)
                return true;

            if (m_pH264Thread == null)
                return false;

            if (m_pLib == IntPtr.Zero)
            {
                return false;
            }
            // Audio plays only when it is enabled and window focus has not muted it; every other
            // combination mutes.
            if (m_bEnableAudio == true && m_pAudioFocusMute == false)
            {
                //音声表示　かつ　フォーカスあり状態なら
                m_pAudioMute = false;
            }
            else
            {
                m_pAudioMute = true;
            }

            // This relies on the enum's order: states before Archive return false after the mute
            // value is computed but before it is sent.
            if (m_H264CommState < H264CommState.Archive)
            {
                return false;
            }
            // The library is called only when the wanted mute state differs from the last one
            // sent. The remembered value is updated before the result is checked, so a failed call
            // is not repeated until the wanted value changes again.
            if (m_pAudioMute != m_poldAudioMute)
            {
                int hResult = H264Middle.APISetMute(m_pLib, m_pAudioMute);
                m_poldAudioMute = m_pAudioMute;
                if (hResult != 0)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APISetMute:" + hResult + "] " + "H264AudioMute Error");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// フォーカスミュート
        /// </summary>
        /// <param name="On_Off"></param>
        /// <returns></returns>
        public bool H264AudioFocusMute(bool On_Off)
        {
            // The focus flag stays set even if H264AudioMute fails, so the next mute evaluation
            // uses it.
            m_pAudioFocusMute = On_Off;
            bool ret = H264AudioMute();
            if (ret == true)
            {
                return true;
           }
           return false;
        }
     
        /// <summary>
        /// 一時停止時に使用している画像をビットマップ化して返す
        /// </summary>
        private System.Drawing.Bitmap CaptureBufferAsBitmap()
        {
            // Returns null when no pause image is held, or while one is being produced.
            if(m_pH264PauseByteScfImage==null || m_pH264PauseImageing)
                return null;

			try {
				lock(this) {
					// Width and height are read as 32-bit values at byte offsets 4 and 8 of the
					// buffer. Negative values fall back to 1024x768.
					int width=BitConverter.ToInt32(m_pH264PauseByteScfImage,4);
					int height=BitConverter.ToInt32(m_pH264PauseByteScfImage,8);
					if (width < 0 || height < 0) {
						width = 1024;
						height = 768;
					}

                    Bitmap pBitmap = new Bitmap(width, height);
					BitmapData pData=pBitmap.LockBits(new Rectangle(0,0,pBitmap.Width,pBitmap.Height),ImageLockMode.ReadWrite,PixelFormat.Format32bppRgb);
					// Pixel bytes start after the first BITMAPCOREHEADER bytes and fill a 32-bit
					// RGB bitmap. The copy length is the stored image size minus that header.
					Marshal.Copy(m_pH264PauseByteScfImage,BITMAPCOREHEADER,pData.Scan0,(int)m_pH264PauseImageSize-BITMAPCOREHEADER);
					pBitmap.UnlockBits(pData);
					// Flips the image vertically, so the last row copied from the buffer ends up
					// at the top.
					pBitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);	//画像方向のflip
					return pBitmap;
				}
			} catch(Exception) {
			}

			// Any exception while building the bitmap is swallowed and null is returned.
			return null;
	}

        /// <summary>
        /// Ｈ２６４の表示サイズを変更
        /// </summary>
        /// <param name="lLeft"></param>
        /// <param name="lTop"></param>
        /// <param name="lWidth"></param>
        /// <param name="lHeight"></param>
        /// <param name="lWndIdx"></param>
        /// <returns></returns>
        public bool H264WindowSizeSet(int lLeft, int lTop, int lWidth, int lHeight, int lWndIdx)
        {
            int hResult = 0;

            if (m_pH264Thread == null)
                return false;

            Rectangle pRect = new Rectangle(lLeft, lTop, lWidth, lHeight);
            // The rectangle is compared with the last one stored for this slot, and an unchanged
            // size returns false. A changed size is stored before the connection checks, so it is
            // recorded even when nothing is sent.
            if (m_apWndSize[lWndIdx].Equals(pRect))
            {
                return false;
            }
            m_apWndSize[lWndIdx] = pRect;

            if (m_hMsgWnd == IntPtr.Zero || m_pLib == IntPtr.Zero || m_anWndIdx[lWndIdx]==-1)
            {
                return false;
            }
            if (m_H264CommState != H264CommState.Live)
            {
                return false;
            }
            // The new position reaches APISetWindow only for a live stream with a message window,
            // a library handle and an assigned slot index.
            hResult = H264Middle.APISetWindow(m_pLib, m_ahDispWnd[lWndIdx],
                m_apWndSize[lWndIdx].X,m_apWndSize[lWndIdx].Y,m_apWndSize[lWndIdx].Width,m_apWndSize[lWndIdx].Height,
                m_anWndIdx[lWndIdx]);
            if (hResult != 0)
            {
                LogOut.WriteLine("[CAM(" + m_nID + ") APISetWindow:" + hResult + "] " + "H264WindowSizeSet Error");
                return false;
            }
            return true;
        }
        public bool H264OSDSet(int lTitleX, int lTitleY, int lYMDOrder, int lFontSize, int lTimeType, bool TimeDisp, bool TitleDisp, bool ErrDisp, bool AutoFormat)
        {
            int hResult = 0;

            if (m_pH264Thread == null)
                return false;

            H264Middle.OSD_SETTING NewOsdSetting;
            NewOsdSetting.lTitleX = lTitleX;
            NewOsdSetting.lTitleY = lTitleY;
            NewOsdSetting.lYMDOrder = lYMDOrder;
            NewOsdSetting.lFontSize = lFontSize;
            NewOsdSetting.lTimeType = lTimeType;
            NewOsdSetting.bTimeDisp = TimeDisp;
            NewOsdSetting.bTitleDisp = TitleDisp;
            NewOsdSetting.bErrDisp = ErrDisp;
            NewOsdSetting.bAutoFormat = AutoFormat;

            // OSD_SETTING is a struct, so Equals compares it field by field. Identical settings
            // return false, and new ones are stored before the live checks.
            if (m_pOsdSetting.Equals(NewOsdSetting))
            {
                return false;
            }
            m_pOsdSetting = NewOsdSetting;

            if (m_hMsgWnd == IntPtr.Zero || m_pLib == IntPtr.Zero)
            {
                return false;
            }
            if (m_H264CommState != H264CommState.Live)
            {
                return false;
            }
            try
            {
                // The stored settings are passed by ref. A non-zero result or an exception is
                // logged and returns false.
                hResult = H264Middle.APISetOSDSetting(m_pLib, ref m_pOsdSetting);
                if (hResult != 0)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APISetOSDSetting:" + hResult + "] " + "H264OSDSet Error");
                    return false;
                }
            } 
            catch (Exception ex)
            {
                LogOut.WriteLine("H264OSDSet Error:" + ex.ToString());
                return false;
            }

            return true;
        }
        public bool H264OSDMsgSet(string TitleStr, string ErrMsgStr)
        {
            int hResult = 0;

            if (m_pH264Thread == null)
                return false;

            // Only the title decides whether anything changed, so a call with the same title
            // returns false even if the error text differs.
            if (m_pTitleStr.Equals(TitleStr))
            {
                return false;
            }
            m_pTitleStr = TitleStr;
            // An empty error message keeps the previously stored one, so the pair sent below can
            // mix an old error text with a new title.
            if (ErrMsgStr.CompareTo("") != 0)
            {
                m_pErrMsgStr = ErrMsgStr;
            }

            if (m_hMsgWnd == IntPtr.Zero || m_pLib == IntPtr.Zero)
            {
                return false;
            }
            if (m_H264CommState != H264CommState.Live)
            {
                return false;
            }
            try
            {
                hResult = H264Middle.APISetOSDMsg(m_pLib, m_pTitleStr,  m_pErrMsgStr);
                if (hResult != 0)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APISetOSDMsg:" + hResult + "] " + "H264OSDMsgSet Error");
                    return false;
                }
            }
            catch (Exception ) 
            {
                // Exceptions from the library call return false without being logged.
                return false;
            }

            return true;

        }
        public bool SaveAlarmInvaliditySettingsToCamera()
        {
            if (m_pFrameThread == null)
                return false;

            AutoResetEvent pEvent;
            lock (pEvent = m_pSettingEndEvent)
            {
                // Same settings handshake as the Save methods, but with its own request flag; the
                // result comes from the shared save-result field.
                m_bAlarmInvaliditySaveSetting = true;

                m_pSettingRequestEvent.Set();
                RaiseFrameTimerEvent();
                m_pSettingEndEvent.WaitOne();
                return m_bRetSaveSetting;
            }
        }
	}
}
