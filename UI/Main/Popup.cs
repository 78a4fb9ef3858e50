/*
 * Shows one checkbox for OtherSettings.PopupEnabled. It is loaded in the constructor and written
 * and saved by RegistPopupInfo on OK or Apply. OK also closes the form, Enter acts as OK, and
 * Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// ポップアップ設定: アラーム録画の開始時にメインウィンドウを前面に出すかどうか
    /// (OtherSettings.PopupEnabled)
    /// </summary>
    public class Popup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.CheckBox chkBox_Enable;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.Button btn_Cancel;

        public Popup()
        {
            InitializeComponent();
            chkBox_Enable.Checked = ApplicationData.ApplicationData.OtherSettings.PopupEnabled;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.chkBox_Enable = new System.Windows.Forms.CheckBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Size = new System.Drawing.Size(344, 88);
            this.panel1.Controls.Add(this.chkBox_Enable);
            this.panel1.Controls.Add(this.lbl_Title);
            this.lbl_Title.Location = new System.Drawing.Point(8, 8);
            this.lbl_Title.Size = new System.Drawing.Size(320, 20);
            this.lbl_Title.Text = LocRM.GetString("Popup.Title");
            this.chkBox_Enable.Location = new System.Drawing.Point(16, 36);
            this.chkBox_Enable.Size = new System.Drawing.Size(316, 40);
            this.chkBox_Enable.Name = "chkBox_Enable";
            this.chkBox_Enable.Text = LocRM.GetString("Popup.Enable");
            this.btn_OK.Location = new System.Drawing.Point(104, 104);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = LocRM.GetString("Button.OK");
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_Apply.Location = new System.Drawing.Point(190, 104);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Text = LocRM.GetString("Button.Apply");
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(276, 104);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = LocRM.GetString("Button.Cancel");
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(360, 136);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "Popup";
            this.Text = LocRM.GetString("Popup.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 設定の保存
        /// </summary>
        private void RegistPopupInfo()
        {
            // Only the flag is written and saved; nothing is redrawn or notified here.
            ApplicationData.ApplicationData.OtherSettings.PopupEnabled = chkBox_Enable.Checked;
            ApplicationData.ApplicationData.OtherSettings.Save();
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            RegistPopupInfo();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
            // Saves without closing, so pressing Cancel afterwards keeps the applied value.
            RegistPopupInfo();
        }
    }
}
