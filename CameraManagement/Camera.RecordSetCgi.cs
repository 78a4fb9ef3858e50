/*
 * Fetches a camera's recording and alarm settings page over HTTP and copies its select and input
 * values into the camera's quality, resolution, storage-area, duration, buffer-rate, audio and
 * pre-alarm fields. LoadRecordSetCgi snapshots the alarm-related properties and overwrites them
 * from the parsed page. It then compares the new values with the snapshot and passes m_nID to
 * m_AlarmSettingUpdateHandler when any of them moved, or whenever DispModeSw is H264Only. Failed
 * attempts are paced by SettingLoadHttpTimeout and capped by ErrorRetryCount, while a
 * ThreadInterruptedException is logged and rethrown to the caller. InitLoadCodecStreamCgi sends
 * nothing and only assigns fixed starting values to the H.264 stream fields.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public partial class Camera : IDisposable
    {
        #region プロパティ取得メソッド

        /// <summary>
        /// 録画設定の取得メソッド
        /// </summary>
        private bool LoadRecordSetCgi()
        {
            // Reads the recording and alarm settings page, maps each select value onto this
            // camera's fields, and calls m_AlarmSettingUpdateHandler with m_nID when a tracked setting differs from its
            // value before the read. Returns true once a response parses with a known
            // normal_quality, and false after ErrorRetryCount failed attempts.
            int retry = 0;
            // Holds, in turn, the raw strings for normal_quality, alarm_quality and
            // buffering_area, so each switch must finish reading it before the next GetValue call
            // replaces it.
            string RecordingQuality;
            // Serves as the per-attempt failure flag. Only an unrecognised normal_quality sets it,
            // and a true value at the end of the try block sends the loop into another retry.
            bool sizeChanged = false;
            // The request URI keeps the scheme, host and port of m_pBaseUri and swaps in
            // UriRecordSetPath, so every attempt asks the same address.
            UriBuilder builder = new UriBuilder(m_pBaseUri.Uri);
            builder.Path = UriRecordSetPath;

            // 録画設定cgiにリクエスト
            for (retry = 0; true; )
            {
                // Taken before the request so that the pause after a failure counts the time the
                // request itself used.
                DateTime requestTime = DateTime.UtcNow;
                // Cleared on every pass so that a bad normal_quality in an earlier attempt does
                // not fail a later attempt that parsed well.
                sizeChanged = false;
                try
                {
                    // The using blocks dispose of the response and its stream on every path,
                    // including when a parse or conversion step throws partway through.
                    using (HttpWebResponse res = cgibinRequestCommand(builder.Uri))
                    {
                        // With any status other than OK the page is not read and no field changes,
                        // and because sizeChanged stays false the loop still exits below.
                        if (res.StatusCode == HttpStatusCode.OK)
                        {
                            using (Stream stm = res.GetResponseStream())
                            {
                                // 画質設定
                                ParseHTML recordcgi = new ParseHTML(stm);

                                // These snapshots must be taken before any assignment below,
                                // because the comparison at the end can only detect a change
                                // against the values held before this read.
                                Quality beforeRecordQuality = this.RecordQuality;
                                AlarmArea beforeAlarmArea = this.AlarmArea;
                                AlarmDurationNotPC beforeNotPC = this.AlarmDurationNotPC;
                                AlarmDurationPC beforePC = this.AlarmDurationPC;
                                int beforeRecoedResolution = this.RecordResolution;
                                int beforeBufferRate = this.BufferRate;
                                bool beforeAudioAlarmRec = this.EnableAudioAlarmRec;
                                int beforePreAlarm = this.PreAlarm;
                                int beforeContentEx = this.ContentEx;

                                // 標準録画は高画質・超高画質・階調優先も選択可能なので、ライブとは異なる列挙型を使用している
                                RecordingQuality = recordcgi.GetValue("select", "normal_quality");
                                // Values "0" to "5" map to Basic through Bitrate. Any other string
                                // leaves m_nLiveQuality unchanged and sets sizeChanged, yet the
                                // rest of the page is still applied before this attempt is treated
                                // as failed.
                                switch (RecordingQuality)
                                {
                                    case "0":
                                        m_nLiveQuality = Quality.Basic;
                                        break;
                                    case "1":
                                        m_nLiveQuality = Quality.Normal;
                                        break;
                                    case "2":
                                        m_nLiveQuality = Quality.Enhanced;
                                        break;
                                    case "3":
                                        m_nLiveQuality = Quality.Fine;
                                        break;
                                    case "4":
                                        m_nLiveQuality = Quality.SuperFine;
                                        break;
                                    case "5":
                                        m_nLiveQuality = Quality.Bitrate;
                                        break;
                                    default:
                                        // This is the only place that sets sizeChanged, so an
                                        // unknown normal quality is the one parsed value that
                                        // makes the method retry.
                                        sizeChanged = true;
                                        break;
                                }

                                RecordingQuality = recordcgi.GetValue("select", "alarm_quality");
                                // The alarm quality has no Bitrate choice. Values "0" to "4" map
                                // to Basic through SuperFine, and anything else falls back to
                                // Enhanced, so RecordQuality is always overwritten here.
                                switch (RecordingQuality)
                                {
                                    case "0":
                                        RecordQuality = Quality.Basic;
                                        break;
                                    case "1":
                                        RecordQuality = Quality.Normal;
                                        break;
                                    case "2":
                                        RecordQuality = Quality.Enhanced;
                                        break;
                                    case "3":
                                        RecordQuality = Quality.Fine;
                                        break;
                                    case "4":
                                        RecordQuality = Quality.SuperFine;
                                        break;
                                    default:
                                        RecordQuality = Quality.Enhanced;
                                        break;
                                }

                                string RecordContent = recordcgi.GetValue("select", "Content");
                                // Content selects where alarm recordings are kept. "0" means the
                                // PC and "10" means the SD memory, while "1" to "9" select the
                                // buffer sizes named by the enum members. Both "6" and "11" map to
                                // AlarmArea.Max.
                                switch (RecordContent)
                                {
                                    case "0":
                                        this.AlarmArea = AlarmArea.PC;
                                        break;
                                    case "1":
                                        this.AlarmArea = AlarmArea.HalfMB;
                                        break;
                                    case "2":
                                        this.AlarmArea = AlarmArea.OneMB;
                                        break;
                                    case "3":
                                        this.AlarmArea = AlarmArea.TwoMB;
                                        break;
                                    case "4":
                                        this.AlarmArea = AlarmArea.FourMB;
                                        break;
                                    case "5":
                                        this.AlarmArea = AlarmArea.SixMB;
                                        break;
                                    case "6":
                                        this.AlarmArea = AlarmArea.Max;
                                        break;
                                    case "7":
                                        this.AlarmArea = AlarmArea.SixteenMB;
                                        break;
                                    case "8":
                                        this.AlarmArea = AlarmArea.TwentyFourMB;
                                        break;
                                    case "9":
                                        this.AlarmArea = AlarmArea.ThirtyTwoMB;
                                        break;
                                    case "10":
                                        this.AlarmArea = AlarmArea.SD_Memory;
                                        break;
                                    case "11":
                                        this.AlarmArea = AlarmArea.Max;
                                        break;
                                    default: //暫定対応
                                        // An unknown Content value counts as PC, which also means
                                        // BufferRate is left untouched further down.
                                        this.AlarmArea = AlarmArea.PC;
                                        break;
                                }


                                //アラーム録画時間設定(PC以外)
                                RecordingQuality = recordcgi.GetValue("select", "buffering_area");
                                // Values "0" to "5" step the NotPC split from 0_100 to 50_50 in
                                // tens. For example, "2" gives NotPC_20_80, and an unknown value
                                // falls back to NotPC_0_100.
                                switch (RecordingQuality)
                                {
                                    case "0":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_0_100;
                                        break;
                                    case "1":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_10_90;
                                        break;
                                    case "2":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_20_80;
                                        break;
                                    case "3":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_30_70;
                                        break;
                                    case "4":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_40_60;
                                        break;
                                    case "5":
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_50_50;
                                        break;
                                    default: //暫定対応
                                        this.AlarmDurationNotPC = AlarmDurationNotPC.NotPC_0_100;
                                        break;
                                }

                                //アラーム録画時間設定(PCのみ)
                                string RecordAlarmDuration = recordcgi.GetValue("select", "alarm_duration");
                                // Values "0" to "10" map to fixed durations from 5 seconds to 15
                                // minutes, and "11" maps to PC_CC. An unknown value falls back to
                                // PC_5s.
                                switch (RecordAlarmDuration)
                                {
                                    case "0":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_5s;
                                        break;
                                    case "1":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_10s;
                                        break;
                                    case "2":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_20s;
                                        break;
                                    case "3":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_40s;
                                        break;
                                    case "4":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_1m;
                                        break;
                                    case "5":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_2m;
                                        break;
                                    case "6":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_3m;
                                        break;
                                    case "7":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_4m;
                                        break;
                                    case "8":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_5m;
                                        break;
                                    case "9":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_10m;
                                        break;
                                    case "10":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_15m;
                                        break;
                                    case "11":
                                        this.AlarmDurationPC = AlarmDurationPC.PC_CC;
                                        break;
                                    default: //暫定対応
                                        this.AlarmDurationPC = AlarmDurationPC.PC_5s;
                                        break;
                                }


                                // カメラが通常録画用に選択している画質・解像度を得る。
                                string RecordNormalResulution = recordcgi.GetValue("select", "normal_resol");
                                // The normal and alarm resolutions and the buffer rate are read
                                // once here and mapped below onto integer indexes equal to their
                                // strings.
                                string RecordAlarmResulution = recordcgi.GetValue("select", "alarm_resol");
                                string RecordBufferRate = recordcgi.GetValue("select", "buffering_rate");


                                // The PAL branch and the other branch apply exactly the same
                                // mappings, so the video mode does not change any result here.
                                if (m_pImageMode == ImageMode.PAL)
                                {
                                    // "2" has no case of its own and reaches 2 through the
                                    // default. Any unknown string therefore also yields 2, so
                                    // m_nLiveResolution always ends up between 0 and 6.
                                    switch (RecordNormalResulution)
                                    {
                                        case "0":
                                            m_nLiveResolution = 0;
                                            break;
                                        case "1":
                                            m_nLiveResolution = 1;
                                            break;
                                        case "3":
                                            m_nLiveResolution = 3;
                                            break;
                                        case "4":
                                            m_nLiveResolution = 4;
                                            break;
                                        case "5":
                                            m_nLiveResolution = 5;
                                            break;
                                        case "6":
                                            m_nLiveResolution = 6;
                                            break;
                                        default:
                                            m_nLiveResolution = 2;
                                            break;
                                    }

                                    // Here "3" is the value left to the default, so both "3" and
                                    // any unknown string give RecordResolution 3.
                                    switch (RecordAlarmResulution)
                                    {
                                        case "0":
                                            RecordResolution = 0;
                                            break;
                                        case "1":
                                            RecordResolution = 1;
                                            break;
                                        case "2":
                                            RecordResolution = 2;
                                            break;
                                        case "4":
                                            RecordResolution = 4;
                                            break;
                                        case "5":
                                            RecordResolution = 5;
                                            break;
                                        case "6":
                                            RecordResolution = 6;
                                            break;
                                        default:
                                            RecordResolution = 3;
                                            break;
                                    }

                                    // The buffer rate is only taken when alarms are not recorded
                                    // to the PC. With AlarmArea.PC, BufferRate keeps its earlier
                                    // value and so cannot trigger the change callback.
                                    if (this.AlarmArea != AlarmArea.PC)
                                    {
                                        switch (RecordBufferRate)
                                        {
                                            case "0":
                                                BufferRate = 0;
                                                break;
                                            case "1":
                                                BufferRate = 1;
                                                break;
                                            case "2":
                                                BufferRate = 2;
                                                break;
                                            case "3":
                                                BufferRate = 3;
                                                break;
                                            case "4":
                                                BufferRate = 4;
                                                break;
                                            case "5":
                                                BufferRate = 5;
                                                break;
                                            case "6":
                                                BufferRate = 6;
                                                break;
                                            default:
                                                // An unknown buffer rate falls back to 0, the same
                                                // as "0".
                                                BufferRate = 0;
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // These mappings are the same as in the PAL branch. For
                                    // example, normal_resol "4" gives m_nLiveResolution 4, and
                                    // alarm_resol "9" falls to the default and gives
                                    // RecordResolution 3.
                                    switch (RecordNormalResulution)
                                    {
                                        case "0":
                                            m_nLiveResolution = 0;
                                            break;
                                        case "1":
                                            m_nLiveResolution = 1;
                                            break;
                                        case "3":
                                            m_nLiveResolution = 3;
                                            break;
                                        case "4":
                                            m_nLiveResolution = 4;
                                            break;
                                        case "5":
                                            m_nLiveResolution = 5;
                                            break;
                                        case "6":
                                            m_nLiveResolution = 6;
                                            break;
                                        default:
                                            m_nLiveResolution = 2;
                                            break;
                                    }

                                    switch (RecordAlarmResulution)
                                    {
                                        case "0":
                                            RecordResolution = 0;
                                            break;
                                        case "1":
                                            RecordResolution = 1;
                                            break;
                                        case "2":
                                            RecordResolution = 2;
                                            break;
                                        case "4":
                                            RecordResolution = 4;
                                            break;
                                        case "5":
                                            RecordResolution = 5;
                                            break;
                                        case "6":
                                            RecordResolution = 6;
                                            break;
                                        default:
                                            RecordResolution = 3;
                                            break;
                                    }

                                    // As in the PAL branch, BufferRate is updated only when the
                                    // alarm area is not the PC.
                                    if (this.AlarmArea != AlarmArea.PC)
                                    {
                                        switch (RecordBufferRate)
                                        {
                                            case "0":
                                                BufferRate = 0;
                                                break;
                                            case "1":
                                                BufferRate = 1;
                                                break;
                                            case "2":
                                                BufferRate = 2;
                                                break;
                                            case "3":
                                                BufferRate = 3;
                                                break;
                                            case "4":
                                                BufferRate = 4;
                                                break;
                                            case "5":
                                                BufferRate = 5;
                                                break;
                                            case "6":
                                                BufferRate = 6;
                                                break;
                                            default:
                                                BufferRate = 0;
                                                break;
                                        }
                                    }
                                }

                                string AlarmAudio = recordcgi.GetValue("select", "alarm_audio");
                                // The value is written through m_pAlarmSetting but compared later
                                // through the EnableAudioAlarmRec property. Only "1" turns audio
                                // alarm recording on, and any other value turns it off.
                                switch (AlarmAudio)
                                {
                                    case "0":
                                        m_pAlarmSetting.EnableAudioAlarmRec = false;
                                        break;

                                    case "1":
                                        m_pAlarmSetting.EnableAudioAlarmRec = true;
                                        break;

                                    default:
                                        m_pAlarmSetting.EnableAudioAlarmRec = false;
                                        break;
                                }

                                string PreAlarmSet = recordcgi.GetValue("select", "pre_alarm");
                                // The pre-alarm index keeps the camera's numbering, where 0 is ON
                                // and 1 is OFF, and any unknown value is treated as ON.
                                switch (PreAlarmSet)
                                {
                                    case "0":
                                        {
                                            this.PreAlarm = 0;          // ON
                                            break;
                                        }
                                    case "1":
                                        {
                                            this.PreAlarm = 1;          // OFF
                                            break;
                                        }
                                    default:
                                        this.PreAlarm = 0;              // ON
                                        break;
                                }

                                // SDカード(外付ストレージ)の値を取得する 
                                string Content = recordcgi.GetValue("input", "Content_ex_sd");
                                // When the SD (external storage) field is present, its text is
                                // parsed as an integer. Text that is not a number makes
                                // Convert.ToInt32 throw, and the general catch then logs it and
                                // retries the whole request.
                                if (Content != "")
                                {
                                    this.ContentEx = Convert.ToInt32(Content);
                                }
                                else
                                {
                                    // An empty field is stored as 0 rather than keeping the
                                    // previous ContentEx.
                                    this.ContentEx = 0; //暫定対応
                                }

                                // check value change with cgi 
                                // if there is changed value, callback
                                // check list -> ①標準録画の画質 /②アラーム録画の画質  /③アラーム録画の容量 /④アラームバッファレート /⑤アラーム録画の時間(PC以外) /
                                //             ⑥アラーム録画の時間(PCのみ) / ⑦アラーム時の音声録音 / ⑧プリアラーム設定 / ⑨外付ｽﾄﾚｰｼﾞ
                                if (beforeRecordQuality != this.RecordQuality ||
                                    beforeAlarmArea != this.AlarmArea ||
                                    beforeNotPC != this.AlarmDurationNotPC ||
                                    beforePC != this.AlarmDurationPC ||
                                    beforeRecoedResolution != this.RecordResolution ||
                                    beforeBufferRate != this.BufferRate ||
                                    beforeAudioAlarmRec != this.EnableAudioAlarmRec ||
                                    beforePreAlarm != this.PreAlarm ||
                                    beforeContentEx != this.ContentEx ||
                                    this.DispModeSw == DisplayModeSw.H264Only)
                                {
                                    // 変更検知
                                    if (m_AlarmSettingUpdateHandler != null)
                                        m_AlarmSettingUpdateHandler(this.m_nID);
                                }
                            }
                        }
                    }

                    // Any attempt that reaches this line without an exception leaves the loop
                    // unless normal_quality was unrecognised.
                    if (sizeChanged == false)  //エラーが発生していない
                        break;
                }
                catch (ThreadInterruptedException e)
                {
                    // An interrupt is logged and rethrown so the calling thread can stop instead
                    // of retrying.
                    LogOut.WriteLine(e.ToString());
                    throw e;
                }
                catch (Exception e)
                {
                    // Any other failure, such as a request error or a bad number, is logged with
                    // the camera host and counts as one failed attempt.
                    LogOut.WriteLine("カメラ(" + this.m_pBaseUri.Host + ")解像度取得で例外発生:" + e.Message);
                }

                // The counter is raised before the limit check, so ErrorRetryCount is the total
                // number of attempts. For example, a value of 3 means three requests and then
                // false.
                retry++;
                //ひとつ前のリクエスト発行から最低1秒以上経過
                if (retry >= ErrorRetryCount) //リトライ回数だけやったらあきらめる
                    return false;

                TimeSpan pastTime = DateTime.UtcNow - requestTime;
                // The pause fills out whatever is left of SettingLoadHttpTimeout since the request
                // began. For example, with 1000 ms and a request that took 300 ms, the loop sleeps
                // 700 ms, and a request that took longer does not sleep at all.
                int sleepTime = SettingLoadHttpTimeout - (int)pastTime.TotalMilliseconds;
                if (sleepTime > 0)
                    Thread.Sleep(sleepTime);
            }
            // Only the break above leads here, so true means one attempt ended without an
            // exception and without an unknown normal_quality.
            return true;
        }

        /// <summary>
        /// カメラ設定にH.264の設定を書き込む
        /// </summary>
        private void InitLoadCodecStreamCgi()
        {
            // Assigns in-memory defaults for the H.264 stream and sends nothing to the camera.
            // Resolution index 2 and Quality.Enhanced match the fallbacks that LoadRecordSetCgi
            // uses for its own resolution and alarm quality.
            this.m_bDFFCSet = false;

            this.m_nLiveResolutionH264 = 2;
            this.m_nLiveQualityH264 = Quality.Enhanced;
            this.m_nRateH264 = LiveRateH264.LiveRateH264_N5ips_P5ips;
            this.m_pProtocolH264 = ProtocolH264.UdpUnicast;
            // The unicast port 3939 and the multicast port 34344 are fixed starting values.
            // Multicast is switched off and its address is left empty until it is set elsewhere.
            this.m_pUniPortH264 = 3939;
            this.MultiSetH264 = false;
            this.m_pMultiAddressH264 = "";
            this.m_pMultiPortH264 = 34344;
            this.m_RtpH264 = RtpProtocolType.H264_OldProtocol;
            // 554 is the standard RTSP port, and the extra RTSP path starts out empty.
            this.m_nRtspPort = 554;
            this.m_pRtspAddUri = "";
        }
        #endregion
    }
}
