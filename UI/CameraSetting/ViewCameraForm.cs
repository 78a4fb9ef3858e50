/*
 * Shows one still image from a camera in a fixed dialog titled with its one-based number, so index
 * 0 gives CAM001. The image is fetched once, synchronously, while the form loads.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// カメラ画像確認ダイアログ。入力中の接続情報で ViewCameraCls から一枚取得して表示する。
	/// 取得できないときは ViewCameraCls が返す通信エラー／パスワードエラー画像を表示する。
	/// </summary>
	public class ViewCameraForm : Form
	{
		private PictureBox pictureBox1;
		private Button btn_Close;
		private ViewCameraCls m_pViewCamera;

		public ViewCameraForm(int index, string host, int port, string password, bool ssl, IWebProxy proxy)
		{
			InitializeComponent();
			this.Text = string.Format("CAM{0:000}", index + 1);
			m_pViewCamera = new ViewCameraCls(host, port, password, ssl, proxy);
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.btn_Close = new Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = Color.Black;
			this.pictureBox1.Location = new Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(640, 480);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// btn_Close
			// 
			this.btn_Close.DialogResult = DialogResult.Cancel;
			this.btn_Close.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_Close.Location = new Point(560, 496);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new Size(88, 24);
			this.btn_Close.TabIndex = 1;
			this.btn_Close.Text = "Close";
			// 
			// ViewCameraForm
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.CancelButton = this.btn_Close;
			this.ClientSize = new Size(656, 528);
			this.Controls.Add(this.btn_Close);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewCameraForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Cursor current = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// The fetch blocks the UI thread, so a wait cursor is shown and restored in
				// finally even if the fetch throws.
				this.pictureBox1.Image = m_pViewCamera.ViewGetOneImage();
			}
			finally
			{
				this.Cursor = current;
			}
		}
	}
}
