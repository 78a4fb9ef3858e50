/*
 * Drives one camera's H.264 live view through a native library instance held in m_pLib, with the
 * field m_H264CommState recording how far that instance has got. H264LiveStartInternal moves it
 * toward Live: it (re)creates the instance, attaches the display window, builds a network setting
 * from the camera's properties, applies it and starts the stream. The stop, still, disable,
 * add-handle and delete-handle methods move it between Live, Still, Disable and the per-protocol
 * stop states. Each of the six *Internal methods first resets m_pH264ThreadRequestEvent, and
 * display windows live in parallel arrays indexed by m_SetWndIdx, where m_anWndIdx holds the
 * library's window index or -1 for a free slot. Failures are booked in m_bH264CommErrRetry,
 * m_pRetryComDateTime and m_pH264CommRetryCount, and a hang-up code in the start, stop and
 * add-handle paths drops the state to NotInitialize so the next start rebuilds the instance.
 */
#region using

using System;
using System.Drawing;
using System.Threading;
using System.Runtime.Serialization.Formatters.Soap;
#endregion

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Cameraクラス。カメラをコントロールする際の中心的なクラスです。
	/// </summary>
    public partial class Camera : IDisposable
    {
        #region public メソッド
        #region H264 public method
        // 現在状態からライブスタート状態に遷移する
        private bool H264LiveStartInternal()
        {
            // Returns true when it gets to the end without an early exit, which includes the case
            // where the state was already Live and the setting unchanged. It returns false on any
            // failed step, and most of those failures also do the retry bookkeeping. Before
            // anything is touched, m_SetWndIdx must select a slot with a real display window.
            int nRet = 0;
            // Syn - Device通信エラー回避			
            this.m_pH264ThreadRequestEvent.Reset();

            // WindowHandle確認
            if (m_hMsgWnd == IntPtr.Zero || m_ahDispWnd[m_SetWndIdx] == IntPtr.Zero)
            {
                // With no message window, or no display window in the selected slot, nothing is
                // changed and no retry bookkeeping is done.
                return false;
            }
            try
            {
                // Assigned inside the loop on every path that reaches its break, so it is
                // definitely set once the loop ends.
                H264Middle.DCSF_NET_SETTING pSetting;
                // 初期化
                while (true)
                {
                    // The loop normally runs once. It repeats only when the 720p bit of a new
                    // setting differs from the applied one, which sets NotInitialize and so takes
                    // this branch on the next pass. Re-initialisation also happens after a
                    // successful startup that was followed by a failure (retry flag set).
                    if (m_H264CommState == H264CommState.NotInitialize || ((m_H264CommState == H264CommState.StartUp) && (m_bH264CommErrRetry)))
                    {
                        // H264Bunber の解体             
                        if (m_pLib != IntPtr.Zero)
                        {
                            // The old native instance is released before a new startup, and m_pLib
                            // is zeroed so the disposed handle is not used again.
                            H264Middle.APIDispose(m_pLib);
                            m_pLib = IntPtr.Zero;
                        }
                        // A fresh instance has no windows attached, so slots 0–127 are all marked
                        // free with -1.
                        for (int i = 0; i < 128; i++)
                        {
                            m_anWndIdx[i] = -1;
                        }
                        // H264Bunber の初期化
                        try {
                        // Startup receives the message window and the selected display window with
                        // its stored rectangle, and writes the new instance into m_pLib. An
                        // exception here is logged together with the handles involved and then
                        // treated like a failed return code.
                        nRet = H264Middle.APIDxShowStartup(m_hMsgWnd, m_ahDispWnd[m_SetWndIdx], m_apWndSize[m_SetWndIdx].X, m_apWndSize[m_SetWndIdx].Y, m_apWndSize[m_SetWndIdx].Width, m_apWndSize[m_SetWndIdx].Height, false, ref m_pLib);
                        }catch(Exception exp) {
                            LogOut.WriteLine("CAM" + m_nID + " " + exp);
                            LogOut.WriteLine("CAM" + m_nID + " APIDxShowStartup Start ErrCatch: m_hMsgWnd:" + m_hMsgWnd + " m_SetWndIdx:" + m_SetWndIdx + " m_ahDispWnd[m_SetWndIdx]:" + m_ahDispWnd[m_SetWndIdx] + " m_pLib:" + m_pLib);
                            nRet = -1;
                        }
                        // Startup already attached the selected window, so its slot is set to
                        // index 0. That keeps the AddHandle block below, which runs only for -1,
                        // from attaching it a second time.
                        if (nRet == (int)H264Middle.COMSTATUS.COMSTATUS_OK)
                        {
                            m_H264CommState = H264CommState.StartUp;
                            m_pH264CommRetryCount = 0;
                            m_anWndIdx[m_SetWndIdx] = 0;
                        }
                        else
                        {
                            // Startup may leave a handle in m_pLib even when it reports failure,
                            // so that handle is released here as well.
                            if (m_pLib != IntPtr.Zero)
                            {
                                H264Middle.APIDispose(m_pLib);
                                m_pLib = IntPtr.Zero;
                            }
                            LogOut.WriteLine("[CAM(" + m_nID + ") APIDxShowStartup:" + nRet + "] H264LiveStartInternal Error");

                            // This is the retry pattern used throughout. The timestamp is set only
                            // on the first failure of a run, while the flag is still false, so
                            // m_pRetryComDateTime marks when the failures began and the counter
                            // grows with each attempt. For example, three failures in a row leave
                            // the time of the first failure and a count of 3.
                            if (!m_bH264CommErrRetry)
                                m_pRetryComDateTime = DateTime.UtcNow;
                            m_pH264CommRetryCount++;
                            m_bH264CommErrRetry = true;

                            return false;
                        }
                    }

                    // AddHandleクリア
                    if (m_anWndIdx[m_SetWndIdx] == -1 )
                    {
                        // GraphState TypeState Get
                        H264Middle.GraphState state = H264Middle.APIGetStatus(m_pLib);
                        // 状態が初期化・停止以下意外の場合,停止ステータスになるまで待つ。
                        int nRs = 0;
                        // The slot has no library window yet, for example after a delete or for a
                        // slot other than the one given to startup. The graph is stopped first
                        // unless it already reports MLSTATE_STOP.
                        if (state != H264Middle.GraphState.MLSTATE_STOP)
                        {
                            // A stop error is only logged, except for the hang-up code. That code
                            // sets NotInitialize, so the next call rebuilds the instance.
                            nRs = H264Middle.APIStop(m_pLib);
                            if (nRs != (int)H264Middle.SFNetErr.SF_NORMAL)
                            {
                                LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:"+nRs+"] H264LiveStartInternal Error(m_anWndIdx)");
                            }
                            // 通信タイムアウト
                            if (nRs == m_ML_HangUpError)
                            {
                                if (!m_bH264CommErrRetry)
                                    m_pRetryComDateTime = DateTime.UtcNow;
                                m_H264CommState = H264CommState.NotInitialize;
                                m_bH264CommErrRetry = true;
                                m_pH264CommRetryCount++;
                                return false;
                            }
                        }

                        // The state records which kind of stop was reached, chosen by the running
                        // live mode and the protocol. For HTTP unicast, the first arrival at
                        // StopHTTP also fails when nRs is not SF_NORMAL. When the graph was
                        // already stopped, nRs keeps its initial 0.
                        switch (m_CameraLiveMode)
                        {
                            case CameraLiveMode.H264Unicast:
                                {
                                    if (ProtocolH264 == ProtocolH264.Udp)
                                    {
                                        m_H264CommState = H264CommState.StopUdpUnicast;
                                    }
                                    else
                                    {
                                        if (m_H264CommState != H264CommState.StopHTTP)
                                        {
                                            m_H264CommState = H264CommState.StopHTTP;
                                            if (nRs != (int)H264Middle.SFNetErr.SF_NORMAL)
                                            {
                                                if (!m_bH264CommErrRetry)
                                                    m_pRetryComDateTime = DateTime.UtcNow;

                                                m_pH264CommRetryCount++;
                                                m_bH264CommErrRetry = true;
                                                return false;
                                            }
                                        }
                                    }
                                    break;
                                }
                            case CameraLiveMode.H264Multicast:
                                {
                                    m_H264CommState = H264CommState.StopUdpMulticast;
                                    break;
                                }
                        }
                        // APIAddHandle attaches the window with its stored rectangle and returns
                        // the library's index for it. That index is kept in the slot for later
                        // APISetWindow and APIDelHandle calls.
                        int nIndex = 0;
                        nRs = H264Middle.APIAddHandle(m_pLib, m_ahDispWnd[m_SetWndIdx], m_apWndSize[m_SetWndIdx].X, m_apWndSize[m_SetWndIdx].Y, m_apWndSize[m_SetWndIdx].Width, m_apWndSize[m_SetWndIdx].Height, out nIndex);
                        if (nRs == 0)
                        {
                            m_anWndIdx[m_SetWndIdx] = nIndex;
                        }
                        else
                        {
                            LogOut.WriteLine("[CAM(" + m_nID + ") APIAddHandle:" + nRs + "] H264LiveStartInternal Error");

                            if (!m_bH264CommErrRetry)
                                m_pRetryComDateTime = DateTime.UtcNow;

                            m_bH264CommErrRetry = true;
                            m_pH264CommRetryCount++;
                            return false;
                        }
                    }

                    // From here on the requested mode is the active one, so the transport type and
                    // every stop state chosen later follow the new mode.
                    m_CameraLiveMode = m_SetCameraLiveMode;
                    // pSetting is rebuilt from the current properties on every call. It is
                    // compared with m_pSetting, the last setting the library accepted, to decide
                    // whether anything has to be applied again.
                    pSetting = new H264Middle.DCSF_NET_SETTING(true);
                    // IP address to check byte array
                    string destinationHost = this.Host;
                    // Dns.GetHostByName throws when the name cannot be resolved. That exception
                    // lands in the outer catch, which returns false without retry bookkeeping.
                    System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostByName(destinationHost);
                    Byte[] addresses;
                    foreach (System.Net.IPAddress ip in hostEntry.AddressList)
                    {
                        addresses = ip.GetAddressBytes();
                        pSetting.ulUniIP = BitConverter.ToUInt32(addresses, 0);
                    }
                    // RTP mode sends the RTSP port and hands the stream URI to the library in a
                    // separate call. The other modes send the unicast, multicast and TCP ports
                    // instead. Both paths set the timeout to 10000 and copy the credentials, the
                    // SSL flag and audio support.
                    if (RtpSetH264 == RtpProtocolType.H264_RtpProtocol)
                    {
                        pSetting.ulUnicastPort = (uint)this.RtspSetPort;  // RTSP 
                        pSetting.wchUserName = UserName;
                        pSetting.wchPassword = Password;
                        pSetting.lphSession = IntPtr.Zero;
                        pSetting.ulTimeOut = 10000;  // RTSP
                        pSetting.bSSL = this.UseSSL;
                        pSetting.bAudioModel = this.AudioSupported; // 音声出力OKモデルかどうか

                        string rtspUri = this.RtspSetUri;
                        H264Middle.APISetUriProperty(m_pLib, rtspUri);
                    }
                    else
                    {
                        // The multicast group address follows the same last-entry-wins rule as the
                        // host address.
                        System.Net.IPHostEntry hostMEntry = System.Net.Dns.GetHostByName(MultiAddressH264);
                        foreach (System.Net.IPAddress ip in hostMEntry.AddressList)
                        {
                            addresses = ip.GetAddressBytes();
                            pSetting.ulMCIP = BitConverter.ToUInt32(addresses, 0);
                        }
                        pSetting.ulUnicastPort = (uint)this.UniPortH264;
                        pSetting.ulMulticastPort = (uint)this.MultiPortH264;
                        pSetting.ulTCPPort = (uint)Port;
                        pSetting.wchUserName = UserName;
                        pSetting.wchPassword = Password;
                        pSetting.lphSession = IntPtr.Zero;
                        pSetting.ulTimeOut = 10000;
                        pSetting.bSSL = this.UseSSL;
                        pSetting.bAudioModel = this.AudioSupported; // 音声出力OKモデルかどうか
                    }
                    // The transport is chosen by the mode just copied from m_SetCameraLiveMode. In
                    // unicast, RTP takes precedence over ProtocolH264, and multicast ignores
                    // ProtocolH264 entirely.
                    switch (m_CameraLiveMode)
                    {
                        case CameraLiveMode.H264Unicast:
                            {
                                if (RtpSetH264 == RtpProtocolType.H264_RtpProtocol)
                                {
                                    pSetting.ulComType = 6u;
                                }
                                else if (ProtocolH264 == ProtocolH264.Udp)
                                {
                                    pSetting.ulComType = 0u;
                                }
                                else
                                {
                                    pSetting.ulComType = 2u;
                                }
                                break;
                            }
                        case CameraLiveMode.H264Multicast:
                            {
                                if (RtpSetH264 == RtpProtocolType.H264_RtpProtocol)
                                {
                                    pSetting.ulComType = 5u;
                                }
                                else
                                {
                                    pSetting.ulComType = 1u;
                                }
                                break;
                            }
                    }

                    // Bit 16 is added for the HD definition. For example, HD HTTP unicast gives 2
                    // | 16 = 18, and HD RTP multicast gives 5 | 16 = 21.
                    if (m_nDefinition == Definition.HD)
                    {
                        pSetting.ulComType |= 16u; // 720p
                    }

                    // 設定 ulcommType Check
                    if (m_H264CommState >= H264CommState.SetUp)
                    {
                        // Once a setting has been applied, a switch between HD and non-HD (bit 16)
                        // is not applied in place. The state drops to NotInitialize and the loop
                        // repeats, so the instance is disposed and started again. For example,
                        // applied 2 and new 18 give 0 versus 16, which forces the restart.
                        if ((m_pSetting.ulComType & 16u) != (pSetting.ulComType & 16u))
                        {
                            m_H264CommState = H264CommState.NotInitialize;
                            continue;
                        }

                    }
                    // Any other difference, or none at all, leaves the loop here and is handled
                    // below.
                    break;
                }

                // A newly started instance gets its first setting through APINetSetup. An existing
                // instance only has its network property replaced, and only when the setting
                // changed.
                if (m_H264CommState == H264CommState.StartUp)
                {
                    nRet = H264Middle.APINetSetup(m_pLib, ref pSetting);

                    if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                    {
                        m_bH264CommErrRetry = false;
                        // The accepted setting is kept for the comparisons on later calls. A wait
                        // of H264TimerInterval follows each successful apply, before the stream is
                        // started.
                        m_pSetting = pSetting;
                        m_H264CommState = H264CommState.SetUp;
                        m_pH264CommRetryCount = 0;

                        Thread.Sleep(H264TimerInterval);
                    }
                    else
                    {
                        LogOut.WriteLine("[CAM(" + m_nID + ") APINetSetup:" + nRet + "] H264LiveStartInternal Error");

                        if (!m_bH264CommErrRetry)
                            m_pRetryComDateTime = DateTime.UtcNow;

                        m_bH264CommErrRetry = true;
                        m_pH264CommRetryCount++;
                        return false;
                    }
                }
                else
                {
                    // An unchanged setting skips straight to the start step, so repeated start
                    // calls with the same properties send nothing to the library here.
                    if (!pSetting.Equals(m_pSetting))
                    {
                        // A graph that is running, showing a still image or disabled is stopped
                        // first. The state then moves to the matching stop state, so the start
                        // block below will run.
                        if ((m_H264CommState == H264CommState.Live) ||
                             ((m_H264CommState == H264CommState.Still) || (m_H264CommState == H264CommState.Disable)))
                        {
                            // GraphState TypeState Get
                            H264Middle.GraphState state = H264Middle.APIGetStatus(m_pLib);
                            // 状態が初期化・停止以下意外の場合,停止ステータスになるまで待つ。
                            if (state != H264Middle.GraphState.MLSTATE_STOP)
                            {
                                int nDelHandleRet = H264Middle.APIStop(m_pLib);
                                if (nDelHandleRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                                {
                                    LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:"+nDelHandleRet+"] H264LiveStartInternal Error(pSetting)");
                                }
                                // 通信タイムアウト
                                if (nDelHandleRet == m_ML_HangUpError)
                                {
                                    if (!m_bH264CommErrRetry)
                                        m_pRetryComDateTime = DateTime.UtcNow;
                                    m_H264CommState = H264CommState.NotInitialize;
                                    m_bH264CommErrRetry = true;
                                    m_pH264CommRetryCount++;
                                    return false;
                                }
                            }

                            switch (m_CameraLiveMode)
                            {
                                case CameraLiveMode.H264Unicast:
                                    {
                                        if (ProtocolH264 == ProtocolH264.Udp)
                                        {
                                            m_H264CommState = H264CommState.StopUdpUnicast;
                                        }
                                        else
                                        {
                                            m_H264CommState = H264CommState.StopHTTP;
                                        }
                                        break;
                                    }
                                case CameraLiveMode.H264Multicast:
                                    {
                                        m_H264CommState = H264CommState.StopUdpMulticast;
                                        break;
                                    }
                            }
                        }

                        // On failure the old m_pSetting is kept, so the next call sees the same
                        // difference and tries the apply again.
                        nRet = H264Middle.APISetNetProperty(m_pLib, ref pSetting);

                        if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                        {

                            m_pSetting = pSetting;
                            m_H264CommState = H264CommState.SetUp;
                            m_pH264CommRetryCount = 0;

                            Thread.Sleep(H264TimerInterval);
                        }
                        else
                        {
                            LogOut.WriteLine("[CAM(" + m_nID + ") APISetNetProperty:" + nRet + "] H264LiveStartInternal Error");

                            if (!m_bH264CommErrRetry)
                                m_pRetryComDateTime = DateTime.UtcNow;

                            m_pH264CommRetryCount++;
                            m_bH264CommErrRetry = true;
                            return false;
                        }
                    }
                }


                // After a failure run that reached setup or beyond, the graph is stopped and put
                // into a stop state. The start block below then restarts the stream instead of
                // treating the old state as usable.
                if (m_bH264CommErrRetry && (m_H264CommState >= H264CommState.SetUp))
                {
                    // GraphState TypeState Get
                    H264Middle.GraphState state = H264Middle.APIGetStatus(m_pLib);
                    // 状態が初期化・停止以下意外の場合,停止ステータスになるまで待つ。
                    if (state != H264Middle.GraphState.MLSTATE_STOP)
                    {
                        int nDelHandleRet = H264Middle.APIStop(m_pLib);
                        if (nDelHandleRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                        {
                            LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:"+nDelHandleRet+"] H264LiveStartInternal Error(m_bH264CommErrRetry)");
                        }
                        // 通信タイムアウト
                        if (nDelHandleRet == m_ML_HangUpError)
                        {
                            m_H264CommState = H264CommState.NotInitialize;
                            if (!m_bH264CommErrRetry)
                                m_pRetryComDateTime = DateTime.UtcNow;
                            m_bH264CommErrRetry = true;
                            m_pH264CommRetryCount++;
                            return false;
                        }
                        // For HTTP unicast any stop error counts as a failed attempt, while the
                        // UDP modes continue after the log line.
                        if ((m_CameraLiveMode == CameraLiveMode.H264Unicast &&
                            ProtocolH264 == ProtocolH264.Http)
                            && nDelHandleRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                        {
                            if (!m_bH264CommErrRetry)
                                m_pRetryComDateTime = DateTime.UtcNow;
                            m_pH264CommRetryCount++;
                            m_bH264CommErrRetry = true;
                            return false;
                        }
                    }
                    switch (m_CameraLiveMode)
                    {
                        case CameraLiveMode.H264Unicast:
                            {
                                if (ProtocolH264 == ProtocolH264.Udp)
                                {
                                    m_H264CommState = H264CommState.StopUdpUnicast;
                                }
                                else
                                {
                                    m_H264CommState = H264CommState.StopHTTP;
                                }
                                break;
                            }
                        case CameraLiveMode.H264Multicast:
                            {
                                m_H264CommState = H264CommState.StopUdpMulticast;
                                break;
                            }
                    }
                }

                // The start proceeds only while connect_sts equals NotConnected. Any other value
                // is booked as a failed attempt and the method returns false.
                if (connect_sts!=ConnectionStatus.NotConnected)
                {
                    if (!m_bH264CommErrRetry)
                        m_pRetryComDateTime = DateTime.UtcNow;

                    m_pH264CommRetryCount++;
                    m_bH264CommErrRetry = true;
                    return false;
                }

                // The stream is started from setup, still, disable or any stop state. A state that
                // is already Live skips this block and only clears the pause images below.
                if ((m_H264CommState == H264CommState.SetUp) || (m_H264CommState == H264CommState.Still) ||
                    (m_H264CommState == H264CommState.Disable) || (m_H264CommState == H264CommState.StopUdpUnicast ||
                    (m_H264CommState == H264CommState.StopHTTP) || (m_H264CommState == H264CommState.StopUdpMulticast)))
                {
                    // The OSD text and settings are pushed, and every attached window is shrunk to
                    // a zero rectangle before the start. The windows get their stored rectangles
                    // back only after a successful start and a 200 ms pause.
                    H264Middle.APISetOSDMsg(m_pLib, m_pTitleStr, m_pErrMsgStr);
                    H264Middle.APISetOSDSetting(m_pLib, ref m_pOsdSetting);
                    for (int i = 0; i < 128; i++)
                    {
                        if (m_anWndIdx[i] != -1)
                        {
                            // DispWindow Move Size
                            H264Middle.APISetWindow(m_pLib, m_ahDispWnd[i], 0, 0, 0, 0, m_anWndIdx[i]);
                        }
                    }
                    H264AudioMute();
                    nRet = H264Middle.APILiveStart(m_pLib);
                    // Live is set before the result is checked, so a failed start leaves the state
                    // Live unless the code is the hang-up error, which resets it to NotInitialize.
                    // In that case the retry flag is what marks the failure.
                    m_H264CommState = H264CommState.Live;
                    if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                    {
                        // 録画中画像クリア
                        if (m_pH264PauseImage != null)
                        {
                            H264ImageClear();
                        }

                        if (m_pH264PauseByteScfImage != null)
                        {
                            // 録画中画像bmp)の破棄
                            m_pH264PauseByteScfImage = null;
                        }
                        // StopUDPを通過すると、cerStateがupdateになる為、statusがLiveでもupdateが行われない。
                        m_pH264CommRetryCount = 0;
                        // A successful start ends the failure run by resetting the count, the
                        // error code and the retry flag.
                        m_H264CommErrCode = H264Middle.COMSTATUS.COMSTATUS_OK;
                        m_bH264CommErrRetry = false;
                        m_H264CommState = H264CommState.Live;
                        Thread.Sleep(200);

                        // The stored rectangles are applied to every attached window, not only the
                        // selected one.
                        for (int i = 0; i < 128; i++)
                        {
                            if (m_anWndIdx[i] != -1)
                            {
                                H264Middle.APISetWindow(m_pLib, m_ahDispWnd[i], m_apWndSize[i].X, m_apWndSize[i].Y, m_apWndSize[i].Width, m_apWndSize[i].Height, m_anWndIdx[i]);
                            }
                        }
                    }
                    else
                    {
                        LogOut.WriteLine("[CAM(" + m_nID + ") APILiveStart:"+nRet+"] H264LiveStartInternal Error");

                        // 通信タイムアウト
                        if (nRet == m_ML_HangUpError)
                            m_H264CommState = H264CommState.NotInitialize;

                        if (!m_bH264CommErrRetry)
                            m_pRetryComDateTime = DateTime.UtcNow;

                        m_pH264CommRetryCount++;
                        m_bH264CommErrRetry = true;
                        return false;
                    }
                }

                // This is also reached when the state was already Live on entry and nothing
                // changed, so a leftover pause image is cleared on every pass that gets here.
                if (m_H264CommState == H264CommState.Live)
                {
                    // 録画中画像クリア
                    if (m_pH264PauseImage != null)
                    {
                        H264ImageClear();
                    }
                    if (m_pH264PauseByteScfImage != null)
                    {
                        // 録画中画像bmp)の破棄
                        m_pH264PauseByteScfImage = null;
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Unexpected exceptions, including DNS and native call failures, return false
                // without touching the retry counters.
                LogOut.WriteLine("CAM" + m_nID + " " + exp);
                return false;
            }
            return true;
        }
        // 現在状態を進む
        private bool H264LiveStopInternal()
        {
            // syn
            this.m_pH264ThreadRequestEvent.Reset();

            // && binds tighter than ||, so the last test reads (m_SetWndIdx != -1 && slot free),
            // which also keeps m_anWndIdx from being indexed with -1. With m_SetWndIdx == -1 every
            // window is removed; otherwise only the selected one is.
            if (m_hMsgWnd == IntPtr.Zero || m_pLib == IntPtr.Zero || m_SetWndIdx != -1 && m_anWndIdx[m_SetWndIdx] == -1)
            {
                return false;
            }
            // Nothing was started on an uninitialised instance, so there is nothing to stop.
            if (m_H264CommState == H264CommState.NotInitialize)
                return false;
            try
            {
                // メイン画面清掃
                if (m_SetWndIdx!=-1)
                    H264Middle.APISetWindow(m_pLib, m_ahDispWnd[m_SetWndIdx], 0, 0, 0, 0, m_anWndIdx[m_SetWndIdx]);

                // The selected window has just been collapsed to a zero rectangle. A stop error is
                // only logged, except for the hang-up code.
                int nRet = H264Middle.APIStop(m_pLib);
                if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:"+nRet+"] H264LiveStopInternal Error");
                }

                if (nRet == m_ML_HangUpError) // 通信タイムアウト
                {
                    if (!m_bH264CommErrRetry)
                        m_pRetryComDateTime = DateTime.UtcNow;

                    m_H264CommState = H264CommState.NotInitialize;
                    m_bH264CommErrRetry = true;
                    m_pH264CommRetryCount++; // 再試行
                    return false;
                }

                // The stop state is chosen from the mode that was running, before the requested
                // mode is copied into m_CameraLiveMode below. Swapping the two steps would record
                // the stop under the new mode.
                switch (m_CameraLiveMode)
                {
                    case CameraLiveMode.H264Unicast:
                        {
                            if (ProtocolH264 == ProtocolH264.Udp)
                            {
                                m_H264CommState = H264CommState.StopUdpUnicast;
                            }
                            else
                            {
                                m_H264CommState = H264CommState.StopHTTP;
                            }
                            break;
                        }
                    case CameraLiveMode.H264Multicast:
                        {
                            m_H264CommState = H264CommState.StopUdpMulticast;
                            break;
                        }
                }
                m_CameraLiveMode = m_SetCameraLiveMode;
                // A stop clears both error flags, so a later start does not re-initialise because
                // of an earlier failure run. m_pRetryComDateTime and the counter keep their
                // values.
                m_bH264CommErr = false;
                m_bH264CommErrRetry = false;

                // メイン画面以外のDispウインドウはmain==-1なので全削除
                if (m_SetWndIdx == -1)
                {
                    // A failed APIDelHandle leaves that slot holding its index and is only logged;
                    // this branch still returns true.
                    for (int i = 0; i < 128; i++)
                    {
                        if (m_anWndIdx[i] != -1)
                        {
                            nRet = H264Middle.APIDelHandle(m_pLib, m_anWndIdx[i]);
                            if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                            {
                                m_anWndIdx[i] = -1;
                            }
                            if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                            {
                                LogOut.WriteLine("[CAM(" + m_nID + ") APIDelHandle:"+nRet+"] H264LiveStopInternal Error( m_SetWndIdx == -1 )");
                            }
                        }
                    }
                }
                else
                {
                    // In single-window mode a failed delete returns false and the slot keeps its
                    // index, while the stop state set above stays in place.
                    nRet = H264Middle.APIDelHandle(m_pLib, m_anWndIdx[m_SetWndIdx]);
                    if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                    {
                        m_anWndIdx[m_SetWndIdx] = -1;
                    }
                    else
                    {
                        LogOut.WriteLine("[CAM(" + m_nID + ") APIDelHandle:"+nRet+"] H264LiveStopInternal Error( m_SetWndIdx != -1)");
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions here are swallowed without a log line.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 静止画表示の切替え：m_pLiveStillMode が true ならライブを止めて Still に、false ならライブに戻す
        /// </summary>
        private bool H264LiveStillInternal()
        {
            // Moves between Live and Still according to m_pLiveStillMode. A call that finds the
            // target state already reached returns true without touching the library, and any
            // other non-matching state returns false. Failures here do not update the retry
            // counters.
            this.m_pH264ThreadRequestEvent.Reset();

            if (m_pLib == IntPtr.Zero)
                return false;
            try
            {
                if (m_pLiveStillMode)
                {
                    if (m_H264CommState != H264CommState.Live)
                        return m_H264CommState == H264CommState.Still;
                    // A failed stop leaves the state Live.
                    int nRet = H264Middle.APIStop(m_pLib);
                    if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                    {
                        LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:" + nRet + "] H264LiveStillInternal Error");
                        return false;
                    }
                    // Still is recorded only after a successful stop.
                    m_H264CommState = H264CommState.Still;
                }
                else
                {
                    if (m_H264CommState != H264CommState.Still)
                        return m_H264CommState == H264CommState.Live;
                    if (!H264LiveRestart("H264LiveStillInternal"))
                        return false;
                }
            }
            catch (Exception exp)
            {
                LogOut.WriteLine("CAM" + m_nID + " " + exp);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表示の無効化：m_pLiveDisableMode が true ならライブを止めて Disable に、false ならライブに戻す
        /// </summary>
        private bool H264LiveDisableInternal()
        {
            // Unlike Still, disabling works from any state. The library is stopped only when the
            // state is Live or Still, and other states such as SetUp or a stop state become
            // Disable directly. Re-enabling works only from Disable.
            this.m_pH264ThreadRequestEvent.Reset();

            if (m_pLib == IntPtr.Zero)
                return false;
            try
            {
                if (m_pLiveDisableMode)
                {
                    if (m_H264CommState == H264CommState.Live || m_H264CommState == H264CommState.Still)
                    {
                        int nRet = H264Middle.APIStop(m_pLib);
                        if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                        {
                            LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:" + nRet + "] H264LiveDisableInternal Error");
                            return false;
                        }
                    }
                    // Disable is recorded even when no stop was needed.
                    m_H264CommState = H264CommState.Disable;
                }
                else
                {
                    // Re-enabling from any other state changes nothing and returns true only if
                    // the stream is already Live.
                    if (m_H264CommState != H264CommState.Disable)
                        return m_H264CommState == H264CommState.Live;
                    if (!H264LiveRestart("H264LiveDisableInternal"))
                        return false;
                }
            }
            catch (Exception exp)
            {
                LogOut.WriteLine("CAM" + m_nID + " " + exp);
                return false;
            }
            return true;
        }

        /// <summary>Still / Disable からライブを再開する</summary>
        private bool H264LiveRestart(string caller)
        {
            // Shared by the still and disable paths. On a failed start the state is left unchanged
            // and the caller's name goes into the log. Unlike the full start, no OSD, window or
            // network setting is applied again.
            int nRet = H264Middle.APILiveStart(m_pLib);
            if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
            {
                LogOut.WriteLine("[CAM(" + m_nID + ") APILiveStart:" + nRet + "] " + caller + " Error");
                return false;
            }
            m_H264CommState = H264CommState.Live;
            if (m_pH264PauseImage != null)
            {
                H264ImageClear();
            }
            m_pH264PauseByteScfImage = null;
            return true;
        }

        /// <summary>
        /// m_SetWndIdx の表示ウインドウだけを外す（他の表示は続ける）
        /// </summary>
        private bool H264LiveDelHandleInternal()
        {
            // Detaches only the window in m_SetWndIdx, while the stream and the other windows
            // continue. m_SetWndIdx < 0 is tested before the array is indexed, which relies on
            // short-circuit evaluation.
            this.m_pH264ThreadRequestEvent.Reset();

            if (m_pLib == IntPtr.Zero || m_SetWndIdx < 0 || m_anWndIdx[m_SetWndIdx] == -1)
                return false;
            try
            {
                H264Middle.APISetWindow(m_pLib, m_ahDispWnd[m_SetWndIdx], 0, 0, 0, 0, m_anWndIdx[m_SetWndIdx]);
                // The window is collapsed before its library handle is removed, the same order as
                // in the stop path.
                int nRet = H264Middle.APIDelHandle(m_pLib, m_anWndIdx[m_SetWndIdx]);
                if (nRet != (int)H264Middle.SFNetErr.SF_NORMAL)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APIDelHandle:" + nRet + "] H264LiveDelHandleInternal Error");
                    return false;
                }
                // Both the library index and the display handle of the slot are cleared.
                // H264LiveStartInternal for this slot then returns false at its window check until
                // a new handle is stored.
                m_anWndIdx[m_SetWndIdx] = -1;
                m_ahDispWnd[m_SetWndIdx] = IntPtr.Zero;
            }
            catch (Exception exp)
            {
                LogOut.WriteLine("CAM" + m_nID + " " + exp);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ミドルウェアの通信エラーコードを取得
        /// </summary>
        private H264Middle.COMSTATUS H264GetComErrorCode()
        {
            // Passes the library's communication status straight through and does not update any
            // state field.
            return H264Middle.APIGetComErrorCode(m_pLib);
        }

        /// <summary>
        /// Attaches the window in m_SetWndIdx to an instance that has at least completed network
        /// setup, then starts the stream again. As in the start path, the stream is stopped before
        /// APIAddHandle.
        /// </summary>
        private bool H264LiveAddHandleInternal()
        {
            // syn
            this.m_pH264ThreadRequestEvent.Reset();

            if (m_hMsgWnd == IntPtr.Zero || m_pLib == IntPtr.Zero)
            {
                return false;
            }
            // A network setting must already have been applied; by the enum ordering, SetUp and
            // every state after it pass this check.
            if (m_H264CommState < H264CommState.SetUp)
                return false;

            try
            {
                // The stop is called without reading the graph state first. Its errors are only
                // logged, except for the hang-up code.
                int nRet = H264Middle.APIStop(m_pLib);
                if (nRet != (int)H264Middle.COMSTATUS.COMSTATUS_OK)
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APIStop:"+nRet+"] H264LiveAddHandleInternal Error");
                }

                if (nRet == m_ML_HangUpError) // 通信タイムアウト
                {
                    if (!m_bH264CommErrRetry)
                        m_pRetryComDateTime = DateTime.UtcNow;
                    m_H264CommState = H264CommState.NotInitialize;

                    m_bH264CommErrRetry = true;
                    m_pH264CommRetryCount++; // 再試行
                    return false;
                }

                switch (m_CameraLiveMode)
                {
                    case CameraLiveMode.H264Unicast:
                        {
                            if (ProtocolH264 == ProtocolH264.Udp)
                            {
                                m_H264CommState = H264CommState.StopUdpUnicast;
                            }
                            else
                            {
                                m_H264CommState = H264CommState.StopHTTP;
                            }
                            break;
                        }
                    case CameraLiveMode.H264Multicast:
                        {
                            m_H264CommState = H264CommState.StopUdpMulticast;
                            break;
                        }
                }

                int nIndex = 0;
                nRet = H264Middle.APIAddHandle(m_pLib, m_ahDispWnd[m_SetWndIdx], m_apWndSize[m_SetWndIdx].X, m_apWndSize[m_SetWndIdx].Y, m_apWndSize[m_SetWndIdx].Width, m_apWndSize[m_SetWndIdx].Height, out nIndex);
                // A failed add increments only the counter; the retry flag and the timestamp keep
                // their values.
                if (nRet == 0)
                {
                    m_anWndIdx[m_SetWndIdx] = nIndex;
                }
                else
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APIAddHandle:"+nRet+"] H264LiveAddHandleInternal Error");
                    m_pH264CommRetryCount++; // 再試行
                    return false;
                }

                nRet = H264Middle.APILiveStart(m_pLib);

                // As in the start path, Live is set before the result check, and on failure only
                // the hang-up code resets it.
                m_H264CommState = H264CommState.Live;
                if (nRet == (int)H264Middle.SFNetErr.SF_NORMAL)
                {
                    // 録画中画像クリア
                    if (m_pH264PauseImage != null)
                    {
                        H264ImageClear();
                    }

                    if (m_pH264PauseByteScfImage != null)
                    {
                        // 録画中画像bmp)の破棄
                        m_pH264PauseByteScfImage = null;
                    }
                    // StopUDPを通過すると、cerStateがupdateになる為、statusがLiveでもupdateが行われない。
                    m_pH264CommRetryCount = 0;
                    m_H264CommErrCode = H264Middle.COMSTATUS.COMSTATUS_OK;
                    m_H264CommState = H264CommState.Live;
                    // After the 200 ms pause, only the newly added window gets its stored
                    // rectangle; the other windows keep the sizes they already had.
                    Thread.Sleep(200);
                    H264Middle.APISetWindow(m_pLib, m_ahDispWnd[m_SetWndIdx], m_apWndSize[m_SetWndIdx].X, m_apWndSize[m_SetWndIdx].Y, m_apWndSize[m_SetWndIdx].Width, m_apWndSize[m_SetWndIdx].Height, m_anWndIdx[m_SetWndIdx]);
                }
                else
                {
                    LogOut.WriteLine("[CAM(" + m_nID + ") APILiveStart:"+nRet+"] H264LiveAddHandleInternal Error");
                    if (!m_bH264CommErrRetry)
                        m_pRetryComDateTime = DateTime.UtcNow;
                    // 通信タイムアウト
                    if (nRet == m_ML_HangUpError)
                        m_H264CommState = H264CommState.NotInitialize;

                    m_bH264CommErrRetry = true;
                    m_pH264CommRetryCount++;
                    return false;
                }
            }
            catch (Exception)
            {
                // Exceptions are swallowed and return false without a log line.
                return false;
            }
            return true;
        }
        
        #endregion

        #endregion
    }
}
