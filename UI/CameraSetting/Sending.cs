/*
 * Shows a modal wait dialog that a worker thread closes through ok_close. The volatile flag covers
 * the case where the worker finishes before the dialog is shown: ok_close sets the flag, and
 * OnShown then posts the close itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// 「送信中」ダイアログ。呼び出し側は作業をスレッドプールに渡してから ShowDialog で待ち、
	/// 作業スレッドが ok_close を呼ぶと OK で閉じる。キャンセルボタンは Cancel を返す。
	/// </summary>
	public class Sending : Form
	{
		protected Label label1;
		private Button btn_Cancel;
		/// <summary>
		/// ok_close が表示前に呼ばれたときは、表示された直後に閉じる。
		/// </summary>
		private volatile bool m_bClosed = false;

		public Sending() : this(true)
		{
		}

		/// <param name="bCancel">キャンセルボタンを表示するかどうか</param>
		public Sending(bool bCancel)
		{
			InitializeComponent();
			this.btn_Cancel.Visible = bCancel;
			this.ControlBox = false;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.btn_Cancel = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(264, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Sending the settings. Please wait...";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_Cancel.Location = new Point(104, 64);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(88, 24);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			// 
			// Sending
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new Size(296, 100);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Sending";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Network Recorder";
			this.ResumeLayout(false);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (m_bClosed)
			{
				this.BeginInvoke(new MethodInvoker(CloseOK));
			}
		}

		/// <summary>
		/// 作業スレッドから呼ばれる。ダイアログを OK で閉じる。
		/// </summary>
		public void ok_close()
		{
			m_bClosed = true;
			try
			{
				// Without a handle, BeginInvoke cannot be used, so the flag alone carries the
				// request until OnShown.
				if (this.IsHandleCreated && !this.IsDisposed)
				{
					this.BeginInvoke(new MethodInvoker(CloseOK));
				}
			}
			catch (Exception)
			{
			}
		}

		private void CloseOK()
		{
			// The close is skipped while the form is not yet visible; in that case the flag set
			// earlier lets OnShown post it again.
			if (!this.IsDisposed && this.Visible)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
