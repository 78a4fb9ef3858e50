/*
 * Stacks a menu bar (at y 0, 30 pixels high) above an alarm settings panel (starting at y 30),
 * exposes both child controls and the panel's close button to the hosting code, and runs an alarm
 * check on the shared Alarm instance during construction.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using TALVATO.VASW50.NetworkRecorder.UI;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;

namespace TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting
{
    /// <summary>
    /// 設置アラーム表示コントロール
    /// </summary>
    public class UC_AlarmSettingDisplay : System.Windows.Forms.UserControl
    {
        private UC_BaseMenu uC_BaseMenu1;
        private AlarmSetting alarmSetting1;
        private System.ComponentModel.Container components = null;
        public UC_AlarmSettingDisplay()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so both child controls already exist when the shared
            // alarm check runs.
            TALVATO.VASW50.NetworkRecorder.ApplicationData.Alarm.Instance.AlarmCheck();
        }
        /// <summary>
        /// 閉じるボタンへのアクセス用プロパティ
        /// </summary>
        public System.Windows.Forms.Button ButtonClose
        {
            // Passes through to the settings panel's own button, so the host can wire its click
            // without reaching into the panel.
            get { return alarmSetting1.ButtonClose; }
        }
        public AlarmSetting CtrAlarmSetting
        {
            get { return alarmSetting1; }
        }
        public UC_BaseMenu CtrBaseMenu
        {
            get { return uC_BaseMenu1; }
        }
        /// <summary>
        /// テキストデータの読込処理
        /// </summary>
        public void ReloadText()
        {
            uC_BaseMenu1.InitializeComponentSecond();
            alarmSetting1.ReloadText();

        }
        /// <summary>
        /// Performs exactly the same steps as ReloadText: rebuild the menu bar, then reload the
        /// panel text.
        /// </summary>
        public void ReloadDisplay()
        {
            uC_BaseMenu1.InitializeComponentSecond();
            alarmSetting1.ReloadText();
        }
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Stays null in this class because InitializeComponent never assigns it.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Designer で生成されたコード 
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            uC_BaseMenu1 = new UC_BaseMenu();
            alarmSetting1 = new AlarmSetting();
            SuspendLayout();
            //
            // uC_BaseMenu1
            //
            ((System.Windows.Forms.Control)uC_BaseMenu1).BackColor = Color.FromArgb(180, 180, 180);
            ((System.Windows.Forms.Control)uC_BaseMenu1).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)uC_BaseMenu1).Name = "uC_BaseMenu1";
            ((System.Windows.Forms.Control)uC_BaseMenu1).Size = new System.Drawing.Size(1016, 30);
            ((System.Windows.Forms.Control)uC_BaseMenu1).TabIndex = 0;
            //
            // alarmSetting1
            //
            ((System.Windows.Forms.Control)alarmSetting1).BackColor = SystemColors.ControlText;
            ((System.Windows.Forms.Control)alarmSetting1).Location = new System.Drawing.Point(0, 30);
            ((System.Windows.Forms.Control)alarmSetting1).Name = "alarmSetting1";
            ((System.Windows.Forms.Control)alarmSetting1).Size = new System.Drawing.Size(1016, 684);
            ((System.Windows.Forms.Control)alarmSetting1).TabIndex = 1;
            //
            // UC_AlarmSettingDisplay
            //
            Controls.Add((Control)alarmSetting1);
            Controls.Add((Control)uC_BaseMenu1);
            Name = "UC_AlarmSettingDisplay";
            Size = new System.Drawing.Size(1024, 718);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Returns the same instance as CtrAlarmSetting.
        /// </summary>
        public AlarmSetting AlarmSetting
        {
            get { return alarmSetting1; }
        }
    }
}
