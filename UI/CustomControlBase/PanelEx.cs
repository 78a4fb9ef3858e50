/*
 * Paints a panel as a frame of FlameColor with an InnerColor fill inset by FlameSize pixels. Each
 * property setter triggers a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// 枠付きパネル: FlameSize ピクセルの枠を FlameColor で描き、その内側を InnerColor で塗る。
	/// </summary>
	public class PanelEx : System.Windows.Forms.Panel
	{
		private Color flameColor = SystemColors.Control;
		private int flameSize = 1;
		private Color innerColor = Color.White;

		public PanelEx()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Color FlameColor{
			get{ return flameColor; }
			set{ flameColor = value; Invalidate(); }
		}

		public int FlameSize{
			get{ return flameSize; }
			set{ flameSize = value; Invalidate(); }
		}

		public Color InnerColor{
			get{ return innerColor; }
			set{ innerColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;
			using(SolidBrush flame = new SolidBrush(flameColor))
			{
				// The whole client area is first filled with the frame colour, and the inner fill
				// then covers all of it except the border.
				e.Graphics.FillRectangle(flame, rect);
			}
			rect.Inflate(-flameSize, -flameSize);
			// A frame as thick as half the panel leaves nothing inside: a 10-pixel frame on a
			// 20-pixel-high panel gives height 0, so the panel shows only the frame colour.
			if(rect.Width > 0 && rect.Height > 0)
			{
				using(SolidBrush inner = new SolidBrush(innerColor))
				{
					e.Graphics.FillRectangle(inner, rect);
				}
			}
			base.OnPaint(e);
		}
	}
}
