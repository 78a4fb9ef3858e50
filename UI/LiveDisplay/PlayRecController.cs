/*
 * Runs a single-instance tool window that shows the selected viewport's time as text and on a time
 * scale, and sends Reverse, Pause, Play and Live clicks to the viewport selected in LiveDisplay2's
 * grid. The Instance getter builds a new form when there is none or the old one was disposed, and
 * closing only hides it. Controls start disabled. setAllControlEnable turns on the scale and the
 * three playback buttons only when ProductFlag is set, a viewport is selected and the current user
 * has Playback authority for its camera; Live needs only a selection. updateTime can be called
 * from any thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// 再生／録画コントローラ（選択中のビューポートの再生時刻を時刻目盛りで表示し、
	/// 目盛りのドラッグでその時刻から再生する）。単一インスタンスのフォーム。
	/// </summary>
	public sealed class PlayRecController : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared form, replaced by the Instance getter whenever it is null or disposed.
		/// </summary>
		private static PlayRecController _instance;

		private CustomControlBase.DynamicScale dynamicScale1;
		private System.Windows.Forms.Label lbl_Time;
		private System.Windows.Forms.Button btn_Play;
		private System.Windows.Forms.Button btn_Reverse;
		private System.Windows.Forms.Button btn_Pause;
		private System.Windows.Forms.Button btn_Live;

		private PlayRecController()
		{
			InitializeComponent();
			setAllControlDisable();
		}

		/// <summary>
		/// 共有のコントローラ。破棄されていれば作り直します。
		/// </summary>
		public static PlayRecController Instance
		{
			get
			{
				if (_instance == null || _instance.IsDisposed)
				{
					_instance = new PlayRecController();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 時刻目盛り（DragAndDropScale で再生開始時刻を通知する）
		/// </summary>
		public CustomControlBase.DynamicScale DynamicScale
		{
			get { return dynamicScale1; }
		}

		private void InitializeComponent()
		{
			this.dynamicScale1 = new CustomControlBase.DynamicScale();
			this.lbl_Time = new System.Windows.Forms.Label();
			this.btn_Play = new System.Windows.Forms.Button();
			this.btn_Reverse = new System.Windows.Forms.Button();
			this.btn_Pause = new System.Windows.Forms.Button();
			this.btn_Live = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lbl_Time.Location = new Point(8, 8);
			this.lbl_Time.Size = new Size(424, 20);
			this.lbl_Time.ForeColor = Color.White;
			this.lbl_Time.TextAlign = ContentAlignment.MiddleCenter;
			this.lbl_Time.Name = "lbl_Time";
			this.dynamicScale1.Location = new Point(8, 32);
			this.dynamicScale1.Size = new Size(424, 40);
			this.dynamicScale1.Name = "dynamicScale1";
			this.btn_Reverse.Location = new Point(8, 80);
			this.btn_Reverse.Size = new Size(100, 28);
			this.btn_Reverse.Text = "Reverse";
			this.btn_Reverse.Name = "btn_Reverse";
			this.btn_Reverse.Click += new EventHandler(this.btn_Reverse_Click);
			this.btn_Pause.Location = new Point(116, 80);
			this.btn_Pause.Size = new Size(100, 28);
			this.btn_Pause.Text = "Pause";
			this.btn_Pause.Name = "btn_Pause";
			this.btn_Pause.Click += new EventHandler(this.btn_Pause_Click);
			this.btn_Play.Location = new Point(224, 80);
			this.btn_Play.Size = new Size(100, 28);
			this.btn_Play.Text = "Play";
			this.btn_Play.Name = "btn_Play";
			this.btn_Play.Click += new EventHandler(this.btn_Play_Click);
			this.btn_Live.Location = new Point(332, 80);
			this.btn_Live.Size = new Size(100, 28);
			this.btn_Live.Text = "Live";
			this.btn_Live.Name = "btn_Live";
			this.btn_Live.Click += new EventHandler(this.btn_Live_Click);
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;
			this.dynamicScale1.ForeColor = Color.Black;
			this.ClientSize = new Size(440, 116);
			this.Controls.Add(this.lbl_Time);
			this.Controls.Add(this.dynamicScale1);
			this.Controls.Add(this.btn_Reverse);
			this.Controls.Add(this.btn_Pause);
			this.Controls.Add(this.btn_Play);
			this.Controls.Add(this.btn_Live);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "PlayRecController";
			this.Text = "Play/Rec controller";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 閉じても破棄せずに隠す（次の表示で同じインスタンスを使う）
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancelling the close keeps the form and its handle alive, so Instance goes on
			// returning this same object after the user closes it.
			e.Cancel = true;
			this.Hide();
		}

		/// <summary>
		/// 選択中のビューポートの時刻を表示します（ライブ時は現在時刻、再生時は記録時刻）。
		/// </summary>
		public void updateTime(DateTime time)
		{
			// BeginInvoke needs a window handle, so before the handle exists the label and scale
			// are set directly on the calling thread.
			if (this.IsHandleCreated && this.InvokeRequired)
			{
				// Queues the same call with the same time on the UI thread and returns without
				// waiting for it to run.
				this.BeginInvoke(new Action<DateTime>(this.updateTime), time);
				return;
			}
			this.lbl_Time.Text = time.ToString("yyyy/MM/dd HH:mm:ss");
			this.dynamicScale1.TimeScaleValue = time;
		}

		public void setAllControlEnable()
		{
			// 体験版（ProductFlag なし）では選択があっても何も有効にしない
			Viewport.Viewport selection = ApplicationData.ApplicationData.OtherSettings.ProductFlag ? SelectedViewport : null;
			bool playback = false;
			if (selection != null)
			{
				// Playback authority is looked up per camera, using the selected viewport's
				// CameraID as the index.
				playback = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback[selection.CameraID];
			}
			this.dynamicScale1.Enabled = playback;
			this.btn_Play.Enabled = playback;
			this.btn_Reverse.Enabled = playback;
			this.btn_Pause.Enabled = playback;
			this.btn_Live.Enabled = (selection != null);
		}

		public void setAllControlDisable()
		{
			this.dynamicScale1.Enabled = false;
			this.btn_Play.Enabled = false;
			this.btn_Reverse.Enabled = false;
			this.btn_Pause.Enabled = false;
			this.btn_Live.Enabled = false;
		}

		private static Viewport.Viewport SelectedViewport
		{
			get
			{
				// Null when LiveDisplay2 has no instance; each button handler then does nothing.
				if (LiveDisplay2.Instance == null)
				{
					return null;
				}
				return LiveDisplay2.Instance.ViewportGrid.Selection;
			}
		}

		private void btn_Play_Click(object sender, EventArgs e)
		{
			Viewport.Viewport selection = SelectedViewport;
			if (selection != null)
			{
				selection.StartPlayback();
			}
		}

		private void btn_Reverse_Click(object sender, EventArgs e)
		{
			Viewport.Viewport selection = SelectedViewport;
			if (selection != null)
			{
				selection.StartReversePlayback();
			}
		}

		private void btn_Pause_Click(object sender, EventArgs e)
		{
			Viewport.Viewport selection = SelectedViewport;
			if (selection != null)
			{
				selection.PausePlayback();
			}
		}

		private void btn_Live_Click(object sender, EventArgs e)
		{
			Viewport.Viewport selection = SelectedViewport;
			if (selection != null)
			{
				selection.ReturnToLiveView();
			}
		}
	}
}
