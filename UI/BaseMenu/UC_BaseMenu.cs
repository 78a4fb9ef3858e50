/*
 * Top bar of the settings screens, showing the window title and one of three alarm buttons placed
 * at the same spot. A one-second timer polls Alarm.Instance.State and shows the red button while
 * an alarm is occurring, the blue one once it has occurred, and the plain one otherwise. The
 * button can therefore lag the state by up to a second. ButtonAlarmClick opens the alarm list
 * modally and refreshes the button once the list closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.UI.BaseMenu
{
    /// <summary>
    /// 設定画面の上部メニューバー: タイトルとアラームボタン。アラームボタンは一覧の状態により
    /// 通常 (ButtonAlarm) / 発生中 (ButtonAlarmRed) / 発生済み未確認 (ButtonAlarmBlue) の
    /// いずれか一つを表示する。クリックはホスト側が ButtonAlarmClick に渡す。
    /// </summary>
    public class UC_BaseMenu : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Button buttonAlarm;
        private System.Windows.Forms.Button buttonAlarmBlue;
        private System.Windows.Forms.Button buttonAlarmRed;
        private System.Windows.Forms.Timer timerAlarm;
        private System.ComponentModel.IContainer components;

        public UC_BaseMenu()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it sets texts on controls created there and
            // starts the timer.
            InitializeComponentSecond();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three buttons share location 916,3 and are anchored top-right, so only visibility
        /// tells them apart; only the plain button is visible at first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.buttonAlarm = new System.Windows.Forms.Button();
            this.buttonAlarmBlue = new System.Windows.Forms.Button();
            this.buttonAlarmRed = new System.Windows.Forms.Button();
            this.timerAlarm = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.lbl_Title.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbl_Title.Location = new System.Drawing.Point(8, 4);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(600, 22);
            Button[] buttons = new Button[] { buttonAlarm, buttonAlarmBlue, buttonAlarmRed };
            Color[] colors = new Color[] { SystemColors.Control, Color.RoyalBlue, Color.Red };
            string[] names = new string[] { "buttonAlarm", "buttonAlarmBlue", "buttonAlarmRed" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buttons[i].BackColor = colors[i];
                buttons[i].Location = new System.Drawing.Point(916, 3);
                buttons[i].Name = names[i];
                buttons[i].Size = new System.Drawing.Size(96, 24);
                buttons[i].Visible = (i == 0);
            }
            this.timerAlarm.Interval = 1000;
            this.timerAlarm.Tick += new EventHandler(this.timerAlarm_Tick);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.buttonAlarm);
            this.Controls.Add(this.buttonAlarmBlue);
            this.Controls.Add(this.buttonAlarmRed);
            this.Name = "UC_BaseMenu";
            this.Size = new System.Drawing.Size(1016, 30);
            this.ResumeLayout(false);
        }

        public Button ButtonAlarm
        {
            get { return buttonAlarm; }
        }
        public Button ButtonAlarmBlue
        {
            get { return buttonAlarmBlue; }
        }
        public Button ButtonAlarmRed
        {
            get { return buttonAlarmRed; }
        }

        /// <summary>
        /// 文字列 (現在の表示言語) とアラームボタンの表示を初期化し、状態の監視を始める
        /// </summary>
        public void InitializeComponentSecond()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            lbl_Title.Text = LocRM.GetString("WindowTitle");
            buttonAlarm.Text = LocRM.GetString("BaseMenu.Alarm");
            buttonAlarmBlue.Text = buttonAlarm.Text;
            buttonAlarmRed.Text = buttonAlarm.Text;
            SetAlarmButton();
            timerAlarm.Enabled = true;
        }

        /// <summary>
        /// アラーム一覧の状態に合ったボタンだけを表示する
        /// </summary>
        private void SetAlarmButton()
        {
            // The state is read once so that the three flags agree; a state matching none of them
            // hides every button.
            Alarm.AlarmState state = Alarm.Instance.State;
            buttonAlarmRed.Visible = (state == Alarm.AlarmState.Occurring);
            buttonAlarmBlue.Visible = (state == Alarm.AlarmState.Occurred);
            buttonAlarm.Visible = (state == Alarm.AlarmState.None);
        }

        private void timerAlarm_Tick(object sender, EventArgs e)
        {
            SetAlarmButton();
        }

        /// <summary>
        /// アラームボタン押下: アラーム一覧を表示する
        /// </summary>
        public void ButtonAlarmClick(object sender, EventArgs e)
        {
            Alarm.Instance.SetAlarmBtn();
            // ShowDialog blocks until the list is closed, so the refresh below runs at once
            // instead of waiting for the next tick.
            Alarm.Instance.ShowDialog(this.FindForm());
            Alarm.Instance.Hide();
            SetAlarmButton();
        }
    }
}
