/*
 * Turns an alarm duration index into its combo box text. The table is picked by alarm area: PC
 * areas get time strings, SD memory gets OFF/ON, and every other area gets pre/post percentage
 * splits. A -1 index is the "no value" case and yields an empty string. The three-argument
 * overload also checks the camera model, because two models use a separate PC list.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// Alarm事前/事後記録時間の値（cSG31以降、SD記録はレーサー２対応で事前/事後に分離するためにPC設定のみALARM事前に含める。）

	public class AlarmDurationValue
	{
		#region リソース
		/// <summary>
		/// Alarm時間値(PC値)
		/// </summary>
		private static readonly string[] astrPCValue = {
			"5s",
			"10s",
			"20s",
			"40s",
			"1m",
			"2m",
			"3m",
			"4m",
			"5m",
			"10m",
			"15m"
		};

		/// <summary>
		///	Alarm時間値(Pc値　HD4000)
		/// </summary>
		private static readonly string[] astrPCValueHD4000 = {
			"5s",
			"10s",
			"15s",
			"20s",
			"30s",
			"45s",
			"1m",
			"2m",
			"3m",
			"4m",
			"5m",
			"CC"
		};

		/// <summary>
		/// Alarm時間値(SD値)
		/// </summary>
		private static readonly string[] astrSDValue = {
			"OFF",
			"ON"
		};

		/// <summary>
		/// Alarm時間値(PC以外値)
		/// </summary>
		private static readonly string[] astrNOTPCValue = {
			"0% 100%",
			"10% 90%",
			"20% 80%",
			"30% 70%",
			"40% 60%",
			"50% 50%"
		};
		#endregion

		#region GetString
		public static string GetString(int d, AlarmArea a, CameraModel model)
		{
			// -1 is checked first because it is not a valid index in any table.
			if (d == -1) return "";

			// The same index means different things per area. Index 2 gives "20s" for PC, "20%
			// 80%" for other areas, and throws for SD, whose table has only indexes 0 and 1.
			if (a == AlarmArea.PC) {
				// VCC-HD2500/VCC-HD4000
				if (model == CameraModel.VCC_HD4000 ||
					model == CameraModel.VCC_HD2500) return astrPCValueHD4000[d];
				// For the HD4000 and HD2500 models, index 2 gives "15s" instead of "20s". Only
				// their 12-entry table has index 11, "CC".
				return astrPCValue[d];			// Alarm事前記録時間
			} else if (a == AlarmArea.SD_Memory) {
				return astrSDValue[d];			// Alarm事前+事後記録時間
			} else {
				return astrNOTPCValue[d];		// Alarm事前アラーム記録時間
			}
		}

		/// <summary>
		/// Ignores the model and always uses the 11-entry PC table, so an index chosen from the
		/// HD4000 list can map to different text, or throw at 11.
		/// </summary>
		public static string GetString(int d, AlarmArea a)
		{
			if (d == -1) return "";

			if (a == AlarmArea.PC) {
				return astrPCValue[d];			// Alarm事前記録時間
			} else if (a == AlarmArea.SD_Memory) {
				return astrSDValue[d];			// Alarm事前+事後記録時間
			} else {
				return astrNOTPCValue[d];		// Alarm事前アラーム記録時間
			}
		}
		#endregion
	}
}
