/*
 * A license-entry dialog with four text boxes for a key split into four parts. Each box is limited
 * to 4 characters and moves focus to the next control once it is full. The OK and Cancel buttons
 * both only close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	public class Registration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.TextBox textBox_License1;
		private System.Windows.Forms.TextBox textBox_License2;
		private System.Windows.Forms.TextBox textBox_License3;
		private System.Windows.Forms.TextBox textBox_License4;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Registration()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.textBox_License1 = new System.Windows.Forms.TextBox();
			this.textBox_License2 = new System.Windows.Forms.TextBox();
			this.textBox_License3 = new System.Windows.Forms.TextBox();
			this.textBox_License4 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please enter your license key.";
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(104, 152);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(248, 152);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "CANCEL";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// textBox_License1
			// 
			this.textBox_License1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.textBox_License1.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBox_License1.Location = new System.Drawing.Point(80, 88);
			this.textBox_License1.MaxLength = 4;
			this.textBox_License1.Name = "textBox_License1";
			this.textBox_License1.Size = new System.Drawing.Size(56, 23);
			this.textBox_License1.TabIndex = 3;
			this.textBox_License1.Text = "";
			this.textBox_License1.TextChanged += new System.EventHandler(this.text_TextChanged);
			// 
			// textBox_License2
			// 
			this.textBox_License2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.textBox_License2.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBox_License2.Location = new System.Drawing.Point(152, 88);
			this.textBox_License2.MaxLength = 4;
			this.textBox_License2.Name = "textBox_License2";
			this.textBox_License2.Size = new System.Drawing.Size(56, 23);
			this.textBox_License2.TabIndex = 4;
			this.textBox_License2.Text = "";
			this.textBox_License2.TextChanged += new System.EventHandler(this.text_TextChanged);
			// 
			// textBox_License3
			// 
			this.textBox_License3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.textBox_License3.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBox_License3.Location = new System.Drawing.Point(224, 88);
			this.textBox_License3.MaxLength = 4;
			this.textBox_License3.Name = "textBox_License3";
			this.textBox_License3.Size = new System.Drawing.Size(56, 23);
			this.textBox_License3.TabIndex = 5;
			this.textBox_License3.Text = "";
			this.textBox_License3.TextChanged += new System.EventHandler(this.text_TextChanged);
			// 
			// textBox_License4
			// 
			this.textBox_License4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.textBox_License4.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBox_License4.Location = new System.Drawing.Point(296, 88);
			this.textBox_License4.MaxLength = 4;
			this.textBox_License4.Name = "textBox_License4";
			this.textBox_License4.Size = new System.Drawing.Size(56, 23);
			this.textBox_License4.TabIndex = 6;
			this.textBox_License4.Text = "";
			this.textBox_License4.TextChanged += new System.EventHandler(this.text_TextChanged);
			// 
			// Registration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(432, 214);
			this.Controls.Add(this.textBox_License4);
			this.Controls.Add(this.textBox_License3);
			this.Controls.Add(this.textBox_License2);
			this.Controls.Add(this.textBox_License1);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Registration";
			this.Text = "Registration";
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// OK does nothing with the entered text here; it closes the form exactly as Cancel
			// does.
			this.Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void text_TextChanged(object sender, System.EventArgs e)
		{
			// LenB counts Shift_JIS bytes rather than characters, so a full-width character counts
			// as 2. For example, "AB" plus one full-width character is 4 bytes and fills the box.
			int nLength = LenB( ((TextBox)sender).Text );
			int nMaxLength = (((TextBox)sender).MaxLength);

			// ProcessTabKey(true) moves focus forward in TabIndex order, so the boxes at 3 to 6
			// advance one after another.
			if( nLength >= nMaxLength )
			{
				// 入力が一定数入力されたら次のコンポーネントにキーを渡す
				this.ProcessTabKey(true);
			}
		}

		///////////////////////////////////////////////////////////////
		// 文字列からバイト数を返します。
		///////////////////////////////////////////////////////////////
		public static int LenB(string nTarget)
		{
			// Shift_JISのバイト数で数えます。
			return (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(nTarget));
		}
	}
}
