namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// レートの値

	public class RatePC_NTSCValue
	{
		#region リソース
		/// <summary>
		/// レート値(ミリ秒値)
		/// </summary>
		private static readonly int[] anValue = {
			1000,		// 1ips
			500,		// 2ips
			333,		// 3ips
			1			// MAX
		};
		#endregion

		#region GetValue
		/// <summary>
		/// Milliseconds between frames, with 1 standing for MAX.
		/// </summary>
		public static int GetValue(RatePC_NTSC r)
		{
			// Index 3 returns 1 ms rather than a real interval.
			return anValue[(int)r];
		}
		#endregion
	}
}
