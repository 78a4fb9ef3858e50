/*
 * Shows a scrolling list of JPEG live and recording settings, with one PreCameraSettingJpeg row
 * for each enabled camera slot, and moves values between those rows and
 * ApplicationData.CameraManager. propertySet and propertyGet point the nIndex-based Camera*
 * properties at one slot at a time to copy values between a row and the manager. Set All and
 * Reload do their camera I/O on a thread pool thread while a modal Sending or Reading dialog
 * blocks the UI thread. The worker marshals every row access back with Invoke and closes the
 * dialog when it is done, and Cancel on the dialog raises a flag that the worker checks before
 * each camera. CheckValueChange runs on Close, offers to apply pending row changes, and reports
 * through CloseCancel whether the close should stop.
 */
using System;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.Recording;


namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// Summary description for CameraSettingJpeg.
	/// </summary>
	public class CameraSettingJpeg : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Indexed by camera slot, not by screen position; only slots enabled in CameraManager get
		/// a row, so every loop checks Enabled before touching an entry. The length 128 sets the
		/// bound of all those loops.
		/// </summary>
		private PreCameraSettingJpeg[] myUserControl = new PreCameraSettingJpeg[128];
		// 送信する行（Set ボタンが有効な行）。送信スレッドはこれを読む（表示中のダイアログの親は Mono では無効になり、
		// その間 Set ボタンの Enabled は false を返すため）
		private bool[] m_abSetRow = new bool[128];
		public System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button CopyButton;
		private System.Windows.Forms.Button PasteAllButton;
		private System.Windows.Forms.Button PasteButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button SetAllButton;
		private System.Windows.Forms.Button ReloadButton;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button ViewCameraButton;
		/// <summary>
		/// Cancel flags: the UI thread sets them when the progress dialog returns Cancel, each
		/// worker clears its own at start and reads it before handling each camera.
		/// </summary>
		private volatile bool bSetAllStatus;
		private volatile bool bReloadStatus;
		private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Result of CheckValueChange, read through CloseCancel; true means the close should not go
		/// on.
		/// </summary>
		private bool m_CloseCancel;
		/// <summary>
		/// Set true by every Set All attempt, whether or not anything is sent, and changed
		/// otherwise only through SetState.
		/// </summary>
		private bool SetFlg;
		private System.Windows.Forms.Button BrowserButton;
		private System.Windows.Forms.Label label_Audio;
		private System.Windows.Forms.Label label_LiveRecAudio;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region メンバー
		/// <summary>
		/// Selected row, set by changeBackColor and used by Copy, Paste, View Camera and the
		/// browser. It is also the row the Camera* properties act on, so propertySet and
		/// propertyGet save and restore it around their work.
		/// </summary>
		private int nIndex = 0;
		/// <summary>
		/// Clipboard for one row: copyRow fills it and pasteRow reads it.
		/// </summary>
		private CameraSettingBufferJpeg buf = new CameraSettingBufferJpeg();
		/// <summary>
		/// Progress dialogs of the running Reload and Set All; the worker threads call ok_close on
		/// them, hence volatile.
		/// </summary>
		private volatile Reading reading = null;
		private volatile Sending sending = null;

		/// <summary>
		/// Guards reads and writes of bSetAllStatus between the UI thread and the Set All worker.
		/// </summary>
		private object m_lock_SetAllStatus = new object();
		private object m_lock_ReloadStatus = new object();
		/// <summary>
		/// While true, the header check box handlers return at once, so restoring the header boxes
		/// in code does not push the value into every row.
		/// </summary>
		private bool m_bClose = false;
		/// <summary>
		/// Header check box states saved after a Close that applied Set All, and put back by the No
		/// branch of CheckValueChange and by ReloadCameraSetting.
		/// </summary>
		private bool m_AllAudioCheck = false;
		private bool m_AllAudioRecCheck = false;
		
		//----AssaultCount
		private int m_nEntryCount = 0;
		#endregion

		public CameraSettingJpeg()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent, because it adds the rows to panel2, which that call
			// creates.
			myInitializeComponent();
			m_CloseCancel = false;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.label_LiveRecAudio = new System.Windows.Forms.Label();
			this.label_Audio = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SetAllButton = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.PasteAllButton = new System.Windows.Forms.Button();
			this.PasteButton = new System.Windows.Forms.Button();
			this.CopyButton = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.BrowserButton = new System.Windows.Forms.Button();
			this.ViewCameraButton = new System.Windows.Forms.Button();
			this.ReloadButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1016, 552);
			this.panel2.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.label12);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1008, 40);
			this.panel3.TabIndex = 2;
			this.panel3.Click += new System.EventHandler(this.panel3_Click);
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.White;
			this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 11);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(400, 22);
			this.label12.TabIndex = 0;
			this.label12.Text = "Normal Recording & Live Setting(JPEG)";
			this.label12.UseMnemonic = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.label_LiveRecAudio);
			this.panel1.Controls.Add(this.label_Audio);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.SetAllButton);
			this.panel1.Controls.Add(this.label11);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(0, 40);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 40);
			this.panel1.TabIndex = 4;
			this.panel1.Click += new System.EventHandler(this.panel1_Click);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.White;
			this.label8.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(700, 4);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(144, 16);
			this.label8.TabIndex = 6;
			this.label8.Text = "Recording";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(828, 24);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(16, 14);
			this.checkBox2.TabIndex = 9;
			this.checkBox2.Text = "checkBox2";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// label_LiveRecAudio
			// 
			this.label_LiveRecAudio.BackColor = System.Drawing.Color.White;
			this.label_LiveRecAudio.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_LiveRecAudio.Location = new System.Drawing.Point(788, 22);
			this.label_LiveRecAudio.Name = "label_LiveRecAudio";
			this.label_LiveRecAudio.Size = new System.Drawing.Size(32, 14);
			this.label_LiveRecAudio.TabIndex = 8;
			this.label_LiveRecAudio.Text = "Audio";
			this.label_LiveRecAudio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label_Audio
			// 
			this.label_Audio.BackColor = System.Drawing.Color.White;
			this.label_Audio.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Audio.Location = new System.Drawing.Point(80, 4);
			this.label_Audio.Name = "label_Audio";
			this.label_Audio.Size = new System.Drawing.Size(32, 16);
			this.label_Audio.TabIndex = 1;
			this.label_Audio.Text = "Audio";
			this.label_Audio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(90, 20);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(16, 16);
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// SetAllButton
			// 
			this.SetAllButton.BackColor = System.Drawing.Color.White;
			this.SetAllButton.Enabled = false;
			this.SetAllButton.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SetAllButton.Location = new System.Drawing.Point(880, 8);
			this.SetAllButton.Name = "SetAllButton";
			this.SetAllButton.Size = new System.Drawing.Size(96, 24);
			this.SetAllButton.TabIndex = 10;
			this.SetAllButton.Text = "Set All";
			this.SetAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.White;
			this.label11.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(350, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 14);
			this.label11.TabIndex = 4;
			this.label11.Text = "Resolution";
			this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(540, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(96, 14);
			this.label10.TabIndex = 5;
			this.label10.Text = "Quality";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.White;
			this.label9.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(692, 22);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 14);
			this.label9.TabIndex = 7;
			this.label9.Text = "Rate";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(140, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(180, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Camera Title";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 28);
			this.label2.TabIndex = 0;
			this.label2.Text = "No.";
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.White;
			this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button5.Location = new System.Drawing.Point(888, 5);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(96, 24);
			this.button5.TabIndex = 6;
			this.button5.Text = "Close";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// PasteAllButton
			// 
			this.PasteAllButton.BackColor = System.Drawing.Color.White;
			this.PasteAllButton.Enabled = false;
			this.PasteAllButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasteAllButton.Location = new System.Drawing.Point(480, 5);
			this.PasteAllButton.Name = "PasteAllButton";
			this.PasteAllButton.Size = new System.Drawing.Size(96, 24);
			this.PasteAllButton.TabIndex = 4;
			this.PasteAllButton.Text = "Paste All";
			this.PasteAllButton.Click += new System.EventHandler(this.PasteAllButton_Click);
			// 
			// PasteButton
			// 
			this.PasteButton.BackColor = System.Drawing.Color.White;
			this.PasteButton.Enabled = false;
			this.PasteButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasteButton.Location = new System.Drawing.Point(368, 5);
			this.PasteButton.Name = "PasteButton";
			this.PasteButton.Size = new System.Drawing.Size(96, 24);
			this.PasteButton.TabIndex = 3;
			this.PasteButton.Text = "Paste";
			this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
			// 
			// CopyButton
			// 
			this.CopyButton.BackColor = System.Drawing.Color.White;
			this.CopyButton.Enabled = false;
			this.CopyButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CopyButton.Location = new System.Drawing.Point(256, 5);
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.Size = new System.Drawing.Size(96, 24);
			this.CopyButton.TabIndex = 2;
			this.CopyButton.Text = "Copy";
			this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Black;
			this.panel4.Controls.Add(this.BrowserButton);
			this.panel4.Controls.Add(this.ViewCameraButton);
			this.panel4.Controls.Add(this.ReloadButton);
			this.panel4.Controls.Add(this.button5);
			this.panel4.Controls.Add(this.CopyButton);
			this.panel4.Controls.Add(this.PasteButton);
			this.panel4.Controls.Add(this.PasteAllButton);
			this.panel4.Location = new System.Drawing.Point(0, 636);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1016, 48);
			this.panel4.TabIndex = 1;
			this.panel4.Click += new System.EventHandler(this.panel4_Click);
			// 
			// BrowserButton
			// 
			this.BrowserButton.BackColor = System.Drawing.Color.White;
			this.BrowserButton.Enabled = false;
			this.BrowserButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BrowserButton.Location = new System.Drawing.Point(592, 5);
			this.BrowserButton.Name = "BrowserButton";
			this.BrowserButton.Size = new System.Drawing.Size(104, 24);
			this.BrowserButton.TabIndex = 5;
			this.BrowserButton.Text = "Web browser";
			this.BrowserButton.Click += new System.EventHandler(this.BrowserButton_Click);
			// 
			// ViewCameraButton
			// 
			this.ViewCameraButton.BackColor = System.Drawing.Color.White;
			this.ViewCameraButton.Enabled = false;
			this.ViewCameraButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.ViewCameraButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ViewCameraButton.Location = new System.Drawing.Point(136, 5);
			this.ViewCameraButton.Name = "ViewCameraButton";
			this.ViewCameraButton.Size = new System.Drawing.Size(104, 24);
			this.ViewCameraButton.TabIndex = 1;
			this.ViewCameraButton.Text = "View Camera";
			this.ViewCameraButton.Click += new System.EventHandler(this.ViewCameraButton_Click);
			// 
			// ReloadButton
			// 
			this.ReloadButton.BackColor = System.Drawing.Color.White;
			this.ReloadButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ReloadButton.Location = new System.Drawing.Point(24, 5);
			this.ReloadButton.Name = "ReloadButton";
			this.ReloadButton.Size = new System.Drawing.Size(96, 24);
			this.ReloadButton.TabIndex = 0;
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(1000, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 80);
			this.label13.TabIndex = 3;
			// 
			// CameraSettingJpeg
			// 
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label13);
			this.Name = "CameraSettingJpeg";
			this.Size = new System.Drawing.Size(1024, 684);
			this.Load += new System.EventHandler(this.CameraSettingJpeg_Load);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region USER METHOD
		/// <summary>
		/// Disposes any existing rows, clears panel2, then creates a row for each enabled slot,
		/// stacked one row height apart. j counts only created rows, so disabled slots leave no
		/// gap. For example, with slots 0 and 3 enabled, slot 3 sits at y = 1 × row height, is
		/// named "userControl4" and shows number "004".
		/// </summary>
		private void myInitializeComponent()
		{
			//ユーザーコントロール削除//
			for(int i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i] != null)
				{
					myUserControl[i].Dispose();
				}
			}

			panel2.Controls.Clear();

			//ユーザーコントロール生成//
			int j=0;

			for(int i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i] = new PreCameraSettingJpeg(i);			

					panel2.Controls.Add(myUserControl[i]);

					myUserControl[i].Location = new System.Drawing.Point(0, j * myUserControl[i].Size.Height);
					myUserControl[i].Name = "userControl" + Convert.ToString(i + 1);
					myUserControl[i].Size = new System.Drawing.Size(myUserControl[i].Size.Width, myUserControl[i].Size.Height);
					myUserControl[i].TabIndex = 0 + i;

					int tmp = i+1;
					myUserControl[i].initCameraNumber(string.Format("{0:000}", tmp));	//４桁目から０・・・

					j++;
				}
			}	
		}

		/// <summary>
		/// Draws the column grid of the header with a Graphics from CreateGraphics rather than
		/// e.Graphics. The x values 76, 116, 320, 500, 680, 780 and 860 are borders between the
		/// label columns, and the line at y = 20 from 680 to 860 splits the Recording group into
		/// its Rate and Audio sub-columns below.
		/// </summary>
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			Graphics gra = panel1.CreateGraphics();
			Pen p = new Pen(Color.Gray, 1);
			gra.DrawLine(p, 0, 0, 0, 39);
			gra.DrawLine(p, 989, 0, 989, 39);
			gra.DrawLine(p, 0, 39, 989, 39);
			gra.DrawLine(p, 0, 0, 989, 0);
			gra.DrawLine(p, 76, 0, 76, 40);
			gra.DrawLine(p, 116, 0, 116, 40);
			gra.DrawLine(p, 320, 0, 320, 40);
			gra.DrawLine(p, 500, 0, 500, 40);
			gra.DrawLine(p, 680, 0, 680, 40);
			gra.DrawLine(p, 780, 20, 780, 40);
			gra.DrawLine(p, 860, 0, 860, 40);
			gra.DrawLine(p, 989, 0, 989, 40);
			gra.DrawLine(p, 680, 20, 860, 20);
			p.Dispose();
			gra.Dispose();
		}

		/// <summary>
		/// Frames the title strip on its top and both sides only; panel1 draws the lines below it.
		/// </summary>
		private void panel3_Paint(object sender, PaintEventArgs e)
		{
			Graphics gra = panel3.CreateGraphics();
			Pen p = new Pen(Color.Gray, 1);
			gra.DrawLine (p, 0, 2, 0, 39);
			gra.DrawLine (p, 989, 2, 989, 39);
			gra.DrawLine (p, 0, 2, 989, 2);
			p.Dispose();
			gra.Dispose();
		}

		//全ての行の「Audio」CheckBox　の状態を変更する//
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Set while header boxes are restored in code, so the change is not spread to the
			// rows.
			if(m_bClose)
			{
				return;
			}
			int i;
			// The second argument of changeCheckBox picks the column: 1 for the Audio column under
			// checkBox1, 2 for the recording Audio column under checkBox2.
			if (this.checkBox1.Checked == true)					//全部のチェックをONにする
			{
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						myUserControl[i].changeCheckBox(true,1);
					}
				}
			}
			else													//全部のチェックをOFFにする
			{
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						myUserControl[i].changeCheckBox(false,1);
					}
				}
			}
		}

		//全ての行の「Audio」CheckBox　の状態を変更する（Live、RecAudio）//
		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_bClose)
			{
				return;
			}
			int i;
			if (this.checkBox2.Checked == true)					//全部のチェックをONにする
			{
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						myUserControl[i].changeCheckBox(true,2);
					}
				}
			}
			else													//全部のチェックをOFFにする
			{
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						myUserControl[i].changeCheckBox(false,2);
					}
				}
			}
		}

		/// <summary>
		/// The result is dropped here; only CheckValueChange uses it.
		/// </summary>
		private void SetAllButton_Click(object sender, System.EventArgs e)
		{
			SetAllButton_Click2();
		}

		/// <summary>
		/// Applies pending rows and returns false only when the user cancels the Sending dialog. It
		/// returns true both after sending and on the local-only path.
		/// </summary>
		private bool SetAllButton_Click2()
		{
			int i;			
			
			string message = "";
			SetFlg = true;							//SetAllが起こっていることを外へ知らせる

			// Looks for an enabled row that is retEnabled and has an active Set button; finding
			// one breaks out to the sending path. The local-only branch runs only when slot 127 is
			// enabled and no earlier row matched. If slot 127 is disabled, the loop falls through
			// to the sending path even when no row matched.
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if(myUserControl[i].retEnabled() && myUserControl[i].askEnabledSetButton())
					{
						break;
					}
					if(i == (myUserControl.Length - 1))
					{
						for(i=0;i<myUserControl.Length;i++)
						{
							if(ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i].askEnabledSetButton())
							{
								// Local-only path: copies each pending row into CameraManager
								// without contacting any camera, resets its Set button and saves.
								propertySet(i, false);
								myUserControl[i].enabledSetButton();
								ApplicationData.ApplicationData.CameraManager[i].AudioSupported = myUserControl[i].AudioItemsEnabled;
							}
						}		
						ApplicationData.ApplicationData.CameraManager.Save();		//最新の情報に変更する
						enabledSetAllButton();
						return true;
					}
				}
			}
			
			// Snapshot taken on the UI thread before the worker starts; SetAll reads it instead of
			// the rows' Set buttons.
			for(i=0;i<myUserControl.Length;i++)
			{
				m_abSetRow[i] = ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i].askEnabledSetButton();
			}
			//「SettingSend」表示//
			sending = new Sending();	
			// The worker is queued before ShowDialog, and ShowDialog blocks here until the worker
			// calls ok_close or the user cancels.
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(SendSetAll), true);
			bool retb;	
			// After Cancel, the worker skips the remaining cameras but still copies AudioSupported
			// and saves; cameras already written stay changed.
			if(sending.ShowDialog(this) == DialogResult.Cancel)
			{
				lock(m_lock_SetAllStatus)
				{
					bSetAllStatus = true;
					retb = false;
				}
			}
			else
			{
				// Shows one ErrorResult dialog at most, however many enabled cameras failed to
				// connect.
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						if(ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.Success)
						{
							ErrorResult errResult = new ErrorResult();
							errResult.ShowDialog(this);
							break;
						}
					}
				}
				// Shows an info message for each connected camera that has one, then clears the
				// changed-field marks on every enabled row, failed ones included.
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						if(ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus == ConnectionStatus.Success)
						{
							message = myUserControl[i].CreateInfoMessage();
							if(string.Compare(message, "") != 0)
							{
								MessageBox.Show(this, message, "Network Recorder", MessageBoxButtons.OK);
							}
						}

						//最新の情報の表示に変更
						myUserControl[i].ClearDifferentContents();
					}
				}
				retb = true;
			}

			return retb;
		}

		/// <summary>
		/// Runs on a thread pool thread. Any exception is swallowed, and the dialog is closed
		/// then too.
		/// </summary>
		private void SendSetAll(object obj)
		{
			try
			{
				SetAll();
			}
			catch(Exception)
			{
				sending.ok_close();
			}
		}

		/// <summary>
		/// Worker body of Set All. For each enabled, marked slot, while not cancelled, it copies
		/// the row into CameraManager on the UI thread. If the row is retEnabled, it writes to the
		/// camera, reads the camera back only if the write returned true, waits 500 ms and
		/// refreshes the row. An exception on one camera is swallowed so the loop moves on to the
		/// next.
		/// </summary>
		private void SetAll()
		{
			bSetAllStatus = false;

			int i;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					bool bSetAllstatus;
					lock(m_lock_SetAllStatus)
					{
						bSetAllstatus = bSetAllStatus;
					}
					if(!bSetAllstatus && m_abSetRow[i])
					{
						// Invoke is synchronous, so the delegate reads the captured loop variable
						// i before the loop advances, and propertySet finishes before the camera
						// write starts.
						this.Invoke(new MethodInvoker(delegate { propertySet(i, false); }));
						if(myUserControl[i].retEnabled())		//カメラに反映
						{
							try
							{
								if(ApplicationData.ApplicationData.CameraManager[i].SaveJpegSettingsToCamera())
								{
									ApplicationData.ApplicationData.CameraManager[i].LoadJpegSettingsFromCamera();

									System.Threading.Thread.Sleep(500);
									this.Invoke(new MethodInvoker(delegate
									{
										myUserControl[i].CheckDifferentContents();
										SetSupportedItemsEnabled(i);
										propertyGet(i);
									}));
								}
							}
							catch(Exception)
							{
							}
						}
						// The Set button is reset even when the camera write failed or threw.
						this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
					}
					// Runs for every enabled slot, including unmarked ones and those skipped after
					// Cancel.
					this.Invoke(new MethodInvoker(delegate { ApplicationData.ApplicationData.CameraManager[i].AudioSupported = myUserControl[i].AudioItemsEnabled; }));
				}
			}
			ApplicationData.ApplicationData.CameraManager.Save();
			this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));

			// Closes the dialog only after Save, which releases ShowDialog in SetAllButton_Click2.
			sending.ok_close();
		}
		/// <summary>
		/// base.OnLoad raises Load, so CameraSettingJpeg_Load disables the recording-audio controls
		/// before the rows are filled from CameraManager.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.ReloadCameraSetting();
		}
		/// <summary>
		/// Sets each caption from LocRM and builds fonts on the family named by the "Font"
		/// resource, with sizes chosen by UI language. For example, the View Camera button gets 8
		/// pt for "de", 8.25 for "fr", 9 for "en" and 9.75 otherwise. Set All keeps Arial. Each row
		/// then reloads its own text, and SuspendLayout/ResumeLayout batch the relayout.
		/// </summary>
		public void ReloadText()
		{
			float size;
			string fontName = ApplicationData.ApplicationData.LocRM.GetString("Font");

			SuspendLayout();

			this.label12.Font = new System.Drawing.Font( fontName, this.label12.Font.SizeInPoints, this.label12.Font.Style);
			this.label12.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Title_Jpeg");

			this.label2.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label2.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CAMNo");

			this.label3.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label3.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle");

			this.label9.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label9.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Rate");

			this.label10.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label10.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Quality");

			this.label11.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label11.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Resolution");

			this.label8.Font = new System.Drawing.Font( fontName, 9, System.Drawing.FontStyle.Regular);
			this.label8.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Recording");

			this.label_Audio.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio");
			this.label_LiveRecAudio.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio");

			// Only Spanish shrinks the Reload caption, to 8 pt.
			if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es")
			{
				size = 8;
			}
			else
			{
				size = 9.75F;
			}
			this.ReloadButton.Font = new System.Drawing.Font( fontName, size, System.Drawing.FontStyle.Bold);

			this.ReloadButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Reload");

			switch(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					size = 8;
					break;

				case "fr":
					size = 8.25F;
					break;

				case "en":
					size = 9;
					break;

				default:
					size = 9.75F;
					break;
			}
			this.ViewCameraButton.Font = new System.Drawing.Font( fontName, size,	System.Drawing.FontStyle.Bold);

			this.ViewCameraButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.ViewCamera");

			if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
			{
				size = 8.25F;
			}
			else
			{
				size = 9.75F;
			}
			this.SetAllButton.Font = new System.Drawing.Font( "Arial", size, System.Drawing.FontStyle.Regular);

			this.SetAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SetAll");

			this.CopyButton.Font = new System.Drawing.Font( fontName, this.CopyButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);

			this.CopyButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Copy");

			this.PasteButton.Font = new System.Drawing.Font( fontName, this.PasteButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);

			this.PasteButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Paste");

			if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
			{
				size = 8.25F;
			}
			else
			{
				// Languages other than German keep the button's current size.
				size = this.PasteAllButton.Font.SizeInPoints;
			}
			this.PasteAllButton.Font = new System.Drawing.Font( fontName, size, System.Drawing.FontStyle.Bold);
			this.PasteAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("PasteAll");

			this.button5.Font = new System.Drawing.Font( fontName, this.button5.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			this.button5.Text = ApplicationData.ApplicationData.LocRM.GetString("Close");

			for(int i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].ReloadText();
				}
			}
			ResumeLayout( true );
		}

		/// <summary>
		/// Called with the clicked row. It finds that row by reference, makes it the selection,
		/// highlights it and resets the others' colour. A sender that is no row leaves nIndex
		/// unchanged and unhighlights every row. The buzzer is turned off in either case.
		/// </summary>
		public void changeBackColor(object sender)
		{
			int i;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if(((object) myUserControl[i]).Equals(sender))
					{
						nIndex = i;
						myUserControl[i].SetBackColor();
						ViewCameraButton.Enabled = true;
					}
					else
					{
						myUserControl[i].Init_BackColor();
					}
				}
			}
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}
		/// <summary>
		/// The bold font marks the enabled state; enabledSetAllButton already set the regular font
		/// and disabled the button when nothing is pending.
		/// </summary>
		public void ValidSetAllButton()
		{
			if(enabledSetAllButton())			//変更した項目の数が1つでもあればTrue
			{
				//enable
				string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
				System.Drawing.Font font;
				
				if(language == "de")
				{
					font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
				}
				else
				{
					font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
				}
				this.SetAllButton.Font = font;
				SetAllButton.Enabled = true;
			}
		}

		/// <summary>
		/// Returns true at the first enabled row with an active Set button, leaving the button as
		/// it is. Only when none is pending does it set the regular font, disable Set All and
		/// return false.
		/// </summary>
		public bool enabledSetAllButton()
		{
			int tmp;
			for(tmp=0;tmp<myUserControl.Length;tmp++)
			{
				if(ApplicationData.ApplicationData.CameraManager[tmp].Enabled)
				{
					if(myUserControl[tmp].askEnabledSetButton())
					{	
						return true;			//SetAllButton Enable
					}
				}
			}

			//disable
			string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			System.Drawing.Font font;
			
			if(language == "de")
			{
				font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			}
			else
			{
				font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
			}
			this.SetAllButton.Font = font;
			SetAllButton.Enabled = false;
			return false;
		}

		/// <summary>
		/// Copies one row into CameraManager[index], pointing nIndex at it so the Camera* getters
		/// read that row, and restores nIndex afterwards. The order is: audio flags off, Enabled
		/// off, values written, Enabled set to the row's state, then audio flags from the row. With
		/// re true, used by Reload, rate, quality and resolution are left alone so the camera read
		/// can fill them. Disabled slots are untouched.
		/// </summary>
		public void propertySet(int index, bool re)
		{
			bool enabled;
			int idx = nIndex;        //一時退避
			nIndex = index;			 //特定可能にする。後で元に戻す
			if(ApplicationData.ApplicationData.CameraManager[index].Enabled)   //２回目以降はデータ削除
			{
				enabled = CameraEnabled;

				ApplicationData.ApplicationData.CameraManager[index].EnableAudioLiveRec = false;
				ApplicationData.ApplicationData.CameraManager[index].EnableAudio = false;

				ApplicationData.ApplicationData.CameraManager[index].Enabled = false;
				if(!re)
				{
					ApplicationData.ApplicationData.CameraManager[index].Rate = CameraRate;
					ApplicationData.ApplicationData.CameraManager[index].Quality = CameraQuality;
					ApplicationData.ApplicationData.CameraManager[index].LiveResolution = CameraResolution;
				}

				ApplicationData.ApplicationData.CameraManager[index].Enabled = enabled;

				ApplicationData.ApplicationData.CameraManager[index].EnableAudio = CameraLiveAudio;
				ApplicationData.ApplicationData.CameraManager[index].EnableAudioLiveRec = CameraLiveRecAudio;
			}
			nIndex = idx;		             //一時退避した変数を戻す
		}
		/// <summary>
		/// Fills every enabled row from CameraManager. When ProductFlag is false or the model is
		/// Basic, recording audio is forced off in both the row and the manager, and the manager
		/// change is kept on the next Save.
		/// </summary>
		private void propertyGet()
		{						
			int idx = nIndex;				//一時退避
			nIndex = 0; 		
			while(nIndex < myUserControl.Length)				//property取得
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled && ApplicationData.ApplicationData.CameraManager[nIndex] != null)			//カメラ設定追加・編集
				{
					CameraRate = ApplicationData.ApplicationData.CameraManager[nIndex].Rate;
					CameraQuality = ApplicationData.ApplicationData.CameraManager[nIndex].Quality;
					CameraResolution = ApplicationData.ApplicationData.CameraManager[nIndex].LiveResolution;
					CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
					CameraLiveAudio = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudio;
					if((ApplicationData.ApplicationData.OtherSettings.ProductFlag == false) || (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Basic))
					{
						CameraLiveRecAudio = false;
						ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioLiveRec = false;
					}
					else
					{
						CameraLiveRecAudio = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioLiveRec;
					}
				}
				nIndex = nIndex + 1;
			}
			nIndex = idx;					//一時退避した変数を戻す		
		}
		/// <summary>
		/// Single-slot form used by the workers; it returns early on a null manager entry and only
		/// fills enabled slots.
		/// </summary>
		public void propertyGet(int index)
		{
			int idx = nIndex;
			nIndex = index;
			if(ApplicationData.ApplicationData.CameraManager[nIndex] == null)
			{
				nIndex = idx;
				return;
			}
			if(ApplicationData.ApplicationData.CameraManager[index].Enabled)			//カメラ設定追加・編集
			{
				CameraRate = ApplicationData.ApplicationData.CameraManager[nIndex].Rate;
				CameraQuality = ApplicationData.ApplicationData.CameraManager[nIndex].Quality;
				CameraResolution = ApplicationData.ApplicationData.CameraManager[nIndex].LiveResolution;
				CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
				CameraLiveAudio = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudio;
				if ((!ApplicationData.ApplicationData.OtherSettings.ProductFlag) || (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Basic))
				{
					CameraLiveRecAudio = false;
					ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioLiveRec = false;
				}
				else
				{
					CameraLiveRecAudio = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioLiveRec;
				}
			}
			nIndex = idx;
		}
		#region "Copy&Pase"
		/// <summary>
		/// Copies the selected row into buf; Paste stays disabled until a first copy, and the rows
		/// enable Copy through CopyButtonEnabled.
		/// </summary>
		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			myUserControl[nIndex].copyRow(ref buf);
			
			PasteButton.Enabled = true;
			PasteAllButton.Enabled = true;
		}
		public void CopyButtonEnabled()
		{
			CopyButton.Enabled = true;
		}
			
		private void PasteButton_Click(object sender, System.EventArgs e)
		{
			myUserControl[nIndex].pasteRow(ref buf);
		}
		/// <summary>
		/// Pastes into every enabled row, the copied row included.
		/// </summary>
		private void PasteAllButton_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<myUserControl.Length;i++)
			{
			    if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
			    {
		  		    myUserControl[i].pasteRow(ref buf);
			    }
			}
		}
		#endregion
		/// <summary>
		/// Starts a camera read unless the check below returns. As in Set All, the early return
		/// happens only when slot 127 is enabled and no earlier enabled row is retEnabled;
		/// otherwise the read runs.
		/// </summary>
		private void ReloadButton_Click(object sender, System.EventArgs e)
		{
			int i;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if(myUserControl[i].retEnabled())								//編集可能なカメラがある
					{
						break;
					}
					else if(i == (myUserControl.Length - 1))						//編集不可能なカメラのみ
					{
						return;
					}
				}
			}
			
			//「Please wait」表示//
			reading = new Reading();
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReloadStart), reading);			
			
			// Cancel only raises the flag; the worker skips the remaining cameras and still saves
			// and copies server settings.
			if(reading.ShowDialog(this) == DialogResult.Cancel)
			{
				lock(m_lock_ReloadStatus)
				{
					bReloadStatus = true;
				}
			}
		}
		private void ReloadStart(Object obj)
		{
			try
			{
				ReloadSetting();
			}
			catch(Exception)
			{
				reading.ok_close();
			}
		}
		/// <summary>
		/// Worker body of Reload. For each enabled, retEnabled slot, while not cancelled, it pushes
		/// the row's Enabled and audio flags, reads the camera's JPEG settings, waits 500 ms and
		/// refreshes the row. An exception on one camera is swallowed. It then saves, copies server
		/// settings, updates Set All and closes the dialog.
		/// </summary>
		private void ReloadSetting()
		{
			bReloadStatus = false;

			int i;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					bool bReloadstatus;
					lock(m_lock_ReloadStatus)
					{
						bReloadstatus = bReloadStatus;
					}
					if(!bReloadstatus && myUserControl[i].retEnabled())					//カメラから読み込み
					{
						// re is true so the row's rate, quality and resolution do not overwrite
						// the manager before the camera read.
						this.Invoke(new MethodInvoker(delegate { propertySet(i, true); }));                    //外からUserControlのデータ

						try
						{
							ApplicationData.ApplicationData.CameraManager[i].LoadJpegSettingsFromCamera();   //カメラのデータ読み込み

							System.Threading.Thread.Sleep(500);
							this.Invoke(new MethodInvoker(delegate
							{
								SetSupportedItemsEnabled(i);
								propertyGet(i);
							}));
						}
						catch(Exception)
						{
						}

						this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
					}
				}
			}

			ApplicationData.ApplicationData.CameraManager.Save();
			ApplicationData.ApplicationData.Copy_ServerSetting();

			this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));

			// Reads the field once before the call; the dialog is closed before any connection
			// error is shown.
			if(reading != null)
			{
				reading.ok_close();
			}

			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.Success)
					{
						// BeginInvoke lets the worker finish without waiting for the error dialog;
						// break shows it once at most.
						this.BeginInvoke(new MethodInvoker(ShowReloadError));
						break;
					}
				}
			}
		}
		private void ShowReloadError()
		{
			ErrorResult errResult = new ErrorResult();
			errResult.ShowDialog(this);
		}
		//カメラとの再接続ではない
		public void Reload()
		{
			// Refreshes all rows from CameraManager without contacting cameras, resets every row's
			// Set button, and disables Set All, Copy, Paste, Paste All and Web browser; View
			// Camera keeps its state.
			SetSupportedItemsEnabled();
			propertyGet();
			int i=0;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].enabledSetButton();
					
				}

			}
			SetAllButton.Enabled = false;
			
			PasteAllButton.Enabled = false;

			PasteButton.Enabled = false;

			CopyButton.Enabled = false;

			BrowserButton.Enabled = false;
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			CheckValueChange();
		}
		/// <summary>
		/// Counts entries with Interlocked; a nested call, such as Close clicked again while this
		/// call's dialog pumps messages, only sets CloseCancel. With pending changes, Yes applies
		/// them, No reloads rows and header boxes from saved state, and Cancel stops the close;
		/// with none, CloseCancel ends false.
		/// </summary>
		public void CheckValueChange()
		{
			try
			{
				// For example, the first call makes the count 1 and runs; a second call during its
				// message box makes it 2 and sets CloseCancel. The finally block decrements on
				// both paths.
				if (Interlocked.Increment(ref m_nEntryCount) > 1)
				{
					m_CloseCancel = true;
				}
				else
				{
					m_CloseCancel = false;			
					int i;
					bool tmp = false;

					for(i=0;i<myUserControl.Length;i++)
					{
						if(ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i].askEnabledSetButton())
						{
							tmp = true;
							break;
						}
					}
				
					if(tmp)
					{
						DialogResult result = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						switch(result)
						{
							case DialogResult.Yes:
								// If the user cancels the Sending dialog, the close is stopped and
								// the header boxes are not remembered.
								if(!SetAllButton_Click2())
								{
									m_CloseCancel = true;
									return;
								}
								else
								{
									m_AllAudioCheck = checkBox1.Checked;
									m_AllAudioRecCheck = checkBox2.Checked;
								}    
								break;
							case DialogResult.No:
								SetSupportedItemsEnabled();
								propertyGet();			
								m_bClose = true;
								// m_bClose stops these assignments from being pushed into the
								// rows.
								checkBox1.Checked = m_AllAudioCheck;
								checkBox2.Checked = m_AllAudioRecCheck;
								m_bClose = false;
								for(int j=0;j<myUserControl.Length;j++)
								{
									if(ApplicationData.ApplicationData.CameraManager[j].Enabled)
									{
										myUserControl[j].enabledSetButton();
									}
								}
								//disable
								string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
								System.Drawing.Font font;
				
								if(language == "de")
								{
									font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
								}
								else
								{
									font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
								}
								this.SetAllButton.Font = font;
								SetAllButton.Enabled = false;
								break;
							case DialogResult.Cancel:
								m_CloseCancel = true;
								return;						
						}//End switch
					}//End if(tmp)
				}
			}
			finally
			{
				Interlocked.Decrement(ref m_nEntryCount);
			}
		}
		/// <summary>
		/// Opens the camera viewer for the selected row, using the row's current address, port and
		/// password (trimmed) and SSL flag, which need not be saved yet. The proxy from
		/// OtherSettings is used only when the row asks for one.
		/// </summary>
		private void ViewCameraButton_Click(object sender, System.EventArgs e)
		{
			if((nIndex < 0) || (nIndex >= this.myUserControl.Length))
			{
				return;
			}

			if(!ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
			{
				return;
			}

			System.Net.IWebProxy proxy;
			if (this.myUserControl[nIndex].retProxy())
			{
				proxy = ApplicationData.ApplicationData.OtherSettings.Proxy;
			}
			else
			{
				proxy = null;
			}

			ViewCameraForm viewCameraForm = new ViewCameraForm(
				nIndex, 
				myUserControl[nIndex].retIPAddressOrURL().Trim(), 
				myUserControl[nIndex].retPort(), 
				myUserControl[nIndex].retCameraPassword().Trim(), 
				myUserControl[nIndex].retSSL(),
				proxy);
			viewCameraForm.ShowDialog(this);
		}
		#region "Buzzer Off"
		/// <summary>
		/// Clicks on the title, column header and button panels each turn the buzzer off, as
		/// selecting a row does in changeBackColor.
		/// </summary>
		private void panel3_Click(object sender, System.EventArgs e)
		{
			//Buzzer を OFF
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel1_Click(object sender, System.EventArgs e)
		{
			//Buzzer を OFF
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel4_Click(object sender, System.EventArgs e)
		{
			//Buzzer を OFF
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}
		#endregion
		/// <summary>
		/// Runs on load: fills rows from CameraManager, resets Set buttons, restores the header
		/// boxes without spreading them, and disables Set All with the regular font. Copy, Paste
		/// and Web browser are left as they are.
		/// </summary>
		public void ReloadCameraSetting()
		{
			SetSupportedItemsEnabled();
			propertyGet();
			int i=0;
			for(i=0;i<myUserControl.Length;i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].enabledSetButton();
				} 
			}
			m_bClose = true;
			checkBox1.Checked = m_AllAudioCheck;
			checkBox2.Checked = m_AllAudioRecCheck;
			m_bClose = false;
			//disable
			string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			System.Drawing.Font font;
				
			if(language == "de")
			{
				font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			}
			else
			{
				font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
			}
			this.SetAllButton.Font = font;
			SetAllButton.Enabled = false;
		}

		/// <summary>
		/// Opens the browser on a background thread so Process.Start does not hold up the UI
		/// thread.
		/// </summary>
		private void BrowserButton_Click(object sender, System.EventArgs e)
		{
			Thread ClientThread = new Thread(new ThreadStart(BrowserThread));
			ClientThread.IsBackground = true;
			ClientThread.Name = "BrowserThread";
			ClientThread.Priority = ThreadPriority.AboveNormal;
			ClientThread.Start();
		}

		private void BrowserThread()
		{
			string ipOrURL = myUserControl[nIndex].retIPAddressOrURL();
			string port = myUserControl[nIndex].retPort().ToString();
			string protocol = "http";
			if(myUserControl[nIndex].retSSL())
			{
				protocol = "https";
			}
			string CameraUrl = String.Format("{0}://{1}:{2}/", protocol, ipOrURL, port);
			OpenCameraSetting(CameraUrl);
		}

		public void BrowserButtonEnabled()
		{
			BrowserButton.Enabled = true;
		}

		/// <summary>
		/// Any failure to start the browser or xdg-open shows the localized ConnectError message.
		/// </summary>
		private void OpenCameraSetting(string url)
		{
			try
			{
				// Passes the URL to the shell, which opens it in the default browser.
				// Mono 6.6 and later no longer hand an address on to xdg-open, so on Unix the program calls it.
				if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", url);
				else System.Diagnostics.Process.Start(url);
			}
			catch
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("ConnectError"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
			
		/// <summary>
		/// Lets each enabled row enable its choices and audio and JPEG items by its own rules.
		/// </summary>
		private void SetSupportedItemsEnabled()
		{
			for(int index=0;index<myUserControl.Length;index++)
			{
				if(ApplicationData.ApplicationData.CameraManager[index].Enabled)
				{
					myUserControl[index].SetComboBox3();
					myUserControl[index].SetAudioSupportedItemsEnabled();
					myUserControl[index].SetJpegSupportedItemsEnabled();
				}
			}
		}
		/// <summary>
		/// Does not check Enabled; callers pass only slots that have a row.
		/// </summary>
		public void SetSupportedItemsEnabled(int index)
		{
			myUserControl[index].SetComboBox3();
			myUserControl[index].SetAudioSupportedItemsEnabled();
			myUserControl[index].SetJpegSupportedItemsEnabled();
		}
		#endregion

		#region property
		public Button ButtonClose
		{
			get
			{
				return button5;
			}
		}

		/// <summary>
		/// Each Camera* property acts on the row at nIndex. Setters do nothing when that slot is
		/// disabled in CameraManager.
		/// </summary>
		public bool CameraEnabled
		{
			get
			{
				return myUserControl[nIndex].retEnabled();
			}
		}

		public string CameraTitle
		{
			get
			{
				return myUserControl[nIndex].retCameraTitle();						//カメラのENABLE登録でUserControl2のデータを操作してるのでpropertyでシュミレーションしている
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].CameraTitleSet(value);
				}
			}
		}

		public string CameraIPAddressOrURL
		{
			get
			{
				return myUserControl[nIndex].retIPAddressOrURL();
			}
		}

		public LiveRate CameraRate
		{
			get
			{
				return myUserControl[nIndex].retRate();
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].RateSet(value);
				}
			}
		}

		public Quality CameraQuality
		{
			get
			{
				return myUserControl[nIndex].retQuality();
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].QualitySet(value);
				}
			}
		}


		public int CameraResolution
		{
			get
			{
				return myUserControl[nIndex].retResolution();
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].ResolutionSet(value);
				}
			}
		}

		/// <summary>
		/// Read by the host after CheckValueChange; true means the close should not proceed.
		/// </summary>
		public bool CloseCancel
		{
			get
			{
				return m_CloseCancel;
			}
		}

		//カメラ設定の反映
		public bool SetState
		{
			// True after any Set All attempt until a caller clears it through the setter.
			get
			{
				return SetFlg;
			}
			set
			{
				SetFlg = value;
			}
		}
		//LiveAudio
		public bool CameraLiveAudio
		{
			get
			{
				return myUserControl[nIndex].EnableAudio;
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].EnableAudio = value;
				}
			}
		}
		//LiveRecAudio
		public bool CameraLiveRecAudio
		{
			get
			{
				return myUserControl[nIndex].EnableAudioLiveRec;
			}
			set
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].EnableAudioLiveRec = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Without the product flag, or on the Basic model, the recording-audio header box and
		/// every row's recording-audio control are disabled, matching propertyGet, which forces
		/// that flag off.
		/// </summary>
		private void CameraSettingJpeg_Load(object sender, EventArgs e)
		{
			if((ApplicationData.ApplicationData.OtherSettings.ProductFlag == false) || (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Basic))
			{
				this.checkBox2.Enabled = false;
				int i;
				for(i=0;i<myUserControl.Length;i++)
				{
					if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{
						myUserControl[i].LiveRecAudioDisabled();
					}
				}
			}
		}

	}
}
