using System;
using System.Drawing;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraLayout
{
	/// <summary>
	/// カメラ配置設定画面。左にカメラ一覧、右に 128 スロット（16 スロット × 8 ページ、
	/// ページごとにテスト表示ボタン）、下に分割タイプと Cancel / Default / Set。
	/// </summary>
	public partial class UC_CameraLayout : System.Windows.Forms.UserControl
	{
		private const int SlotCount = 128;
		private const int SlotsPerPage = 16;

		private Label[] allCamera = new Label[SlotCount];
		private ListView listView1;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private Label selectLabel1;
		private Label selectLabel2;
		private EditCameraLayout editCameraLayout;
		/// <summary>
		/// スロット同士のドラッグの結果：0 なし、1 移動（コピー）、2 入れ替え
		/// </summary>
		private int isCopyMode = 0;
		private int m_nEntryCount = 0;
		private bool initializeFlg = false;

		private Panel pnl_Base;
		private Panel panel140;
		private PictureBox pictureBox1;
		private Panel pnl_Quad1;
		private Panel pnl_Quad2;
		private Label lbl_Page1;
		private Label lbl_Page2;
		private Label lbl_Page3;
		private Label lbl_Page4;
		private Label lbl_Page5;
		private Label lbl_Page6;
		private Label lbl_Page7;
		private Label label129;
		private Label label130;
		private Label label131;
		private Button btn_Test1;
		private Button btn_Test2;
		private Button btn_Test3;
		private Button btn_Test4;
		private Button btn_Test5;
		private Button btn_Test6;
		private Button btn_Test7;
		private Button btn_Test8;
		private Button btn_Cancel;
		private Button btn_Default;
		private Button btn_Set;
		private TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu uC_BaseMenu1;

		public UC_CameraLayout()
		{
			InitializeComponent();
			initialize();
		}

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.uC_BaseMenu1 = new TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu();
			this.pnl_Base = new Panel();
			this.listView1 = new ListView();
			this.pictureBox1 = new PictureBox();
			this.panel140 = new Panel();
			this.lbl_Page1 = new Label();
			this.lbl_Page2 = new Label();
			this.lbl_Page3 = new Label();
			this.lbl_Page4 = new Label();
			this.lbl_Page5 = new Label();
			this.lbl_Page6 = new Label();
			this.lbl_Page7 = new Label();
			this.label129 = new Label();
			this.label130 = new Label();
			this.label131 = new Label();
			this.btn_Test1 = new Button();
			this.btn_Test2 = new Button();
			this.btn_Test3 = new Button();
			this.btn_Test4 = new Button();
			this.btn_Test5 = new Button();
			this.btn_Test6 = new Button();
			this.btn_Test7 = new Button();
			this.btn_Test8 = new Button();
			this.radioButton1 = new RadioButton();
			this.radioButton2 = new RadioButton();
			this.pnl_Quad1 = new Panel();
			this.pnl_Quad2 = new Panel();
			this.btn_Cancel = new Button();
			this.btn_Default = new Button();
			this.btn_Set = new Button();
			this.pnl_Base.SuspendLayout();
			this.panel140.SuspendLayout();
			this.SuspendLayout();
			// 
			// uC_BaseMenu1
			// 
			this.uC_BaseMenu1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.uC_BaseMenu1.Location = new System.Drawing.Point(0, 0);
			this.uC_BaseMenu1.Name = "uC_BaseMenu1";
			this.uC_BaseMenu1.Size = new System.Drawing.Size(1016, 30);
			this.uC_BaseMenu1.TabIndex = 0;
			// 
			// pnl_Base
			// 
			this.pnl_Base.BackColor = System.Drawing.Color.Black;
			this.pnl_Base.Controls.Add(this.listView1);
			this.pnl_Base.Controls.Add(this.pictureBox1);
			this.pnl_Base.Controls.Add(this.panel140);
			this.pnl_Base.Controls.Add(this.radioButton1);
			this.pnl_Base.Controls.Add(this.pnl_Quad1);
			this.pnl_Base.Controls.Add(this.radioButton2);
			this.pnl_Base.Controls.Add(this.pnl_Quad2);
			this.pnl_Base.Controls.Add(this.btn_Cancel);
			this.pnl_Base.Controls.Add(this.btn_Default);
			this.pnl_Base.Controls.Add(this.btn_Set);
			this.pnl_Base.Location = new System.Drawing.Point(0, 30);
			this.pnl_Base.Name = "pnl_Base";
			this.pnl_Base.Size = new System.Drawing.Size(1024, 684);
			this.pnl_Base.TabIndex = 1;
			this.pnl_Base.Click += new System.EventHandler(this.pnl_Base_Click);
			// 
			// listView1
			// 
			this.listView1.AllowDrop = true;
			this.listView1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(8, 8);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(300, 664);
			this.listView1.TabIndex = 0;
			this.listView1.View = View.Details;
			this.listView1.ItemDrag += new ItemDragEventHandler(this.listView1_ItemDrag);
			this.listView1.DragEnter += new DragEventHandler(this.listView1_DragEnter);
			this.listView1.DragDrop += new DragEventHandler(this.listView1_DragDrop);
			this.listView1.Click += new System.EventHandler(this.listView1_Click);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// pictureBox1 (arrow from the list to the slots)
			// 
			this.pictureBox1.Location = new System.Drawing.Point(314, 300);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 20);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox_Paint);
			// 
			// panel140 (slots)
			// 
			this.panel140.AllowDrop = true;
			this.panel140.BackColor = System.Drawing.Color.Black;
			this.panel140.Location = new System.Drawing.Point(352, 8);
			this.panel140.Name = "panel140";
			this.panel140.Size = new System.Drawing.Size(664, 560);
			this.panel140.TabIndex = 2;
			this.panel140.DragEnter += new DragEventHandler(this.panel140_DragEnter);
			Label[] pageLabels = { lbl_Page1, lbl_Page2, lbl_Page3, lbl_Page4, lbl_Page5, lbl_Page6, lbl_Page7, label129 };
			Button[] testButtons = { btn_Test1, btn_Test2, btn_Test3, btn_Test4, btn_Test5, btn_Test6, btn_Test7, btn_Test8 };
			for (int page = 0; page < pageLabels.Length; page++)
			{
				int left = (page % 4) * 166;
				int top = (page / 4) * 276;
				pageLabels[page].ForeColor = System.Drawing.Color.White;
				pageLabels[page].Location = new System.Drawing.Point(left, top);
				pageLabels[page].Name = (page < 7) ? "lbl_Page" + (page + 1) : "label129";
				pageLabels[page].Size = new System.Drawing.Size(160, 18);
				pageLabels[page].Text = "Page" + (page + 1);
				this.panel140.Controls.Add(pageLabels[page]);
				for (int k = 0; k < SlotsPerPage; k++)
				{
					int i = page * SlotsPerPage + k;
					Label slot = new Label();
					slot.AllowDrop = true;
					slot.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
					slot.BorderStyle = BorderStyle.FixedSingle;
					slot.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					slot.ForeColor = System.Drawing.Color.White;
					slot.Location = new System.Drawing.Point(left + (k % 4) * 40, top + 20 + (k / 4) * 48);
					slot.Name = "lbl_Camera" + (i + 1);
					slot.Size = new System.Drawing.Size(38, 46);
					slot.Tag = (i + 1).ToString();
					slot.Text = string.Format("{0:D3}", i + 1);
					slot.TextAlign = ContentAlignment.MiddleCenter;
					slot.DragEnter += new DragEventHandler(this.label_DragEnter);
					slot.DragDrop += new DragEventHandler(this.label_DragDrop);
					slot.MouseDown += new MouseEventHandler(this.label_MouseDown);
					this.allCamera[i] = slot;
					this.panel140.Controls.Add(slot);
				}
				testButtons[page].BackColor = System.Drawing.Color.White;
				testButtons[page].Location = new System.Drawing.Point(left, top + 216);
				testButtons[page].Name = "btn_Test" + (page + 1);
				testButtons[page].Size = new System.Drawing.Size(158, 24);
				testButtons[page].Text = "No." + (page + 1);
				this.panel140.Controls.Add(testButtons[page]);
			}
			// 
			// label130, label131 (Page9, Page10: 128 slots fill eight pages, so these stay hidden)
			// 
			this.label130.Name = "label130";
			this.label130.Text = "Page9";
			this.label130.Visible = false;
			this.label131.Name = "label131";
			this.label131.Text = "Page10";
			this.label131.Visible = false;
			this.panel140.Controls.Add(this.label130);
			this.panel140.Controls.Add(this.label131);
			// 
			// radioButton1 / pnl_Quad1 (4CH division: 2x2 blocks of the 4x4 page)
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.ForeColor = System.Drawing.Color.White;
			this.radioButton1.Location = new System.Drawing.Point(352, 584);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(120, 24);
			this.radioButton1.TabIndex = 3;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "4CH Division";
			this.pnl_Quad1.Location = new System.Drawing.Point(476, 576);
			this.pnl_Quad1.Name = "pnl_Quad1";
			this.pnl_Quad1.Size = new System.Drawing.Size(64, 64);
			this.pnl_Quad1.Paint += new PaintEventHandler(this.pnl_Quad1_Paint);
			// 
			// radioButton2 / pnl_Quad2 (4CH division: rows of the 4x4 page)
			// 
			this.radioButton2.ForeColor = System.Drawing.Color.White;
			this.radioButton2.Location = new System.Drawing.Point(560, 584);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(120, 24);
			this.radioButton2.TabIndex = 4;
			this.radioButton2.Text = "8CH Division";
			this.pnl_Quad2.Location = new System.Drawing.Point(684, 576);
			this.pnl_Quad2.Name = "pnl_Quad2";
			this.pnl_Quad2.Size = new System.Drawing.Size(64, 64);
			this.pnl_Quad2.Paint += new PaintEventHandler(this.pnl_Quad2_Paint);
			// 
			// btn_Cancel, btn_Default, btn_Set
			// 
			SetBottomButton(this.btn_Cancel, "btn_Cancel", "Cancel", 704, 5);
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			SetBottomButton(this.btn_Default, "btn_Default", "Default", 808, 6);
			this.btn_Default.Click += new System.EventHandler(this.btn_Default_Click);
			SetBottomButton(this.btn_Set, "btn_Set", "OK", 912, 7);
			this.btn_Set.Click += new System.EventHandler(this.btn_Set_Click);
			// 
			// UC_CameraLayout
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.pnl_Base);
			this.Controls.Add(this.uC_BaseMenu1);
			this.Name = "UC_CameraLayout";
			this.Size = new System.Drawing.Size(1024, 718);
			this.Load += new System.EventHandler(this.UC_CameraLayout_Load);
			this.panel140.ResumeLayout(false);
			this.pnl_Base.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void SetBottomButton(Button button, string name, string text, int left, int tabIndex)
		{
			button.BackColor = System.Drawing.Color.White;
			button.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			button.Location = new System.Drawing.Point(left, 648);
			button.Name = name;
			button.Size = new System.Drawing.Size(96, 24);
			button.TabIndex = tabIndex;
			button.Text = text;
		}

		#region プロパティ
		/// <summary>
		/// 画面で選ばれている分割タイプ
		/// </summary>
		public QuadType LayoutQuadType
		{
			get { return radioButton1.Checked ? QuadType.Quad4_4 : QuadType.QuadType2; }
		}

		public Button ButtonSet
		{
			get { return btn_Set; }
		}

		public Button ButtonCancel
		{
			get { return btn_Cancel; }
		}

		public Button BtnTest1 { get { return btn_Test1; } }
		public Button BtnTest2 { get { return btn_Test2; } }
		public Button BtnTest3 { get { return btn_Test3; } }
		public Button BtnTest4 { get { return btn_Test4; } }
		public Button BtnTest5 { get { return btn_Test5; } }
		public Button BtnTest6 { get { return btn_Test6; } }
		public Button BtnTest7 { get { return btn_Test7; } }
		public Button BtnTest8 { get { return btn_Test8; } }

		public TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu CtrBaseMenu
		{
			get { return uC_BaseMenu1; }
		}

		public Panel CtrPanelBase
		{
			get { return pnl_Base; }
		}
		#endregion
	}
}
