/*
 * Reads a camera's codec and streaming settings, and its display aspect mode, from two CGI pages
 * on the camera into fields of the Camera class. Each loader builds the page address from
 * m_pBaseUri, fetches it with cgibinRequestCommand, parses the HTML with ParseHTML and maps form
 * field values onto enums, integers, flags and strings. Both loaders share one retry pattern: a
 * pass fails on an exception or on a key value they cannot map, and failed passes are repeated up
 * to ErrorRetryCount times, spaced by SettingLoadHttpTimeout. InitLoadAspectCgi only gives the
 * display mode a starting value that LoadAspectCgi can later overwrite.
 */
using System;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// 1つのカメラを管理するクラス
    /// </summary>
    public partial class Camera : IDisposable
    {
        #region codec_stream.cgi から設定を取得

        /// <summary>
        /// コーデック&ストリーミングを取得
        /// </summary>
        /// <returns>取得できたか</returns>
        private bool LoadCodecStreamCgi()
        {
            // Counts failed passes; it is compared with ErrorRetryCount only after a pass fails,
            // so at least one request is always made, even when ErrorRetryCount is zero or
            // negative.
            int Retry = 0;
            string Str;
            bool GetError = false;

            // Copying m_pBaseUri into a UriBuilder keeps its scheme, host, port and other parts
            // and swaps only the path, so the same camera answers the CGI request.
            UriBuilder CgiUri = new UriBuilder(m_pBaseUri.Uri);
            CgiUri.Path = UriCodecStreamPath;

            //リトライ可能回数までループ
            do
            {
                //タイムアウトを考慮するために開始時刻を取得
                DateTime StartTime = DateTime.UtcNow;
                // Cleared at the start of every pass so that an unmapped value from an earlier
                // pass does not make this pass count as failed.
                GetError = false;
                try
                {
                    // The using block disposes the response whether parsing finishes or throws, so
                    // a failed pass does not leave the connection open before the next retry.
                    using (HttpWebResponse Response = cgibinRequestCommand(CgiUri.Uri))
                    {
                        if (Response.StatusCode == HttpStatusCode.OK)
                        {
                            //レスポンスを解析する
                            using (System.IO.Stream ResponseStream = Response.GetResponseStream())
                            {
                                ParseHTML aParseHTML = new ParseHTML(ResponseStream);

                                // DFFC
                                Str = aParseHTML.GetValue("select", "dffc");
                                // Each setting is looked up first as a select field and, when that
                                // lookup yields an empty string, again under the same name as a
                                // hidden field; the same two-step lookup is repeated for most
                                // settings below.
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "dffc");
                                }
                                // Only "1" turns DFFC on; an empty string or any other value
                                // leaves it off rather than failing the pass.
                                switch (Str)
                                {
                                    case "1":
                                        // ON
                                        m_bDFFCSet = true;
                                        break;
                                    default:
                                        // OFF
                                        m_bDFFCSet = false;
                                        break;
                                }

                                // 解像度
                                Str = aParseHTML.GetValue("select", "h264_resol");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "h264_resol");
                                }
                                // Both image-mode branches map "1" to "4" onto the same number and
                                // anything else onto 0, so an unknown resolution never fails the
                                // pass.
                                switch (m_pImageMode)
                                {
                                    case ImageMode.Color_Model:
                                        switch (Str)
                                        {
                                            case "1":
                                                m_nLiveResolutionH264 = 1;
                                                break;
                                            case "2":
                                                m_nLiveResolutionH264 = 2;
                                                break;
                                            case "3":
                                                m_nLiveResolutionH264 = 3;
                                                break;
                                            case "4":
                                                m_nLiveResolutionH264 = 4;
                                                break;
                                            default:
                                                m_nLiveResolutionH264 = 0;
                                                break;
                                        }
                                        break;
                                    default:
                                        switch (Str)
                                        {
                                            case "1":
                                                m_nLiveResolutionH264 = 1;
                                                break;
                                            case "2":
                                                m_nLiveResolutionH264 = 2;
                                                break;
                                            case "3":
                                                m_nLiveResolutionH264 = 3;
                                                break;
                                            case "4":
                                                m_nLiveResolutionH264 = 4;
                                                break;
                                            default:
                                                m_nLiveResolutionH264 = 0;
                                                break;
                                        }
                                        break;
                                }

                                // 画質
                                Str = aParseHTML.GetValue("select", "h264_quality");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "h264_quality");
                                }
                                // Unlike the other settings, an unrecognised quality value has no
                                // fallback: it sets GetError, which makes this pass count as
                                // failed and triggers a retry. The fields written before and after
                                // this switch still keep the values from this pass.
                                switch (Str)
                                {
                                    case "0":
                                        m_nLiveQualityH264 = Quality.Basic;
                                        break;
                                    case "1":
                                        m_nLiveQualityH264 = Quality.Normal;
                                        break;
                                    case "3":
                                        m_nLiveQualityH264 = Quality.Fine;
                                        break;
                                    case "4":
                                        m_nLiveQualityH264 = Quality.SuperFine;
                                        break;
                                    case "5":
                                        m_nLiveQualityH264 = Quality.Bitrate;
                                        break;
                                    case "2":
                                        m_nLiveQualityH264 = Quality.Enhanced;
                                        break;
                                    default:
                                        GetError = true;
                                        break;
                                }

                                // フレームレート
                                Str = aParseHTML.GetValue("select", "h264_frame_rate");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "h264_frame_rate");
                                }
                                // An unrecognised or missing frame rate falls back to the 5 ips
                                // setting, so it never causes a retry.
                                switch (Str)
                                {
                                    case "1":
                                        m_nRateH264 = LiveRateH264.LiveRateH264_N10ips_P10ips;
                                        break;
                                    case "2":
                                        m_nRateH264 = LiveRateH264.LiveRateH264_N15ips_P15ips;
                                        break;
                                    case "3":
                                        m_nRateH264 = LiveRateH264.LiveRateH264_N30ips_P25ips;
                                        break;
                                    default:
                                        m_nRateH264 = LiveRateH264.LiveRateH264_N5ips_P5ips;
                                        break;
                                }

                                // プロトコル
                                Str = aParseHTML.GetValue("select", "h264_protocol");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "h264_protocol");
                                }
                                // Only "1" selects HTTP; every other value, including an empty
                                // one, selects UDP unicast.
                                switch (Str)
                                {
                                    case "1":
                                        m_pProtocolH264 = ProtocolH264.Http;
                                        break;
                                    default:
                                        m_pProtocolH264 = ProtocolH264.UdpUnicast;
                                        break;
                                }

                                // ユニキャストポート
                                Str = aParseHTML.GetValue("input", "uni_port");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "uni_port");
                                }
                                // The unicast port is kept unchanged when neither field is
                                // present. Text that Convert.ToInt32 cannot parse throws, and the
                                // general catch logs it and turns it into a retry.
                                if (Str != "")
                                {
                                    m_pUniPortH264 = Convert.ToInt32(Str);
                                }

                                Str = aParseHTML.GetValue("hidden", "rtsp_rtp");
                                // Any non-empty value other than "0" selects the RTP protocol; an
                                // empty or "0" value selects the older protocol.
                                if (Str != "" && Str != "0")
                                {
                                    RtpSetH264 = RtpProtocolType.H264_RtpProtocol;
                                }
                                else
                                {
                                    RtpSetH264 = RtpProtocolType.H264_OldProtocol;
                                }

                                Str = aParseHTML.GetValue("hidden", "rtsp_port");
                                // A missing RTSP port is stored as 0 rather than keeping the
                                // previous value.
                                if (Str != "")
                                {
                                    RtspSetPort = Convert.ToInt32(Str);
                                }
                                else
                                {
                                    RtspSetPort = 0;
                                }

                                // The RTSP URI is read only from the hidden field and stored as
                                // returned, with no select lookup first.
                                RtspSetUri = aParseHTML.GetValue("hidden", "rtsp_uri");

                                Str = aParseHTML.GetValue("select", "mul_set");
                                if (Str == "")
                                {
                                    Str = aParseHTML.GetValue("hidden", "mul_set");
                                }
                                // Only "1" enables multicast; any other value disables it.
                                switch (Str)
                                {
                                    case "1":
                                        MultiSetH264 = true;
                                        break;
                                    default:
                                        MultiSetH264 = false;
                                        break;
                                }
                                // マルチキャストアドレス
                                m_pMultiAddressH264 = aParseHTML.GetValue("input", "mul_ip1") + "." + aParseHTML.GetValue("input", "mul_ip2") + "." + aParseHTML.GetValue("input", "mul_ip3") + "." + aParseHTML.GetValue("input", "mul_ip4");

                                // マルチキャストポート
                                m_pMultiPortH264 = Convert.ToInt32(aParseHTML.GetValue("input", "mul_port"));

                                // The H.264 state is checked only after all fields have been
                                // refreshed, so the disable call works on the values just read.
                                if (m_H264CommState == H264CommState.Disable)
                                {
                                    // H.264無効時にカメラのH.264情報を更新した場合はH.264を再度無効にする
                                    H264LiveDisable(false);

                                }
                            }//end using
                        }
                    }//end using

                    //成功したときはループを抜ける
                    if (GetError == false)
                    {
                        // Leaving the loop here is the only path to the final return true.
                        break;
                    }
                }
                catch (ThreadInterruptedException e)
                {
                    LogOut.WriteLine(e.ToString());
                    // ThreadInterruptedException is caught before the general handler so that an
                    // interrupt stops the load at once instead of being logged and retried.
                    throw e;
                }
                catch (Exception e)
                {
                    // Any other exception, such as a failed request or a port that cannot be
                    // parsed, is logged with the camera host and then handled like an unmapped
                    // value, so the pass is retried.
                    LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")コーデック＆ストリーミング設定取得で例外発生:" + e.Message);
                }

                //リトライ回数を増やす
                Retry++;

                //リトライ回数の上限に達したら終了
                if (Retry >= ErrorRetryCount)
                {
                    // For example, with ErrorRetryCount 3, the third failed pass makes Retry 3 and
                    // returns here without sleeping, so there are three requests in all.
                    return false;
                }

                //リクエスト開始前に設定したタイムアウト時間分スリープして待つ
                TimeSpan SleepTimeSpan = DateTime.UtcNow - StartTime;
                // The wait is the configured timeout minus the time the failed pass took, so
                // passes start at least one timeout apart. For example, with a timeout of 5000 ms
                // and a request that failed after 1200 ms, the loop sleeps 3800 ms.
                int SleepTime = SettingLoadHttpTimeout - (int)SleepTimeSpan.TotalMilliseconds;
                // A pass that took longer than the timeout gives a zero or negative value; no
                // sleep happens then and the next pass starts at once.
                if (SleepTime > 0)
                {
                    Thread.Sleep(SleepTime);
                }
            }
            while (true);

            // Reached only through the break after a pass without errors.
            return true;
        }

        #endregion

        //ここから↓codec_stream.cgiと同じようなメソッドが並んでいる
        //(aspect.cgiの初期化処理)
        private void InitLoadAspectCgi()
        {
            // Sets the JPEG-only default. LoadAspectCgi writes DispModeSw only when the aspect
            // value maps to a mode, so if every pass fails, the value already held stays in place.
            DispModeSw = DisplayModeSw.JpegOnly;
        }

        //(HD出力対応機種専用)
        //aspect.cgiから設定を取りこんでDispModeSwへ値を反映する
        #region aspect.cgi から設定を取得

        private bool LoadAspectCgi()
        {
            // Same retry counter and rules as in LoadCodecStreamCgi: at least one request is made,
            // and the loader stops after ErrorRetryCount failed passes.
            int Retry = 0;
            string Str;
            bool GetError = false;

            UriBuilder CgiUri = new UriBuilder(m_pBaseUri.Uri);
            // Only the path differs from the codec loader; the host and other parts of m_pBaseUri
            // are kept.
            CgiUri.Path = UriAspectPath;

            //リトライ可能回数までループ
            do
            {
                //タイムアウトを考慮するために開始時刻を取得
                DateTime StartTime = DateTime.UtcNow;
                // Reset on each pass so that one failed pass does not make a later good pass fail.
                GetError = false;
                try
                {
                    using (HttpWebResponse Response = cgibinRequestCommand(CgiUri.Uri))
                    {
                        if (Response.StatusCode == HttpStatusCode.OK)
                        {
                            //レスポンスを解析する
                            using (System.IO.Stream ResponseStream = Response.GetResponseStream())
                            {
                                ParseHTML aParseHTML = new ParseHTML(ResponseStream);

                                //アスペクト比
                                Str = aParseHTML.GetValue("radio", "aspect_ratio");
                                // The aspect ratio is read only from a radio field, with no
                                // hidden-field fallback, and each known value selects one display
                                // mode.
                                switch (Str)
                                {
                                    case "0":
                                        DispModeSw = DisplayModeSw.HD;
                                        break;
                                    case "1":
                                        DispModeSw = DisplayModeSw.Standard;
                                        break;
                                    case "2":
                                        DispModeSw = DisplayModeSw.JpegOnly;
                                        break;
                                    case "3":
                                        DispModeSw = DisplayModeSw.H264Only;
                                        break;

                                    default:
                                        // An unknown or missing aspect value fails the pass,
                                        // except on models whose ResolutionType is the 1920x1080p
                                        // H.264/JPEG type, which default to HD and count as
                                        // successful.
                                        if (ResolutionType == ResolutionType.H264Jpeg_1920_1080p)
                                        {
                                            //JPEG1920x1080対応機種の場合はHDに指定
                                            DispModeSw = DisplayModeSw.HD;
                                        }
                                        else
                                        {
                                            GetError = true;
                                        }
                                        break;
                                }
                            }//end using
                        }
                    }//end using

                    //成功したときはループを抜ける
                    if (GetError == false)
                    {
                        // A pass that mapped a mode, or took the 1080p default, ends the loop here
                        // and leads to the return true below.
                        break;
                    }
                }
                catch (ThreadInterruptedException e)
                {
                    LogOut.WriteLine(e.ToString());
                    // Rethrown so that a thread interrupt ends the load instead of being logged by
                    // the general handler below and retried.
                    throw e;
                }
                catch (Exception e)
                {
                    // Request or parse exceptions are logged with the camera host, and the pass
                    // then counts as failed and is retried.
                    LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")DISPLAY MODE設定取得で例外発生:" + e.Message);
                }

                //リトライ回数を増やす
                Retry++;

                //リトライ回数の上限に達したら終了
                if (Retry >= ErrorRetryCount)
                {
                    // Returning false leaves DispModeSw at whatever value it held before the
                    // failed passes.
                    return false;
                }

                //リクエスト開始前に設定したタイムアウト時間分スリープして待つ
                TimeSpan SleepTimeSpan = DateTime.UtcNow - StartTime;
                // Waits out the rest of the timeout measured from the start of the pass. For
                // example, with a timeout of 3000 ms and a pass that took 500 ms, it sleeps 2500
                // ms.
                int SleepTime = SettingLoadHttpTimeout - (int)SleepTimeSpan.TotalMilliseconds;
                if (SleepTime > 0)
                {
                    // Skipped when the failed pass already used up the whole timeout.
                    Thread.Sleep(SleepTime);
                }
            }
            while (true);

            // Reached only by breaking out of the loop after a pass that set DispModeSw.
            return true;
        }
        #endregion

    }
}
