using System;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
#region Enumeration
	//----------------------------------------------------
	// EventArgs 用の列挙型
	//----------------------------------------------------

	/// <summary>
	/// WatchDriveCapacity クラスの Watch イベントに渡される WatchEventArgs が
	/// どの状態にあるかを表す列挙型です。
	/// </summary>
	public enum State
	{
		/// <summary>通常</summary>
		Normal,
		/// <summary>警告</summary>
		Warning,
		/// <summary>重大警告</summary>
		Error,
		/// <summary>録画が止まる極めて危機的だ</summary>
		Stop,
		/// <summary>BuzzerManager での名前: 録画中(Normal)、空き警告(Warning)、満杯(Stop)</summary>
		Rec = Normal,
		Free = Warning,
		Full = Stop
	}

	//----------------------------------------------------
	// RecordTimer 用の列挙型
	//----------------------------------------------------

	/// <summary>
	/// 曜日の番号
	/// </summary>
	public enum Week
	{
		/// <summary><para>日曜日</para><para></para></summary>
		Sun = 7,
		/// <summary><para>月曜日</para><para></para></summary>
		Mon = 1,
		/// <summary><para>火曜日</para><para></para></summary>
		Tue = 2,
		/// <summary><para>水曜日</para><para></para></summary>
		Wed = 3,
		/// <summary><para>木曜日</para><para></para></summary>
		Thu = 4,
		/// <summary><para>金曜日</para><para></para></summary>
		Fri = 5,
		/// <summary><para>土曜日</para><para></para></summary>
		Sat = 6,
		/// <summary><para>毎日</para><para></para></summary>
		Dly = 0,
		/// <summary>毎日 (タイマー設定画面の名前; コンボ 0 = 毎日、1..7 = 月..日)</summary>
		EveryDay = Dly
	}
#endregion
}
