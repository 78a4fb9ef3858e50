using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.XPath;
using System.Runtime.Serialization.Formatters.Soap;
using System.Drawing;
using System.Drawing.Imaging;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public partial class Camera : IDisposable
	{
        #region 定数宣言

        //////////////////////////////////////////////////
        /// URL
        
        // トップページ
        private const string UriTopPath = "index.html";
        // ライブ画像Myソックスカメラ
        private const string UriImagePath = "liveimg.cgi";
        // カメラ設定取得設定
        private const string UriCameraSetPath = "cgi-bin/cam_set.cgi";
        // 録画設定取得設定
        private const string UriRecordSetPath = "cgi-bin/record_set.cgi";
        // 時刻設定
        private const string UriSetClockPath = "cgi-bin/clock_set.cgi";
        // コマンド実行
        private const string UriCommandExecPath = "cgi-bin/opecmd.cgi";
        // コーデック用URL
        private const string UriCodecStreamPath = "cgi-bin/codec_stream.cgi";
        // 音声用URL（PC->カメラ）Myソックスカメラ
        private const string UriAudioSetPath = "cgi-bin/audio.cgi";
        // アスペクト比対応
        private const string UriAspectPath = "cgi-bin/aspect.cgi";
        // Pollingモード用URL
        private const string UriImagePath_Polling = "liveimg.cgi?pol=1";
        // 音声用URL
        private const string UriRecvAudioSetPath = "cgi-bin/get_audio.cgi";
        private const string UriSendAudioSetPath = "cgi-bin/post_audio.cgi";

        private const string DefaultUserName = "guest";
        // 認証用Cookieの名前
        private const string CookieName = "NOBSESS";

        private const int ImageStreamWindowSize = 131072;

        // H.264関連
        // H.264 500ms Timer interval
        private const int H264TimerInterval = 500;
        // １秒ごとにフレームを制御する
        private const int H264ConnectionTimout = 10000;

        private const int TimerChangeWait   = 5000;         // 5sec
        private const int CookieHoldingTime = 90;           // 90sec
        // 90秒ちょうどだとカメラからの読み出しのタイミングによっては切断されてしまうので
        // 念のためマージンをとっておく
        private const int CookieHoldingTimeMargin = 0;      // 0sec
        private const int PollingInterval   = 1 * 1000;     // 1000ms

        /// <summary>
        /// 受信要求 送信(48byte)：送信用
        /// </summary>
        private const Int16 ComDemandSend           = 0x6001;       //送信開始
        /// <summary>
        /// 受信要求 送信(48byte)：送信用
        /// </summary>
        private const Int16 ComDemandSendStop       = 0x6002;       //送信停止

#if !DisableVCHD400_H
        private const Int16 ComDemandSendContinue   = 0x6003; // 継続送信
#endif
        /// <summary>
        /// 受信要求 認証(56byte)：送信用
        /// </summary>
        private const Int16 ComDemandAttestation    = 0x3000; // 受信認証
        private const Int16 ComDemandReceive        = 0x3001; // 受信開始
        private const Int16 ComDemandReceiveStop    = 0x3002; // 受信停止
        private const Int16 ComDemandReceiveContinue= 0x3003; // 受信継続

#if !DisableVCHD400_H
        private const Int16 ComDemandCameraStart    = 0x3F01; // 2秒ごとに送られて来るキープアライブ
#endif

        // Appendix A Command data
        private const UInt16 AppendixA_8001 = 0x8001; //32769
        private const UInt16 AppendixA_8002 = 0x8002; //32770
        private const UInt16 AppendixA_8003 = 0x8003; //32771
        private const UInt16 AppendixA_8004 = 0x8004; //32772
        private const UInt16 AppendixA_8005 = 0x8005; //32773
        private const UInt16 AppendixA_8006 = 0x8006; //32774
        private const UInt16 AppendixA_8007 = 0x8007; //32775
        private const UInt16 AppendixA_8008 = 0x8008; //32776

        /// <summary>
        /// カメラ受信要求 送信コマンドヘッダサイズ
        /// </summary>
        public const Int32 DemandSendHeaderSize = 20;
        /// <summary>
        /// カメラ受信要求 受信コマンドヘッダサイズ
        /// </summary>
        public const Int32 DemandReceiveHeaderSize = 12;
        /// <summary>
        /// カメラ受信要求 HTTPモード受信コマンドヘッダサイズ
        /// </summary>
        public const Int32 DemandHttpReceiveHeaderSize = 20;
        /// <summary>
        /// カメラ受信要求 認証コマンドヘッダサイズ
        /// </summary>
        public const Int32 DemandAttestationHeaderSize = 56;
        /// <summary>
        /// LANストリーム音声最大データサイズ
        /// </summary>
        public const Int32 AudioDataSize = 5900;
        /// <summary>
        /// LANストリーム音声エントロピー部分サイズ
        /// </summary>
        public const Int32 AudioDataHeaderSize = 20;

        ///HTTPストリーム音声最大データサイズ
        public const Int32 HttpAudioDataSize = 2950;

        private const Int32 AudioFormat = 0;
        private const Int32 AudioSampling = 1;
        private const Int32 AudioCodec = 0;
        private const Int32 AudioBit = 1;

        /// <summary>
        /// HTTP送信要求 受信サイズ
        /// </summary>
        private const Int32 HttpDemandSendResponseSize                      = 46;       //44Byte + OKが付く為
        /// <summary>
        /// カメラ送信要求 受信サイズ
        /// </summary>
        private const Int32 DemandSendResponseSize                          = 48;
        /// <summary>
        /// コントロールポート受信要求 受信サイズ
        /// </summary>
        private const Int32 ControlPortResponseSize                         = 8;
        /// <summary>
        /// 送信データなしのタイミング
        /// </summary>
        private const Int32 WaitTimeAudioSendNothing                        = 1000;
        private const Int32 WaitTimeAudioConnectError                       = 5000;

        public const Int32 SamplesPerSecond = 11950;
        public const Int32 BitsPerSample = 16;
        public const Int32 NumberOfChannel = 1;

        private const string ControlPortUserID  = "CONTROL_PORT_USER_ID";      // コントロールポートユーザID
        private const string ControlPortPass    = "CONTROL_PORT_PASSWORD";     // コントロールポートパスワード
        private const Int32 MaxSequenceNo       = 65535;
        private Int32 m_nID;


        #endregion

        #region メンバ変数宣言

        private System.Threading.Timer m_pLiveTimer;                // ライブタイマ
        private System.Threading.Timer m_pAlarmTimer;               // アラームタイマ

        private UriBuilder m_pBaseUri;                                          // カメラのURL
        ConnectionStatus connect_sts = ConnectionStatus.Disconnected;			// カメラの接続状態
        ConnectionStatus H264connect_sts = ConnectionStatus.Disconnected;			// カメラのH.264音声接続状態

        private AutoResetEvent m_pFrameTimerEvent;                  // フレームタイマのイベント
        private volatile bool m_bEnabled;						    // Enabled
        private LiveRate m_nRate = LiveRate.Rate10fps;              // Jpeg画像取得レートの設定
        private Quality m_nLiveQuality = Quality.Middle;		    // Jpegライブ画像のクオリティ
        private int m_nLiveResolution = 0;                          // Jpegライブ画像の画像サイズ

        private LiveRateH264 m_nRateH264 = LiveRateH264.Rate10fpsH264;                // H.264画像取得レートの設定
        private Quality m_nLiveQualityH264 = Quality.Middle;		    // H.264ライブ画像のクオリティ
        private int m_nLiveResolutionH264 = 0;    // H.264ライブ画像の画像サイズ
        
        private bool m_bProxyEnabled = false;                                // プロキシー
        private IWebProxy m_webproxy = null;                                    // プロキシー

        ////////////////////////////////////////

        private Thread m_pFrameThread;                              // フレーム取得スレッド
        private volatile bool m_bRunning;						    // フレーム取得スレッドの実行中か

        private bool m_bUseSSL;
        private CookieContainer m_pCookieContainer = new CookieContainer();
        private CookieContainer m_pSettingCookieContainer = new CookieContainer();
        private NetworkCredential m_phttpCredential;                        // カメラへのHTTP認証情報
        private NetworkCredential m_phttpSendCredential;                    // カメラへのHTTP認証情報
        private HttpWebRequest m_httpRecvCon = null;                                // HTTPキープアライブのための接続
        private HttpWebResponse m_phttpRecvRes = null;                              // HTTPキープアライブのための接続
        private Stream m_httpRecvStream = null;                                     // HTTPキープアライブのための接続
        private DateTime m_httpRecvTime;                                      // 受信したと認められる時間

        private HttpWebRequest m_httpSendCon = null;                                // HTTPキープアライブのための接続
        private HttpWebResponse m_phttpSendRes = null;                              // HTTPキープアライブのための接続
        private Stream m_httpSendStream = null;                                     // HTTPキープアライブのための接続

        

        private string m_strTitle;                                  // 名前
        private string m_pPhysicalAddress;                          // 物理アドレス
        private byte[] m_achByteImage = null;                    // カメラから取得した画像
        private bool m_bCommErr;                                    // Http取得エラー
        private NetworkCredential m_pSettingCredential;             // カメラへの設定用HTTP認証情報
        private NetworkCredential m_pCredential;                    // カメラへのHTTP認証情報

        //////////////////////////////////////////////
        // HTTP取得バッファ
        byte[] m_achImageStreamBuffer = new byte[ImageStreamWindowSize];

        //////////////////////////////////////////////////
        /// カメラの反応が無い時の状態遷移＆再接続処理タイミング

        /// <summary>
        /// ライブ画像取得ごとに破棄し、以降再作成する
        /// </summary>
        int ImageHttpTimeout = 3 * 1000;
        /// <summary>
        /// 管理タイマごとに破棄して、以降再作成する
        /// </summary>
        int SettingHttpTimeout = 30 * 1000;

        /// <summary>
        /// レイアウト設定読出し時のカメラチェック
        /// </summary>
        int SettingLoadHttpTimeout = 30 * 1000;

        /// <summary>
        /// 状態遷移用エラーまでのカウント回数 3回連続エラーで状態遷移
        /// </summary>
        int ErrorRetryCount = 3;
        /// <summary>
        /// ライブ画像取得エラーまでのカウント回数 3回連続エラーで画像消去
        /// </summary>
        int GetImageErrorRetryCount = 3;
        /// <summary>
        /// バッファリングアラーム用リクエスト時のからのHTTP受信までのタイムアウト時間
        /// </summary>
        int BufferingAlarmHttpTimeout = 30 * 1000;
        /// <summary>
        /// バッファリングアラーム用リクエストセッションが失われた場合の再接続回数
        /// </summary>
        int BufferingAlarmRetryCount = 3;

        //////////////////////////////////////////////////

        ///////////////////////////////////////
        /// 認証に必要なパラメータ
        private bool m_bAppendChecksum = true;

        private ImageMode m_pImageMode = ImageMode.VGA;

        private CameraModel m_pCameraModel = CameraModel.UNDEFINED;

        // カメラモデルによるコーデック保持
        // VCH ONLY対応
        private CameraModelCodec m_pCameraModelCodec = CameraModelCodec.UNDEFINED;

        // カメラJpegフッタステータスを保持
        private CameraJpegFooterStatus m_pCameraJpegFooterStatus = CameraJpegFooterStatus.UNDEFINED;

        // VCH ONLY対応
        private AudioSamplingHz   m_pPC2CameraAudioHz;                   // サンプリング (PC->カメラ)
        private AudioBitNum       m_pPC2CameraAudioBitNum;               // ビット幅     (PC->カメラ)
        private ProtocolH264      m_pProtocolH264;                       // 配信方式     (H.264)
        private int               m_pUniPortH264;                        // 受信ポート   (H.264)
        private bool              m_bMultiSetH264;                       // H.264配信  (True：可  False：不可  初期値：False)
        private string            m_pMultiAddressH264;                   // H.264アドレス
        private int               m_pMultiPortH264;                      // 画像ポート番兵（H.264)
        private bool              m_bDFFCSet;                            // DFFC 初期値：False

        private AudioSamplingHz   m_pCamera2PCAudioHz;                   // サンプリング (カメラ側)
        private AudioBitNum       m_pCamera2PCAudioBitNum;               // ビット幅     (カメラ側)
        private AudioCodecMode    m_pCamera2PCAudioCodecMode;            // コーデック   (カメラ側)
        private AudioCodecMode    m_pPC2CameraAudioCodecMode;            // コーデック   (PC側)
        private Definition        m_nDefinition;                         // VGA
        private DisplayModeSw     m_nDispModeSw;                         // 切替え 
        private RtpProtocolType   m_RtpH264;                             // RTPメソッド(H.264)
        private string            m_pRtspAddUri;                         // アドレス付加(H.264)
        private int               m_nRtspPort;                           // ポート番号(H.264)
        private ResolutionType    m_nResolutionType;                     // 解像度(H.264)
        private int               m_nJpegFooterSize;

        // モデル別音声方式
        private ModelAudioProtocol m_AudioProtocol = ModelAudioProtocol.UNDEFINED;

        // H.264 back check
        private bool m_bStreamDefault = false;

        // H264カメラ化対応
        private MainBodySw        m_nMainBodySw;                         // カメラ 

        //取り込んだ映像の制御方式
        private CameraLiveMode m_CameraLiveMode;                       /**< カメラライブモード */
        private CameraLiveMode m_SetCameraLiveMode;                    /**< カメラライブモード */
        private H264CommState m_H264CommState;                         /**< H.264通信状態 */
        private H264Middle.COMSTATUS m_H264CommErrCode;                /**< H.264エラーコード */
        private H264Middle.COMSTATUS m_H264LogComErrCode;              /**< H.264ログ用エラーコード */
        private IntPtr m_hMsgWnd;
        private int m_nH264CommMaxView;
        private int m_SetWndIdx;                                    // セットWindowインデックス
        private int[] m_anWndIdx = new int[128];                      // Windowインデックス
        private IntPtr[] m_ahDispWnd = new IntPtr[128];               // 画像表示用Window
        private Rectangle[] m_apWndSize = new Rectangle[128];         // Window座標
        private IntPtr m_pLib;                                      // API用バッファ
        // H264用文字列データ
        string m_pTitleStr;                                         // Camera Name
        string m_pErrMsgStr;                                        // エラーメッセージ

        // H264切断後のエラー
        private int m_ML_HangUpError;


        // H264専用スレッド
        private Thread m_pH264Thread;
        private volatile bool m_bH264Running;
        private AutoResetEvent m_pH264TimerEvent;
        private System.Threading.Timer m_pH264Timer;
        private bool m_bH264CommErr;
        private bool m_bH264ErrUpdateThrough;               // H264通信エラー更新フラグスルー
        private bool m_bH264CommErrRetry;                   //H264通信エラー赤色処理フラグ
        private DateTime m_pComDateTime;                    //最後に通信した時刻
        private int m_pH264CommRetryCount;                  //H264通信リトライカウンタ
        private int H264ErrorRetryCount = 5;                 //H264通信エラーまでのリトライ回数
        private DateTime m_pRetryComDateTime;               //最後にリトライを始めた時刻
        private int m_H264ComTimeOut = 5000;                // HTTP以外用通信タイムアウト値
        private int m_H264HTTPComTimeOut = 5000;            // HTTPストリーム用通信タイムアウト値
        private volatile bool m_bRequireH264LiveStart;
        private volatile bool m_bRequireH264LiveStop;
        private volatile bool m_bRequireH264LiveStill;
        private volatile bool m_bRequireH264LiveAddHandle;
        private volatile bool m_bRequireH264LiveDelHandle;
        private volatile bool m_bRequireH264LiveDisable;
        private volatile bool m_bRetH264ThreadSetting;

        private AutoResetEvent m_pH264ThreadRequestEvent;
        private AutoResetEvent m_pH264ThreadSettingEndEvent;
        private bool m_pAudioMute = false;
        private bool m_poldAudioMute = false;
        private bool m_pAudioFocusMute = false;
        private bool m_pLiveStillMode = false;
        private bool m_pLiveDisableMode = false;

        //////////////////////////////////////////////////
        /// 設定情報取得関連

        private volatile bool m_bRequireSaveSetting;
        private volatile bool m_bRequireLoadSetting;
        private volatile bool m_bRetSaveSetting;
        private volatile bool m_bAlarmInvaliditySaveSetting;

        private volatile bool m_bRequireSaveCameraSetting;
        private volatile bool m_bRequireSaveJpegSetting;

        private volatile bool m_bRequireSaveH264Setting;

        private volatile bool m_bRequireLoadCameraSetting;
        private volatile bool m_bRequireLoadJpegSetting;

        private volatile bool m_bRequireLoadH264Setting;

        private volatile bool m_bRequireSaveAudioSetting;
        private volatile bool m_bRequireLoadAudioSetting;

        private AutoResetEvent m_pSettingRequestEvent;
        private AutoResetEvent m_pSettingEndEvent;

        private AlarmSetting m_pAlarmSetting;
        private DateTime m_pSetClockWaitTime;

        #region 送信・受信用通信変数

        // 送信用通信変数
        private DateTime m_dtTriggerTime;               /// トリガ時刻
        private DateTime m_dtLastReceiveReply;          /// 前Receive応答時刻

        private bool m_bEnableAudio = false;                // 音声通信をするかどうかをCameraPanelから受け取る変数
        private bool m_bEnableAudioLiveRec = false;         // ライの時想定してライブ通信をするかどうか
        // ※ライブ画像のポップアップ画面を開いたらtrue, 閉じたらfalse

        private bool m_bSoundBoard = true;                  // カメラパネルから、簡易音声用処理を判別するための変数
        private int m_nAlarmRetryCount = 0;
        // 送信用通信変数
        private Socket m_pClientSocket;                  /// ソケット
        private int m_nAudioPort = -1;                      /// 送信ポート

        private AutoResetEvent responseDataDone;            /// レスポンスデータ取得完了
        private DateTime m_pOldContinueDemandSendTimeUtc;   /// 前回Send要求生成時刻
        private DateTime m_pOldAudioSendTimeUtc;            /// 前回Send要求生成時刻
        private DateTime m_pOldAudioRecieveTimeUtc;         /// 前回Send要求生成時刻
        private MemoryStream m_pAudioBufferStream;

        #endregion

        private DateTime m_SendThreadTime;

        private Thread socketConnectThread;

        /// <summary>
        /// 録音状態
        /// </summary>
        private AudioState m_pAudioState = AudioState.Unconnected;

        private RecvAudioPacketState m_AudioPacketsts = RecvAudioPacketState.NotSendData;

        private object m_pLockObject;          /// ロック用オブジェクト
		private bool m_bAudioRunning;          /// 音声受信中フラグ
        private bool m_bAttestationError;          /// 受信コマンド受付エラー

        private DateTime m_pAttestationTimeUtc;            /// 前回認証要求受信日時

        /// <summary>
        /// 音声が必要かどうか
        /// </summary>
        private bool m_bNeededAudio;
        /// <summary>
        /// 録画が必要かどうか
        /// </summary>
        private bool m_bRecording;
        private bool m_bDisposeRecordEnd;         // Disposeされる時の録画処理
        private int m_nDisposeRecordEndSendCnt;   // Disposeされる時の録画停止送信数
#if !DisableVCHD400_H
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 認証要求（同期型） 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTcr = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声要求（自己同期型・送) 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTcd = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声受信記述（自己同期型・受） 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTdr = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声送信記述（同期型・受） 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTdd = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 キープアライブ 送受信する間の時間 最小
        /// 単位:ms
        /// </summary>
        private int WaitTimeTdk_Min = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 キープアライブ 送受信する間の時間 最大
        /// 単位:ms
        /// </summary>
        private int WaitTimeTdk_Max = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声受信記述（自己同期型・受） 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTddm = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声受信記述（自己同期型・受） 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTdam = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声送信要求 停止 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTcds = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 音声送信要求 継続送信 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTcdd = 0;
        /// <summary>
        /// 企画書「datasocket送受信タイミング」参照 認証処理 送受信する間の時間
        /// 単位:ms
        /// </summary>
        private int WaitTimeTauth = 0;
