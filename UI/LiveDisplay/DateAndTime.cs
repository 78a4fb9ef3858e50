/*
 * Picks a single date in a calendar dialog. The dialog must be shown with a SearchDisplayForm as
 * its owner, because both the load handler and the OK handler cast Owner to that type. On load it
 * starts from the owner's start year, month and day when they form a real date, and OK passes the
 * chosen day back through SetStartDate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// カレンダーで検索開始日を選ぶフォーム。OK で検索画面の開始年月日に設定します。
	/// </summary>
	public class DateAndTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MonthCalendar monthCalendar1;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;

		public DateAndTime()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.monthCalendar1.Location = new Point(8, 8);
			// Mono draws the day numbers only with a font set on the calendar itself
			this.monthCalendar1.Font = new Font("Arial", 9F);
			this.monthCalendar1.MaxSelectionCount = 1;
			this.monthCalendar1.Name = "monthCalendar1";
			this.btn_OK.Location = new Point(8, 176);
			this.btn_OK.Size = new Size(88, 26);
			this.btn_OK.Text = "OK";
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Location = new Point(104, 176);
			this.btn_Cancel.Size = new Size(88, 26);
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new Size(240, 210);
			this.Controls.Add(this.monthCalendar1);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "DateAndTime";
			this.Text = "Date";
			this.Load += new EventHandler(this.DateAndTime_Load);
			this.ResumeLayout(false);
		}

		private SearchDisplayForm SearchForm
		{
			get { return (SearchDisplayForm)this.Owner; }
		}

		/// <summary>
		/// 検索画面で選ばれている日付から始める
		/// </summary>
		private void DateAndTime_Load(object sender, EventArgs e)
		{
			int year, month, day;
			SearchDisplayForm form = SearchForm;
			// Text that does not form a real date, such as day 30 in February, leaves the calendar
			// on its default date.
			if (int.TryParse(form.StartYear, out year) && int.TryParse(form.StartMonth, out month) && int.TryParse(form.StartDay, out day) &&
				month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month))
			{
				this.monthCalendar1.SetDate(new DateTime(year, month, day));
			}
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// SelectionStart is the chosen day because MaxSelectionCount is 1.
			SearchForm.SetStartDate(this.monthCalendar1.SelectionStart);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
