/*
 * Copies the recorder's DATA and INDEX folders between the data storage path and a user-chosen
 * backup folder, in either direction. The chosen folder is kept in the path label, which is loaded
 * from the other-settings object and saved back to it before each operation. The backup and
 * restore handlers each run a chain of checks: the folder is not the storage path itself, the
 * expected CAM folder layout exists, there is enough free space, and for restore all players and
 * recorders are stopped. Each handler then starts a background worker thread and blocks on a modal
 * progress form, which the worker closes when it finishes. copyCancel aborts whichever worker is
 * alive.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	/// <summary>
	/// バックアップ画面
	/// </summary>
	public class Backup : System.Windows.Forms.Form
	{
		/// <summary>
		/// バックアップ容量予備領域(1,000 MB)
		/// </summary>
		private const long ReserveSize = 1048576000L;

		#region コンポーネント

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbl_Title;
		private System.Windows.Forms.Button btn_Backup;
		private System.Windows.Forms.Button btn_Restore;
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Holds the chosen backup folder; every check and both worker threads read the path from
		/// this label's text rather than from the settings object.
		/// </summary>
		private System.Windows.Forms.Label lbl_Path;
		private System.Windows.Forms.Button btn_Browse;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		#endregion

		#region プロパティ

		#endregion

		#region プライベート変数

		/// <summary>
		/// 進捗状況フォーム
		/// </summary>
		private ProcessingForm processingForm;

		/// <summary>
		/// リストアスレッド
		/// </summary>
		private Thread restoreThread = null;
		/// <summary>
		/// バックアップスレッド
		/// </summary>
		private Thread backUpThread = null;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Backup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Shows the saved backup folder on open; it becomes the starting folder of the browse
			// dialog.
			lbl_Path.Text = ApplicationData.ApplicationData.OtherSettings.BackupPath;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here; the worker threads and progress form are
			// not touched.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Backup));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_Restore = new System.Windows.Forms.Button();
			this.btn_Backup = new System.Windows.Forms.Button();
			this.btn_Browse = new System.Windows.Forms.Button();
			this.lbl_Path = new System.Windows.Forms.Label();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.btn_Close = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.btn_Restore);
			this.panel1.Controls.Add(this.btn_Backup);
			this.panel1.Controls.Add(this.btn_Browse);
			this.panel1.Controls.Add(this.lbl_Path);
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
			// btn_Restore
			// 
			this.btn_Restore.AccessibleDescription = resources.GetString("btn_Restore.AccessibleDescription");
			this.btn_Restore.AccessibleName = resources.GetString("btn_Restore.AccessibleName");
			this.btn_Restore.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Restore.Anchor")));
			this.btn_Restore.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Restore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Restore.BackgroundImage")));
			this.btn_Restore.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Restore.Dock")));
			this.btn_Restore.Enabled = ((bool)(resources.GetObject("btn_Restore.Enabled")));
			this.btn_Restore.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Restore.FlatStyle")));
			this.btn_Restore.Font = ((System.Drawing.Font)(resources.GetObject("btn_Restore.Font")));
			this.btn_Restore.Image = ((System.Drawing.Image)(resources.GetObject("btn_Restore.Image")));
			this.btn_Restore.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Restore.ImageAlign")));
			this.btn_Restore.ImageIndex = ((int)(resources.GetObject("btn_Restore.ImageIndex")));
			this.btn_Restore.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Restore.ImeMode")));
			this.btn_Restore.Location = ((System.Drawing.Point)(resources.GetObject("btn_Restore.Location")));
			this.btn_Restore.Name = "btn_Restore";
			this.btn_Restore.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Restore.RightToLeft")));
			this.btn_Restore.Size = ((System.Drawing.Size)(resources.GetObject("btn_Restore.Size")));
			this.btn_Restore.TabIndex = ((int)(resources.GetObject("btn_Restore.TabIndex")));
			this.btn_Restore.Text = resources.GetString("btn_Restore.Text");
			this.btn_Restore.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Restore.TextAlign")));
			this.btn_Restore.Visible = ((bool)(resources.GetObject("btn_Restore.Visible")));
			this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
			// 
			// btn_Backup
			// 
			this.btn_Backup.AccessibleDescription = resources.GetString("btn_Backup.AccessibleDescription");
			this.btn_Backup.AccessibleName = resources.GetString("btn_Backup.AccessibleName");
			this.btn_Backup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Backup.Anchor")));
			this.btn_Backup.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Backup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Backup.BackgroundImage")));
			this.btn_Backup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Backup.Dock")));
			this.btn_Backup.Enabled = ((bool)(resources.GetObject("btn_Backup.Enabled")));
			this.btn_Backup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Backup.FlatStyle")));
			this.btn_Backup.Font = ((System.Drawing.Font)(resources.GetObject("btn_Backup.Font")));
			this.btn_Backup.Image = ((System.Drawing.Image)(resources.GetObject("btn_Backup.Image")));
			this.btn_Backup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Backup.ImageAlign")));
			this.btn_Backup.ImageIndex = ((int)(resources.GetObject("btn_Backup.ImageIndex")));
			this.btn_Backup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Backup.ImeMode")));
			this.btn_Backup.Location = ((System.Drawing.Point)(resources.GetObject("btn_Backup.Location")));
			this.btn_Backup.Name = "btn_Backup";
			this.btn_Backup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Backup.RightToLeft")));
			this.btn_Backup.Size = ((System.Drawing.Size)(resources.GetObject("btn_Backup.Size")));
			this.btn_Backup.TabIndex = ((int)(resources.GetObject("btn_Backup.TabIndex")));
			this.btn_Backup.Text = resources.GetString("btn_Backup.Text");
			this.btn_Backup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Backup.TextAlign")));
			this.btn_Backup.Visible = ((bool)(resources.GetObject("btn_Backup.Visible")));
			this.btn_Backup.Click += new System.EventHandler(this.btn_Backup_Click);
			// 
			// btn_Browse
			// 
			this.btn_Browse.AccessibleDescription = resources.GetString("btn_Browse.AccessibleDescription");
			this.btn_Browse.AccessibleName = resources.GetString("btn_Browse.AccessibleName");
			this.btn_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Browse.Anchor")));
			this.btn_Browse.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Browse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Browse.BackgroundImage")));
			this.btn_Browse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Browse.Dock")));
			this.btn_Browse.Enabled = ((bool)(resources.GetObject("btn_Browse.Enabled")));
			this.btn_Browse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Browse.FlatStyle")));
			this.btn_Browse.Font = ((System.Drawing.Font)(resources.GetObject("btn_Browse.Font")));
			this.btn_Browse.Image = ((System.Drawing.Image)(resources.GetObject("btn_Browse.Image")));
			this.btn_Browse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Browse.ImageAlign")));
			this.btn_Browse.ImageIndex = ((int)(resources.GetObject("btn_Browse.ImageIndex")));
			this.btn_Browse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Browse.ImeMode")));
			this.btn_Browse.Location = ((System.Drawing.Point)(resources.GetObject("btn_Browse.Location")));
			this.btn_Browse.Name = "btn_Browse";
			this.btn_Browse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Browse.RightToLeft")));
			this.btn_Browse.Size = ((System.Drawing.Size)(resources.GetObject("btn_Browse.Size")));
			this.btn_Browse.TabIndex = ((int)(resources.GetObject("btn_Browse.TabIndex")));
			this.btn_Browse.Text = resources.GetString("btn_Browse.Text");
			this.btn_Browse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Browse.TextAlign")));
			this.btn_Browse.Visible = ((bool)(resources.GetObject("btn_Browse.Visible")));
			this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
			// 
			// lbl_Path
			// 
			this.lbl_Path.AccessibleDescription = resources.GetString("lbl_Path.AccessibleDescription");
			this.lbl_Path.AccessibleName = resources.GetString("lbl_Path.AccessibleName");
			this.lbl_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Path.Anchor")));
			this.lbl_Path.AutoSize = ((bool)(resources.GetObject("lbl_Path.AutoSize")));
			this.lbl_Path.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Path.Dock")));
			this.lbl_Path.Enabled = ((bool)(resources.GetObject("lbl_Path.Enabled")));
			this.lbl_Path.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Path.Font")));
			this.lbl_Path.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Path.Image")));
			this.lbl_Path.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Path.ImageAlign")));
			this.lbl_Path.ImageIndex = ((int)(resources.GetObject("lbl_Path.ImageIndex")));
			this.lbl_Path.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Path.ImeMode")));
			this.lbl_Path.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Path.Location")));
			this.lbl_Path.Name = "lbl_Path";
			this.lbl_Path.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Path.RightToLeft")));
			this.lbl_Path.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Path.Size")));
			this.lbl_Path.TabIndex = ((int)(resources.GetObject("lbl_Path.TabIndex")));
			this.lbl_Path.Text = resources.GetString("lbl_Path.Text");
			this.lbl_Path.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Path.TextAlign")));
			this.lbl_Path.Visible = ((bool)(resources.GetObject("lbl_Path.Visible")));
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
			// btn_Close
			// 
			this.btn_Close.AccessibleDescription = resources.GetString("btn_Close.AccessibleDescription");
			this.btn_Close.AccessibleName = resources.GetString("btn_Close.AccessibleName");
			this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Close.Anchor")));
			this.btn_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImage")));
			this.btn_Close.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Close.Dock")));
			this.btn_Close.Enabled = ((bool)(resources.GetObject("btn_Close.Enabled")));
			this.btn_Close.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Close.FlatStyle")));
			this.btn_Close.Font = ((System.Drawing.Font)(resources.GetObject("btn_Close.Font")));
			this.btn_Close.Image = ((System.Drawing.Image)(resources.GetObject("btn_Close.Image")));
			this.btn_Close.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Close.ImageAlign")));
			this.btn_Close.ImageIndex = ((int)(resources.GetObject("btn_Close.ImageIndex")));
			this.btn_Close.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Close.ImeMode")));
			this.btn_Close.Location = ((System.Drawing.Point)(resources.GetObject("btn_Close.Location")));
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Close.RightToLeft")));
			this.btn_Close.Size = ((System.Drawing.Size)(resources.GetObject("btn_Close.Size")));
			this.btn_Close.TabIndex = ((int)(resources.GetObject("btn_Close.TabIndex")));
			this.btn_Close.Text = resources.GetString("btn_Close.Text");
			this.btn_Close.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Close.TextAlign")));
			this.btn_Close.Visible = ((bool)(resources.GetObject("btn_Close.Visible")));
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = resources.GetString("folderBrowserDialog1.Description");
			this.folderBrowserDialog1.SelectedPath = resources.GetString("folderBrowserDialog1.SelectedPath");
			// 
			// Backup
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btn_Close);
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
			this.Name = "Backup";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region イベント

		#region Form


		#endregion

		#region ボタン

		/// <summary>
		/// 閉じるボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// フォルダ参照ボタンイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント内容</param>
		private void btn_Browse_Click(object sender, System.EventArgs e)
		{
			// Opens the dialog at the folder currently shown, so the user starts from the last
			// choice.
			this.folderBrowserDialog1.SelectedPath = this.lbl_Path.Text;
			this.folderBrowserDialog1.Description = ApplicationData.ApplicationData.LocRM.GetString("Backup.LocationMsg");

			// The && short-circuits, so the path check runs only after OK; choosing the data
			// storage folder shows an error and leaves the label unchanged.
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK &&
				this.CompareBackUpForlderPath(this.folderBrowserDialog1.SelectedPath, true))
			{
				this.lbl_Path.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// リストアボタンイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント内容</param>
		private void btn_Restore_Click(object sender, System.EventArgs e)
		{
			// Persists the shown path before any check, so it is saved even if a later check stops
			// the restore.
			this.Save();

			if (!this.CompareBackUpForlderPath(this.lbl_Path.Text, true))
			{
				return;
			}
			// Requires the backup folder to hold DATA and INDEX with CAM-named subfolders; the
			// check shows its own error message.
			if (!this.CheckBackUpForlder(this.lbl_Path.Text, true))
			{
				return;
			}
			// CheckRestore compares the backup size against the free space the storage drive would
			// have after the current data is removed.
			if (!this.CheckRestore())
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.HDDFullMsg"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// 各録画・再生が終了していなければ、エラー 2006/03/23
			if (ApplicationData.ApplicationData.PlayerManager.IsAllStopped == false ||
				ApplicationData.ApplicationData.LiveRecorderManager.IsAllStopped == false ||
				ApplicationData.ApplicationData.AlarmRecorderManager.IsAllStopped == false ||
				ApplicationData.ApplicationData.TimerRecorderManager.IsAllStopped == false)
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.RestoreStop"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// リストアダイアログ
			if ( MessageBox.Show( this,
				ApplicationData.ApplicationData.LocRM.GetString( "Backup.RestoreMsg" ),
				ApplicationData.ApplicationData.LocRM.GetString( "Backup.Confirmation" ),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation ) == DialogResult.Yes )
			{
				//リストア
				this.restoreThread = new Thread( new ThreadStart( this.Restore ) );
				this.restoreThread.Name = "RestoreThread";
				// Copies the UI culture so that localized strings looked up on the worker match
				// the form's language.
				this.restoreThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
				// A background thread does not keep the process alive if the application exits
				// while copying.
				this.restoreThread.IsBackground = true; // バックグラウンドスレッドに変更
				// The form exists before the thread starts, because the thread closes it when done.
				this.processingForm = new ProcessingForm(this);
				this.restoreThread.Start();

				// Blocks here until the worker closes the progress form or the user cancels it;
				// the completion message appears only for an OK result.
				DialogResult ret = this.processingForm.ShowDialog(this);
				//バックアップ・リストア進捗フォームインスタンスの廃棄
				this.processingForm.Dispose();
				
				//バックアップ・リストアのメッセージ表示
				if ( ret == DialogResult.OK )
				{
					MessageBox.Show( this, ApplicationData.ApplicationData.LocRM.GetString( "Backup.RestoreCompleted" ), "", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
		}

		/// <summary>
		/// リストア
		/// </summary>
		private void Restore()
		{
			// Stays false unless both copies finish, so the finally block can pick ok_close for
			// success and Close for abort or error.
			bool success = false;
			try
			{
				// 録画容量監視を無効にする
				WatchDriveCapacity.Instance.CompulsionRecStop = true;
				// Recording capacity monitoring is switched off above and is switched back on in
				// the finally block on every path, including the error path that returns.
				Thread.Sleep( 100 );

				// 削除
				string indexPath = ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "INDEX";
				string dataPath = ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "DATA";
				// Existing INDEX and DATA are deleted before copying, so the storage folder ends
				// up holding only what the backup folder contains.
				if ( Directory.Exists( indexPath ) )
					Directory.Delete( indexPath, true );
				if ( Directory.Exists( dataPath ) )
					Directory.Delete( dataPath, true );

				// コピー
				CopyDirectory( this.lbl_Path.Text + "\\" + "DATA", ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "DATA" );
				// DATA is copied first, then INDEX, mirroring the order used by BackUp.
				CopyDirectory( this.lbl_Path.Text + "\\" + "INDEX", ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "INDEX" );

				success = true;
			}
			catch (ThreadAbortException)
			{
				// ResetAbort cancels the automatic rethrow, so the thread ends normally after the
				// finally block closes the form.
				try { Thread.ResetAbort(); }
				catch (Exception) { }
			}
			catch (Exception)
			{
				// The return still runs the finally block, which closes the progress form without
				// an OK result.
				MessageBox.Show( this, ApplicationData.ApplicationData.LocRM.GetString( "Backup.RestoreError" ), "", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			finally
			{
				// 進捗状況フォームを閉じる
				if (this.processingForm != null)
				{
					if (success)
					{
						this.processingForm.ok_close();
					}
					else
					{
						this.processingForm.Close();
					}
				}
				System.GC.Collect();
				// 録画容量監視を有効にする
				WatchDriveCapacity.Instance.CompulsionRecStop = false;
			}
		}

        /// <summary>
        /// BackUp/Restore処理のキャンセルボタンを押した時の処理
        /// </summary>
        public void copyCancel()
        {
            // Restore is checked first; if neither thread is alive the call does nothing. The
            // abort surfaces in the worker as ThreadAbortException.
            if (this.restoreThread != null && this.restoreThread.IsAlive)
            {
                this.restoreThread.Abort();
            }
            else if (this.backUpThread != null && this.backUpThread.IsAlive)
            {
                this.backUpThread.Abort();
            }
        }

		/// <summary>
		/// バックアップボタンイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント内容</param>
		private void btn_Backup_Click(object sender, System.EventArgs e)
		{
			// Saves the path first, as the restore handler does, so it is kept even when a check
			// fails.
			this.Save();

			if (!this.CompareBackUpForlderPath(this.lbl_Path.Text, true))
			{
				return;
			}
			// Checks the storage folder rather than the backup folder, with its message
			// suppressed, so a missing CAM layout shows the no-data message instead.
			if (!this.CheckBackUpForlder(ApplicationData.ApplicationData.OtherSettings.DataStoragePath, false))
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.NoDataErrMsg"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Fails when the backup drive lacks room for DATA plus INDEX after the reserve, and
			// after the recording capacity when both paths share a drive.
			if (!this.CheckBackUp())
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.HDDFullMsg"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//バックアップ
			this.backUpThread = new Thread( new ThreadStart( this.BackUp ) );
			this.backUpThread.Name = "BackUpThread";
			this.backUpThread.IsBackground = true; // バックグラウンドスレッドに変更
			this.backUpThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			this.processingForm = new ProcessingForm(this);
			this.backUpThread.Start();

			DialogResult ret = this.processingForm.ShowDialog(this);
			//バックアップ・リストア進捗フォームインスタンスの廃棄
			this.processingForm.Dispose();
			
			//バックアップ・リストアのメッセージ表示
			if ( ret == DialogResult.OK )
			{
				MessageBox.Show( this, ApplicationData.ApplicationData.LocRM.GetString( "Backup.BackupCompleted" ), "", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		/// <summary>
		/// バックアップ
		/// </summary>
		private void BackUp()
		{
			bool success = false;
			try
			{
				//コピー
				CopyDirectory( ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "DATA", this.lbl_Path.Text + "\\" + "DATA" );
				CopyDirectory( ApplicationData.ApplicationData.OtherSettings.DataStoragePath + "\\" + "INDEX", this.lbl_Path.Text + "\\" + "INDEX" );

				success = true;
			}
			catch (ThreadAbortException)
			{
				try { Thread.ResetAbort(); }
				catch (Exception) { }
			}
			catch (Exception frmErr)
			{
				// Reads the exception's HResult through reflection as a non-public instance
				// property.
				PropertyInfo fpi = frmErr.GetType().GetProperty("HResult", BindingFlags.NonPublic | BindingFlags.Instance);

				Int32 HResult_Value;
				HResult_Value = (Int32)fpi.GetValue(frmErr, new object[0]);

				string errMsg = null;
				// ToString("X") gives uppercase hex; only this exact value selects the disk-full
				// message, and any other failure shows the generic backup error.
				if (HResult_Value.ToString("X").Equals("80070070")) 
				{
					errMsg = ApplicationData.ApplicationData.LocRM.GetString("Backup.HDDFullMsg");
				}
				else 
				{
					errMsg = ApplicationData.ApplicationData.LocRM.GetString("Backup.BackupError");
				}

				MessageBox.Show(this, errMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// As in Restore, returning from the catch still runs the finally block that closes
				// the progress form.
				return;
			}
			finally
			{
				// 進捗状況フォームを閉じる
				if (this.processingForm != null)
				{
					if (success)
					{
						this.processingForm.ok_close();
					}
					else
					{
						this.processingForm.Close();
					}
				}
				System.GC.Collect();
			}
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="sourceDirName">コピー元ディレクトリ</param>
		/// <param name="destDirName">コピー先ディレクトリ</param>
		public static void CopyDirectory( string sourceDirName, string destDirName )
		{
			// Only a newly created destination takes the source folder's attributes; an existing
			// one keeps its own.
			if ( !Directory.Exists( destDirName ) )
			{
				Directory.CreateDirectory( destDirName );
				File.SetAttributes( destDirName, File.GetAttributes( sourceDirName ) );
			}

			// Ensures a trailing separator so file and folder names can be appended by plain
			// concatenation.
			if ( destDirName[ destDirName.Length - 1 ] != Path.DirectorySeparatorChar )
				destDirName = destDirName + Path.DirectorySeparatorChar;

			string[] files = Directory.GetFiles( sourceDirName );
			foreach ( string file in files )
			{
				// Overwrites existing files of the same name; files already in the destination
				// with no match in the source are left in place.
				File.Copy( file, destDirName + Path.GetFileName( file ), true );
				DateTime filetime = File.GetCreationTime(file);
				// The creation time is copied from the source file, so restored and backed-up
				// files keep their original creation times.
				File.SetCreationTime( destDirName + Path.GetFileName( file ), filetime );
			}
			string[] dirs = Directory.GetDirectories( sourceDirName );
			foreach ( string dir in dirs )
			{
				// Recurses depth-first, so the whole tree under sourceDirName is reproduced under
				// the same relative names.
				CopyDirectory( dir, destDirName + Path.GetFileName( dir ) );
			}
		}

		#endregion

		#endregion

		#region private メソッド

		/// <summary>
		/// バックアップ先のパスの比較
		/// </summary>
		/// <param name="path">バックアップ先のパス</param>
		/// <param name="showMsgFlg">エラーメッセージ表示フラグ</param>
		/// <returns>OK/NG</returns>
		private bool CompareBackUpForlderPath(string path, bool showMsgFlg)
		{
			bool ret = true;

			//録画データ保存先と同一パスが指定された場合、エラーメッセージを表示
			if (path.Equals(ApplicationData.ApplicationData.OtherSettings.DataStoragePath))
			{
				ret = false;

				if (showMsgFlg)
				{
					MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.FolderErrMsg"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return ret;
		}

		/// <summary>
		/// バックアップ先のフォルダのチェック
		/// </summary>
		/// <param name="path">バックアップ先のパス</param>
		/// <param name="showMsgFlg">エラーメッセージ表示フラグ</param>
		/// <returns>OK/NG</returns>
		private bool CheckBackUpForlder(string path, bool showMsgFlg)
		{
			bool ret = true;

			string dataPath = path + "\\" + "DATA";
			string indexPath = path + "\\" + "INDEX";

			//パスが存在するかチェック
			DirectoryInfo dataDir = new DirectoryInfo(dataPath);
			DirectoryInfo indexDir = new DirectoryInfo(indexPath);

			// Both DATA and INDEX must exist; if either is missing the result is false and no
			// subfolders are examined.
			if (!dataDir.Exists || !indexDir.Exists)
			{
				ret = false;
			}
			else
			{
				//ディレクトリが存在するかチェック
				DirectoryInfo[] dataDirList = dataDir.GetDirectories();
				DirectoryInfo[] indexDirList = indexDir.GetDirectories();

				int dataNum = dataDirList.Length;
				int indexNum = indexDirList.Length;

				if (dataNum == 0 || indexNum == 0)
				{
					ret = false;
				}
				else
				{
					// Starts as false so that the loops below must find a CAM folder in both trees
					// to pass.
					ret = false;
					//カメラ名ディレクトリ名のチェック
					foreach (DirectoryInfo dataDirInfo in dataDirList)
					{
						if (this.CheckCameraFolder(dataDirInfo.Name))
						{
							foreach (DirectoryInfo indexDirInfo in indexDirList)
							{
								if (this.CheckCameraFolder(indexDirInfo.Name))
								{
									ret = true;
									break;
								}
							}
							
							// The scan stops at the first CAM folder in DATA, whether or not INDEX
							// has one; the two names need not match. Example: DATA {tmp, CAM002}
							// and INDEX {CAM005} passes.
							break;
						}
					}
				}
			}

			if (!ret)
			{
				if (showMsgFlg)
				{
					MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("Backup.FolderErrMsg"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			return ret;
		}

		/// <summary>
		/// カメラ名の書式チェック
		/// </summary>
		/// <param name="folderName"></param>
		/// <returns></returns>
		private bool CheckCameraFolder(string folderName)
		{
			bool ret = false;
			string pattern = "CAM";
			string fName = null;

			// Accepts only CAM001 through CAM128, with three zero-padded digits and exact case;
			// CAM1, CAM000 and CAM129 fail.
			for (int i = 0; i < 128; i++)
			{
				fName = pattern + string.Format("{0:D3}", i + 1);
				if (folderName.Equals(fName))
				{
					ret = true;
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// バックアップ可能容量チェック
		/// </summary>
		/// <returns>OK/NG</returns>
		private bool CheckBackUp()
		{
			bool ret = false;
            
			//録画データ保存先ドライブ文字
			string dataDrive = WatchDriveCapacity.DriveOf(ApplicationData.ApplicationData.OtherSettings.DataStoragePath).Name;

			//録画データ保存先サイズ
			long dataSize = 0;
			// The space needed is the current size of DATA plus INDEX under the storage path.
			dataSize = WatchDriveCapacity.GetDirectorySize(ApplicationData.ApplicationData.OtherSettings.DataStoragePath  + "\\" + "DATA");
			dataSize += WatchDriveCapacity.GetDirectorySize(ApplicationData.ApplicationData.OtherSettings.DataStoragePath  + "\\" + "INDEX");
			long useSize = dataSize;

			//バックアップ先ドライブ文字
			string backupDrive = WatchDriveCapacity.DriveOf(this.lbl_Path.Text).Name;

			//空き容量を求める
			long fSize = new DriveInfo(backupDrive).AvailableFreeSpace;

			//バックアップ先と録画データ保存先が同一ドライブの場合
			if (dataDrive.Equals(backupDrive))
			{
				//録画データ保存容量(byte)
				long recSize = (long)ApplicationData.ApplicationData.OtherSettings.DataStorageCapacity * 1024 * 1024;
				// On a shared drive, the configured recording capacity (MB times 1,048,576) is
				// reserved for recording. Example: 20,000 MB free, 10,000 MB capacity and the
				// 1,000 MB reserve leave 9,000 MB, so 5,000 MB of data passes.
				fSize -= recSize;
			}

			//予備領域のサイズを減算する
			fSize -= ReserveSize;

			// Strictly greater: free space exactly equal to the data size fails.
			if (fSize > useSize)
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// リストア可能容量チェック
		/// </summary>
		/// <returns>OK/NG</returns>
		private bool CheckRestore()
		{
			bool ret = false;

			//録画データ保存先ドライブ文字
			string dataDrive = WatchDriveCapacity.DriveOf(ApplicationData.ApplicationData.OtherSettings.DataStoragePath).Name;

			//録画データ保存先空き容量
            long fSize = new DriveInfo(dataDrive).AvailableFreeSpace;

            //録画データ保存先サイズ
			long dataSize = 0;
			// The current data is counted as free space because Restore deletes it before copying.
			dataSize = WatchDriveCapacity.GetDirectorySize(ApplicationData.ApplicationData.OtherSettings.DataStoragePath  + "\\" + "DATA");
			dataSize += WatchDriveCapacity.GetDirectorySize(ApplicationData.ApplicationData.OtherSettings.DataStoragePath  + "\\" + "INDEX");

			//録画データ保存先サイズ分を空き容量に加算
			fSize = fSize + dataSize;
			
			//録画データ保存容量(byte)
			long recSize = (long)ApplicationData.ApplicationData.OtherSettings.DataStorageCapacity * 1024 * 1024;

			//録画データ保存容量分を減算
			fSize = fSize - recSize;

			//バックアップ先サイズ（リストア対象）
			long backupSize = 0;
			// Example: 8,000 MB free plus 3,000 MB current data minus 6,000 MB capacity gives
			// 5,000 MB; a 4,000 MB backup passes. Unlike CheckBackUp, no reserve is subtracted.
			backupSize = WatchDriveCapacity.GetDirectorySize(this.lbl_Path.Text  + "\\" + "DATA");
			backupSize += WatchDriveCapacity.GetDirectorySize(this.lbl_Path.Text  + "\\" + "INDEX");

			//バックアップサイズを比較する
			if (backupSize < fSize) ret = true;

			return ret;
		}

		/// <summary>
		/// 設定ファイル保存
		/// </summary>
		private void Save()
		{
			//バックアップ先をXMLファイルに保存
			ApplicationData.ApplicationData.OtherSettings.BackupPath = this.lbl_Path.Text;
			// Writes all other settings, not only the backup path, to their file.
			ApplicationData.ApplicationData.OtherSettings.Save();
		}
	
		#endregion
	}
}
