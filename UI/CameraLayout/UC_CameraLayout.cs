/*
 * Lets the user arrange cameras on a grid of labels (allCamera) and saves that arrangement,
 * together with a quad type, to the layout manager. Each label shows a three-digit, one-based
 * camera number, while the layout manager stores zero-based ids. On load, the control fills a
 * 128-row camera list and copies the stored quad type and layout onto the screen. The user can
 * drag a list row onto a label to assign a camera, or drag one label onto another; the second case
 * opens a dialog whose OK handler sets isCopyMode, which the drop handler reads once the dialog
 * closes. Labels are red when they show the selected camera, white when that camera is enabled and
 * gray when it is not. CheckChangeLayout compares the screen with the stored layout and asks
 * whether to save, revert or cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;

using TALVATO.VASW50.NetworkRecorder;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraLayout
{
	public partial class UC_CameraLayout : System.Windows.Forms.UserControl
	{
		[STAThread]
		public void setCameraState()
		{
			// Each label's text is parsed as a one-based camera number, so every label must hold a
			// numeric string; for example "005" reads CameraManager[4].
			int camCount = allCamera.Length;
			for(int i = 0;i < camCount;i++)
			{
				int lblText = int.Parse(allCamera[i].Text);
				if(ApplicationData.ApplicationData.CameraManager[lblText - 1].Enabled)
				{
					//Set Color of Normal
					allCamera[i].ForeColor = System.Drawing.Color.White;
				}
				else
				{
					//Set Color of Cannot Use
					allCamera[i].ForeColor = System.Drawing.Color.Gray;
				}
			}
		}
		/// <summary>
		/// Shows the stored layout on the grid: AnLayoutId holds zero-based camera ids, so an id of
		/// 4 is shown as "005". AnLayoutId must have at least as many entries as there are labels.
		/// </summary>
		public void setCameraLayout()
		{
			int camCount = allCamera.Length;
			for(int i = 0;i < camCount;i ++)
			{
				{
					allCamera[i].Text = string.Format("{0:D3}",(ApplicationData.ApplicationData.LayoutManager.AnLayoutId[i] + 1));
				}
			}
		}
		/// <summary>
		/// Builds the camera list once, with one row per camera from 001 to 128. Disabled cameras
		/// keep their number but show an empty name.
		/// </summary>
		private void setListView()
		{
			System.Windows.Forms.ColumnHeader cmNumber;
			System.Windows.Forms.ColumnHeader cmCaption;
			System.Windows.Forms.ColumnHeader cmTitle;

			// A blank first column is added and removed again at the end, so the CAM No. column is
			// never the original first column.
			cmNumber = new System.Windows.Forms.ColumnHeader();
			cmCaption = new System.Windows.Forms.ColumnHeader();
			cmTitle = new System.Windows.Forms.ColumnHeader();

			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader [] {
					cmNumber, cmCaption, cmTitle});

			cmNumber.Text = "";
			cmCaption.Text = "CAM No.";
			cmCaption.Width = 60;
			cmTitle.Text = "Camera Name";
			cmTitle.Width = 224;

			// Items clear
			this.listView1.Items.Clear();
			// Setting the small image list's image size to 32 pixels high makes each row in the
			// details view at least that tall. The 1-pixel width adds no visible icon space.
			this.listView1.SmallImageList = new System.Windows.Forms.ImageList();

			// Items add
			for(int i = 0; i < 128; i++)
			{
				int camNo = i + 1;
				string[] list = new string[2];
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					list[0] = string.Format("{0:D3}",camNo);
					list[1] = ApplicationData.ApplicationData.CameraManager[i].Title;
				}
				else
				{
					list[0] = string.Format("{0:D3}",camNo);
					list[1] = "";
				}
				listView1.Items.Add(new System.Windows.Forms.ListViewItem(list));
				this.listView1.SmallImageList.ImageSize = new Size(1,32);
			}
			// At this point Columns[1] is CAM No.; it is centered before the blank column is
			// removed and becomes column 0.
			this.listView1.Columns[1].TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.listView1.Columns.RemoveAt(0);
		}
		/// <summary>
		/// Updates only the name subitems in place. It depends on setListView having already
		/// created all 128 rows, which initializeFlg guards.
		/// </summary>
		public void resetListView()
		{
			if(!initializeFlg)
				return;

			// Items re-set
			for(int i = 0; i < 128; i++)
			{
				if(ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					this.listView1.Items[i].SubItems[1].Text = ApplicationData.ApplicationData.CameraManager[i].Title;
				}
				else
				{
					this.listView1.Items[i].SubItems[1].Text = "";
				}
			}
		}
		/// <summary>
		/// Only Quad4_4 selects radioButton1; every other quad type selects radioButton2.
		/// </summary>
		private void setQuadType()
		{
			if(ApplicationData.ApplicationData.LayoutManager.QuadType ==  QuadType.Quad4_4)
			{
				radioButton1.Checked = true;
			}
			else
			{
				radioButton2.Checked = true;
			}
		}
		/// <summary>
		/// Swaps text and color between lbl and the current selectLabel1, after first recording
		/// selectLabel1 in selectLabel2.
		/// </summary>
		private void doChange(Label lbl)
		{
			this.selectLabel2 = this.selectLabel1;
			string lblText = lbl.Text;
			string lblText1 = this.selectLabel1.Text;
			System.Drawing.Color lblColor1 = lbl.ForeColor;
			System.Drawing.Color lblColor2 = this.selectLabel1.ForeColor;

			this.selectLabel1.Text = lblText;
			this.selectLabel1.ForeColor = lblColor1;
			lbl.Text = lblText1;
			lbl.ForeColor = lblColor2;
		}
		/// <summary>
		/// Swaps both text and color, so each camera keeps the highlight state it had before
		/// moving.
		/// </summary>
		private void doChange(Label lbl1,Label lbl2)
		{
			string lblText1 = lbl1.Text;
			string lblText2 = lbl2.Text;
			System.Drawing.Color lblColor1 = lbl1.ForeColor;
			System.Drawing.Color lblColor2 = lbl2.ForeColor;

			lbl2.Text = lblText1;
			lbl2.ForeColor = lblColor1;
			lbl1.Text = lblText2;
			lbl1.ForeColor = lblColor2;
		}
		private void initialize()
		{
			this.selectLabel1 = null;
			this.selectLabel2 = null;
		}
		/// <summary>
		/// Highlights the labels that already show the dragged camera, then starts the drag with
		/// the ListViewItem as its data, which lets label_DragDrop tell list drags from label
		/// drags.
		/// </summary>
		private void listView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// ドラッグ中のアイテム取得
			string lvText = this.listView1.SelectedItems[0].Text;
			this.labelColorChange(lvText);

			this.listView1.DoDragDrop((ListViewItem)e.Item,
				DragDropEffects.Copy | DragDropEffects.Move);
		}
		private void listView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(System.Windows.Forms.ListViewItem)))
			{
                // KeyState bit 4 is Shift, bit 8 is Ctrl and value 1 is the left button alone.
                if ((e.KeyState & 4) > 0)
                {
                    // Shiftキーが押されている時は"移動"に設定
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.KeyState == 1 || (e.KeyState & 8) > 0)
                {
                    // "通常ドラッグ","Ctrlキーが押されている時"は"コピー"に設定
                    e.Effect = DragDropEffects.Copy;
                }
			}
		}
		private void listView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			
		}

		/// <summary>
		/// Always accepts a copy so that drops over this panel are allowed.
		/// </summary>
		private void panel140_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Always reports Copy, regardless of the source's allowed effects, so that label_DragDrop
		/// is raised for both list and label drags.
		/// </summary>
		private void label_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		private void label_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The type of the drag data decides the branch: a ListViewItem means the drag came
			// from the list, and a Label means it came from another grid label.
			if(e.Data.GetData(typeof(System.Windows.Forms.ListViewItem)) != null)
			{
				System.Windows.Forms.ListViewItem lview =
					(System.Windows.Forms.ListViewItem)e.Data.GetData(typeof(System.Windows.Forms.ListViewItem));
				// The dropped label takes the color of the grid label at position lvId-1; for
				// example, camera 005 takes allCamera[4]'s color. labelColorChange then recolors
				// every label.
				string lvText = lview.Text;
				int lvId = int.Parse(lvText);
				((Label)sender).Text = lvText;
				// Set Color
				((Label)sender).ForeColor = allCamera[lvId-1].ForeColor;
				// change other color
				labelColorChange(lvText);
			}
			else if(e.Data.GetData(typeof(System.Windows.Forms.Label)) != null)
			{
				System.Windows.Forms.Label lbl1 =
					(System.Windows.Forms.Label)e.Data.GetData(typeof(System.Windows.Forms.Label));
				System.Windows.Forms.Label lbl2 = (System.Windows.Forms.Label)sender;
				// A label dropped onto itself needs no dialog.
				if(lbl1.Equals(lbl2))
				{
					return;
				}
						
				// isCopyMode is reset to 0 before the modal dialog opens, so it stays 0 unless
				// editCameraLayout_btn_OK_Click sets 1 or 2 while ShowDialog is blocking.
				editCameraLayout = new EditCameraLayout(lbl1,lbl2);
				isCopyMode = 0;
				this.editCameraLayout.ButtonOK.Click += new System.EventHandler(this.editCameraLayout_btn_OK_Click);
				this.editCameraLayout.ShowDialog(this);
				this.editCameraLayout.Dispose();
				// Mode 1 copies lbl1's number into lbl2, leaving lbl1 unchanged so both labels
				// show the same camera. Mode 2 swaps the two labels.
				if(isCopyMode==1)
				{
					lbl2.Text = lbl1.Text;
				}
				else if(isCopyMode==2)
				{
					doChange(lbl1,lbl2);
				}
				// A row is expected to be selected here because label_MouseDown calls setTopRow,
				// which selects the dragged label's row before the drag starts.
				string lblText = this.listView1.SelectedItems[0].Text;
				labelColorChange(lblText);
			}
		}
		private void listView1_Click(object sender, System.EventArgs e)
		{
			// summary: ListView ウィンドウ内でマウス クリックが発生したときに発生します。
			// argument: object sender => マウスクリックが発生したListView
			//           System.EventArgs e => マウスクリックに関連したEventArgs引数
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
			string lblText = this.listView1.SelectedItems[0].Text;
			labelColorChange(lblText);	// Colorを再描画
		}
		/// <summary>
		/// A left press selects the camera's row in the list, marks the label red and stores it as
		/// selectLabel1, then starts a drag that other labels can receive.
		/// </summary>
		private void label_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
			if(e.Button == MouseButtons.Left)
			{
				Label lbl = (Label)sender;
				int lblId = int.Parse((string)lbl.Tag);
				lblId --;
				setTopRow(lbl.Text);
				labelColorChange(lbl.Text);
				// DoDragDrop blocks until the drop completes, so selectLabel1 and the red color
				// are set before any drop handler runs.
				selectLabel1 = (Label)sender;
				((Label)sender).ForeColor = System.Drawing.Color.Red;
				((Label)sender).DoDragDrop((Label)sender, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}
		/// <summary>
		/// Compares label texts as strings, so selectNo must use the same three-digit form, for
		/// example "007". Non-matching labels fall back to white or gray based on their own
		/// camera's Enabled state.
		/// </summary>
		private void labelColorChange(string selectNo)
		{
			for(int i = 0;i < allCamera.Length;i ++)
			{
				// iNo is parsed before the comparison, so a non-numeric label text throws even if
				// it matches selectNo.
				int iNo = int.Parse(allCamera[i].Text);
				if(allCamera[i].Text.Equals(selectNo))
				{
					allCamera[i].ForeColor = System.Drawing.Color.Red;
				}
				else if(ApplicationData.ApplicationData.CameraManager[iNo-1].Enabled)
				{
					//Set Color of Normal
					allCamera[i].ForeColor = System.Drawing.Color.White;
				}
				else
				{
					//Set Color of Cannot Use
					allCamera[i].ForeColor = System.Drawing.Color.Gray;
				}
			}
		}
		private void btn_Set_Click(object sender, System.EventArgs e)
		{
			// "設定"ボタン押下時の処理
			SaveLayout();
		}
		/// <summary>
		/// Converts each label back to a zero-based id ("012" gives 11), sets the quad type and
		/// layout, then calls Save, in that order.
		/// </summary>
		private void SaveLayout()
		{
			int camCount = allCamera.Length;
			int[] camID = new int[camCount];
			for(int i = 0;i < camCount;i++)
			{
				camID[i] = int.Parse(allCamera[i].Text) - 1;
			}
			ApplicationData.ApplicationData.LayoutManager.QuadType = this.LayoutQuadType;
			ApplicationData.ApplicationData.LayoutManager.SetLayout(camID);
			ApplicationData.ApplicationData.LayoutManager.Save();
		}

		/// <summary>
		/// Resets the grid to the identity layout, so label i shows camera i+1. The screen changes
		/// only; nothing is stored until SaveLayout runs.
		/// </summary>
		private void btn_Default_Click(object sender, System.EventArgs e)
		{
			//Default設定
			int camCount = allCamera.Length;
			for(int i = 0;i < camCount;i ++)
			{
				allCamera[i].Text = string.Format("{0:D3}",(i + 1));
			}
			//設定可能なものの色をかえる
			setCameraState();

			//QuadTypeをDefaultにする
			radioButton1.Checked = true;
		}
		/// <summary>
		/// Sets isCopyMode to 1 for move or 2 for exchange and closes the dialog, so label_DragDrop
		/// can act after ShowDialog returns.
		/// </summary>
		public void editCameraLayout_btn_OK_Click(object sender, System.EventArgs e)
		{
			// +++ 各値  +++ "移動"ボタン...1 "入れ替え"ボタン...2 "キャンセル"ボタン...0 
			if(editCameraLayout.RadioMove.Checked)
			{
				isCopyMode = 1;
				editCameraLayout.Close();
			}
			else if(editCameraLayout.RadioExchange.Checked)
			{
				isCopyMode = 2;
				editCameraLayout.Close();
			}
			else
			{
				// キャンセルボタンが押下されたため、画面を再描画
				editCameraLayout.Close();

				// 画面の値をLayoutManagerの値に合わせる
				setQuadType();
				// With neither option chosen, isCopyMode stays 0 and the screen is reloaded from
				// the layout manager, which discards any unsaved edits as well.
				setCameraLayout();
				this.listView1.Focus();
			}
		}

		/// <summary>
		/// Discards on-screen edits by reloading the quad type and layout from the layout manager;
		/// nothing is saved.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			//画面の値をLayoutManagerの値に戻す

			//QuadTypeを戻す
			setQuadType();
			//CameraLayoutを戻す
			setCameraLayout();
			this.listView1.Focus();
		}
		/// <summary>
		/// Returns false only when the call is re-entered or the user picks Cancel; in every other
		/// case it returns true, whether the layout was saved, reverted or unchanged.
		/// </summary>
		public bool CheckChangeLayout()
		{
			bool result = true;
			bool retValue = true;

			// m_nEntryCount counts active calls. A nested call, for example one made while the
			// message box pumps messages, skips all checks and returns false.
			if (Interlocked.Increment(ref m_nEntryCount) > 1)
				retValue = false;

			if (retValue)
			{
				//QuadTypeを確認
				if(ApplicationData.ApplicationData.LayoutManager.QuadType != this.LayoutQuadType)
				{
					result = false;
				}
				// Label values are compared only when the quad types match; the first label that
				// differs from AnLayoutId+1 stops the loop.
				if(result)
				{
					int camCount = allCamera.Length;
					for(int i = 0;i < camCount;i ++)
					{
						int iText = int.Parse(allCamera[i].Text);
						int iLayoutCamID = ApplicationData.ApplicationData.LayoutManager.AnLayoutId[i] + 1;
						if(iText != iLayoutCamID)
						{
							//CameraIDの並びが違う
							result = false;
							break;
						}
					}
				}
				// The prompt is shown only when the screen differs from the stored layout: Yes
				// saves, No reloads the stored values, and Cancel keeps the edits and returns
				// false.
				if(!result)
				{
					DialogResult messageRet = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"),"",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
					switch (messageRet)
					{
						case DialogResult.Yes:
							SaveLayout();
							break;
						case DialogResult.No:
							//LayoutManagerの値に戻す
							setQuadType();
							setCameraLayout();
							break;
						case DialogResult.Cancel:
							retValue = false;
							break;
						default:
							break;
					}
				}
			}
			// Each call increments and then decrements the counter, so it goes back to its
			// previous value when the call ends.
			Interlocked.Decrement(ref m_nEntryCount);
			return retValue;
		}

		/// <summary>
		/// initializeFlg is set before setListView so that later resetListView calls know the 128
		/// rows exist. The quad type and layout are then copied onto the screen.
		/// </summary>
		private void UC_CameraLayout_Load(object sender, System.EventArgs e)
		{
			//ListViewを使用可能にする
			this.listView1.Focus();
			// リストビューにデータを設定
			initializeFlg = true;
			this.setListView();
			setQuadType();
			setCameraLayout();
		}
		#region リストボックスのイベント処理
		/// <summary>
		/// Unselected items cycle colors by index: 0 red, 1 blue, 2 green, 3 red again. Selected
		/// items use the item's own foreground color.
		/// </summary>
		private void ListBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			e.DrawBackground();
			Brush myBrush = null;
			if((e.State & DrawItemState.Selected) != DrawItemState.Selected)
			{
				switch (e.Index % 3)
				{
					case 0 : myBrush = new SolidBrush(Color.Red); break;
					case 1 : myBrush = new SolidBrush(Color.Blue); break;
					case 2 : myBrush = new SolidBrush(Color.Green); break;
				}
			}
			else
			{
				myBrush = new SolidBrush(e.ForeColor);
			}
			string stringContent = ((ListBox)sender).Items[e.Index].ToString();
			e.Graphics.DrawString(stringContent, e.Font, myBrush, e.Bounds);
			myBrush.Dispose();
		}

		#endregion

		/// <summary>
		/// Draws a 10-pixel-wide white line from (0,10) to (30,10) with an arrow cap at its end.
		/// </summary>
		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			Pen myPen = new Pen(Color.White, 10);

			myPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			g.DrawLine(myPen, 0, 10, 30, 10);

			myPen.Dispose();
		}

		#region リソース文字列反映処理

		/// <summary>
		/// リソースの文字列を表示に反映させる
		/// </summary>
		public void ReloadDisplay()
		{
			// Texts are reloaded first, then the list names, the quad type and the grid layout are
			// refreshed from stored data, which also discards unsaved grid edits.
			this.ReloadText();		// 文字列の再反映

			// listviewをアクティブにする
			this.listView1.Focus();

			// 「CAM No.」「Camera Name」は、依存していないため、実施しない
			this.resetListView();

			// Quad Type選択状態をクリア
			this.setQuadType();

			// CAMERA No.の設定を、それぞれCamera_layoutでの設定に合わせる。
			this.setCameraLayout();
		}
		// 文字列の再反映
		private void ReloadText()
		{
			// タイトル
			uC_BaseMenu1.InitializeComponentSecond();

			// レソース文字列取得
			System.Resources.ResourceManager resource = 
				new System.Resources.ResourceManager(typeof(TALVATO.VASW50.NetworkRecorder.UI.CameraLayout.UC_CameraLayout));

			// 「Page1」
			this.lbl_Page1.Text = resource.GetString("lbl_Page1.Text");
			// 「Page2」
			this.lbl_Page2.Text = resource.GetString("lbl_Page2.Text");
			// 「Page3」
			this.lbl_Page3.Text = resource.GetString("lbl_Page3.Text");
			// 「Page4」
			this.lbl_Page4.Text = resource.GetString("lbl_Page4.Text");
			// 「Page5」
			this.lbl_Page5.Text = resource.GetString("lbl_Page5.Text");
			// 「Page6」
			this.lbl_Page6.Text = resource.GetString("lbl_Page6.Text");
			// 「Page7」
			this.lbl_Page7.Text = resource.GetString("lbl_Page7.Text");
			// 「Page8」
			this.label129.Text = resource.GetString("label129.Text");
			// 「Page9」
			this.label130.Text = resource.GetString("label130.Text");
			// 「Page10」
			this.label131.Text = resource.GetString("label131.Text");
			// 「No.1」
			this.btn_Test1.Text = resource.GetString("btn_Test1.Text");
			// 「No.2」
			this.btn_Test2.Text = resource.GetString("btn_Test2.Text");
			// 「No.3」
			this.btn_Test3.Text = resource.GetString("btn_Test3.Text");
			// 「No.4」
			this.btn_Test4.Text = resource.GetString("btn_Test4.Text");
			// 「No.5」
			this.btn_Test5.Text = resource.GetString("btn_Test5.Text");
			// 「No.6」
			this.btn_Test6.Text = resource.GetString("btn_Test6.Text");
			// 「No.7」
			this.btn_Test7.Text = resource.GetString("btn_Test7.Text");
			// 「No.8」
			this.btn_Test8.Text = resource.GetString("btn_Test8.Text");
			// 「4CH Division」
			this.radioButton1.Text = resource.GetString("radioButton1.Text");
			// 「8CH Division」
			this.radioButton2.Text = resource.GetString("radioButton2.Text");
			// 「Cancel」
			this.btn_Cancel.Text = resource.GetString("btn_Cancel.Text");
			// 「Default」
			this.btn_Default.Text = resource.GetString("btn_Default.Text");
			// 「OK」
			this.btn_Set.Text = resource.GetString("btn_Set.Text");
		}
		#endregion

		/// <summary>
		/// Selects the camera's row ("005" gives row 4). Scrolling to the last row first and then
		/// back to the target leaves the target near the top of the view.
		/// </summary>
		private void setTopRow(string noText)
		{
			int nNo = int.Parse(noText);
			nNo--;

			// 指定した行を選択状態にして、可視位置まで移動する
			this.listView1.Items[ nNo ].Selected = true;
			this.listView1.Select();
			this.listView1.Focus();

			this.listView1.EnsureVisible( this.listView1.Items.Count - 1 );
			this.listView1.EnsureVisible( nNo );
		}
		/// <summary>
		/// Returns the 16 zero-based camera ids on the given one-based page; page 2 reads labels 16
		/// to 31. pageNo must be at least 1, and allCamera must hold pageNo*16 labels.
		/// </summary>
		public int[] GetTestCameraNo(int pageNo)
		{
			int[] ret = new int[16];

			int startPos = (pageNo - 1) * 16;
			int ind = 0;
			for(int i = startPos;i < startPos + 16;i ++)
			{
				ret[ind++]= int.Parse(allCamera[i].Text) - 1;
			}
			return ret;
		}

		// 4_1 page
		private void pnl_Quad1_Paint(object sender, PaintEventArgs e)
		{
			// Draws a 4x4 grid with integer quarter positions (a width of 64 gives lines at 16, 32
			// and 48). The top-left 2x2 block is outlined in yellow and numbered 1 to 4 in two
			// rows.
			Panel pnl = (Panel)sender;
			System.Drawing.Graphics g = e.Graphics;
			Pen wPenT = new Pen(Color.White,4);
			Pen wPenL = new Pen(Color.White,2);
			Pen yPenL = new Pen(Color.Yellow,2);
			Pen yPenT = new Pen(Color.Yellow,4);
			g.DrawRectangle(wPenT,0,0,pnl.Width,pnl.Height);
			g.DrawLine(yPenL,pnl.Width/4,0,pnl.Width/4,pnl.Height/2);
			g.DrawLine(wPenL,pnl.Width/4,pnl.Height/2,pnl.Width/4,pnl.Height);
			g.DrawLine(yPenL,pnl.Width/4*2,0,pnl.Width/4*2,pnl.Height/2);
			g.DrawLine(wPenL,pnl.Width/4*2,pnl.Height/2,pnl.Width/4*2,pnl.Height);
	
			g.DrawLine(wPenL,pnl.Width/4*3,0,pnl.Width/4*3,pnl.Height);

			g.DrawLine(yPenL,0,pnl.Height/4,pnl.Width/2,pnl.Height/4);
			g.DrawLine(wPenL,pnl.Width/2,pnl.Height/4,pnl.Width,pnl.Height/4);
			g.DrawLine(yPenL,0,pnl.Height/4*2,pnl.Width/2,pnl.Height/4*2);
			g.DrawLine(wPenL,pnl.Width/2,pnl.Height/4*2,pnl.Width,pnl.Height/4*2);

			g.DrawLine(wPenL,0,pnl.Height/4*3,pnl.Width,pnl.Height/4*3);
			g.DrawLine(yPenT,0,0,pnl.Width/2,0);
			g.DrawLine(yPenT,0,0,0,pnl.Height/2);

			System.Drawing.Font myFont = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
			g.DrawString("1",myFont,System.Drawing.Brushes.White,4,1);
			g.DrawString("2",myFont,System.Drawing.Brushes.White,19,1);
			g.DrawString("3",myFont,System.Drawing.Brushes.White,4,17);
			g.DrawString("4",myFont,System.Drawing.Brushes.White,19,17);

			wPenT.Dispose();
			wPenL.Dispose();
			yPenL.Dispose();
			yPenT.Dispose();
			myFont.Dispose();
			g.Dispose();
		}

		private void pnl_Quad2_Paint(object sender, PaintEventArgs e)
		{
			// Draws the same 4x4 grid, but the yellow outline covers the whole top row, numbered 1
			// to 4 from left to right.
			Panel pnl = (Panel)sender;
			System.Drawing.Graphics g = e.Graphics;
			Pen wPenT = new Pen(Color.White,4);
			Pen wPenL = new Pen(Color.White,2);
			Pen yPenL = new Pen(Color.Yellow,2);
			Pen yPenT = new Pen(Color.Yellow,4);
			g.DrawRectangle(wPenT,0,0,pnl.Width,pnl.Height);
			g.DrawLine(yPenL,pnl.Width/4,0,pnl.Width/4,pnl.Height/4);
			g.DrawLine(wPenL,pnl.Width/4,pnl.Height/4,pnl.Width/4,pnl.Height);
			g.DrawLine(yPenL,pnl.Width/4*2,0,pnl.Width/4*2,pnl.Height/4);
			g.DrawLine(wPenL,pnl.Width/4*2,pnl.Height/4,pnl.Width/4*2,pnl.Height);

			g.DrawLine(yPenL,pnl.Width/4*3,0,pnl.Width/4*3,pnl.Height/4);
			g.DrawLine(wPenL,pnl.Width/4*3,pnl.Height/4,pnl.Width/4*3,pnl.Height);
			g.DrawLine(yPenL,0,pnl.Height/4,pnl.Width,pnl.Height/4);
			g.DrawLine(wPenL,0,pnl.Height/4*2,pnl.Width,pnl.Height/4*2);

			g.DrawLine(wPenL,0,pnl.Height/4*3,pnl.Width,pnl.Height/4*3);

			g.DrawLine(yPenT,0,0,pnl.Width,0);
			g.DrawLine(yPenT,0,0,0,pnl.Height/4);
			g.DrawLine(yPenT,pnl.Width,0,pnl.Width,pnl.Height/4);


			System.Drawing.Font myFont = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
			g.DrawString("1",myFont,System.Drawing.Brushes.White,4,1);
			g.DrawString("2",myFont,System.Drawing.Brushes.White,19,1);
			g.DrawString("3",myFont,System.Drawing.Brushes.White,35,1);
			g.DrawString("4",myFont,System.Drawing.Brushes.White,51,1);

			wPenT.Dispose();
			wPenL.Dispose();
			yPenL.Dispose();
			yPenT.Dispose();
			myFont.Dispose();
			g.Dispose();
		}

		private void pnl_Quad_2_Paint(object sender, PaintEventArgs e)
		{
			// Draws a plain white 2x2 grid with cells numbered 1 to 4 in larger text.
			Panel pnl = (Panel)sender;
			System.Drawing.Graphics g = e.Graphics;
			Pen wPenT = new Pen(Color.White,4);
			Pen wPenL = new Pen(Color.White,2);
			g.DrawRectangle(wPenT,0,0,pnl.Width,pnl.Height);

			g.DrawLine(wPenL,pnl.Width/2,0,pnl.Width/2,pnl.Height);
			g.DrawLine(wPenL,0,pnl.Height/2,pnl.Width,pnl.Height/2);

			System.Drawing.Font myFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
			g.DrawString("1",myFont,System.Drawing.Brushes.White,9,7);
			g.DrawString("2",myFont,System.Drawing.Brushes.White,40,7);
			g.DrawString("3",myFont,System.Drawing.Brushes.White,9,38);
			g.DrawString("4",myFont,System.Drawing.Brushes.White,40,38);

			wPenT.Dispose();
			wPenL.Dispose();
			myFont.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Clicking the base panel only silences the buzzer.
		/// </summary>
		private void pnl_Base_Click(object sender, System.EventArgs e)
		{
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		/// <summary>
		/// This event also fires when a row is deselected, leaving zero selected items, so the
		/// count is checked before SelectedItems[0] is read.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.listView1.FocusedItem != null)
			{
				//Buzzerを止める
				TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
				// 一つ以上選択されているか
				if( this.listView1.SelectedItems.Count != 0 )
				{
					string lblText = this.listView1.SelectedItems[0].Text;
					labelColorChange(lblText);	// Colorを再描画
				}
			}
		}
	}
}
