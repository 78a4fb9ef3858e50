/*
 * Draws a minute scale centred on a time value and lets the user drag it horizontally. During a
 * drag the centre moves one minute for every pixelPerMinute pixels, and outside updates to
 * TimeScaleValue are ignored. On release the control raises DragAndDropScale with the new centre
 * time if the mouse ended away from where it started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// 時刻目盛り: 中央の線が TimeScaleValue を指す。目盛りを左右にドラッグして離すと、
	/// 中央に来た時刻を DragAndDropScale で通知する。
	/// </summary>
	public class DynamicScale : System.Windows.Forms.Control
	{
		public delegate void DragAndDropScaleEventHandler(object sender, DragAndDropScaleEventArgs de);
		public event DragAndDropScaleEventHandler DragAndDropScale;

		private DateTime timeScaleValue = DateTime.Now;
		// 1 分あたりのピクセル数
		private int pixelPerMinute = 6;
		private bool dragging = false;
		private int dragStartX;
		private DateTime dragStartValue;

		public DynamicScale()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.BackColor = Color.White;
		}

		/// <summary>
		/// 自分自身（呼び出し側は DynamicScale.Instance 経由でイベントを登録する）
		/// </summary>
		public DynamicScale Instance{
			get{ return this; }
		}

		/// <summary>
		/// 中央の時刻（ローカル時刻）。ドラッグ中の更新は無視する。
		/// </summary>
		public DateTime TimeScaleValue{
			get{ return timeScaleValue; }
			set{
				// Values set during a drag are dropped, not queued, and still have no effect after
				// release.
				if(dragging) return;
				timeScaleValue = value;
				Invalidate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || !this.Enabled) return;
			dragging = true;
			dragStartX = e.X;
			dragStartValue = timeScaleValue;
			// Capture keeps move and up events arriving while the pointer is outside the control.
			this.Capture = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(!dragging) return;
			// 目盛りを右へ動かすと中央は過去の時刻になる
			timeScaleValue = dragStartValue.AddMinutes(-(double)(e.X - dragStartX) / pixelPerMinute);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(!dragging) return;
			timeScaleValue = dragStartValue.AddMinutes(-(double)(e.X - dragStartX) / pixelPerMinute);
			dragging = false;
			this.Capture = false;
			Invalidate();
			// A click without movement ends the drag but raises no event.
			if(e.X != dragStartX && DragAndDropScale != null)
			{
				DragAndDropScale(this, new DragAndDropScaleEventArgs(timeScaleValue));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(this.BackColor);
			int center = this.Width / 2;
			int h = this.Height;
			// 左端の時刻から 1 分ごとに目盛りを打ち、10 分ごとに時刻を書く
			DateTime left = timeScaleValue.AddMinutes(-(double)center / pixelPerMinute);
			// Truncating to the whole minute makes the ticks fall on minute boundaries.
			DateTime tick = new DateTime(left.Year, left.Month, left.Day, left.Hour, left.Minute, 0);
			using(Pen pen = new Pen(this.ForeColor))
			using(SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				// The loop runs one minute past the right edge so that a partial tick at the edge
				// is still drawn.
				for(; tick <= left.AddMinutes((double)this.Width / pixelPerMinute + 1); tick = tick.AddMinutes(1))
				{
					// With width 360 the centre is at 180, so a tick 2 minutes after the centre
					// time lands at x = 180 + 12 = 192.
					int x = center + (int)Math.Round((tick - timeScaleValue).TotalMinutes * pixelPerMinute);
					bool major = tick.Minute % 10 == 0;
					// Ten-minute ticks reach half the height; the others reach a quarter.
					g.DrawLine(pen, x, h - 1, x, major ? h / 2 : h * 3 / 4);
					if(major)
					{
						g.DrawString(tick.ToString("HH:mm"), this.Font, brush, x + 2, 0);
					}
				}
				g.DrawLine(pen, 0, h - 1, this.Width, h - 1);
			}
			using(Pen red = new Pen(Color.Red, 2))
			{
				g.DrawLine(red, center, 0, center, h);
			}
			base.OnPaint(e);
		}
	}
}
