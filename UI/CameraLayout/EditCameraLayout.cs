/*
 * Dialog that asks how to apply a drag of one camera slot onto another, with Move preselected. The
 * caller reads RadioMove and RadioExchange on OK; when neither is checked, Cancel is the selected
 * choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraLayout
{
	/// <summary>
	/// スロットを別のスロットへドラッグしたときの確認：移動（コピー）／入れ替え／キャンセル。
	/// OK の処理は呼び出し側（UC_CameraLayout）が ButtonOK.Click に登録する。
	/// </summary>
	public class EditCameraLayout : Form
	{
		private Label label1;
		private RadioButton radioMove;
		private RadioButton radioExchange;
		private RadioButton radioCancel;
		private Button btn_OK;

		public EditCameraLayout(Label source, Label target)
		{
			InitializeComponent();
			// Camera 3 dropped on slot 5, which holds camera 7, reads CAM3  ->  slot 5 (CAM7).
			this.label1.Text = string.Format("CAM{0}  ->  slot {1} (CAM{2})", source.Text, target.Tag, target.Text);
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.radioMove = new RadioButton();
			this.radioExchange = new RadioButton();
			this.radioCancel = new RadioButton();
			this.btn_OK = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new Point(16, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(264, 20);
			this.label1.TabIndex = 0;
			// 
			// radioMove
			// 
			this.radioMove.Checked = true;
			this.radioMove.Location = new Point(24, 40);
			this.radioMove.Name = "radioMove";
			this.radioMove.Size = new Size(200, 22);
			this.radioMove.TabIndex = 1;
			this.radioMove.TabStop = true;
			this.radioMove.Text = "Move";
			// 
			// radioExchange
			// 
			this.radioExchange.Location = new Point(24, 64);
			this.radioExchange.Name = "radioExchange";
			this.radioExchange.Size = new Size(200, 22);
			this.radioExchange.TabIndex = 2;
			this.radioExchange.Text = "Exchange";
			// 
			// radioCancel
			// 
			this.radioCancel.Location = new Point(24, 88);
			this.radioCancel.Name = "radioCancel";
			this.radioCancel.Size = new Size(200, 22);
			this.radioCancel.TabIndex = 3;
			this.radioCancel.Text = "Cancel";
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new Point(104, 120);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(88, 24);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "OK";
			// 
			// EditCameraLayout
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(296, 156);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.radioCancel);
			this.Controls.Add(this.radioExchange);
			this.Controls.Add(this.radioMove);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditCameraLayout";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Camera layout";
			this.ResumeLayout(false);
		}

		public Button ButtonOK
		{
			get { return btn_OK; }
		}

		public RadioButton RadioMove
		{
			get { return radioMove; }
		}

		public RadioButton RadioExchange
		{
			get { return radioExchange; }
		}
	}
}
