/*
 * Stacks a base menu bar over a CameraSettingNew panel and gives callers both controls, plus the
 * panel's close button. Creating the control runs an alarm check. Moving it to a new parent sends
 * the live display back to its first page whenever the panel's SetState is true. ReloadText
 * refreshes the texts of both children.
 */
namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// UC_CameraSettingNewDisplay の概要の説明です。
	/// </summary>
	public class UC_CameraSettingNewDisplay : System.Windows.Forms.UserControl
	{
        private TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu uC_BaseMenu1;
        private CameraSettingNew cameraSetting1;
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Hosts the menu bar above the camera registration panel. The settings panel is
		/// positioned 30 pixels down, matching the menu bar's height.
		/// </summary>
		public UC_CameraSettingNewDisplay()
		{
            InitializeComponent();

            ApplicationData.Alarm.Instance.AlarmCheck();
		}
        public Button ButtonClose
        {
            get
            {
                // Returns the inner panel's own button instance, so handlers attached here act on
                // the panel's button.
                return cameraSetting1.ButtonClose;
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // OnParentChanged also fires when the control is removed from its parent, so this
            // check runs then too.
            if (cameraSetting1.SetState)
            {
                LiveDisplay.LiveDisplay2.Instance.SetFirstPage();
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.uC_BaseMenu1 = new TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu();
            this.cameraSetting1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.CameraSettingNew();
            this.SuspendLayout();
            // 
            // uC_BaseMenu1
            // 
            this.uC_BaseMenu1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
            this.uC_BaseMenu1.Location = new System.Drawing.Point(0, 0);
            this.uC_BaseMenu1.Name = "uC_BaseMenu1";
            this.uC_BaseMenu1.Size = new System.Drawing.Size(1016, 30);
            this.uC_BaseMenu1.TabIndex = 4;
            // 
            // cameraSetting1
            // 
            this.cameraSetting1.BackColor = System.Drawing.SystemColors.ControlText;
            this.cameraSetting1.Location = new System.Drawing.Point(0, 30);
            this.cameraSetting1.Name = "cameraSetting1";
            this.cameraSetting1.SetState = false;
            this.cameraSetting1.Size = new System.Drawing.Size(1024, 684);
            this.cameraSetting1.TabIndex = 5;
            // 
            // UC_CameraSettingNewDisplay
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.cameraSetting1);
            this.Controls.Add(this.uC_BaseMenu1);
            this.Name = "UC_CameraSettingNewDisplay";
            this.Size = new System.Drawing.Size(1024, 718);
            this.ResumeLayout(false);

        }
		#endregion

        #region メソッド

        /// <summary>
        /// テキストの再設定
        /// </summary>
        public void ReloadText() 
        {
            // ベースメニューの初期化
            this.uC_BaseMenu1.InitializeComponentSecond();

            // 表示部分の初期化
            this.cameraSetting1.ReloadText();
            
        }
        #endregion
        #region プロパティ

        /// <summary>
        /// These properties hand out the child controls themselves, not copies, so callers change
        /// the visible controls directly.
        /// </summary>
        public CameraSettingNew CtrCameraSetting
        {
            get { return this.cameraSetting1; }
        }

        public BaseMenu.UC_BaseMenu CtrBaseMenu
        {
            get { return this.uC_BaseMenu1; }
        }

        #endregion
    }
}
