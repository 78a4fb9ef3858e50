/*
 * Renders the time scale for a timeline: on a black bitmap it draws white tick lines in the lower
 * half and white labels along the top, spacing the ticks according to the length of the range.
 * SetRange stores the start and end times and calls doDraw. doDraw resets the bitmap, asks
 * setScaleRange for a day, hour, ten-minute or no-tick scale, runs the matching drawScale method,
 * and shows a clone of the bitmap as the PictureBox Image. Each tick goes through drawLine and
 * drawString, which open their own Graphics on the shared bmpRange field, so initialize must have
 * created it first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// PanelNumberGraph の概要の説明です。
	/// </summary>
	public class PanelNumberGraph : System.Windows.Forms.PictureBox
	{
		private const int ONE_DAY_HOUR = 24;
		private const int ONE_HOUR_MINUTE = 60;
		private const int TEN_MINUTE = 10;
		private const string RANGESCALE_DAY = "RANGESCALE_DAY";
		private const string RANGESCALE_HOUR = "RANGESCALE_HOUR";
		private const string RANGESCALE_TEN_MINUTE = "RANGESCALE_TEN_MINUTE";
		private const string RANGESCALE_NOTHING = "RANGESCALE_NOTHING";
		private const string RANGESCALE = "RANGESCALE";
		private const string TIMESPAN = "TIMESPAN";

		private DateTime startTime;
		private DateTime endTime;

		/// <summary>
		/// Created once at the control's size on the first draw and reused afterwards; resizing the
		/// control later does not resize it.
		/// </summary>
		private Bitmap bmpRange;
		
		private System.ComponentModel.Container components;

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
			// Until a non-empty range has been drawn once, each paint retries doDraw; after that
			// the base class paints the stored Image.
			if (bmpRange == null)
			{
				doDraw();
			}
		
			base.OnPaint (e);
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
		/// 日付文字列と目盛りの設定
		/// </summary>
		public void SetRange(DateTime sTime, DateTime eTime)
		{
			startTime = sTime;
			endTime = eTime;

			doDraw();
		}

		#region private method
		/// <summary>
		/// 描画を行う
		/// </summary>
		private void doDraw()
		{
			TimeSpan rangeSpan = endTime - startTime;
			// An empty range returns before the bitmap is touched, so the previously shown scale
			// stays.
			if(rangeSpan.TotalMinutes == 0)
			{
				return;
			}

			initialize();

			if(startTime.CompareTo(null) == 0 || endTime.CompareTo(null) == 0)
			{
				return;
			}
		
			//スケールの範囲を決定
			Hashtable hashRange = setScaleRange();
			TimeSpan ts = (TimeSpan)hashRange[TIMESPAN];
			string scaleRange = (string)hashRange[RANGESCALE];

			//一日目盛りの描画
			if(scaleRange.Equals(RANGESCALE_DAY))
			{
				drawScaleDay(ts);
			}
			else if(!scaleRange.Equals(RANGESCALE_NOTHING))
			{
				//10分単位の描画
				if(scaleRange.Equals(RANGESCALE_TEN_MINUTE))
				{
					drawScaleTenMinute(ts);
				}
				//時単位の描画
				else if(scaleRange.Equals(RANGESCALE_HOUR))
				{
					drawScaleHour(ts);
				}
			}

			// 描画時に、毎回デフォルトのイメージを作らないで
			// 一旦作ったBitMapをコピーして使うほうが良い はず
			this.Image = bmpRange.Clone() as Image;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void initialize()
		{
			if(bmpRange == null)
			{
				bmpRange = new Bitmap(this.Width, this.Height);
			}
	
			using(Graphics g = Graphics.FromImage(bmpRange))
			{
				// Wipes the ticks of the previous range, then redraws the two fixed end lines at x
				// 2 and width-3.
				g.Clear(Color.Black);

				//目盛りの最初と最後に線を引く
				drawLine(2);
				drawLine((this.Size.Width - 3));
			}
		}

		/// <summary>
		/// 目盛り範囲の設定
		/// </summary>
		private Hashtable setScaleRange()
		{
			Hashtable hash = new Hashtable();
			// More than 24 hours gives day ticks, up to 10 minutes gives none, under 60 minutes
			// gives ten-minute ticks, and 60 minutes up to exactly 24 hours gives hour ticks.
			TimeSpan span = endTime - startTime;

			//表示範囲が１日以上の場合
			if(span.TotalHours > 24)
			{
				hash.Add(RANGESCALE, RANGESCALE_DAY);
				hash.Add(TIMESPAN, span);
			}
			//１０分以下の場合
			else if(span.TotalMinutes <= 10)
			{
				hash.Add(RANGESCALE, RANGESCALE_NOTHING);
				hash.Add(TIMESPAN, span);
			}
			//１０分から１時間の場合
			else if(span.TotalMinutes < 60)
			{
				hash.Add(RANGESCALE, RANGESCALE_TEN_MINUTE);
				hash.Add(TIMESPAN, span);
			}
			//１時間以上の場合
			else
			{
				hash.Add(RANGESCALE, RANGESCALE_HOUR);
				hash.Add(TIMESPAN, span);
			}
			
			return hash;
		}

		/// <summary>
		/// 目盛りを１日単位で描く
		/// </summary>
		private void drawScaleDay(TimeSpan ts)
		{
			float itv = (float)(this.Size.Width / ts.TotalMinutes);
			DateTime columnDate = startTime;
			// Ticks sit at midnights, so the first one is placed left of x 0 by the time elapsed
			// since midnight on the start day. Example: width 460 over 2880 minutes gives about
			// 0.16 pixels per minute; a 06:00 start puts the first midnight near -57 and the next
			// near 172, labelled with the following day.
			float start = -(startTime.Hour * 60 + startTime.Minute) * itv;
			float position = 0;
			int chkI = 0;
			while(this.Size.Width >= position)
			{
				if(chkI==0){
					position = start;
				}
				else{
					position = (float)(60*24*chkI * itv + start);
					columnDate = columnDate.AddDays(1);
				}
				drawLine((int)position);
				drawString((int)position, columnDate.Day.ToString());

				chkI++;
			}   
		}

		/// <summary>
		/// 目盛りを１０分単位で描く
		/// </summary>
		private void drawScaleTenMinute(TimeSpan ts)
		{
			float scaleNumber = (float)ts.TotalMinutes / (float)10;
			float itv = this.Size.Width / scaleNumber;
			// Minutes up to the next multiple of ten; a start already on a multiple gives 10, not
			// 0, so the first tick comes a full step later.
			int addMinute = TEN_MINUTE - startTime.Minute % TEN_MINUTE;
			float chk = (float)startTime.Second / 60;
			// itv is pixels per ten minutes, so dividing by 10 turns the minute offset, less the
			// elapsed seconds, into pixels. Example: width 460 over 45 minutes gives scaleNumber
			// 4.5 and itv about 102; a 12:03:30 start puts the first tick near 66, labelled 10.
			float start = (float)((itv * (addMinute - chk)) / 10);
			DateTime addDate = startTime;
			addDate = addDate.AddMinutes(addMinute);
			float position = 0;

			// A fractional scaleNumber rounds up here, so 4.5 yields five ticks, labelled 10, 20,
			// 30, 40 and 50.
			for(int i = 0; i < scaleNumber; i++)
			{
				if(i == 0)
				{
					position = start;
				}
				else
				{
					position = (float)(itv * i + start);
					addDate = addDate.AddMinutes(10);
				}
				drawLine((int)position);
				drawString((int)position, addDate.Minute.ToString());
			}
		}

		/// <summary>
		/// 目盛りを1時間単位で描く
		/// </summary>
		private void drawScaleHour(TimeSpan ts)
		{
			float itv = (float)(this.Size.Width / ts.TotalMinutes);
			DateTime columnDate = startTime;
			// Seconds are ignored. Example: a 09:20 start over 180 minutes on 460 pixels gives
			// about 2.56 pixels per minute, so the first tick lands near 102 and is labelled 10
			// once the hour is advanced.
			float start = (float)((60 - startTime.Minute) * itv);
			float position = 0;
			int chkI = 0;
			while(this.Size.Width >= position)
			{
				if(chkI==0){
					position = start;
				}
				else{
					position = (float)(60 * chkI * itv + start); 
				}
				drawLine((int)position);
				columnDate = columnDate.AddHours(1);
				drawString((int)position, columnDate.Hour.ToString());

				chkI++;
			}  
		}

		/// <summary>
		/// 線を引く
		/// </summary>
		private void drawLine(int x)
		{
			using(Graphics g = Graphics.FromImage(bmpRange))
			{
				//ペンを定義
			Pen pen = new Pen(System.Drawing.Color.White, 5);
				// Ticks fill only the lower half, below the labels drawn at y 0.
				g.DrawLine(pen, x, ((this.Size.Height / 2) + 1),
					x, this.Size.Height);
				pen.Dispose();
			}
		}
		/// <summary>
		/// 文字列描画
		/// </summary>
		private void drawString(int x, string str)
		{

			// Labels within 22 pixels of either edge are skipped, while the ticks there are still
			// drawn.
			if(x > this.Size.Width - 22 || x < 22)
				return;

			// Shifts the text left by roughly half its width, 7 pixels for two digits and 4 for
			// one, so it sits centred on the tick.
			if(str.Length > 1)
			{
				x -= 7;
			}
			else
			{
				x -= 4;
			}

			Graphics g = Graphics.FromImage(bmpRange);

			Font font;
			try
			{
				font = new Font("Arial",8);
				g.DrawString(str, font, System.Drawing.Brushes.White,x,0);
				font.Dispose();
			}
			finally
			{
				//後始末
				if( g != null ){
					g.Dispose();
				}
			}
		}

		/// <summary>
		/// 両端の矢印を描く  未使用
		/// </summary>
		private void drawAllow()
		{
			// Draws arrow-capped lines in the upper half at x 4 and width-6.
			using(Graphics g = Graphics.FromImage(bmpRange))
			{
				Pen pen = new Pen(System.Drawing.Color.White, 5);

				pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				g.DrawLine(pen, 4, 0, 4, (this.Size.Height / 2) - 1);
				g.DrawLine(pen, (this.Size.Width - 6), 0, (this.Size.Width - 6),
					(this.Size.Height / 2) - 1);
				pen.Dispose();
			}
		}
	#endregion
	}
}
