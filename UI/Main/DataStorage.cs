/*
 * Edits the recording storage settings kept in the shared OtherSettings: the folder, the reserved
 * free space, what to do when the disk is full, and automatic deletion after a number of days. The
 * constructor copies the current settings into the controls. OK and Apply both go through
 * RegistDataStorageInfo, which checks the folder, writes the values back, saves them, and pushes
 * them into VideoStorage and the WatchDriveCapacity singleton. OK closes the form only when that
 * succeeds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.Recording;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// データ格納先設定: 格納フォルダ、空き容量の予約(MB)、満杯時の動作(上書き/録画停止)、
    /// 自動削除と保存日数 (OtherSettings.DataStorage*)。OK/適用で保存し、起動時の
    /// ApplicationData.Load と同じように VideoStorage と WatchDriveCapacity に反映する。
    /// </summary>
    public class DataStorage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label lbl_Path;
        private System.Windows.Forms.TextBox text_Path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.Label lbl_Capacity;
        private System.Windows.Forms.NumericUpDown num_Capacity;
        private System.Windows.Forms.RadioButton radio_OverWrite;
        private System.Windows.Forms.RadioButton radio_RecStop;
        private System.Windows.Forms.CheckBox chkBox_AutoDelete;
        private System.Windows.Forms.NumericUpDown num_DeleteDay;
        private System.Windows.Forms.Label lbl_DeleteDay;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.Button btn_Cancel;

        public DataStorage()
        {
            InitializeComponent();
            OtherSettings os = ApplicationData.ApplicationData.OtherSettings;
            text_Path.Text = os.DataStoragePath;
            // Clamped into the control's range, because setting NumericUpDown.Value outside
            // Minimum..Maximum throws. A stored capacity of -5 shows as 0, and one above 10000000
            // shows as 10000000.
            num_Capacity.Value = Math.Max(num_Capacity.Minimum, Math.Min(num_Capacity.Maximum, os.DataStorageCapacity));
            // If the stored value matches neither choice, both radios stay unchecked. A later save
            // then stores OverWrite, because only radio_RecStop is tested.
            radio_OverWrite.Checked = (os.DataStorageFullyRecord == OtherSettings.FullyRecord.OverWrite);
            radio_RecStop.Checked = (os.DataStorageFullyRecord == OtherSettings.FullyRecord.RecStop);
            chkBox_AutoDelete.Checked = os.DataStorageAutoDelete;
            // Same clamping with range 1..3650, so a stored 0 days is shown, and saved again, as
            // 1.
            num_DeleteDay.Value = Math.Max(num_DeleteDay.Minimum, Math.Min(num_DeleteDay.Maximum, os.DataStorageDeleteDay));
            // Needed even though the CheckedChanged handler does the same thing. Assigning false
            // to an unchecked box raises no event, so without this the day box would stay enabled.
            num_DeleteDay.Enabled = chkBox_AutoDelete.Checked;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.lbl_Path = new System.Windows.Forms.Label();
            this.text_Path = new System.Windows.Forms.TextBox();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.lbl_Capacity = new System.Windows.Forms.Label();
            this.num_Capacity = new System.Windows.Forms.NumericUpDown();
            this.radio_OverWrite = new System.Windows.Forms.RadioButton();
            this.radio_RecStop = new System.Windows.Forms.RadioButton();
            this.chkBox_AutoDelete = new System.Windows.Forms.CheckBox();
            this.num_DeleteDay = new System.Windows.Forms.NumericUpDown();
            this.lbl_DeleteDay = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Size = new System.Drawing.Size(424, 232);
            this.panel1.Controls.AddRange(new Control[] { lbl_Title, lbl_Path, text_Path, btn_Browse, lbl_Capacity, num_Capacity,
                radio_OverWrite, radio_RecStop, chkBox_AutoDelete, num_DeleteDay, lbl_DeleteDay });
            this.lbl_Title.Location = new System.Drawing.Point(8, 8);
            this.lbl_Title.Size = new System.Drawing.Size(400, 20);
            this.lbl_Title.Text = LocRM.GetString("DataStorage.Title");
            this.lbl_Path.Location = new System.Drawing.Point(16, 36);
            this.lbl_Path.Size = new System.Drawing.Size(380, 18);
            this.lbl_Path.Text = LocRM.GetString("DataStorage.Path");
            this.text_Path.Location = new System.Drawing.Point(16, 56);
            this.text_Path.Size = new System.Drawing.Size(300, 20);
            this.text_Path.Name = "text_Path";
            this.btn_Browse.Location = new System.Drawing.Point(324, 54);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Text = LocRM.GetString("DataStorage.Browse");
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            this.lbl_Capacity.Location = new System.Drawing.Point(16, 90);
            this.lbl_Capacity.Size = new System.Drawing.Size(280, 18);
            this.lbl_Capacity.Text = LocRM.GetString("DataStorage.Capacity");
            this.num_Capacity.Location = new System.Drawing.Point(300, 88);
            this.num_Capacity.Size = new System.Drawing.Size(100, 20);
            this.num_Capacity.Minimum = 0;
            this.num_Capacity.Maximum = 10000000;
            this.num_Capacity.Name = "num_Capacity";
            this.radio_OverWrite.Location = new System.Drawing.Point(16, 118);
            this.radio_OverWrite.Size = new System.Drawing.Size(390, 22);
            this.radio_OverWrite.Name = "radio_OverWrite";
            this.radio_OverWrite.Text = LocRM.GetString("DataStorage.OverWrite");
            this.radio_RecStop.Location = new System.Drawing.Point(16, 142);
            this.radio_RecStop.Size = new System.Drawing.Size(390, 22);
            this.radio_RecStop.Name = "radio_RecStop";
            this.radio_RecStop.Text = LocRM.GetString("DataStorage.RecStop");
            this.chkBox_AutoDelete.Location = new System.Drawing.Point(16, 174);
            this.chkBox_AutoDelete.Size = new System.Drawing.Size(280, 22);
            this.chkBox_AutoDelete.Name = "chkBox_AutoDelete";
            this.chkBox_AutoDelete.Text = LocRM.GetString("DataStorage.AutoDelete");
            this.chkBox_AutoDelete.CheckedChanged += new System.EventHandler(this.chkBox_AutoDelete_CheckedChanged);
            this.num_DeleteDay.Location = new System.Drawing.Point(300, 174);
            this.num_DeleteDay.Size = new System.Drawing.Size(60, 20);
            this.num_DeleteDay.Minimum = 1;
            this.num_DeleteDay.Maximum = 3650;
            this.num_DeleteDay.Name = "num_DeleteDay";
            this.lbl_DeleteDay.Location = new System.Drawing.Point(364, 176);
            this.lbl_DeleteDay.Size = new System.Drawing.Size(50, 18);
            this.lbl_DeleteDay.Text = LocRM.GetString("DataStorage.Day");
            this.btn_OK.Location = new System.Drawing.Point(184, 248);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = LocRM.GetString("Button.OK");
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_Apply.Location = new System.Drawing.Point(270, 248);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Text = LocRM.GetString("Button.Apply");
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(356, 248);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = LocRM.GetString("Button.Cancel");
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(440, 280);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "DataStorage";
            this.Text = LocRM.GetString("DataStorage.Text");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void chkBox_AutoDelete_CheckedChanged(object sender, System.EventArgs e)
        {
            num_DeleteDay.Enabled = chkBox_AutoDelete.Checked;
        }

        private void btn_Browse_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = text_Path.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                text_Path.Text = dialog.SelectedPath;
            }
            dialog.Dispose();
        }

        /// <summary>
        /// 設定の保存と反映。格納先が使えない場合は警告して false を返す
        /// </summary>
        private bool RegistDataStorageInfo()
        {
            string path = text_Path.Text.Trim();
            try
            {
                if (path.Length == 0)
                {
                    // Thrown into the catch below, so an empty path gets the same warning as a
                    // folder that cannot be created.
                    throw new ArgumentException("empty path");
                }
                // Creates the folder and any missing parents. An existing folder is accepted,
                // while an invalid path or missing permission throws.
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                System.Resources.ResourceManager LocRM = ApplicationData.ApplicationData.LocRM;
                MessageBox.Show(this, LocRM.GetString("WarningDataStoragePath") + "\n" + LocRM.GetString("ConfirmDataStoragePath"),
                                LocRM.GetString("WindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning before any assignment leaves OtherSettings and the running components
                // unchanged.
                return false;
            }
            OtherSettings os = ApplicationData.ApplicationData.OtherSettings;
            os.DataStoragePath = path;
            os.DataStorageCapacity = (int)num_Capacity.Value;
            os.DataStorageFullyRecord = radio_RecStop.Checked ? OtherSettings.FullyRecord.RecStop : OtherSettings.FullyRecord.OverWrite;
            os.DataStorageAutoDelete = chkBox_AutoDelete.Checked;
            os.DataStorageDeleteDay = (int)num_DeleteDay.Value;
            os.Save();

            // 起動時 (ApplicationData.Load) と同じ反映
            VideoStorage.StorageFolder = os.DataStoragePath;
            WatchDriveCapacity.Instance.LockSpace = os.DataStorageCapacity;
            WatchDriveCapacity.Instance.IsRecStop = (os.DataStorageFullyRecord == OtherSettings.FullyRecord.RecStop);
            // Auto delete off gives 0 here. For example, unchecked with 30 days entered passes 0,
            // while OtherSettings still keeps 30.
            WatchDriveCapacity.Instance.DeleteDay = os.DataStorageAutoDelete ? os.DataStorageDeleteDay : 0;
            WatchDriveCapacity.Instance.Drive = os.DataStoragePath;
            return true;
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            if (RegistDataStorageInfo())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btn_Apply_Click(object sender, System.EventArgs e)
        {
            // The result is ignored, and the form stays open whether or not the save succeeded.
            RegistDataStorageInfo();
        }
    }
}
