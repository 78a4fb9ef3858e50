using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI
{
	/// <summary>
	/// 設定画面の行で使うテキストボックス。
	/// </summary>
	public class CustomTextBox : TextBox
	{
	}
}
