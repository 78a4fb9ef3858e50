/*
 * Maps an AlarmArea enum value to the string shown for it in the alarm area combo box, using the
 * enum's integer value as the array index.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// PCとPC以外のカメラへAlarmを設定する際の値（コンボボックスの表示文字列）

	public class AlarmAreaValue
	{
		#region リソース
		private static readonly string[] astrAlarmAreaValue = {
			"PC",
			"0.5MB",
			"1MB",
			"2MB",
			"4MB",
			"6MB",
			"8MB",
			"16MB",
			"24MB",
			"32MB",
			"SD",
			"MAX"
		};
		#endregion

		public static string GetString(AlarmArea a)
		{
			// No range check, so an enum value outside 0 to 11 throws IndexOutOfRangeException.
			return astrAlarmAreaValue[(int)a];
		}
	}
}
