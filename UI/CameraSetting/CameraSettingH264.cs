/*
 * Edits the live H.264 settings of up to 128 camera slots, with one PreCameraSettingH264 row for
 * each slot enabled in CameraManager. A header row of check boxes pushes Audio, DFFC and Multicast
 * to every row. The Camera* properties address the row at nIndex. propertySet and propertyGet copy
 * values between rows and CameraManager by pointing nIndex at one slot and then restoring it. Set
 * All and Reload call the camera load and save methods on a thread-pool thread behind a modal
 * Sending or Reading dialog. They check a lock-guarded cancel flag before each camera and send row
 * updates through Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Text;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// CameraSetting の概要の説明です。
	/// </summary>
    public class CameraSettingH264 : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Rows are indexed by CameraManager slot. An entry exists only for slots that were enabled
        /// when myInitializeComponent ran, so every loop below tests Enabled before it touches
        /// myUserControl[i].
        /// </summary>
        private PreCameraSettingH264[] myUserControl = new PreCameraSettingH264[128];
        // 送信する行（Set ボタンが有効な行）。送信スレッドはこれを読む（表示中のダイアログの親は Mono では無効になり、
        // その間 Set ボタンの Enabled は false を返すため）
        private bool[] m_abSetRow = new bool[128];

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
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
        private System.Windows.Forms.Button BrowserButton;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label_Audio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox3;

        /// <summary>
        /// Index of the selected row, set by changeBackColor. Copy, Paste, View Camera, Web browser
        /// and every Camera* property act on this row. propertySet and propertyGet repoint it for a
        /// moment and then restore it.
        /// </summary>
        private int nIndex = 0;

		/// <summary>
		/// The designer controls must exist before myInitializeComponent adds rows into panel2. Row
		/// values are pulled from CameraManager later, in OnLoad.
		/// </summary>
		public CameraSettingH264()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

            myInitializeComponent();
            
            // Closing is allowed until CheckValueChange decides otherwise.
            m_CloseCancel = false;
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// base.Dispose also disposes child controls, and these include the rows added to
			// panel2.
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label_Audio = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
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
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label12.Location = new System.Drawing.Point(8, 11);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(400, 22);
            this.label12.TabIndex = 0;
            this.label12.Text = "Live Setting(H.264)";
            this.label12.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.checkBox3);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label_Audio);
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.SetAllButton);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 40);
            this.panel1.TabIndex = 4;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // checkBox3
            //
            this.checkBox3.Location = new System.Drawing.Point(340, 20);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(16, 16);
            this.checkBox3.TabIndex = 5;
            this.checkBox3.Text = "checkBox3";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label8.Location = new System.Drawing.Point(328, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 4;
            this.label8.Text = "DFFC";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label14
            //
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label14.Location = new System.Drawing.Point(700, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(112, 16);
            this.label14.TabIndex = 9;
            this.label14.Text = "Unicast Protocol";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.Location = new System.Drawing.Point(820, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 16);
            this.label7.TabIndex = 10;
            this.label7.Text = "Multicast";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(384, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 14);
            this.label1.TabIndex = 6;
            this.label1.Text = "Resolution";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.Location = new System.Drawing.Point(496, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 14);
            this.label5.TabIndex = 7;
            this.label5.Text = "Quality";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.Location = new System.Drawing.Point(608, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 14);
            this.label6.TabIndex = 8;
            this.label6.Text = "Rate";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_Audio
            // 
            this.label_Audio.BackColor = System.Drawing.Color.White;
            this.label_Audio.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label_Audio.Location = new System.Drawing.Point(80, 4);
            this.label_Audio.Name = "label_Audio";
            this.label_Audio.Size = new System.Drawing.Size(32, 16);
            this.label_Audio.TabIndex = 1;
            this.label_Audio.Text = "Audio";
            this.label_Audio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(840, 20);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(16, 16);
            this.checkBox2.TabIndex = 11;
            this.checkBox2.Text = "checkBox2";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // SetAllButton
            // 
            this.SetAllButton.BackColor = System.Drawing.Color.White;
            this.SetAllButton.Enabled = false;
            this.SetAllButton.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.SetAllButton.Location = new System.Drawing.Point(884, 8);
            this.SetAllButton.Name = "SetAllButton";
            this.SetAllButton.Size = new System.Drawing.Size(96, 24);
            this.SetAllButton.TabIndex = 12;
            this.SetAllButton.Text = "Set All";
            this.SetAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(128, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Camera Title";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 28);
            this.label2.TabIndex = 0;
            this.label2.Text = "No.";
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.White;
            this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.PasteAllButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.PasteButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.CopyButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.BrowserButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            this.ReloadButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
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
            // CameraSetting
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label13);
            this.Name = "CameraSettingH264";
            this.Size = new System.Drawing.Size(1024, 684);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// カメラ台数分の初期化を行います。(MyInitializeComponent)
        /// </summary>
        private void myInitializeComponent()
        {
            int i;
            int cnt = 0;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (myUserControl[i] != null)
                        myUserControl[i].Dispose();// call dispose on each user control
                }
            }
            this.panel2.Controls.Clear();
            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    myUserControl[i] = new PreCameraSettingH264(i);
                    this.panel2.Controls.Add(myUserControl[i]);
                    myUserControl[i].Location = new System.Drawing.Point(0, cnt * myUserControl[i].Size.Height);
                    myUserControl[i].Name = "userControl" + (i + 1);
                    myUserControl[i].Size = new System.Drawing.Size(myUserControl[i].Size.Width, myUserControl[i].Size.Height);
                    myUserControl[i].TabIndex = i;
                    int cnts = i + 1;
                    myUserControl[i].initCameraNumber(String.Format("{0:000}", cnts));
                    cnt++;
                }
            }
        }

        /// <summary>
        /// panel1上にライン（罫線）を描きます。
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws with a Graphics from CreateGraphics rather than e.Graphics, and disposes both
            // it and the pen when done. The lines at x 989 and y 39 frame the header strip.
            System.Drawing.Graphics g = this.panel1.CreateGraphics();

            System.Drawing.Pen linepen = new Pen(System.Drawing.Color.Gray, 1);

            g.DrawLine(linepen, 0, 0, 0, 39);
            g.DrawLine(linepen, 989, 0, 989, 39);
            g.DrawLine(linepen, 0, 39, 989, 39);
            g.DrawLine(linepen, 0, 0, 989, 0);

            // Column separators sit between the header captions. For example, 324 and 372 bracket
            // the DFFC label (328 to 368) and its check box at 340, and 880 separates Multicast
            // from Set All at 884.
            g.DrawLine(linepen, 76, 0, 76, 40);
            g.DrawLine(linepen, 116, 0, 116, 40);
            g.DrawLine(linepen, 324, 0, 324, 40);
            g.DrawLine(linepen, 372, 0, 372, 40);
            g.DrawLine(linepen, 488, 0, 488, 40);
            g.DrawLine(linepen, 604, 0, 604, 40);
            g.DrawLine(linepen, 696, 0, 696, 40);
            g.DrawLine(linepen, 816, 0, 816, 40);
            g.DrawLine(linepen, 880, 0, 880, 40);

            linepen.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// panel3上にライン（罫線）を描きます。
        /// </summary>
        private void panel3_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws the left, right and top edges of the title strip from y 2 downward, leaving
            // the bottom edge open.
            System.Drawing.Graphics g = this.panel3.CreateGraphics();

            System.Drawing.Pen linepen = new Pen(System.Drawing.Color.Gray, 1);

            g.DrawLine(linepen, 0, 2, 0, 39);
            g.DrawLine(linepen, 989, 2, 989, 39);
            g.DrawLine(linepen, 0, 2, 989, 2);

            linepen.Dispose();
            g.Dispose();
        }


        /// <summary>
        /// While this is true, the header check box handlers do nothing. That lets the check boxes
        /// be restored in code without pushing the value into every row.
        /// </summary>
        private bool m_bClose = false;

        /// <summary>
        /// Audioチェックボックスのチェック状態が変更された時に呼ばれます。(checkBox1_CheckedChanged)
        /// 変更チェックボックスの内容を各カメラ(PreCameraSetting)の
        /// チェックボックスに反映させます。
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Applies the Audio header value (the check box at x 90 under the Audio caption) to
            // each existing row. The second changeCheckBox argument, 1, selects which row check
            // box changes.
            if (!m_bClose)
            {
                int i = 0;

                if (checkBox1.Checked)
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(true, 1);
                    }
                }
                else
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(false, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Multicastチェックボックスのチェック状態が変更された時に呼ばれます。(checkBox2_CheckedChanged)
        /// 変更チェックボックスの内容を各カメラ(PreCameraSetting)の
        /// チェックボックスに反映させます。
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same as the Audio handler, for the Multicast header check box, using selector 2.
            if (!m_bClose)
            {
                int i = 0;

                if (checkBox2.Checked)
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(true, 2);
                    }
                }
                else
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(false, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the DFFC header check box, with selector 3. Unlike the other two, its
        /// state is not kept in m_AllCheck or m_AllAudioCheck, so it is not restored on reload or
        /// discard.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bClose)
            {
                int i = 0;

                if (checkBox3.Checked)
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(true, 3);
                    }
                }
                else
                {
                    for (i = 0; i < myUserControl.Length; i++)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                            myUserControl[i].changeCheckBox(false, 3);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the Close button so the owner can hook its click. The local handler only runs
        /// CheckValueChange.
        /// </summary>
        public System.Windows.Forms.Button ButtonClose
        {
            get { return this.button5; }
        }

        /// <summary>
        /// Setボタンのクリック時に呼ばれます。(SetAllButton_Click)
        /// </summary>
        private void SetAllButton_Click(object sender, System.EventArgs e)
        {
            // The boolean result is dropped here. CheckValueChange uses it to cancel closing.
            SetAllButton_Click2();
        }

        /// <summary>
        /// Cancel flag for a Set All run. The UI thread writes it when the Sending dialog returns
        /// Cancel, and the worker reads it before each camera under m_lock_SetAllStatus.
        /// </summary>
        private volatile bool bSetAllStatus = false;

        private object m_lock_SetAllStatus = new object();

        /// <summary>
        /// Progress dialog of the current Set All run. The worker closes it through ok_close, also
        /// after an exception.
        /// </summary>
        private volatile Sending sending = null;

        /// <summary>
        /// Applies pending rows. Returns false only when the Sending dialog returns Cancel, and
        /// true otherwise, including when cameras report errors.
        /// </summary>
        private bool SetAllButton_Click2()
        {
            String strMessage = "";

            // Raised on every apply attempt and exposed through SetState. Nothing in this class
            // lowers it again.
            SetFlg = true;
            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    // Leaves the loop for the threaded send as soon as an enabled row reports both
                    // retEnabled and askEnabledSetButton.
                    if (myUserControl[i].retEnabled())
                    {
                        if (myUserControl[i].askEnabledSetButton())
                            break;
                    }

                    // Reached only when the last slot is itself enabled and no earlier row caused
                    // the break. Pending rows are then written to CameraManager and saved, with no
                    // camera save call and no dialog. If the last slot is disabled, the loop ends
                    // without this path and the threaded send runs.
                    if (i == myUserControl.Length - 1)
                    {
                        for (i = 0; i < myUserControl.Length; i++)
                        {
                            if (ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i].askEnabledSetButton())
                            {
                                // With re false, the row's DFFC, resolution, quality, rate,
                                // protocol and multicast values are copied into CameraManager.
                                propertySet(i, false);

                                myUserControl[i].enabledSetButton();
                            }
                        }

                        // Saves once after all rows are copied. enabledSetAllButton then disables
                        // Set All when no row is still pending.
                        ApplicationData.ApplicationData.CameraManager.Save();
                        enabledSetAllButton();

                        return true;
                    }
                }
            }

            for (int i = 0; i < myUserControl.Length; i++)
            {
                // Snapshot taken on the UI thread before the worker starts. The && short-circuits,
                // so slots without a row get false without touching a null entry.
                m_abSetRow[i] = ApplicationData.ApplicationData.CameraManager[i].Enabled && myUserControl[i].askEnabledSetButton();
            }
            sending = new Sending();

            // The state argument is not read; SendSetAll works from fields.
            ThreadPool.QueueUserWorkItem(new WaitCallback(SendSetAll), true);

            // ShowDialog blocks here until the dialog closes, normally through ok_close from the
            // worker. On Cancel, only the flag is raised: the worker stops at its next per-camera
            // check, and no error or info messages are shown here.
            if (sending.ShowDialog(this) == DialogResult.Cancel)
            {
                lock (m_lock_SetAllStatus)
                {
                    bSetAllStatus = true;
                }
                return false;
            }

            // At most one ErrorResult dialog is shown, for the first enabled camera whose
            // ConnectionStatus is not NoError, however many cameras failed.
            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.NoError)
                    {
                        ErrorResult e1 = new ErrorResult();
                        e1.ShowDialog(this);
                        break;
                    }
                }
            }

            // Each camera that ended with NoError may produce a message from CreateInfoMessage,
            // and empty strings are skipped. ClearDifferentContents runs for every enabled row,
            // whether or not its camera succeeded.
            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus == ConnectionStatus.NoError)
                    {
                        strMessage = myUserControl[i].CreateInfoMessage();
                        if (String.Compare(strMessage, "") != 0)
                        {
                            MessageBox.Show(this, strMessage, "Network Recorder", MessageBoxButtons.OK);
                        }
                    }

                    myUserControl[i].ClearDifferentContents();
                }
            }

            return true;
        }

        /// <summary>
        /// Thread-pool entry point. Any exception is caught so it does not end the process, and the
        /// dialog is closed then too.
        /// </summary>
        private void SendSetAll(object obj)
        {
            try
            {
                SetAll();

            }
            catch (Exception)
            {
                sending.ok_close();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. propertySet, propertyGet and the row refreshes are sent to
        /// the UI thread through Invoke, which blocks until they finish.
        /// </summary>
        private void SetAll()
        {
            // Clears a cancel left over from an earlier run, because only a cancel ever sets the
            // flag.
            bSetAllStatus = false;

            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    bool bStatus;

                    lock (m_lock_SetAllStatus)
                    {
                        bStatus = bSetAllStatus;
                    }

                    // Cancelされていない && Setボタンが有効
                    if (!bStatus && m_abSetRow[i])
                    {
                        // Invoke is synchronous, so the delegate sees the current i before the
                        // loop moves on. The row is copied into CameraManager before the camera
                        // save is called.
                        this.Invoke(new MethodInvoker(delegate { propertySet(i, false); }));

                        // retEnabled is read after propertySet, which may have set the slot's
                        // Enabled from it. A row that reports false skips the camera calls but
                        // still gets its Set button refreshed below.
                        if (myUserControl[i].retEnabled())
                        {
                            try
                            {
                                // Settings are read back only when the save reports success. The
                                // row is then compared, its supported items are refreshed and its
                                // fields are reloaded from CameraManager. Any exception skips the
                                // rest for this camera only, and the loop goes on.
                                if (ApplicationData.ApplicationData.CameraManager[i].SaveH264SettingsToCamera())
                                {
                                    ApplicationData.ApplicationData.CameraManager[i].LoadH264SettingsFromCamera();

                                    Thread.Sleep(500);

                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        myUserControl[i].CheckDifferentContents();

                                        this.SetSupportedItemsEnabled(i);

                                        propertyGet(i);
                                    }));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The delegate is bound to this row's instance when it is created, so it
                        // refreshes the Set button of camera i.
                        this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
                    }
                }
            }

            // Saved once after the loop, also when a cancel stopped it partway, so cameras already
            // processed keep their values.
            ApplicationData.ApplicationData.CameraManager.Save();
            this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));

            // Closes the Sending dialog, which lets SetAllButton_Click2 continue past ShowDialog.
            sending.ok_close();
        }

        /// <summary>
        /// Rows are filled from CameraManager on load, after the constructor has created them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ReloadCameraSetting();
        }

        /// <summary>
        /// 画面の文字を新しい設定で更新します。(外部より呼ばれます)
        /// </summary>
        public void ReloadText()
        {
            // Button font sizes are picked by the two-letter UI language. For example, Reload uses
            // 8 in Spanish and 9.75 otherwise.
            float s;
            string font = ApplicationData.ApplicationData.LocRM.GetString("Font");

            this.SuspendLayout();

            this.label1.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label1.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Resolution");
            this.label12.Font = new System.Drawing.Font(font, this.label12.Font.SizeInPoints, this.label12.Font.Style);
            this.label12.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Title_H264");

            this.label2.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label2.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CAMNo");
            this.label3.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label3.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle");
            this.label5.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label5.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Quality");
            this.label6.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label6.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Rate");
            this.label8.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label8.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.DFFC");
            this.label14.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label14.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.UniProtocol");
            this.label7.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular);
            this.label7.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Multicast");
            this.label_Audio.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio");

            // ReloadButton
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es")
                s = 8.0F;
            else
                s = 9.75F;

            this.ReloadButton.Font = new System.Drawing.Font(font, s, System.Drawing.FontStyle.Bold);
            this.ReloadButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Reload");

            // ViewCameraButton
            switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
            {
                // View Camera uses 8 for German, 8.25 for French, 9 for English and 9.75 for every
                // other language.
                case "de":
                    s = 8.0F;
                    break;
                case "fr":
                    s = 8.25F;
                    break;

                case "en":
                    s = 9.0F;
                    break;
                default:
                    s = 9.75F;
                    break;
            }
            this.ViewCameraButton.Font = new System.Drawing.Font(font, s, System.Drawing.FontStyle.Bold);
            this.ViewCameraButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.ViewCamera");

            // SetAllButton
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
                s = 8.25F;
            else
                s = 9.75F;

            // Set All keeps Arial rather than the localized font, and the regular style it has
            // while disabled.
            this.SetAllButton.Font = new System.Drawing.Font("Arial", s, System.Drawing.FontStyle.Regular);
            this.SetAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SetAll");
            this.CopyButton.Font = new System.Drawing.Font(font, this.CopyButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
            this.CopyButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Copy");
            this.PasteButton.Font = new System.Drawing.Font(font, this.PasteButton.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
            this.PasteButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Paste");

            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
                s = 8.25F;
            else
                s = this.PasteAllButton.Font.SizeInPoints;

            // Paste All keeps its current size except in German, where it becomes 8.25.
            this.PasteAllButton.Font = new System.Drawing.Font(font, s, System.Drawing.FontStyle.Bold);
            this.PasteAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("PasteAll");
            this.button5.Font = new System.Drawing.Font(font, this.button5.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
            this.button5.Text = ApplicationData.ApplicationData.LocRM.GetString("Close");

            // Only rows that exist are asked to refresh their own text.
            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                    myUserControl[i].ReloadText();
            }

            this.ResumeLayout(true);
        }

        /// <summary>
        /// 各カメラ(PreCameraSetting)の行が選択された時に呼ばれます。
        /// 選択されたカメラの行の背景色を変更し、それ以外の行の背景色を元に戻します。
        /// </summary>
        public void changeBackColor(object sender)
        {
            // Called by a row with itself as sender. The matching row becomes the selection and is
            // highlighted, every other row is reset, and View Camera becomes available. A sender
            // that matches no row leaves nIndex unchanged.
            int i = 0;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (myUserControl[i].Equals(sender))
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

            // Any row selection also silences the buzzer, as clicks on the panels do.
            ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
        }

        /// <summary>
        /// SetAllButtonを有効にします。
        /// </summary>
        public void ValidSetAllButton()
        {
            // Set All is enabled only when some row is pending. Its enabled look is bold, at 8.25
            // in German and 9.75 otherwise.
            if (enabledSetAllButton())
            {
                string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

                Font font = new Font("Arial", (lang == "de") ? 8.25f : 9.75f, System.Drawing.FontStyle.Bold);
                this.SetAllButton.Font = font;
                this.SetAllButton.Enabled = true;
            }
        }

        /// <summary>
        /// 有効なSetボタンがあればtrueを返します。
        /// なければSetAllButtonを無効にしてfalseを返します。
        /// </summary>
        public bool enabledSetAllButton()
        {
            // Stops at the first existing row whose askEnabledSetButton is true and leaves the
            // button as it is. Otherwise it disables Set All with the regular font, so this method
            // can disable but never enable.
            int i;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (myUserControl[i].askEnabledSetButton())
                    {
                        return true;
                    }
                }
            }

            string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            Font font = new Font("Arial", (lang == "de") ? 8.25f : 9.75f, System.Drawing.FontStyle.Regular);
            this.SetAllButton.Font = font;
            this.SetAllButton.Enabled = false;

            return false;
        }

        /// <summary>
        /// カメラに設定する設定項目(CameraManager)を受け取った値で設定します。
        /// re:  Reloadの値を設定する場合true、Setボタンを押して設定する場合はfalse。
        /// </summary>
        /// <param name="index">設定するカメラ番号(0～)</param>
        /// <param name="re">設定する値がReloadの値かSetボタン押したものか</param>
        public void propertySet(int index, bool re)
        {
            // Writes the row at index into CameraManager[index]. With re true, only
            // EnableAudioH264 and the Enabled and audio flags are written, and the camera settings
            // are left alone.
            bool bEnabled;
            bool bEnableAudioLiveRec;
            bool bEnableAudio;
            // The Camera* properties read myUserControl[nIndex], so nIndex is pointed at index for
            // the call and restored at the end.
            int nOldIndex = nIndex;

            nIndex = index;

            // Disabled slots are left untouched.
            if (ApplicationData.ApplicationData.CameraManager[index].Enabled)
            {
                // Captured before Enabled is cleared below. It comes from the row's retEnabled,
                // not from CameraManager. After the restore, a row that reports false leaves the
                // slot disabled, and later loops guarded by Enabled skip it.
                bEnabled = CameraEnabled;
                bEnableAudioLiveRec = ApplicationData.ApplicationData.CameraManager[index].EnableAudioLiveRec;
                bEnableAudio = ApplicationData.ApplicationData.CameraManager[index].EnableAudio;

                // Enabled and both audio flags are held false while the settings are written, and
                // put back afterwards.
                ApplicationData.ApplicationData.CameraManager[index].EnableAudioLiveRec = false;
                ApplicationData.ApplicationData.CameraManager[index].EnableAudio = false;
                ApplicationData.ApplicationData.CameraManager[index].Enabled = false;

                if (!re)
                {
                    ApplicationData.ApplicationData.CameraManager[nIndex].DFFCSet = CameraDFFCSet;
                    ApplicationData.ApplicationData.CameraManager[index].LiveResolutionH264 = CameraResolutionH264;
                    ApplicationData.ApplicationData.CameraManager[index].QualityH264 = CameraQualityH264;

                    // For VCC60ADR, the stored rate is the row value plus one when it is
                    // non-negative: row 2 is stored as 3. propertyGet subtracts one from positive
                    // stored values, so 3 reads back as 2, a stored 0 reads back as 0, and
                    // negative values pass through unchanged both ways.
                    if (ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel == CameraModel.VCC60ADR)
                    {
                        if (CameraRateH264 >= 0)
                            ApplicationData.ApplicationData.CameraManager[index].RateH264 = CameraRateH264 + 1;
                        else
                            ApplicationData.ApplicationData.CameraManager[index].RateH264 = CameraRateH264;
                    }
                    else
                        ApplicationData.ApplicationData.CameraManager[index].RateH264 = CameraRateH264;

                    ApplicationData.ApplicationData.CameraManager[nIndex].ProtocolH264 = CameraProtocolH264;
                    ApplicationData.ApplicationData.CameraManager[nIndex].MultiSetH264 = CameraMulticast;
                }

                // Written on both paths, including the Reload path.
                ApplicationData.ApplicationData.CameraManager[index].EnableAudioH264 = CameraEnableAudioH264;
                // Restores Enabled from the row and the audio flags as they were before.
                ApplicationData.ApplicationData.CameraManager[index].Enabled = bEnabled;
                ApplicationData.ApplicationData.CameraManager[index].EnableAudioLiveRec = bEnableAudioLiveRec;
                ApplicationData.ApplicationData.CameraManager[index].EnableAudio = bEnableAudio;
            }

            nIndex = nOldIndex;
        }

        /// <summary>
        /// カメラ設定項目(CameraManager)から新しい値を受け取ります。
        /// </summary>
        private void propertyGet()
        {
            // Refreshes every row from CameraManager. It walks nIndex itself through all slots so
            // the Camera* setters address each row in turn, then restores the previous selection.
            int oldIndex = nIndex;

            for (nIndex = 0; nIndex < myUserControl.Length; nIndex++)
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled && ApplicationData.ApplicationData.CameraManager[nIndex] != null)
                {
                    CameraEnableAudioH264 = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioH264;
                    CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
                    CameraDFFCSet = ApplicationData.ApplicationData.CameraManager[nIndex].DFFCSet;
                    CameraResolutionH264 = ApplicationData.ApplicationData.CameraManager[nIndex].LiveResolutionH264;
                    CameraQualityH264 = ApplicationData.ApplicationData.CameraManager[nIndex].QualityH264;

                    if (ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel == CameraModel.VCC60ADR)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[nIndex].RateH264 > 0)
                        {
                            CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264 - 1;
                        }
                        else
                            CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264;
                    }
                    else
                        CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264;

                    CameraProtocolH264 = ApplicationData.ApplicationData.CameraManager[nIndex].ProtocolH264;

                    // A camera whose RTP type is Multicast always shows multicast checked;
                    // otherwise MultiSetH264 decides.
                    if (ApplicationData.ApplicationData.CameraManager[nIndex].RtpSetH264 == RtpProtocolType.Multicast)
                        CameraMulticast = true;
                    else
                        CameraMulticast = ApplicationData.ApplicationData.CameraManager[nIndex].MultiSetH264;
                }
            }

            nIndex = oldIndex;
        }

        /// <summary>
        /// 各カメラ(PreCameraSetting)に対し、CameraManagerの値を受け取ります。
        /// 再表示時の値の更新、カメラ設定の取消時に使用されます。
        /// </summary>
        /// <param name="index">受け取るカメラ番号(0～)</param>
        public void propertyGet(int index)
        {
            // Single-slot form of propertyGet, used by the Set All and Reload workers after each
            // camera load. A null slot returns early with nIndex restored.
            int oldIndex = nIndex;

            nIndex = index;

            if (ApplicationData.ApplicationData.CameraManager[nIndex] == null)
            {
                nIndex = oldIndex;
                return;
            }

            if (ApplicationData.ApplicationData.CameraManager[index].Enabled)
            {
                CameraEnableAudioH264 = ApplicationData.ApplicationData.CameraManager[nIndex].EnableAudioH264;
                CameraTitle = ApplicationData.ApplicationData.CameraManager[nIndex].Title;
                CameraDFFCSet = ApplicationData.ApplicationData.CameraManager[nIndex].DFFCSet;
                CameraResolutionH264 = ApplicationData.ApplicationData.CameraManager[nIndex].LiveResolutionH264;
                CameraQualityH264 = ApplicationData.ApplicationData.CameraManager[nIndex].QualityH264;

                if (ApplicationData.ApplicationData.CameraManager[index].CameraModel == CameraModel.VCC60ADR)
                {
                    if (ApplicationData.ApplicationData.CameraManager[index].RateH264 > 0)
                    {
                        CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264 - 1;
                    }
                    else
                        CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264;
                }
                else
                    CameraRateH264 = ApplicationData.ApplicationData.CameraManager[nIndex].RateH264;

                CameraProtocolH264 = ApplicationData.ApplicationData.CameraManager[nIndex].ProtocolH264;

                if (ApplicationData.ApplicationData.CameraManager[nIndex].RtpSetH264 == RtpProtocolType.Multicast)
                    CameraMulticast = true;
                else
                    CameraMulticast = ApplicationData.ApplicationData.CameraManager[nIndex].MultiSetH264;
            }
            nIndex = oldIndex;
        }

        /// <summary>
        /// Copyボタンのクリック時に呼ばれます。(CopyButton_Click)
        /// </summary>
        private void CopyButton_Click(object sender, System.EventArgs e)
        {
            // Copies the selected row into buf. Paste and Paste All are enabled only once copyRow
            // returns true.
            bool bl = false;

            bl = myUserControl[nIndex].copyRow(ref buf);

            if (bl == true)
            {
                this.PasteButton.Enabled = true;
                this.PasteAllButton.Enabled = true;
            }
        }

        public void CopyButtonEnabled()
        {
            this.CopyButton.Enabled = true;
        }

        /// <summary>
        /// Holds the last copied row and is null until copyRow first assigns it.
        /// </summary>
        private CameraSettingBufferH264 buf;

        /// <summary>
        /// Pasteボタンのクリック時に呼ばれます。(PasteButton_Click)
        /// </summary>
        private void PasteButton_Click(object sender, System.EventArgs e)
        {
            // Pastes into the selected row only.
            myUserControl[nIndex].pasteRow(ref buf);
        }

        /// <summary>
        /// PasteAllボタンのクリック時に呼ばれます。(PasteAllButton_Click)
        /// </summary>
        private void PasteAllButton_Click(object sender, System.EventArgs e)
        {
            // Pastes into every existing row, including the one the values were copied from.
            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                    myUserControl[i].pasteRow(ref buf);
            }
        }

        /// <summary>
        /// Progress dialog of the current Reload run; the worker closes it through ok_close.
        /// </summary>
        private volatile Reading reading = null;

        /// <summary>
        /// Reloadボタンのクリック時に呼ばれます。(ReloadButton_Click)
        /// </summary>
        private void ReloadButton_Click(object sender, System.EventArgs e)
        {
            // Nothing is reloaded only when the loop reaches the last slot while it is enabled and
            // no enabled row's retEnabled was true. In every other case, the Reading dialog is
            // shown.
            int i;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (myUserControl[i].retEnabled())
                        break;

                    if (i == myUserControl.Length - 1)
                        return;
                }
            }

            reading = new Reading();

            // The Reading instance is passed as state, but ReloadStart ignores it and uses the
            // field.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ReloadStart), reading);

            // Unlike Set All, a cancel does not return early, so the loop below still reports
            // connection errors.
            if (reading.ShowDialog(this) == DialogResult.Cancel)
            {
                lock (m_lock_ReloadStatus)
                {
                    bReloadStatus = true;
                }
            }

            // At most one ErrorResult dialog appears, for the first enabled camera not in NoError.
            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.NoError)
                    {
                        ErrorResult e1 = new ErrorResult();
                        e1.ShowDialog(this);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Cancel flag of a Reload run. The UI thread writes it, and the worker reads it under
        /// m_lock_ReloadStatus.
        /// </summary>
        private volatile bool bReloadStatus = false;

        private object m_lock_ReloadStatus = new object();

        /// <summary>
        /// Thread-pool entry for Reload. An exception ends the run and closes the Reading dialog.
        /// </summary>
        private void ReloadStart(object obj)
        {
            try
            {
                ReloadSetting();
            }
            catch (Exception)
            {
                reading.ok_close();
            }
        }

        /// <summary>
        /// Worker side of Reload. While no cancel is raised, each enabled row that reports
        /// retEnabled has its camera settings loaded and is refreshed through Invoke.
        /// </summary>
        private void ReloadSetting()
        {
            bReloadStatus = false;

            for (int i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    bool bStatus;

                    lock (m_lock_ReloadStatus)
                    {
                        bStatus = bReloadStatus;
                    }
                    if (!bStatus && myUserControl[i].retEnabled())
                    {
                        // With re true, only the enable and audio flags are written, so the row's
                        // edited settings are not copied into CameraManager before the load.
                        this.Invoke(new MethodInvoker(delegate { propertySet(i, true); }));

                        try
                        {
                            // Unlike Set All, no save to the camera is called, and an exception
                            // skips only this camera.
                            ApplicationData.ApplicationData.CameraManager[i].LoadH264SettingsFromCamera();

                            Thread.Sleep(500);

                            this.Invoke(new MethodInvoker(delegate
                            {
                                SetSupportedItemsEnabled(i);

                                propertyGet(i);
                            }));
                        }
                        catch (Exception)
                        {
                        }

                        this.Invoke(new MethodInvoker(myUserControl[i].enabledSetButton));
                    }
                }
            }

            // Saved once after the loop, also after a cancel.
            ApplicationData.ApplicationData.CameraManager.Save();
            this.Invoke(new MethodInvoker(delegate { enabledSetAllButton(); }));

            if (reading != null)
                reading.ok_close();
        }

        /// <summary>
        /// 全設定を再読み込みします。
        /// </summary>
        public void Reload()
        {
            // Public refresh of all rows from CameraManager: supported items first, then values,
            // then each row's Set button. It also disables Set All, Copy, Paste, Paste All and Web
            // browser, and leaves the header check boxes as they are.
            this.SetSupportedItemsEnabled();

            propertyGet();

            int i = 0;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    myUserControl[i].enabledSetButton();
                }
            }

            this.SetAllButton.Enabled = false;
            this.PasteAllButton.Enabled = false;
            this.PasteButton.Enabled = false;
            this.CopyButton.Enabled = false;
            this.BrowserButton.Enabled = false;
        }

        /// <summary>
        /// カメラ設定画面を閉じてよいかの判定をします。
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            CheckValueChange();
        }

        /// <summary>
        /// カメラ設定画面を閉じてよいかの判定をします。(CheckValueChange)
        /// </summary>
        private int m_nEntryCount = 0;

        /// <summary>
        /// Decides whether the screen may close and leaves the answer in CloseCancel, where true
        /// means keep it open.
        /// </summary>
        public void CheckValueChange()
        {
            try
            {
                // A second call made while the first is still inside a dialog only vetoes the
                // close. The finally block decrements on every path, including this early return,
                // so the count goes back to zero.
                if (Interlocked.Increment(ref m_nEntryCount) > 1)
                {
                    m_CloseCancel = true;
                    return;
                }

                // With no pending row, closing is allowed without a prompt.
                m_CloseCancel = false;

                int i;
                bool bl = false;

                for (i = 0; i < myUserControl.Length; i++)
                {
                    if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                    {
                        if (myUserControl[i].askEnabledSetButton())
                        {
                            bl = true;
                            break;
                        }
                    }
                }

                if (bl)
                {
                    DialogResult result = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            // A Cancel in the Sending dialog keeps the screen open; camera errors
                            // do not.
                            if (!SetAllButton_Click2())
                            {
                                m_CloseCancel = true;
                                return;
                            }
                            // The Audio and Multicast header states are remembered for later
                            // restores; the DFFC header is not.
                            m_AllCheck = this.checkBox1.Checked;
                            m_AllAudioCheck = this.checkBox2.Checked;
                            break;
                        case DialogResult.No:
                            // Choosing No discards edits: every row is reloaded from CameraManager
                            // and its Set button refreshed.
                            this.SetSupportedItemsEnabled();

                            propertyGet();

                            // Restoring the header check boxes with m_bClose raised keeps their
                            // handlers from overwriting the rows just reloaded.
                            m_bClose = true;
                            this.checkBox1.Checked = m_AllCheck;
                            this.checkBox2.Checked = m_AllAudioCheck;
                            m_bClose = false;

                            for (i = 0; i < myUserControl.Length; i++)
                            {
                                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                                {
                                    myUserControl[i].enabledSetButton();
                                }
                            }

                            string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

                            Font font = new Font("Arial", ((lang == "de") ? 8.25f : 9.75f), System.Drawing.FontStyle.Regular);
                            this.SetAllButton.Font = font;
                            this.SetAllButton.Enabled = false;

                            break;
                        case DialogResult.Cancel:
                            m_CloseCancel = true;
                            return;
                    }
                }
            }
            finally
            {
                Interlocked.Decrement(ref m_nEntryCount);
            }
        }

        private bool m_CloseCancel;

        /// <summary>
        /// True after a call that vetoed closing. It is read after CheckValueChange returns.
        /// </summary>
        public bool CloseCancel
        {
            get { return m_CloseCancel; }
        }

        public bool CameraEnabled
        {
            // Reads retEnabled of the row at nIndex; propertySet uses it as the slot's new Enabled
            // value.
            get { return myUserControl[nIndex].retEnabled(); }
        }

        private bool SetFlg;

        public bool SetState
        {
            get { return SetFlg; }
            set { SetFlg = value; }
        }

        private bool m_AllCheck = false;

        /// <summary>
        /// As with every Camera* property, the getter reads the row at nIndex without checking the
        /// slot. The setter writes only when CameraManager[nIndex].Enabled is true.
        /// </summary>
        public bool CameraEnableAudioH264
        {
            get { return myUserControl[nIndex].EnableAudioH264; }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].EnableAudioH264 = value;
            }
        }

        private bool m_AllAudioCheck = false;

        public string CameraTitle
        {
            get { return myUserControl[nIndex].retCameraTitle(); }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].CameraTitleSet(value);
            }
        }

        public bool CameraDFFCSet
        {
            get { return myUserControl[nIndex].EnableDFFC; }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].EnableDFFC = value;
            }
        }
        
        public LiveRateH264 CameraRateH264
        {
            get { return myUserControl[nIndex].retRateH264(); }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].RateH264Set(value);
            }
        }

        public Quality CameraQualityH264
        {
            get { return myUserControl[nIndex].retQualityH264(); }
            set
            {
                // Quality is never written into the row for VMC6300R cameras.
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled &&
                    ApplicationData.ApplicationData.CameraManager[nIndex].CameraModel != CameraModel.VMC6300R)
                    myUserControl[nIndex].QualityH264Set(value);
            }
        }

        public int CameraResolutionH264
        {
            get { return myUserControl[nIndex].retResolutionH264(); }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].ResolutionH264Set(value);
            }
        }

        public ProtocolH264 CameraProtocolH264
        {
            get { return myUserControl[nIndex].retProtocolH264(); }
            set
            {
                // Protocol is not written into the row when the camera's RTP type is Multicast.
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled &&
                    ApplicationData.ApplicationData.CameraManager[nIndex].RtpSetH264 != RtpProtocolType.Multicast)
                    myUserControl[nIndex].ProtocolH264Set(value);
            }
        }

        public bool CameraMulticast
        {
            get { return myUserControl[nIndex].EnableMulticast; }
            set
            {
                if (ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                    myUserControl[nIndex].EnableMulticast = value;
            }
        }
        private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();

        private void ViewCameraButton_Click(object sender, System.EventArgs e)
        {
            // Returns without action for an out-of-range selection or a slot that is not enabled,
            // for example after propertySet set it from a row that reports false.
            if (-1 == nIndex || myUserControl.Length <= nIndex)
                return;

            if (!ApplicationData.ApplicationData.CameraManager[nIndex].Enabled)
                return;

            System.Net.IWebProxy proxy;

            // The proxy from OtherSettings is used only when the row's retProxy is true; otherwise
            // null is passed.
            if (true == myUserControl[nIndex].retProxy())
            {
                proxy = ApplicationData.ApplicationData.OtherSettings.Proxy;
            }
            else
            {
                proxy = null;
            }

            // Address and password are trimmed, and the viewer runs modally over this control.
            ViewCameraForm vcf = new ViewCameraForm(nIndex
                                                  , myUserControl[nIndex].retIPAddressOrURL().Trim()
                                                  , myUserControl[nIndex].retPort()
                                                  , myUserControl[nIndex].retCameraPassword().Trim()
                                                  , myUserControl[nIndex].retSSL()
                                                  , proxy
                                                    );
            vcf.ShowDialog(this);
        }

        /// <summary>
        /// Clicks on the title, header and button panels only silence the buzzer.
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

        public void ReloadCameraSetting()
        {                
            // Same refresh as Reload, but it also restores the Audio and Multicast header check
            // boxes without pushing them into rows. It leaves the Copy, Paste and Web browser
            // buttons as they are.
            this.SetSupportedItemsEnabled();

            propertyGet();

            Int32 i = 0;

            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    myUserControl[i].enabledSetButton();
                }
            }

            m_bClose = true;
            this.checkBox1.Checked = m_AllCheck;
            this.checkBox2.Checked = m_AllAudioCheck;
            m_bClose = false;
            
            string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            // Set All starts disabled, with its regular look, until ValidSetAllButton enables it.
            Font font = new Font("Arial", ((lang == "de") ? 8.25f : 9.75f), System.Drawing.FontStyle.Regular);
            this.SetAllButton.Font = font;
            this.SetAllButton.Enabled = false;
         }
        
        private void BrowserButton_Click(object sender, System.EventArgs e)
        {
            // Process.Start runs on this separate thread, so the UI thread does not wait for it.
            // IsBackground means the thread does not keep the process alive.
            Thread thread = new Thread(new ThreadStart(BrowserThread));
            thread.IsBackground = true;
            thread.Name = "BrowserThread";
            thread.Priority = ThreadPriority.AboveNormal;
            thread.Start();
        }

        private void BrowserThread()
        {
            string strAddress = myUserControl[nIndex].retIPAddressOrURL();
            string port = myUserControl[nIndex].retPort().ToString();
            string urltype = "http";
            if (true == myUserControl[nIndex].retSSL())
            {
                urltype = "https";
            }
            string url = String.Format("{0}://{1}:{2}/", urltype, strAddress, port);

            OpenCameraSetting(url);
        }

        public void BrowserButtonEnabled()
        {
            this.BrowserButton.Enabled = true;
        }

        private void OpenCameraSetting(string url)
        {
            try
            {
                // Opens the URL with the shell's default handler. Any failure shows the localized
                // connection error.
                // Mono 6.6 and later no longer hand an address on to xdg-open, so on Unix the program calls it.
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url);
                else Process.Start(url);
            }
            catch (Exception)
            {
                MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("ConnectError"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// カメラの対応状況を調べて、対応している機能はチェックボックスを有効に
        /// 対応していない機能はチェックボックスを無効にします。   
        /// </summary> 
        private void SetSupportedItemsEnabled()
        {
            int i = 0;

            // Refreshes supported items for every existing row, using the same three calls in the
            // same order as the single-row overload.
            for (i = 0; i < myUserControl.Length; i++)
            {
                if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
                {
                    myUserControl[i].SetComboBox4();
                    myUserControl[i].SetComboBox6();
                    myUserControl[i].SetH264SupportedItemsEnabled();
                }
            }
        }

        /// <summary>
        /// カメラの対応状況を調べて、対応している機能はチェックボックスを有効に
        /// 対応していない機能はチェックボックスを無効にします。   
        /// </summary> 
        public void SetSupportedItemsEnabled(int index)
        {
            // No Enabled check is made, so callers must pass an index that has a row, as the
            // workers do for enabled slots.
            myUserControl[index].SetComboBox4();
            myUserControl[index].SetComboBox6();
            myUserControl[index].SetH264SupportedItemsEnabled();
        }
    }
}
