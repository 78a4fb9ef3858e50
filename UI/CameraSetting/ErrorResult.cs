/*
 * Lists each enabled camera whose connection status is not OK in a fixed dialog, and the list is
 * built once in the constructor from the application's camera manager. A camera index of -1 covers
 * every slot, and any other value shows only that one slot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// 通信エラー結果ダイアログ。有効なカメラのうち接続状態が正常でないものを、
	/// カメラ番号・タイトル・エラー内容（パスワード／通信）で一覧表示する。
	/// </summary>
	public class ErrorResult : Form
	{
		private Label label1;
		private ListBox listBox1;
		private Button btn_OK;

		/// <summary>
		/// 全カメラの結果を表示する。
		/// </summary>
		public ErrorResult() : this(-1)
		{
		}

		/// <summary>
		/// 指定カメラの結果を表示する（-1 は全カメラ）。
		/// </summary>
		public ErrorResult(int cameraIndex)
		{
			InitializeComponent();
			for (int i = 0; i < CameraManager.MaxCameraCount; i++)
			{
				if (cameraIndex >= 0 && i != cameraIndex)
				{
					continue;
				}
				Camera camera = ApplicationData.ApplicationData.CameraManager[i];
				if (!camera.Enabled || camera.ConnectionStatus == ConnectionStatus.CONNECTION_OK)
				{
					continue;
				}
				// Any status that is neither OK nor PASSWORD_ERROR is reported as a communication
				// error.
				string error = (camera.ConnectionStatus == ConnectionStatus.PASSWORD_ERROR) ? "Password error" : "Communication error";
				// Camera numbers are one-based and zero-padded, so slot 4 is shown as 005,
				// followed by the title, the host in brackets and the error text.
				this.listBox1.Items.Add(string.Format("{0:000}  {1}  ({2})  {3}", i + 1, camera.Title, camera.Host, error));
			}
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.listBox1 = new ListBox();
			this.btn_OK = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new Point(16, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(392, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "These cameras could not be reached:";
			// 
			// listBox1
			// 
			this.listBox1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBox1.Location = new Point(16, 36);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new Size(392, 160);
			this.listBox1.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = DialogResult.OK;
			this.btn_OK.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_OK.Location = new Point(168, 208);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(88, 24);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			// 
			// ErrorResult
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(424, 244);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorResult";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Network Recorder";
			this.ResumeLayout(false);
		}
	}
}
