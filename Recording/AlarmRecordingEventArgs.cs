using System;

namespace TALVATO.VASW50.NetworkRecorder.Recording {
	/// <summary>
	/// AlarmRecording のイベント用の型です。
	/// </summary>
	public class AlarmRecordingEventArgs : System.EventArgs {
		//====================================================
		/// <summary>インスタンスのライフサイクル</summary>
		//====================================================
		/// <summary>デフォルトコンストラクタです。</summary>
		public AlarmRecordingEventArgs() {}
	}
}
