using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.StorageManagement
{
	/// <summary>
	/// 進捗状況フォーム. Shown modally while a worker thread copies (Backup/Restore, search copy,
	/// export). The worker closes it with ok_close (result OK) or Close (result Cancel), from any
	/// thread, even before the form is shown. Cancel raises CancelEventSend; the worker then ends
	/// and closes the form.
	/// </summary>
	public class ProcessingForm : System.Windows.Forms.Form
	{
		public delegate void CancelEventHandler();

		/// <summary>
		/// キャンセルボタン押下
		/// </summary>
		public event CancelEventHandler CancelEventSend;

		private Label lbl_Message;
		private ProgressBar progressBar1;
		private Button btn_Cancel;
		private Timer timer1;

		// Copy range and position as UTC file times, written by the worker thread.
		private long startTime = 0;
		private long endTime = 0;
		private long currentTime = 0;

		private readonly object closeLock = new object();
		private bool shown = false;
		private bool closeRequested = false;
		private DialogResult closeResult = DialogResult.Cancel;

		public ProcessingForm()
		{
			this.lbl_Message = new Label();
			this.progressBar1 = new ProgressBar();
			this.btn_Cancel = new Button();
			this.timer1 = new Timer();
			this.SuspendLayout();
			this.lbl_Message.Location = new Point(16, 16);
			this.lbl_Message.Size = new Size(300, 20);
			this.lbl_Message.Text = "Processing...";
			this.progressBar1.Location = new Point(16, 44);
			this.progressBar1.Size = new Size(300, 20);
			this.progressBar1.Minimum = 0;
			this.progressBar1.Maximum = 100;
			this.progressBar1.Style = ProgressBarStyle.Marquee;
			this.btn_Cancel.Location = new Point(120, 78);
			this.btn_Cancel.Size = new Size(92, 26);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
			this.timer1.Interval = 200;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			this.ClientSize = new Size(332, 116);
			this.Controls.Add(this.lbl_Message);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "ProcessingForm";
			this.Text = "Processing";
			this.ResumeLayout(false);
			// The worker may Invoke on this form (a message) before ShowDialog has put it up.
			this.CreateHandle();
		}

		/// <summary>
		/// Backup/Restore: Cancel stops the dialog's copy thread (Backup.copyCancel).
		/// </summary>
		public ProcessingForm(TALVATO.VASW50.NetworkRecorder.UI.Main.Backup backup) : this()
		{
			this.CancelEventSend += new CancelEventHandler(backup.copyCancel);
		}

		/// <summary>
		/// コピー範囲の設定 (UTC file times)
		/// </summary>
		public void SetCopyTime(long start, long end)
		{
			this.startTime = start;
			this.endTime = end;
			this.currentTime = start;
		}

		/// <summary>
		/// 現在のコピー位置 (UTC file time)
		/// </summary>
		public void SetCurrentCopyTime(long current)
		{
			this.currentTime = current;
		}

		/// <summary>
		/// Closes the form with DialogResult.OK (the copy succeeded).
		/// </summary>
		public void ok_close()
		{
			RequestClose(DialogResult.OK);
		}

		/// <summary>
		/// Closes the form with DialogResult.Cancel; callable from the worker thread.
		/// </summary>
		public new void Close()
		{
			RequestClose(DialogResult.Cancel);
		}

		private void RequestClose(DialogResult result)
		{
			lock (closeLock)
			{
				if (!shown)
				{
					// Not shown yet: OnShown closes it as soon as ShowDialog has put it up.
					closeRequested = true;
					closeResult = result;
					return;
				}
			}
			if (this.IsDisposed)
				return;
			try
			{
				this.BeginInvoke(new MethodInvoker(delegate { CloseNow(result); }));
			}
			catch (InvalidOperationException)
			{
				// The window is already gone.
			}
		}

		private void CloseNow(DialogResult result)
		{
			this.timer1.Stop();
			this.DialogResult = result;
			base.Close();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.timer1.Start();
			bool close;
			DialogResult result;
			lock (closeLock)
			{
				shown = true;
				close = closeRequested;
				result = closeResult;
			}
			if (close)
				CloseNow(result);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			long start = this.startTime, end = this.endTime, current = this.currentTime;
			if (end <= start)
				return;
			if (this.progressBar1.Style != ProgressBarStyle.Blocks)
				this.progressBar1.Style = ProgressBarStyle.Blocks;
			long value = (current - start) * 100 / (end - start);
			this.progressBar1.Value = (int)Math.Max(0, Math.Min(100, value));
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			this.btn_Cancel.Enabled = false;
			this.lbl_Message.Text = "Cancelling...";
			if (CancelEventSend != null)
				CancelEventSend();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.timer1.Dispose();
			base.Dispose(disposing);
		}
	}
}
