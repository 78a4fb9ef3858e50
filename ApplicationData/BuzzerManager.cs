/*
 * Sounds a looping buzzer through the Windows PlaySound call while any of three causes is active:
 * a camera alarm recording, a camera communication error, or a full data drive. Event handlers
 * record raw alarm and disk states in flags. A background thread started by WatchStart runs
 * CheckBuzzer once a second to turn those states into buzzer causes, then starts or stops the
 * sound when that changes. Alarm causes follow the current alarms, while communication-error and
 * disk-full causes latch on a rising edge until BuzzerOff clears them.
 */
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using System.Runtime.InteropServices;
using System.Threading;

namespace TALVATO.VASW50.NetworkRecorder.ApplicationData
{

    /// <summary>
    /// ブザー管理
    /// </summary>
    public class BuzzerManager
    {
        /// <summary>
        /// Win32 PlaySound from winmm: given a file name it plays that WAV, and given a null name
        /// it stops the sound currently playing.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern bool PlaySound(
        [MarshalAs(UnmanagedType.LPStr)] string pszSound,//サウンド名
        int hModule, //モジュール名
        int dwFlags);//フラグ

        /// <summary>
        /// Relative to the working directory; this is the same SettingFiles folder that
        /// ApplicationData uses for its setting files.
        /// </summary>
        const string BuzzerFileName = @".\SettingFiles\buzzer.wav";       //音ﾌｧｲﾙのﾊﾟｽ
        const int SND_SYNC = 0x0000;//同期再生
        const int SND_ASYNC = 0x0001;//非同期再生
        const int SND_MEMORY = 0x0004; //wavメモリが使われている時
        const int SND_LOOP = 0x0008;//繰り返し再生
        const int SND_NOSTOP = 0x0010;//現在鳴っている音を止めない
        const int SND_NOWAIT = 0x00002000; //サウンドドライバにビジイが返っていたら終了する
        const int SND_PURGE = 0x0040;//登録された音声イベントを全て止める

        //アラーム
        private bool[] AlarmFlag;
        private bool[] oldAlarmFlag;
       

        //カメラ通信エラー
        private bool[] CommErrFlag;
        /// <summary>
        /// Together with CommErrFlag, holds each camera's error state from the previous tick, so
        /// only a change from no error to error raises the buzzer.
        /// </summary>
        private bool[] H264CommErrFlag;

        //DISKFULL
        private bool DiskFullFlag;
        /// <summary>
        /// Previous tick's disk-full state, used for the same rising-edge test.
        /// </summary>
        private bool oldDiskFullFlag;

        //監視中かどうか ブザーの表示がだぶって都合が悪い場合もあるので 2013/5/1
        private volatile bool WatchFlag;

        //以下の二つのフラグについては、どちらかが trueだと,もしくは両方ともtrueだとスレッド内部で、両方判定されます。
        private volatile bool BuzzerAlarmFlag;
        /// <summary>
        /// BuzzerCommErrFlag and BuzzerDiskFullFlag stay set until BuzzerOff, while BuzzerAlarmFlag
        /// is rebuilt on every tick.
        /// </summary>
        private volatile bool BuzzerCommErrFlag;
        private volatile bool BuzzerDiskFullFlag;

        //ブザースレッド
        private Thread buzzerthread = null;
        //対象別なロックのロックオブジェクト(意識して区別していない場合はデフォルトコンストラクタで良い)
        private static object m_lock_Status = new object();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BuzzerManager()
        {
            AlarmFlag = new bool[128];
            oldAlarmFlag = new bool[128];
            CommErrFlag = new bool[128];
            H264CommErrFlag = new bool[128];

            BuzzerOff();

            for (int i = 0; i < 128; i++)
            {
                AlarmFlag[i] = false;
                oldAlarmFlag[i] = false;
                CommErrFlag[i] = false;
                H264CommErrFlag[i] = false;
            }
            DiskFullFlag = false;
            oldDiskFullFlag = false;

            // The lock object is static, so every BuzzerManager instance shares it.
            lock (m_lock_Status)
            {
                WatchFlag = false;
                BuzzerAlarmFlag = false;
                BuzzerCommErrFlag = false;
                BuzzerDiskFullFlag = false;
            }

            //ドライブの容量が足りない時の処理を登録
            WatchDriveCapacity.Watch += new WatchDriveCapacity.WatchEventHandler(WatchDriveCapacity_Watch);
        }

