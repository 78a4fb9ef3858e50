/*
 * Plays two audio streams through DirectSound: a main list fed by camera audio and a sub list fed
 * by capture audio. Each stream has one buffer at the base sample rate for X1 speed and one at
 * double the rate for X3 speed. Each buffer is a ring of four 5900-byte quarters whose position
 * notifications wake a dedicated thread, which writes the head packet of its list into the next
 * quarter. AddAudioData queues packets and restarts stopped buffers, ViewImageTimeUpdate lets
 * PlayAudio hold back audio running ahead of the video, and Dispose stops the threads and buffers
 * before releasing the device.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectSound;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport{
	/// <summary>
	/// サウンド再生
	/// </summary>
    public partial class PlaySound :IDisposable
    {
        /// <summary>
        /// Indexes the four notification events of a buffer. The value returned by WaitAny is cast
        /// straight to this type, so the order must match the event array and the quarter in which
        /// each notification sits.
        /// </summary>
        public enum EventSignal
        {
            OffsetStart = 0,
            OffsetSecond,
            OffsetThird,
            OffsetEnd
        }
        /// <summary>
        /// Number of quarters per buffer and of notification positions; the buffer size is
        /// NotifySize times this value.
        /// </summary>
        private const int NumberRecordNotifications = 4;
        private WaveFormat m_pWaveFormat = null;
        private BufferDescription m_desc = null;
        private Control m_pOwnerCtr = null;
        private Device m_pDevice = null;
        /// <summary>
        /// Main and Sub play at the base rate for X1, while Main2 and Sub2 are created with the
        /// doubled rate for X3. Main and Main2 both read the main list, and Sub and Sub2 both read
        /// the sub list.
        /// </summary>
        private SecondaryBuffer secondaryBufferMain = null;
        private SecondaryBuffer secondaryBufferSub = null;
        private SecondaryBuffer secondaryBufferMain2 = null;
        private SecondaryBuffer secondaryBufferSub2 = null;
        /// <summary>
        /// Last notification index seen by each buffer's thread. AddAudioData, PlayStart and
        /// Dispose set the event one after it, wrapping from 3 to 0, to wake the waiting thread.
        /// </summary>
        private EventSignal nowEventSignalPositionMain;
        private EventSignal nowEventSignalPositionSub;
        private EventSignal nowEventSignalPositionMain2;
        private EventSignal nowEventSignalPositionSub2;
        /// <summary>
        /// One quarter of zero bytes, used both as queued lead-in silence and as the data written
        /// when audio must not play yet. Its 5900-byte length is what PlayAudio treats as a silent
        /// packet.
        /// </summary>
        private byte[] SilentAudioData = new byte[5900];
        /// <summary>
        /// Queued packets, oldest first. Each list is locked on itself when touched and is shared
        /// by the X1 and X3 buffers of its stream.
        /// </summary>
        private ArrayList m_pAudioDataListMain = new ArrayList();
        private ArrayList m_pAudioDataListSub = new ArrayList();
        /// <summary>
        /// Notify objects attached to each buffer; they register the notification offsets with
        /// DirectSound.
        /// </summary>
        private Notify applicationNotifyMain = null;
        private Notify applicationNotifySub = null;
        private Notify applicationNotifyMain2 = null;
        private Notify applicationNotifySub2 = null; 
        /// <summary>
        /// One thread per buffer, created once and started when its notifications are set up.
        /// </summary>
        private Thread NotifyThreadMain = null;
        private Thread NotifyThreadSub = null;
        private Thread NotifyThreadMain2 = null;
        private Thread NotifyThreadSub2 = null;
        /// <summary>
        /// Notification offsets and event handles handed to DirectSound, one entry per quarter.
        /// </summary>
        private BufferPositionNotify[] PositionNotifyMain = null;
        private BufferPositionNotify[] PositionNotifySub = null;
        private BufferPositionNotify[] PositionNotifyMain2 = null;
        private BufferPositionNotify[] PositionNotifySub2 = null;
        /// <summary>
        /// Four auto-reset events per buffer, one per quarter, whose handles DirectSound signals as
        /// the play cursor passes each notification offset.
        /// </summary>
        private AutoResetEvent[] NotificationEventMain = null;
        private AutoResetEvent[] NotificationEventSub = null;
        private AutoResetEvent[] NotificationEventMain2 = null;
        private AutoResetEvent[] NotificationEventSub2 = null;
        /// <summary>
        /// 再生中か
        /// </summary>
        private bool Playing = false;
        /// <summary>
        /// Bytes per quarter. It is set in CreateBufferDescription and is needed by
        /// InitNotifications to place the notification offsets.
        /// </summary>
        private int NotifySize = 0;
        /// <summary>
        /// Starts true so that Dispose, including the call from the finalizer, does nothing unless
        /// InitPlaySound ran to its end.
        /// </summary>
        private bool m_bDisposed = true;
        /// <summary>
        /// How many bytes before the end of each quarter its notification fires, which gives the
        /// thread that much lead to fill the next quarter. It may be overridden from the
        /// application settings.
        /// </summary>
        private int FrontLoadingOfNotification = 2000;
        /// <summary>
        /// When more than this many packets are queued, the list is cleared before the next packet
        /// is added.
        /// </summary>
        private int AudioDataAllowanceCount = 4;
        /// <summary>
        /// Number of silent quarters placed ahead of the data when a stopped buffer is restarted.
        /// </summary>
        private int StartingSilentInsertCount = 2;
        //
        // ｶﾒﾗ時刻の同期用
        //
        private DateTime m_pImagePacketTimeUtc = DateTime.MinValue;
        /// <summary>
        /// Written together with the packet time under m_pAudioLock. If either time is MinValue,
        /// PlayAudio skips the audio-to-video check.
        /// </summary>
        private DateTime m_pImageViewTimeUtc  = DateTime.MinValue;
        /// <summary>
        /// Guards the two sync times, which ViewImageTimeUpdate writes and the playback threads
        /// read.
        /// </summary>
        private Object m_pAudioLock = new Object();
        //
        // 再生中の再生速度
        //
        private PlaySpeed m_pPlaySpeedNow = PlaySpeed.X1;
        /// <summary>
        /// Last seen isBufferingAlarm flag; a change in it resets the sync time.
        /// </summary>
        private bool m_bBufferAudio = false;
        //
        // Audio フォーマット
        //
        private AudioSamplingHz m_nAudioSampling = AudioSamplingHz.AUDIO_SAMPLING_16K;
        private AudioBitNum m_nAudioBitNum = AudioBitNum.AUDIO_BITNUM_16BIT;
        /// <summary>
        /// フォーマット
        /// </summary>
        public WaveFormat WavFormat
        {
            get { return m_pWaveFormat; }
            set { m_pWaveFormat = value; }
        }
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <param name="ctr"></param>
        public PlaySound( Control ctr )
        {
            InitPlaySound( ctr, AudioSamplingHz.AUDIO_SAMPLING_16K, AudioBitNum.AUDIO_BITNUM_16BIT );
        }
        /// <summary>
        /// フォーマット一定指定コンストラクタ
        /// </summary>
        /// <param name="ctr"></param>
        /// <param name="sampling"></param>
        /// <param name="bitnum"></param>
        public PlaySound( Control ctr , AudioSamplingHz sampling , AudioBitNum bitnum )
        {
            InitPlaySound( ctr, sampling, bitnum );
        }
        /// <summary>
        /// Order matters here. Settings are loaded before InitNotifications reads
        /// FrontLoadingOfNotification, and the format and description exist before any buffer.
        /// Playing is set before the threads start because their loops exit as soon as it is false.
        /// </summary>
        private void InitPlaySound( Control ctr, AudioSamplingHz sampling, AudioBitNum bitnum )
        {
            LoadDynamicSettings();
            m_pOwnerCtr = ctr;
            m_nAudioSampling = sampling;
            m_nAudioBitNum = bitnum;
            CreateDefaultWaveFormat( );
            CreateDevice();
            CreateBufferDescription();
            Playing = true;
            // Both base-rate buffers are created from the description while it still holds the
            // base-rate format.
            secondaryBufferMain = new SecondaryBuffer( m_desc , m_pDevice );
            secondaryBufferSub = new SecondaryBuffer( m_desc, m_pDevice );
            InitNotificationsMain( );
            InitNotificationsSub( );
            // Must come last among the buffers because it rewrites m_pWaveFormat and m_desc.Format
            // to the doubled rate.
            CreateFastPlaySecondaryBuffer( );
            m_bDisposed = false;
        }
        /// <summary>
        /// ﾃﾞｽﾄﾗｸﾀ
        /// </summary>
        ~PlaySound( )
        {
            // Releases the DirectSound objects if Dispose was never called; the flag check in
            // Dispose makes any later call return at once.
            Dispose( );
        }
        /// <summary>
        /// ﾘｿｰｽ解放
        /// </summary>
        /// <remarks>
        /// ﾒﾓﾘ破壊対策
        /// </remarks>
        public void Dispose( )
        {
            // Setting the flag first also makes AddAudioData return early from now on.
            if ( m_bDisposed ) return;
            m_bDisposed = true;
            // Takes the same lock as PlayStop, so a stop cannot run part-way through the release.
            lock ( this )
            {
                // Cleared before the buffers are released, so each woken thread leaves its loop
                // after its current pass.
                Playing = false;
                DisposeSecondaryBuffer( secondaryBufferMain, ref nowEventSignalPositionMain, ref NotificationEventMain );
                //----------------------------------------------------------------------
                // 両方Dispose実施した後にデバイスを破壊すること 
                //----------------------------------------------------------------------
                DisposeSecondaryBuffer( secondaryBufferMain2, ref nowEventSignalPositionMain2, ref NotificationEventMain2);
                DisposeSecondaryBuffer( secondaryBufferSub, ref nowEventSignalPositionSub, ref NotificationEventSub );
                DisposeSecondaryBuffer( secondaryBufferSub2, ref nowEventSignalPositionSub2, ref NotificationEventSub2 );
                if (null != m_pDevice)
                {
                    lock (m_pDevice)
                    {
                        m_pDevice.Dispose();
                        m_pDevice = null;
                    }
                }
                if (null != m_desc)
                {
                    lock (m_desc)
                    {
                        m_desc.Dispose();
                        m_desc = null;
                    }
                }
            }
            GC.SuppressFinalize(this);
        }
        //----------------------------------------------------------------------
        // セカンダリバッファリソース解放
        //----------------------------------------------------------------------
        private void DisposeSecondaryBuffer(SecondaryBuffer secondaryBuffer, 
                                            ref EventSignal eventSignal, 
                                            ref AutoResetEvent[] autoResetEvent )
        {
            //----------------------------------------------------------------------
            // DirectSound.SecondaryBuffer.Disposeと再生スレッドが混線しない様に
            // Threadが止まっている方へ引き込む 
            //----------------------------------------------------------------------
            int now = (int)eventSignal + 1;
            // Example: if the thread last saw OffsetEnd (3), now becomes 4 and wraps to
            // OffsetStart (0).
            if(NumberRecordNotifications <= now) now = (int)EventSignal.OffsetStart;
            // Wakes the thread blocked in WaitAny, so it runs one more pass, finds Playing false
            // and leaves its loop.
            autoResetEvent[now].Set();
			//----------------------------------------------------------------------
            // Dispose
            //----------------------------------------------------------------------
            if (null != secondaryBuffer)
            {
                // Holding the buffer's lock makes this wait for any PlayAudio or PlayStop that is
                // using the buffer; those methods check Disposed once they get the lock.
                lock (secondaryBuffer)
                {
                    secondaryBuffer.Dispose();
                    secondaryBuffer = null;
                }
            }
        }
        /// <summary>
        /// 破棄されているか
        /// </summary>
        public bool Disposed
        {
            get { return m_bDisposed; }
        }
        /// <summary>
        /// サンプリング値
        /// </summary>
        public AudioSamplingHz AudioSampling
        {
            get { return m_nAudioSampling; }
        }
        /// <summary>
        /// ビット数
        /// </summary>
        public AudioBitNum AudioBitNum
        {
            get { return m_nAudioBitNum; }
        }
        /// <summary>
        /// デバイス生成と協調レベル設定
        /// </summary>
        private void CreateDevice( )
        {
            m_pDevice = new Device( );
            //----------------------------------------------------------------------
            // DSSCL_PRIORITY (SonyEricsonのが対応してないらしい)。
            //----------------------------------------------------------------------
            m_pDevice.SetCooperativeLevel( m_pOwnerCtr, CooperativeLevel.Normal );
        }
        private void CreateBufferDescription( )
        {
	        // One quarter holds exactly one 5900-byte payload, the same size PlayAudio copies out
	        // of each packet.
	        NotifySize					= 5900;//VASW50_録音音ﾃﾞｰﾀｻｲｽﾞと同等に
            m_desc						= new BufferDescription( m_pWaveFormat );
			m_desc.ControlPositionNotify = true;
			m_desc.GlobalFocus = false;
			// Four quarters of 5900 bytes give 23600 bytes in all.
			m_desc.BufferBytes			= NotifySize * NumberRecordNotifications;//バイト数はNotifySizeの4倍
                                                                                 //※NumberRecordNotificationsは定数で4
            m_desc.LocateInSoftware		= true;//ハードウェアでのサウンドの再生能力の影響はありません。
        }
        /// <summary>
        /// 速いほうのサンプリングのベースで使用するためのバッファを作成
        /// </summary>
        private void CreateFastPlaySecondaryBuffer( )
        {
            // Doubles the sample rate so X3 audio plays twice as fast. If the lookup gives 16000,
            // the buffers run at 32000 samples per second.
            m_pWaveFormat.SamplesPerSecond = AudioInfoValue.GetValue( m_nAudioSampling ) * 2;
            // Keeps bytes per second consistent with the new rate; for example, 32000 times a
            // block align of 2 gives 64000.
            m_pWaveFormat.AverageBytesPerSecond = m_pWaveFormat.SamplesPerSecond * m_pWaveFormat.BlockAlign;
            // The description is reused, so BufferBytes and the notification setting stay the
            // same. m_pWaveFormat keeps the doubled rate afterwards, and that is what WavFormat
            // then returns.
            m_desc.Format = m_pWaveFormat;
            secondaryBufferMain2 = new SecondaryBuffer( m_desc, m_pDevice );
            secondaryBufferSub2 = new SecondaryBuffer( m_desc, m_pDevice );
            InitNotificationsMain2( );
            InitNotificationsSub2( );
        }
        private void InitNotificationsMain( )
        {
            // The thread is created only once; InitNotifications starts it.
            if (null == NotifyThreadMain)
            {
                NotifyThreadMain =
                    new Thread(new ThreadStart(PlayAudioMainThread));
                NotifyThreadMain.IsBackground = true;
                NotifyThreadMain.Name = "PlayAudioThreadMain";
                NotifyThreadMain.Priority = ThreadPriority.Highest;
            }
            // The out arguments bind straight to the fields, so the event array is in place before
            // the thread that waits on it starts.
            InitNotifications( secondaryBufferMain, out NotificationEventMain, out PositionNotifyMain, out applicationNotifyMain, NotifyThreadMain );
        }
        private void InitNotificationsMain2( )
        {
            if (null == NotifyThreadMain2)
            {
                NotifyThreadMain2 =
                    new Thread(new ThreadStart(PlayAudioMainThread2));
                NotifyThreadMain2.IsBackground = true;
                NotifyThreadMain2.Name = "PlayAudioThreadMain2";
                NotifyThreadMain2.Priority = ThreadPriority.Highest;
            }
            InitNotifications( secondaryBufferMain2, out NotificationEventMain2, out PositionNotifyMain2, out applicationNotifyMain2, NotifyThreadMain2 );
        }
        private void InitNotificationsSub( )
        {
            if (null == NotifyThreadSub)
            {
                NotifyThreadSub =
                    new Thread(new ThreadStart(PlayAudioSubThread));
                NotifyThreadSub.IsBackground = true;
                NotifyThreadSub.Name = "PlayAudioThreadSub";
                NotifyThreadSub.Priority = ThreadPriority.Highest;
            }
            InitNotifications( secondaryBufferSub, out NotificationEventSub, out PositionNotifySub, out applicationNotifySub, NotifyThreadSub );
        }
        private void InitNotificationsSub2( )
        {
            if (null == NotifyThreadSub2)
            {
                NotifyThreadSub2 =
                    new Thread(new ThreadStart(PlayAudioSubThread2));
                NotifyThreadSub2.IsBackground = true;
                NotifyThreadSub2.Name = "PlayAudioThreadSub2";
                NotifyThreadSub2.Priority = ThreadPriority.Highest;
            }
            InitNotifications( secondaryBufferSub2, out NotificationEventSub2, out PositionNotifySub2, out applicationNotifySub2, NotifyThreadSub2 );
        }
        /// <summary>
        /// Builds four events, starts the buffer's thread, then registers one notification per
        /// quarter with DirectSound. Throws if the buffer is missing.
        /// </summary>
        private void InitNotifications( SecondaryBuffer secondaryBuffer,
                                        out AutoResetEvent[] NotificationEvent,
                                        out BufferPositionNotify[] PositionNotify,
                                        out Notify applicationNotify,
                                        Thread NotifyThread )
        {
            if ( null == secondaryBuffer )
                throw new NullReferenceException( );
            // For larger buffers, you might want more than just 2 notifications in a buffer
            NotificationEvent = new AutoResetEvent[4];
            for ( int i = 0 ; i < NotificationEvent.Length ; ++i )
                NotificationEvent[i] = new AutoResetEvent( false );
            // The thread blocks in WaitAny on events that already exist, so starting it before the
            // positions are registered only means it waits until playback begins.
            NotifyThread.Start( );
            PositionNotify = new BufferPositionNotify[NumberRecordNotifications];
            for ( int i = 0 ; i < NumberRecordNotifications; ++i )
            {
                // Places notification i FrontLoadingOfNotification bytes before the end of quarter
                // i. With 5900 and 2000, the offsets are 3900, 9800, 15700 and 21600.
                PositionNotify[i].Offset = NotifySize * i + NotifySize - FrontLoadingOfNotification;
                PositionNotify[i].EventNotifyHandle = NotificationEvent[i].Handle;
            }
            // Attaching Notify relies on the ControlPositionNotify flag set in the buffer
            // description.
            applicationNotify = new Notify( secondaryBuffer );
            applicationNotify.SetNotificationPositions( PositionNotify, NumberRecordNotifications );
        }

        /// <summary>
        /// サウンド再生メイン
        /// </summary>
        private void PlayAudioMainThread( )
        {
            // Runs until Dispose clears Playing; each pass handles one notification of the
            // base-rate main buffer.
            while ( Playing )
            {
                try
                {
                    // WaitAny returns the index of the signalled event, 0 to 3, which is used
                    // directly as the EventSignal.
                    EventSignal gotSignal = (EventSignal)WaitHandle.WaitAny( NotificationEventMain );
                    // Stored so that other methods can wake this thread by setting the next event.
                    nowEventSignalPositionMain = gotSignal;
                    PlayAudio( secondaryBufferMain, m_pAudioDataListMain, gotSignal, PlaySpeed.X1 );
                }
                catch ( Exception ex)
                {
                    // SoundCardの抜き差しなどで落ちている様な気がするので、Catchで継続させる
                }
            }
        }

        /// <summary>
        /// Same loop for the doubled-rate main buffer. Passing X3 makes PlayAudio double the
        /// elapsed view time in its sync check.
        /// </summary>
        private void PlayAudioMainThread2( )
        {
            while ( Playing )
            {
                try
                {
                    EventSignal gotSignal = (EventSignal)WaitHandle.WaitAny( NotificationEventMain2 );
                    nowEventSignalPositionMain2 = gotSignal;
                    PlayAudio( secondaryBufferMain2, m_pAudioDataListMain, gotSignal, PlaySpeed.X3 );
                }
                catch ( Exception ex )
                {
                    // SoundCardの抜き差しなどで落ちている様な気がするので、Catchで継続させる
                }
            }
        }

        /// <summary>
        /// サウンド再生ｻﾌﾞ
        /// </summary>
        private void PlayAudioSubThread( )
        {
            // Loop for the base-rate buffer that drains the sub list.
            while ( Playing )
            {
                try
                {
                    EventSignal gotSignal = (EventSignal)WaitHandle.WaitAny( NotificationEventSub );
                    nowEventSignalPositionSub = gotSignal;
                    PlayAudio( secondaryBufferSub, m_pAudioDataListSub, gotSignal, PlaySpeed.X1 );
                }
                catch ( Exception ex)
                {
                    // SoundCardの抜き差しなどで落ちている様な気がするので、Catchで継続させる
                }
            }
        }
        /// <summary>
        /// サウンド再生ｻﾌﾞ
        /// </summary>
        private void PlayAudioSubThread2( )
        {
            // Loop for the doubled-rate buffer that drains the sub list at X3.
            while ( Playing )
            {
                try
                {
                    EventSignal gotSignal = (EventSignal)WaitHandle.WaitAny( NotificationEventSub2 );
                    nowEventSignalPositionSub2 = gotSignal;
                    PlayAudio( secondaryBufferSub2, m_pAudioDataListSub, gotSignal, PlaySpeed.X3 );
                }
                catch( Exception ex )
                {
                    // SoundCardの抜き差しなどで落ちている様な気がするので、Catchで継続させる
                }
            }
        }
        /// <summary>
        /// 実際の再生処理
        /// </summary>
        /// <param name="secondaryBuffer"></param>
        /// <param name="audioList"></param>
        /// <param name="eventSignal"></param>
        private void PlayAudio( SecondaryBuffer secondaryBuffer, ArrayList audioList, EventSignal eventSignal, PlaySpeed ps )
        {
            // Takes the head packet of audioList, decides what to write, and writes it into the
            // quarter after the one that raised eventSignal, starting looping playback if needed.
            // An empty list stops and zeroes the buffer instead, and a packet held back for sync
            // stays queued.
            byte[] playData = null;
            byte[] audiodata = null;
            bool isPlayData = false;
            //
            // Audio時刻取得
            //
            DateTime pAudioTimeUtc = DateTime.MinValue;
            //
            //生きてるか判断
            //
            lock (audioList)
            {
                if (0 < audioList.Count)
                {
                    audiodata = (byte[])audioList[0];

                    isPlayData = true;
                    // A 5900-byte entry is a bare silent quarter, such as the lead-in inserted by
                    // AddAudioData; it is played as zeros and dequeued.
                    if (audiodata.Length == 5900)
                    {
                        LogOut.WriteLine("■■■無音ですよ");
                        playData = SilentAudioData;
                    }
                    else if(audiodata.Length == 5920)
                    {
                        //タイムスタンプ定義
                        short year					= (short)( audiodata[8] + 1900 );
                        // Bytes 8 to 15 hold the timestamp: the year as an offset from 1900, then
                        // month, day, hour, minute and second, and the milliseconds as a
                        // big-endian 16-bit value.
                        byte month					= audiodata[9];
                        byte day						= audiodata[10];
                        byte hour					= audiodata[11];
                        byte minute					= audiodata[12];
                        byte second					= audiodata[13];
                        short msecond				= BitConverter.ToInt16( audiodata, 14 );
                            msecond					= System.Net.IPAddress.NetworkToHostOrder(msecond);
                        // Any out-of-range millisecond value is clamped to 999 so that the
                        // DateTime constructor accepts it.
                        if( msecond < 0 || msecond > 999 ) msecond = 999;
                        //
                        // Audio時刻計算
                        //
                        lock ( m_pAudioLock )
                        {
                            // Audio 時刻
                            pAudioTimeUtc = new DateTime( year, month, day, hour, minute, second, msecond );
                            // The packet time is read as local time and converted to UTC, the same
                            // basis as the sync fields.
                            pAudioTimeUtc = pAudioTimeUtc.ToUniversalTime();
                            // The audio payload follows a 20-byte header, so bytes 20 to 5919 fill
                            // the quarter.
                            playData	= new byte[5900];
                            // Without a recorded frame time, audio plays as soon as it reaches the
                            // head of the list.
                            if( m_pImagePacketTimeUtc == DateTime.MinValue ||
                                m_pImageViewTimeUtc == DateTime.MinValue  )
                            {
                                Array.Copy( (Array)audiodata, 20, (Array)playData, 0, 5900 );
                            }
                            else
                            {
                                // ビュー描画からの経過時間
                                TimeSpan tsTime = DateTime.UtcNow - m_pImageViewTimeUtc;
                                double fDiff = tsTime.TotalMilliseconds;
                                // 倍速再生の場合は倍にする
                                if( ps == PlaySpeed.X3 )
                                {
                                    // At X3 the elapsed time since the frame was shown counts
                                    // twice.
                                    fDiff *= 2d;
                                }
                                // 経過時間を足してAudio時刻と比較する
                                DateTime pNowView = m_pImagePacketTimeUtc.AddMilliseconds( fDiff );
                                // Audio 時刻が１秒以上さかのぼっている場合は無音
                                if( pNowView < pAudioTimeUtc.AddSeconds( -1 ) )
                                {
                                    // Reached when the audio is more than a second ahead of the
                                    // video. For example, with the video at T+400 ms, a packet
                                    // stamped T+1.5 s gives T+400 ms < T+500 ms, so a silent
                                    // quarter is written.
                                    playData = SilentAudioData;
                                    // Clearing the flag keeps the packet at the head of the list,
                                    // so it is tried again on the next notification.
                                    isPlayData = false;
                                }
                                // Audio 時刻 ＜ 現在ビュー → Audio遅延再生
                                else 
                                {
                                    Array.Copy( (Array)audiodata, 20, (Array)playData, 0, 5900 );
                                }
                            }
                        }
                    }
                    // Dequeues whatever was played, including silent entries.
                    if( isPlayData )
                    {
                        if (0 < audioList.Count)
                        {
                            audioList.RemoveAt( 0 );
                        }
                    }
                }
                else
                {
                    // With nothing queued, the buffer is stopped and zeroed so it does not loop
                    // stale audio. It stays stopped until AddAudioData queues data and wakes the
                    // thread again.
                    if (null != secondaryBuffer)
                    {
                        lock (secondaryBuffer)
                        {
                            if (null != secondaryBuffer && false == secondaryBuffer.Disposed)
                            {
                                secondaryBuffer.Stop();
                                RestoreBufferData(secondaryBuffer);
                            }
                        }
                    }
                    return;
                }
            }
            //-------------------------------------------------------------------------------------------------
            // パフォーマンス向上のためのステータスチェックを行っているように見えて
            // マルチスレッドにおいては、「ｲﾁｷｼﾞトﾞﾚﾀ」判定になっているのでMutex
            // を実施する様にした(それでも完全ではない、安全性を追求する事をあきらめてユーザに
            // 再生される為にあきらめていると考えれば、なくはないアプローチかも。しかし、不安)
            //
            // 再生中の同期は、eventSignal(再生対象BUFFER + 2)を元に行うことにより来ているっぽい
            // * 推定 *
            // ﾒｲﾝはﾒｲﾝの中で使い廻しているっぽく、ｻﾌﾞはｻﾌﾞの中で使いまわしている。
            //-------------------------------------------------------------------------------------------------
            if (null == secondaryBuffer) return;
            // The buffer lock keeps this write apart from PlayStop, RestoreBufferData and Dispose
            // on the same buffer. Disposed is checked again inside the lock because Dispose may
            // have run while this thread waited.
            lock( secondaryBuffer )
            {
                try
                {
                    if (null == secondaryBuffer || true == secondaryBuffer.Disposed) return;
                    int nextWritePosition = 0;
                    // Notification i fires near the end of quarter i, so the next quarter is
                    // filled: 0 writes at 5900, 1 at 11800, 2 at 17700, and 3 wraps to 0.
                    switch (eventSignal)
                    {
                        case EventSignal.OffsetStart:
                            nextWritePosition = 5900;
                            break;
                        case EventSignal.OffsetSecond:
                            nextWritePosition = 5900 * 2;
                            break;
                        case EventSignal.OffsetThird:
                            nextWritePosition = 5900 * 3;
                            break;
                        case EventSignal.OffsetEnd:
                            nextWritePosition = 0;
                            break;
                    }
                    if(true == secondaryBuffer.Status.BufferLost)
                    {
                        secondaryBuffer.Restore();
                    }
                    // Writes exactly one 5900-byte quarter, so the quarter now playing is left
                    // untouched.
                    secondaryBuffer.Write(nextWritePosition, playData, LockFlag.None);
                    if ( secondaryBuffer.Status.Playing == false )
                    {
                        // Starts looping playback on the first write after a stop; from then on
                        // the notifications keep this thread fed.
                        secondaryBuffer.Play( 0, BufferPlayFlags.Looping );
                    }
                }
                catch( Exception ex )
                {
                    // SoundCardの抜き差しなどで落ちている様な気がするので、Catchで継続させる
                }
            }
        }
        /// <summary>
        /// バッファー回復
        /// </summary>
        /// <param name="secondaryBuffer"></param>
        private void RestoreBufferData( SecondaryBuffer secondaryBuffer )
        {
            // Fills the whole buffer with zeros so no old quarter is heard when looping resumes;
            // callers use it only on a stopped buffer.
            if ( null != secondaryBuffer )
            {
                lock (secondaryBuffer)
                {
                    // Sized from the shared description at 23600 bytes, which is the same for all
                    // four buffers.
                    byte[] nodata = new byte[m_desc.BufferBytes];
                    lock (secondaryBuffer)
                    {
                        if (secondaryBuffer.Status.BufferLost)
                        {
                            secondaryBuffer.Restore();
                        }
                        secondaryBuffer.Write(0, nodata, LockFlag.None);
                    }
                }
            }
        }
        /// <summary>
        /// 再生開始
        /// </summary>
        /// <param name="playSpeed"></param>
        public void AddAudioData( byte[] audioBytes, CameraImageInfo cameraImageInfo, PlaySpeed playSpeed )
        {
            // Packets that arrive after Dispose are dropped.
            if (m_bDisposed) return;
            //
            // 緊急用Audio再生切替
            //
            if( m_bBufferAudio != cameraImageInfo.isBufferingAlarm )
            {
                // Switching between normal and alarm-buffered audio drops the sync time, so
                // PlayAudio skips the sync check until ViewImageTimeUpdate runs again.
                m_bBufferAudio = cameraImageInfo.isBufferingAlarm;
                m_pImagePacketTimeUtc = DateTime.MinValue;
            }
            //----------------------------------------------------------------------
            // 再生速度チェック
            // ------ ---------
            //       ↑ 
            // カレントの状態
            //----------------------------------------------------------------------
            if( m_pPlaySpeedNow != playSpeed )
            {
                // Stops only the buffer pair used by the old speed and clears both lists, so audio
                // queued for one speed never plays at another. Speeds other than X1 and X3 then
                // return below, and their packets are dropped.
                if( m_pPlaySpeedNow == PlaySpeed.X1 )
                {
                    PlayStop( secondaryBufferMain, m_pAudioDataListMain );
                    PlayStop( secondaryBufferSub, m_pAudioDataListSub );
                }
                else if( m_pPlaySpeedNow == PlaySpeed.X3 )
                {
                    PlayStop( secondaryBufferMain2, m_pAudioDataListMain );
                    PlayStop( secondaryBufferSub2, m_pAudioDataListSub );
                }
                m_pImagePacketTimeUtc = DateTime.MinValue;
                m_pPlaySpeedNow = playSpeed;
            }
            //----------------------------------------------------------------------
            // 再生速度不都合チェック
            //----------------------------------------------------------------------
            if( m_pPlaySpeedNow != PlaySpeed.X1 && m_pPlaySpeedNow != PlaySpeed.X3 ) return;

            // Camera audio goes to the main list and capture audio to the sub list; a packet
            // flagged as neither is dropped.
            if (cameraImageInfo.isCameraAudio)
            {
                //----------------------------------------------------------------------
                // 古いﾃﾞｰﾀは捨てる(主にｼｰｸ時にﾊﾟｹｯﾄが大量に流れてきてｼｰｸ先で無音になるのを防ぐ)
                //----------------------------------------------------------------------
                if (AudioDataAllowanceCount < m_pAudioDataListMain.Count)
                {
                    // Example: with the default allowance of 4, a fifth waiting packet causes the
                    // list to be emptied, and the new packet becomes its only entry.
                    lock (m_pAudioDataListMain)
                    {
                        m_pAudioDataListMain.Clear();
                    }
                }
                //----------------------------------------------------------------------
                // 各再生セカンダリBUFFERへ対し、AudioﾒｲﾝﾃﾞｰﾀListへAudio受信ﾃﾞｰﾀを追加する
                //----------------------------------------------------------------------
                if (m_pPlaySpeedNow == PlaySpeed.X1)
                {
                    if (null != secondaryBufferMain)
                    {
                        // Queued even while the buffer plays; its thread picks the packet up at a
                        // later notification.
                        lock (m_pAudioDataListMain) m_pAudioDataListMain.Add(audioBytes);
                        //----------------------------------------------------------------------
                        // ﾃﾞｰﾀを追加した際に再生中であれば何もせずに抜ける
                        // 再生中でなければ無音を挿入して無音中の音像ﾃﾞｰﾀをﾘｾｯﾄして再生する
                        //----------------------------------------------------------------------
                        if (false == secondaryBufferMain.Status.Playing)
                        {
                            // With the default count of 2, two silent quarters are put ahead of
                            // everything queued, which delays the first real packet by two
                            // quarters.
                            for (int i = 0; i < StartingSilentInsertCount; ++i)
                            {
                                LogOut.WriteLine("■無音挿入！");
                                lock (m_pAudioDataListMain) m_pAudioDataListMain.Insert(0, SilentAudioData);
                            }
                            //BUGﾌｧｲﾙにするとRestoreBufferDataしても　イベント値が他のバッファを見に行ってNotificationEventに違うバッファのIndEvent値入れられちゃうので、5/31戻す
                            RestoreBufferData(secondaryBufferMain);
                            // Setting the event after the last one seen wakes the thread at once,
                            // because no notification fires while the buffer is stopped.
                            int now = (int)nowEventSignalPositionMain + 1;
                            if (NumberRecordNotifications <= now) now = (int)EventSignal.OffsetStart;
                            NotificationEventMain[now].Set();
                            return;
                        }
                    }
                }
                else if (m_pPlaySpeedNow == PlaySpeed.X3)
                {
                    // Same as the X1 branch but on the doubled-rate buffer, which shares the main
                    // list.
                    if (null != secondaryBufferMain2)
                    {
                        lock (m_pAudioDataListMain) m_pAudioDataListMain.Add( audioBytes );
                        if( false == secondaryBufferMain2.Status.Playing )
                        {
                            for (int i = 0; i < StartingSilentInsertCount; ++i)
                            {
                                lock (m_pAudioDataListMain) m_pAudioDataListMain.Insert( 0, SilentAudioData );
                            }
                            //BUGﾌｧｲﾙにするとRestoreBufferDataしても　イベント値が他のバッファを見に行ってNotificationEventに違うバッファのIndEvent値入れられちゃうので、5/31戻す
                            RestoreBufferData( secondaryBufferMain2 );
                            int now = (int)nowEventSignalPositionMain2 + 1;
                            if( NumberRecordNotifications <= now ) now = (int)EventSignal.OffsetStart;
                            NotificationEventMain2[now].Set();
                            return;
                        }
                    }
                }
            }
            else if (cameraImageInfo.isCaptureAudio)
            {
                //----------------------------------------------------------------------
                // 古いﾃﾞｰﾀは捨てる(主にｼｰｸ時にﾊﾟｹｯﾄが大量に流れてきてｼｰｸ先で無音になるのを防ぐ)
                //----------------------------------------------------------------------
                if (AudioDataAllowanceCount < m_pAudioDataListSub.Count)
                {
                    lock (m_pAudioDataListSub)
                    {
                        m_pAudioDataListSub.Clear();
                    }
                }
                //----------------------------------------------------------------------
                // 各再生セカンダリBUFFERへ対し、AudioサブﾃﾞｰﾀListへAudio受信ﾃﾞｰﾀを追加する
                //----------------------------------------------------------------------
                if (m_pPlaySpeedNow == PlaySpeed.X1)
                {
                    if (null != secondaryBufferSub)
                    {
                        lock (m_pAudioDataListSub) m_pAudioDataListSub.Add(audioBytes);
                        //----------------------------------------------------------------------
                        // ﾃﾞｰﾀを追加した際に再生中であれば何もせずに抜ける
                        // 再生中でなければ無音を挿入して無音中の音像ﾃﾞｰﾀをﾘｾｯﾄして再生する
                        //----------------------------------------------------------------------
                        if (false == secondaryBufferSub.Status.Playing)
                        {
                            for (int i = 0; i < StartingSilentInsertCount; ++i)
                            {
                                lock (m_pAudioDataListSub) m_pAudioDataListSub.Insert(0, SilentAudioData);
                            }
                            RestoreBufferData(secondaryBufferSub);
                            int now = (int)nowEventSignalPositionSub + 1;
                            if (NumberRecordNotifications <= now) now = (int)EventSignal.OffsetStart;
                            NotificationEventSub[now].Set();
                            return;
                        }
                    }
                }
                else if (m_pPlaySpeedNow == PlaySpeed.X3)
                {
                    // Mirrors the X3 main-list handling on the doubled-rate sub buffer.
                    if (null != secondaryBufferSub2)
                    {
                        lock (m_pAudioDataListSub) m_pAudioDataListSub.Add(audioBytes);
                        if (false == secondaryBufferSub2.Status.Playing)
                        {
                            for (int i = 0; i < StartingSilentInsertCount; ++i)
                            {
                                lock (m_pAudioDataListSub) m_pAudioDataListSub.Insert(0, SilentAudioData);
                            }
                            RestoreBufferData(secondaryBufferSub2);
                            int now = (int)nowEventSignalPositionSub2 + 1;
                            if( NumberRecordNotifications <= now ) now = (int)EventSignal.OffsetStart;
                            NotificationEventSub2[now].Set();
                        }
                    }
                }
            }
        }
        //
        // ビュー描画時刻のアップデート
        //
        public void ViewImageTimeUpdate( DateTime packetTimeUtc )
        {
            // Records which packet time was on screen and when, under the same lock PlayAudio uses
            // to read them.
            lock (m_pAudioLock)
            {
                m_pImagePacketTimeUtc = packetTimeUtc;
                // Wall-clock time of display, from which PlayAudio measures elapsed time.
                m_pImageViewTimeUtc = DateTime.UtcNow;
            }
        }
        /// <summary>
        /// 再生開始
        /// </summary>
        public void PlayStart()
        {
            // Only the base-rate main buffer is restarted here, and only when it is stopped.
            if (null != secondaryBufferMain)
            {
                //----------------------------------------------------------------------
                // パフォーマンス向上のためのステータスチェックを行っているように見えて
                // マルチスレッドにおいては、「ｲﾁｷｼﾞトﾞﾚﾀ」判定になっているのでMutex
                // を実施する様にした(それでも完全ではない、安全性を追求する事をあきらめてユーザに
                // 再生される為にあきらめていると考えれば、なくはないアプローチかも。しかし、不安)
                //----------------------------------------------------------------------
                lock (secondaryBufferMain)
                {
                    if (null == secondaryBufferMain || true == secondaryBufferMain.Disposed) return;

                    if (false == secondaryBufferMain.Status.Playing)
                    {
                        int now = (int)nowEventSignalPositionMain + 1;
                        if (NumberRecordNotifications <= now) now = (int)EventSignal.OffsetStart;
                        NotificationEventMain[now].Set();
                    }
                }
            }
        }
        /// <summary>
        /// Stops a buffer, zeroes it and empties its list. Locking on this keeps it from
        /// interleaving with Dispose, and the Disposed check turns a call on a released buffer into
        /// a no-op.
        /// </summary>
        private void PlayStop( SecondaryBuffer sb, ArrayList list )
        {
            // 停止
            lock (this)
            {
                if (null != sb)
                {
                    lock( sb )
                    {
                        if (null == sb || true == sb.Disposed) return;

                        sb.Stop();
                        RestoreBufferData( sb );
                        if (null != list)
                        {
                            list.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main and Main2 share one list, as do Sub and Sub2, so each list is cleared by both
        /// buffers of its stream.
        /// </summary>
        public void PlayStopAll()
        {
            PlayStop( secondaryBufferMain, m_pAudioDataListMain );
            PlayStop( secondaryBufferMain2, m_pAudioDataListMain );
            PlayStop( secondaryBufferSub, m_pAudioDataListSub );
            PlayStop( secondaryBufferSub2, m_pAudioDataListSub );
        }
        //--------1---------2---------3---------4---------5---------6---------7---------8---------9
        // ｺﾝﾌｨｸﾞの動的ﾛｰﾄﾞ
        //--------1---------2---------3---------4---------5---------6---------7---------8---------9
        private void LoadDynamicSettings()
        {
            // Each key is read on its own. A missing or unconvertible value throws, is caught, and
            // leaves the field at its default of 2000, 4 or 2.
            AppSettingsReader settings = new AppSettingsReader();
            try
            {
                FrontLoadingOfNotification = (int)settings.GetValue("FrontLoadingOfNotification", typeof(int));
            }
            catch (Exception ex)
            {

            }
            try
            {
                AudioDataAllowanceCount = (int)settings.GetValue("AudioDataAllowanceCount", typeof(int));
            }
            catch (Exception ex)
            {

            }
            try
            {
                StartingSilentInsertCount = (int)settings.GetValue("StartingSilentInsertCount", typeof(int));
            }
            catch (Exception ex)
           {

            }
        }
    }//end of class 
}//end of namespace 
