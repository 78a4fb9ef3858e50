/*
 * Holds what the live view needs about one camera. The title is kept in the Label passed in and is
 * read and written through it. Number, layout ID and enabled flag are plain fields with no checks.
 */
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;
using TALVATO.VASW50.NetworkRecorder.UserManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// カメラ情報を保持しています。使用中のカメラであれば、いつでもカメラ情報を
	/// 取得することが出来ます。
	/// </summary>
	public class CameraGraph
	{
		private Label label;
		
		private int cameraNo; 
		/// <summary>
		/// Defaults to 0 and changes only through the setter, so a -1 offline value must come from
		/// the caller.
		/// </summary>
		private int layoutID;
		private bool enabled;
		
		/// <summary>
		/// ラベルを使って、CameraGraphクラスを作成します。
		/// </summary>
		/// <param name="label">カメラタイトルに表示するラベル</param>
		public CameraGraph( Label label )
		{
			// A null label is stored as given, and CameraTitle then throws NullReferenceException.
			this.label = label;
		}
		
		/// <summary>
		/// カメラタイトルです。
		/// </summary>
		public string CameraTitle
		{
			get
			{
				return label.Text;
			}
			set
			{
				label.Text = value;
			}
		}
		
		/// <summary>
		/// カメラの位置です。一意に決まっています。
		/// オフライン時にも有効です。
		/// </summary>
		public int CameraNo
		{
			get
			{
				return cameraNo;
			}
			set
			{
				cameraNo = value;
			}
		}	
		
		/// <summary>
		/// キャプチャされているレイアウトIDです。オフライン時は-1を返します。
		/// </summary>
		public int LayoutID
		{
			get
			{
				return layoutID;
			}
			set
			{
				layoutID = value;
			}
		}
		
		/// <summary>
		/// 有効な(ユーザーに許されている)カメラであるか。
		/// </summary>
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}
	}
}
