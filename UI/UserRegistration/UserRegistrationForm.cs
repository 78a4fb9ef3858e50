/*
 * Edits a list of up to ten user accounts in a working UserManager that the constructor loads
 * apart from the shared ApplicationData.UserManager. Add, delete, password change and authority
 * edit work on users taken from that working copy; Save copies it into the shared manager, writes
 * it out and raises UserRegistrationSetting. On closing, CheckChangeLayout compares the two
 * managers slot by slot and asks whether to save, and a Cancel keeps the form open. The password
 * boxes show a single "*" once left, while their TextChanged handlers keep the typed text in
 * workPassword and workConfPassword, which all validation reads. Callers reach the form through
 * Instance, which builds a new one once the old one is disposed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UserManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.UserRegistration
{
	/// <summary>
	/// UserRegistrationForm の概要の説明です。
	/// </summary>
	public class UserRegistrationForm : System.Windows.Forms.Form
	{
		// ----- public event -------------
		public event UserRegistrationSettingEventHandler	UserRegistrationSetting;

			
		private System.Windows.Forms.Button button_Apply;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Edit;
		private System.Windows.Forms.Button button_delete;
		private System.Windows.Forms.Button button_Change;
		private System.Windows.Forms.Button button_Add;
		private System.Windows.Forms.TextBox textBox_Pass_Conf;
		private System.Windows.Forms.TextBox textBox_Pass;
		private System.Windows.Forms.TextBox textBox_UserId;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ListBox listBox_User;
		private System.Windows.Forms.Label label_Pass_Con;
		private System.Windows.Forms.Label label_Pass;
		private System.Windows.Forms.Label label_UserId;
		private System.Windows.Forms.Label label_Title;
		/// <summary>
		/// Holds the form returned by Instance; replaced whenever it is null or disposed.
		/// </summary>
		static UserRegistrationForm _instance;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Every button acts on this copy. CheckChangeLayout compares it with the shared manager,
		/// and Save copies it across.
		/// </summary>
		private TALVATO.VASW50.NetworkRecorder.UserManagement.UserManager m_workUserManager = new TALVATO.VASW50.NetworkRecorder.UserManagement.UserManager();
		
		#region input Data
		  //入力パスワード値格納
		private string workPassword		= null;
		  //入力パスワード確認値格納
		private string workConfPassword	= null;
		#endregion input Data
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserRegistrationForm()
		{
			// Must run first, since the code below uses listBox_User, label1, panel1 and
			// button_Edit.
			InitializeComponent();

			// Edits go to this working copy only; the shared ApplicationData.UserManager changes
			// only when Save copies the copy into it.
			m_workUserManager.Load();
			
			ArrayList work = new ArrayList();
			// Only non-null slots of the ten are listed, so a list index need not equal a slot
			// index when slots are empty; lookups elsewhere go by name.
			for(int i=0 ; i<10 ; i++)
			{
				if(null != m_workUserManager[i])
				{
					// Matched by name because the working copy holds separate User objects, so
					// CurrentUser must point at the copy's own entry.
					if(m_workUserManager[i].Name.Equals(ApplicationData.ApplicationData.UserManager.CurrentUser.Name))
					{
						m_workUserManager.CurrentUser = m_workUserManager[i];
					}

					work.Add( m_workUserManager[i].Name );
				}
			}
			// Rows are added in slot order, so with slots 0 and 2 filled the list has two rows, at
			// indexes 0 and 1.
			object[] objs = work.ToArray();
			listBox_User.Items.AddRange(objs);

			// check Software Model
			if(OtherSettings.SoftModel_enum.VASR50 == ApplicationData.ApplicationData.OtherSettings.SoftwareModel)	{
				// VASR50
				label1.Enabled  = false;
				// On VASR50 the panel and the Edit button are disabled, so authority editing is
				// not available.
				panel1.Enabled  = false;
				button_Edit.Enabled = false;
			}
		}
		/// <summary>
		/// Singletonインスタンス(本クラスのインスタンス)を取得する
		/// </summary>
		/// <value>本クラスのインスタンス</value>
		public static UserRegistrationForm Instance
		{
			get
			{
				// A closed form is disposed, so a fresh one is built here; the new instance
				// reloads users from the manager and drops any unsaved edits.
				if( null == _instance || _instance.IsDisposed ) {	_instance = new UserRegistrationForm(); }
				return _instance;
			}
		}
		/// <summary>
		/// ユーザーＩＤをプロパティ
		/// </summary>
		public string UserID
		{
			set
			{
				// UserID reads and writes the ID box directly; there is no held copy as there is
				// for the passwords.
				this.textBox_UserId.Text = value;
			}
			get
			{
				return this.textBox_UserId.Text;
			}
		}
		/// <summary>
		/// パスワードをプロパティ
		/// </summary>
		public string Password
		{
			set
			{
				// Password and PasswordConf hand back the held values, not the box text, which may
				// be just "*".
				this.workPassword = value;
			}
			get
			{
				return this.workPassword;
			}
		}
		/// <summary>
		/// パスワード確認をプロパティ
		/// </summary>
		public string PasswordConf
		{
			set
			{
				this.workConfPassword = value;
			}
			get
			{
				return this.workConfPassword;
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// True when nothing differs, or after Yes or No in the save prompt.
			bool sts = CheckChangeLayout();
			// Only a Cancel in the save prompt gives false here.
			if ( sts == false ){
				//処理キャンセルがあったとき、画面を閉じない
				//人一覧の一行を選択後離れると内部処理が走る！
				e.Cancel  = true ;
				// Returning here skips the camera menu and control re-enabling steps as well as
				// the base call.
				return;
			}

			// Viewport,PlayRecController処理追加
			if(LiveDisplay2.Instance.ViewportGrid.Selection!=null)
			{
				//収録設定メニュー
				LiveDisplay.CameraController.Instance.setCameraMenuSetup();
				//収録設定メニューコントロール
				LiveDisplay.PlayRecController.Instance.setAllControlEnable();
			}				

			base.OnClosing (e);
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in this class, so only the base call does real disposal
			// work.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Reads every control property from the form's resource file using keys of the form
		/// "control.Property", then wires the Click, TextChanged, Leave, DoubleClick and
		/// SelectedIndexChanged handlers used below.
		/// </summary>
		private void InitializeComponent()
		{
			 System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserRegistrationForm));
			 this.button_Apply = new System.Windows.Forms.Button();
			 this.button_OK = new System.Windows.Forms.Button();
			 this.button_Edit = new System.Windows.Forms.Button();
			 this.button_delete = new System.Windows.Forms.Button();
			 this.button_Change = new System.Windows.Forms.Button();
			 this.button_Add = new System.Windows.Forms.Button();
			 this.textBox_Pass_Conf = new System.Windows.Forms.TextBox();
			 this.textBox_Pass = new System.Windows.Forms.TextBox();
			 this.textBox_UserId = new System.Windows.Forms.TextBox();
			 this.label5 = new System.Windows.Forms.Label();
			 this.listBox_User = new System.Windows.Forms.ListBox();
			 this.label_Pass_Con = new System.Windows.Forms.Label();
			 this.label_Pass = new System.Windows.Forms.Label();
			 this.label_UserId = new System.Windows.Forms.Label();
			 this.label_Title = new System.Windows.Forms.Label();
			 this.button_Cancel = new System.Windows.Forms.Button();
			 this.panel1 = new System.Windows.Forms.Panel();
			 this.label1 = new System.Windows.Forms.Label();
			 this.SuspendLayout();
			 // 
			 // button_Apply
			 // 
			 this.button_Apply.AccessibleDescription = resources.GetString("button_Apply.AccessibleDescription");
			 this.button_Apply.AccessibleName = resources.GetString("button_Apply.AccessibleName");
			 this.button_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Apply.Anchor")));
			 this.button_Apply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Apply.BackgroundImage")));
			 this.button_Apply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Apply.Dock")));
			 this.button_Apply.Enabled = ((bool)(resources.GetObject("button_Apply.Enabled")));
			 this.button_Apply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Apply.FlatStyle")));
			 this.button_Apply.Font = ((System.Drawing.Font)(resources.GetObject("button_Apply.Font")));
			 this.button_Apply.Image = ((System.Drawing.Image)(resources.GetObject("button_Apply.Image")));
			 this.button_Apply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Apply.ImageAlign")));
			 this.button_Apply.ImageIndex = ((int)(resources.GetObject("button_Apply.ImageIndex")));
			 this.button_Apply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Apply.ImeMode")));
			 this.button_Apply.Location = ((System.Drawing.Point)(resources.GetObject("button_Apply.Location")));
			 this.button_Apply.Name = "button_Apply";
			 this.button_Apply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Apply.RightToLeft")));
			 this.button_Apply.Size = ((System.Drawing.Size)(resources.GetObject("button_Apply.Size")));
			 this.button_Apply.TabIndex = ((int)(resources.GetObject("button_Apply.TabIndex")));
			 this.button_Apply.Text = resources.GetString("button_Apply.Text");
			 this.button_Apply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Apply.TextAlign")));
			 this.button_Apply.Visible = ((bool)(resources.GetObject("button_Apply.Visible")));
			 this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
			 // 
			 // button_OK
			 // 
			 this.button_OK.AccessibleDescription = resources.GetString("button_OK.AccessibleDescription");
			 this.button_OK.AccessibleName = resources.GetString("button_OK.AccessibleName");
			 this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_OK.Anchor")));
			 this.button_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_OK.BackgroundImage")));
			 this.button_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_OK.Dock")));
			 this.button_OK.Enabled = ((bool)(resources.GetObject("button_OK.Enabled")));
			 this.button_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_OK.FlatStyle")));
			 this.button_OK.Font = ((System.Drawing.Font)(resources.GetObject("button_OK.Font")));
			 this.button_OK.Image = ((System.Drawing.Image)(resources.GetObject("button_OK.Image")));
			 this.button_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_OK.ImageAlign")));
			 this.button_OK.ImageIndex = ((int)(resources.GetObject("button_OK.ImageIndex")));
			 this.button_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_OK.ImeMode")));
			 this.button_OK.Location = ((System.Drawing.Point)(resources.GetObject("button_OK.Location")));
			 this.button_OK.Name = "button_OK";
			 this.button_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_OK.RightToLeft")));
			 this.button_OK.Size = ((System.Drawing.Size)(resources.GetObject("button_OK.Size")));
			 this.button_OK.TabIndex = ((int)(resources.GetObject("button_OK.TabIndex")));
			 this.button_OK.Text = resources.GetString("button_OK.Text");
			 this.button_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_OK.TextAlign")));
			 this.button_OK.Visible = ((bool)(resources.GetObject("button_OK.Visible")));
			 this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			 // 
			 // button_Edit
			 // 
			 this.button_Edit.AccessibleDescription = resources.GetString("button_Edit.AccessibleDescription");
			 this.button_Edit.AccessibleName = resources.GetString("button_Edit.AccessibleName");
			 this.button_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Edit.Anchor")));
			 this.button_Edit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Edit.BackgroundImage")));
			 this.button_Edit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Edit.Dock")));
			 this.button_Edit.Enabled = ((bool)(resources.GetObject("button_Edit.Enabled")));
			 this.button_Edit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Edit.FlatStyle")));
			 this.button_Edit.Font = ((System.Drawing.Font)(resources.GetObject("button_Edit.Font")));
			 this.button_Edit.Image = ((System.Drawing.Image)(resources.GetObject("button_Edit.Image")));
			 this.button_Edit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Edit.ImageAlign")));
			 this.button_Edit.ImageIndex = ((int)(resources.GetObject("button_Edit.ImageIndex")));
			 this.button_Edit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Edit.ImeMode")));
			 this.button_Edit.Location = ((System.Drawing.Point)(resources.GetObject("button_Edit.Location")));
			 this.button_Edit.Name = "button_Edit";
			 this.button_Edit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Edit.RightToLeft")));
			 this.button_Edit.Size = ((System.Drawing.Size)(resources.GetObject("button_Edit.Size")));
			 this.button_Edit.TabIndex = ((int)(resources.GetObject("button_Edit.TabIndex")));
			 this.button_Edit.Text = resources.GetString("button_Edit.Text");
			 this.button_Edit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Edit.TextAlign")));
			 this.button_Edit.Visible = ((bool)(resources.GetObject("button_Edit.Visible")));
			 this.button_Edit.Click += new System.EventHandler(this.button_Edit_Click);
			 // 
			 // button_delete
			 // 
			 this.button_delete.AccessibleDescription = resources.GetString("button_delete.AccessibleDescription");
			 this.button_delete.AccessibleName = resources.GetString("button_delete.AccessibleName");
			 this.button_delete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_delete.Anchor")));
			 this.button_delete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_delete.BackgroundImage")));
			 this.button_delete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_delete.Dock")));
			 this.button_delete.Enabled = ((bool)(resources.GetObject("button_delete.Enabled")));
			 this.button_delete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_delete.FlatStyle")));
			 this.button_delete.Font = ((System.Drawing.Font)(resources.GetObject("button_delete.Font")));
			 this.button_delete.Image = ((System.Drawing.Image)(resources.GetObject("button_delete.Image")));
			 this.button_delete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_delete.ImageAlign")));
			 this.button_delete.ImageIndex = ((int)(resources.GetObject("button_delete.ImageIndex")));
			 this.button_delete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_delete.ImeMode")));
			 this.button_delete.Location = ((System.Drawing.Point)(resources.GetObject("button_delete.Location")));
			 this.button_delete.Name = "button_delete";
			 this.button_delete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_delete.RightToLeft")));
			 this.button_delete.Size = ((System.Drawing.Size)(resources.GetObject("button_delete.Size")));
			 this.button_delete.TabIndex = ((int)(resources.GetObject("button_delete.TabIndex")));
			 this.button_delete.Text = resources.GetString("button_delete.Text");
			 this.button_delete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_delete.TextAlign")));
			 this.button_delete.Visible = ((bool)(resources.GetObject("button_delete.Visible")));
			 this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
			 // 
			 // button_Change
			 // 
			 this.button_Change.AccessibleDescription = resources.GetString("button_Change.AccessibleDescription");
			 this.button_Change.AccessibleName = resources.GetString("button_Change.AccessibleName");
			 this.button_Change.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Change.Anchor")));
			 this.button_Change.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Change.BackgroundImage")));
			 this.button_Change.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Change.Dock")));
			 this.button_Change.Enabled = ((bool)(resources.GetObject("button_Change.Enabled")));
			 this.button_Change.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Change.FlatStyle")));
			 this.button_Change.Font = ((System.Drawing.Font)(resources.GetObject("button_Change.Font")));
			 this.button_Change.Image = ((System.Drawing.Image)(resources.GetObject("button_Change.Image")));
			 this.button_Change.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Change.ImageAlign")));
			 this.button_Change.ImageIndex = ((int)(resources.GetObject("button_Change.ImageIndex")));
			 this.button_Change.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Change.ImeMode")));
			 this.button_Change.Location = ((System.Drawing.Point)(resources.GetObject("button_Change.Location")));
			 this.button_Change.Name = "button_Change";
			 this.button_Change.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Change.RightToLeft")));
			 this.button_Change.Size = ((System.Drawing.Size)(resources.GetObject("button_Change.Size")));
			 this.button_Change.TabIndex = ((int)(resources.GetObject("button_Change.TabIndex")));
			 this.button_Change.Text = resources.GetString("button_Change.Text");
			 this.button_Change.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Change.TextAlign")));
			 this.button_Change.Visible = ((bool)(resources.GetObject("button_Change.Visible")));
			 this.button_Change.Click += new System.EventHandler(this.button_Change_Click);
			 // 
			 // button_Add
			 // 
			 this.button_Add.AccessibleDescription = resources.GetString("button_Add.AccessibleDescription");
			 this.button_Add.AccessibleName = resources.GetString("button_Add.AccessibleName");
			 this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Add.Anchor")));
			 this.button_Add.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Add.BackgroundImage")));
			 this.button_Add.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Add.Dock")));
			 this.button_Add.Enabled = ((bool)(resources.GetObject("button_Add.Enabled")));
			 this.button_Add.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Add.FlatStyle")));
			 this.button_Add.Font = ((System.Drawing.Font)(resources.GetObject("button_Add.Font")));
			 this.button_Add.Image = ((System.Drawing.Image)(resources.GetObject("button_Add.Image")));
			 this.button_Add.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Add.ImageAlign")));
			 this.button_Add.ImageIndex = ((int)(resources.GetObject("button_Add.ImageIndex")));
			 this.button_Add.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Add.ImeMode")));
			 this.button_Add.Location = ((System.Drawing.Point)(resources.GetObject("button_Add.Location")));
			 this.button_Add.Name = "button_Add";
			 this.button_Add.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Add.RightToLeft")));
			 this.button_Add.Size = ((System.Drawing.Size)(resources.GetObject("button_Add.Size")));
			 this.button_Add.TabIndex = ((int)(resources.GetObject("button_Add.TabIndex")));
			 this.button_Add.Text = resources.GetString("button_Add.Text");
			 this.button_Add.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Add.TextAlign")));
			 this.button_Add.Visible = ((bool)(resources.GetObject("button_Add.Visible")));
			 this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
			 // 
			 // textBox_Pass_Conf
			 // 
			 this.textBox_Pass_Conf.AccessibleDescription = resources.GetString("textBox_Pass_Conf.AccessibleDescription");
			 this.textBox_Pass_Conf.AccessibleName = resources.GetString("textBox_Pass_Conf.AccessibleName");
			 this.textBox_Pass_Conf.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox_Pass_Conf.Anchor")));
			 this.textBox_Pass_Conf.AutoSize = ((bool)(resources.GetObject("textBox_Pass_Conf.AutoSize")));
			 this.textBox_Pass_Conf.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox_Pass_Conf.BackgroundImage")));
			 this.textBox_Pass_Conf.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox_Pass_Conf.Dock")));
			 this.textBox_Pass_Conf.Enabled = ((bool)(resources.GetObject("textBox_Pass_Conf.Enabled")));
			 this.textBox_Pass_Conf.Font = ((System.Drawing.Font)(resources.GetObject("textBox_Pass_Conf.Font")));
			 this.textBox_Pass_Conf.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox_Pass_Conf.ImeMode")));
			 this.textBox_Pass_Conf.Location = ((System.Drawing.Point)(resources.GetObject("textBox_Pass_Conf.Location")));
			 this.textBox_Pass_Conf.MaxLength = ((int)(resources.GetObject("textBox_Pass_Conf.MaxLength")));
			 this.textBox_Pass_Conf.Multiline = ((bool)(resources.GetObject("textBox_Pass_Conf.Multiline")));
			 this.textBox_Pass_Conf.Name = "textBox_Pass_Conf";
			 this.textBox_Pass_Conf.PasswordChar = ((char)(resources.GetObject("textBox_Pass_Conf.PasswordChar")));
			 this.textBox_Pass_Conf.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox_Pass_Conf.RightToLeft")));
			 this.textBox_Pass_Conf.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox_Pass_Conf.ScrollBars")));
			 this.textBox_Pass_Conf.Size = ((System.Drawing.Size)(resources.GetObject("textBox_Pass_Conf.Size")));
			 this.textBox_Pass_Conf.TabIndex = ((int)(resources.GetObject("textBox_Pass_Conf.TabIndex")));
			 this.textBox_Pass_Conf.Text = resources.GetString("textBox_Pass_Conf.Text");
			 this.textBox_Pass_Conf.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox_Pass_Conf.TextAlign")));
			 this.textBox_Pass_Conf.Visible = ((bool)(resources.GetObject("textBox_Pass_Conf.Visible")));
			 this.textBox_Pass_Conf.WordWrap = ((bool)(resources.GetObject("textBox_Pass_Conf.WordWrap")));
			 this.textBox_Pass_Conf.TextChanged += new System.EventHandler(this.textBox_Pass_Conf_TextChanged);
			 this.textBox_Pass_Conf.Leave += new System.EventHandler(this.textBox_Pass_Conf_Leave);
			 // 
			 // textBox_Pass
			 // 
			 this.textBox_Pass.AccessibleDescription = resources.GetString("textBox_Pass.AccessibleDescription");
			 this.textBox_Pass.AccessibleName = resources.GetString("textBox_Pass.AccessibleName");
			 this.textBox_Pass.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox_Pass.Anchor")));
			 this.textBox_Pass.AutoSize = ((bool)(resources.GetObject("textBox_Pass.AutoSize")));
			 this.textBox_Pass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox_Pass.BackgroundImage")));
			 this.textBox_Pass.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox_Pass.Dock")));
			 this.textBox_Pass.Enabled = ((bool)(resources.GetObject("textBox_Pass.Enabled")));
			 this.textBox_Pass.Font = ((System.Drawing.Font)(resources.GetObject("textBox_Pass.Font")));
			 this.textBox_Pass.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox_Pass.ImeMode")));
			 this.textBox_Pass.Location = ((System.Drawing.Point)(resources.GetObject("textBox_Pass.Location")));
			 this.textBox_Pass.MaxLength = ((int)(resources.GetObject("textBox_Pass.MaxLength")));
			 this.textBox_Pass.Multiline = ((bool)(resources.GetObject("textBox_Pass.Multiline")));
			 this.textBox_Pass.Name = "textBox_Pass";
			 this.textBox_Pass.PasswordChar = ((char)(resources.GetObject("textBox_Pass.PasswordChar")));
			 this.textBox_Pass.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox_Pass.RightToLeft")));
			 this.textBox_Pass.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox_Pass.ScrollBars")));
			 this.textBox_Pass.Size = ((System.Drawing.Size)(resources.GetObject("textBox_Pass.Size")));
			 this.textBox_Pass.TabIndex = ((int)(resources.GetObject("textBox_Pass.TabIndex")));
			 this.textBox_Pass.Text = resources.GetString("textBox_Pass.Text");
			 this.textBox_Pass.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox_Pass.TextAlign")));
			 this.textBox_Pass.Visible = ((bool)(resources.GetObject("textBox_Pass.Visible")));
			 this.textBox_Pass.WordWrap = ((bool)(resources.GetObject("textBox_Pass.WordWrap")));
			 this.textBox_Pass.TextChanged += new System.EventHandler(this.textBox_Pass_TextChanged);
			 this.textBox_Pass.Leave += new System.EventHandler(this.textBox_Pass_Leave);
			 // 
			 // textBox_UserId
			 // 
			 this.textBox_UserId.AccessibleDescription = resources.GetString("textBox_UserId.AccessibleDescription");
			 this.textBox_UserId.AccessibleName = resources.GetString("textBox_UserId.AccessibleName");
			 this.textBox_UserId.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox_UserId.Anchor")));
			 this.textBox_UserId.AutoSize = ((bool)(resources.GetObject("textBox_UserId.AutoSize")));
			 this.textBox_UserId.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox_UserId.BackgroundImage")));
			 this.textBox_UserId.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox_UserId.Dock")));
			 this.textBox_UserId.Enabled = ((bool)(resources.GetObject("textBox_UserId.Enabled")));
			 this.textBox_UserId.Font = ((System.Drawing.Font)(resources.GetObject("textBox_UserId.Font")));
			 this.textBox_UserId.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox_UserId.ImeMode")));
			 this.textBox_UserId.Location = ((System.Drawing.Point)(resources.GetObject("textBox_UserId.Location")));
			 this.textBox_UserId.MaxLength = ((int)(resources.GetObject("textBox_UserId.MaxLength")));
			 this.textBox_UserId.Multiline = ((bool)(resources.GetObject("textBox_UserId.Multiline")));
			 this.textBox_UserId.Name = "textBox_UserId";
			 this.textBox_UserId.PasswordChar = ((char)(resources.GetObject("textBox_UserId.PasswordChar")));
			 this.textBox_UserId.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox_UserId.RightToLeft")));
			 this.textBox_UserId.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox_UserId.ScrollBars")));
			 this.textBox_UserId.Size = ((System.Drawing.Size)(resources.GetObject("textBox_UserId.Size")));
			 this.textBox_UserId.TabIndex = ((int)(resources.GetObject("textBox_UserId.TabIndex")));
			 this.textBox_UserId.Text = resources.GetString("textBox_UserId.Text");
			 this.textBox_UserId.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox_UserId.TextAlign")));
			 this.textBox_UserId.Visible = ((bool)(resources.GetObject("textBox_UserId.Visible")));
			 this.textBox_UserId.WordWrap = ((bool)(resources.GetObject("textBox_UserId.WordWrap")));
			 // 
			 // label5
			 // 
			 this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			 this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			 this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			 this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			 this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			 this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
			 this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
			 this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
			 this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
			 this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
			 this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
			 this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
			 this.label5.Name = "label5";
			 this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
			 this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
			 this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
			 this.label5.Text = resources.GetString("label5.Text");
			 this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
			 this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
			 // 
			 // listBox_User
			 // 
			 this.listBox_User.AccessibleDescription = resources.GetString("listBox_User.AccessibleDescription");
			 this.listBox_User.AccessibleName = resources.GetString("listBox_User.AccessibleName");
			 this.listBox_User.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBox_User.Anchor")));
			 this.listBox_User.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBox_User.BackgroundImage")));
			 this.listBox_User.ColumnWidth = ((int)(resources.GetObject("listBox_User.ColumnWidth")));
			 this.listBox_User.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBox_User.Dock")));
			 this.listBox_User.Enabled = ((bool)(resources.GetObject("listBox_User.Enabled")));
			 this.listBox_User.Font = ((System.Drawing.Font)(resources.GetObject("listBox_User.Font")));
			 this.listBox_User.HorizontalExtent = ((int)(resources.GetObject("listBox_User.HorizontalExtent")));
			 this.listBox_User.HorizontalScrollbar = ((bool)(resources.GetObject("listBox_User.HorizontalScrollbar")));
			 this.listBox_User.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBox_User.ImeMode")));
			 this.listBox_User.IntegralHeight = ((bool)(resources.GetObject("listBox_User.IntegralHeight")));
			 this.listBox_User.ItemHeight = ((int)(resources.GetObject("listBox_User.ItemHeight")));
			 this.listBox_User.Location = ((System.Drawing.Point)(resources.GetObject("listBox_User.Location")));
			 this.listBox_User.Name = "listBox_User";
			 this.listBox_User.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBox_User.RightToLeft")));
			 this.listBox_User.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBox_User.ScrollAlwaysVisible")));
			 this.listBox_User.Size = ((System.Drawing.Size)(resources.GetObject("listBox_User.Size")));
			 this.listBox_User.TabIndex = ((int)(resources.GetObject("listBox_User.TabIndex")));
			 this.listBox_User.Visible = ((bool)(resources.GetObject("listBox_User.Visible")));
			 this.listBox_User.DoubleClick += new System.EventHandler(this.listBox_User_DoubleClick);
			 this.listBox_User.SelectedIndexChanged += new System.EventHandler(this.listBox_User_SelectedIndexChanged);
			 // 
			 // label_Pass_Con
			 // 
			 this.label_Pass_Con.AccessibleDescription = resources.GetString("label_Pass_Con.AccessibleDescription");
			 this.label_Pass_Con.AccessibleName = resources.GetString("label_Pass_Con.AccessibleName");
			 this.label_Pass_Con.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Pass_Con.Anchor")));
			 this.label_Pass_Con.AutoSize = ((bool)(resources.GetObject("label_Pass_Con.AutoSize")));
			 this.label_Pass_Con.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Pass_Con.Dock")));
			 this.label_Pass_Con.Enabled = ((bool)(resources.GetObject("label_Pass_Con.Enabled")));
			 this.label_Pass_Con.Font = ((System.Drawing.Font)(resources.GetObject("label_Pass_Con.Font")));
			 this.label_Pass_Con.Image = ((System.Drawing.Image)(resources.GetObject("label_Pass_Con.Image")));
			 this.label_Pass_Con.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Pass_Con.ImageAlign")));
			 this.label_Pass_Con.ImageIndex = ((int)(resources.GetObject("label_Pass_Con.ImageIndex")));
			 this.label_Pass_Con.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Pass_Con.ImeMode")));
			 this.label_Pass_Con.Location = ((System.Drawing.Point)(resources.GetObject("label_Pass_Con.Location")));
			 this.label_Pass_Con.Name = "label_Pass_Con";
			 this.label_Pass_Con.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Pass_Con.RightToLeft")));
			 this.label_Pass_Con.Size = ((System.Drawing.Size)(resources.GetObject("label_Pass_Con.Size")));
			 this.label_Pass_Con.TabIndex = ((int)(resources.GetObject("label_Pass_Con.TabIndex")));
			 this.label_Pass_Con.Text = resources.GetString("label_Pass_Con.Text");
			 this.label_Pass_Con.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Pass_Con.TextAlign")));
			 this.label_Pass_Con.Visible = ((bool)(resources.GetObject("label_Pass_Con.Visible")));
			 // 
			 // label_Pass
			 // 
			 this.label_Pass.AccessibleDescription = resources.GetString("label_Pass.AccessibleDescription");
			 this.label_Pass.AccessibleName = resources.GetString("label_Pass.AccessibleName");
			 this.label_Pass.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Pass.Anchor")));
			 this.label_Pass.AutoSize = ((bool)(resources.GetObject("label_Pass.AutoSize")));
			 this.label_Pass.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Pass.Dock")));
			 this.label_Pass.Enabled = ((bool)(resources.GetObject("label_Pass.Enabled")));
			 this.label_Pass.Font = ((System.Drawing.Font)(resources.GetObject("label_Pass.Font")));
			 this.label_Pass.Image = ((System.Drawing.Image)(resources.GetObject("label_Pass.Image")));
			 this.label_Pass.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Pass.ImageAlign")));
			 this.label_Pass.ImageIndex = ((int)(resources.GetObject("label_Pass.ImageIndex")));
			 this.label_Pass.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Pass.ImeMode")));
			 this.label_Pass.Location = ((System.Drawing.Point)(resources.GetObject("label_Pass.Location")));
			 this.label_Pass.Name = "label_Pass";
			 this.label_Pass.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Pass.RightToLeft")));
			 this.label_Pass.Size = ((System.Drawing.Size)(resources.GetObject("label_Pass.Size")));
			 this.label_Pass.TabIndex = ((int)(resources.GetObject("label_Pass.TabIndex")));
			 this.label_Pass.Text = resources.GetString("label_Pass.Text");
			 this.label_Pass.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Pass.TextAlign")));
			 this.label_Pass.Visible = ((bool)(resources.GetObject("label_Pass.Visible")));
			 // 
			 // label_UserId
			 // 
			 this.label_UserId.AccessibleDescription = resources.GetString("label_UserId.AccessibleDescription");
			 this.label_UserId.AccessibleName = resources.GetString("label_UserId.AccessibleName");
			 this.label_UserId.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_UserId.Anchor")));
			 this.label_UserId.AutoSize = ((bool)(resources.GetObject("label_UserId.AutoSize")));
			 this.label_UserId.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_UserId.Dock")));
			 this.label_UserId.Enabled = ((bool)(resources.GetObject("label_UserId.Enabled")));
			 this.label_UserId.Font = ((System.Drawing.Font)(resources.GetObject("label_UserId.Font")));
			 this.label_UserId.Image = ((System.Drawing.Image)(resources.GetObject("label_UserId.Image")));
			 this.label_UserId.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_UserId.ImageAlign")));
			 this.label_UserId.ImageIndex = ((int)(resources.GetObject("label_UserId.ImageIndex")));
			 this.label_UserId.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_UserId.ImeMode")));
			 this.label_UserId.Location = ((System.Drawing.Point)(resources.GetObject("label_UserId.Location")));
			 this.label_UserId.Name = "label_UserId";
			 this.label_UserId.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_UserId.RightToLeft")));
			 this.label_UserId.Size = ((System.Drawing.Size)(resources.GetObject("label_UserId.Size")));
			 this.label_UserId.TabIndex = ((int)(resources.GetObject("label_UserId.TabIndex")));
			 this.label_UserId.Text = resources.GetString("label_UserId.Text");
			 this.label_UserId.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_UserId.TextAlign")));
			 this.label_UserId.Visible = ((bool)(resources.GetObject("label_UserId.Visible")));
			 // 
			 // label_Title
			 // 
			 this.label_Title.AccessibleDescription = resources.GetString("label_Title.AccessibleDescription");
			 this.label_Title.AccessibleName = resources.GetString("label_Title.AccessibleName");
			 this.label_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Title.Anchor")));
			 this.label_Title.AutoSize = ((bool)(resources.GetObject("label_Title.AutoSize")));
			 this.label_Title.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Title.Dock")));
			 this.label_Title.Enabled = ((bool)(resources.GetObject("label_Title.Enabled")));
			 this.label_Title.Font = ((System.Drawing.Font)(resources.GetObject("label_Title.Font")));
			 this.label_Title.Image = ((System.Drawing.Image)(resources.GetObject("label_Title.Image")));
			 this.label_Title.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Title.ImageAlign")));
			 this.label_Title.ImageIndex = ((int)(resources.GetObject("label_Title.ImageIndex")));
			 this.label_Title.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Title.ImeMode")));
			 this.label_Title.Location = ((System.Drawing.Point)(resources.GetObject("label_Title.Location")));
			 this.label_Title.Name = "label_Title";
			 this.label_Title.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Title.RightToLeft")));
			 this.label_Title.Size = ((System.Drawing.Size)(resources.GetObject("label_Title.Size")));
			 this.label_Title.TabIndex = ((int)(resources.GetObject("label_Title.TabIndex")));
			 this.label_Title.Text = resources.GetString("label_Title.Text");
			 this.label_Title.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Title.TextAlign")));
			 this.label_Title.Visible = ((bool)(resources.GetObject("label_Title.Visible")));
			 // 
			 // button_Cancel
			 // 
			 this.button_Cancel.AccessibleDescription = resources.GetString("button_Cancel.AccessibleDescription");
			 this.button_Cancel.AccessibleName = resources.GetString("button_Cancel.AccessibleName");
			 this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Cancel.Anchor")));
			 this.button_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Cancel.BackgroundImage")));
			 this.button_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Cancel.Dock")));
			 this.button_Cancel.Enabled = ((bool)(resources.GetObject("button_Cancel.Enabled")));
			 this.button_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Cancel.FlatStyle")));
			 this.button_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("button_Cancel.Font")));
			 this.button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("button_Cancel.Image")));
			 this.button_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Cancel.ImageAlign")));
			 this.button_Cancel.ImageIndex = ((int)(resources.GetObject("button_Cancel.ImageIndex")));
			 this.button_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Cancel.ImeMode")));
			 this.button_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("button_Cancel.Location")));
			 this.button_Cancel.Name = "button_Cancel";
			 this.button_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Cancel.RightToLeft")));
			 this.button_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("button_Cancel.Size")));
			 this.button_Cancel.TabIndex = ((int)(resources.GetObject("button_Cancel.TabIndex")));
			 this.button_Cancel.Text = resources.GetString("button_Cancel.Text");
			 this.button_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Cancel.TextAlign")));
			 this.button_Cancel.Visible = ((bool)(resources.GetObject("button_Cancel.Visible")));
			 this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			 // 
			 // panel1
			 // 
			 this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			 this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			 this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			 this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			 this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			 this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			 this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			 this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
			 // UserRegistrationForm
			 // 
			 this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			 this.AccessibleName = resources.GetString("$this.AccessibleName");
			 this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			 this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			 this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			 this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			 this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			 this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			 this.Controls.Add(this.label1);
			 this.Controls.Add(this.button_Cancel);
			 this.Controls.Add(this.button_Apply);
			 this.Controls.Add(this.button_OK);
			 this.Controls.Add(this.button_Edit);
			 this.Controls.Add(this.button_delete);
			 this.Controls.Add(this.button_Change);
			 this.Controls.Add(this.button_Add);
			 this.Controls.Add(this.textBox_Pass_Conf);
			 this.Controls.Add(this.textBox_Pass);
			 this.Controls.Add(this.textBox_UserId);
			 this.Controls.Add(this.label5);
			 this.Controls.Add(this.listBox_User);
			 this.Controls.Add(this.label_Pass_Con);
			 this.Controls.Add(this.label_Pass);
			 this.Controls.Add(this.label_UserId);
			 this.Controls.Add(this.label_Title);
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
			 this.Name = "UserRegistrationForm";
			 this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			 this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			 this.Text = resources.GetString("$this.Text");
			 this.ResumeLayout(false);

		}

		/// <summary>
		/// [追加]ボタン
		/// </summary>
		private void button_Add_Click(object sender, System.EventArgs e)
		{
			//人数関連で追加可能か
			if( !this.checkUserCount() ) {
				// Checks run in this order: room for another user, the ID, the password rules,
				// then the confirmation. The first failure stops the add.
				MessageBox.Show(	this, 
									ApplicationData.ApplicationData.LocRM.GetString("UserRegist.Max10UserError"), 
									"",
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning );
				return;
			}
			//入力値チェック(ユーザーID)
			string errMes = this.checkInputUserId(this.UserID);
			// An empty string means the ID passed every check in checkInputUserId.
			if( !errMes.Equals("") ) {
				MessageBox.Show(	this, 
									errMes, 
									"",
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning );
				return;
			}
			//入力値チェック(パスワード)
			errMes = this.checkInputPassword(this.Password);
			if( !errMes.Equals("") ) {
				MessageBox.Show(	this, 
									errMes, 
									"",
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning );
				this.textBox_Pass.Focus();
				// A rejected password clears both boxes, so the user types the password and its
				// confirmation again.
				this.textBox_Pass.Clear();
				this.textBox_Pass_Conf.Clear();
				return;
			}
			//パスワード、パスワード確認
			if( !this.confirmPassword() ) {
				MessageBox.Show(	this, 
									ApplicationData.ApplicationData.LocRM.GetString("UserRegist.NewPasswordError"), 
									"",
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning );
				this.textBox_Pass.Focus();
				this.textBox_Pass.Clear();
				this.textBox_Pass_Conf.Clear();
				return;
			}
			// Built from workPassword rather than textBox_Pass.Text, because the box may now hold
			// only "*".
			User user = new User(this.textBox_UserId.Text, this.workPassword);
			m_workUserManager.Add(user);
			// The new name is appended at the end of the list. Lookups elsewhere go by name, so
			// the row position does not matter.
			this.listBox_User.Items.Add(user.Name);

			// Clears the boxes and the held passwords so they do not carry over to the next add.
			this.ClearInputItems();
		}
		/// <summary>
		/// [変更]ボタン
		/// </summary>
		private void button_Change_Click(object sender, System.EventArgs e)
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserRegistrationForm));
			// The target user is found from the typed ID, not from the list selection. A user
			// shown by double-click can therefore be changed directly.
			User user = this.getInputUser();
			if(user != null) {
				// Runs the same password rules as adding, plus the confirmation check.
				string errMes = this.CheckChangePassword();
				if( errMes.Length != 0 ) {
					MessageBox.Show(	this, 
										errMes, 
										"",
										MessageBoxButtons.OK, 
										MessageBoxIcon.Warning );
					this.textBox_Pass.Focus();
					this.textBox_Pass.Clear();
					this.textBox_Pass_Conf.Clear();
					return;
				}
				// The new password is handed to the dialog; Ret is read before the dialog is
				// disposed.
				ChangePassword changePassword = new ChangePassword(user , this.Password);
				changePassword.ShowDialog(this);
				bool isChange = changePassword.Ret;
                // Formの解放
                changePassword.Dispose();
				// When the dialog reports no change, the boxes keep their contents.
				if( isChange) {
					 
					MessageBox.Show(this , resources.GetString("PasswordChange") );
					this.ClearInputItems();
				}
			}
		}
		/// <summary>
		/// [削除]ボタン
		/// </summary>
		private void button_delete_Click(object sender, System.EventArgs e)
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserRegistrationForm));
			// Delete acts on the selected row. It returns null when no row is selected or no slot
			// has that name.
			User user = this.getSelectListUser();

			if(user != null) 
			{
				string mesTitle = resources.GetString("Delete_Title");
				string mesUserID = resources.GetString("Delete_UserID");

				// ユーザ削除前に確認メッセージを表示する
				DialogResult result = MessageBox.Show(this, 
													mesUserID, 
													mesTitle,
													MessageBoxButtons.YesNo, 
													MessageBoxIcon.Question);
				// "はい"が選択された場合
				if( result == DialogResult.Yes )
				{			
					// Only the working copy changes here. The shared manager keeps the user until
					// Save.
					m_workUserManager.Remove(user);
					//一覧より削除
					int count = this.listBox_User.SelectedIndex ;
					// The working copy lost the user by name and the list loses the selected row;
					// both name the same user because names are unique.
					this.listBox_User.Items.RemoveAt(count);
					// Set after RemoveAt so that these states win over anything the selection
					// handler sets while the selected item is removed.
					this.button_delete.Enabled = false;
					this.button_Edit.Enabled = false;
					this.ClearInputItems();
				}
			}
		}
		/// <summary>
		/// [編集]ボタン
		/// </summary>
		private void button_Edit_Click(object sender, System.EventArgs e)
		{
			// Edit is disabled on the first row and on VASR50, so it only reaches other users
			// here.
			User user = this.getSelectListUser();
			if(user != null) {
				EditAuthentication edit = new EditAuthentication(user);
				edit.ShowDialog(this);
                // Formの解放
                edit.Dispose();
			}
		}
		/// <summary>
		/// [Ｏｋ]ボタン
		/// </summary>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Close still goes through OnClosing, which compares the shared manager, now updated
			// by Save, with the working copy.
			this.Save();		
			this.Close();
		}
		/// <summary>
		/// [適用]ボタン
		/// </summary>
		private void button_Apply_Click(object sender, System.EventArgs e)
		{
			// The form stays open, and later edits keep going into the same working copy.
			this.Save();
		}
		/// <summary>
		/// [キャンセル]ボタン
		/// </summary>
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			// Edits are not dropped here directly. OnClosing prompts whenever the working copy
			// differs from the shared manager.
			this.Close();
		}
		/// <summary>
		/// 画面初期表示(ユーザー情報表示)
		/// </summary>
		private void showUser(User user)
		{
			// Fills the ID box so that Change can find this user from the typed ID.
			this.textBox_UserId.Text = user.Name;
			this.textBox_Pass.Text = "";
			this.textBox_Pass_Conf.Text = "";
			// Held passwords are emptied so a password typed earlier is not reused for the shown
			// user.
			this.workPassword = "";
			this.workConfPassword = "";
		}
		/// <summary>
		/// 入力値よりユーザーオブジェクト取得
		/// </summary>
		private User getInputUser() 
		{
			User user = null;
			// All ten slots are scanned, and the first slot whose name matches exactly is used.
			for( int i=0 ; i<10 ; i++) {
				// When no user has the typed ID, null is returned and the Change button does
				// nothing.
				if(null != m_workUserManager[i] && m_workUserManager[i].Name.Equals(this.UserID)) {
					user = m_workUserManager[i];
					break;
				}
			}
			return user;
		}
		/// <summary>
		/// リストよりユーザーオブジェクト取得
		/// </summary>
		private User getSelectListUser() 
		{
			User user = null;
			// SelectedIndex is -1 when no row is selected, and that returns null at once.
			int no = this.listBox_User.SelectedIndex ;

			// リストのアイテム位置取得
			if( no < 0 )	{ return user; }
			// リストから選択されているアイテムの名前を取得
			for( int i=0 ; i<10 ; i++) {
				// Looks the user up by the selected row's text, not by its index, since the list
				// skips empty slots.
				if(null != m_workUserManager[i] && m_workUserManager[i].Name.Equals(this.listBox_User.Text)) {
					user = m_workUserManager[i];
					break;
				}
			}
			return user;
		}
		/// <summary>
		/// 入力値を初期化
		/// </summary>
		private void ClearInputItems() 
		{
			// Setting the box text also raises TextChanged, which clears the held value; the
			// explicit assignments keep it cleared either way.
			this.textBox_UserId.Text = "";
			this.textBox_Pass.Text = "";
			this.workPassword = "";
			this.textBox_Pass_Conf.Text = "";
			this.workConfPassword = "";
		}
		/// <summary>
		/// 登録済みユーザー情報を保存。
		/// </summary>
		private bool Save() 
		{
			bool ret = false;
			// Copies the working list into the shared manager before writing it out. Listeners are
			// told even when the write fails.
			ApplicationData.ApplicationData.UserManager.Copy(m_workUserManager);
			ret = ApplicationData.ApplicationData.UserManager.Save();
			// The null check covers the case where no listener is subscribed.
			if( UserRegistrationSetting != null) {
				this.UserRegistrationSetting();
			}
			return ret;
		}
		#region moved from other
		/// <summary>
		/// ユーザーIDをチェック。
		/// </summary>
		/// <param name="userID">チェック対象のユーザーID。</param>
		/// <returns>エラー内容</returns>
		private string checkInputUserId(string userID) 
		{
			// Errors come back as localized strings. An empty result means the ID is acceptable.
			string errMes ="";
			//必須入力チェック
			if( null == userID || userID.Trim().Equals("")){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.InputUserIDError");
				return errMes;
			}
			//文字数チェック。
			if( userID.Length > 16 ){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.UserIdMax16CharError");
				return errMes;
			}
			//半角英数小文字記号チェック
			//[0-9a-zA-Z:./*]のみ使用可能
			Regex r = new Regex("^[0-9a-zA-Z:./*]+$");
			MatchCollection m = r.Matches(userID);
			if(m.Count == 0){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.UserIdAlphaNumberOnlyError");
				return errMes;
			}
			// The duplicate check runs last, so format errors are reported first. Names are
			// compared case-sensitively, so "Admin" and "admin" count as different IDs.
			for( int i=0 ; i<10 ; i++) {
				// Compares with this.UserID, which the only caller passes as userID. The loop does
				// not break, but any match sets the same message.
				if(null != m_workUserManager[i] && m_workUserManager[i].Name.Equals(this.UserID)) {
					errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.UserIDDupError");
				}
			}

			return errMes;
		}
		/// <summary>
		/// パスワードをチェック。
		/// </summary>
		/// <returns>true:パスワードが一致する。/false:パスワードが異なる。</returns>
		public bool confirmPassword()
		{
			// The held values start as null and only become "" through showUser or
			// ClearInputItems. Before any typing, the check fails.
			if(this.Password == null || this.PasswordConf == null){
				return false;
			}
			// The comparison is ordinal and case-sensitive: "abcd" and "ABCD" do not match.
			if(!this.Password.Equals(this.PasswordConf)){
				return false;
			}
			return true;
		}
		/// <summary>
		/// パスワード(変更)をチェック。
		/// </summary>
		/// <returns>エラー内容</returns>
		private string CheckChangePassword() 
		{
			// Unlike checkInputPassword, this also checks the confirmation and moves focus to the
			// box at fault. Blank input is caught by Length == 0 rather than by Trim.
			string errMes = "";
			//必須入力チェック
			if( this.Password == null || this.Password.Length==0 ) {
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.InputPasswordError");
				this.textBox_Pass.Focus();
				return errMes;
			}
			//文字数チェック(4～16文字)
			if( this.Password.Length>16 || this.Password.Length<4 ){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.PasswordChar4to16Error");
				this.textBox_Pass.Focus();
				return errMes;
			}
			//半角英数小文字記号
			//[0-9a-zA-Z:./*]のみ使用可能
			Regex r = new Regex("^[0-9a-zA-Z:./*]+$");
			MatchCollection m = r.Matches(this.Password);
			if(m.Count == 0){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.PasswordAlphaNumberOnlyError");
				this.textBox_Pass.Focus();
				return errMes;
			}

			// Password is non-null here. A null PasswordConf makes Equals return false, which
			// reports a mismatch.
			if(!this.Password.Equals( this.PasswordConf )) {
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.NewPasswordError");
				this.textBox_Pass_Conf.Focus();
				return errMes;
			}
			return errMes;
		}
		/// <summary>
		/// パスワードをチェック。
		/// </summary>
		/// <param name="password">チェック対象のパスワード。</param>
		/// <returns>エラー内容</returns>
		public string checkInputPassword(string password) 
		{
			// Applies the same ID-style pattern and the 4 to 16 length range. There is no
			// confirmation check and focus is not moved.
			string errMes ="";
			//必須入力チェック
			if( password == null || password.Trim().Equals("")){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.InputPasswordError");
				return errMes;
			}
			//文字数チェック(4～16文字)
			if( password.Length>16 || password.Length<4 ){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.PasswordChar4to16Error");
				return errMes;
			}
			//半角英数小文字記号
			//[0-9a-zA-Z:./*]のみ使用可能
			Regex r = new Regex("^[0-9a-zA-Z:./*]+$");
			MatchCollection m = r.Matches(password);
			if(m.Count == 0){
				errMes = ApplicationData.ApplicationData.LocRM.GetString("UserRegist.PasswordAlphaNumberOnlyError");
				return errMes;
			}

			return errMes;
		}
		/// <summary>
		///  登録人数チェック
		/// </summary>
		/// <returns>【true】追加可能/【false】追加不可</returns>
		private bool checkUserCount() 
		{
			// Counts the filled slots. Nine filled gives true and ten gives false.
			bool sts = false;
			int count = 0;
			for(int i=0;i<10;i++)
			{
				if(m_workUserManager[i]!=null)
				{
					count++;
				}
			}
			// Adding is allowed only while fewer than 10 of the 10 slots are used.
			if(count<10)
			{
				sts=true;
			}
			return sts;
		}
		#endregion
		/// <summary>
		/// Compares slot by slot, so the same users sitting in different slots count as a change.
		/// Returns false only when the prompt is answered Cancel.
		/// </summary>
		public bool CheckChangeLayout()
		{	
			bool retVal= true;
			 //-----------------------------------------
			 // ユーザー情報テーブル及び権限情報の変更有無確認
			 //-----------------------------------------
			for( int ln = 0 ; ln < 10 ; ln ++){
			 	// A slot that is empty in both managers is skipped.
			 	if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln]!=null 
					 || m_workUserManager[ln] != null ){
					 if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln]!=null 
					 	&& m_workUserManager[ln] != null ){
						 // Name and Password are strings here, so != compares their text.
						 if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].Name != m_workUserManager[ln].Name 
						 	|| TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].Password != m_workUserManager[ln].Password
						 	|| TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.MainMenuSetup != m_workUserManager[ln].APUserAuthority.MainMenuSetup
							){
							 retVal = false;
							 break;
						}
						 // Each authority array is compared over its first 128 entries; a
						 // difference in any of them counts as a change.
						 for( int i = 0 ; i < 128 ; i ++){
							if(	TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.LiveView[i] !=  m_workUserManager[ln].APUserAuthority.LiveView[i] 
							||  TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.Talk[i] !=  m_workUserManager[ln].APUserAuthority.Talk[i] 
							||  TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.Playback[i] !=  m_workUserManager[ln].APUserAuthority.Playback[i] 
							||  TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.Record[i] !=  m_workUserManager[ln].APUserAuthority.Record[i] 
							||  TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.PTZControl[i] !=  m_workUserManager[ln].APUserAuthority.PTZControl[i] 
							||  TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager[ln].APUserAuthority.CameraMenuSetup[i] !=  m_workUserManager[ln].APUserAuthority.CameraMenuSetup[i] 
							){
								retVal = false;
								break;
							}
						 }
						 // Leaves the outer slot loop after the inner loop found a difference.
						 if (retVal ==false){
							 break;
						 }	
					}else{
						// One side is empty and the other is not, as after an add or a delete.
						retVal = false;
						break;
					}
				}
			}
			 //-----------------------------------------
			 // データ無い時は確認メッセージ無しで戻る
			 //-----------------------------------------
			 if ( retVal ) { return(retVal);}
			 //-----------------------------------------
			 // 保存確認ダイアログ
			 //-----------------------------------------
			bool sts = true;
			if ( retVal == false ){
				DialogResult result = MessageBox.Show(	this,
										ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"),"",
										MessageBoxButtons.YesNoCancel , MessageBoxIcon.Question);
				// Yes saves and closes, No closes and discards the working copy, Cancel returns
				// false so OnClosing keeps the form open.
				switch(result){
					case DialogResult.Yes:
						// sts stays true, so closing goes on whatever Save returns. For No,
						// nothing is saved and sts also stays true.
						this.Save();
						break;
					case DialogResult.Cancel:
						sts = false;
						break;
				} 
			}
			return sts;
		}
		/// <summary>
		/// Once the box is left, a single "*" is shown instead of the typed text; the real value
		/// stays in workPassword.
		/// </summary>
		private void textBox_Pass_Leave(object sender, System.EventArgs e)
		{
			// Setting "*" raises TextChanged, whose handler ignores a lone "*", so workPassword
			// keeps the typed value.
			TextBox box = (TextBox)sender;
			if(!box.Text.Equals("")) {
				box.Text = "*";
			}
		}
		/// <summary>
		/// Works the same way for the confirmation box and workConfPassword.
		/// </summary>
		private void textBox_Pass_Conf_Leave(object sender, System.EventArgs e)
		{
			TextBox box = (TextBox)sender;
			if(!box.Text.Equals("")) {
				box.Text = "*";
			}
		}
		/// <summary>パスワード.TextChangedイベント</summary>
		private void textBox_Pass_TextChanged(object sender, System.EventArgs e)
		{
			TextBox box = (TextBox)sender;
			// フォーカスが当たると「*」１つの入力が取得されてしまうためスルー
			if(!box.Text.Equals("*")) {
				// Because of the check above, a password typed as just "*" is never stored in
				// workPassword.
				this.workPassword = box.Text;
			}
		}
		/// <summary>パスワード確認.TextChangedイベント</summary>
		private void textBox_Pass_Conf_TextChanged(object sender, System.EventArgs e)
		{
			TextBox box = (TextBox)sender;
			// フォーカスが当たると「*」１つの入力が取得されてしまうためスルー
			if(!box.Text.Equals("*")) {
				// Mirrors the password handler for the confirmation value.
				this.workConfPassword = box.Text;
			}
		}
		/// <summary>登録済人一覧.SelectedIndexChangedイベント</summary>
		/// <remarks>
		/// ダブルクリックイベントでは１押下で一人目が選択できないので、SelectedIndexChangedイベント対応
		/// </remarks>
		private void listBox_User_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBox list = (ListBox)sender;
			// Row 0 is treated as the administrator. An index of -1, such as after a row is
			// removed, falls into the else branch with empty list text.
			int count = list.SelectedIndex;
			//管理者は削除できない
			if (count == 0) {
				this.button_Edit.Enabled = false;
				this.button_delete.Enabled = false;
			}
			else {
				// "ログイン中のユーザーは削除できないようにする"に修正
				// 同じユーザー名のユーザーは存在しない為、名前指定が正しい
				if (list.Text.Equals(ApplicationData.ApplicationData.UserManager.CurrentUser.Name)) {
					this.button_delete.Enabled = false;
				} else {
					this.button_delete.Enabled = true;
				}

				// check Software Model
				if(OtherSettings.SoftModel_enum.VASR50 != ApplicationData.ApplicationData.OtherSettings.SoftwareModel)	{
					// On VASR50 this is skipped, so Edit stays disabled there.
					this.button_Edit.Enabled = true;
				}
			}
		}

		/// <summary>登録済人一覧.DoubleClickイベント</summary>
		/// <param name="sender">表示イベント発生源</param> <param name="e">イベント引数</param>
		private void listBox_User_DoubleClick(object sender, System.EventArgs e)
		{
			ListBox list = (ListBox)sender;

			for(int i=0 ; i<10 ; i++) {
				// The match is by row text. showUser then also clears both password boxes and the
				// held passwords.
				if(null != m_workUserManager[i] && m_workUserManager[i].Name.Equals(list.Text)) {
					this.showUser( m_workUserManager[i] );
					break;
				}
			}
		}


	}
}
