/*
 * Edits two flags in the shared OtherSettings: whether the live viewports show the camera title
 * and whether they show the date and time. OK and Apply share RegistDisplayInfo, which saves the
 * flags and redraws the given live display's viewport grid. OK then closes the form, Apply keeps
 * it open, and Enter acts as OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// 表示設定: ビューポートにカメラタイトルと日時を表示するかどうか
    /// (OtherSettings.DisplayCameraTitle / DisplayDateTime)。適用するとライブ表示を再描画する。
    /// </summary>
    public class Display : System.Windows.Forms.Form
    {
        private LiveDisplay2 m_liveDisplay;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.CheckBox chkBox_CameraTitle;
        private System.Windows.Forms.CheckBox chkBox_DateTime;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.Button btn_Cancel;

        public Display(LiveDisplay2 liveDisplay)
        {
            // May be null, in which case the settings are still saved but nothing is redrawn.
            m_liveDisplay = liveDisplay;
            InitializeComponent();
            chkBox_CameraTitle.Checked = ApplicationData.ApplicationData.OtherSettings.DisplayCameraTitle;
            chkBox_DateTime.Checked = ApplicationData.ApplicationData.OtherSettings.DisplayDateTime;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.chkBox_CameraTitle = new System.Windows.Forms.CheckBox();
            this.chkBox_DateTime = new System.Windows.Forms.CheckBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Size = new System.Drawing.Size(344, 112);
            this.panel1.Controls.Add(this.chkBox_DateTime);
            this.panel1.Controls.Add(this.chkBox_CameraTitle);
            this.panel1.Controls.Add(this.lbl_Title);
            this.lbl_Title.Location = new System.Drawing.Point(8, 8);
            this.lbl_Title.Size = new System.Drawing.Size(320, 20);
            this.lbl_Title.Text = LocRM.GetString("Display.Title");
            this.chkBox_CameraTitle.Location = new System.Drawing.Point(24, 40);
            this.chkBox_CameraTitle.Size = new System.Drawing.Size(300, 24);
            this.chkBox_CameraTitle.Name = "chkBox_CameraTitle";
            this.chkBox_CameraTitle.Text = LocRM.GetString("Display.CameraTitle");
            this.chkBox_DateTime.Location = new System.Drawing.Point(24, 72);
            this.chkBox_DateTime.Size = new System.Drawing.Size(300, 24);
            this.chkBox_DateTime.Name = "chkBox_DateTime";
            this.chkBox_DateTime.Text = LocRM.GetString("Display.DateTime");
            this.btn_OK.Location = new System.Drawing.Point(104, 128);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = LocRM.GetString("Button.OK");
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_Apply.Location = new System.Drawing.Point(190, 128);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Text = LocRM.GetString("Button.Apply");
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(276, 128);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = LocRM.GetString("Button.Cancel");
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "Display";
            this.Text = LocRM.GetString("Display.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 設定の保存とライブ表示への反映
        /// </summary>
        private void RegistDisplayInfo()
        {
            ApplicationData.ApplicationData.OtherSettings.DisplayCameraTitle = chkBox_CameraTitle.Checked;
            ApplicationData.ApplicationData.OtherSettings.DisplayDateTime = chkBox_DateTime.Checked;
            ApplicationData.ApplicationData.OtherSettings.Save();
            if (m_liveDisplay != null)
            {
                // Refresh repaints the grid at once rather than waiting for the next paint.
                m_liveDisplay.ViewportGrid.Refresh();
            }
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            RegistDisplayInfo();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
            RegistDisplayInfo();
        }
    }
}
