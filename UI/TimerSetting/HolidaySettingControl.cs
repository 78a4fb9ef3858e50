/*
 * Builds the holiday tab in code: month and day headers over two columns, then one numbered pair
 * of drop-down lists per HolidaySetting.ItemCount entry. Each pair is wrapped in a
 * HolidaySettingData and kept in the array that Data returns.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.Recording;

namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
	/// <summary>
	/// Holiday tab of the timer setting dialog: HolidaySetting.ItemCount rows of month and day.
	/// </summary>
	public class HolidaySettingControl : UserControl
	{
		private HolidaySettingData[] data = new HolidaySettingData[HolidaySetting.ItemCount];

		public HolidaySettingData[] Data
		{
			get { return data; }
		}

		public HolidaySettingControl()
		{
			// The texts come from the resources named after TimerSettingControl.
			ResourceManager resources = new ResourceManager(typeof(TimerSettingControl));
			this.SuspendLayout();
			// Rounds up so an odd count puts the extra entry in the left column. With 21 entries,
			// rows is 11: index 10 ends the left column at y 334, and index 11 starts the right
			// column at x 290, y 34.
			int rows = (HolidaySetting.ItemCount + 1) / 2;
			for (int col = 0; col < 2; col++)
			{
				AddLabel(resources.GetString("Holiday.Month"), 60 + col * 290, 8, 90);
				AddLabel(resources.GetString("Holiday.Day"), 160 + col * 290, 8, 90);
			}
			for (int i = 0; i < data.Length; i++)
			{
				int x = (i / rows) * 290;
				int y = 34 + (i % rows) * 30;
				AddLabel(string.Format("{0}", i + 1), x + 12, y + 3, 40);
				ComboBox month = NewCombo(x + 60, y, 12);
				// The day list always offers 31 days, whatever month is chosen.
				ComboBox day = NewCombo(x + 160, y, 31);
				data[i] = new HolidaySettingData(month, day);
			}
			this.Name = "HolidaySettingControl";
			this.Size = new Size(600, 372);
			this.ResumeLayout(false);
		}

		private void AddLabel(string text, int x, int y, int width)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(x, y);
			label.Size = new Size(width, 20);
			this.Controls.Add(label);
		}

		private ComboBox NewCombo(int x, int y, int count)
		{
			ComboBox combo = new ComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Location = new Point(x, y);
			combo.Size = new Size(90, 21);
			// The "--" entry is index 0 and is preselected, so index n stands for month or day n.
			combo.Items.Add("--");
			for (int n = 1; n <= count; n++)
				combo.Items.Add(n.ToString("00"));
			combo.SelectedIndex = 0;
			this.Controls.Add(combo);
			return combo;
		}
	}
}
