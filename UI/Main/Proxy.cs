/*
 * Edits the proxy settings held in ApplicationData.OtherSettings through a dialog. The constructor
 * copies the stored server, port, user, password and auth flag into the controls. OK and Apply
 * both call RegistProxyInfo, which validates server and port, writes the values back, saves them
 * and copies OtherSettings.Proxy to CameraManager entries 0 to 127. OK closes only when that
 * succeeds, Apply leaves the form open either way, and Cancel closes without writing anything
 * itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	/// <summary>
	/// Proxy 画面のフォーム・クラス
	/// </summary>
	public class Proxy : System.Windows.Forms.Form
	{
		#region コンストラクタ
		/// <summary>
		/// Proxy コンストラクタ
		/// </summary>
		public Proxy()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.text_ProxyServer.Text = ApplicationData.ApplicationData.OtherSettings.ProxyServer;
			this.text_Port.Text			= ApplicationData.ApplicationData.OtherSettings.ProxyPort;
			this.textBox_UserName.Text	= ApplicationData.ApplicationData.OtherSettings.ProxyUser;
			this.textBox_Password.Text	= ApplicationData.ApplicationData.OtherSettings.ProxyPass;
			this.chkBox_Enable.Checked	= ApplicationData.ApplicationData.OtherSettings.ProxyEnableAuth;
			// Set explicitly because assigning Checked raises CheckedChanged only when the value
			// changes, so an unchecked box would otherwise leave the panel in its designer state.
			this.panelEx1.Enabled		= this.chkBox_Enable.Checked;			
		}

		#endregion

		#region リソースの使用終了処理
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// </summary>
        private System.Windows.Forms.Button btn_Apply;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkBox_Enable;
		private System.Windows.Forms.TextBox textBox_Password;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbl_UserName;
		private System.Windows.Forms.TextBox textBox_UserName;
		private System.Windows.Forms.TextBox text_Port;
		private System.Windows.Forms.TextBox text_ProxyServer;
		private System.Windows.Forms.Label lbl_Port;
		private System.Windows.Forms.Label lbl_ProxyServer;
		private PanelEx panelEx1;
		private System.Windows.Forms.Label lbl_Title;
        private System.ComponentModel.Container components = null;
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Proxy));
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkBox_Enable = new System.Windows.Forms.CheckBox();
            this.panelEx1 = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PanelEx();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.textBox_UserName = new System.Windows.Forms.TextBox();
            this.text_Port = new System.Windows.Forms.TextBox();
            this.text_ProxyServer = new System.Windows.Forms.TextBox();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.lbl_ProxyServer = new System.Windows.Forms.Label();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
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
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.chkBox_Enable);
            this.panel1.Controls.Add(this.panelEx1);
            this.panel1.Controls.Add(this.text_Port);
            this.panel1.Controls.Add(this.text_ProxyServer);
            this.panel1.Controls.Add(this.lbl_Port);
            this.panel1.Controls.Add(this.lbl_ProxyServer);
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
            // panelEx1
            // 
            this.panelEx1.AccessibleDescription = resources.GetString("panelEx1.AccessibleDescription");
            this.panelEx1.AccessibleName = resources.GetString("panelEx1.AccessibleName");
            this.panelEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEx1.Anchor")));
            this.panelEx1.AutoScroll = ((bool)(resources.GetObject("panelEx1.AutoScroll")));
            this.panelEx1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEx1.AutoScrollMargin")));
            this.panelEx1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEx1.AutoScrollMinSize")));
            this.panelEx1.BackColor = System.Drawing.Color.Transparent;
            this.panelEx1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEx1.BackgroundImage")));
            this.panelEx1.Controls.Add(this.textBox_Password);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Controls.Add(this.lbl_UserName);
            this.panelEx1.Controls.Add(this.textBox_UserName);
            this.panelEx1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEx1.Dock")));
            this.panelEx1.Enabled = ((bool)(resources.GetObject("panelEx1.Enabled")));
            this.panelEx1.FlameColor = System.Drawing.SystemColors.Control;
            this.panelEx1.FlameSize = 2;
            this.panelEx1.Font = ((System.Drawing.Font)(resources.GetObject("panelEx1.Font")));
            this.panelEx1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEx1.ImeMode")));
            this.panelEx1.InnerColor = System.Drawing.Color.White;
            this.panelEx1.Location = ((System.Drawing.Point)(resources.GetObject("panelEx1.Location")));
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEx1.RightToLeft")));
            this.panelEx1.Size = ((System.Drawing.Size)(resources.GetObject("panelEx1.Size")));
            this.panelEx1.TabIndex = ((int)(resources.GetObject("panelEx1.TabIndex")));
            this.panelEx1.Text = resources.GetString("panelEx1.Text");
            this.panelEx1.Visible = ((bool)(resources.GetObject("panelEx1.Visible")));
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
            // text_Port
            // 
            this.text_Port.AccessibleDescription = resources.GetString("text_Port.AccessibleDescription");
            this.text_Port.AccessibleName = resources.GetString("text_Port.AccessibleName");
            this.text_Port.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("text_Port.Anchor")));
            this.text_Port.AutoSize = ((bool)(resources.GetObject("text_Port.AutoSize")));
            this.text_Port.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("text_Port.BackgroundImage")));
            this.text_Port.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("text_Port.Dock")));
            this.text_Port.Enabled = ((bool)(resources.GetObject("text_Port.Enabled")));
            this.text_Port.Font = ((System.Drawing.Font)(resources.GetObject("text_Port.Font")));
            this.text_Port.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("text_Port.ImeMode")));
            this.text_Port.Location = ((System.Drawing.Point)(resources.GetObject("text_Port.Location")));
            this.text_Port.MaxLength = ((int)(resources.GetObject("text_Port.MaxLength")));
            this.text_Port.Multiline = ((bool)(resources.GetObject("text_Port.Multiline")));
            this.text_Port.Name = "text_Port";
            this.text_Port.PasswordChar = ((char)(resources.GetObject("text_Port.PasswordChar")));
            this.text_Port.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("text_Port.RightToLeft")));
            this.text_Port.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("text_Port.ScrollBars")));
            this.text_Port.Size = ((System.Drawing.Size)(resources.GetObject("text_Port.Size")));
            this.text_Port.TabIndex = ((int)(resources.GetObject("text_Port.TabIndex")));
            this.text_Port.Text = resources.GetString("text_Port.Text");
            this.text_Port.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("text_Port.TextAlign")));
            this.text_Port.Visible = ((bool)(resources.GetObject("text_Port.Visible")));
            this.text_Port.WordWrap = ((bool)(resources.GetObject("text_Port.WordWrap")));
            this.text_Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Port_KeyPress);
            // 
            // text_ProxyServer
            // 
            this.text_ProxyServer.AccessibleDescription = resources.GetString("text_ProxyServer.AccessibleDescription");
            this.text_ProxyServer.AccessibleName = resources.GetString("text_ProxyServer.AccessibleName");
            this.text_ProxyServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("text_ProxyServer.Anchor")));
            this.text_ProxyServer.AutoSize = ((bool)(resources.GetObject("text_ProxyServer.AutoSize")));
            this.text_ProxyServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("text_ProxyServer.BackgroundImage")));
            this.text_ProxyServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("text_ProxyServer.Dock")));
            this.text_ProxyServer.Enabled = ((bool)(resources.GetObject("text_ProxyServer.Enabled")));
            this.text_ProxyServer.Font = ((System.Drawing.Font)(resources.GetObject("text_ProxyServer.Font")));
            this.text_ProxyServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("text_ProxyServer.ImeMode")));
            this.text_ProxyServer.Location = ((System.Drawing.Point)(resources.GetObject("text_ProxyServer.Location")));
            this.text_ProxyServer.MaxLength = ((int)(resources.GetObject("text_ProxyServer.MaxLength")));
            this.text_ProxyServer.Multiline = ((bool)(resources.GetObject("text_ProxyServer.Multiline")));
            this.text_ProxyServer.Name = "text_ProxyServer";
            this.text_ProxyServer.PasswordChar = ((char)(resources.GetObject("text_ProxyServer.PasswordChar")));
            this.text_ProxyServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("text_ProxyServer.RightToLeft")));
            this.text_ProxyServer.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("text_ProxyServer.ScrollBars")));
            this.text_ProxyServer.Size = ((System.Drawing.Size)(resources.GetObject("text_ProxyServer.Size")));
            this.text_ProxyServer.TabIndex = ((int)(resources.GetObject("text_ProxyServer.TabIndex")));
            this.text_ProxyServer.Text = resources.GetString("text_ProxyServer.Text");
            this.text_ProxyServer.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("text_ProxyServer.TextAlign")));
            this.text_ProxyServer.Visible = ((bool)(resources.GetObject("text_ProxyServer.Visible")));
            this.text_ProxyServer.WordWrap = ((bool)(resources.GetObject("text_ProxyServer.WordWrap")));
            // 
            // lbl_Port
            // 
            this.lbl_Port.AccessibleDescription = resources.GetString("lbl_Port.AccessibleDescription");
            this.lbl_Port.AccessibleName = resources.GetString("lbl_Port.AccessibleName");
            this.lbl_Port.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Port.Anchor")));
            this.lbl_Port.AutoSize = ((bool)(resources.GetObject("lbl_Port.AutoSize")));
            this.lbl_Port.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Port.Dock")));
            this.lbl_Port.Enabled = ((bool)(resources.GetObject("lbl_Port.Enabled")));
            this.lbl_Port.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Port.Font")));
            this.lbl_Port.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Port.Image")));
            this.lbl_Port.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Port.ImageAlign")));
            this.lbl_Port.ImageIndex = ((int)(resources.GetObject("lbl_Port.ImageIndex")));
            this.lbl_Port.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Port.ImeMode")));
            this.lbl_Port.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Port.Location")));
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Port.RightToLeft")));
            this.lbl_Port.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Port.Size")));
            this.lbl_Port.TabIndex = ((int)(resources.GetObject("lbl_Port.TabIndex")));
            this.lbl_Port.Text = resources.GetString("lbl_Port.Text");
            this.lbl_Port.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Port.TextAlign")));
            this.lbl_Port.Visible = ((bool)(resources.GetObject("lbl_Port.Visible")));
            // 
            // lbl_ProxyServer
            // 
            this.lbl_ProxyServer.AccessibleDescription = resources.GetString("lbl_ProxyServer.AccessibleDescription");
            this.lbl_ProxyServer.AccessibleName = resources.GetString("lbl_ProxyServer.AccessibleName");
            this.lbl_ProxyServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_ProxyServer.Anchor")));
            this.lbl_ProxyServer.AutoSize = ((bool)(resources.GetObject("lbl_ProxyServer.AutoSize")));
            this.lbl_ProxyServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_ProxyServer.Dock")));
            this.lbl_ProxyServer.Enabled = ((bool)(resources.GetObject("lbl_ProxyServer.Enabled")));
            this.lbl_ProxyServer.Font = ((System.Drawing.Font)(resources.GetObject("lbl_ProxyServer.Font")));
            this.lbl_ProxyServer.Image = ((System.Drawing.Image)(resources.GetObject("lbl_ProxyServer.Image")));
            this.lbl_ProxyServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_ProxyServer.ImageAlign")));
            this.lbl_ProxyServer.ImageIndex = ((int)(resources.GetObject("lbl_ProxyServer.ImageIndex")));
            this.lbl_ProxyServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_ProxyServer.ImeMode")));
            this.lbl_ProxyServer.Location = ((System.Drawing.Point)(resources.GetObject("lbl_ProxyServer.Location")));
            this.lbl_ProxyServer.Name = "lbl_ProxyServer";
            this.lbl_ProxyServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_ProxyServer.RightToLeft")));
            this.lbl_ProxyServer.Size = ((System.Drawing.Size)(resources.GetObject("lbl_ProxyServer.Size")));
            this.lbl_ProxyServer.TabIndex = ((int)(resources.GetObject("lbl_ProxyServer.TabIndex")));
            this.lbl_ProxyServer.Text = resources.GetString("lbl_ProxyServer.Text");
            this.lbl_ProxyServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_ProxyServer.TextAlign")));
            this.lbl_ProxyServer.Visible = ((bool)(resources.GetObject("lbl_ProxyServer.Visible")));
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
            // Proxy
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
            this.Name = "Proxy";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.panel1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region イベント

		/// <summary>
		///	OKボタンイベント
		///	</summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// On a validation failure the form stays open with focus on the field that failed.
			if (!RegistProxyInfo())
			{
				return;
			}

			this.Close();
		}

		/// <summary>
		///	取消ボタンイベント
		///	</summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// 適応ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
            // The result is ignored because the form stays open whether or not the save succeeded.
            RegistProxyInfo();
        }

		/// <summary>
		///	Proxy 登録
		///	</summary>
		private bool RegistProxyInfo()
		{
			//サーバ名
			if ( this.text_ProxyServer.Text.Length == 0 && this.text_Port.Text.Length > 0 )
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Proxy.ServerSetError"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);	//サーバ名が入力されていません。
				this.text_ProxyServer.Focus();	//フォーカスセット処理
				return false;
			}

			//ポート番号
			if (this.text_Port.Text.Length > 0)
			{
				// KeyPress filtering does not catch pasted text, so the port is parsed again here.
				// For example, "8080" passes, while "70000" overflows UInt16 and "abc" fails to
				// parse.
				try
				{
					if ( UInt16.Parse(this.text_Port.Text) == 0 ) 
					{
						// Zero is a valid UInt16, so it is turned into an exception to share the
						// same warning path as out-of-range or non-numeric input.
						throw new System.OverflowException();
					}
				}
				catch (System.Exception )
				{
					MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Proxy.PortSetError"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);	//ポート番号が入力されていません。
					this.text_Port.Focus();	//フォーカスセット処理
					return false;
				}
			}

			//登録処理
			ApplicationData.ApplicationData.OtherSettings.ProxyServer	= this.text_ProxyServer.Text;
			ApplicationData.ApplicationData.OtherSettings.ProxyPort		= this.text_Port.Text;
			ApplicationData.ApplicationData.OtherSettings.ProxyUser		= this.textBox_UserName.Text;
			ApplicationData.ApplicationData.OtherSettings.ProxyPass		= this.textBox_Password.Text;
			ApplicationData.ApplicationData.OtherSettings.ProxyEnableAuth = this.chkBox_Enable.Checked;

			// Save runs only after every field has been assigned, so all of the values are
			// persisted together.
			ApplicationData.ApplicationData.OtherSettings.Save();

			//カメラ毎に設定する場合、最大数分ループさせる
			//カメラリストから該当カメラを取得
			for (int i = 0; i < 128; i++)
			{
				// Each of indices 0 to 127 receives the same OtherSettings.Proxy value, read after
				// the assignments above.
				ApplicationData.ApplicationData.CameraManager[i].Proxy = ApplicationData.ApplicationData.OtherSettings.Proxy;
			}

			return true;
		}
		#endregion

		private void chkBox_Enable_CheckedChanged(object sender, System.EventArgs e)
		{
			// User name and password stay editable only while authentication is checked. Their
			// text is still saved when the box is unchecked.
			this.panelEx1.Enabled = this.chkBox_Enable.Checked;
		}

		private void text_Port_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//半角数字以外は入力させない
			e.Handled = (e.KeyChar < '0' || '9' < e.KeyChar) && (e.KeyChar != (char)Keys.Back);
		}
	}
}
