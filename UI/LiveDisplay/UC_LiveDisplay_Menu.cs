/*
 * Lays out a strip of 40-pixel picture buttons, each with generated normal, pressed and disabled
 * bitmaps, plus a page label, an interval selector and a volume bar. Other code wires up most
 * buttons through the exposed properties; this control itself handles sound, talk and volume.
 * Sound lends one shared PlaySound to the selected viewport; Talk starts a SoundCapture using the
 * selected camera's PC-to-camera audio rate and bit count and disposes it when talk goes off. A
 * SoundManager is created when the handle first appears, and its StateChanged event keeps the
 * volume bar in step. Callers tell the menu about selection changes through
 * SetSoundButtonSelection and SetSoundButtonNoSelection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// ライブ表示のメニュー（分割、ページ送り／戻し、シーケンス、全ライブ、全画面、印刷、
	/// カメラ操作、再生／録画、音声、通話、音量、アラーム）。
	/// ボタンの処理は LiveDisplay2 と Form_Main が登録します。音声・通話・音量はここで扱います。
	/// </summary>
	public class UC_LiveDisplay_Menu : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The strip is BUTTON_SIZE + 8 pixels high, and each control is centred vertically in it.
		/// </summary>
		private const int BUTTON_SIZE = 40;

		private PictureBoxEX buttonDivision;
		private PictureBoxEX buttonReturn;
		private System.Windows.Forms.Label textPage;
		private PictureBoxEX buttonSend;
		private PictureBoxEX buttonSequential;
		private System.Windows.Forms.DomainUpDown sequentialUpDown;
		private PictureBoxEX buttonLiveAll;
		private PictureBoxEX buttonFullScreen;
		public PictureBoxEX buttonPrint;
		public PictureBoxEX btnOpenCam;
		public PictureBoxEX btnOpenPlayRec;
		private PictureBoxEX buttonSound;
		private PictureBoxEX buttonTalk;
		private System.Windows.Forms.TrackBar trackVolume;
		private PictureBoxEX buttonAlarm;

		private bool m_bTalk = false;
		private bool m_bSound = false;
		/// <summary>
		/// Matches the selector's initial item, index 5, which reads "5".
		/// </summary>
		private int m_nSequentialTime = 5;
		private SoundManager m_pSoundManager = null;
		private Viewport.PlaySound m_pPlaySound = null;
		private Viewport.Viewport m_pSoundViewport = null;
		private Main.SoundCapture m_pSoundCapture = null;

		public UC_LiveDisplay_Menu()
		{
			InitializeComponent();
			// Draws the initial 2 by 2 grid on the division button.
			DivisionBitmap = 4;
		}

		/// <summary>
		/// Controls are placed left to right in the order array, 4 pixels apart, and the final x
		/// becomes the strip's width. The vertical offset is (48 - height) / 2, so 40-pixel buttons
		/// sit at y 4 and 24-pixel controls at y 12.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonDivision = NewButton("buttonDivision", "");
			this.buttonReturn = NewButton("buttonReturn", "<");
			this.textPage = new System.Windows.Forms.Label();
			this.buttonSend = NewButton("buttonSend", ">");
			this.buttonSequential = NewButton("buttonSequential", "SEQ");
			this.sequentialUpDown = new System.Windows.Forms.DomainUpDown();
			this.buttonLiveAll = NewButton("buttonLiveAll", "LIVE");
			this.buttonFullScreen = NewButton("buttonFullScreen", "FULL");
			this.buttonPrint = NewButton("buttonPrint", "PRN");
			this.btnOpenCam = NewButton("btnOpenCam", "PTZ");
			this.btnOpenPlayRec = NewButton("btnOpenPlayRec", "P/R");
			this.buttonSound = NewButton("buttonSound", "SND");
			this.buttonTalk = NewButton("buttonTalk", "TALK");
			this.trackVolume = new System.Windows.Forms.TrackBar();
			this.buttonAlarm = NewButton("buttonAlarm", "ALM");
			this.SuspendLayout();

			this.textPage.Name = "textPage";
			this.textPage.BackColor = Color.Black;
			this.textPage.ForeColor = Color.White;
			this.textPage.TextAlign = ContentAlignment.MiddleCenter;
			this.textPage.Size = new Size(64, 24);
			this.textPage.Text = "1";

			this.sequentialUpDown.Name = "sequentialUpDown";
			this.sequentialUpDown.Items.AddRange(new object[] { "60", "30", "20", "15", "10", "5" });
			this.sequentialUpDown.ReadOnly = true;
			this.sequentialUpDown.Size = new Size(48, 24);
			this.sequentialUpDown.SelectedIndex = 5;
			this.sequentialUpDown.SelectedItemChanged += new EventHandler(this.sequentialUpDown_SelectedItemChanged);

			this.trackVolume.Name = "trackVolume";
			this.trackVolume.Minimum = 0;
			this.trackVolume.Maximum = 0xFFFF;
			this.trackVolume.TickStyle = TickStyle.None;
			this.trackVolume.Size = new Size(96, 24);
			this.trackVolume.Enabled = false;
			this.trackVolume.Scroll += new EventHandler(this.trackVolume_Scroll);

			this.buttonSound.Click += new EventHandler(this.buttonSound_Click);
			this.buttonTalk.Click += new EventHandler(this.buttonTalk_Click);
			this.buttonSound.Enabled = false;
			this.buttonTalk.Enabled = false;

			// 左から順に並べる
			int x = 4;
			Control[] order = new Control[] {
				buttonDivision, buttonReturn, textPage, buttonSend, buttonSequential, sequentialUpDown,
				buttonLiveAll, buttonFullScreen, buttonPrint, btnOpenCam, btnOpenPlayRec,
				buttonSound, buttonTalk, trackVolume, buttonAlarm };
			foreach (Control c in order)
			{
				c.Location = new Point(x, (BUTTON_SIZE + 8 - c.Height) / 2);
				x += c.Width + 4;
				this.Controls.Add(c);
			}
			this.BackColor = Color.FromArgb(180, 180, 180);
			this.Name = "UC_LiveDisplay_Menu";
			this.Size = new Size(x, BUTTON_SIZE + 8);
			this.ResumeLayout(false);
		}

		#region ボタン

		public PictureBoxEX ButtonDivision { get { return buttonDivision; } }
		public PictureBoxEX ButtonReturn { get { return buttonReturn; } }
		public PictureBoxEX ButtonSend { get { return buttonSend; } }
		public PictureBoxEX ButtonSequential { get { return buttonSequential; } }
		public DomainUpDown SequentialUpDown { get { return sequentialUpDown; } }
		public PictureBoxEX ButtonLiveAll { get { return buttonLiveAll; } }
		public PictureBoxEX ButtonFullScreen { get { return buttonFullScreen; } }
		public PictureBoxEX ButtonAlarm { get { return buttonAlarm; } }
		public Label TextPage { get { return textPage; } }

		#endregion

		/// <summary>
		/// 分割ボタンの絵（1/4/9/16）
		/// </summary>
		public int DivisionBitmap
		{
			set
			{
				// The grid side is the rounded square root: 4 gives 2, 9 gives 3, 16 gives 4, 6
				// gives 2, and values below 1 are treated as 1.
				int n = (int)Math.Round(Math.Sqrt(Math.Max(1, value)));
				buttonDivision.NormalImage = MakeGridImage(n, Color.SteelBlue);
				buttonDivision.PressedImage = MakeGridImage(n, Color.DarkOrange);
				buttonDivision.DisableImage = MakeGridImage(n, Color.Gray);
			}
		}

		/// <summary>
		/// シーケンスの切替時間（秒）
		/// </summary>
		public int SequentialTime
		{
			get { return m_nSequentialTime; }
		}

		/// <summary>
		/// シーケンスボタンの押下表示を切り替える
		/// </summary>
		public void DoSequential()
		{
			// Only flips the pressed image; the sequence itself is run elsewhere.
			buttonSequential.PressedFlg = !buttonSequential.PressedFlg;
		}

		/// <summary>
		/// 通話（PC→カメラ音声）のオン／オフ
		/// </summary>
		public bool Talk
		{
			get { return m_bTalk; }
			set
			{
				m_bTalk = value;
				buttonTalk.PressedFlg = value;
				// With no viewport selected, turning talk on changes only the flag and the button
				// image.
				SetSoundCapture(value);
			}
		}

		/// <summary>
		/// 選択カメラの音声出力のオン／オフ
		/// </summary>
		public bool Sound
		{
			get { return m_bSound; }
			set
			{
				m_bSound = value;
				buttonSound.PressedFlg = value;
				SetSoundViewport((value && LiveDisplay2.Instance != null) ? LiveDisplay2.Instance.ViewportGrid.Selection : null);
			}
		}

		public void TalkOff()
		{
			Talk = false;
		}

		/// <summary>
		/// 選択中のカメラとユーザーの通話権限で音声ボタンを有効にする
		/// </summary>
		public void SetSoundButtonSelection()
		{
			Viewport.Viewport selection = (LiveDisplay2.Instance == null) ? null : LiveDisplay2.Instance.ViewportGrid.Selection;
			if (selection == null)
			{
				SetSoundButtonNoSelection();
				return;
			}
			// Talk authority is per camera. Without it the talk button is disabled and any running
			// talk is stopped.
			bool talk = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Talk[selection.CameraID];
			buttonSound.Enabled = true;
			buttonTalk.Enabled = talk;
			if (!talk)
			{
				TalkOff();
			}
			// Moves sound output to the newly selected viewport when sound is on.
			SetSoundViewport(m_bSound ? selection : null);
			SetVolumeEnable();
		}

		public void SetSoundButtonNoSelection()
		{
			TalkOff();
			SetSoundViewport(null);
			buttonSound.Enabled = false;
			buttonTalk.Enabled = false;
			trackVolume.Enabled = false;
		}

		#region 音声

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (m_pSoundManager == null)
			{
				// ミキサーが無い時は SoundManager 自身が破棄状態になり、音量は無効のまま
				m_pSoundManager = new SoundManager(this);
				m_pSoundManager.StateChanged += new SoundManager.StateChangedEventHandler(this.soundManager_StateChanged);
				// Called once right away so the bar shows the current volume.
				soundManager_StateChanged(m_pSoundManager);
			}
		}

		/// <summary>
		/// 音声オンの選択カメラのスロットだけに PlaySound を渡す（最初に使う時に作る）
		/// </summary>
		private void SetSoundViewport(Viewport.Viewport target)
		{
			// The previous viewport loses PlaySound before the new one gets it, so at most one
			// viewport holds it.
			if (target == m_pSoundViewport) return;
			if (m_pSoundViewport != null)
			{
				m_pSoundViewport.PlaySound = null;
			}
			if (target != null)
			{
				if (m_pPlaySound == null)
				{
					// Created on first use and reused for later viewports; Dispose releases it.
					m_pPlaySound = new Viewport.PlaySound(this);
				}
				target.PlaySound = m_pPlaySound;
			}
			m_pSoundViewport = target;
		}

		/// <summary>
		/// 通話中だけマイクを録音する（選択カメラの PC→カメラ音声形式で）。送信は SoundCapture が選択カメラへ行う
		/// </summary>
		private void SetSoundCapture(bool talk)
		{
			Viewport.Viewport selection = (LiveDisplay2.Instance == null) ? null : LiveDisplay2.Instance.ViewportGrid.Selection;
			// An existing capture is kept as it is; a new one is made only when none exists.
			if (talk && m_pSoundCapture == null && selection != null)
			{
				CameraManagement.Camera camera = ApplicationData.ApplicationData.CameraManager[selection.CameraID];
				m_pSoundCapture = new Main.SoundCapture(LiveDisplay2.Instance.ViewportGrid, camera.PC2CameraAudioHz, camera.PC2CameraAudioBitNum);
				m_pSoundCapture.StartCapture();
			}
			else if (!talk && m_pSoundCapture != null)
			{
				m_pSoundCapture.Dispose();
				m_pSoundCapture = null;
			}
		}

		private void SetVolumeEnable()
		{
			trackVolume.Enabled = (m_pSoundManager != null) && !m_pSoundManager.IsDisposed;
		}

		private void soundManager_StateChanged(SoundManager soundManager)
		{
			if (!soundManager.IsDisposed)
			{
				// Clamped to the bar's range of 0 to 0xFFFF.
				trackVolume.Value = Math.Max(trackVolume.Minimum, Math.Min(trackVolume.Maximum, soundManager.Volume));
			}
		}

		private void trackVolume_Scroll(object sender, EventArgs e)
		{
			if (m_pSoundManager != null && !m_pSoundManager.IsDisposed)
			{
				m_pSoundManager.Volume = trackVolume.Value;
				// Volume 0 also mutes, and any other value unmutes.
				m_pSoundManager.Mute = (trackVolume.Value == 0);
			}
		}

		private void buttonSound_Click(object sender, EventArgs e)
		{
			Sound = !Sound;
		}

		private void buttonTalk_Click(object sender, EventArgs e)
		{
			Talk = !Talk;
		}

		#endregion

		private void sequentialUpDown_SelectedItemChanged(object sender, EventArgs e)
		{
			int sec;
			// Reads the displayed item text; all items are positive whole seconds.
			if (int.TryParse(sequentialUpDown.Text, out sec) && sec > 0)
			{
				m_nSequentialTime = sec;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The SoundManager is released first, then the capture; the PlaySound is detached from
			// its viewport before it is disposed.
			if (disposing && m_pSoundManager != null)
			{
				m_pSoundManager.Dispose();
				m_pSoundManager = null;
			}
			if (disposing)
			{
				SetSoundCapture(false);
			}
			if (disposing && m_pPlaySound != null)
			{
				SetSoundViewport(null);
				m_pPlaySound.Dispose();
				m_pPlaySound = null;
			}
			base.Dispose(disposing);
		}

		#region ボタンの絵

		private static PictureBoxEX NewButton(string name, string caption)
		{
			PictureBoxEX button = new PictureBoxEX();
			button.Name = name;
			button.Size = new Size(BUTTON_SIZE, BUTTON_SIZE);
			button.Penetration = true;
			button.NormalImage = MakeImage(caption, Color.SteelBlue);
			button.PressedImage = MakeImage(caption, Color.DarkOrange);
			button.DisableImage = MakeImage(caption, Color.Gray);
			return button;
		}

		/// <summary>
		/// 角(0,0)を透過色にしたボタンの絵
		/// </summary>
		private static Bitmap MakeImage(string caption, Color face)
		{
			Bitmap bmp = new Bitmap(BUTTON_SIZE, BUTTON_SIZE);
			using (Graphics g = Graphics.FromImage(bmp))
			using (SolidBrush brush = new SolidBrush(face))
			using (Font font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
			{
				// The whole bitmap is filled with magenta first, and only a 2-pixel border keeps
				// that colour, so corner (0,0) is magenta.
				g.Clear(Color.Magenta);
				g.FillRectangle(brush, 2, 2, BUTTON_SIZE - 4, BUTTON_SIZE - 4);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString(caption, font, Brushes.White, new RectangleF(0, 0, BUTTON_SIZE, BUTTON_SIZE), sf);
			}
			return bmp;
		}

		private static Bitmap MakeGridImage(int n, Color face)
		{
			Bitmap bmp = MakeImage("", face);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// The grid sits 6 pixels in from each edge, so each cell is 28 / n pixels (14 for
				// n = 2); n + 1 lines are drawn in each direction.
				float cell = (BUTTON_SIZE - 12) / (float)n;
				for (int i = 0; i <= n; i++)
				{
					g.DrawLine(Pens.White, 6 + i * cell, 6, 6 + i * cell, BUTTON_SIZE - 6);
					g.DrawLine(Pens.White, 6, 6 + i * cell, BUTTON_SIZE - 6, 6 + i * cell);
				}
			}
			return bmp;
		}

		#endregion
	}
}