#endif  //!DisableVCHD400_H

        #region カメラ状態管理(カメラの反応が無い状態を判定するのに使用。主にライブ画像取得処理で変更)

        /// <summary>
        /// バッファ判定値
        /// </summary>
        private int m_nBufferSequence = 0;
        /// <summary>
        /// キャプチャ判定値
        /// </summary>
        private int m_nCaptureSequence = 0;
        /// <summary>
        /// カメラから読み出した画像タイプ
        /// </summary>
        private ImageType m_pNowReceiveType;

        /// <summary>
        /// バッファ状態
        /// </summary>
        private int	m_nBufferIndex = 0; // バッファ選択用カウンタ

        /// <summary>
        /// カメラオーディオインプット設定
        /// </summary>
        private int m_nCameraAudioInput = 3; // LINE4dB対応

        /// <summary>
        /// カメラオーディオアウトプット設定
        /// </summary>
        private bool m_bCameraAudioOutputSet = false;

        /// <summary>
        /// オーディオマイク感度
        /// </summary>
        private int m_nAudioMicSense = 4;

        /// <summary>
        /// オーディオフィルタ設定
        /// </summary>
        private int m_nAudioFilter = 5; // BP1.6k,8k,10kに対応させるため変更

        /// <summary>
        /// オーディオアウトレベル
        /// </summary>
        private int m_nAudioOutLevel = 3;

        /// <summary>
        /// オーディオミュート-Pan,Tilt
        /// </summary>
        private int m_nAudioMutePanTilt = 0;

        /// <summary>
        /// オーディオミュート-Zoom
        /// </summary>
        private int m_nAudioMuteZoom = 0;

        // カメラ状態管理データ
        private int m_nZoomPosition = 0;
        private int m_nConnectLevel  = 0;              // ライブ画像
        private int m_nRemoteAlarm_OnOff = 0;             // ライブ画像
        private int m_nBuffer_sts = 0;					// バッファリングアラーム用状態

        private int m_nPanPosition = 0;              // ライブ画像
        private int m_nTiltPosition = 0;              // ライブ画像
        private int m_nZoomLensPosition = 0;              // ライブ画像

        private int m_nhdZoomPosition = 0;
        private int m_nhdRemoteAlarm_OnOff = 0;             // ライブ画像
        private int m_nhdPanPosition = 0;              // ライブ画像
        private int m_nhdTiltPosition = 0;              // ライブ画像
        private int m_nhdZoomLensPosition = 0;              // ライブ画像
        private bool m_nhdMutez = false;                    /**<ズーム音消しオフの状態で遠隔アラーム通知を受け取ったとき用*/
        private bool m_nhdMutept = false;                   /**<光学ズーム音消しオフの状態で遠隔アラーム通知を受け取ったとき用*/
        #endregion

        // H.264画像画面表示用
        private byte[] m_pH264PauseByteScfImage = null;
        private uint m_pH264PauseImageSize = 0;
        private bool m_pH264PauseImageing = false;
        private Bitmap m_pH264PauseImage = null;
        private int BITMAPCOREHEADER = 26;
        private uint m_pH264PauseMaxSize;

        // H.264設定参照用
        private H264Middle.DCSF_NET_SETTING m_pSetting;
        private H264Middle.OSD_SETTING m_pOsdSetting;

        private DateTime buf_time;
        private ImageUpdateEventHandler m_ImageUpdateHandler;
        private BoardJudgeEventHandler m_BoardJudgeHandler;
        private AlarmSettingUpdateEventHandler m_AlarmSettingUpdateHandler;
        #endregion


        /// <summary>
        /// カメラを作成し、フレーム取得スレッドとH.264スレッドを開始する
        /// </summary>
        /// <param name="id">カメラ番号（0〜）</param>
        public Camera(int id)
        {
            m_nID = id;
            m_pBaseUri = new UriBuilder(Uri.UriSchemeHttp, "");
            m_pCredential = new NetworkCredential(DefaultUserName, "");
            // 設定用の認証情報は画像取得と同じもの（パスワード変更が両方に効く）
            m_pSettingCredential = m_pCredential;
            m_phttpCredential = m_pCredential;
            m_phttpSendCredential = m_pCredential;

            m_pFrameTimerEvent = new AutoResetEvent(false);
            m_pSettingRequestEvent = new AutoResetEvent(false);
            m_pSettingEndEvent = new AutoResetEvent(false);
            m_pH264TimerEvent = new AutoResetEvent(false);
            m_pH264ThreadRequestEvent = new AutoResetEvent(false);
            m_pH264ThreadSettingEndEvent = new AutoResetEvent(false);
            responseDataDone = new AutoResetEvent(false);
            m_pLockObject = new object();

            m_pAlarmSetting = new AlarmSetting3();
            m_strTitle = "";
            m_pPhysicalAddress = "";
            m_pTitleStr = "";
            m_pErrMsgStr = "";
            for (int i = 0; i < m_anWndIdx.Length; i++)
            {
                m_anWndIdx[i] = -1;
            }
            m_SetWndIdx = -1;
            m_pH264PauseMaxSize = (uint)(BITMAPCOREHEADER + 1920 * 1080 * 4);
            m_ML_HangUpError = -1;
            // 送信データなしとみなす時間を過ぎたら、認証／再接続からやり直す
            WaitTimeTcdd = WaitTimeAudioSendNothing;

            m_pLiveTimer = new System.Threading.Timer(new TimerCallback(OnFrameTimer), null, Timeout.Infinite, Timeout.Infinite);
            m_pH264Timer = new System.Threading.Timer(new TimerCallback(OnH264Timer), null, Timeout.Infinite, Timeout.Infinite);

            m_bRunning = true;
            m_pFrameThread = new Thread(new ThreadStart(FrameThreadProc));
            m_pFrameThread.Name = "CameraFrame" + id;
            m_pFrameThread.IsBackground = true;
            m_pFrameThread.Start();

            m_bH264Running = true;
            m_pH264Thread = new Thread(new ThreadStart(H264ThreadProc));
            m_pH264Thread.Name = "CameraH264" + id;
            m_pH264Thread.IsBackground = true;
            m_pH264Thread.Start();
        }

        /// <summary>
        /// 接続先・認証などが変わった後に、接続状態を初期化する
        /// </summary>
        private void ResetStatus()
        {
            m_pCookieContainer = new CookieContainer();
            m_dtLastReceiveReply = DateTime.MinValue;
            m_nConnectLevel = 0;
            m_bCommErr = false;
            m_achByteImage = null;
            connect_sts = ConnectionStatus.Disconnected;
            // 再試行待ちのフレーム取得スレッドを起こす
            m_pSettingRequestEvent.Set();
            RaiseFrameTimerEvent();
        }

        /// <summary>
        /// 現在のレート・有効状態・ライブモードでタイマを設定し直す
        /// </summary>
        private void UpdateTimer()
        {
            if (m_pLiveTimer == null || m_pH264Timer == null)
                return;

            // レートMAXはフレーム取得スレッドが待たずに取得するので、タイマは使わない
            if (m_bEnabled && (int)m_nRate != 0)
                m_pLiveTimer.Change(0, LiveRateValue.GetValue(m_nRate));
            else
                m_pLiveTimer.Change(Timeout.Infinite, Timeout.Infinite);

            if (m_bEnabled && m_CameraLiveMode != CameraLiveMode.Jpeg)
                m_pH264Timer.Change(0, H264TimerInterval);
            else
                m_pH264Timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// 音声の設定が変わった後に、音声の接続を切って初期状態に戻す
        /// </summary>
        private void ResetAudioStatus()
        {
            DisConnect();
            HTTPRecvDisConnect();
            lock (m_pLockObject)
            {
                m_bAttestationError = false;
            }
        }

        /// <summary>
        /// フレーム取得スレッドを止める（待ちを解いてループを終わらせる。
        /// Mono では Thread.Interrupt が待ち以外の場所でも例外を起こすため使わない）
        /// </summary>
        private void ThreadInterrupt()
        {
            m_bRunning = false;
            m_pFrameTimerEvent.Set();
            m_pSettingRequestEvent.Set();
            m_pFrameThread = null;
        }

        /// <summary>
        /// H.264スレッドを止める
        /// </summary>
        private void H264ThreadInterrupt()
        {
            m_bH264Running = false;
            m_pH264TimerEvent.Set();
            m_pH264Thread = null;
        }

        /// <summary>
        /// 音声ソケットを切断する
        /// </summary>
        private void DisConnect()
        {
            lock (m_pLockObject)
            {
                if (m_pClientSocket != null)
                {
                    try
                    {
                        m_pClientSocket.Close();
                    }
                    catch (Exception ex)
                    {
                        LogOut.WriteLine(ex.ToString());
                    }
                    m_pClientSocket = null;
                }
                m_pAudioState = AudioState.Unconnected;
            }
        }

        /// <summary>
        /// 音声ソケット（UDP、カメラの AudioPort）を接続し、送信要求を送る
        /// </summary>
        private void Connect()
        {
            lock (m_pLockObject)
            {
                if (m_pClientSocket != null)
                    return;
                try
                {
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    socket.Connect(Host, AudioPort);
                    byte[] packet = new byte[DemandSendHeaderSize];
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)DemandSendHeaderSize)).CopyTo(packet, 0);
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(ComDemandSend)).CopyTo(packet, 2);
                    socket.Send(packet);
                    m_pClientSocket = socket;
                    m_pAudioState = AudioState.SendDemandDone;
                }
                catch (Exception ex)
                {
                    LogOut.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// 音声ソケットへ送信する
        /// </summary>
        private void SendData(byte[] data)
        {
            try
            {
                m_pClientSocket.Send(data);
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
                DisConnect();
            }
        }

        /// <summary>
        /// 受信認証（ユーザIDとパスワードのハッシュ）を送る
        /// </summary>
        private void SendAttestationData()
        {
            if (m_pClientSocket == null || m_pClientSocket.Connected == false)
                return;

            byte[] packet = new byte[DemandAttestationHeaderSize];
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)DemandAttestationHeaderSize)).CopyTo(packet, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(ComDemandAttestation)).CopyTo(packet, 2);
            GetUserAndPasswordHash(UserName, Password).CopyTo(packet, DemandSendHeaderSize);
            m_pAttestationTimeUtc = DateTime.UtcNow;
            m_pOldAudioSendTimeUtc = DateTime.UtcNow;
            SendData(packet);
            lock (m_pLockObject)
            {
                if (m_pClientSocket != null)
                    m_pAudioState = AudioState.SendAndReceiveDemandDone;
            }
        }

        /// <summary>
        /// 音声送信（HTTP）の接続を開く：post_audio.cgi へのPOSTを開いたままにする
        /// </summary>
        private bool HTTPSendConnect()
        {
            try
            {
                UriBuilder uri;
                lock (m_pBaseUri)
                {
                    uri = new UriBuilder(m_pBaseUri.Uri);
                }
                uri.Path = UriSendAudioSetPath;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri.Uri);
                req.Method = "POST";
                req.PreAuthenticate = true;
                req.Credentials = m_phttpSendCredential;
                req.ContentType = "application/octet-stream";
                req.SendChunked = true;
                req.AllowWriteStreamBuffering = false;
                req.Timeout = SettingHttpTimeout;
                req.Proxy = m_bProxyEnabled ? m_webproxy : System.Net.GlobalProxySelection.GetEmptyWebProxy();
                m_httpSendStream = req.GetRequestStream();
                m_httpSendCon = req;
                m_pOldAudioSendTimeUtc = DateTime.UtcNow;
                return true;
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
                m_httpSendCon = null;
                m_httpSendStream = null;
                return false;
            }
        }

        /// <summary>
        /// 音声送信（HTTP）の接続へ書き込む
        /// </summary>
        private void HttpSendData(byte[] data)
        {
            try
            {
                m_httpSendStream.Write(data, 0, data.Length);
                m_httpSendStream.Flush();
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
                HTTPSendDisConnect();
            }
        }

        /// <summary>
        /// 音声送信（HTTP）の接続を閉じる
        /// </summary>
        private void HTTPSendDisConnect()
        {
            HttpWebRequest req = m_httpSendCon;
            m_httpSendCon = null;
            try
            {
                if (m_httpSendStream != null)
                    m_httpSendStream.Close();
                if (req != null)
                {
                    m_phttpSendRes = (HttpWebResponse)req.GetResponse();
                    m_phttpSendRes.Close();
                }
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
            }
            m_httpSendStream = null;
            m_phttpSendRes = null;
        }

        /// <summary>
        /// 音声受信（HTTP）の接続を閉じる
        /// </summary>
        private void HTTPRecvDisConnect()
        {
            try
            {
                if (m_httpRecvStream != null)
                    m_httpRecvStream.Close();
                if (m_phttpRecvRes != null)
                    m_phttpRecvRes.Close();
                if (m_httpRecvCon != null)
                    m_httpRecvCon.Abort();
            }
            catch (Exception ex)
            {
                LogOut.WriteLine(ex.ToString());
            }
            m_httpRecvStream = null;
            m_phttpRecvRes = null;
            m_httpRecvCon = null;
        }

        public void Dispose()
        {
            // バックボードに録画停止コマンド送信
            if (this.CameraModel == CameraModel.VCC_HD4000 || this.CameraModel == CameraModel.VCC_HD2500)
            {
                if (m_bRecording)
                {
                    m_bDisposeRecordEnd = true;  // Dispose時のバックボードに録画停止コマンド送信フラグON
                    while (true)
                    {
                        RaiseFrameTimerEvent();
                        System.Threading.Thread.Sleep(10);
                        if (m_nDisposeRecordEndSendCnt >= 2 || m_bCommErr)
                            break;
                    }
                }
            }
            if (m_pLiveTimer != null)
            {
                m_pLiveTimer.Dispose();
                m_pLiveTimer = null;
            }
            if (m_pAlarmTimer != null)
            {
                m_pAlarmTimer.Dispose();
                m_pAlarmTimer = null;
            }
            if (m_pH264Timer != null)
            {
                m_pH264Timer.Dispose();
                m_pH264Timer = null;
            }
            DisConnect();

            m_bAudioRunning = false;

            HTTPRecvDisConnect();
            HTTPSendDisConnect();

            m_bH264Running = false;
            m_pH264TimerEvent.Set();
            m_pH264ThreadRequestEvent.Set();
            if (m_pH264PauseImage != null)
            {
                H264ImageClear();
            }
            if (m_pH264PauseByteScfImage != null)
            {
                m_pH264PauseByteScfImage = null;
            }

            m_bRunning = false;
            m_pFrameTimerEvent.Set();

            m_pSettingEndEvent.Set();
            lock (this)
            {
                if (m_pFrameThread != null)
                {
                    ThreadInterrupt();
                }
                if (m_pH264Thread != null)
                {
                    H264ThreadInterrupt();
                }
            }

            // H264終了処理
            if (m_pLib != IntPtr.Zero)
            {
                H264Middle.APIDispose(m_pLib);
                m_pLib = IntPtr.Zero;
            }

            GC.SuppressFinalize(this);
        }

        public int ID
        {
            get
            {
                return m_nID;
            }
        }

        public Image Image
        {
            get
            {
                if (m_achByteImage == null)
                {
                    return null;
                }

                // GDI+ needs its source stream kept open for the life of a Bitmap, so it is not
                // disposed here.
                MemoryStream body = new MemoryStream(m_achByteImage);
                return new Bitmap(body);
            }
        }

        public byte[] ByteImage
        {
            get
            {
                return m_achByteImage;
            }
        }

        public string Host
        {
            get
            {
                return m_pBaseUri.Host;
            }
            set
            {
                if (value != m_pBaseUri.Host)
                {
                    lock (this)
                    {
                        m_pBaseUri.Host = value;
                        try
                        {
                            ResetStatus();
                            UpdateTimer();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

        public bool UseSSL
        {
            get
            {
                return m_bUseSSL;
            }
            set
            {
                if (value != m_bUseSSL)
                {
                    lock (this)
                    {
                        m_bUseSSL = value;
                        string scheme = !m_bUseSSL ? Uri.UriSchemeHttp : Uri.UriSchemeHttps;
                        m_pBaseUri.Scheme = scheme;
                        try
                        {
                            ResetStatus();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

        public int Port
        {
            get
            {
                return m_pBaseUri.Port;
            }
            set
            {
                if (value != m_pBaseUri.Port)
                {
                    lock (this)
                    {
                        m_pBaseUri.Port = value;
                        ResetStatus();
                    }
                }
            }
        }

        public string UserName
        {
            get
            {
                return m_pCredential.UserName;
            }
            set
            {
                if (value != m_pCredential.UserName)
                {
                    lock (this)
                    {
                        m_pCredential.UserName = value;
                        try
                        {
                            ResetStatus();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

        public string Password
        {
            get
            {
                return m_pCredential.Password;
            }
            set
            {
                if (value != m_pCredential.Password)
                {
                    lock (this)
                    {
                        m_pCredential.Password = value;
                        try
                        {
                            ResetStatus();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                if (value != m_bEnabled)
                {
                    lock (this)
                    {
                        try
                        {
                            if (!value)
                            {
                                // バックボードに録画停止コマンド送信
                                if (this.CameraModel == CameraModel.VCC_HD4000 || this.CameraModel == CameraModel.VCC_HD2500)
                                {
                                    if (m_bRecording)
                                    {
                                        m_bDisposeRecordEnd = true;  // Dispose時のバックボードに録画停止コマンド送信フラグON
                                        while (true)
                                        {
                                            RaiseFrameTimerEvent();
                                            System.Threading.Thread.Sleep(10);
                                            if (m_nDisposeRecordEndSendCnt >= 2 || m_bCommErr)
                                                break;
                                        }
                                    }
                                }
                            }

                            m_bEnabled = value;
                            if (m_bEnabled)
                            {
                                // バックボードに録画停止コマンド送信
                                if (this.CameraModel == CameraModel.VCC_HD4000 || this.CameraModel == CameraModel.VCC_HD2500)
                                {
                                    m_bDisposeRecordEnd = false;
                                    m_nDisposeRecordEndSendCnt = 0;
                                    m_bRecording = false;
                                }
                            }
                            if (m_bEnabled)
                            {
                                RaiseFrameTimerEvent();
                            }
                            else
                            {
                                ResetStatus();
                                if (m_H264CommState == H264CommState.Live)
                                {
                                    H264LiveDisable(true);
                                }
                            }
                            UpdateTimer();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }
        public bool AlarmEnable
        {
            get
            {
                return m_pAlarmSetting.Enabled;
            }
            set
            {
                if (m_pAlarmSetting.Enabled != value)
                {
                    // ここでAlarmを処理して良いのはこのクラスのタイマ制御部分だけ
                    // 決して他のスレッドからAlarmSetting.Enableをいじってはならない
                    m_pAlarmSetting.Enabled = value;
                    UpdateTimer();
                }
            }
        }
        public bool CommErrFlag
        {
            get
            {
                return m_bCommErr;
            }
        }
        public bool H264CommErrFlag
        {
            get
            {
                return m_bH264CommErr;
            }
        }

        public bool H264CommErrRetryFlag
        {
            get
            {
                return m_bH264CommErrRetry;
            }
        }
        public LiveRate Rate
        {
            get
            {
                return m_nRate;
            }
            set
            {
                if (value != m_nRate)
                {
                    m_nRate = value;
                    UpdateTimer();
                }
            }
        }
        public LiveRateH264 RateH264
        {
            get
            {
                return m_nRateH264;
            }
            set
            {
                if (value != m_nRateH264)
                {
                        m_nRateH264 = value;
                }
            }
        }
        public Quality Quality
        {
            get
            {
                return m_nLiveQuality;
            }
            set
            {
                if (value != m_nLiveQuality)
                {
                    m_nLiveQuality = value;
                }
            }
        }
        public Quality QualityH264
        {
            get
            {
                return m_nLiveQualityH264;
            }
            set
            {
                if (value != m_nLiveQualityH264)
                {
                        m_nLiveQualityH264 = value;
                }
            }
        }
        public Quality RecordQuality
        {
            get
            {
                return m_pAlarmSetting.Quality;
            }
            set
            {
                if (value != m_pAlarmSetting.Quality)
                {
                    // ここでAlarmSetting.Qualityを処理して良いのはこのクラスのタイマ制御部分だけ
                    // 決して他のスレッドからAlarmSetting.Qualityをいじってはならない
                    m_pAlarmSetting.Quality = value;
                }
            }
        }

        public Bitmap H264PauseImage
        {
            get
            {
                if (m_pH264PauseImage != null)
                {
                    return m_pH264PauseImage;
                }
                return null;
            }
        }
        
        public ModelAudioProtocol AudioProtocol
        {
            get
            {
                return m_AudioProtocol;
            }
            set
            {
                if (value != m_AudioProtocol)
                {
                    m_AudioProtocol = value;
                }
            }
        }

        public int LiveResolution
        {
            get
            {
                return m_nLiveResolution;
            }
            set
            {
                if (value != m_nLiveResolution)
                {
                    m_nLiveResolution = value;
                }
            }
        }
        public int RecordResolution
        {
            get
            {
                if (ImageMode == ImageMode.VGA)
                {
                    return (int)m_pAlarmSetting.ResolutionNTSC;
                }
                else
                {
                    return (int)m_pAlarmSetting.ResolutionPAL;
                }
            }
            set
            {
                if (ImageMode == ImageMode.VGA)
                {
                    if (m_pAlarmSetting.ResolutionNTSC != (RecordResolutionNTSC)value)
                    {
                        // ここでAlarmSetting.ResolutionNTSCを処理してよいのは、このクラスの内部だけ
                        // 決して他のスレッドからAlarmSetting.ResolutionNTSCをいじってはならない
                        m_pAlarmSetting.ResolutionNTSC = (RecordResolutionNTSC)value;
                    }
                }
                else
                {
                    if (m_pAlarmSetting.ResolutionPAL != (RecordResolutionPAL)value)
                    {
                        // ここでAlarmSetting.ResolutionPALを処理してよいのは、このクラスの内部だけ
                        // 決して他のスレッドからAlarmSetting.ResolutionPALをいじってはならない
                        m_pAlarmSetting.ResolutionPAL = (RecordResolutionPAL)value;
                    }
                }
            }
        }

        public int LiveResolutionH264
        {
            get
            {
                return m_nLiveResolutionH264;
            }
            set
            {
                if (value != m_nLiveResolutionH264)
                {
                        m_nLiveResolutionH264 = value;
                }
            }
        }

        public string Title
        {
            get
            {
                return m_strTitle;
            }
            set
            {
                if (value != m_strTitle)
                {
                    lock (this)
                    {
                        m_strTitle = value;
                    }
                }
            }
        }
        public ImageMode ImageMode
        {
            get
            {
                return m_pImageMode;
            }
            set
            {
                m_pImageMode = value;
            }
        }

        public bool ProxyEnabled
        {
            get
            {
                return m_bProxyEnabled;
            }
            set
            {
                if (value != m_bProxyEnabled)
                {
                    lock (this)
                    {
                        m_bProxyEnabled = value;
                        try
                        {
                            ResetStatus();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

        public IWebProxy Proxy
        {
            get
            {
                return m_webproxy;
            }
            set
            {
                lock (this)
                {
                    m_webproxy = value;
                    try
                    {
                        ResetStatus();
                    }
                    catch (Exception exception)
                    {
                        LogOut.WriteLine(exception.ToString());
                    }
                }
            }
        }

        public string PhysicalAddress
        {
            get
            {
                if (m_pPhysicalAddress.Equals(""))
                {
                    LoadMacAddressFromCamera();
                }
                return m_pPhysicalAddress;
            }
        }

        public CameraModel CameraModel
        {
            get
            {
                return m_pCameraModel;
            }
            set
            {
                m_pCameraModel = value;
            }
        }

        public CameraModelCodec CameraModelCodec
        {
            get
            {
                return m_pCameraModelCodec;
            }
            set
            {
                if (m_pCameraModelCodec != value)
                {
                    lock (this)
                    {
                        m_pCameraModelCodec = value;
                        try
                        {
                            ResetStatus();
                            UpdateTimer();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }

                if (m_H264CommState ==  H264CommState.Live || m_H264CommState == H264CommState.Still || m_H264CommState == H264CommState.Disable)
                {
                    if (m_pCameraModelCodec == CameraModelCodec.JPEGONLY)
                    {
                        H264LiveStop(-1);
                    }
                }
                else
                {
                    if (m_pCameraModelCodec == CameraModelCodec.JPEGONLY)
                    {
                        m_CameraLiveMode = CameraLiveMode.Jpeg;
                    }
                }
            }
        }

        public CameraJpegFooterStatus CameraJpegFooterStatus
        {
            get
            {
                return m_pCameraJpegFooterStatus;
            }
            set
            {
                if (m_pCameraJpegFooterStatus != value)
                {
                    lock (this)
                    {
                        m_pCameraJpegFooterStatus = value;
                    }
                }
            }
        }
        public AudioSamplingHz PC2CameraAudioHz
        {
            get
            {
                return m_pPC2CameraAudioHz;
            }
            set
            {
                if (m_pPC2CameraAudioHz != value)
                {
                    lock (this)
                    {
                        m_pPC2CameraAudioHz = value;
                    }
                }
            }
        }
        public AudioBitNum PC2CameraAudioBitNum
        {
            get
            {
                return m_pPC2CameraAudioBitNum;
            }
            set
            {
                if (m_pPC2CameraAudioBitNum != value)
                {
                    lock (this)
                    {
                        m_pPC2CameraAudioBitNum = value;
                    }
                }
            }
        }
        public AudioCodecMode PC2CameraAudioCodecMode
        {
            get
            {
                return m_pPC2CameraAudioCodecMode;
            }
            set
            {
                if (m_pPC2CameraAudioCodecMode != value)
                {
                    lock (this)
                    {
                        m_pPC2CameraAudioCodecMode = value;
                    }
                }
            }
        }
        public ProtocolH264 ProtocolH264
        {
            get
            {
                return m_pProtocolH264;
            }
            set
            {
                if (m_pProtocolH264 != value)
                {
                    lock (this)
                    {
                        m_pProtocolH264 = value;
                    }
                }
            }
        }
        public int UniPortH264
        {
            get
            {
                return m_pUniPortH264;
            }
            set
            {
                if (m_pUniPortH264 != value)
                {
                    lock (this)
                    {
                        m_pUniPortH264 = value;
                    }
                }
            }
        }
        public RtpProtocolType RtpSetH264
        {
            get
            {
                return m_RtpH264;
            }
            set
            {
                if (m_RtpH264 != value)
                {
                    lock (this)
                    {
                        m_RtpH264 = value;
                    }
                }
            }
        }
        public int RtspSetPort
        {
            get
            {
                return m_nRtspPort;
            }
            set
            {
                if (m_nRtspPort != value)
                {
                    lock (this)
                    {
                        m_nRtspPort = value;
                    }
                }
            }
        }
        public string RtspSetUri
        {
            get
            {
                return m_pRtspAddUri;
            }
            set
            {
                if (m_pRtspAddUri != value)
                {
                    lock (this)
                    {
                        m_pRtspAddUri = value;
                    }
                }
            }
        }


        public bool StreamDefault
        {
            get
            {
                return m_bStreamDefault;
            }
            set
            {
                if (m_bStreamDefault != value)
                {
                    m_bStreamDefault = value;
                }
            }
        }

        public bool MultiSetH264
        {
            get
            {
                return m_bMultiSetH264;
            }
            set
            {
                if (m_bMultiSetH264 != value)
                {
                    lock (this)
                    {
                        m_bMultiSetH264 = value;
                    }
                }
                if (m_bMultiSetH264 == false)
                {
                    if (m_pCameraModelCodec != CameraModelCodec.JPEGONLY)
                    {
                        if (this.CameraLiveMode == CameraLiveMode.H264Multicast)
                        {
                            if (m_H264CommState == H264CommState.Live || m_H264CommState == H264CommState.Still || m_H264CommState == H264CommState.Disable)
                            {
                                H264LiveStop(-1);
                            }
                            else
                            {
                                m_CameraLiveMode = CameraLiveMode.Jpeg;
                            }
                        }
                    }
                }
            }
        }

        public string MultiAddressH264
        {
            get
            {
                return m_pMultiAddressH264;
            }
            set
            {
                if (m_pMultiAddressH264 != value)
                {
                    lock (this)
                    {
                        m_pMultiAddressH264 = value;
                    }
                }
            }
        }

        public int MultiPortH264
        {
            get
            {
                return m_pMultiPortH264;
            }
            set
            {
                if (m_pMultiPortH264 != value)
                {
                    lock (this)
                    {
                        m_pMultiPortH264 = value;
                    }
                }
            }
        }

        public bool DFFCSet
        {
            get
            {
                return m_bDFFCSet;
            }
            set
            {
                if (m_bDFFCSet != value)
                {
                    lock (this)
                    {
                        m_bDFFCSet = value;
                    }
                }
            }
        }
        
        public CameraLiveMode CameraLiveMode
        {
            get
            {
                return m_CameraLiveMode;
            }
            set
            {
                if (m_CameraLiveMode != value)
                {
                    lock (this)
                    {
                        try
                        {
                            if (m_pCameraModelCodec == CameraModelCodec.JPEGONLY)
                            {
                                m_CameraLiveMode = CameraLiveMode.Jpeg;
                            }
                            else
                            {
                                m_CameraLiveMode = value;
                                if (m_CameraLiveMode == CameraLiveMode.Jpeg)
                                {
                                    ResetStatus();
                                }
                                else
                                {
                                    RaiseH264TimerEvent();
                                }
                            }
                            UpdateTimer();
                        }
                        catch (Exception exception)
                        {
                            LogOut.WriteLine(exception.ToString());
                        }
                    }
                }
            }
        }

    }

}
