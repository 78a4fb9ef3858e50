/*
 * Implements an image-based button that paints one of three supplied images (normal, pressed or
 * disabled) stretched over the client area, optionally making the colour of the image's top-left
 * pixel transparent. The btnState field decides which image is drawn. Mouse-down and mouse-up
 * switch it while the left button is held, PressedFlg latches it in the pressed state, and
 * enabling or disabling the control re-derives it from that latch. Image setters repaint only once
 * the handle exists and the control is visible. A designer class hides the inherited image,
 * background and border properties, so only this class's image properties are set at design time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// PictureBoxEX の概要の説明です。
	/// 
	/// ボタンをクリックしたときの表示が押された感じで動かなかったので継承して描き方だけを変更しました
	/// 
	/// </summary>
	[System.ComponentModel.Designer(typeof(PictureBoxEX.PictureBoxExDesigner))]
	public class PictureBoxEX : PictureBox
	{
		//
		// Windows フォーム デザイナ サポートに必要です。
		//
		private System.ComponentModel.Container components = null;

		#region Private Declarations

		private Image normalImage;
		private Image pressedImage;
		private Image disableImage;
		private bool penetration = true;	//透過処理
		/// <summary>
		/// The latched state set through PressedFlg; mouse clicks do not change it.
		/// </summary>
		private bool pressed = false;		//クリックした状態（クリックしなおすと通常表示に戻る）

		public enum ButtonState
		{
			/// <summary>
			/// Normal comes first, so btnState starts as Normal.
			/// </summary>
			Normal, Pressed
		}

		/// <summary>
		/// ボタンの状態を制御する
		/// </summary>
		ButtonState btnState; 

		#endregion

		#region Designer

		/// <summary>
		/// デザイン時に引く数字、文字はすべてデフォルトのプロパティをたたいて設定していくののでExeにだけ効く
		/// </summary>
		internal class PictureBoxExDesigner : ControlDesigner
		{
			/// <summary>
			/// Runs when the designer builds the property list, so the removed entries no longer
			/// appear in the property grid.
			/// </summary>
			protected override void PostFilterProperties(IDictionary Properties)
			{
				//Base クラスが宣言されてるプロパティを隠したければ remove メソッドを使う
				Properties.Remove("BackgroundImage");
				Properties.Remove("Image");
				Properties.Remove("BorderStyle");
				Properties.Remove("BackColor");
			}
		}

		#endregion

		#region public properties

		[Category("ShowImage"), Description("通常表示のイメージ"), DefaultValue(typeof(Image), "HotTrack")]
		public Image NormalImage
		{
			get{ return normalImage; }
			set
			{
				normalImage = value;
				if(IsHandleCreated && Visible)
				{
					Invalidate();
				}
			}
		}

		[Category("ShowImage"), Description("マウス押下時のイメージ"), DefaultValue(typeof(Image), "HotTrack")]
		public Image PressedImage
		{
			get{ return pressedImage; }
			set
			{
				pressedImage = value;
				if(IsHandleCreated && Visible)
				{
					Invalidate();
				}
			}
		}

		[Category("ShowImage"), Description("コントロール無効時のイメージ"), DefaultValue(typeof(Image), "HotTrack")]
		public Image DisableImage
		{
			get {return disableImage;}
			set
			{
				disableImage = value;
				if(IsHandleCreated && Visible)
				{
					Invalidate();
				}
			}
		}

		[Category("Penetration"), Description("透過処理"), DefaultValue(typeof(Image), "HotTrack")]
		public bool Penetration
		{
			get {return penetration;}
			set
			{
				penetration = value;
				if(IsHandleCreated && Visible)
				{
					Invalidate();
				}
			}
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PictureBoxEX()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//Size プロパティを初期化
			base.Size = new Size( 32, 32 );
			this.BackColor = Color.Transparent;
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// プロパティにＯＫを押下した直後に呼び出されるメソッド 裏で呼ばれているみたいです。
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			//Graphics gを渡して、独自のボタンの絵を書く
			DrawButton( pe.Graphics );
		}

		/// <summary>
		/// 独自のボタンを描画する
		/// </summary>
		private void DrawButton(Graphics g)
		{
			//画像による状態の切替え
			switch(btnState)
			{
				// Enabled is checked only in the Normal state; OnEnabledChanged puts a disabled
				// control back in Normal, so the disabled image shows.
				case ButtonState.Normal:
					//ボタンが有効・無効の判定
					if(!this.Enabled)
					{
						DrawDisabledButton(g);
					}
					else
					{
						DrawNormalButton(g);
					}
					break;
				case ButtonState.Pressed:
					// Falls back to the normal image when no pressed image was given.
					if(pressedImage != null)
					{
						DrawPressedButton(g);
					}
					else
					{
						DrawNormalButton(g);
					}
					//一応
					break;
			}
		}

		/// <summary>
		/// ボタンがUpのときに描画
		/// </summary>
		private void DrawNormalButton( Graphics g)
		{
			if(null == normalImage)
			{ 
				return;
			}
			
			// Drawing from a new Bitmap means MakeTransparent changes only this copy, leaving the
			// stored image as it was; the copy is disposed after each paint.
			using(Bitmap bmp = new Bitmap(normalImage))
			{
				DrawButton(g,bmp);
			}
		}

		/// <summary>
		/// ボタンがDisable状態のとき描画
		/// </summary>
		private void DrawDisabledButton(Graphics g)
		{
			if(null == disableImage)
			{ 
				return;
			}

			using(Bitmap bmp = new Bitmap(disableImage))
			{
				DrawButton( g , bmp );
			}
		}

		/// <summary>
		/// ボタンがDown状態のとき描画
		/// </summary>
		private void DrawPressedButton(Graphics g)
		{
			if(null == pressedImage)
			{ 
				return;
			}

			using(Bitmap bmp = new Bitmap(pressedImage))
			{
				DrawButton(g,bmp);
			}
		}

		/// <summary>
		/// ボタン描画(透過表示も)
		/// </summary>
		private void DrawButton(Graphics g,Bitmap bmp)
		{
			// The top-left pixel is taken as the background colour, and every pixel of that colour
			// becomes transparent.
			if(true == penetration)
			{
				//指定した色を透明にする
				bmp.MakeTransparent( bmp.GetPixel(0,0) );
			}

			// The image is scaled to the whole client area, so its proportions follow the
			// control's size.
			g.DrawImage( bmp , ClientRectangle );
		}

		/// <summary>
		/// クリックしたままの状態を維持止める処理
		/// ボタンの有効/無効に関係なくクリックにより状態が切り替わってしまうので無効のときは
		/// 処理しないようにしています
		/// </summary>
		public bool PressedFlg
		{
			get{ return pressed; }
			set
			{
				// Setting the flag takes effect at once, whether or not the control is enabled.
				pressed = value;
				
				//フラグによる処理の分岐
				if(pressed)
				{ 
					btnState = ButtonState.Pressed; 
				}
				else
				{
					btnState = ButtonState.Normal;
				}
				
				Invalidate();
			}
		}

		#region 記念碑ボタン制御

		/// <summary>
		/// 通常使用したとき
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(MouseButtons.Left == e.Button)
			{
				btnState = ButtonState.Pressed;
				// Refresh paints immediately instead of waiting for the message queue, so the
				// pressed image is visible while the button is held.
				this.Refresh();
			}

			base.OnMouseDown (e);
		}

		/// <summary>
		/// 何もしていないとき
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(MouseButtons.Left == e.Button)
			{
				// Releasing the left button returns to Normal even when PressedFlg is true; the
				// latched look returns on the next PressedFlg set or Enabled change.
				btnState = ButtonState.Normal;
				Invalidate();
			}
	
			base.OnMouseUp (e);
		}

		#endregion

		/// <summary>
		/// Enable → Disable
		/// Disable → Enable
		/// 状態の変更
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			//クリック状態を維持しているとき
			if(this.Enabled && pressed)
			{
				// Disabling always shows Normal, and re-enabling restores Pressed if the latch is
				// still set.
				btnState = ButtonState.Pressed;
			}
			else
			{
				btnState = ButtonState.Normal;
			}

			base.OnEnabledChanged (e);
			Invalidate();
		}
	}
}
