/*
 * Supplies frame-rate display strings for the combo boxes and numeric ips values by table index.
 * The PC area uses its own short list, and otherwise the signal format picks the NTSC or PAL list.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// レートの表示文字列や配列

	public class RateValue
	{
		#region リソース
		private static readonly string[] astrPCValue = {
			"1ips",
			"2ips",
			"3ips",
			"MAX"
		};

		private static readonly string[] astrNTSCValue = {
			"1ips",
			"2ips",
			"3ips",
			"5ips",
			"10ips",
			"15ips",
			"30ips"
		};

		private static readonly string[] astrPALValue = {
			"1ips",
			"2ips",
			"3ips",
			"5ips",
			"8ips",
			"12.5ips",
			"25ips"
		};
		#endregion

		#region GetString
		public static string GetString(int r, AlarmArea a, ImageMode im)
		{
			// -1 means no selection and is checked before any array is indexed.
			if (r == -1) return "";

			// The PC check comes before the signal format, so for PC index 3 gives "MAX" whether
			// the mode is NTSC or PAL.
			if (a == AlarmArea.PC) {
				return astrPCValue[r];			// PC
			}

			// Any mode other than NTSC reads the PAL list; for example, index 4 gives "10ips" for
			// NTSC and "8ips" for PAL.
			if (im == ImageMode.NTSC) {
				return astrNTSCValue[r];		// NTSC
			} else {
				return astrPALValue[r];			// PAL
			}
		}
		#endregion

		#region 省略 (EmbedManageではありませんが
		/// <summary>
		/// Row 0 is NTSC and row 1 is PAL, with columns matching the NTSC and PAL string lists; for
		/// example, GetValue(1, 5) returns 12.5.
		/// </summary>
		private static double[,] anRateValue = {
			{ 1.0, 2.0, 3.0, 5.0, 10.0, 15.0, 30.0 },		// NTSC
			{ 1.0, 2.0, 3.0, 5.0, 8.0, 12.5, 25.0 }			// PAL
		};

		internal static double GetValue(int imagemode, int rate)
		{
			return anRateValue[imagemode, rate];
		}
		#endregion
	}
}
