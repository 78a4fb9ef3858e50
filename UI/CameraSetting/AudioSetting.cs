/*
 * Shows audio settings for up to 128 camera slots as a vertical stack of PreAudioSetting rows, one
 * for each enabled CameraManager slot, under a column header, with buttons to copy and paste a
 * row, push edits to the cameras, reload from them, or open a camera view or browser. Every
 * Camera* property reads or writes the row at nIndex, so propertySet and propertyGet move nIndex
 * to a camera index, copy between that row and CameraManager, and then restore the selection. Set
 * All and Reload each show a modal progress dialog while a thread-pool worker walks the enabled
 * cameras and sends every control update back through Invoke. A Cancel on the dialog raises a
 * volatile flag that the worker reads under a lock before each camera. After the pass the worker
 * saves the camera configuration and closes the dialog, and the UI thread then reports cameras
 * whose connection status is not OK. CheckValueChange guards closing by offering to apply pending
 * row edits and reports the outcome through CloseCancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using TALVATO.VASW50.NetworkRecorder;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{

	/// <summary>
	/// AudioSetting の 概要の説明です。
	/// </summary>
	public class AudioSetting : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		public System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel1;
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
		/// Cancel flags for the Set All and Reload workers: the UI thread sets one to true after
		/// the progress dialog returns Cancel, and the worker reads it under m_lock_SetAllStatus or
		/// m_lock_ReloadStatus before each camera, so a cancel takes effect between cameras rather
		/// than part way through one.
		/// </summary>
		private volatile bool bSetAllStatus;
		private volatile bool bReloadStatus;
		/// <summary>
		/// One row control per camera slot, indexed by CameraManager slot number; a control is
		/// created only for slots whose camera is Enabled, which is why every loop here tests
		/// Enabled before touching an element.
		/// </summary>
		private PreAudioSetting[] myUserControl = new PreAudioSetting[128];
		// 送信する行（Set ボタンが有効な行）。送信スレッドはこれを読む（表示中のダイアログの親は Mono では無効になり、
		// その間 Set ボタンの Enabled は false を返すため）
		private bool[] m_abSetRow = new bool[128];

		/// <summary>
		/// 必要なデザイン変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Selected row, set by changeBackColor; propertySet and propertyGet also borrow it,
		/// pointing it at another slot and putting it back, because all Camera* properties act on
		/// myUserControl[nIndex].
		/// </summary>
		private int nIndex = 0;
		/// <summary>
		/// Holds the values taken from one row by CopyButton_Click; Paste and Paste All write them
		/// back into rows.
		/// </summary>
		private AudioSettingBuffer buf = new AudioSettingBuffer();
		/// <summary>
		/// Progress dialogs for the reload and Set All workers; the worker closes them with
		/// ok_close when it finishes or throws, which releases the modal ShowDialog on the UI
		/// thread.
		/// </summary>
		private volatile Reading reading = null;
		private volatile Sending sending = null;
		private object		m_lock_SetAllStatus = new object();
		private object		m_lock_ReloadStatus = new object();
		/// <summary>
		/// While true, checkBox3_CheckedChanged returns at once, so setting the header checkbox
		/// from code does not push its state into every row.
		/// </summary>
		private bool		m_bClose = false;
		
		/// <summary>
		/// Outcome of the last CheckValueChange, read through CloseCancel: true when the user chose
		/// Cancel, when Set All was cancelled, or when the call was a repeated entry.
		/// </summary>
		private bool m_CloseCancel;
		/// <summary>
		/// Header checkbox state kept after a successful apply on close; it is put back into
		/// checkBox3 when edits are discarded or the settings are reloaded.
		/// </summary>
		private bool m_AllAudioOutCheck = false;
		/// <summary>
		/// Entry counter for CheckValueChange, changed only through Interlocked, so a second call
		/// made while the first is still running returns at once.
		/// </summary>
		private int		m_nEntryCount = 0;
		
		/// <summary>
		/// Set to true each time SetAllButton_Click2 starts and exposed through SetState; nothing
		/// in this class sets it back to false.
		/// </summary>
		private bool	SetFlg;
		private System.Windows.Forms.Button BrowserButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label_Audio_Output;
		private System.Windows.Forms.Label label_Audio_Input;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		
		private System.Windows.Forms.CheckBox checkBox3;

		/// <summary>
		/// クリーンアップ処理のリソースを処理します｡
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		public AudioSetting()
		{
			//
			// Windows フォーム デザイナの『サポートに必要なコード』です｡
			//
			InitializeComponent();
			// The rows are added to panel2, so this must run after InitializeComponent has created
			// the panel.
			myInitializeComponent();
			m_CloseCancel = false;
		}
		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです｡このメソッドの内容を
		/// コード エディタで変更しないでください｡
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.label_Audio_Output = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label_Audio_Input = new System.Windows.Forms.Label();
			this.SetAllButton = new System.Windows.Forms.Button();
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
			this.panel2.Location = new System.Drawing.Point(0, 100);
			this.panel2.Name = "panel2";
			this.panel2.TabIndex = 0;
			this.panel2.Size = new System.Drawing.Size(1016, 532);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.label12);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.TabIndex = 2;
			this.panel3.Size = new System.Drawing.Size(1008, 40);
			this.panel3.Click += new EventHandler(this.panel3_Click);
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.White;
			this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 11);
			this.label12.Name = "label12";
			this.label12.TabIndex = 1;
			this.label12.Size = new System.Drawing.Size(981, 22);
			this.label12.Text = "Audio Setting";
			this.label12.UseMnemonic = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.checkBox3);
			this.panel1.Controls.Add(this.label_Audio_Output);
			this.panel1.Controls.Add(this.label14);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label_Audio_Input);
			this.panel1.Controls.Add(this.SetAllButton);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(0, 40);
			this.panel1.Name = "panel1";
			this.panel1.TabIndex = 4;
			this.panel1.Size = new System.Drawing.Size(1008, 60);
			this.panel1.Click += new EventHandler(this.panel1_Click);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.White;
			this.label7.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label7.Location = new System.Drawing.Point(284, 24);
			this.label7.Name = "label7";
			this.label7.TabIndex = 3;
			this.label7.Size = new System.Drawing.Size(92, 34);
			this.label7.Text = "INPUT";
			this.label7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 8F);
			this.label4.Location = new System.Drawing.Point(664, 24);
			this.label4.Name = "label4";
			this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label4.TabIndex = 10;
			this.label4.Size = new System.Drawing.Size(86, 34);
			this.label4.Text = "MUTE: ZOOM";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(770, 20);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.TabIndex = 7;
			this.checkBox3.Size = new System.Drawing.Size(16, 16);
			this.checkBox3.Text = "checkBox3";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// label_Audio_Output
			// 
			this.label_Audio_Output.BackColor = System.Drawing.Color.White;
			this.label_Audio_Output.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label_Audio_Output.Location = new System.Drawing.Point(762, 4);
			this.label_Audio_Output.Name = "label_Audio_Output";
			this.label_Audio_Output.TabIndex = 6;
			this.label_Audio_Output.Size = new System.Drawing.Size(114, 16);
			this.label_Audio_Output.Text = "AUDIO OUTPUT";
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.White;
			this.label14.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label14.Location = new System.Drawing.Point(574, 24);
			this.label14.Name = "label14";
			this.label14.TabIndex = 9;
			this.label14.Size = new System.Drawing.Size(86, 34);
			this.label14.Text = "MUTE: PAN/TILT";
			this.label14.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label1.Location = new System.Drawing.Point(384, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 4;
			this.label1.Size = new System.Drawing.Size(86, 34);
			this.label1.Text = "MIC SENSITIVITY";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.White;
			this.label5.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label5.Location = new System.Drawing.Point(478, 24);
			this.label5.Name = "label5";
			this.label5.TabIndex = 5;
			this.label5.Size = new System.Drawing.Size(90, 34);
			this.label5.Text = "FILTER";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label6.Location = new System.Drawing.Point(796, 24);
			this.label6.Name = "label6";
			this.label6.TabIndex = 8;
			this.label6.Size = new System.Drawing.Size(80, 34);
			this.label6.Text = "OUTPUT LEVEL";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label_Audio_Input
			// 
			this.label_Audio_Input.BackColor = System.Drawing.Color.White;
			this.label_Audio_Input.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label_Audio_Input.Location = new System.Drawing.Point(288, 4);
			this.label_Audio_Input.Name = "label_Audio_Input";
			this.label_Audio_Input.TabIndex = 2;
			this.label_Audio_Input.Size = new System.Drawing.Size(276, 16);
			this.label_Audio_Input.Text = "AUDIO INPUT";
			// 
			// SetAllButton
			// 
			this.SetAllButton.BackColor = System.Drawing.Color.White;
			this.SetAllButton.Enabled = false;
			this.SetAllButton.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.SetAllButton.Location = new System.Drawing.Point(887, 18);
			this.SetAllButton.Name = "SetAllButton";
			this.SetAllButton.TabIndex = 11;
			this.SetAllButton.Size = new System.Drawing.Size(96, 24);
			this.SetAllButton.Text = "Set All";
			this.SetAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label3.Location = new System.Drawing.Point(80, 8);
			this.label3.Name = "label3";
			this.label3.TabIndex = 1;
			this.label3.Size = new System.Drawing.Size(196, 48);
			this.label3.Text = "Camera Title";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.TabIndex = 0;
			this.label2.Size = new System.Drawing.Size(64, 48);
			this.label2.Text = "CAM No.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.White;
			this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.button5.Location = new System.Drawing.Point(888, 5);
			this.button5.Name = "button5";
			this.button5.TabIndex = 6;
			this.button5.Size = new System.Drawing.Size(96, 24);
			this.button5.Text = "Close";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// PasteAllButton
			// 
			this.PasteAllButton.BackColor = System.Drawing.Color.White;
			this.PasteAllButton.Enabled = false;
			this.PasteAllButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.PasteAllButton.Location = new System.Drawing.Point(480, 5);
			this.PasteAllButton.Name = "PasteAllButton";
			this.PasteAllButton.TabIndex = 4;
			this.PasteAllButton.Size = new System.Drawing.Size(96, 24);
			this.PasteAllButton.Text = "Paste All";
			this.PasteAllButton.Click += new System.EventHandler(this.PasteAllButton_Click);
			// 
			// PasteButton
			// 
			this.PasteButton.BackColor = System.Drawing.Color.White;
			this.PasteButton.Enabled = false;
			this.PasteButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.PasteButton.Location = new System.Drawing.Point(368, 5);
			this.PasteButton.Name = "PasteButton";
			this.PasteButton.TabIndex = 3;
			this.PasteButton.Size = new System.Drawing.Size(96, 24);
			this.PasteButton.Text = "Paste";
			this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
			// 
			// CopyButton
			// 
			this.CopyButton.BackColor = System.Drawing.Color.White;
			this.CopyButton.Enabled = false;
			this.CopyButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.CopyButton.Location = new System.Drawing.Point(256, 5);
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.TabIndex = 2;
			this.CopyButton.Size = new System.Drawing.Size(96, 24);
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
			this.panel4.TabIndex = 1;
			this.panel4.Size = new System.Drawing.Size(1016, 48);
			this.panel4.Click += new EventHandler(this.panel4_Click);
			// 
			// BrowserButton
			// 
			this.BrowserButton.BackColor = System.Drawing.Color.White;
			this.BrowserButton.Enabled = false;
			this.BrowserButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.BrowserButton.Location = new System.Drawing.Point(592, 5);
			this.BrowserButton.Name = "BrowserButton";
			this.BrowserButton.TabIndex = 5;
			this.BrowserButton.Size = new System.Drawing.Size(104, 24);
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
			this.ViewCameraButton.TabIndex = 1;
			this.ViewCameraButton.Size = new System.Drawing.Size(104, 24);
			this.ViewCameraButton.Text = "View Camera";
			this.ViewCameraButton.Click += new System.EventHandler(this.ViewCameraButton_Click);
			// 
			// ReloadButton
			// 
			this.ReloadButton.BackColor = System.Drawing.Color.White;
			this.ReloadButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.ReloadButton.Location = new System.Drawing.Point(24, 5);
			this.ReloadButton.Name = "ReloadButton";
			this.ReloadButton.TabIndex = 0;
			this.ReloadButton.Size = new System.Drawing.Size(96, 24);
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(1000, 0);
			this.label13.Name = "label13";
			this.label13.TabIndex = 3;
			this.label13.Size = new System.Drawing.Size(16, 100);
			// 
			// AudioSetting
			// 
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label13);
			this.Name = "AudioSetting";
			this.Size = new System.Drawing.Size(1024, 684);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		// 一番上のパネルをコントロールするメソッド
		private void myInitializeComponent()
		{
			// Principal Panel UserControlの設定
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if(this.myUserControl[i] != null)
					{
						myUserControl[i].Dispose();
					}
				}
			}
			this.panel2.Controls.Clear();
			int enableCount = 0;
			for (int i = 0; i < myUserControl.Length;i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i] = new PreAudioSetting(i);
					this.panel2.Controls.Add(this.myUserControl[i]);
					this.myUserControl[i].Location = new System.Drawing.Point(0, enableCount * this.myUserControl[i].Size.Height);
					this.myUserControl[i].Name = "userControl" + (i + 1);
					this.myUserControl[i].Size = new System.Drawing.Size(this.myUserControl[i].Size.Width, this.myUserControl[i].Size.Height);
					this.myUserControl[i].TabIndex = i;
					int nCamNumber = i + 1;
					myUserControl[i].initCameraNumber(string.Format("{0:000}", nCamNumber));
					enableCount++;
				}
			}
		}
		
		/// <summary>
		/// Draws the header grid with CreateGraphics. It draws an outer border for the 60-pixel
		/// panel (bottom line at y=59) and full-height separators at x=76, 280, 752 and 880. Under
		/// the two group headings it draws half-height separators starting at y=20, plus lines at
		/// y=20 from 280 to 752 and from 792 to 880 that underline those headings.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int nHeight = 60;
			Graphics g = this.panel1.CreateGraphics();
			Pen pen1 = new Pen(Color.Gray,1);
			g.DrawLine(pen1,0,0,0,nHeight - 1);
			g.DrawLine(pen1,989,0,989,nHeight - 1);
			g.DrawLine(pen1,0,nHeight - 1, 989, nHeight - 1);
			g.DrawLine(pen1,0,0,989,0);
			g.DrawLine(pen1,76,0,76,nHeight);
			g.DrawLine(pen1,280,0,280,nHeight);
			g.DrawLine(pen1,380,20,380,nHeight);
			g.DrawLine(pen1,474,20,474,nHeight);
			g.DrawLine(pen1,572,20,572,nHeight);
			g.DrawLine(pen1,662,20,662,nHeight);
			g.DrawLine(pen1,752,0,752,nHeight);
			g.DrawLine(pen1,792,20,792,nHeight);
			g.DrawLine(pen1,880,0,880,nHeight);
			g.DrawLine(pen1,280,20,752,20);
			g.DrawLine(pen1,792,20,880,20);
			pen1.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Draws the left and right borders at x=0 and x=989 and a top line at y=2, with no bottom
		/// line, so the title strip joins the header panel below; with nHeight 60 the vertical
		/// lines extend past the 40-pixel panel and are clipped at its edge.
		/// </summary>
		private void panel3_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int nHeight = 60;
			Graphics g = this.panel3.CreateGraphics();
			Pen pen1 = new Pen(Color.Gray,1);
			g.DrawLine(pen1,0,2,0,nHeight-1);
			g.DrawLine(pen1,989,2,989,nHeight-1);
			g.DrawLine(pen1,0,2,989,2);
			pen1.Dispose();
			g.Dispose();		
		}

		// CameraAudioOutputタンを押した時のイベント
		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			// CameraAudioOutputタンを押した時にcalledされる
			if (m_bClose) return;
			int cnt = myUserControl.Length;
			// Copies the header checkbox state into each enabled row through changeCheckBox, with
			// 3 as the second argument; the two branches differ only in the boolean passed.
			if (this.checkBox3.Checked)
			{
				for (int j=0; j < cnt; j++)
				{
					if (ApplicationData.ApplicationData.CameraManager[j].Enabled)
					{
						myUserControl[j].changeCheckBox(true, 3);
					}
				}
			}
			else
			{				  
				for (int j=0; j < cnt; j++)
				{
					if (ApplicationData.ApplicationData.CameraManager[j].Enabled)
					{
						myUserControl[j].changeCheckBox(false, 3);
					}
				}
			}
		}

		private void SetAllButton_Click(object sender, System.EventArgs e)
		{
			SetAllButton_Click2();
		}

		/// <summary>
		/// Applies pending row edits and returns false only when the user cancels the progress
		/// dialog; CheckValueChange relies on that result to abort closing, while the button
		/// handler ignores it.
		/// </summary>
		private bool SetAllButton_Click2()
		{
			string separator = "";
			SetFlg = true;
			// 有効で設定変更のあるカメラがなければ､カメラへ送信せずに保存だけ行う
			int j;
			// Scans for an enabled row that is both valid (retEnabled) and has an active Set
			// button; finding one breaks out to the sending path below.
			for (j = 0; j < myUserControl.Length; j++)
			{
				if (ApplicationData.ApplicationData.CameraManager[j].Enabled)
				{
					// 1つでもあったらbreak
					if (myUserControl[j].retEnabled() && myUserControl[j].askEnabledSetButton())
					{
						break;
					}
					// Taken when the scan reaches the last slot while that slot is enabled and no
					// break has happened. Edited rows are then written into CameraManager and
					// saved to file without contacting any camera, their Set buttons are reset,
					// and Set All is updated.
					if (j == myUserControl.Length - 1)
					{
						for (j=0; j<myUserControl.Length; j++)
						{
							if (ApplicationData.ApplicationData.CameraManager[j].Enabled && myUserControl[j].askEnabledSetButton())
							{
								// Copies the row into CameraManager (re=false) before its Set
								// button is reset, so the edit is kept in the saved file.
								propertySet(j,false);
								myUserControl[j].enabledSetButton();
							}
						}
						ApplicationData.ApplicationData.CameraManager.Save();	// カメラ設定を保存する
						// ボタンを押すとSetButtonは無効になる
						enabledSetAllButton();
						return true;
					}
				}
			}

			// The rows to send are fixed here on the UI thread, before the worker is queued, so
			// SetAll reads m_abSetRow instead of the buttons.
			for (j = 0; j < myUserControl.Length; j++)
			{
				m_abSetRow[j] = ApplicationData.ApplicationData.CameraManager[j].Enabled && myUserControl[j].askEnabledSetButton();
			}
			// The dialog is created before the worker is queued because SetAll and SendSetAll both
			// call sending.ok_close().
			sending = new Sending();
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(SendSetAll),true);
			// ShowDialog blocks until the worker calls ok_close or the user cancels; on Cancel the
			// flag only stops the worker before its next camera, and the method returns false
			// without showing any status reports.
			if (sending.ShowDialog(this) == DialogResult.Cancel)
			{
				lock(m_lock_SetAllStatus)
				{
					bSetAllStatus = true;
				}
				return false;
			}
			else
			{	
				// Shows a single ErrorResult dialog if any enabled camera's ConnectionStatus is
				// not OK, then breaks so that several failures do not stack dialogs.
				for(int k = 0 ; k < myUserControl.Length ; k++)
				{
					if(ApplicationData.ApplicationData.CameraManager[k].Enabled)
					{
						if(ApplicationData.ApplicationData.CameraManager[k].ConnectionStatus != ConnectionStatus.OK)
						{
							ErrorResult er = new ErrorResult();
							er.ShowDialog(this);	
							break;
						}
					}
				}
				// For each enabled camera that connected, shows the row's CreateInfoMessage text
				// in its own message box when that text is not empty; every enabled row then has
				// ClearDifferentContents called, connected or not.
				for(int k = 0 ; k < myUserControl.Length ; k++)
				{
					if(ApplicationData.ApplicationData.CameraManager[k].Enabled)
					{
						if(ApplicationData.ApplicationData.CameraManager[k].ConnectionStatus == ConnectionStatus.OK)
						{
							separator = myUserControl[k].CreateInfoMessage();
							if(string.Compare(separator,"")!=0)
							{
								MessageBox.Show(this,separator,"Network Recorder",MessageBoxButtons.OK);
							}
						}
						myUserControl[k].ClearDifferentContents();
					}
				}
				return true;
			}
		}


		/// <summary>
		/// Thread-pool entry for Set All; an exception escaping SetAll still closes the progress
		/// dialog, so ShowDialog in SetAllButton_Click2 returns.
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


		private void SetAll()
		{
			// Cleared at the start of each pass; the UI thread sets it only after ShowDialog
			// returns Cancel.
			bSetAllStatus = false;
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					bool bTmp;
					// Takes a snapshot of the cancel flag under the lock that the UI thread uses
					// to set it.
					lock(m_lock_SetAllStatus)
					{
						bTmp = bSetAllStatus;
					}

					if(!bTmp)
					{
						// 設定を保存するかどうかチェックする。Enableなら保存する。
						if (m_abSetRow[i])
						{
							// Invoke is synchronous, so each delegate reads the shared loop
							// variable i before the loop advances. The row values go into
							// CameraManager before anything is sent, and rows that fail retEnabled
							// are written there but never sent to the camera.
							this.Invoke(new MethodInvoker(delegate { propertySet(i,false); }));
							
							// Validならカメラに設定する
							if (myUserControl[i].retEnabled())
							{
								try
								{
									// After a successful send, the settings are read back from the
									// camera and, after a 500 ms pause, the row is compared, its
									// supported items refreshed and its controls reloaded from
									// CameraManager. A false return or any exception skips this
									// refresh and leaves the row as edited.
									if (ApplicationData.ApplicationData.CameraManager[i].SaveAudioSettingsToCamera())
									{
										ApplicationData.ApplicationData.CameraManager[i].LoadAudioSettingsFromCamera();
										System.Threading.Thread.Sleep(500);	// カメラに設定を反映させる時間を与える
										this.Invoke(new MethodInvoker(delegate
										{
											myUserControl[i].CheckDifferentContents();
											SetSupportedItemsEnabled(i);
											propertyGet(i);
										}));
									}
								}
								catch (Exception e)
								{
								}
							}

							// The row's Set button is reset whether or not the send succeeded.
							this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
						} // 保存っていうのはカメラへの設定
					}
				}
			}
			// Runs after the loop even when the pass was cancelled part way, so rows already
			// processed are saved.
			ApplicationData.ApplicationData.CameraManager.Save();	// カメラ設定を保存する

			// ボタンを押すとSetButtonは無効になる
			this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));
			// Closing the dialog here lets SetAllButton_Click2 continue on the UI thread.
			sending.ok_close();

		}

		/// <summary>
		/// Fills the rows from CameraManager when the control is first loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			ReloadAudioSetting();
		}

		/// <summary>
		/// Reapplies localized texts from LocRM and picks fonts by UI language. Titles and buttons
		/// use the resource font name f. The column labels use 'Arial Narrow' at 7.5 for Japanese
		/// and 'Arial' at 8 for every other language, including the explicit es and en cases.
		/// </summary>
		public void ReloadText()
		{
			float fButtonFontSize = 9.75f;
			string f = ApplicationData.ApplicationData.LocRM.GetString("Font");
			string slFont = "Arial Narrow";
			this.SuspendLayout();

			label2.Font = new System.Drawing.Font(f, 9F, System.Drawing.FontStyle.Regular);
			label2.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CAMNo");
			label3.Font = new System.Drawing.Font(f, 9F, System.Drawing.FontStyle.Regular);
			label3.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle");
			label12.Font = new System.Drawing.Font(f, label12.Font.SizeInPoints, label12.Font.Style);
			label12.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioSetting");

			label_Audio_Input.Font = new System.Drawing.Font(f, 9F, System.Drawing.FontStyle.Regular);
			label_Audio_Input.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioInput");
			label_Audio_Output.Font = new System.Drawing.Font(f, 9F, System.Drawing.FontStyle.Regular);
			label_Audio_Output.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioOutput");
			switch(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "ja":
					fButtonFontSize = 7.5f;
					break;
				case "es":
				case "en":
				default:
					slFont = "Arial";
					fButtonFontSize = 8f;
					break;
			}
			label5.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label5.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioFilter");
			label1.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label1.Text = ApplicationData.ApplicationData.LocRM.GetString("MicSensitivity");
			label6.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label6.Text = ApplicationData.ApplicationData.LocRM.GetString("OutputLevel");
			label14.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label14.Text = ApplicationData.ApplicationData.LocRM.GetString("MutePanTilt");
			label4.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label4.Text = ApplicationData.ApplicationData.LocRM.GetString("MuteZoom");
			label7.Font = new System.Drawing.Font(slFont, fButtonFontSize, System.Drawing.FontStyle.Regular);
			label7.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioSettings.Input");

			// Reload button size: 8 in Spanish, 9.75 otherwise.
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "es":
					fButtonFontSize = 8f;
					this.ReloadButton.Font = new System.Drawing.Font(f, fButtonFontSize, System.Drawing.FontStyle.Bold);
					break;
				default:
					fButtonFontSize = 9.75f;
					this.ReloadButton.Font = new System.Drawing.Font(f, fButtonFontSize, System.Drawing.FontStyle.Bold);
					break;
			}
			ReloadButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Reload");
			// View Camera button size: German 8, French 8.25, English 9, other languages 9.75.
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					fButtonFontSize = 8;
					break;
				case "fr":
					fButtonFontSize = 8.25F;
					break;
				case "en":
					fButtonFontSize = 9;
					break;
				default:
					fButtonFontSize = 9.75f;
					break;
			}
			ViewCameraButton.Font = new System.Drawing.Font(f, fButtonFontSize, System.Drawing.FontStyle.Bold);
			ViewCameraButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.ViewCamera");

			// Set All uses plain Arial rather than f, at 8.25 in German and 9.75 otherwise; these
			// are the sizes enabledSetAllButton and ValidSetAllButton also use, so the button
			// keeps its size when they change its style.
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					fButtonFontSize = 8.25f;
					SetAllButton.Font = new System.Drawing.Font("Arial", fButtonFontSize);
					break;
				default:
					fButtonFontSize = 9.75f;
					SetAllButton.Font = new System.Drawing.Font("Arial", fButtonFontSize);
					break;
			}
			SetAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SetAll");
			CopyButton.Font = new System.Drawing.Font(f, CopyButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			CopyButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Copy");
			PasteButton.Font = new System.Drawing.Font(f, PasteButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			PasteButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Paste");
			// Paste All drops to 8.25 only in German; other languages keep its current size.
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					fButtonFontSize = 8.25f;
					break;
				default:
					fButtonFontSize = PasteAllButton.Font.SizeInPoints;
					break;
            }
			PasteAllButton.Font = new System.Drawing.Font(f, fButtonFontSize, System.Drawing.FontStyle.Bold);
			PasteAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("PasteAll");
			this.button5.Font = new System.Drawing.Font(f, button5.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
			button5.Text = ApplicationData.ApplicationData.LocRM.GetString("Close");
			// パネルに設定
			for(int i = 0; i < myUserControl.Length; i++)
			{
				// Each enabled row localizes its own labels.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].ReloadText();
				}
			}
			this.ResumeLayout(true);
		}

		// パネルをクリックして、各パネルのバックグラウンドカラーを
		// 初期化するメソッド
		// 引数：sender
		public void changeBackColor(object sender)
		{
			// Selects the row whose control equals sender: it stores that slot in nIndex,
			// highlights the row and enables View Camera, and every other enabled row gets its
			// default colour. A sender that matches no row leaves nIndex unchanged but still
			// clears every highlight.
			int pnlIndex = 0;
			for (pnlIndex = 0;
				 pnlIndex < myUserControl.Length;
				 pnlIndex ++)
			{
				if (ApplicationData.ApplicationData.CameraManager[pnlIndex].Enabled)
				{
					if (((object)myUserControl[pnlIndex]).Equals(sender))
					{
						this.nIndex = pnlIndex;
						myUserControl[pnlIndex].SetBackColor();
						ViewCameraButton.Enabled = true;
					}
					else
					{
						myUserControl[pnlIndex].Init_BackColor();
					}
				}//if
			}//for
			// A click on a row also silences the buzzer, as clicks on the title, header and button
			// panels do.
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		/// <summary>
		/// Enables Set All, in bold, only when enabledSetAllButton finds a pending row;
		/// enabledSetAllButton on its own only ever disables the button.
		/// </summary>
		public void ValidSetAllButton()
		{
			if (enabledSetAllButton())
			{
				float fButtonFontSize = 9.75f;
				switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "de":
						fButtonFontSize = 8.25f;
						break;
					default:
						fButtonFontSize = 9.75f;
						break;
				}
				System.Drawing.Font tmpFont = new System.Drawing.Font("Arial", fButtonFontSize, System.Drawing.FontStyle.Bold);							
				SetAllButton.Font = tmpFont;
				this.SetAllButton.Enabled = true;
			}
		}

		// 設定が行われたかどうかで、SetButtonの動作をコントロールするメソッド
		public bool enabledSetAllButton()
		{
			// Returns true at the first enabled row with an active Set button, leaving Set All as
			// it is; otherwise switches Set All to a regular font, disables it and returns false.
			for(int pnlIndex = 0 ; pnlIndex < myUserControl.Length ; pnlIndex++)
				if (ApplicationData.ApplicationData.CameraManager[pnlIndex].Enabled)
				{
					if (myUserControl[pnlIndex].askEnabledSetButton())	// Setsボタンが有効?
					{
						return true;
					}
				}
			float fButtonFontSize = 9.75f;
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					fButtonFontSize = 8.25f;
					break;
				default:
					fButtonFontSize = 9.75f;
					break;
			}
			System.Drawing.Font tmpFont = new System.Drawing.Font("Arial", fButtonFontSize, System.Drawing.FontStyle.Regular);
			SetAllButton.Font = tmpFont;
			this.SetAllButton.Enabled = false;
			return false;
		}

		// 各カメラのパネルの値をカメラ設定に書き込むメソッド
		// 引数:第一引数：カメラのインデックス
		//		第二引数：trueなら値を書き込まない
		public void propertySet(int index, bool re)
		{
			// With re=false, copies input, output switch, mic sensitivity, filter and output level
			// from the row into CameraManager[index], and also both mute values except on CI131C,
			// which always gets 0 for them. In both modes Enabled and EnableAudio are then written
			// back with the values read before the copy.
			if(ApplicationData.ApplicationData.CameraManager[index].Enabled)
			{
				bool	bEnabled;
				bool	bEnabledAudio;
				// nIndex is moved because the Camera* getters read the row at nIndex; it is
				// restored before the method returns.
				int currentIndex = this.nIndex;
				this.nIndex = index;

				bEnabled = ApplicationData.ApplicationData.CameraManager[index].Enabled;
				bEnabledAudio = ApplicationData.ApplicationData.CameraManager[index].EnableAudio;
				
				if(!re)
				{
					ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioInput = this.CameraAudioInput;
					ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputSet = this.CameraAudioOutputSet;
					ApplicationData.ApplicationData.CameraManager[nIndex].AudioMicSense = this.CameraMicSense;
					ApplicationData.ApplicationData.CameraManager[nIndex].AudioFilter = this.CameraAudioFilter;
					ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputLevel = this.CameraAudioOutputLevel;
					if (ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel != CameraModel.CI131C)
					{
						ApplicationData.ApplicationData.CameraManager[nIndex].AudioMutePanTilt = this.CameraAudioMutePanTilt;
						ApplicationData.ApplicationData.CameraManager[nIndex].AudioMuteZoom = this.CameraAudioMuteZoom;
					}
					else
					{
						ApplicationData.ApplicationData.CameraManager[nIndex].AudioMutePanTilt = 0;
						ApplicationData.ApplicationData.CameraManager[nIndex].AudioMuteZoom = 0;
					}
				}

				ApplicationData.ApplicationData.CameraManager[index].Enabled = bEnabled;
				ApplicationData.ApplicationData.CameraManager[index].EnableAudio = bEnabledAudio;				
				this.nIndex = currentIndex;
			}
		}

		// プロパティの全カメラの値を読
		private void propertyGet()
		{
			// Visits all 128 slots by stepping nIndex itself, since the Camera* setters address
			// the row at nIndex. Each enabled camera's title and audio values are copied into its
			// row, with both mute values set to 0 for CI131C, and the selection is restored at the
			// end.
			int previousIndex = this.nIndex;
			this.nIndex = 0;
			// ここで全カメラ
			while(this.nIndex < myUserControl.Length)
			{
				if(ApplicationData.ApplicationData.CameraManager[nIndex].Enabled && ApplicationData.ApplicationData.CameraManager[nIndex] != null)
				{
					this.CameraAudioInput = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioInput;
					this.CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
					this.CameraAudioOutputSet = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputSet;
					this.CameraMicSense = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMicSense;
					this.CameraAudioFilter = ApplicationData.ApplicationData.CameraManager[nIndex].AudioFilter;
					this.CameraAudioOutputLevel = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputLevel;
					if (ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel != CameraModel.CI131C)
					{
						this.CameraAudioMutePanTilt = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMutePanTilt;
						this.CameraAudioMuteZoom = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMuteZoom;
					}
					else
					{
						this.CameraAudioMutePanTilt = 0;
						this.CameraAudioMuteZoom = 0;
					}
				}
				this.nIndex++;
			}
			this.nIndex = previousIndex;
		}
		
		////////////////////////////////////////////////
		// 指定したカメラの値だけ読み込むためのメソッド
		public void propertyGet(int index)
		{
			// 一時的に退避
			int previousIndex = this.nIndex;
			// Same copy for a single camera; a null CameraManager entry returns early after nIndex
			// is restored.
			this.nIndex = index;
			if(ApplicationData.ApplicationData.CameraManager[nIndex] == null)
			{
				this.nIndex = previousIndex;
				return;
			}
			if(ApplicationData.ApplicationData.CameraManager[index].Enabled)
			{
				this.CameraAudioInput = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioInput;
				this.CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
				this.CameraAudioOutputSet = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputSet;
				this.CameraMicSense = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMicSense;
				this.CameraAudioFilter = ApplicationData.ApplicationData.CameraManager[nIndex].AudioFilter;
				this.CameraAudioOutputLevel = ApplicationData.ApplicationData.CameraManager[nIndex].CameraAudioOutputLevel;
				if (ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel != CameraModel.CI131C)
				{
					this.CameraAudioMutePanTilt = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMutePanTilt;
					this.CameraAudioMuteZoom = ApplicationData.ApplicationData.CameraManager[nIndex].AudioMuteZoom;
				}
				else
				{
					this.CameraAudioMutePanTilt = 0;
					this.CameraAudioMuteZoom = 0;
				}
			}
			this.nIndex = previousIndex;
		}

		// CopyButtonをクリックしたときに呼ばれるメソッド
		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			// copyRow fills buf from the selected row; Paste and Paste All stay disabled until a
			// copy reports success.
			bool bResult = false;
			// Bufferに値を代入
			bResult = myUserControl[nIndex].copyRow(ref buf);
			// PasteButtonをEnableにする
			if (bResult)
			{
				this.PasteButton.Enabled = true;
				this.PasteAllButton.Enabled = true;
			}
		}
		/// <summary>
		/// Enables Copy, which starts disabled and is disabled again by Reload.
		/// </summary>
		public void CopyButtonEnabled()
		{
			this.CopyButton.Enabled = true;
		}
		
		private void PasteButton_Click(object sender, System.EventArgs e)
		{
			// Pastes the buffer into the selected row only.
			myUserControl[nIndex].pasteRow(ref buf);
		}
		
		private void PasteAllButton_Click(object sender, System.EventArgs e)
		{
			// PasteAllButtonがクリックされたよ〜
			for (int i = 0; i < myUserControl.Length; i++)
			{
				// Writes the buffer into every enabled row, including the one it was copied from.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].pasteRow(ref buf);
				}
			}
		}

		private void ReloadButton_Click(object sender, System.EventArgs e)
		{
			// 全てInvalidならreturnする｡
			int j;
			// Same last-slot scan as Set All: the handler returns without reading when the scan
			// reaches the final slot, with that slot enabled, and no enabled row so far has been
			// valid.
			for (j = 0; j < myUserControl.Length; j++)
			{
				if (ApplicationData.ApplicationData.CameraManager[j].Enabled)
				{
					// validなものがあればbreak
					if (myUserControl[j].retEnabled())
					{
						break;
					}
					// 全てInvalidならReload無効
					if (j == myUserControl.Length - 1)
					{
						return;
					}
				}
			}
			
			// Created before the worker is queued because ReloadSetting and ReloadStart close it.
			reading = new Reading();
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(ReloadStart),reading);
			// Unlike Set All, the connection check below runs even after Cancel, so a cancelled
			// reload still reports cameras whose status is not OK.
			if (reading.ShowDialog(this) == DialogResult.Cancel)
			{
				lock(m_lock_ReloadStatus)
				{
					bReloadStatus = true;
				}
			}
			
			
			for(int k = 0 ; k < myUserControl.Length ; k++)
			{
				if(ApplicationData.ApplicationData.CameraManager[k].Enabled)
				{
					if(ApplicationData.ApplicationData.CameraManager[k].ConnectionStatus != ConnectionStatus.OK)
					{
						ErrorResult er = new ErrorResult();
						er.ShowDialog(this);	
						break;
					}
				}
			}
		}

		/// <summary>
		/// Thread-pool entry for reload; the state argument is not read, and any exception from
		/// ReloadSetting closes the Reading dialog.
		/// </summary>
		private void ReloadStart(object obj)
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

		private void ReloadSetting()
		{
			// Cleared at the start of each pass; set by the UI thread only when the dialog is
			// cancelled.
			bReloadStatus = false;
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					bool bTmp;
					lock(m_lock_ReloadStatus)
					{
						bTmp = bReloadStatus;
					}

					if(!bTmp)
					{
						if (myUserControl[i].retEnabled())
						{
							// With re=true propertySet copies nothing from the row and only
							// rewrites Enabled and EnableAudio, so this direct call from the
							// worker reads no controls.
							this.propertySet(i, true);

							// カメラの設定を読み込むだけ
							try
							{
								// Reads the camera's audio settings, pauses 500 ms, then refreshes
								// the row on the UI thread from CameraManager; a failed read is
								// ignored and the row keeps its previous values.
								ApplicationData.ApplicationData.CameraManager[i].LoadAudioSettingsFromCamera();
								System.Threading.Thread.Sleep(500);	// 描画時間を取れるようにスレッドを止める
								this.Invoke(new MethodInvoker(delegate
								{
									SetSupportedItemsEnabled(i);
									propertyGet(i);
								}));
							}
							catch(Exception e)
							{
							}

							this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
						}
					}
				}
			}
			
			// Saves and copies the server settings even when cancelled or when every read failed.
			ApplicationData.ApplicationData.CameraManager.Save();	// カメラ設定をファイルに保存する
			ApplicationData.ApplicationData.Copy_ServerSetting();
			// ボタンを押すとSetButtonは無効になる
			this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));

			if(reading != null)
			{
				reading.ok_close();
			}
		}

		/// <summary>
		/// Refreshes every row from CameraManager and resets its Set button, then disables Set All,
		/// Copy, Paste, Paste All and the browser button; buf keeps its contents but cannot be
		/// pasted until the next successful Copy.
		/// </summary>
		public void Reload()
		{
			SetSupportedItemsEnabled();
			this.propertyGet();
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].enabledSetButton();
				}
			}
			// ボタンを押すとSetButton､PasteAllButtonは無効になる
			this.SetAllButton.Enabled = false;
			this.PasteAllButton.Enabled = false;
			// ボタンを押すとPasteButton , CopyButtonは無効になる
			this.PasteButton.Enabled = false;
			this.CopyButton.Enabled = false;
			this.BrowserButton.Enabled = false;
		}
		
		// Closeボタンを押した時に設定したパラメータだけ残した状態で終了する
		private void button5_Click(object sender, System.EventArgs e)
		{
			CheckValueChange();
		}

		public void CheckValueChange()
		{
			try
			{
				// A nested call, such as a second Close click while the question box is open,
				// returns at once with m_CloseCancel true; the finally block decrements for every
				// call, including the early returns.
				if (Interlocked.Increment(ref m_nEntryCount) > 1)
				{
					// 連打防止リターン
					this.m_CloseCancel = true;
					return;
				}

				this.m_CloseCancel = false;
			
				int k;

				bool bCheckResult = false;

				// Asks only when some enabled row has an active Set button; with nothing pending,
				// m_CloseCancel stays false and no dialog is shown.
				for (k=0; k<myUserControl.Length; k++)
				{
					if (ApplicationData.ApplicationData.CameraManager[k].Enabled && myUserControl[k].askEnabledSetButton())
					{
						bCheckResult = true;
						break;
					}
				}

				if (bCheckResult)
				{
					DialogResult result = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"),
						"",
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1);
				
					switch (result)
					{
						// Yes applies the edits through the Set All path; a cancelled progress
						// dialog cancels the close, otherwise the header checkbox state is
						// remembered for later restores.
						case DialogResult.Yes:
							if(!this.SetAllButton_Click2())
							{
								m_CloseCancel = true;
								return ;
							}
							this.m_AllAudioOutCheck = this.checkBox3.Checked;
							break;
						// No discards edits: rows are reloaded from CameraManager, the checkbox is
						// restored with m_bClose set so its handler leaves the rows alone, the row
						// Set buttons are reset and Set All is disabled.
						case DialogResult.No:
							this.SetSupportedItemsEnabled();
							this.propertyGet();
							this.m_bClose = true;
							this.checkBox3.Checked = this.m_AllAudioOutCheck;
							this.m_bClose = false;
							for (k = 0; k < myUserControl.Length; k++)
							{
								if(ApplicationData.ApplicationData.CameraManager[k].Enabled)
								{
									myUserControl[k].enabledSetButton();
								}
							}
							float fButtonFontSize = 9.75f;
							switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
							{
								case "de":
									fButtonFontSize = 8.25f;
									break;
								default:
									fButtonFontSize = 9.75f;
									break;
							}
							System.Drawing.Font tmpFont = new System.Drawing.Font("Arial", fButtonFontSize, System.Drawing.FontStyle.Regular);
							SetAllButton.Font = tmpFont;
							this.SetAllButton.Enabled = false;
							break;
						// Cancel keeps the control open and leaves the edits in place.
						case DialogResult.Cancel:
							this.m_CloseCancel = true;
							return;
					}
				}			
			}
			finally
			{
				Interlocked.Decrement(ref m_nEntryCount);
			}
		}
		/// <summary>
		/// Opens a modal live view for the selected row using its trimmed address, port, trimmed
		/// password and SSL flag; the shared proxy from OtherSettings is passed only when the row
		/// asks for one, otherwise null.
		/// </summary>
		private void ViewCameraButton_Click(object sender, System.EventArgs e)
		{
			// nIndex starts at 0 before any row is clicked, so these guards also stop a view of
			// slot 0 when that camera is disabled.
			if ( nIndex < 0 || myUserControl.Length <= nIndex )
				return ;
			if ( !ApplicationData.ApplicationData.CameraManager[nIndex].Enabled )
				return ;
				
			System.Net.IWebProxy currentProxy;
			if ( this.myUserControl[nIndex].retProxy() )
				currentProxy = ApplicationData.ApplicationData.OtherSettings.Proxy;
			else
				currentProxy = null;

			ViewCameraForm formView = new ViewCameraForm(nIndex , 
									     myUserControl[nIndex].retIPAddressOrURL().Trim() , 
									     myUserControl[nIndex].retPort() , 
									     myUserControl[nIndex].retCameraPassword().Trim() , 
									     myUserControl[nIndex].retSSL() ,
									     currentProxy );

			formView.ShowDialog(this);
		}


		/// <summary>
		/// Clicking the title, header or button panel silences the buzzer.
		/// </summary>
		private void panel3_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel1_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel4_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		/// <summary>
		/// Same refresh as Reload, but it also restores the header checkbox from m_AllAudioOutCheck
		/// without pushing it into the rows, and leaves Copy, Paste, Paste All and the browser
		/// button as they are.
		/// </summary>
		public void ReloadAudioSetting()
		{
			this.SetSupportedItemsEnabled();
			this.propertyGet();
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].enabledSetButton();
				}
			}
			m_bClose = true;
			this.checkBox3.Checked = this.m_AllAudioOutCheck;
			this.m_bClose = false;

			float fButtonFontSize = 9.75f;
			switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					fButtonFontSize = 8.25f;
					break;
				default:
					fButtonFontSize = 9.75f;
					break;
			}
			System.Drawing.Font tmpFont = new System.Drawing.Font("Arial", fButtonFontSize, System.Drawing.FontStyle.Regular);
			SetAllButton.Font = tmpFont;
			this.SetAllButton.Enabled = false;
		}

		private void BrowserButton_Click(object sender, System.EventArgs e)
		{
			// Process.Start runs on a background thread so a slow launch does not block the UI
			// thread; IsBackground means the process can exit without waiting for it.
			Thread th = new Thread(new ThreadStart(BrowserThread));
			th.IsBackground = true;
			th.Name = "BrowserThread";
			th.Priority = ThreadPriority.Normal;
			th.Start();
		}

		private void BrowserThread()
		{
			string addr = myUserControl[nIndex].retIPAddressOrURL();
			string port = myUserControl[nIndex].retPort().ToString();
			string scheme = "http";
			if(myUserControl[nIndex].retSSL()) scheme = "https";
			string url = string.Format("{0}://{1}:{2}/",scheme,addr,port);
			OpenCameraSetting(url);
		}

		/// <summary>
		/// Enables the browser button, which the designer and Reload leave disabled.
		/// </summary>
		public void BrowserButtonEnabled()
		{
			this.BrowserButton.Enabled = true;
		}

		private void OpenCameraSetting(string url)
		{
			try
			{
				// Process.Start with a URL opens the default browser. Any failure is shown as a
				// connection error.
				// Mono 6.6 and later no longer hand an address on to xdg-open, so on Unix the program calls it.
				if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", url);
				else System.Diagnostics.Process.Start(url);
			}
			catch (Exception e)
			{
				// 権限がない
				MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("ConnectError"),"",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}
		
		private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();

		private void SetSupportedItemsEnabled()
		{
			for (int i = 0; i < myUserControl.Length; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].SetAudioSupportedItemsEnabled();
				}
			}
		}

		/// <summary>
		/// This overload has no Enabled check, so it must be given only slots that have a row.
		/// </summary>
		public void SetSupportedItemsEnabled(int index)
		{
			myUserControl[index].SetAudioSupportedItemsEnabled();
		}


		// アクセス可能なプロパティ
		public System.Windows.Forms.Button ButtonClose
		{
			get
			{
				return button5;
			}
		}

		/// <summary>
		/// Every Camera* property addresses myUserControl[nIndex]; the setters do nothing for a
		/// disabled camera, while the getters read the row without checking.
		/// </summary>
		public bool CameraEnabled
		{
			get
			{
				return myUserControl[nIndex].retEnabled();
			}
		}
		// 各カメラのTitleを取得・設定するプロパティ
		public string CameraTitle
		{
			get
			{
				return myUserControl[nIndex].retCameraTitle();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].CameraTitleSet(value);
				}
			}
		}

		// 各カメラのAudioInput取得・設定するプロパティ
		public int CameraAudioInput
		{
			get
			{
				return myUserControl[nIndex].retAudioInput();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioInputSet(value);
				}
			}
		}

		// 各カメラのAudioOutput取得・設定するプロパティ
		public bool CameraAudioOutputSet
		{
			get
			{
				return myUserControl[nIndex].EnableAudioOutput;
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].EnableAudioOutput = value;
				}
			}
		}

		// 各カメラのAudioOutputLevel取得・設定するプロパティ
		public int CameraAudioOutputLevel
		{
			get
			{
				return myUserControl[nIndex].retAudioOutputLevel();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioOutputLevelSet(value);
				}
			}
		}

		public int CameraAudioFilter
		{
			get
			{
				return myUserControl[nIndex].retAudioFilter();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioFilterSet(value);
				}
			}
		}

		public int CameraMicSense
		{
			get
			{
				return myUserControl[nIndex].retAudioMicSense();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioMicSenseSet(value);
				}
			}
		}

		public int CameraAudioMutePanTilt
		{
			get
			{
				return myUserControl[nIndex].retAudioMutePanTilt();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioMutePanTiltSet(value);
				}
			}
		}
		
		public int CameraAudioMuteZoom
		{
			get
			{
				return myUserControl[nIndex].retAudioMuteZoom();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
				{
					myUserControl[nIndex].AudioMuteZoomSet(value);
				}
			}
		}
		
		/// <summary>
		/// Result of the last CheckValueChange: true means the close was cancelled, refused or
		/// re-entered.
		/// </summary>
		public bool CloseCancel
		{
			get
			{
				return m_CloseCancel;
			}
		}

		//setがおされたいまでFlag
		public bool SetState
		{
			get
			{
				return SetFlg;
			}
			set
			{
				SetFlg = value;
			}
		}
	}
}