        /// <summary>
        /// ブザー機能 監視開始
        /// </summary>
        public void WatchStart()
        {

            // Alarm events are hooked only for a product build; removing each handler before
            // adding it keeps one subscription per camera even when WatchStart is called again.
            if (ApplicationData.OtherSettings.ProductFlag)
            {
                for (int i = 0; i < 128; i++)
                {
                    //ビデオコーデックの録画開始時の処理を登録 
                    ApplicationData.AlarmRecorderManager[i].AlarmRecording -= new AlarmRecordingEventHandler(Recoding_Watch);
                    ApplicationData.AlarmRecorderManager[i].AlarmRecording += new AlarmRecordingEventHandler(Recoding_Watch);

                    //ビデオコーデックの録画終了時の処理を登録
                    ApplicationData.AlarmRecorderManager[i].NoAlarmRecording -= new NoAlarmRecordingEventHandler(NoRecoding_Watch);
                    ApplicationData.AlarmRecorderManager[i].NoAlarmRecording += new NoAlarmRecordingEventHandler(NoRecoding_Watch);
                }
            }
            lock (m_lock_Status)
            {
                // A set flag means a thread is already running, so no second one is started; the
                // event subscriptions above are renewed regardless.
                if (WatchFlag)
                {
                    return; //多重実行防止
                }

                WatchFlag = true;
            }
            
            buzzerthread = new Thread(BuzzerPlayThread);
            buzzerthread.Name = "BuzzerPlayThread";
            // As a background thread it does not keep the process alive at exit.
            buzzerthread.IsBackground = true;                           // Backgroundに設定
            buzzerthread.Start();
        }

        /// <summary>
        /// ブザー機能 監視停止
        /// </summary>
        public void WatchStop()
        {
            lock (m_lock_Status)
            {
                // The thread sees this on its next pass and leaves its loop after finishing that
                // tick, up to about one second later.
                WatchFlag = false;
            }
        }

        /// <summary>
        /// ドライブの容量超過イベント受信
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="we">イベント引数</param>
        private void WatchDriveCapacity_Watch(object sender, WatchEventArgs we)
        {
            // Full sets the disk-full state, and Rec, Error and Free clear it; any other state
            // leaves it as it was. Only the state is recorded here, and the buzzer decision waits
            // for the next CheckBuzzer tick.
            switch (we.State)
            {
                case State.Rec:
                case State.Error:
                case State.Free:        //内容不足警告無し
                    DiskFullFlag = false;
                    break;
                case State.Full:
                    DiskFullFlag = true;
                    break;
            }

        }

        /// <summary>
        /// ビデオコーデックの録画開始時の処理
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">アラーム発生時イベント引数</param>
        private void Recoding_Watch(object sender, AlarmRecordingEventArgs are)
        {       
                // Runs on the raising thread without taking the lock; are.id indexes the 128-slot
                // array, so an id outside 0 to 127 throws.
                AlarmFlag[are.id] = true;
        }

        /// <summary>
        /// ビデオコーデックの録画終了時の処理
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">アラーム終了時イベント引数</param>
        private void NoRecoding_Watch(object sender, NoAlarmRecordingEventArgs are)
        {      
                // Clearing the flag ends the alarm cause on the next tick, since CheckBuzzer
                // rebuilds BuzzerAlarmFlag from these flags each time.
                AlarmFlag[are.id] = false;
        }

        /// <summary>
        /// ブザー停止
        /// </summary>
        public void BuzzerOff()
        {
            lock (m_lock_Status)
            {
                // Clears only the latched error and disk causes; an active alarm keeps the buzzer
                // sounding until its recording ends.
                if ((BuzzerCommErrFlag == false) && (BuzzerDiskFullFlag == false)) return;
                BuzzerCommErrFlag = false;
                BuzzerDiskFullFlag = false;
            }
        }

        /// <summary>
        /// ブザー鳴動対象の有無
        /// </summary>
        /// <returns>true:ブザー鳴動対象有り/false:ブザー鳴動対象無し</returns>

        public bool BuzzerExist()
        {
            bool b_flag;

            lock (m_lock_Status)
            {
                // Non-short-circuit OR of the three causes; any one of them true means the buzzer
                // should sound.
                b_flag = BuzzerAlarmFlag | BuzzerCommErrFlag | BuzzerDiskFullFlag;
            }

            return b_flag;
        }

