/*
 * Shows a modal marquee dialog while a search runs. A 100 ms timer, started on Load, polls
 * SearchRunning and closes the dialog once it is false. Cancel stops the timer, calls searchCancel
 * and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// 検索中の表示（モーダル）。検索スレッドが終わると閉じ、キャンセルで検索を中止します。
	/// </summary>
	public class SearchingForm : System.Windows.Forms.Form
	{
		private SearchDisplayForm m_pSearchDisplayForm;
		private System.Windows.Forms.Label lbl_Searching;
		private System.Windows.Forms.ProgressBar prg_Searching;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Timer timer1;

		public SearchingForm(SearchDisplayForm searchDisplayForm)
		{
			m_pSearchDisplayForm = searchDisplayForm;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbl_Searching = new System.Windows.Forms.Label();
			this.prg_Searching = new System.Windows.Forms.ProgressBar();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			this.lbl_Searching.Location = new Point(12, 12);
			this.lbl_Searching.Size = new Size(256, 20);
			this.lbl_Searching.Text = "Searching...";
			this.lbl_Searching.Name = "lbl_Searching";
			this.prg_Searching.Location = new Point(12, 36);
			this.prg_Searching.Size = new Size(256, 16);
			this.prg_Searching.Style = ProgressBarStyle.Marquee;
			this.prg_Searching.Name = "prg_Searching";
			this.btn_Cancel.Location = new Point(96, 60);
			this.btn_Cancel.Size = new Size(88, 26);
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
			this.timer1.Interval = 100;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			this.ClientSize = new Size(280, 96);
			this.Controls.Add(this.lbl_Searching);
			this.Controls.Add(this.prg_Searching);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "SearchingForm";
			this.Text = "Search";
			this.Load += new EventHandler(this.SearchingForm_Load);
			this.ResumeLayout(false);
		}

		private void SearchingForm_Load(object sender, EventArgs e)
		{
			this.timer1.Start();
		}

		/// <summary>
		/// 検索スレッドが終わったら閉じる
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (!m_pSearchDisplayForm.SearchRunning)
			{
				// The timer is stopped before Close, so no further tick polls after the form
				// starts closing.
				this.timer1.Stop();
				this.Close();
			}
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			this.timer1.Stop();
			m_pSearchDisplayForm.searchCancel();
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.timer1.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
