using System.ComponentModel;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// TrackBarEX の概要の説明です。
	/// </summary>
	public class TrackBarEX : TrackBar
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		public TrackBarEX()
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
		#region 動作メソッド
		/// <summary>
		/// 自身の描画を行う
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		/// <summary>
		/// ホイール回転制御（Windowsメッセージ制御）
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// 0x020A is WM_MOUSEWHEEL. It never reaches the base TrackBar and is handled only
			// through OnMouseWheel.
			const int Wm_Cap = 0x020A;
			if(m.Msg == Wm_Cap)
			{
				//既定の処理は行わない
				//  wmのメッセージは反転しているので適切なパラメータを設定してあげた
				MouseEventArgs me;
				// The low 32 bits of WParam hold the wheel delta in their high word, so the int
				// takes the delta's sign. Forward becomes -120 and back +120, one notch whatever
				// the delta.
				if(((int)(long)m.WParam) > 0)
				{
					me = new MouseEventArgs(MouseButtons.None , 0 ,0 ,0 , -120);
				}
				else
				{
					me = new MouseEventArgs(MouseButtons.None , 0 ,0 ,0 , 120);
				}
				this.OnMouseWheel(me);
				return;
			}
			
			base.WndProc (ref m);
		}
		#endregion
	}
}
