/*
 * Maps a reverse-play range combo box index to a value from a fixed list (5 up to 600). An index
 * outside 0 to 10 throws.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// 逆再生の範囲の値

	public class BackRangeValue
	{
		#region リソース
		/// <summary>
		/// 逆再生値
		/// </summary>
		private static readonly int[] anValue = {
			5,
			10,
			15,
			30,
			45,
			60,
			120,
			180,
			240,
			300,
			600
		};
		#endregion

		#region GetValue
		public static int GetValue(int SelectedIndex)
		{
			return anValue[SelectedIndex];
		}
		#endregion
	}
}
