/*
 * Draws a timeline strip in which 5-pixel vertical bars mark recording times between StartTime and
 * EndTime, teal for a normal recording and red for an alarm recording, over a white background.
 * Callers set the time range, the record times and the AlarmFlg/NormalFlg switches. A repaint or a
 * doDrawGraph call then clears the strip and places each enabled bar at its time, scaled to the
 * panel width. doZoom narrows the range to a pixel selection and redraws, and doDrawMark adds a
 * black bar at a given x. All drawing goes straight to the screen through CreateGraphics rather
 * than through the paint event's Graphics.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// PanelGraph の概要の説明です。
	/// </summary>
	public class PanelGraph : System.Windows.Forms.Panel
	{
		private Color AlarmColor = Color.Red;
		private Color NormalColor = Color.DarkTurquoise;
		private Color baselColor = Color.White;
		private Color MarkColor = Color.Black;
		/// <summary>
		/// Both start as the default DateTime, and while they are equal doDrawGraph places no bars.
		/// </summary>
		private DateTime startTime;
		private DateTime endTime;
		private DateTime normalRecTime;
		private DateTime alarmRecTime;

		/// <summary>
		/// Becomes true after the first draw with a non-empty range; from then on a zero-length
		/// range returns without clearing the strip.
		/// </summary>
		private bool searchFlg = false;
		private bool alarmSearchFlg = false;
		private bool normalSearchFlg = false;

		private int blueStart = 0;
		private int blueEnd = 460;
		private int redStart1 = 120;
		private int redStart2 = 220;
		
		public int MarkStart{
			get{ return markStart; }
			set{ markStart = value; }
		}

		public int MarkEnd{
			get{ return markEnd; }
			set{ markEnd = value; }
		}

		public DateTime StartTime{
			get{ return startTime; }
			set{ startTime = value; }
		}

		public DateTime EndTime{
			get{ return endTime; }
			set{ endTime = value; }
		}

		public DateTime NormalRecTime{
			get{ return normalRecTime; }
			set{ normalRecTime = value; }
		}

		public DateTime AlarmRecTime{
			get{ return alarmRecTime; }
			set{ alarmRecTime = value; }
		}

		public bool AlarmFlg{
			set{ alarmSearchFlg = value; }
		}
		public bool NormalFlg{
			set{ normalSearchFlg = value; }
		}

		private int markStart = -1;
		private int markEnd = -1;
		
		private System.ComponentModel.Container components = null;

		public PanelGraph()
		{
			//
			// Windows フォーム デザイナ サポートに必要
			//
			InitializeComponent();

            base.Size = new Size( 460, 28 );
			this.BackColor = Color.White;

			this.DragEnter += new DragEventHandler(PanelGraph_DragEnter);
			this.AllowDrop  = true;

			//ランダムで描画の時間をずらす
			byte[] vByte = new byte[10];
			System.Security.Cryptography.RNGCryptoServiceProvider RNG 
				= new System.Security.Cryptography.RNGCryptoServiceProvider();
			RNG.GetBytes(vByte);
			
			// Each byte is 0 to 255, so single-byte values fall within 0 to 255 and the two-byte
			// sums within 0 to 510.
			blueStart = vByte[1];
			blueEnd = vByte[1] + vByte[8];
			redStart1 = vByte[3] + vByte[4];
			redStart2 = vByte[5] + vByte[6];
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

		protected override void OnPaint(PaintEventArgs e)
		{
			doDrawGraph();
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// 初期化を行う
		/// </summary>
		private void initialize(){
			Graphics grp = this.CreateGraphics();				// Graphicsオブジェクトを作成
			SolidBrush sb = new SolidBrush(baselColor);
			grp.FillRectangle ( sb , 
				0, 
				0, 
				this.Size.Width, this.Bottom);

			sb.Dispose();

			//後始末
			grp.Dispose();
		}

		/// <summary>
		/// 全てを初期化する
		/// </summary>
		public void initializeAll(){
			Graphics grp = this.CreateGraphics();				// Graphicsオブジェクトを作成
			SolidBrush sb = new SolidBrush(baselColor);
			grp.FillRectangle ( sb , 
				0, 
				0, 
				this.Size.Width, this.Bottom);

			sb.Dispose();

			//後始末
			grp.Dispose();

			startTime = DateTime.Now;
			endTime = DateTime.Now;
		}

		/// <summary>
		/// グラフ描画を行う
		/// </summary>
		public void doDrawGraph(){
			// A zero-minute range would make the pixels-per-minute scale divide by zero, so no bar
			// is placed; the strip is cleared only until a graph has been drawn once.
			if( (endTime - startTime).TotalMinutes == 0){
				if( !searchFlg ){
					initialize();
				}
				return;
			}
		
			initialize();

			if( normalSearchFlg ){
				doDrawNormalRecGraph();
			}
			if( alarmSearchFlg ){
				doDrawAlarmRecGraph();
			}
			searchFlg = true;
			
		}

		/// <summary>
		/// 通常記録グラフを描く
		/// </summary>
		public void doDrawNormalRecGraph(){
			Graphics grp = this.CreateGraphics();				// Graphicsオブジェクトを作成

			SolidBrush sb = new SolidBrush(NormalColor);
			TimeSpan tspan = endTime - startTime;
			// Pixels per minute of the range. Example: width 460 over a 60-minute range gives
			// about 7.67, so a normal record 30 minutes after StartTime lands at x 230.
			double itv = (double)(this.Size.Width / tspan.TotalMinutes);
			TimeSpan tspan2 = normalRecTime - startTime;

			double start = (double)(itv * tspan2.TotalMinutes);

			grp.FillRectangle ( sb , 
				(float)start, 
				0, 
				5, this.Bottom);

			sb.Dispose();

			//後始末
			grp.Dispose();		

		}

		/// <summary>
		/// アラーム記録グラフを描く
		/// </summary>
		private void doDrawAlarmRecGraph(){
			Graphics grp = this.CreateGraphics();				// Graphicsオブジェクトを作成

			SolidBrush sb = new SolidBrush(AlarmColor);
			TimeSpan tspan = endTime - startTime;
			double itv = (double)(this.Size.Width / tspan.TotalMinutes);
			TimeSpan tspan2 = alarmRecTime - startTime;

			double start = (double)(itv * tspan2.TotalMinutes);

			
			grp.FillRectangle ( sb , 
				(float)start, 
				0, 
				5, this.Bottom);

			sb.Dispose();

			//後始末
			grp.Dispose();
		}

		/// <summary>
		/// マークを描く
		/// </summary>
		public void doDrawMark(int clickPoint){

			// clickPoint is used directly as a pixel x and is not stored, so the next doDrawGraph
			// clears the mark.
			Graphics grp = this.CreateGraphics();				// Graphicsオブジェクトを作成

			SolidBrush sb = new SolidBrush(MarkColor);
			grp.FillRectangle ( sb , 
				clickPoint, 
				0, 
				5, this.Bottom);

			sb.Dispose();

			//後始末
			grp.Dispose();
		}

		private void PanelGraph_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = System.Windows.Forms.DragDropEffects.All;
		}

		/// <summary>
		/// x and y are the two ends of a pixel selection in either order; they are sorted so
		/// markStart is the left edge.
		/// </summary>
		public void doZoom(int x, int y){
			
			if( x > y ){
				markStart = y;
				markEnd = x;
			}
			else{
				markStart = x;
				markEnd = y;
			}

			// A selection reaching x 0 or below leaves the range unchanged.
			if( markStart <= 0 || markEnd <= 0)
			{
				return;
			}

			TimeSpan span = endTime - startTime;

			//拡大は１０分まで
			if( span.TotalMinutes < 10){
				return;
			}

			// Minutes per pixel, the inverse of the drawing scale. Example: a 120-minute range on
			// 460 pixels gives about 0.261, so marks at 115 and 230 become 30 and 60 whole minutes
			// after StartTime.
			double itv = (double)(span.TotalMinutes / this.Size.Width);
			
			int prep = (int)(itv * markStart);
			int postp = (int)(itv * markEnd);
			
			// EndTime is moved first because both offsets are measured from the old StartTime; in
			// the example the new range runs from 30 to 60 minutes past the old start.
			endTime = startTime.AddMinutes(postp);

			startTime = startTime.AddMinutes(prep);

			initialize();

			doDrawGraph();
		}
	}
}
