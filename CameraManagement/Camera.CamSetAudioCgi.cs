/*
 * Loads a network camera's settings from its CGI pages over HTTP and stores the parsed values in
 * the Camera's fields. LoadAudioSettingsFromCameraInternal runs the pages in a fixed order. The
 * basic-settings page comes first, because it sets m_nDefinition, the codec model and
 * m_bSoundBoard, which decide whether the aspect, record, codec-stream and audio pages are
 * requested or replaced by Init defaults. Each Load method requests one page, reads form fields
 * with ParseHTML, maps option values to enums or integers, and retries up to ErrorRetryCount
 * attempts, spacing attempt starts by SettingLoadHttpTimeout milliseconds.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public partial class Camera : IDisposable
    {
        #region privateメソッド

        /// <summary>
        /// Returns false when the host is empty, when any requested page fails all its retries, or
        /// when the camera has no sound board. The order of calls matters: every branch below reads
        /// fields that LoadCamSetCgi has just written.
        /// </summary>
        private bool LoadAudioSettingsFromCameraInternal()
        {
            // The event is reset before the empty-host check, so it is cleared even when no
            // request is made.
            this.m_pSettingRequestEvent.Reset();

            if (this.m_pBaseUri.Host == "")
            {
                //IPアドレスが指定されていなければ何もしない
                return false;
            }

            //通信のためCookieContainerの初期化
            m_pSettingCookieContainer = new CookieContainer();

            // The Load methods catch most errors themselves and report them as false; exceptions
            // that escape them, or come from the Init methods, are handled by the catches below.
            try
            {
                //基本設定値の要求
                if (this.LoadCamSetCgi() == false)
                    return false;


                // m_nDefinition is written by LoadCamSetCgi just above, so only cameras reporting
                // definition "1" (HD) get the aspect page requested.
                if (m_nDefinition == Definition.HD)
                {
                    //アスペクト設定値の要求
                    if (this.LoadAspectCgi() == false)
                        return false;
                }
                else
                {
                    // SD cameras skip the request and get aspect defaults instead.
                    this.InitLoadAspectCgi();
                }

                // The record (image quality) page applies to JPEG-capable models only. An
                // H.264-only camera calls no Init method here, so its record fields keep whatever
                // values they already hold.
                if (this.m_pCameraModelCodec == CameraModelCodec.JpegAndH264 || this.m_pCameraModelCodec == CameraModelCodec.Jpeg)
                {
                    //画質設定値の要求
                    if (this.LoadRecordSetCgi() == false)
                        return false;
                }


                // The codec-stream page applies to H.264-capable models; a JPEG-only camera gets
                // codec-stream defaults instead.
                if (this.m_pCameraModelCodec == CameraModelCodec.JpegAndH264 || this.m_pCameraModelCodec == CameraModelCodec.H264)
                {
                    //ストリーム／H.264設定値の要求
                    if (this.LoadCodecStreamCgi() == false)
                        return false;
                }
                else
                {
                    this.InitLoadCodecStreamCgi();
                }

                // m_bSoundBoard comes from LoadCamSetCgi: first from the model table, then
                // overridden by the model_audio field when that field is "0" or "1".
                if (m_bSoundBoard)
                {
                    //音声設定値の要求
                    if (this.LoadAudioSetCgi() == false)
                        return false;
                }
                else
                {
                    // Without a sound board the audio fields are set to fixed defaults and no
                    // audio page is requested.
                    this.InitLoadAudioSetCgi();
                    // A false result here does not mean the pages above failed; it only says audio
                    // settings were not loaded from the camera.
                    return false;
                }
            }
            catch (System.UriFormatException pEx)
            {
                // A UriFormatException is logged with the same message as any other exception; it
                // is not treated differently.
                LogOut.WriteLine("カメラ(" + this.m_pBaseUri.Host + ")音声設定値読み込みで例外発生:" + pEx);
            }
            catch (System.Exception pEx)
            {
                // A ThreadInterruptedException rethrown by a Load method is caught here as well
                // and only logged.
                LogOut.WriteLine("カメラ(" + this.m_pBaseUri.Host + ")音声設定値読み込みで例外発生:" + pEx);
            }

            return true;



        }

        #region カメラコマンド

        //基本設定値の要求
        private bool LoadCamSetCgi()
        {

            // nRetry counts failed attempts. bExistUnUsedItem marks a response that lacked a
            // recognized tv_format value, which forces another attempt.
            int nRetry = 0;
            string pValue;
            bool bExistUnUsedItem = false;

            // Copies the base URI (scheme, host, port) and replaces only the path, so every
            // attempt requests the basic-settings page on the same camera.
            UriBuilder uriBuilder = new UriBuilder(this.m_pBaseUri.Uri);
            uriBuilder.Path = Camera.UriCameraSetPath;

            // The loop ends in only two ways: a break after a response with a recognized
            // tv_format, or a return of false once nRetry reaches ErrorRetryCount.
            while (true)
            {
                // The start time of each attempt drives the pacing sleep at the bottom of the
                // loop.
                DateTime pStartTime = DateTime.UtcNow;

                // Cleared on every attempt, so only the latest response decides whether to retry.
                bExistUnUsedItem = false;

                try
                {
                    
                    // The response is disposed by the using block whether parsing succeeds or
                    // throws.
                    using (HttpWebResponse pResponse = this.cgibinRequestCommand(uriBuilder.Uri))
                    {
                        if (pResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (Stream pResponseStream = pResponse.GetResponseStream())
                            {
                                //数値を十分量持っているためGETが返す桁数分で足りることが見込まれるので実測する必要はない

                                ParseHTML pParseHtml = new ParseHTML(pResponseStream);
                                // The camera title is stored as read from the title input field,
                                // with no validation.
                                this.m_strTitle = pParseHtml.GetValue("input", "title");

                                // tv_format is the only field in this method whose unrecognized
                                // value causes a retry; all the other fields fall back to a
                                // default.
                                pValue = pParseHtml.GetValue("select", "tv_format");
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_pImageMode = ImageMode.PAL;
                                        break;
                                    case "0":
                                        this.m_pImageMode = ImageMode.NTSC;
                                        break;
                                    default:
                                        // An unknown or missing value keeps the previous image
                                        // mode and marks the attempt incomplete. Parsing still
                                        // continues, so the other fields are updated before the
                                        // retry.
                                        bExistUnUsedItem = true;
                                        break;
                                }

                                //機種
                                pValue = pParseHtml.GetValue("select", "model_zoom");
                                // model_zoom selects the model family, and model then picks the
                                // variant within it. For example, model_zoom "2" with model "0"
                                // gives ZOOMx36. In every family except "255", model "2" gives
                                // NoPTZ, and "1" or any unknown value gives the PTZ variant.
                                switch (pValue)
                                {
                                    case "1":
                                        pValue = pParseHtml.GetValue("select", "model");
                                        switch (pValue)
                                        {
                                            case "0":
                                                this.m_pCameraModel = CameraModel.ZOOMx30;
                                                // Every branch of this table except "255" sets
                                                // m_bSoundBoard to false; the model_audio field
                                                // below can still change it.
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "2":
                                                this.m_pCameraModel = CameraModel.NoPTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "1":
                                            default:
                                                this.m_pCameraModel = CameraModel.PTZx30;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                        }
                                        break;
                                    case "2":
                                        pValue = pParseHtml.GetValue("select", "model");
                                        switch (pValue)
                                        {
                                            case "0":
                                                this.m_pCameraModel = CameraModel.ZOOMx36;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "2":
                                                this.m_pCameraModel = CameraModel.NoPTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "1":
                                            default:
                                                this.m_pCameraModel = CameraModel.PTZx36;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                        }
                                        break;
                                    case "3":
                                        pValue = pParseHtml.GetValue("select", "model");
                                        switch (pValue)
                                        {
                                            case "0":
                                                this.m_pCameraModel = CameraModel.VCC_HD4000;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "2":
                                                this.m_pCameraModel = CameraModel.NoPTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "1":
                                            default:
                                                this.m_pCameraModel = CameraModel.PTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                        }
                                        break;
                                    // Family "255" always maps to VCC_HD2500 with a sound board,
                                    // whatever the model field holds.
                                    case "255":
                                        pValue = pParseHtml.GetValue("select", "model");
                                        switch (pValue)
                                        {
                                            case "0":
                                            case "2":
                                            default:
                                                this.m_pCameraModel = CameraModel.VCC_HD2500;
                                                this.m_bSoundBoard = true;     //音声受信IF
                                                break;
                                        }
                                        break;
                                    // "0" and any unrecognized family share one table: model "0"
                                    // gives PanFocus, "2" gives NoPTZ, and anything else gives
                                    // PTZ.
                                    case "0":
                                    default:
                                        pValue = pParseHtml.GetValue("select", "model");
                                        switch (pValue)
                                        {
                                            case "0":
                                                this.m_pCameraModel = CameraModel.PanFocus;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "2":
                                                this.m_pCameraModel = CameraModel.NoPTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                            case "1":
                                            default:
                                                this.m_pCameraModel = CameraModel.PTZ;
                                                this.m_bSoundBoard = false;     //音声受信IF
                                                break;
                                        }
                                        break;
                                }

                                //機種符号化
                                pValue = pParseHtml.GetValue("select", "model_codec");
                                // Assigned through the CameraModelCodec property rather than a
                                // field. "0" and any unknown value give Jpeg.
                                switch (pValue)
                                {
                                    case "1":
                                        this.CameraModelCodec = CameraModelCodec.JpegAndH264;
                                        break;
                                    case "2":
                                        this.CameraModelCodec = CameraModelCodec.H264;
                                        break;
                                    case "0":
                                    default:
                                        this.CameraModelCodec = CameraModelCodec.Jpeg;
                                        break;
                                }

                                //Jpegフッター種別
                                pValue = pParseHtml.GetValue("select", "ptz_status");
                                // Only "1" selects the footer that includes PTZ status; anything
                                // else gives the normal footer.
                                switch (pValue)
                                {
                                    case "1":
                                        m_pCameraJpegFooterStatus = CameraJpegFooterStatus.AddPTZStatus;
                                        break;
                                    case "0":
                                    default:
                                        m_pCameraJpegFooterStatus = CameraJpegFooterStatus.NormalOnly;
                                        break;
                                }

                                //カメラ音声入力周波数
                                pValue = pParseHtml.GetValue("select", "audio_hz");
                                // Maps the audio_hz option index to a sampling rate. Index "1" and
                                // any unknown value give 12000 Hz, so a missing field still yields
                                // a valid rate.
                                switch (pValue)
                                {
                                    case "0":
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz8000;
                                        break;
                                    case "2":
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz16000;
                                        break;
                                    case "3":
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz24000;
                                        break;
                                    case "4":
                                        this.m_pPC2CameraAudioHz =AudioSamplingHz.Hz32000;
                                        break;
                                    case "5":
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz44100;
                                        break;
                                    case "6":
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz48000;
                                        break;
                                    case "1":
                                    default:
                                        this.m_pPC2CameraAudioHz = AudioSamplingHz.Hz12000;
                                        break;
                                }

                                //カメラ音声入力
                                pValue = pParseHtml.GetValue("select", "audio_bitnum");
                                // Only "0" gives 8-bit samples; "1" and anything else give 16-bit.
                                switch (pValue)
                                {
                                    case "0":
                                        this.m_pPC2CameraAudioBitNum = AudioBitNum.Bit8;
                                        break;
                                    case "1":
                                    default:
                                        this.m_pPC2CameraAudioBitNum = AudioBitNum.Bit16;
                                        break;
                                }

                                //カメラ音声入力
                                pValue = pParseHtml.GetValue("select", "audio_codec");
                                // Option indexes 1 to 7 select compressed codecs; "0" and any
                                // unknown value give LPCM.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.MP3;
                                        break;
                                    case "2":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.AAC_CBR;
                                        break;
                                    case "3":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.AAC_VBR;
                                        break;
                                    case "4":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.WMA;
                                        break;
                                    case "5":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.MPEG4;
                                        break;
                                    case "6":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.G711;
                                        break;
                                    case "7":
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.G726;
                                        break;
                                    case "0":
                                    default:
                                        this.m_pPC2CameraAudioCodecMode = AudioCodecMode.LPCM;
                                        break;
                                }

                                //モデル別音声情報
                                pValue = pParseHtml.GetValue("select", "model_audio");
                                // Overrides the sound-board flag from the model table only for "1"
                                // or "0". For example, family "255" sets true, but model_audio "0"
                                // turns it back to false. Any other value leaves the table's
                                // result.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_bSoundBoard = true;     //音声送受信IF
                                        break;
                                    case "0":
                                        this.m_bSoundBoard = false;     //音声送受信IF
                                        break;
                                }

                                //解像度
                                pValue = pParseHtml.GetValue("select", "definition");
                                // Read by LoadAudioSettingsFromCameraInternal right after this
                                // method to decide whether the aspect page is requested; "0" and
                                // unknown give SD.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_nDefinition = Definition.HD;
                                        break;
                                    case "0":
                                    default:
                                        this.m_nDefinition = Definition.SD;
                                        break;
                                }

                                // ジャッジメント図形 フッターの表示サイズ取得
                                pValue = pParseHtml.GetValue("input", "jpeg_footer_size");
                                // An empty field gives a footer size of 0.
                                if (pValue == "")
                                {
                                    m_nJpegFooterSize = 0;
                                }
                                else
                                {
                                    // Non-numeric text makes Convert.ToInt32 throw. The generic
                                    // catch below logs it, and the attempt counts as a failure and
                                    // is retried.
                                    m_nJpegFooterSize = System.Convert.ToInt32(pValue);
                                }


                                //解像度種別
                                pValue = pParseHtml.GetValue("select", "resolution_type");
                                // Only "1" selects 1920x1080; anything else gives 1280x720.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_nResolutionType = ResolutionType.H264Jpeg_1920_1080p; ;
                                        break;
                                    case "0":
                                    default:
                                        this.m_nResolutionType = ResolutionType.H264Jpeg_1280_720p;
                                        break;
                                }

                                //音声データ通信方式
                                pValue = pParseHtml.GetValue("select", "model_audio_protocol");
                                // Only "1" selects HTTP audio transport; "0" and unknown give UDP.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_AudioProtocol = ModelAudioProtocol.ModelAudio_HTTP;
                                        break;
                                    case "0":
                                    default:
                                        this.m_AudioProtocol = ModelAudioProtocol.ModelAudio_UDP;
                                        break;
                                }
                                //映像ストリーム標準設定
                                pValue = pParseHtml.GetValue("select", "stream_default");
                                // Unlike most fields here, the fallback is true: only an explicit
                                // "0" turns the default stream off.
                                switch (pValue)
                                {
                                    case "0":
                                        this.StreamDefault = false;
                                        break;
                                    case "1":
                                    default:
                                        this.StreamDefault = true;
                                        break;
                                }

                                pValue = pParseHtml.GetValue("select", "main_body_sw");
                                // Only "1" sets MainBodySw.Use.
                                switch (pValue)
                                {
                                    case "1":
                                        this.m_nMainBodySw = MainBodySw.Use;
                                        break;
                                    case "0":
                                    default:
                                        this.m_nMainBodySw = MainBodySw.NoUse;
                                        break;
                                }
                                //note ここで判定する
                                if (this.m_BoardJudgeHandler != null)
                                {
                                    // The handler receives the final sound-board flag, after the
                                    // model_audio override, plus the camera id. It runs on every
                                    // attempt that parses a response, including attempts that will
                                    // then be retried because of tv_format.
                                    this.m_BoardJudgeHandler(this.m_bSoundBoard, this.m_nID);
                                }

                                //MACアドレス
                                this.m_pPhysicalAddress = pParseHtml.GetValue("input", "mac1")
                                                            + ":" + pParseHtml.GetValue("input", "mac2")
                                                            + ":" + pParseHtml.GetValue("input", "mac3")
                                                            + ":" + pParseHtml.GetValue("input", "mac4")
                                                            + ":" + pParseHtml.GetValue("input", "mac5")
                                                            + ":" + pParseHtml.GetValue("input", "mac6");

                            }

                        }
                    }

                    //上記以外のコードからの例外を受けたいのでここまで行く
                    if (bExistUnUsedItem == false)
                        break;
                    
                }
                catch (System.Threading.ThreadInterruptedException pEx)
                {
                    // Logged and rethrown, so an interrupted thread stops retrying at once instead
                    // of waiting through the remaining attempts.
                    LogOut.WriteLine(pEx.ToString());
                    throw pEx;
                }
                catch (System.Net.WebException pEx)
                {
                    // HTTP 401 is reported as a password error and every other WebException as a
                    // connection error. Either way the loop retries. If all attempts fail,
                    // connect_sts keeps the status set by the last failure.
                    if (pEx.Response != null && ((System.Net.HttpWebResponse)pEx.Response).StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        LogOut.WriteLine( m_pBaseUri.Host + " :LoadCamSetCgi() Password Error : " + pEx.Message);
                        connect_sts = ConnectionStatus.PASSWORD_ERROR;
                    }
                    else
                    {
                        LogOut.WriteLine( m_pBaseUri.Host + " :LoadCamSetCgi() Connection Error : " + pEx.Message);
                        connect_sts = ConnectionStatus.CONNECTION_ERROR;
                    }
                }
                catch (System.Exception pEx)
                {
                    // Parse and conversion errors are only logged; connect_sts is left unchanged
                    // and the attempt counts toward the retry limit.
                    LogOut.WriteLine("カメラ(" + this.m_pBaseUri.Host + ")カメラ機種情報取得で例外発生:" + pEx.Message);
                }

                // Reached after an exception or an incomplete tv_format. With ErrorRetryCount 3,
                // the third failed attempt returns false right away, without sleeping.
                nRetry++;
                if (nRetry >= this.ErrorRetryCount)
                {
                    return false;
                }

                //タイムアウトまで待つ
                TimeSpan pSpan = DateTime.UtcNow - pStartTime;
                // Sleeps only for the unused part of the timeout, so attempt starts are at least
                // SettingLoadHttpTimeout milliseconds apart. For example, a timeout of 5000 with
                // an attempt that took 1200 ms sleeps 3800 ms. An attempt that took 6000 ms gives
                // a negative value, and no sleep follows.
                int nTimeLest = this.SettingLoadHttpTimeout - (int)(pSpan.TotalMilliseconds);
                if (nTimeLest > 0)
                {
                    Thread.Sleep(nTimeLest);
                }
            }          

            // Only reached through the break, so the status becomes CONNECTION_OK only after an
            // attempt that ends without an incomplete tv_format.
            connect_sts = ConnectionStatus.CONNECTION_OK;
            //正常終了
            return true;
        }


        //音声設定 初期化
        private void InitLoadAudioSetCgi()
        {
            // Sets fixed audio defaults for cameras without a sound board: mic sensitivity 3,
            // output level 1, audio input 0, and every other flag or level off. m_nAudioPort is
            // not touched.
            this.m_bEnableAudio = false;		        // 音声録音機能の許可可否
            this.m_bEnableAudioLiveRec = false;         // 音声ライブ録音の許可可否
            this.m_nCameraAudioInput = 0;		        // カメラ音声入力選択
            this.m_bCameraAudioOutputSet = false;		// カメラ音声出力可否
            this.m_nAudioMicSense = 3;			        // マイク感度
            this.m_nAudioFilter = 0;			        // 雑音防止受
            this.m_nAudioOutLevel = 1;			        // 出力レベル
            this.m_nAudioMutePanTilt = 0;		        // 動画ミュート・パン
            this.m_nAudioMuteZoom = 0;			        // 動画ミュート・ズーム
            this.EnableAudioAlarmRec = false;	        //音声録音変更
        }

        //音声設定取得
        private bool LoadAudioSetCgi()
        {
            // Uses the same retry and pacing scheme as LoadCamSetCgi. It has no WebException
            // branch, so an HTTP 401 is only logged by the generic catch, and connect_sts is never
            // updated here.
            int nRetry = 0;
            string pValue;
            bool bExistUnUsedItem = false;

            UriBuilder uriBuilder = new UriBuilder(this.m_pBaseUri.Uri);
            // The URI is built from the base address like the basic-settings request, with only
            // the path replaced by the audio-settings page.
            uriBuilder.Path = Camera.UriAudioSetPath;


            while (true)
            {
                DateTime pStartTime = DateTime.UtcNow;

                bExistUnUsedItem = false;

                try
                {
                    using (HttpWebResponse pResponse = this.cgibinRequestCommand(uriBuilder.Uri))
                    {
                        {
                            if (pResponse.StatusCode == HttpStatusCode.OK)
                            {

                                using (Stream pResponseStream = pResponse.GetResponseStream())
                                {
                                    //数値を十分量持っているためGETが返す桁数分で足りることが見込まれるので実測する必要はない

                                    ParseHTML pParseHtml = new ParseHTML(pResponseStream);

                                    //音声送出
                                    pValue = pParseHtml.GetValue("select", "snd_send");
                                    // snd_send is the only field in this method whose unrecognized
                                    // value forces a retry. The values 0, 1 and 2 are stored
                                    // directly as the audio input selection.
                                    switch (pValue)
                                    {
                                        case "2":
                                            this.m_nCameraAudioInput = 2;
                                            break;
                                        case "1":
                                            this.m_nCameraAudioInput = 1;
                                            break;
                                        case "0":
                                            this.m_nCameraAudioInput = 0;
                                            break;
                                        default:
                                            bExistUnUsedItem = true;
                                            break;
                                    }

                                    //受信音声
                                    pValue = pParseHtml.GetValue("select", "snd_recv");
                                    // Only "1" enables camera audio output; anything else disables
                                    // it.
                                    switch (pValue)
                                    {
                                        case "1":
                                            this.m_bCameraAudioOutputSet = true;
                                            break;
                                        case "0":
                                        default:
                                            this.m_bCameraAudioOutputSet = false;
                                            break;
                                    }
                                    // The pan/tilt and zoom mute flags store 1 only for "1" and 0
                                    // otherwise.
                                    pValue = pParseHtml.GetValue("select", "snd_mute_pt");
                                    switch (pValue)
                                    {
                                        case "1":
                                            this.m_nAudioMutePanTilt = 1;
                                            break;
                                        case "0":
                                        default:
                                            this.m_nAudioMutePanTilt = 0;
                                            break;
                                    }
                                    pValue = pParseHtml.GetValue("select", "snd_mute_z");
                                    switch (pValue)
                                    {
                                        case "1":
                                            this.m_nAudioMuteZoom = 1;
                                            break;
                                        case "0":
                                        default:
                                            this.m_nAudioMuteZoom = 0;
                                            break;
                                    }

                                    //マイク感度
                                    pValue = pParseHtml.GetValue("select", "mic_gain");
                                    // The value is stored as parsed, with no range check.
                                    // Non-numeric text makes int.Parse throw, and the attempt is
                                    // retried through the generic catch.
                                    this.m_nAudioMicSense = int.Parse(pValue);

                                    //雑音防止
                                    pValue = pParseHtml.GetValue("select", "filter");
                                    // Filter levels 1 and 2 are kept; "0" and any unknown value
                                    // give 0.
                                    switch (pValue)
                                    {
                                        case "2":
                                            this.m_nAudioFilter = 2;
                                            break;
                                        case "1":
                                            this.m_nAudioFilter = 1;
                                            break;
                                        case "0":
                                        default:
                                            this.m_nAudioFilter = 0;
                                            break;
                                    }

                                    //出力レベル
                                    pValue = pParseHtml.GetValue("select", "snd_vol");
                                    // Parsed like mic_gain; a bad value fails the whole attempt,
                                    // so fields already set on this attempt keep their new values.
                                    this.m_nAudioOutLevel = int.Parse(pValue);

                                    //UDPポート番号
                                    pValue = pParseHtml.GetValue("input", "unicast_port");
                                    // The UDP port is read from an input field, not a select. It
                                    // is the last field read, so a parse failure here happens
                                    // after every other audio field has been updated.
                                    this.m_nAudioPort = int.Parse(pValue);

                                }

                            }
                        }
                    }

                    //上記以外のコードからの例外を受けたいのでここまで行く
                    if (bExistUnUsedItem == false)
                        break;

                }
                catch (System.Threading.ThreadInterruptedException pEx)
                {
                    // Rethrown so an interrupt is not swallowed by the generic catch and retried.
                    LogOut.WriteLine(pEx.Message);
                    throw pEx;
                }
                catch (System.Exception pEx)
                {
                    // Every other failure, including HTTP errors and parse errors, is logged and
                    // counts as one attempt.
                    LogOut.WriteLine("カメラ(" + this.m_pBaseUri.Host + ")音声情報取得で例外発生:" + pEx.Message);
                }

                // With ErrorRetryCount 1, the first failure returns false and no retry is made.
                nRetry++;
                if (nRetry >= this.ErrorRetryCount)
                {
                    return false;
                }

                //タイムアウトまで待つ
                TimeSpan pSpan = DateTime.UtcNow - pStartTime;
                // Same pacing as LoadCamSetCgi: it waits out whatever is left of
                // SettingLoadHttpTimeout since the attempt began.
                int nTimeLest = this.SettingLoadHttpTimeout - (int)(pSpan.TotalMilliseconds);
                if (nTimeLest > 0)
                {
                    Thread.Sleep(nTimeLest);
                }
            }


            //正常終了
            return true;
        }
        #endregion

        #endregion

    }
}
