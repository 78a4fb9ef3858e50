/*
 * A modal settings dialog for the shared TimeSync object: it shows the NTP server and the machine
 * and camera adjust flags, and pauses sync while it is open. OK and Apply open a modal Sending
 * dialog on the UI thread. A thread-pool worker then copies the inputs into timesync on the UI
 * thread, runs SyncAdjust if either flag is set, saves the values to OtherSettings and keeps them
 * as the Cancel baseline. When the worker finishes, it closes Sending. Cancel puts the baseline
 * back into timesync.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	/// <summary>
	/// 時計設定画面
	/// </summary>
	public class Clock : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Non-null only while OK or Apply is in progress; the worker closes it through ok_close.
		/// </summary>
		private CameraSetting.Sending sending = null;
		/// <summary>
		/// This and the two flags below are the values Cancel writes back. They are set when the
		/// dialog opens and replaced after each save.
		/// </summary>
		private string NtpServer = ""; 
		private bool MachineFlag = false;
		private bool CameraFlag = false;

		private System.Windows.Forms.Button btn_Apply;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_OK;
		
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkBox_Camera;
		private System.Windows.Forms.CheckBox chkBox_Enable;
		private System.Windows.Forms.TextBox text_NtpServer;
		private System.Windows.Forms.Label lbl_NtpServer;
		private System.Windows.Forms.Label lbl_Title;
		private System.Windows.Forms.TextBox textBox_Password;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbl_UserName;
		private System.Windows.Forms.TextBox textBox_UserName;

		/// <summary>
		/// The shared object passed in by the caller; the dialog writes its properties directly
		/// rather than working on a copy.
		/// </summary>
		private TimeSync.TimeSync timesync;

		private System.ComponentModel.Container components = null;

		#region コンストラクタ
		public Clock( TimeSync.TimeSync timeobj )
		{
			InitializeComponent();
			
			// タイムシンクロの停止
			timesync = timeobj; 
			// Paired with ReStart in Clock_Closed, which runs on every way of closing, so sync
			// stays paused only while this dialog is open.
			timesync.Stop();

			// NTPサーバーアドレスの取得
			NtpServer = timesync.NTPServer;
            // Cancel restores these values: the opening ones, or the last applied ones.
            MachineFlag = timesync.Enable;
            CameraFlag = timesync.CameraAdjust;

			//各オブジェクトへの値の設定
			text_NtpServer.Text  = NtpServer;
			chkBox_Enable.Checked = MachineFlag;
			chkBox_Camera.Checked = CameraFlag;

            // 特定ソフトウェアモデルの場合の制御
            if ( ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.VALT100U60C )
            {
                // The box keeps its loaded value and is still saved; it just cannot be changed.
                this.chkBox_Camera.Enabled = false;
            }

		}
		#endregion 

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
					if ( components != null )
					{
						components.Dispose();
					}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Most control properties are read from the form's resource file by key, so layout and
		/// text depend on those entries.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Clock));
			this.btn_Apply = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_OK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkBox_Camera = new System.Windows.Forms.CheckBox();
			this.chkBox_Enable = new System.Windows.Forms.CheckBox();
			this.text_NtpServer = new System.Windows.Forms.TextBox();
			this.lbl_NtpServer = new System.Windows.Forms.Label();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.textBox_Password = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lbl_UserName = new System.Windows.Forms.Label();
			this.textBox_UserName = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Apply
			// 
			this.btn_Apply.AccessibleDescription = resources.GetString("btn_Apply.AccessibleDescription");
			this.btn_Apply.AccessibleName = resources.GetString("btn_Apply.AccessibleName");
			this.btn_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Apply.Anchor")));
			this.btn_Apply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Apply.BackgroundImage")));
			this.btn_Apply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Apply.Dock")));
			this.btn_Apply.Enabled = ((bool)(resources.GetObject("btn_Apply.Enabled")));
			this.btn_Apply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Apply.FlatStyle")));
			this.btn_Apply.Font = ((System.Drawing.Font)(resources.GetObject("btn_Apply.Font")));
			this.btn_Apply.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_Apply.Image = ((System.Drawing.Image)(resources.GetObject("btn_Apply.Image")));
			this.btn_Apply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Apply.ImageAlign")));
			this.btn_Apply.ImageIndex = ((int)(resources.GetObject("btn_Apply.ImageIndex")));
			this.btn_Apply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Apply.ImeMode")));
			this.btn_Apply.Location = ((System.Drawing.Point)(resources.GetObject("btn_Apply.Location")));
			this.btn_Apply.Name = "btn_Apply";
			this.btn_Apply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Apply.RightToLeft")));
			this.btn_Apply.Size = ((System.Drawing.Size)(resources.GetObject("btn_Apply.Size")));
			this.btn_Apply.TabIndex = ((int)(resources.GetObject("btn_Apply.TabIndex")));
			this.btn_Apply.Text = resources.GetString("btn_Apply.Text");
			this.btn_Apply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Apply.TextAlign")));
			this.btn_Apply.Visible = ((bool)(resources.GetObject("btn_Apply.Visible")));
			this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.AccessibleDescription = resources.GetString("btn_Cancel.AccessibleDescription");
			this.btn_Cancel.AccessibleName = resources.GetString("btn_Cancel.AccessibleName");
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Cancel.Anchor")));
			this.btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
			this.btn_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Cancel.Dock")));
			this.btn_Cancel.Enabled = ((bool)(resources.GetObject("btn_Cancel.Enabled")));
			this.btn_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Cancel.FlatStyle")));
			this.btn_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("btn_Cancel.Font")));
			this.btn_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
			this.btn_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.ImageAlign")));
			this.btn_Cancel.ImageIndex = ((int)(resources.GetObject("btn_Cancel.ImageIndex")));
			this.btn_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Cancel.ImeMode")));
			this.btn_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("btn_Cancel.Location")));
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Cancel.RightToLeft")));
			this.btn_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("btn_Cancel.Size")));
			this.btn_Cancel.TabIndex = ((int)(resources.GetObject("btn_Cancel.TabIndex")));
			this.btn_Cancel.Text = resources.GetString("btn_Cancel.Text");
			this.btn_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.TextAlign")));
			this.btn_Cancel.Visible = ((bool)(resources.GetObject("btn_Cancel.Visible")));
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.AccessibleDescription = resources.GetString("btn_OK.AccessibleDescription");
			this.btn_OK.AccessibleName = resources.GetString("btn_OK.AccessibleName");
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_OK.Anchor")));
			this.btn_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImage")));
			this.btn_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_OK.Dock")));
			this.btn_OK.Enabled = ((bool)(resources.GetObject("btn_OK.Enabled")));
			this.btn_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_OK.FlatStyle")));
			this.btn_OK.Font = ((System.Drawing.Font)(resources.GetObject("btn_OK.Font")));
			this.btn_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_OK.Image = ((System.Drawing.Image)(resources.GetObject("btn_OK.Image")));
			this.btn_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_OK.ImageAlign")));
			this.btn_OK.ImageIndex = ((int)(resources.GetObject("btn_OK.ImageIndex")));
			this.btn_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_OK.ImeMode")));
			this.btn_OK.Location = ((System.Drawing.Point)(resources.GetObject("btn_OK.Location")));
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_OK.RightToLeft")));
			this.btn_OK.Size = ((System.Drawing.Size)(resources.GetObject("btn_OK.Size")));
			this.btn_OK.TabIndex = ((int)(resources.GetObject("btn_OK.TabIndex")));
			this.btn_OK.Text = resources.GetString("btn_OK.Text");
			this.btn_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_OK.TextAlign")));
			this.btn_OK.Visible = ((bool)(resources.GetObject("btn_OK.Visible")));
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.chkBox_Camera);
			this.panel1.Controls.Add(this.chkBox_Enable);
			this.panel1.Controls.Add(this.text_NtpServer);
			this.panel1.Controls.Add(this.lbl_NtpServer);
			this.panel1.Controls.Add(this.lbl_Title);
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// chkBox_Camera
			// 
			this.chkBox_Camera.AccessibleDescription = resources.GetString("chkBox_Camera.AccessibleDescription");
			this.chkBox_Camera.AccessibleName = resources.GetString("chkBox_Camera.AccessibleName");
			this.chkBox_Camera.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_Camera.Anchor")));
			this.chkBox_Camera.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_Camera.Appearance")));
			this.chkBox_Camera.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_Camera.BackgroundImage")));
			this.chkBox_Camera.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Camera.CheckAlign")));
			this.chkBox_Camera.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_Camera.Dock")));
			this.chkBox_Camera.Enabled = ((bool)(resources.GetObject("chkBox_Camera.Enabled")));
			this.chkBox_Camera.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_Camera.FlatStyle")));
			this.chkBox_Camera.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_Camera.Font")));
			this.chkBox_Camera.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_Camera.Image")));
			this.chkBox_Camera.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Camera.ImageAlign")));
			this.chkBox_Camera.ImageIndex = ((int)(resources.GetObject("chkBox_Camera.ImageIndex")));
			this.chkBox_Camera.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_Camera.ImeMode")));
			this.chkBox_Camera.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_Camera.Location")));
			this.chkBox_Camera.Name = "chkBox_Camera";
			this.chkBox_Camera.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_Camera.RightToLeft")));
			this.chkBox_Camera.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_Camera.Size")));
			this.chkBox_Camera.TabIndex = ((int)(resources.GetObject("chkBox_Camera.TabIndex")));
			this.chkBox_Camera.Text = resources.GetString("chkBox_Camera.Text");
			this.chkBox_Camera.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Camera.TextAlign")));
			this.chkBox_Camera.Visible = ((bool)(resources.GetObject("chkBox_Camera.Visible")));
			// 
			// chkBox_Enable
			// 
			this.chkBox_Enable.AccessibleDescription = resources.GetString("chkBox_Enable.AccessibleDescription");
			this.chkBox_Enable.AccessibleName = resources.GetString("chkBox_Enable.AccessibleName");
			this.chkBox_Enable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_Enable.Anchor")));
			this.chkBox_Enable.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_Enable.Appearance")));
			this.chkBox_Enable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_Enable.BackgroundImage")));
			this.chkBox_Enable.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.CheckAlign")));
			this.chkBox_Enable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_Enable.Dock")));
			this.chkBox_Enable.Enabled = ((bool)(resources.GetObject("chkBox_Enable.Enabled")));
			this.chkBox_Enable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_Enable.FlatStyle")));
			this.chkBox_Enable.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_Enable.Font")));
			this.chkBox_Enable.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_Enable.Image")));
			this.chkBox_Enable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.ImageAlign")));
			this.chkBox_Enable.ImageIndex = ((int)(resources.GetObject("chkBox_Enable.ImageIndex")));
			this.chkBox_Enable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_Enable.ImeMode")));
			this.chkBox_Enable.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_Enable.Location")));
			this.chkBox_Enable.Name = "chkBox_Enable";
			this.chkBox_Enable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_Enable.RightToLeft")));
			this.chkBox_Enable.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_Enable.Size")));
			this.chkBox_Enable.TabIndex = ((int)(resources.GetObject("chkBox_Enable.TabIndex")));
			this.chkBox_Enable.Text = resources.GetString("chkBox_Enable.Text");
			this.chkBox_Enable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.TextAlign")));
			this.chkBox_Enable.Visible = ((bool)(resources.GetObject("chkBox_Enable.Visible")));
			this.chkBox_Enable.CheckedChanged += new System.EventHandler(this.chkBox_Enable_CheckedChanged);
			// 
			// text_NtpServer
			// 
			this.text_NtpServer.AccessibleDescription = resources.GetString("text_NtpServer.AccessibleDescription");
			this.text_NtpServer.AccessibleName = resources.GetString("text_NtpServer.AccessibleName");
			this.text_NtpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("text_NtpServer.Anchor")));
			this.text_NtpServer.AutoSize = ((bool)(resources.GetObject("text_NtpServer.AutoSize")));
			this.text_NtpServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("text_NtpServer.BackgroundImage")));
			this.text_NtpServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("text_NtpServer.Dock")));
			this.text_NtpServer.Enabled = ((bool)(resources.GetObject("text_NtpServer.Enabled")));
			this.text_NtpServer.Font = ((System.Drawing.Font)(resources.GetObject("text_NtpServer.Font")));
			this.text_NtpServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("text_NtpServer.ImeMode")));
			this.text_NtpServer.Location = ((System.Drawing.Point)(resources.GetObject("text_NtpServer.Location")));
			this.text_NtpServer.MaxLength = ((int)(resources.GetObject("text_NtpServer.MaxLength")));
			this.text_NtpServer.Multiline = ((bool)(resources.GetObject("text_NtpServer.Multiline")));
			this.text_NtpServer.Name = "text_NtpServer";
			this.text_NtpServer.PasswordChar = ((char)(resources.GetObject("text_NtpServer.PasswordChar")));
			this.text_NtpServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("text_NtpServer.RightToLeft")));
			this.text_NtpServer.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("text_NtpServer.ScrollBars")));
			this.text_NtpServer.Size = ((System.Drawing.Size)(resources.GetObject("text_NtpServer.Size")));
			this.text_NtpServer.TabIndex = ((int)(resources.GetObject("text_NtpServer.TabIndex")));
			this.text_NtpServer.Text = resources.GetString("text_NtpServer.Text");
			this.text_NtpServer.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("text_NtpServer.TextAlign")));
			this.text_NtpServer.Visible = ((bool)(resources.GetObject("text_NtpServer.Visible")));
			this.text_NtpServer.WordWrap = ((bool)(resources.GetObject("text_NtpServer.WordWrap")));
			// 
			// lbl_NtpServer
			// 
			this.lbl_NtpServer.AccessibleDescription = resources.GetString("lbl_NtpServer.AccessibleDescription");
			this.lbl_NtpServer.AccessibleName = resources.GetString("lbl_NtpServer.AccessibleName");
			this.lbl_NtpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_NtpServer.Anchor")));
			this.lbl_NtpServer.AutoSize = ((bool)(resources.GetObject("lbl_NtpServer.AutoSize")));
			this.lbl_NtpServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_NtpServer.Dock")));
			this.lbl_NtpServer.Enabled = ((bool)(resources.GetObject("lbl_NtpServer.Enabled")));
			this.lbl_NtpServer.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NtpServer.Font")));
			this.lbl_NtpServer.Image = ((System.Drawing.Image)(resources.GetObject("lbl_NtpServer.Image")));
			this.lbl_NtpServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_NtpServer.ImageAlign")));
			this.lbl_NtpServer.ImageIndex = ((int)(resources.GetObject("lbl_NtpServer.ImageIndex")));
			this.lbl_NtpServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_NtpServer.ImeMode")));
			this.lbl_NtpServer.Location = ((System.Drawing.Point)(resources.GetObject("lbl_NtpServer.Location")));
			this.lbl_NtpServer.Name = "lbl_NtpServer";
			this.lbl_NtpServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_NtpServer.RightToLeft")));
			this.lbl_NtpServer.Size = ((System.Drawing.Size)(resources.GetObject("lbl_NtpServer.Size")));
			this.lbl_NtpServer.TabIndex = ((int)(resources.GetObject("lbl_NtpServer.TabIndex")));
			this.lbl_NtpServer.Text = resources.GetString("lbl_NtpServer.Text");
			this.lbl_NtpServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_NtpServer.TextAlign")));
			this.lbl_NtpServer.Visible = ((bool)(resources.GetObject("lbl_NtpServer.Visible")));
			// 
			// lbl_Title
			// 
			this.lbl_Title.AccessibleDescription = resources.GetString("lbl_Title.AccessibleDescription");
			this.lbl_Title.AccessibleName = resources.GetString("lbl_Title.AccessibleName");
			this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Title.Anchor")));
			this.lbl_Title.AutoSize = ((bool)(resources.GetObject("lbl_Title.AutoSize")));
			this.lbl_Title.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Title.Dock")));
			this.lbl_Title.Enabled = ((bool)(resources.GetObject("lbl_Title.Enabled")));
			this.lbl_Title.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Title.Font")));
			this.lbl_Title.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Title.Image")));
			this.lbl_Title.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Title.ImageAlign")));
			this.lbl_Title.ImageIndex = ((int)(resources.GetObject("lbl_Title.ImageIndex")));
			this.lbl_Title.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Title.ImeMode")));
			this.lbl_Title.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Title.Location")));
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Title.RightToLeft")));
			this.lbl_Title.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Title.Size")));
			this.lbl_Title.TabIndex = ((int)(resources.GetObject("lbl_Title.TabIndex")));
			this.lbl_Title.Text = resources.GetString("lbl_Title.Text");
			this.lbl_Title.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Title.TextAlign")));
			this.lbl_Title.Visible = ((bool)(resources.GetObject("lbl_Title.Visible")));
			// 
			// textBox_Password
			// 
			this.textBox_Password.AccessibleDescription = resources.GetString("textBox_Password.AccessibleDescription");
			this.textBox_Password.AccessibleName = resources.GetString("textBox_Password.AccessibleName");
			this.textBox_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox_Password.Anchor")));
			this.textBox_Password.AutoSize = ((bool)(resources.GetObject("textBox_Password.AutoSize")));
			this.textBox_Password.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox_Password.BackgroundImage")));
			this.textBox_Password.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox_Password.Dock")));
			this.textBox_Password.Enabled = ((bool)(resources.GetObject("textBox_Password.Enabled")));
			this.textBox_Password.Font = ((System.Drawing.Font)(resources.GetObject("textBox_Password.Font")));
			this.textBox_Password.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox_Password.ImeMode")));
			this.textBox_Password.Location = ((System.Drawing.Point)(resources.GetObject("textBox_Password.Location")));
			this.textBox_Password.MaxLength = ((int)(resources.GetObject("textBox_Password.MaxLength")));
			this.textBox_Password.Multiline = ((bool)(resources.GetObject("textBox_Password.Multiline")));
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.PasswordChar = ((char)(resources.GetObject("textBox_Password.PasswordChar")));
			this.textBox_Password.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox_Password.RightToLeft")));
			this.textBox_Password.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox_Password.ScrollBars")));
			this.textBox_Password.Size = ((System.Drawing.Size)(resources.GetObject("textBox_Password.Size")));
			this.textBox_Password.TabIndex = ((int)(resources.GetObject("textBox_Password.TabIndex")));
			this.textBox_Password.Text = resources.GetString("textBox_Password.Text");
			this.textBox_Password.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox_Password.TextAlign")));
			this.textBox_Password.Visible = ((bool)(resources.GetObject("textBox_Password.Visible")));
			this.textBox_Password.WordWrap = ((bool)(resources.GetObject("textBox_Password.WordWrap")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// lbl_UserName
			// 
			this.lbl_UserName.AccessibleDescription = resources.GetString("lbl_UserName.AccessibleDescription");
			this.lbl_UserName.AccessibleName = resources.GetString("lbl_UserName.AccessibleName");
			this.lbl_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_UserName.Anchor")));
			this.lbl_UserName.AutoSize = ((bool)(resources.GetObject("lbl_UserName.AutoSize")));
			this.lbl_UserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_UserName.Dock")));
			this.lbl_UserName.Enabled = ((bool)(resources.GetObject("lbl_UserName.Enabled")));
			this.lbl_UserName.Font = ((System.Drawing.Font)(resources.GetObject("lbl_UserName.Font")));
			this.lbl_UserName.Image = ((System.Drawing.Image)(resources.GetObject("lbl_UserName.Image")));
			this.lbl_UserName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_UserName.ImageAlign")));
			this.lbl_UserName.ImageIndex = ((int)(resources.GetObject("lbl_UserName.ImageIndex")));
			this.lbl_UserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_UserName.ImeMode")));
			this.lbl_UserName.Location = ((System.Drawing.Point)(resources.GetObject("lbl_UserName.Location")));
			this.lbl_UserName.Name = "lbl_UserName";
			this.lbl_UserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_UserName.RightToLeft")));
			this.lbl_UserName.Size = ((System.Drawing.Size)(resources.GetObject("lbl_UserName.Size")));
			this.lbl_UserName.TabIndex = ((int)(resources.GetObject("lbl_UserName.TabIndex")));
			this.lbl_UserName.Text = resources.GetString("lbl_UserName.Text");
			this.lbl_UserName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_UserName.TextAlign")));
			this.lbl_UserName.Visible = ((bool)(resources.GetObject("lbl_UserName.Visible")));
			// 
			// textBox_UserName
			// 
			this.textBox_UserName.AccessibleDescription = resources.GetString("textBox_UserName.AccessibleDescription");
			this.textBox_UserName.AccessibleName = resources.GetString("textBox_UserName.AccessibleName");
			this.textBox_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox_UserName.Anchor")));
			this.textBox_UserName.AutoSize = ((bool)(resources.GetObject("textBox_UserName.AutoSize")));
			this.textBox_UserName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox_UserName.BackgroundImage")));
			this.textBox_UserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox_UserName.Dock")));
			this.textBox_UserName.Enabled = ((bool)(resources.GetObject("textBox_UserName.Enabled")));
			this.textBox_UserName.Font = ((System.Drawing.Font)(resources.GetObject("textBox_UserName.Font")));
			this.textBox_UserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox_UserName.ImeMode")));
			this.textBox_UserName.Location = ((System.Drawing.Point)(resources.GetObject("textBox_UserName.Location")));
			this.textBox_UserName.MaxLength = ((int)(resources.GetObject("textBox_UserName.MaxLength")));
			this.textBox_UserName.Multiline = ((bool)(resources.GetObject("textBox_UserName.Multiline")));
			this.textBox_UserName.Name = "textBox_UserName";
			this.textBox_UserName.PasswordChar = ((char)(resources.GetObject("textBox_UserName.PasswordChar")));
			this.textBox_UserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox_UserName.RightToLeft")));
			this.textBox_UserName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox_UserName.ScrollBars")));
			this.textBox_UserName.Size = ((System.Drawing.Size)(resources.GetObject("textBox_UserName.Size")));
			this.textBox_UserName.TabIndex = ((int)(resources.GetObject("textBox_UserName.TabIndex")));
			this.textBox_UserName.Text = resources.GetString("textBox_UserName.Text");
			this.textBox_UserName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox_UserName.TextAlign")));
			this.textBox_UserName.Visible = ((bool)(resources.GetObject("textBox_UserName.Visible")));
			this.textBox_UserName.WordWrap = ((bool)(resources.GetObject("textBox_UserName.WordWrap")));
			// 
			// Clock
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btn_Apply);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.textBox_UserName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbl_UserName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Clock";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closed += new System.EventHandler(this.Clock_Closed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region システムイベント
		/// <summary>
		/// OKボタンのクリックイベント
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// The field must be set before queueing, because the worker closes this dialog through
			// it; ShowDialog blocks until then.
			sending = new CameraSetting.Sending(false);
				ThreadPool.QueueUserWorkItem(new WaitCallback(SendClockSetting),true);
				// While this modal dialog runs its loop, the UI thread keeps pumping messages, so
				// the worker's Invoke calls can complete instead of blocking forever.
				sending.ShowDialog(this);
			// ShowDialog returns only after the worker has called ok_close.
			sending.Dispose();
			sending = null;
			this.Close();
		}

		/// <summary>
		/// Cancelボタンのクリックイベント
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Only the timesync object is restored; nothing is written to the settings file here.
			timesync.NTPServer = NtpServer;
			timesync.Enable = MachineFlag;
			timesync.CameraAdjust = CameraFlag;
			this.Close();
		}
	
		/// <summary>
		/// 適用ボタンのクリックイベント
		/// </summary>
		private void btn_Apply_Click(object sender, System.EventArgs e)
		{
			// Same as OK, but the dialog stays open.
			sending = new CameraSetting.Sending(false);
				ThreadPool.QueueUserWorkItem(new WaitCallback(SendClockSetting),true);
				sending.ShowDialog(this);
			sending.Dispose();
			sending = null;
		}
		#endregion

		#region システムイベント以外
		/// <summary>
		/// NTPサーバー情報をタイムサンクロ情報へ登録
		/// </summary>
		private void SendClockSetting(object obj)
		{
			// Every exception is swallowed so ok_close is always reached; otherwise the modal
			// Sending dialog would never close.
			try
			{
				// The returned bool is ignored here.
				RegistNTPInfo();
			}
			catch (Exception){}
			//送信正常終了
			sending.ok_close();
		}

		/// <summary>
		/// 設定ファイルへのNTPサーバー情報などの登録
		/// </summary>
		private bool RegistNTPInfo()
		{
			//NTPサーバーアドレスの設定
			this.Invoke( new MethodInvoker( ReadNTPInputs ) );

			//同期化動作の実行
			if( timesync.Enable || timesync.CameraAdjust )
			{
				// A failed sync only warns; the settings below are saved whether or not it
				// succeeded, and also when no sync is run.
				if( timesync.SyncAdjust() == false )									//-NTP取得失敗-
				{
					//エラーダイアログの表示
					this.Invoke( new MethodInvoker( ShowNTPServerError ) );
				}
			}
            
			// At this point timesync holds the dialog's inputs, so these inputs are what gets
			// persisted.
			ApplicationData.ApplicationData.OtherSettings.ClockNTPServer = timesync.NTPServer;
			ApplicationData.ApplicationData.OtherSettings.ClockMachineAdjust = timesync.Enable;
			ApplicationData.ApplicationData.OtherSettings.ClockCameraAdjust = timesync.CameraAdjust;
			ApplicationData.ApplicationData.OtherSettings.Save();
			// What is saved is what a later Cancel goes back to.
			NtpServer = timesync.NTPServer;
			MachineFlag = timesync.Enable;
			CameraFlag = timesync.CameraAdjust;
			return true;			
		}
		
		/// <summary>
		/// Runs on the UI thread via Invoke, because the worker thread must not read the controls
		/// directly.
		/// </summary>
		private void ReadNTPInputs()
		{
			timesync.NTPServer =   	text_NtpServer.Text;
			timesync.Enable = chkBox_Enable.Checked;
			timesync.CameraAdjust = chkBox_Camera.Checked;
		}

		/// <summary>
		/// Also marshalled through Invoke. The message box is owned by this form, so it appears
		/// above the dialog while the worker waits for it to be dismissed.
		/// </summary>
		private void ShowNTPServerError()
		{
			MessageBox.Show( this, ApplicationData.ApplicationData.LocRM.GetString("Clock.NTPServerError") , "", MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}

		private void chkBox_Enable_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void Clock_Closed(object sender, System.EventArgs e)
		{
			//タイムシンクロの再開
			timesync.ReStart();
		}
		#endregion
	}
}
