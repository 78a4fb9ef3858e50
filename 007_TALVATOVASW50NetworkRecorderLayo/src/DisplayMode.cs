namespace TALVATO.VASW50.NetworkRecorder.LayoutManagement
{
	/// <summary>
	/// 画面分割表示モード
	/// </summary>
	public enum DisplayMode : int
	{
		One = 0,
		TwoByTwo = 1,
		ThreeByThree = 2,
		FourByFour = 3,
	}

	/// <summary>
	/// ４画面表示時のカメラ並びタイプ
	/// </summary>
	public enum QuadType : int
	{
		QuadType1 = 0,
		QuadType2 = 1,
	}
}
