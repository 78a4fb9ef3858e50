using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// 「読込中」ダイアログ。Sending と同じく、作業スレッドが ok_close を呼ぶと OK で閉じ、
	/// キャンセルボタンは Cancel を返す。文言だけが違う。
	/// </summary>
	public class Reading : Sending
	{
		public Reading()
		{
			this.label1.Text = "Reading the settings. Please wait...";
			this.Name = "Reading";
		}
	}
}
