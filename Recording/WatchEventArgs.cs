using System;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	/// <summary>
	/// WatchDriveCapacity クラスの Watch イベントに渡される引数です。
	/// </summary>
	public class WatchEventArgs : System.EventArgs
	{
		/// <summary>HDD の状態</summary>
		public State State;

		/// <summary>デフォルトコンストラクタです。</summary>
		public WatchEventArgs()
		{
		}
	}
}
