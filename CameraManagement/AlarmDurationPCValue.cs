/*
 * Converts an AlarmDurationPC selection into seconds: two special members give -1 and 0, and every
 * other member is used as an index into the seconds table.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// Alarm事前/事後記録時間の値（cSG31以降、SD記録はレーサー２対応で事前/事後に分離するためにPC設定のみALARM事前に含める。）

	public class AlarmDurationPCValue
	{
		#region リソース
		/// <summary>
		/// Alarm時間値(秒値)
		/// </summary>
		private static readonly int[] anValue = {
			5,
			10,
			20,
			40,
			60,
			120,
			180,
			240,
			300,
			600,
			900
		};
		#endregion

		#region GetValue
		public static int GetValue(AlarmDurationPC r)
		{
			// PC_Default and PC_CC are tested before the table lookup, so their enum positions
			// never index anValue.
			if (r == AlarmDurationPC.PC_Default) return -1;
			if (r == AlarmDurationPC.PC_CC) return 0;

			// For example, enum value 4 gives 60 seconds; any value past index 10 throws.
			return anValue[(int)r];
		}
		#endregion
	}
}
