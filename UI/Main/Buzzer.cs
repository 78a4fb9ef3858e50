/*
 * Edits three buzzer on/off settings kept in the shared OtherSettings object. The constructor
 * copies the stored values into the check boxes and enables each box by software model and product
 * flag. OK and Apply write the box states back through RegistBuzzerInfo, which also saves them. OK
 * and Cancel close the form. Cancel writes nothing, so changes made since the last Apply are
 * dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    public class Buzzer : System.Windows.Forms.Form
    {
        #region -------- Definitions --------
        #endregion

        #region -------- Components --------
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkBox_ComError;
        private System.Windows.Forms.CheckBox chkBox_DiskFull;
        private System.Windows.Forms.CheckBox chkBox_Alarm;
        private System.Windows.Forms.Label lbl_Title;

        /// <summary>
        /// Snapshots of the stored settings taken in the constructor; they only seed the check
        /// boxes and are not read again.
        /// </summary>
        private bool ComErrorFlag = false;
        private bool DiskFullFlag = false;
        private bool AlarmFlag = false;
        #endregion

        #region -------- Constructors --------
        /// <summary>
        /// Buzzerクラスのコンストラクタ
        /// </summary>
        public Buzzer()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            ComErrorFlag = ApplicationData.ApplicationData.OtherSettings.BuzzerCamComErrorEnabled;
            DiskFullFlag = ApplicationData.ApplicationData.OtherSettings.BuzzerDiskFullEnabled;
            AlarmFlag = ApplicationData.ApplicationData.OtherSettings.BuzzerAlarmEnabled;
            chkBox_ComError.Checked = ComErrorFlag;
            chkBox_DiskFull.Checked = DiskFullFlag;

            // Only the Enabled state depends on the model here; the box still shows the stored
            // value. RegistBuzzerInfo writes a disabled box's value back as well, so a locked
            // setting is saved unchanged.
            if ( ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.Pipeline )
            {
                // パイプライン版は機能無し
                chkBox_DiskFull.Enabled = false;
            }
            else
            {
                // CW1000接続時は「記録部HDD満容量時ブザー動作」を選べない
                chkBox_DiskFull.Enabled = ApplicationData.ApplicationData.OtherSettings.ProductFlag;
            }
            
            // CW1000接続時は「アラーム検出ブザー動作」を選べない
            chkBox_Alarm.Checked = AlarmFlag;
            chkBox_Alarm.Enabled = ApplicationData.ApplicationData.OtherSettings.ProductFlag;
        }
        #endregion

        #region -------- Destructor --------
        /// <summary>
        /// Buzzer・デストラクタ
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check skips it and
            // only the base class disposal runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region -------- Implementation (Class Method) --------
        #region ◇ Windows フォーム デザイナで生成されたコード
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Buzzer));
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkBox_ComError = new System.Windows.Forms.CheckBox();
            this.chkBox_DiskFull = new System.Windows.Forms.CheckBox();
            this.chkBox_Alarm = new System.Windows.Forms.CheckBox();
            this.lbl_Title = new System.Windows.Forms.Label();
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
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.chkBox_ComError);
            this.panel1.Controls.Add(this.chkBox_DiskFull);
            this.panel1.Controls.Add(this.chkBox_Alarm);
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
            // chkBox_ComError
            // 
            this.chkBox_ComError.AccessibleDescription = resources.GetString("chkBox_ComError.AccessibleDescription");
            this.chkBox_ComError.AccessibleName = resources.GetString("chkBox_ComError.AccessibleName");
            this.chkBox_ComError.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_ComError.Anchor")));
            this.chkBox_ComError.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_ComError.Appearance")));
            this.chkBox_ComError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_ComError.BackgroundImage")));
            this.chkBox_ComError.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_ComError.CheckAlign")));
            this.chkBox_ComError.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_ComError.Dock")));
            this.chkBox_ComError.Enabled = ((bool)(resources.GetObject("chkBox_ComError.Enabled")));
            this.chkBox_ComError.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_ComError.FlatStyle")));
            this.chkBox_ComError.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_ComError.Font")));
            this.chkBox_ComError.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_ComError.Image")));
            this.chkBox_ComError.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_ComError.ImageAlign")));
            this.chkBox_ComError.ImageIndex = ((int)(resources.GetObject("chkBox_ComError.ImageIndex")));
            this.chkBox_ComError.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_ComError.ImeMode")));
            this.chkBox_ComError.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_ComError.Location")));
            this.chkBox_ComError.Name = "chkBox_ComError";
            this.chkBox_ComError.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_ComError.RightToLeft")));
            this.chkBox_ComError.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_ComError.Size")));
            this.chkBox_ComError.TabIndex = ((int)(resources.GetObject("chkBox_ComError.TabIndex")));
            this.chkBox_ComError.Text = resources.GetString("chkBox_ComError.Text");
            this.chkBox_ComError.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_ComError.TextAlign")));
            this.chkBox_ComError.Visible = ((bool)(resources.GetObject("chkBox_ComError.Visible")));
            // 
            // chkBox_DiskFull
            // 
            this.chkBox_DiskFull.AccessibleDescription = resources.GetString("chkBox_DiskFull.AccessibleDescription");
            this.chkBox_DiskFull.AccessibleName = resources.GetString("chkBox_DiskFull.AccessibleName");
            this.chkBox_DiskFull.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_DiskFull.Anchor")));
            this.chkBox_DiskFull.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_DiskFull.Appearance")));
            this.chkBox_DiskFull.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_DiskFull.BackgroundImage")));
            this.chkBox_DiskFull.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_DiskFull.CheckAlign")));
            this.chkBox_DiskFull.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_DiskFull.Dock")));
            this.chkBox_DiskFull.Enabled = ((bool)(resources.GetObject("chkBox_DiskFull.Enabled")));
            this.chkBox_DiskFull.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_DiskFull.FlatStyle")));
            this.chkBox_DiskFull.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_DiskFull.Font")));
            this.chkBox_DiskFull.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_DiskFull.Image")));
            this.chkBox_DiskFull.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_DiskFull.ImageAlign")));
            this.chkBox_DiskFull.ImageIndex = ((int)(resources.GetObject("chkBox_DiskFull.ImageIndex")));
            this.chkBox_DiskFull.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_DiskFull.ImeMode")));
            this.chkBox_DiskFull.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_DiskFull.Location")));
            this.chkBox_DiskFull.Name = "chkBox_DiskFull";
            this.chkBox_DiskFull.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_DiskFull.RightToLeft")));
            this.chkBox_DiskFull.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_DiskFull.Size")));
            this.chkBox_DiskFull.TabIndex = ((int)(resources.GetObject("chkBox_DiskFull.TabIndex")));
            this.chkBox_DiskFull.Text = resources.GetString("chkBox_DiskFull.Text");
            this.chkBox_DiskFull.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_DiskFull.TextAlign")));
            this.chkBox_DiskFull.Visible = ((bool)(resources.GetObject("chkBox_DiskFull.Visible")));
            // 
            // chkBox_Alarm
            // 
            this.chkBox_Alarm.AccessibleDescription = resources.GetString("chkBox_Alarm.AccessibleDescription");
            this.chkBox_Alarm.AccessibleName = resources.GetString("chkBox_Alarm.AccessibleName");
            this.chkBox_Alarm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_Alarm.Anchor")));
            this.chkBox_Alarm.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_Alarm.Appearance")));
            this.chkBox_Alarm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_Alarm.BackgroundImage")));
            this.chkBox_Alarm.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Alarm.CheckAlign")));
            this.chkBox_Alarm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_Alarm.Dock")));
            this.chkBox_Alarm.Enabled = ((bool)(resources.GetObject("chkBox_Alarm.Enabled")));
            this.chkBox_Alarm.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_Alarm.FlatStyle")));
            this.chkBox_Alarm.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_Alarm.Font")));
            this.chkBox_Alarm.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_Alarm.Image")));
            this.chkBox_Alarm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Alarm.ImageAlign")));
            this.chkBox_Alarm.ImageIndex = ((int)(resources.GetObject("chkBox_Alarm.ImageIndex")));
            this.chkBox_Alarm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_Alarm.ImeMode")));
            this.chkBox_Alarm.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_Alarm.Location")));
            this.chkBox_Alarm.Name = "chkBox_Alarm";
            this.chkBox_Alarm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_Alarm.RightToLeft")));
            this.chkBox_Alarm.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_Alarm.Size")));
            this.chkBox_Alarm.TabIndex = ((int)(resources.GetObject("chkBox_Alarm.TabIndex")));
            this.chkBox_Alarm.Text = resources.GetString("chkBox_Alarm.Text");
            this.chkBox_Alarm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Alarm.TextAlign")));
            this.chkBox_Alarm.Visible = ((bool)(resources.GetObject("chkBox_Alarm.Visible")));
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
            // Buzzer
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
            this.Name = "Buzzer";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Saving comes before Close so the values are stored even though the form goes away.
        /// </summary>
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            RegistBuzzerInfo();
            this.Close();
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Apply saves but leaves the dialog open; a later Cancel cannot undo what was applied.
        /// </summary>
        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
            RegistBuzzerInfo();
        }
        #endregion


        #region ◆private bool RegistBuzzerInfo()
        /// <summary>
        /// All three boxes are copied whether or not they are enabled, then Save persists them. The
        /// result is always true, and the shown callers ignore it.
        /// </summary>
        private bool RegistBuzzerInfo()
        {
            ApplicationData.ApplicationData.OtherSettings.BuzzerCamComErrorEnabled = chkBox_ComError.Checked;
            ApplicationData.ApplicationData.OtherSettings.BuzzerDiskFullEnabled = chkBox_DiskFull.Checked;
            ApplicationData.ApplicationData.OtherSettings.BuzzerAlarmEnabled = chkBox_Alarm.Checked;

            ApplicationData.ApplicationData.OtherSettings.Save();

            return true;
        }

        #endregion
    }
}
