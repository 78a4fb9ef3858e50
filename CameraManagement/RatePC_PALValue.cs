namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// レートの値

	public class RatePC_PALValue
	{
		#region リソース
		/// <summary>
		/// レート値(ミリ秒)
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
		/// Same table as NTSC; only the enum type differs.
		/// </summary>
		public static int GetValue(RatePC_PAL r)
		{
			// Index 3 gives the MAX value of 1 ms.
			return anValue[(int)r];
		}
		#endregion
	}
}
