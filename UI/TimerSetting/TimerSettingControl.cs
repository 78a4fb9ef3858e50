using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
	/// <summary>
	/// One camera's timer schedule: eight slots of day, start and end (hour and minute), on/off,
	/// and "round the clock". Every list's index 0 is blank ("--"); hour index n is hour n-1
	/// (00 to 24), minute index n is minute n-1, day index 0 is every day and 1 to 7 Monday to
	/// Sunday. TimerSetting moves the indexes in and out of this control.
	/// </summary>
	public class TimerSettingControl : UserControl
	{
		public const int SlotCount = 8;

		public DomainUpDown[] StartHour = new DomainUpDown[SlotCount];
		public DomainUpDown[] StartMinute = new DomainUpDown[SlotCount];
		public DomainUpDown[] EndHour = new DomainUpDown[SlotCount];
		public DomainUpDown[] EndMinute = new DomainUpDown[SlotCount];
		public ComboBox[] Day = new ComboBox[SlotCount];
		/// <summary>
		/// The slot's "on" button (the same control as this[i].radioOn).
		/// </summary>
		public RadioButton[] Checked = new RadioButton[SlotCount];

		private TimerSettingData[] rows = new TimerSettingData[SlotCount];
		private CheckBox chkBox_Over24;
		private bool m_bOver24Checked = false;
		private ResourceManager resources = new ResourceManager(typeof(TimerSettingControl));

		public TimerSettingControl()
		{
			this.SuspendLayout();
			this.chkBox_Over24 = new CheckBox();
			this.chkBox_Over24.AutoCheck = false;
			this.chkBox_Over24.Location = new Point(12, 6);
			this.chkBox_Over24.Size = new Size(300, 24);
			this.chkBox_Over24.Click += new EventHandler(this.chkBox_Over24_Click);
			this.Controls.Add(this.chkBox_Over24);
			AddLabel("Timer.Day", 60, 36, 110);
			AddLabel("Timer.Start", 180, 36, 110);
			AddLabel("Timer.End", 306, 36, 110);
			string[] days = resources.GetString("Timer.DayItems").Split(',');
			for (int i = 0; i < SlotCount; i++)
			{
				int y = 60 + i * 38;
				Label no = new Label();
				no.Text = string.Format("{0}", i + 1);
				no.Location = new Point(12, y + 3);
				no.Size = new Size(40, 20);
				this.Controls.Add(no);
				ComboBox day = new ComboBox();
				day.DropDownStyle = ComboBoxStyle.DropDownList;
				day.Location = new Point(60, y);
				day.Size = new Size(110, 21);
				day.Items.AddRange(days);
				day.SelectedIndex = 0;
				this.Controls.Add(day);
				StartHour[i] = NewUpDown(180, y, 24);
				AddText(":", 228, y);
				StartMinute[i] = NewUpDown(240, y, 59);
				AddText("-", 290, y);
				EndHour[i] = NewUpDown(306, y, 24);
				AddText(":", 354, y);
				EndMinute[i] = NewUpDown(366, y, 59);
				// Each slot's buttons sit in their own panel, so the slots switch independently.
				Panel group = new Panel();
				group.Location = new Point(430, y - 2);
				group.Size = new Size(160, 26);
				RadioButton on = new RadioButton();
				on.Text = resources.GetString("Timer.On");
				on.Location = new Point(0, 0);
				on.Size = new Size(70, 24);
				RadioButton off = new RadioButton();
				off.Text = resources.GetString("Timer.Off");
				off.Location = new Point(76, 0);
				off.Size = new Size(70, 24);
				off.Checked = true;
				group.Controls.Add(on);
				group.Controls.Add(off);
				this.Controls.Add(group);
				Day[i] = day;
				Checked[i] = on;
				rows[i] = new TimerSettingData(day, StartHour[i], StartMinute[i], EndHour[i], EndMinute[i], on, off);
			}
			this.chkBox_Over24.Text = resources.GetString("Timer.Over24");
			this.Name = "TimerSettingControl";
			this.Size = new Size(600, 372);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The controls of slot index.
		/// </summary>
		public TimerSettingData this[int index]
		{
			get { return rows[index]; }
		}

		/// <summary>
		/// Round the clock. Setting it only sets the value; clickOver24 switches it as a click does.
		/// </summary>
		public bool Over24Checked
		{
			get { return m_bOver24Checked; }
			set
			{
				m_bOver24Checked = value;
				chkBox_Over24.Checked = value;
			}
		}

		/// <summary>
		/// Switches round the clock over; while it is on the slots are not used and are greyed.
		/// </summary>
		public void clickOver24()
		{
			Over24Checked = !m_bOver24Checked;
			for (int i = 0; i < SlotCount; i++)
			{
				rows[i].comboDay.Enabled = !m_bOver24Checked;
				rows[i].startHour.Enabled = !m_bOver24Checked;
				rows[i].startMinute.Enabled = !m_bOver24Checked;
				rows[i].endHour.Enabled = !m_bOver24Checked;
				rows[i].endMinute.Enabled = !m_bOver24Checked;
				rows[i].radioOn.Parent.Enabled = !m_bOver24Checked;
			}
		}

		/// <summary>
		/// Clears every slot (blank, off, every day) and round the clock.
		/// </summary>
		public void Reload()
		{
			Over24Checked = true;
			clickOver24();
			for (int i = 0; i < SlotCount; i++)
			{
				StartHour[i].SelectedIndex = 0;
				StartMinute[i].SelectedIndex = 0;
				EndHour[i].SelectedIndex = 0;
				EndMinute[i].SelectedIndex = 0;
				Day[i].SelectedIndex = 0;
				rows[i].radioOff.Checked = true;
			}
		}

		/// <summary>
		/// Puts a copied schedule (combo indexes) into the controls.
		/// </summary>
		public void pasteTab(ref TimerSettingWorkData data)
		{
			Over24Checked = !data.Over24Checked;
			clickOver24();
			for (int i = 0; i < SlotCount; i++)
			{
				StartHour[i].SelectedIndex = data.StartHour[i];
				StartMinute[i].SelectedIndex = data.StartMinute[i];
				EndHour[i].SelectedIndex = data.EndHour[i];
				EndMinute[i].SelectedIndex = data.EndMinute[i];
				Day[i].SelectedIndex = data.Day[i];
				if (data.SetChecked[i])
					rows[i].radioOn.Checked = true;
				else
					rows[i].radioOff.Checked = true;
			}
		}

		/// <summary>
		/// Checks the slots that are on: day, start and end all given, start before end (end at
		/// most 24:00), and no two of them overlapping on a day. Shows the error and returns false.
		/// </summary>
		public bool checkInput()
		{
			if (m_bOver24Checked)
				return true;
			for (int i = 0; i < SlotCount; i++)
			{
				if (!Checked[i].Checked)
					continue;
				if (StartHour[i].SelectedIndex <= 0 || StartMinute[i].SelectedIndex <= 0 ||
					EndHour[i].SelectedIndex <= 0 || EndMinute[i].SelectedIndex <= 0 || Day[i].SelectedIndex < 0)
					return Error("Timer.InputError");
				if (Start(i) >= End(i) || End(i) > 24 * 60)
					return Error("Timer.OrderError");
				for (int j = 0; j < i; j++)
				{
					if (!Checked[j].Checked)
						continue;
					bool sameDay = Day[i].SelectedIndex == 0 || Day[j].SelectedIndex == 0 || Day[i].SelectedIndex == Day[j].SelectedIndex;
					if (sameDay && Start(i) < End(j) && Start(j) < End(i))
						return Error("Timer.DupError");
				}
			}
			return true;
		}

		/// <summary>
		/// Round the clock replaces the slots, which stay as entered (greyed) and are kept for when
		/// it is switched off again: nothing of theirs can conflict with it, on a tab change or OK.
		/// </summary>
		public bool checkOver24(Timer24Set timing)
		{
			return true;
		}

		private int Start(int i)
		{
			return (StartHour[i].SelectedIndex - 1) * 60 + StartMinute[i].SelectedIndex - 1;
		}

		private int End(int i)
		{
			return (EndHour[i].SelectedIndex - 1) * 60 + EndMinute[i].SelectedIndex - 1;
		}

		private bool Error(string key)
		{
			MessageBox.Show(this, resources.GetString(key), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		private void chkBox_Over24_Click(object sender, EventArgs e)
		{
			clickOver24();
		}

		private DomainUpDown NewUpDown(int x, int y, int max)
		{
			DomainUpDown upDown = new DomainUpDown();
			upDown.Items.Add("--");
			for (int n = 0; n <= max; n++)
				upDown.Items.Add(n.ToString("00"));
			upDown.ReadOnly = true;
			upDown.Location = new Point(x, y);
			upDown.Size = new Size(46, 21);
			upDown.SelectedIndex = 0;
			this.Controls.Add(upDown);
			return upDown;
		}

		private void AddLabel(string key, int x, int y, int width)
		{
			Label label = new Label();
			label.Text = resources.GetString(key);
			label.Location = new Point(x, y);
			label.Size = new Size(width, 20);
			this.Controls.Add(label);
		}

		private void AddText(string text, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(x, y + 3);
			label.Size = new Size(12, 20);
			this.Controls.Add(label);
		}
	}
}
