/*
 * Names four grid sizes, numbered 0 to 3, and two quad arrangements; every extra name is an alias
 * with the same value.
 */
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
		// 他の画面で使われている名前
		One_Screen = One,
		Live = One,
		SingleImage = One,
		Four = TwoByTwo,
		FourImage = TwoByTwo,
		NiNe = ThreeByThree,
		SpecificPurpose = ThreeByThree,
		Sixteen = FourByFour,
		SixteenImage = FourByFour,
	}

	/// <summary>
	/// ４画面表示時のカメラ並びタイプ
	/// </summary>
	public enum QuadType : int
	{
		QuadType1 = 0,
		QuadType2 = 1,
		Quad4_4 = QuadType1,
	}
}
