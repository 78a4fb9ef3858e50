/*
 * Maps a PlaySpeed enum value to a speed multiplier from 0.05 to 100.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// 再生速度の値

	public class PlaySpeedValue
	{
		#region リソース
		/// <summary>
		/// 再生速度値
		/// </summary>
		private static readonly double[] anValue = {
			0.05,
			0.1,
			0.2,
			0.5,
			1.0,
			2.0,
			5.0,
			10.0,
			20.0,
			50.0,
			100.0,
			1.0			// 逆再生
		};
		#endregion

		#region GetValue
		public static double GetValue(PlaySpeed speed)
		{
			// The last entry is 1.0 for reverse play, so it has the same multiplier as normal
			// speed; values past index 11 throw.
			return anValue[(int)speed];
		}
		#endregion
	}
}
