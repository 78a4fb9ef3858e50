/*
 * Tracks which of 128 cameras have had alarm recordings and lists them in a dialog until they are
 * acknowledged. AlarmCheck subscribes once to the alarm recorder manager's events. The
 * recording-thread handlers then set per-camera flags under a shared lock, and State, AlarmCameras
 * and SetAlarmBtn read those same flags from the UI side. A camera stays listed after its alarm
 * ends until Acknowledge clears the list and turns the buzzer off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.Recording;

namespace TALVATO.VASW50.NetworkRecorder.ApplicationData
{
    /// <summary>
    /// アラーム一覧画面 (シングルトン)。アラーム録画が起きたカメラを一覧し、確認で一覧を消して
    /// ブザーを止める。ベースメニューのアラームボタンは State を見て表示を切り替える。
    /// </summary>
    public class Alarm : System.Windows.Forms.Form
    {
        /// <summary>
        /// アラームボタンの状態
        /// </summary>
        public enum AlarmState
        {
            /// <summary>一覧なし</summary>
            None,
            /// <summary>アラーム発生中のカメラあり</summary>
            Occurring,
            /// <summary>一覧にあるアラームはすべて終了している (未確認)</summary>
            Occurred,
        }

        /// <summary>
        /// Once the current form is disposed, Instance builds a fresh one whose lists are empty and
        /// which is not subscribed until AlarmCheck is called on it.
        /// </summary>
        private static Alarm _instance;
        /// <summary>
        /// Static, so one lock guards both singleton creation and the flag arrays that recording
        /// threads write and the UI thread reads.
        /// </summary>
        private static readonly object m_lock = new object();

        // カメラ毎: 一覧にある / 発生中 / 最初に検出した時刻
        private readonly bool[] m_abListed = new bool[128];
        /// <summary>
        /// Indexed by the zero-based camera ID from the event args; an ID outside 0 to 127 throws
        /// IndexOutOfRangeException in the handlers.
        /// </summary>
        private readonly bool[] m_abActive = new bool[128];
        /// <summary>
        /// Local time of the inactive-to-active change; Acknowledge does not clear it, and it is
        /// overwritten when the camera's next alarm starts.
        /// </summary>
        private readonly DateTime[] m_aTime = new DateTime[128];
        private bool m_bWatching = false;

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnCamera;
        private System.Windows.Forms.ColumnHeader columnTitle;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.ColumnHeader columnState;
        private System.Windows.Forms.Button btn_Acknowledge;
        private System.Windows.Forms.Button btn_Close;

        /// <summary>
        /// カメラのアラームが始まったとき (録画スレッドから)
        /// </summary>
        public event AlarmRecordingEventHandler AlarmStarted;

        private Alarm()
        {
            InitializeComponent();
        }

        public static Alarm Instance
        {
            get
            {
                lock (m_lock)
                {
                    if (_instance == null || _instance.IsDisposed)
                    {
                        _instance = new Alarm();
                    }
                    return _instance;
                }
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnCamera = new System.Windows.Forms.ColumnHeader();
            this.columnTitle = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnState = new System.Windows.Forms.ColumnHeader();
            this.btn_Acknowledge = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.columnCamera.Width = 70;
            this.columnTitle.Width = 170;
            this.columnTime.Width = 150;
            this.columnState.Width = 80;
            this.listView1.Columns.AddRange(new ColumnHeader[] { columnCamera, columnTitle, columnTime, columnState });
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(488, 240);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.btn_Acknowledge.Location = new System.Drawing.Point(296, 256);
            this.btn_Acknowledge.Size = new System.Drawing.Size(112, 24);
            this.btn_Acknowledge.Name = "btn_Acknowledge";
            this.btn_Acknowledge.Click += new System.EventHandler(this.btn_Acknowledge_Click);
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(416, 256);
            this.btn_Close.Size = new System.Drawing.Size(80, 24);
            this.btn_Close.Name = "btn_Close";
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(504, 288);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btn_Acknowledge);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "Alarm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// アラーム録画の監視を開始し (一度だけ)、一覧の状態を確認する
        /// </summary>
        public void AlarmCheck()
        {
            lock (m_lock)
            {
                if (!m_bWatching)
                {
                    m_bWatching = true;
                    // These handlers run on recording threads, which is why they touch the flag
                    // arrays only inside the lock.
                    ApplicationData.AlarmRecorderManager.AlarmRecording += new AlarmRecordingEventHandler(Alarm_AlarmRecording);
                    ApplicationData.AlarmRecorderManager.NoAlarmRecording += new NoAlarmRecordingEventHandler(Alarm_NoAlarmRecording);
                }
            }
        }

        /// <summary>
        /// 表示前に一覧と確認ボタンを現在の状態にする
        /// </summary>
        public void SetAlarmBtn()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.LocRM;
            this.Text = LocRM.GetString("Alarm.Text");
            columnCamera.Text = LocRM.GetString("Alarm.Camera");
            columnTitle.Text = LocRM.GetString("Alarm.Title");
            columnTime.Text = LocRM.GetString("Alarm.Time");
            columnState.Text = LocRM.GetString("Alarm.State");
            btn_Acknowledge.Text = LocRM.GetString("Alarm.Acknowledge");
            btn_Close.Text = LocRM.GetString("Alarm.Close");

            // The list is rebuilt from scratch inside BeginUpdate so the control repaints once,
            // and rows come out in camera order whatever order the alarms began in.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            lock (m_lock)
            {
                for (int i = 0; i < 128; i++)
                {
                    if (m_abListed[i])
                    {
                        // The shown number is one-based and zero-padded: index 4 becomes "005".
                        ListViewItem item = new ListViewItem(string.Format("{0:D3}", i + 1));
                        item.SubItems.Add(ApplicationData.CameraManager[i].Title);
                        item.SubItems.Add(m_aTime[i].ToString("yyyy/MM/dd HH:mm:ss"));
                        // The state text is read once here, so a row keeps saying occurring until
                        // this method runs again after NoAlarmRecording clears the flag.
                        item.SubItems.Add(LocRM.GetString(m_abActive[i] ? "Alarm.Occurring" : "Alarm.Occurred"));
                        listView1.Items.Add(item);
                    }
                }
            }
            listView1.EndUpdate();
            // 一覧が空でも、鳴っているブザー (通信エラー・ディスクフル) はここで止める
            btn_Acknowledge.Enabled = (listView1.Items.Count > 0) || ApplicationData.BuzzerManager.BuzzerExist();
        }

        /// <summary>
        /// 一覧の状態 (アラームボタンの表示に使う)
        /// </summary>
        public AlarmState State
        {
            get
            {
                // Returns Occurring as soon as any listed camera is active, otherwise Occurred if
                // one is listed. For example, listed cameras 3 (ended) and 7 (active) give
                // Occurring, camera 3 alone gives Occurred, and none gives None.
                AlarmState state = AlarmState.None;
                lock (m_lock)
                {
                    for (int i = 0; i < 128; i++)
                    {
                        if (m_abListed[i])
                        {
                            if (m_abActive[i])
                            {
                                return AlarmState.Occurring;
                            }
                            state = AlarmState.Occurred;
                        }
                    }
                }
                return state;
            }
        }

        /// <summary>
        /// 一覧にあるカメラID (0 始まり)
        /// </summary>
        public int[] AlarmCameras
        {
            get
            {
                System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
                lock (m_lock)
                {
                    for (int i = 0; i < 128; i++)
                    {
                        if (m_abListed[i])
                        {
                            list.Add(i);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// 確認: 一覧を消し、ブザーを止める
        /// </summary>
        public void Acknowledge()
        {
            // Only the listed flags are cleared. A camera whose alarm is still active stays
            // active, so it is not listed again until that alarm ends and a new one starts.
            lock (m_lock)
            {
                for (int i = 0; i < 128; i++)
                {
                    m_abListed[i] = false;
                }
            }
            ApplicationData.BuzzerManager.BuzzerOff();
        }

        private void btn_Acknowledge_Click(object sender, System.EventArgs e)
        {
            // Refreshes the now empty list and recomputes whether the button stays enabled from
            // the buzzer state alone.
            Acknowledge();
            SetAlarmBtn();
        }

        // 録画スレッドから呼ばれる (画像毎)
        private void Alarm_AlarmRecording(object sender, AlarmRecordingEventArgs e)
        {
            // The event arrives once per alarm image. Only the inactive-to-active change records
            // the time and fires AlarmStarted; later images of the same alarm change nothing.
            bool started = false;
            lock (m_lock)
            {
                if (!m_abActive[e.id])
                {
                    m_abActive[e.id] = true;
                    m_abListed[e.id] = true;
                    m_aTime[e.id] = DateTime.Now;
                    started = true;
                }
            }
            // AlarmStarted runs on the recording thread after the lock is released, so subscribers
            // never run while holding it.
            if (started && AlarmStarted != null)
            {
                AlarmStarted(this, e);
            }
        }

        private void Alarm_NoAlarmRecording(object sender, NoAlarmRecordingEventArgs e)
        {
            lock (m_lock)
            {
                // Clearing only the active flag leaves the camera listed as occurred until it is
                // acknowledged, and lets the next alarm image count as a new start.
                m_abActive[e.id] = false;
            }
        }
    }
}