        /// <summary>
        /// ブザー
        /// </summary>
        /// <remarks>
        /// ブザー状態 鳴りやめの判定で都合が悪い場合もあるのでBuzzerAlarmFlagはとりあえず保留　2013/05/01
        /// </remarks>
        private void CheckBuzzer()
        {
            bool on_flag = true;

            lock (m_lock_Status)
            {

                // Reset and rebuilt each tick, so the alarm cause lasts only while some camera's
                // alarm flag stays set and the alarm buzzer option is on.
                BuzzerAlarmFlag = false;
                for (int i = 0; i < 128; i++)
                {
                    //アラーム発生を検出(オシロで確認すると比較的すぐに鳴り始める)
                    if (ApplicationData.OtherSettings.BuzzerAlarmEnabled && AlarmFlag[i])
                    {
                        BuzzerAlarmFlag |= on_flag;
                    }
                    oldAlarmFlag[i] = AlarmFlag[i];

                    //カメラ通信エラー発生
                    if ((CommErrFlag[i] == false) && ApplicationData.OtherSettings.BuzzerCamComErrorEnabled && ApplicationData.CameraManager[i].CommErrFlag)
                    {
                        // Latches on the tick where a camera's error flag first turns true.
                        // Example: camera 5 reads false, then true, so the cause is set; after
                        // BuzzerOff, the stored true blocks a new latch until the error clears and
                        // comes back.
                        BuzzerCommErrFlag = true;
                    }
                    CommErrFlag[i] = ApplicationData.CameraManager[i].CommErrFlag;

                    if ((H264CommErrFlag[i] == false) && ApplicationData.OtherSettings.BuzzerCamComErrorEnabled && ApplicationData.CameraManager[i].H264CommErrFlag)
                    {
                        BuzzerCommErrFlag = true;
                    }
                    H264CommErrFlag[i] = ApplicationData.CameraManager[i].H264CommErrFlag;
                }

                //DiskFull発生　言語＋　2013/03/15
                if (((oldDiskFullFlag == false) && DiskFullFlag) && ApplicationData.OtherSettings.ProductFlag && ApplicationData.OtherSettings.BuzzerDiskFullEnabled
                    && ApplicationData.OtherSettings.DataStorageFullyRecord == OtherSettings.FullyRecord.RecStop)
                {
                    // Disk full counts only on its rising edge, in a product build with the
                    // disk-full buzzer enabled and recording set to stop when full; in other
                    // fully-record modes a full drive never sounds.
                    BuzzerDiskFullFlag = true;
                }
                // Stored even when the conditions above fail, so a drive that stays full does not
                // latch later when an option is switched on.
                oldDiskFullFlag = DiskFullFlag;
            }

        }



        /// <summary>
        /// ブザー音スレッド
        /// </summary>
        private void BuzzerPlayThread()
        {
            bool BuzzerExistFlag;
            // Tracks whether the looping sound is playing, so PlaySound is called only when the
            // state changes rather than every second.
            bool BuzzerOnFlag = false;
            bool WatchFlag_local;
            do
            {
                CheckBuzzer();    //ブザーON/OFF判定

                //ブザーフラグ、監視フラグ、ステータスのロック
                lock(m_lock_Status)
                {
                    // Calling BuzzerExist while holding this lock works because a .NET monitor is
                    // re-entrant for the thread that owns it.
                    BuzzerExistFlag = BuzzerExist();        //ブザー鳴動対象の有無
                    WatchFlag_local = WatchFlag;            //ブザー監視フラグ
                }

                if (BuzzerExistFlag)
                {
                    if (!BuzzerOnFlag)      //pannic中、外部ブザー呼び出し、アラーム/カメラ通信エラー/DISKFULLが発生したら
                    {
                        BuzzerOnFlag = true;
                        // Asynchronous looping keeps the WAV repeating until the stop call below.
                        PlaySound(BuzzerFileName, 0, SND_ASYNC | SND_LOOP);       //ビープ音再生
                    }
                }
                else
                {
                    if (BuzzerOnFlag)
                    {
                           // A null sound name stops the looping playback.
                           PlaySound(null, 0, SND_SYNC);      //ビープ音停止
                       
                    }
                    BuzzerOnFlag = false;
                }
                // One-second polling period, so a new cause can take up to that long to sound.
                Thread.Sleep(1000);

            } while (WatchFlag_local);
        }
    }
}
