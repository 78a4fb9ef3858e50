/*
 * Builds a fixed-layout login screen: a grey panel on a black background with user ID and password
 * boxes (16 characters each), a red message line, OK and Exit buttons and four language radio
 * buttons. No Click handlers are attached here to OK, Exit or the language buttons; they are
 * exposed through properties, and the entered text is read through UserID and Password. The
 * constructor builds the controls first, then checks the button for the current UI culture, then
 * fills the texts from ApplicationData.LocRM, so both later steps need the controls to exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.UserManagement
{
    /// <summary>
    /// ログイン画面: ユーザーID・パスワードの入力、OK/終了ボタン、表示言語の選択。
    /// 判定はホストするフォーム (Form_Main.button_OK_Click) が行う。
    /// </summary>
    public class UC_Login : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label lbl_UserID;
        private System.Windows.Forms.Label lbl_Password;
        private System.Windows.Forms.TextBox textBox_UserID;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label lbl_Message;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Exit;
        private System.Windows.Forms.GroupBox groupBox_Language;
        private System.Windows.Forms.RadioButton radio_US;
        private System.Windows.Forms.RadioButton radio_FR;
        private System.Windows.Forms.RadioButton radio_DE;
        private System.Windows.Forms.RadioButton radio_ES;

        public UC_Login()
        {
            InitializeComponent();
            // 現在の表示言語のボタンを選択状態にする
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "fr": radio_FR.Checked = true; break;
                case "de": radio_DE.Checked = true; break;
                case "es": radio_ES.Checked = true; break;
                // Any culture other than French, German or Spanish, for example "ja" or "en",
                // selects English.
                default: radio_US.Checked = true; break;
            }
            // ReloadText also empties the message line, so a new login screen starts without an
            // error shown.
            ReloadText();
        }

        /// <summary>
        /// Creates every control, then suspends layout while sizes, positions and tab order (user
        /// ID, password, OK, Exit) are set, and resumes it at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.lbl_UserID = new System.Windows.Forms.Label();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.textBox_UserID = new System.Windows.Forms.TextBox();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.lbl_Message = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Exit = new System.Windows.Forms.Button();
            this.groupBox_Language = new System.Windows.Forms.GroupBox();
            this.radio_US = new System.Windows.Forms.RadioButton();
            this.radio_FR = new System.Windows.Forms.RadioButton();
            this.radio_DE = new System.Windows.Forms.RadioButton();
            this.radio_ES = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.groupBox_Language.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
            this.panel1.Location = new System.Drawing.Point(308, 206);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 310);
            this.panel1.Controls.AddRange(new Control[] { lbl_Title, lbl_UserID, textBox_UserID, lbl_Password, textBox_Password,
                lbl_Message, button_OK, button_Exit, groupBox_Language });
            this.lbl_Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lbl_Title.Location = new System.Drawing.Point(16, 12);
            this.lbl_Title.Size = new System.Drawing.Size(368, 28);
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_UserID.Location = new System.Drawing.Point(40, 58);
            this.lbl_UserID.Size = new System.Drawing.Size(110, 20);
            this.lbl_UserID.Name = "lbl_UserID";
            this.textBox_UserID.Location = new System.Drawing.Point(160, 56);
            this.textBox_UserID.Size = new System.Drawing.Size(190, 20);
            this.textBox_UserID.MaxLength = 16;
            this.textBox_UserID.Name = "textBox_UserID";
            this.textBox_UserID.TabIndex = 0;
            this.lbl_Password.Location = new System.Drawing.Point(40, 90);
            this.lbl_Password.Size = new System.Drawing.Size(110, 20);
            this.lbl_Password.Name = "lbl_Password";
            this.textBox_Password.Location = new System.Drawing.Point(160, 88);
            this.textBox_Password.Size = new System.Drawing.Size(190, 20);
            this.textBox_Password.MaxLength = 16;
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.TabIndex = 1;
            this.textBox_Password.KeyDown += new KeyEventHandler(this.textBox_Password_KeyDown);
            this.lbl_Message.ForeColor = System.Drawing.Color.Red;
            this.lbl_Message.Location = new System.Drawing.Point(40, 118);
            this.lbl_Message.Size = new System.Drawing.Size(320, 20);
            this.lbl_Message.Name = "lbl_Message";
            this.button_OK.Location = new System.Drawing.Point(160, 144);
            this.button_OK.Size = new System.Drawing.Size(90, 28);
            this.button_OK.Name = "button_OK";
            this.button_OK.TabIndex = 2;
            this.button_Exit.Location = new System.Drawing.Point(260, 144);
            this.button_Exit.Size = new System.Drawing.Size(90, 28);
            this.button_Exit.Name = "button_Exit";
            this.button_Exit.TabIndex = 3;
            // 
            // groupBox_Language
            // 
            this.groupBox_Language.Location = new System.Drawing.Point(40, 190);
            this.groupBox_Language.Size = new System.Drawing.Size(320, 100);
            this.groupBox_Language.Name = "groupBox_Language";
            this.groupBox_Language.Controls.AddRange(new Control[] { radio_US, radio_FR, radio_DE, radio_ES });
            this.radio_US.Location = new System.Drawing.Point(16, 24);
            this.radio_US.Size = new System.Drawing.Size(130, 24);
            this.radio_US.Name = "radio_US";
            this.radio_US.Text = "English";
            this.radio_FR.Location = new System.Drawing.Point(170, 24);
            this.radio_FR.Size = new System.Drawing.Size(130, 24);
            this.radio_FR.Name = "radio_FR";
            this.radio_FR.Text = "Français";
            this.radio_DE.Location = new System.Drawing.Point(16, 60);
            this.radio_DE.Size = new System.Drawing.Size(130, 24);
            this.radio_DE.Name = "radio_DE";
            this.radio_DE.Text = "Deutsch";
            this.radio_ES.Location = new System.Drawing.Point(170, 60);
            this.radio_ES.Size = new System.Drawing.Size(130, 24);
            this.radio_ES.Name = "radio_ES";
            this.radio_ES.Text = "Español";
            // 
            // UC_Login
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel1);
            this.Name = "UC_Login";
            this.Size = new System.Drawing.Size(1016, 722);
            this.groupBox_Language.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region プロパティ
        public Button Button_OK
        {
            get { return button_OK; }
        }
        public Button Button_Exit
        {
            get { return button_Exit; }
        }
        public RadioButton Radio_US
        {
            get { return radio_US; }
        }
        public RadioButton Radio_FR
        {
            get { return radio_FR; }
        }
        public RadioButton Radio_DE
        {
            get { return radio_DE; }
        }
        public RadioButton Radio_ES
        {
            get { return radio_ES; }
        }
        /// <summary>
        /// 入力されたユーザーID
        /// </summary>
        public string UserID
        {
            get { return textBox_UserID.Text; }
            set { textBox_UserID.Text = value; }
        }
        /// <summary>
        /// 入力されたパスワード
        /// </summary>
        public string Password
        {
            get { return textBox_Password.Text; }
            set { textBox_Password.Text = value; }
        }
        /// <summary>
        /// 表示中のメッセージ (ログイン失敗など)
        /// </summary>
        public string Message
        {
            get { return lbl_Message.Text; }
        }
        #endregion

        /// <summary>
        /// ログイン失敗を表示し、パスワードを入力し直させる
        /// </summary>
        public void ShowError(string message)
        {
            // Only the password is cleared and focused, so the typed user ID stays for the next
            // attempt.
            lbl_Message.Text = message;
            textBox_Password.Text = "";
            textBox_Password.Focus();
        }

        /// <summary>
        /// 現在の表示言語で文字列を設定し直す
        /// </summary>
        public void ReloadText()
        {
            // Every text is read through the shared LocRM, whose GetString follows the current UI
            // culture, so calling this after a culture change shows the new language; the language
            // button captions stay fixed, each in its own language.
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            lbl_Title.Text = LocRM.GetString("WindowTitle");
            lbl_UserID.Text = LocRM.GetString("Login.UserID");
            lbl_Password.Text = LocRM.GetString("Login.Password");
            button_OK.Text = LocRM.GetString("Button.OK");
            button_Exit.Text = LocRM.GetString("Login.Exit");
            groupBox_Language.Text = LocRM.GetString("Login.Language");
            // Any login error that was showing is dropped together with the old texts.
            lbl_Message.Text = "";
        }

        private void textBox_Password_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box works like clicking OK, so whatever handles OK's click
            // also runs for Enter.
            if (e.KeyCode == Keys.Enter)
            {
                button_OK.PerformClick();
            }
        }
    }
}
