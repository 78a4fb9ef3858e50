/*
 * Erases the recordings of every camera slot after a Yes/No confirmation, either all of them or
 * those before a chosen minute. The constructor preselects "all" and sets the picker to the
 * current minute. The OK handler deletes and then closes the form, while Cancel closes it without
 * deleting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using DeleteType = TALVATO.VASW50.NetworkRecorder.UI.DeleteData.DeleteType;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// データ削除: 全カメラの録画を全て、または指定日時以前のものを VideoStorage から削除する
    /// (確認あり)。録画は止めない。
    /// </summary>
    public class DeleteData : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.RadioButton radio_DeleteAll;
        private System.Windows.Forms.RadioButton radio_SelectDateAndTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;

        public DeleteData()
        {
            InitializeComponent();
            radio_DeleteAll.Checked = true;
            // 分単位で表示するので秒以下は切り捨てる (指定した分より前を削除)
            DateTime now = DateTime.Now;
            dateTimePicker1.Value = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.radio_DeleteAll = new System.Windows.Forms.RadioButton();
            this.radio_SelectDateAndTime = new System.Windows.Forms.RadioButton();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Size = new System.Drawing.Size(344, 120);
            this.panel1.Controls.AddRange(new Control[] { lbl_Title, radio_DeleteAll, radio_SelectDateAndTime, dateTimePicker1 });
            this.lbl_Title.Location = new System.Drawing.Point(8, 8);
            this.lbl_Title.Size = new System.Drawing.Size(320, 20);
            this.lbl_Title.Text = LocRM.GetString("DeleteData.Title");
            this.radio_DeleteAll.Location = new System.Drawing.Point(16, 36);
            this.radio_DeleteAll.Size = new System.Drawing.Size(310, 22);
            this.radio_DeleteAll.Name = "radio_DeleteAll";
            this.radio_DeleteAll.Text = LocRM.GetString("DeleteData.DeleteAll");
            this.radio_SelectDateAndTime.Location = new System.Drawing.Point(16, 62);
            this.radio_SelectDateAndTime.Size = new System.Drawing.Size(310, 22);
            this.radio_SelectDateAndTime.Name = "radio_SelectDateAndTime";
            this.radio_SelectDateAndTime.Text = LocRM.GetString("DeleteData.SelectDateAndTime");
            this.dateTimePicker1.Location = new System.Drawing.Point(36, 88);
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.btn_OK.Location = new System.Drawing.Point(190, 136);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = LocRM.GetString("Button.OK");
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(276, 136);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = LocRM.GetString("Button.Cancel");
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(360, 168);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "DeleteData";
            this.Text = LocRM.GetString("DeleteData.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            // Any answer other than Yes returns at once and keeps the dialog open.
            if (MessageBox.Show(this, LocRM.GetString("DeleteData.Confirm"), LocRM.GetString("WindowTitle"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // 全カメラについて削除する (指定日時はローカル時刻; それ以前の映像を削除)
            DeleteType type = radio_DeleteAll.Checked ? DeleteType.DeleteAll : DeleteType.SelectDateAndTime;
            // Runs for each index from 0 to CameraManager.MaxCameraCount - 1 without checking the
            // slot.
            for (int i = 0; i < CameraManager.MaxCameraCount; i++)
            {
                if (type == DeleteType.DeleteAll)
                {
                    ApplicationData.ApplicationData.VideoStorage.DeleteAll(i);
                }
                else
                {
                    // The picker holds local time, but the storage call receives UTC. For example,
                    // 10:30 local at UTC+9 is passed as 01:30 UTC.
                    ApplicationData.ApplicationData.VideoStorage.Delete(i, dateTimePicker1.Value.ToUniversalTime());
                }
            }
            Cursor.Current = Cursors.Default;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
