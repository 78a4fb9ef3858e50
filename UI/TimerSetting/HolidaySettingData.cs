using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
	/// <summary>
	/// One holiday row of HolidaySettingControl: month and day combos whose index 0 ("--") is
	/// blank, index n the n-th month or day.
	/// </summary>
	public class HolidaySettingData
	{
		public ComboBox month = null;
		public ComboBox day = null;

		public HolidaySettingData(ComboBox month, ComboBox day)
		{
			this.month = month;
			this.day = day;
		}
	}
}
