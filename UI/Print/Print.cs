/*
 * Copies what is on screen inside an assigned panel into a bitmap, then prints that bitmap on one
 * landscape page, scaled to a 4:3 rectangle. MyForm and MyPanel must be set before PrintStart is
 * called. PrintStart shows a print dialog and, on OK, captures the panel through the Win32 BitBlt
 * call declared in API. It then calls Print on the shared PrintDocument, whose PrintPage handler
 * draws the bitmap that PrintStart stored.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;

namespace TALVATO.VASW50.NetworkRecorder.UI.Print
{
	/// <summary>
	/// Print の概要の説明です。
	/// </summary>
	public class Print : System.ComponentModel.Component
	{
		/// <summary>
		/// Both designer dialogs and PrintStart use this document, and its PrintPage handler is
		/// wired in InitializeComponent.
		/// </summary>
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Form form1;
        private System.Windows.Forms.Panel panel1;
        private PageSetupDialog pageSetupDialog1;
        /// <summary>
        /// Holds the panel snapshot. Only PrintStart assigns it, so it must run before PrintPage
        /// fires.
        /// </summary>
        private Bitmap bmp;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Adding this to the container means the container's disposal also disposes this
		/// component.
		/// </summary>
		public Print(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms コンポーネント デザイナ サポートに必要です。
			///
			container.Add(this);
			InitializeComponent();

		}

		public Print()
		{
			///
			/// Windows.Forms コンポーネント デザイナ サポートに必要です。
			///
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

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.AllowPrintToFile = false;
            this.printDialog1.AllowSomePages = true;
            this.printDialog1.Document = this.printDocument1;
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.AllowOrientation = false;
            this.pageSetupDialog1.AllowPaper = false;
            this.pageSetupDialog1.AllowPrinter = false;
            this.pageSetupDialog1.Document = this.printDocument1;
		}
		#endregion



		/// <summary>
		/// Form を代入します
		/// </summary>
		[Category("Behavior"),Description("フォームのインスタンスを代入します。"),]
		public System.Windows.Forms.Form MyForm
		{
			// The property is write-only. The form is made TopMost during the capture, so it must
			// be assigned before PrintStart.
			set{form1 = value;}
		}
		/// <summary>
		/// Panel を代入します
		/// </summary>
		[Category("Behavior"),Description("パネルのインスタンスを代入します。"),]
		public System.Windows.Forms.Panel MyPanel
		{
			// The panel is the capture source, and its visible size sets the bitmap size.
			set{panel1 = value;}
		}

		/// <summary>
		/// For example, an area of 1000x700 gives 985x685, then units of 246 and 228. The smaller
		/// unit, 228, wins, so the image is drawn 912x684 at (15,15).
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) 
		{
            int Width, Height;
            //印刷領域の大きさを取得
            RectangleF area = e.Graphics.VisibleClipBounds;
            // Mono の印刷用 Graphics は VisibleClipBounds が空なので、余白の内側の大きさを使う
            if (area.IsEmpty)
            {
                area = e.MarginBounds;
            }
            // Taking off 15 leaves room for the rectangle's offset of 15, so the image stays
            // inside the area.
            Width = (int)area.Width - 15;
            Height = (int)area.Height - 15;

            //縦横比は4:3
            Width = Width / 4;
            // Integer division gives whole units per side, where one unit is a quarter of the
            // width or a third of the height.
            Height = Height / 3;

            //印刷領域以内に画像がおさまるように縮小する
            if (Width > Height)
            {
                Width = Height * 4;
                Height *= 3;
            }
            else
            {
                Height = Width*3;
                Width *= 4;
            }
            // Because PrintStart sets OriginAtMargins, this offset is measured from the margin
            // rather than the paper edge.
            Rectangle rec = new Rectangle(15, 15, Width, Height);

            // HasMorePages is left false, so exactly one page is printed.
            e.Graphics.DrawImage(bmp, rec);
        }
        public void PrintStart(System.Windows.Forms.IWin32Window owner)
        {
            System.Windows.Forms.PrintDialog pDialog = new System.Windows.Forms.PrintDialog();

            // These settings are applied before the dialog opens, so the dialog works on them.
            printDocument1.DefaultPageSettings.Landscape = true;
            printDocument1.DefaultPageSettings.Margins.Bottom = 15;
            printDocument1.DefaultPageSettings.Margins.Left = 15;
            printDocument1.DefaultPageSettings.Margins.Right = 15;
            printDocument1.DefaultPageSettings.Margins.Top = 15;

            pDialog.Document = printDocument1;
            pDialog.AllowPrintToFile = false;
            pDialog.PrintToFile = false;
            pDialog.Document.OriginAtMargins = true;
            // Cancel skips the capture and the printing, and leaves bmp as it was.
            if (pDialog.ShowDialog(owner) == DialogResult.OK)
            {
                int Width, Height;
                Width = 0;
                Height = 0;

                //パネルのDCを取得
                Graphics DesktopGraphics = panel1.CreateGraphics();

                //幅と高さを取得
                Width = (int)DesktopGraphics.VisibleClipBounds.Width;
                // The bitmap takes the panel's visible size, so BitBlt copies the whole visible
                // panel.
                Height = (int)DesktopGraphics.VisibleClipBounds.Height;

                //Bitmapを作る
                bmp = new Bitmap(Width, Height);
                Graphics BmpGraphics = Graphics.FromImage(bmp);

                //DCハンドルを取得する
                IntPtr DesktopDC = DesktopGraphics.GetHdc();
                // Until ReleaseHdc is called, neither Graphics may be drawn on through GDI+.
                IntPtr BmpDC = BmpGraphics.GetHdc();


                // Raises the form above other windows so the panel's window DC shows the panel
                // itself.
                form1.TopMost = true;
                // These flags record which of the three windows were hidden, so only those are
                // shown again.
                bool rec = false, con = false, sd=false;
                if(PlayRecController.Instance.Visible)
                {
                    PlayRecController.Instance.Visible = false;
                    rec = true;
                }
                if (CameraController.Instance.Visible)
                {
                    CameraController.Instance.Visible = false;
                    con = true;
                }
                if (SearchDisplayForm.Instance.Visible)
                {
                    SearchDisplayForm.Instance.Visible = false;
                    sd = true;
                }
                // Repaints the parts uncovered by hiding the windows, so they appear in the
                // capture.
                this.form1.Update();
                // Mono (X11) では閉じたダイアログの跡の再描画がイベントで届くので、ここで処理する
                Application.DoEvents();
                //取得したパネルの画面データのBitmapへの書き出し
                API.BitBlt(BmpDC, 0, 0, Width, Height, DesktopDC, 0, 0, 0x00cc0020);  // screen picture
                // The form's topmost state and the hidden windows are restored only after the
                // copy.
                form1.TopMost = false;
                if (rec)
                {
                    PlayRecController.Instance.Visible = true;
                    PlayRecController.Instance.Update();
                }
                if (con)
                {
                    CameraController.Instance.Visible = true;
                    CameraController.Instance.Update();

                }
                if (sd)
                {
                    SearchDisplayForm.Instance.Visible = true;
                    SearchDisplayForm.Instance.Update();

                }
                //DCの解放
                BmpGraphics.ReleaseHdc(BmpDC);
                // Both handles are released before printing begins.
                DesktopGraphics.ReleaseHdc(DesktopDC);
               
                //印刷
                printDocument1.Print();
            }
        }
	}

    /// <summary>
    /// Declares gdi32's BitBlt, which copies a block of pixels from one device context to another.
    /// </summary>
    public class API
    {
        [DllImport("gdi32.dll", EntryPoint = "BitBlt", ExactSpelling = true, SetLastError = true)]
        public static extern long BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth,
           int nHeight, IntPtr hObjSource, int nXSrc, int nYSrc, int dwRop);
    }
}
