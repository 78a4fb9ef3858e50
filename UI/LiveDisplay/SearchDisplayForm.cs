/*
 * Searches recordings of the cameras in the current live layout and shows them as one timeline row
 * per slot in searchDisplayControl1, with a matching time scale in panelNumberGraph1. The user
 * picks a start date, time and length; btn_Search_Click pauses live viewport updates, runs
 * doSearch on a background thread and waits behind a modal SearchingForm. A click on a timeline
 * starts playback in the matching live viewport, and updatePlayTime moves the play line as
 * playback runs. Copy writes the selected range to a chosen folder on another thread behind a
 * modal ProcessingForm. One shared form is kept through Instance and the Load handler, closing
 * only hides it, and the layout snapshot taken by setCameraTitle lets OnActivated and
 * DisplayModeChanged clear results that no longer match the layout.
 */
namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	public sealed partial class SearchDisplayForm : System.Windows.Forms.Form
	{
		private const string SearchDateKey = "SearchDate";

		private const string SearchImageKey = "SearchImage";

		private const string SearchAlarmNoKey = "SearchAlarmNo";

		private System.Windows.Forms.ComboBox cmbBox_sMinute;

		private System.Windows.Forms.PictureBox picBox_AllowRight;

		private System.Windows.Forms.PictureBox picBox_AllowLeft;

		private System.Windows.Forms.Button btn_sCalendar;

		private System.Windows.Forms.Label lbl_sMinute;

		private System.Windows.Forms.Label lbl_sHour;

		private System.Windows.Forms.Label lbl_sDay;

		private System.Windows.Forms.Label lbl_sMonth;

		private System.Windows.Forms.Label lbl_sYear;

		private System.Windows.Forms.CheckBox chkBox_Normal;

		private System.Windows.Forms.CheckBox chkBox_Alarm;

		private System.Windows.Forms.ComboBox cmbBox_sHour;

		private System.Windows.Forms.ComboBox cmbBox_sDay;

		private System.Windows.Forms.ComboBox cmbBox_sMonth;

		private System.Windows.Forms.ComboBox cmbBox_sYear;

		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PanelNumberGraph panelNumberGraph1;

		/// <summary>
		/// Shared form handed out by Instance; the Load handler also stores here any form that gets
		/// loaded.
		/// </summary>
		private static SearchDisplayForm _instance;

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

		private System.Windows.Forms.Label label10;

		private System.Windows.Forms.ComboBox cmbBox_Length;

		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Slot list from LayoutManager.GetLayout at the last setCameraTitle; its entries index
		/// CameraId and become each timeline row's LayoutID.
		/// </summary>
		private int[] iLayout;

		/// <summary>
		/// Cloned camera array from the last setCameraTitle, indexed by slot number; OnActivated
		/// compares it with the live AnLayoutId.
		/// </summary>
		private int[] CameraId;

		/// <summary>
		/// Layout page at the last setCameraTitle; a different page at activation marks the search
		/// stale.
		/// </summary>
		private int LayoutPage;

		private SearchDisplayControl searchDisplayControl1;

		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btn_Copy;

		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btn_Zoom;

		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btn_Search;

		private SearchingForm searchingForm;

		/// <summary>
		/// Search thread started by btn_Search_Click; SearchRunning and searchCancel read it, and
		/// it stays referenced after it ends.
		/// </summary>
		private System.Threading.Thread t;

		/// <summary>
		/// Set through InitDrawFlg. While true, OnActivated does nothing, and the next
		/// DisplayModeChanged keeps the timelines and clears it.
		/// </summary>
		private bool initDrawflg;

		/// <summary>
		/// True once doSearch has finished its search; zoom and updatePlayTime need it, and a
		/// layout or display mode change clears it.
		/// </summary>
		private bool bSearchFlg;

		/// <summary>
		/// Progress dialog of the latest copy; btn_Copy_Click creates it before starting the copy
		/// thread, which closes it when done.
		/// </summary>
		private TALVATO.VASW50.NetworkRecorder.StorageManagement.ProcessingForm processingForm;

		/// <summary>
		/// Image saver of the latest copy, created fresh in each CopyImageThread run and used by
		/// copyCancel.
		/// </summary>
		private TALVATO.VASW50.NetworkRecorder.StorageManagement.ImageViewer iv;

		private System.ComponentModel.Container components;

		/// <summary>
		/// Play time of the last timeline redraw; updatePlayTime measures movement from it, and
		/// doSearch and timeline clicks reset it.
		/// </summary>
		private System.DateTime saveTime;

		// 検索した範囲（ズームの戻り先）
		private System.DateTime searchStartTime;

		/// <summary>
		/// End of the searched range, start plus the chosen length.
		/// </summary>
		private System.DateTime searchEndTime;

		/// <summary>
		/// cmbBox_Length の項目順の検索時間（分）
		/// </summary>
		private static readonly int[] LengthMinutes = new int[] { 10, 30, 60, 120, 180, 360, 720, 1440, 2880, 4320, 10080 };

		/// <summary>
		/// Combo positions are restored after InitializeComponent has added the items that the
		/// saved indices select, and before setCameraTitle fills the timeline rows and takes the
		/// first layout snapshot.
		/// </summary>
		public SearchDisplayForm()
		{
			this.InitializeComponent();
			this.setConboBoxValue();
			this.setCameraTitle();
		}

		/// <summary>
		/// 検索スレッドが動いている間 true（SearchingForm が見ています）
		/// </summary>
		internal bool SearchRunning
		{
			get
			{
				// False before any search has started and after the thread has finished or been
				// aborted.
				return this.t != null && this.t.IsAlive;
			}
		}

		/// <summary>
		/// 検索スレッド：開始日時と長さから範囲を決め、表示中のカメラの録画を調べます。
		/// SearchingForm は SearchRunning を見て、終わると閉じます。
		/// </summary>
		private void doSearch()
		{
			System.DateTime start;
			try
			{
				// Unparsable or impossible combo values end the thread quietly. No search runs,
				// bSearchFlg keeps its value, and SearchingForm sees SearchRunning turn false.
				start = this.getSearchStartDate();
			}
			catch (System.FormatException)
			{
				return;
			}
			catch (System.ArgumentOutOfRangeException)
			{
				return;
			}
			int index = this.cmbBox_Length.SelectedIndex;
			// An index outside the table, including -1 for no selection, falls back to the first
			// entry of 10 minutes. For example, index 2 gives 60 minutes, so a start of 09:30
			// searches up to 10:30.
			System.DateTime end = start.AddMinutes(LengthMinutes[(index < 0 || index >= LengthMinutes.Length) ? 0 : index]);
			// Earlier drawing is cleared before the new range is set.
			this.searchDisplayControl1.drawInitialize();
			this.searchDisplayControl1.StartTime = start;
			this.searchDisplayControl1.EndTime = end;
			this.searchDisplayControl1.PlayTime = start;
			// Kept separately so btn_Zoom_Click can return to the full searched range after
			// zooming in.
			this.searchStartTime = start;
			this.searchEndTime = end;
			this.saveTime = start;
			this.searchDisplayControl1.Search(this.chkBox_Normal.Checked, this.chkBox_Alarm.Checked);
			// Set only after Search returns, so zoom and play-time tracking stay off until results
			// exist.
			this.bSearchFlg = true;
			// This runs on the search thread, so the scale is set on the UI thread through
			// BeginInvoke, which needs a window handle; without a handle the scale is left as it
			// was.
			if (this.IsHandleCreated)
			{
				this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.setNumberGraphRange));
			}
		}

		private void setNumberGraphRange()
		{
			// Takes the range from the timeline control rather than the search fields, so it also
			// follows zooms.
			this.panelNumberGraph1.SetRange(this.searchDisplayControl1.StartTime, this.searchDisplayControl1.EndTime);
		}

		/// <summary>
		/// カレンダー（DateAndTime）で選んだ日を開始年月日にします。日の一覧は月に合わせて作り直します。
		/// </summary>
		internal void SetStartDate(System.DateTime date)
		{
			// Year and month are set first because setCmbBoxday parses them to size the day list;
			// the day is set last so it selects within that list. Hour and minute keep their
			// values.
			this.StartYear = date.Year.ToString();
			this.StartMonth = date.Month.ToString();
			this.setCmbBoxday();
			this.StartDay = date.Day.ToString();
		}

		/// <summary>
		/// 範囲が選択されていればその範囲に拡大（10分まで）、なければ検索した範囲に戻します。
		/// </summary>
		private void btn_Zoom_Click(object sender, System.EventArgs e)
		{
			// Without a finished search there is no range to zoom in on or return to.
			if (!this.bSearchFlg)
			{
				return;
			}
			// A selection shorter than 10 minutes counts as none. For example, a range of 09:00 to
			// 09:05 resets to the searched range, while 09:00 to 09:20 becomes the shown range.
			if (this.searchDisplayControl1.RangeSetFlg && (this.searchDisplayControl1.CopyEndTime - this.searchDisplayControl1.CopyStartTime).TotalMinutes >= 10)
			{
				this.searchDisplayControl1.StartTime = this.searchDisplayControl1.CopyStartTime;
				this.searchDisplayControl1.EndTime = this.searchDisplayControl1.CopyEndTime;
			}
			else
			{
				this.searchDisplayControl1.StartTime = this.searchStartTime;
				this.searchDisplayControl1.EndTime = this.searchEndTime;
			}
			// The scale is updated before the redraw so both show the same range.
			this.setNumberGraphRange();
			this.searchDisplayControl1.drawShowImage();
		}

		/// <summary>
		/// タイムラインのクリック：その行のビューポートでクリックした時刻から再生します。
		/// </summary>
		private void searchDisplayControl1_ChangePlayTime(object sender, ChangePlayTimeEventArgs e)
		{
			int graphNo = this.searchDisplayControl1.GraphNo;
			// A negative row or camera, such as the -1 that InitializeComponent gives GraphNo,
			// ignores the click.
			if (graphNo < 0 || e.CameraNo < 0)
			{
				return;
			}
			// Clicks on disabled cameras, or on cameras the current user may not play back, are
			// ignored without a message.
			if (!TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[e.CameraNo].Enabled || !TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback[e.CameraNo])
			{
				return;
			}
			// The row's LayoutID picks the live viewport, which plays from the clicked time
			// converted to UTC; saveTime is set so updatePlayTime measures from the new position.
			int layoutID = this.searchDisplayControl1.CameraGraph[graphNo].LayoutID;
			this.saveTime = e.TimeScaleValue;
			LiveDisplay2.Instance.ViewportGrid[layoutID].StartPlayback(e.TimeScaleValue.ToUniversalTime());
		}

		/// <summary>
		/// Returns the shared form and builds a new one only when none exists or the last one was
		/// disposed.
		/// </summary>
		public static SearchDisplayForm Instance
		{
			get
			{
				if (SearchDisplayForm._instance == null || SearchDisplayForm._instance.IsDisposed)
				{
					SearchDisplayForm._instance = new SearchDisplayForm();
				}
				return SearchDisplayForm._instance;
			}
		}

		/// <summary>
		/// These five properties read and write the combo texts that getSearchStartDate and
		/// setCmbBoxday parse as integers.
		/// </summary>
		public string StartYear
		{
			get
			{
				return this.cmbBox_sYear.Text;
			}
			set
			{
				this.cmbBox_sYear.Text = value;
			}
		}

		public string StartMonth
		{
			get
			{
				return this.cmbBox_sMonth.Text;
			}
			set
			{
				this.cmbBox_sMonth.Text = value;
			}
		}

		public string StartDay
		{
			get
			{
				return this.cmbBox_sDay.Text;
			}
			set
			{
				this.cmbBox_sDay.Text = value;
			}
		}

		public string StartHour
		{
			get
			{
				return this.cmbBox_sHour.Text;
			}
			set
			{
				this.cmbBox_sHour.Text = value;
			}
		}

		public string StartMinute
		{
			get
			{
				return this.cmbBox_sMinute.Text;
			}
			set
			{
				this.cmbBox_sMinute.Text = value;
			}
		}

		/// <summary>
		/// Write-only switch for initDrawflg; setting it true protects the timelines from the next
		/// display mode change.
		/// </summary>
		public bool InitDrawFlg
		{
			set
			{
				this.initDrawflg = value;
			}
		}

		/// <summary>
		/// Write-only; setAllControlDisable and setAllControlEnalbe also change this button.
		/// </summary>
		public bool btn_Copy_Enabled
		{
			set
			{
				this.btn_Copy.Enabled = value;
			}
		}

		/// <summary>
		/// Only the designer components are disposed; _instance keeps the reference, and Instance
		/// notices the disposal through IsDisposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Closing is cancelled and the form is only hidden, so the singleton keeps its state and
		/// controls for the next time it is shown.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			// The owner is made topmost while this form hides so that it comes to the front, then
			// reset so it does not stay above other windows.
			base.Owner.TopMost = true;
			base.Hide();
			base.Owner.TopMost = false;
			// Runs after hiding to reset the control's point state; the searched range and
			// bSearchFlg stay as they are.
			this.searchDisplayControl1.drawInitialize_Point();
		}

		/// <summary>
		/// On each activation, compares the layout saved by setCameraTitle with the current one. If
		/// the page, the slot count or any camera in a slot changed, the timelines are cleared and
		/// the search is marked stale.
		/// </summary>
		protected override void OnActivated(System.EventArgs e)
		{
			// Returning here also skips base.OnActivated, so Activated handlers are not raised
			// while initDrawflg is set.
			if (this.initDrawflg)
			{
				return;
			}
			// Monitor locks are re-entrant, so OnActivated on the UI thread still enters while
			// btn_Search_Click holds this lock during its modal dialog.
			lock (this)
			{
				// iLayout is assigned only by setCameraTitle, so that must run before the first
				// activation.
				int num = this.iLayout.Length;
				// An empty snapshot skips both the comparison and the refresh.
				if (num != 0)
				{
					int[] layout = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.GetLayout();
					int num2 = layout.Length;
					int page = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.Page;
					int[] anLayoutId = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.AnLayoutId;
					bool flag = false;
					// For example, a snapshot of slots {0,1,2,3} holding cameras 5,6,7,8 on the
					// same page is stale once slot 2 holds camera 9. The same page, slot count and
					// cameras leave the search intact.
					if (this.LayoutPage != page)
					{
						flag = true;
					}
					else if (num == num2)
					{
						// Only the slots now visible are compared, indexing both arrays by the
						// live slot numbers, so slots outside the current layout can change
						// without clearing the search.
						for (int i = 0; i < num2; i++)
						{
							// CameraId is a cloned snapshot, so later changes to AnLayoutId show
							// up as differences here.
							if (this.CameraId[layout[i]] != anLayoutId[layout[i]])
							{
								flag = true;
								break;
							}
						}
					}
					else
					{
						flag = true;
					}
					// The snapshot is always refreshed, even when nothing changed.
					this.setCameraTitle();
					if (flag)
					{
						this.searchDisplayControl1.drawInitialize();
						this.bSearchFlg = false;
					}
					// Context-menu availability is refreshed from the display mode on every
					// activation that passes the empty check.
					this.searchDisplayControl1.doContextMenuEnabled(TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.DisplayMode);
				}
				base.OnActivated(e);
			}
		}

		/// <summary>
		/// Sizes, positions and item texts come from the form's resources. Both check boxes start
		/// checked, and every combo is a drop-down list, so its text can only be one of these
		/// items. Both arrow boxes share one Paint handler, and committed year or month changes
		/// rebuild the day list.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayForm));
			this.cmbBox_sMinute = new System.Windows.Forms.ComboBox();
			this.picBox_AllowRight = new System.Windows.Forms.PictureBox();
			this.picBox_AllowLeft = new System.Windows.Forms.PictureBox();
			this.btn_sCalendar = new System.Windows.Forms.Button();
			this.lbl_sMinute = new System.Windows.Forms.Label();
			this.lbl_sHour = new System.Windows.Forms.Label();
			this.lbl_sDay = new System.Windows.Forms.Label();
			this.lbl_sMonth = new System.Windows.Forms.Label();
			this.lbl_sYear = new System.Windows.Forms.Label();
			this.chkBox_Normal = new System.Windows.Forms.CheckBox();
			this.chkBox_Alarm = new System.Windows.Forms.CheckBox();
			this.cmbBox_sHour = new System.Windows.Forms.ComboBox();
			this.cmbBox_sDay = new System.Windows.Forms.ComboBox();
			this.cmbBox_sMonth = new System.Windows.Forms.ComboBox();
			this.cmbBox_sYear = new System.Windows.Forms.ComboBox();
			this.panelNumberGraph1 = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PanelNumberGraph();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.label10 = new System.Windows.Forms.Label();
			this.cmbBox_Length = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.searchDisplayControl1 = new TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayControl();
			this.btn_Copy = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX();
			this.btn_Zoom = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX();
			this.btn_Search = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX();
			base.SuspendLayout();
			resourceManager.ApplyResources(this.cmbBox_sMinute, "cmbBox_sMinute");
			this.cmbBox_sMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_sMinute.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_sMinute.Items"),
				resourceManager.GetString("cmbBox_sMinute.Items1"),
				resourceManager.GetString("cmbBox_sMinute.Items2"),
				resourceManager.GetString("cmbBox_sMinute.Items3"),
				resourceManager.GetString("cmbBox_sMinute.Items4"),
				resourceManager.GetString("cmbBox_sMinute.Items5")
			});
			this.cmbBox_sMinute.Name = "cmbBox_sMinute";
			resourceManager.ApplyResources(this.picBox_AllowRight, "picBox_AllowRight");
			this.picBox_AllowRight.BackColor = System.Drawing.Color.Black;
			this.picBox_AllowRight.Name = "picBox_AllowRight";
			this.picBox_AllowRight.TabStop = false;
			this.picBox_AllowRight.Paint += new System.Windows.Forms.PaintEventHandler(this.picBox_Allow_Paint);
			resourceManager.ApplyResources(this.picBox_AllowLeft, "picBox_AllowLeft");
			this.picBox_AllowLeft.BackColor = System.Drawing.Color.Black;
			this.picBox_AllowLeft.Name = "picBox_AllowLeft";
			this.picBox_AllowLeft.TabStop = false;
			this.picBox_AllowLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.picBox_Allow_Paint);
			resourceManager.ApplyResources(this.btn_sCalendar, "btn_sCalendar");
			this.btn_sCalendar.BackColor = System.Drawing.SystemColors.Control;
			this.btn_sCalendar.Name = "btn_sCalendar";
			this.btn_sCalendar.Click += new System.EventHandler(this.btn_sCalendar_Click);
			this.btn_sCalendar.Paint += new System.Windows.Forms.PaintEventHandler(this.btn_sCalendar_Paint);
			resourceManager.ApplyResources(this.lbl_sMinute, "lbl_sMinute");
			this.lbl_sMinute.ForeColor = System.Drawing.Color.White;
			this.lbl_sMinute.Name = "lbl_sMinute";
			resourceManager.ApplyResources(this.lbl_sHour, "lbl_sHour");
			this.lbl_sHour.ForeColor = System.Drawing.Color.White;
			this.lbl_sHour.Name = "lbl_sHour";
			resourceManager.ApplyResources(this.lbl_sDay, "lbl_sDay");
			this.lbl_sDay.ForeColor = System.Drawing.Color.White;
			this.lbl_sDay.Name = "lbl_sDay";
			resourceManager.ApplyResources(this.lbl_sMonth, "lbl_sMonth");
			this.lbl_sMonth.ForeColor = System.Drawing.Color.White;
			this.lbl_sMonth.Name = "lbl_sMonth";
			resourceManager.ApplyResources(this.lbl_sYear, "lbl_sYear");
			this.lbl_sYear.ForeColor = System.Drawing.Color.White;
			this.lbl_sYear.Name = "lbl_sYear";
			resourceManager.ApplyResources(this.chkBox_Normal, "chkBox_Normal");
			this.chkBox_Normal.Checked = true;
			this.chkBox_Normal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBox_Normal.ForeColor = System.Drawing.Color.White;
			this.chkBox_Normal.Name = "chkBox_Normal";
			this.chkBox_Normal.CheckedChanged += new System.EventHandler(this.chkBox_Normal_CheckedChanged);
			resourceManager.ApplyResources(this.chkBox_Alarm, "chkBox_Alarm");
			this.chkBox_Alarm.Checked = true;
			this.chkBox_Alarm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBox_Alarm.ForeColor = System.Drawing.Color.White;
			this.chkBox_Alarm.Name = "chkBox_Alarm";
			this.chkBox_Alarm.CheckedChanged += new System.EventHandler(this.chkBox_Alarm_CheckedChanged);
			resourceManager.ApplyResources(this.cmbBox_sHour, "cmbBox_sHour");
			this.cmbBox_sHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_sHour.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_sHour.Items"),
				resourceManager.GetString("cmbBox_sHour.Items1"),
				resourceManager.GetString("cmbBox_sHour.Items2"),
				resourceManager.GetString("cmbBox_sHour.Items3"),
				resourceManager.GetString("cmbBox_sHour.Items4"),
				resourceManager.GetString("cmbBox_sHour.Items5"),
				resourceManager.GetString("cmbBox_sHour.Items6"),
				resourceManager.GetString("cmbBox_sHour.Items7"),
				resourceManager.GetString("cmbBox_sHour.Items8"),
				resourceManager.GetString("cmbBox_sHour.Items9"),
				resourceManager.GetString("cmbBox_sHour.Items10"),
				resourceManager.GetString("cmbBox_sHour.Items11"),
				resourceManager.GetString("cmbBox_sHour.Items12"),
				resourceManager.GetString("cmbBox_sHour.Items13"),
				resourceManager.GetString("cmbBox_sHour.Items14"),
				resourceManager.GetString("cmbBox_sHour.Items15"),
				resourceManager.GetString("cmbBox_sHour.Items16"),
				resourceManager.GetString("cmbBox_sHour.Items17"),
				resourceManager.GetString("cmbBox_sHour.Items18"),
				resourceManager.GetString("cmbBox_sHour.Items19"),
				resourceManager.GetString("cmbBox_sHour.Items20"),
				resourceManager.GetString("cmbBox_sHour.Items21"),
				resourceManager.GetString("cmbBox_sHour.Items22"),
				resourceManager.GetString("cmbBox_sHour.Items23")
			});
			this.cmbBox_sHour.Name = "cmbBox_sHour";
			resourceManager.ApplyResources(this.cmbBox_sDay, "cmbBox_sDay");
			this.cmbBox_sDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_sDay.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_sDay.Items"),
				resourceManager.GetString("cmbBox_sDay.Items1"),
				resourceManager.GetString("cmbBox_sDay.Items2"),
				resourceManager.GetString("cmbBox_sDay.Items3"),
				resourceManager.GetString("cmbBox_sDay.Items4"),
				resourceManager.GetString("cmbBox_sDay.Items5"),
				resourceManager.GetString("cmbBox_sDay.Items6"),
				resourceManager.GetString("cmbBox_sDay.Items7"),
				resourceManager.GetString("cmbBox_sDay.Items8"),
				resourceManager.GetString("cmbBox_sDay.Items9"),
				resourceManager.GetString("cmbBox_sDay.Items10"),
				resourceManager.GetString("cmbBox_sDay.Items11"),
				resourceManager.GetString("cmbBox_sDay.Items12"),
				resourceManager.GetString("cmbBox_sDay.Items13"),
				resourceManager.GetString("cmbBox_sDay.Items14"),
				resourceManager.GetString("cmbBox_sDay.Items15"),
				resourceManager.GetString("cmbBox_sDay.Items16"),
				resourceManager.GetString("cmbBox_sDay.Items17"),
				resourceManager.GetString("cmbBox_sDay.Items18"),
				resourceManager.GetString("cmbBox_sDay.Items19"),
				resourceManager.GetString("cmbBox_sDay.Items20"),
				resourceManager.GetString("cmbBox_sDay.Items21"),
				resourceManager.GetString("cmbBox_sDay.Items22"),
				resourceManager.GetString("cmbBox_sDay.Items23"),
				resourceManager.GetString("cmbBox_sDay.Items24"),
				resourceManager.GetString("cmbBox_sDay.Items25"),
				resourceManager.GetString("cmbBox_sDay.Items26"),
				resourceManager.GetString("cmbBox_sDay.Items27"),
				resourceManager.GetString("cmbBox_sDay.Items28"),
				resourceManager.GetString("cmbBox_sDay.Items29"),
				resourceManager.GetString("cmbBox_sDay.Items30")
			});
			this.cmbBox_sDay.Name = "cmbBox_sDay";
			resourceManager.ApplyResources(this.cmbBox_sMonth, "cmbBox_sMonth");
			this.cmbBox_sMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_sMonth.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_sMonth.Items"),
				resourceManager.GetString("cmbBox_sMonth.Items1"),
				resourceManager.GetString("cmbBox_sMonth.Items2"),
				resourceManager.GetString("cmbBox_sMonth.Items3"),
				resourceManager.GetString("cmbBox_sMonth.Items4"),
				resourceManager.GetString("cmbBox_sMonth.Items5"),
				resourceManager.GetString("cmbBox_sMonth.Items6"),
				resourceManager.GetString("cmbBox_sMonth.Items7"),
				resourceManager.GetString("cmbBox_sMonth.Items8"),
				resourceManager.GetString("cmbBox_sMonth.Items9"),
				resourceManager.GetString("cmbBox_sMonth.Items10"),
				resourceManager.GetString("cmbBox_sMonth.Items11")
			});
			this.cmbBox_sMonth.Name = "cmbBox_sMonth";
			this.cmbBox_sMonth.SelectionChangeCommitted += new System.EventHandler(this.cmbBox_sMonth_SelectionChangeCommitted);
			resourceManager.ApplyResources(this.cmbBox_sYear, "cmbBox_sYear");
			this.cmbBox_sYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_sYear.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_sYear.Items"),
				resourceManager.GetString("cmbBox_sYear.Items1"),
				resourceManager.GetString("cmbBox_sYear.Items2"),
				resourceManager.GetString("cmbBox_sYear.Items3"),
				resourceManager.GetString("cmbBox_sYear.Items4"),
				resourceManager.GetString("cmbBox_sYear.Items5"),
				resourceManager.GetString("cmbBox_sYear.Items6"),
				resourceManager.GetString("cmbBox_sYear.Items7"),
				resourceManager.GetString("cmbBox_sYear.Items8"),
				resourceManager.GetString("cmbBox_sYear.Items9"),
				resourceManager.GetString("cmbBox_sYear.Items10"),
				resourceManager.GetString("cmbBox_sYear.Items11"),
				resourceManager.GetString("cmbBox_sYear.Items12"),
				resourceManager.GetString("cmbBox_sYear.Items13"),
				resourceManager.GetString("cmbBox_sYear.Items14"),
				resourceManager.GetString("cmbBox_sYear.Items15"),
				resourceManager.GetString("cmbBox_sYear.Items16"),
				resourceManager.GetString("cmbBox_sYear.Items17"),
				resourceManager.GetString("cmbBox_sYear.Items18"),
				resourceManager.GetString("cmbBox_sYear.Items19"),
				resourceManager.GetString("cmbBox_sYear.Items20")
			});
			this.cmbBox_sYear.Name = "cmbBox_sYear";
			this.cmbBox_sYear.SelectionChangeCommitted += new System.EventHandler(this.cmbBox_sYear_SelectionChangeCommitted);
			resourceManager.ApplyResources(this.panelNumberGraph1, "panelNumberGraph1");
			this.panelNumberGraph1.Name = "panelNumberGraph1";
			this.panelNumberGraph1.TabStop = false;
			this.folderBrowserDialog1.Description = resourceManager.GetString("folderBrowserDialog1.Description");
			this.folderBrowserDialog1.SelectedPath = resourceManager.GetString("folderBrowserDialog1.SelectedPath");
			resourceManager.ApplyResources(this.label10, "label10");
			this.label10.BackColor = System.Drawing.Color.Black;
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.Name = "label10";
			resourceManager.ApplyResources(this.cmbBox_Length, "cmbBox_Length");
			this.cmbBox_Length.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_Length.Items.AddRange(new object[]
			{
				resourceManager.GetString("cmbBox_Length.Items"),
				resourceManager.GetString("cmbBox_Length.Items1"),
				resourceManager.GetString("cmbBox_Length.Items2"),
				resourceManager.GetString("cmbBox_Length.Items3"),
				resourceManager.GetString("cmbBox_Length.Items4"),
				resourceManager.GetString("cmbBox_Length.Items5"),
				resourceManager.GetString("cmbBox_Length.Items6"),
				resourceManager.GetString("cmbBox_Length.Items7"),
				resourceManager.GetString("cmbBox_Length.Items8"),
				resourceManager.GetString("cmbBox_Length.Items9"),
				resourceManager.GetString("cmbBox_Length.Items10")
			});
			this.cmbBox_Length.Name = "cmbBox_Length";
			resourceManager.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Name = "label1";
			resourceManager.ApplyResources(this.searchDisplayControl1, "searchDisplayControl1");
			this.searchDisplayControl1.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("searchDisplayControl1.BackgroundImage");
			this.searchDisplayControl1.CopyCameraNo = 0;
			this.searchDisplayControl1.CopyEndTime = new System.DateTime(0L);
			this.searchDisplayControl1.CopyGraphNo = 0;
			this.searchDisplayControl1.CopyStartTime = new System.DateTime(0L);
			this.searchDisplayControl1.CurrentPlayTime = new System.DateTime(0L);
			this.searchDisplayControl1.EndTime = new System.DateTime(2008, 1, 1, 6, 0, 0, 0);
			this.searchDisplayControl1.GraphNo = -1;
			this.searchDisplayControl1.Name = "searchDisplayControl1";
			this.searchDisplayControl1.PlayLineFlg = true;
			this.searchDisplayControl1.PlayTime = new System.DateTime(0L);
			this.searchDisplayControl1.StartTime = new System.DateTime(2008, 1, 1, 0, 0, 0, 0);
			this.searchDisplayControl1.ChangePlayTime += new TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayControl.ChangePlayTimeEventHandler(this.searchDisplayControl1_ChangePlayTime);
			resourceManager.ApplyResources(this.btn_Copy, "btn_Copy");
			this.btn_Copy.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.DisableImage");
			this.btn_Copy.Name = "btn_Copy";
			this.btn_Copy.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.NormalImage");
			this.btn_Copy.Penetration = true;
			this.btn_Copy.PressedFlg = false;
			this.btn_Copy.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.PressedImage");
			this.btn_Copy.TabStop = false;
			this.btn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
			resourceManager.ApplyResources(this.btn_Zoom, "btn_Zoom");
			this.btn_Zoom.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.DisableImage");
			this.btn_Zoom.Name = "btn_Zoom";
			this.btn_Zoom.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.NormalImage");
			this.btn_Zoom.Penetration = true;
			this.btn_Zoom.PressedFlg = false;
			this.btn_Zoom.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.PressedImage");
			this.btn_Zoom.TabStop = false;
			this.btn_Zoom.Click += new System.EventHandler(this.btn_Zoom_Click);
			resourceManager.ApplyResources(this.btn_Search, "btn_Search");
			this.btn_Search.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.DisableImage");
			this.btn_Search.Name = "btn_Search";
			this.btn_Search.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.NormalImage");
			this.btn_Search.Penetration = true;
			this.btn_Search.PressedFlg = false;
			this.btn_Search.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.PressedImage");
			this.btn_Search.TabStop = false;
			this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
			resourceManager.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("$this.BackgroundImage");
			base.Controls.Add(this.btn_Search);
			base.Controls.Add(this.btn_Zoom);
			base.Controls.Add(this.btn_Copy);
			base.Controls.Add(this.searchDisplayControl1);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.cmbBox_Length);
			base.Controls.Add(this.cmbBox_sMinute);
			base.Controls.Add(this.picBox_AllowRight);
			base.Controls.Add(this.picBox_AllowLeft);
			base.Controls.Add(this.btn_sCalendar);
			base.Controls.Add(this.lbl_sMinute);
			base.Controls.Add(this.lbl_sDay);
			base.Controls.Add(this.lbl_sMonth);
			base.Controls.Add(this.lbl_sYear);
			base.Controls.Add(this.label10);
			base.Controls.Add(this.chkBox_Normal);
			base.Controls.Add(this.chkBox_Alarm);
			base.Controls.Add(this.cmbBox_sHour);
			base.Controls.Add(this.cmbBox_sDay);
			base.Controls.Add(this.cmbBox_sMonth);
			base.Controls.Add(this.cmbBox_sYear);
			base.Controls.Add(this.panelNumberGraph1);
			base.Controls.Add(this.lbl_sHour);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "SearchDisplayForm";
			base.ShowInTaskbar = false;
			this.Text = resourceManager.GetString("$this.Text");
			base.Load += new System.EventHandler(this.SearchDisplayForm_Load);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// ShowDialog throws if the form is already visible, so it is hidden first. A form shown
		/// modally is not disposed on close, so it is disposed here.
		/// </summary>
		private void btn_sCalendar_Click(object sender, System.EventArgs e)
		{
			// The calendar form is modal, so this handler returns only after it closes; it is
			// disposed right away.
			DateAndTime dateAndTime = new DateAndTime();
			dateAndTime.Visible = false;
			dateAndTime.ShowDialog(this);
			dateAndTime.Dispose();
		}

		/// <summary>
		/// Pauses live updates on all 128 viewports while the search thread runs and the modal
		/// SearchingForm waits for it. The finally block resumes them and raises a frame timer
		/// event for each camera even if the search throws.
		/// </summary>
		private void btn_Search_Click(object sender, System.EventArgs e)
		{
			try
			{
				lock (this)
				{
					// The fixed bound of 128 indexes both ViewportGrid and CameraManager, here and
					// in the finally block, so both must hold at least that many entries.
					for (int i = 0; i < 128; i++)
					{
						LiveDisplay2.Instance.ViewportGrid[i].RealtimeUpdateRequire = false;
					}
					// The thread starts before ShowDialog, which returns only when the
					// SearchingForm closes.
					this.t = new System.Threading.Thread(new System.Threading.ThreadStart(this.doSearch));
					this.t.Name = "Image Search";
					// As a background thread it does not keep the process alive if the application
					// exits during a search.
					this.t.IsBackground = true;
					this.t.Start();
					// SearchingForm gets this form so it can watch SearchRunning and close once
					// the thread has ended.
					this.searchingForm = new SearchingForm(this);
					this.searchingForm.ShowDialog(this);
				}
				// The combo positions are saved only after a search, and setConboBoxValue restores
				// them later.
				this.Save();
				// Redraws the timelines with the new results after the dialog closes.
				this.searchDisplayControl1.drawShowImage();
			}
			finally
			{
				// Runs whether or not the search succeeded. Each viewport is re-enabled before its
				// camera's frame timer event is raised.
				for (int i = 0; i < 128; i++)
				{
					LiveDisplay2.Instance.ViewportGrid[i].RealtimeUpdateRequire = true;
					TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[i].RaiseFrameTimerEvent();
				}
			}
		}

		/// <summary>
		/// Stores SelectedIndex values, not texts. An empty selection is stored as -1.
		/// </summary>
		private void Save()
		{
			// The order matches setConboBoxValue, and OtherSettings.Save then persists all six
			// values together.
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.YearIndex = this.cmbBox_sYear.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.MonthIndex = this.cmbBox_sMonth.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.DayIndex = this.cmbBox_sDay.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.HourIndex = this.cmbBox_sHour.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.MinuteIndex = this.cmbBox_sMinute.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.LengthIndex = this.cmbBox_Length.SelectedIndex;
			TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.Save();
		}

		/// <summary>
		/// Blocks the caller until the search thread has ended after the abort.
		/// </summary>
		public void searchCancel()
		{
			// Join after Abort waits until doSearch has unwound, so SearchRunning is false when
			// this returns.
			this.t.Abort();
			this.t.Join();
		}

		/// <summary>
		/// Copying needs a point or range on the timeline, a finished search, an enabled camera,
		/// and both live-view and playback rights for it. Recorded data must also exist for the
		/// checked recording types. Any failed check returns without a message.
		/// </summary>
		private void btn_Copy_Click(object sender, System.EventArgs e)
		{
			if (!this.searchDisplayControl1.PointSetFlg && !this.searchDisplayControl1.RangeSetFlg)
			{
				return;
			}
			if (!this.searchDisplayControl1.SearchFlg)
			{
				return;
			}
			// The table is keyed by the control's CAMERANO, STARTTIME and ENDTIME keys; null means
			// there is nothing selected to copy.
			System.Collections.Hashtable searchDate = this.searchDisplayControl1.getSearchDate();
			if (searchDate == null)
			{
				return;
			}
			// The camera number is unboxed straight to int from the table.
			int num = (int)searchDate[this.searchDisplayControl1.CAMERANO];
			if (!TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Enabled || !TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.LiveView[num] || !TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback[num])
			{
				return;
			}
			// Both check box states are passed, so only the chosen recording types count as data.
			bool flag = this.searchDisplayControl1.DataExistCheck(this.chkBox_Normal.Checked, this.chkBox_Alarm.Checked);
			if (!flag)
			{
				return;
			}
			// The folder dialog opens at the folder used for the last copy.
			this.folderBrowserDialog1.SelectedPath = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.LayoutCopyPath;
			this.folderBrowserDialog1.Description = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LocRM.GetString("Backup.LocationMsg");
			// The copy runs on a background thread while the modal ProcessingForm is shown. The
			// thread closes that form when it ends, which lets ShowDialog return.
			if (this.folderBrowserDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				// processingForm must exist before the thread starts, because CopyImageThread uses
				// it at once and closes it at the end.
				this.processingForm = new TALVATO.VASW50.NetworkRecorder.StorageManagement.ProcessingForm();
				this.processingForm.CancelEventSend += new TALVATO.VASW50.NetworkRecorder.StorageManagement.ProcessingForm.CancelEventHandler(this.copyCancel);
				System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.CopyImageThread));
				thread.Name = "Copy Image";
				thread.IsBackground = true;
				thread.Start();
				this.processingForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Sets this thread's UI culture to the configured language so that strings loaded here are
		/// localized.
		/// </summary>
		private void CopyImageThread()
		{
			// Starts at the year that the loop treats as finished.
			System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
			try
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.DefaultLanguage);
				// The dialog's path is read on this worker thread after the dialog has closed.
				string selectedPath = this.folderBrowserDialog1.SelectedPath;
				// The chosen folder is saved before copying starts, so it is offered again next
				// time even if the copy fails.
				TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.LayoutCopyPath = selectedPath;
				TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.Save();
				// The selection is read again rather than passed from the click handler. If it is
				// now null, nothing is copied and the progress form still closes.
				System.Collections.Hashtable searchDate = this.searchDisplayControl1.getSearchDate();
				if (searchDate != null)
				{
					// The progress range is given as UTC file times built from the selected start
					// and end.
					this.processingForm.SetCopyTime(((System.DateTime)searchDate[this.searchDisplayControl1.STARTTIME]).ToUniversalTime().ToFileTimeUtc(), ((System.DateTime)searchDate[this.searchDisplayControl1.ENDTIME]).ToUniversalTime().ToFileTimeUtc());
					// A new saver for each copy, so iv always refers to the copy in progress.
					this.iv = new TALVATO.VASW50.NetworkRecorder.StorageManagement.ImageViewer(TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LocRM);
					// The first call covers the whole selection. For example, if it returns 12:30
					// for a range of 12:00 to 14:00, the next call copies 12:30 to 14:00 with the
					// same camera, types and progress form.
					dateTime = this.iv.Save(selectedPath, (int)searchDate[this.searchDisplayControl1.CAMERANO], ((System.DateTime)searchDate[this.searchDisplayControl1.STARTTIME]).ToUniversalTime(), ((System.DateTime)searchDate[this.searchDisplayControl1.ENDTIME]).ToUniversalTime(), this.chkBox_Normal.Checked, this.chkBox_Alarm.Checked, this.processingForm);
					// Save returns where to continue. A returned year of 1970 ends the loop, and
					// each later call resumes from the returned time up to the same end.
					while (dateTime.Year != 1970)
					{
						dateTime = this.iv.Save(selectedPath, (int)searchDate[this.searchDisplayControl1.CAMERANO], dateTime, ((System.DateTime)searchDate[this.searchDisplayControl1.ENDTIME]).ToUniversalTime(), this.chkBox_Normal.Checked, this.chkBox_Alarm.Checked, this.processingForm);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Any failure ends the copy, and its message is shown from this worker thread.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			finally
			{
				// Closing the progress form lets ShowDialog in btn_Copy_Click return after
				// success, failure or an empty selection.
				if (this.processingForm != null)
				{
					this.processingForm.Close();
				}
			}
		}

		/// <summary>
		/// Subscribed to the ProcessingForm's CancelEventSend in btn_Copy_Click.
		/// </summary>
		public void copyCancel()
		{
			this.iv.SaveStopFlg = false;
		}

		/// <summary>
		/// A form created directly also becomes the shared instance here, so Instance hands it out
		/// afterwards.
		/// </summary>
		private void SearchDisplayForm_Load(object sender, System.EventArgs e)
		{
			TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayForm._instance = this;
			// Keyboard focus starts on the year combo.
			base.ActiveControl = this.cmbBox_sYear;
			// Load runs once for each form, so a new form built after disposal subscribes again.
			LiveDisplay2.Instance.ViewportGrid.DisplayModeChanged += new System.EventHandler(this.ViewportGrid_DisplayModeChanged);
		}

		/// <summary>
		/// Restores the indices written by Save. These combo texts are later parsed as numbers, so
		/// the stored indices must select items.
		/// </summary>
		private void setConboBoxValue()
		{
			// The day list is not rebuilt here, so the day index applies to whatever items it has
			// now; a fresh form has the 31 designer items.
			this.cmbBox_sYear.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.YearIndex;
			this.cmbBox_sMonth.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.MonthIndex;
			this.cmbBox_sDay.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.DayIndex;
			this.cmbBox_sHour.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.HourIndex;
			this.cmbBox_sMinute.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.MinuteIndex;
			this.cmbBox_Length.SelectedIndex = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.OtherSettings.LengthIndex;
		}

		/// <summary>
		/// Fills one timeline per visible slot. SingleImage uses slot 0, FourImage 4 slots,
		/// SixteenImage 16, and SpecificPurpose every layout entry. GetLayout must return at least
		/// that many slots. Titles are set only for enabled cameras.
		/// </summary>
		public void setCameraTitle()
		{
			// Timeline rows are reinitialized first. Then the slot list, page and a cloned camera
			// array are captured for OnActivated to compare later.
			this.searchDisplayControl1.initCameraGraph();
			this.iLayout = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.GetLayout();
			this.LayoutPage = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.Page;
			this.CameraId = (int[])TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.AnLayoutId.Clone();
			switch (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.LayoutManager.DisplayMode)
			{
			case TALVATO.VASW50.NetworkRecorder.LayoutManagement.DisplayMode.SingleImage:
			{
				// The slot number from iLayout maps through CameraId to a camera number, which
				// then indexes CameraManager.
				int num = this.CameraId[this.iLayout[0]];
				this.searchDisplayControl1.CameraGraph[0].Enabled = true;
				this.searchDisplayControl1.CameraGraph[0].LayoutID = this.iLayout[0];
				this.searchDisplayControl1.CameraGraph[0].CameraNo = num;
				if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Enabled)
				{
					this.searchDisplayControl1.CameraGraph[0].CameraTitle = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Title;
					// A disabled camera still gets an enabled row with its camera number, but its
					// title is not set.
					return;
				}
				break;
			}
			case TALVATO.VASW50.NetworkRecorder.LayoutManagement.DisplayMode.FourImage:
			{
				// Row i shows slot iLayout[i]; for example, iLayout {4,5,6,7} fills rows 0 to 3
				// with the cameras of slots 4 to 7.
				for (int i = 0; i < 4; i++)
				{
					int num = this.CameraId[this.iLayout[i]];
					this.searchDisplayControl1.CameraGraph[i].Enabled = true;
					this.searchDisplayControl1.CameraGraph[i].LayoutID = this.iLayout[i];
					this.searchDisplayControl1.CameraGraph[i].CameraNo = num;
					if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Enabled)
					{
						this.searchDisplayControl1.CameraGraph[i].CameraTitle = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Title;
					}
				}
				return;
			}
			case TALVATO.VASW50.NetworkRecorder.LayoutManagement.DisplayMode.SpecificPurpose:
			{
				// Here the row count equals the slot count, so CameraGraph needs at least as many
				// rows as the layout has entries.
				for (int j = 0; j < this.iLayout.Length; j++)
				{
					int num = this.CameraId[this.iLayout[j]];
					this.searchDisplayControl1.CameraGraph[j].Enabled = true;
					this.searchDisplayControl1.CameraGraph[j].LayoutID = this.iLayout[j];
					this.searchDisplayControl1.CameraGraph[j].CameraNo = num;
					if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Enabled)
					{
						this.searchDisplayControl1.CameraGraph[j].CameraTitle = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Title;
					}
				}
				return;
			}
			case TALVATO.VASW50.NetworkRecorder.LayoutManagement.DisplayMode.SixteenImage:
			{
				// Same mapping as the four-slot case, over 16 rows and slots.
				for (int k = 0; k < 16; k++)
				{
					int num = this.CameraId[this.iLayout[k]];
					this.searchDisplayControl1.CameraGraph[k].Enabled = true;
					this.searchDisplayControl1.CameraGraph[k].LayoutID = this.iLayout[k];
					this.searchDisplayControl1.CameraGraph[k].CameraNo = num;
					if (TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Enabled)
					{
						this.searchDisplayControl1.CameraGraph[k].CameraTitle = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData.CameraManager[num].Title;
					}
				}
				return;
			}
			// Any other display mode fills no rows.
			default:
				return;
			}
		}

		public void drawInitialize()
		{
			// Clears timeline drawing without touching bSearchFlg, unlike OnActivated and the
			// display mode handler.
			this.searchDisplayControl1.drawInitialize();
		}

		/// <summary>
		/// Reloads texts and button images from resources for the current UI culture. It then
		/// restores the combo positions and timeline titles.
		/// </summary>
		public void ReloadItems()
		{
			// A plain ResourceManager for this form's type, resolved with the current thread's UI
			// culture.
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayForm));
			this.lbl_sYear.Text = resourceManager.GetString("lbl_sYear.Text");
			this.lbl_sMonth.Text = resourceManager.GetString("lbl_sMonth.Text");
			this.lbl_sDay.Text = resourceManager.GetString("lbl_sDay.Text");
			this.lbl_sHour.Text = resourceManager.GetString("lbl_sHour.Text");
			this.lbl_sMinute.Text = resourceManager.GetString("lbl_sMinute.Text");
			this.chkBox_Alarm.Text = resourceManager.GetString("chkBox_Alarm.Text");
			this.chkBox_Normal.Text = resourceManager.GetString("chkBox_Normal.Text");
			this.btn_Search.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.DisableImage");
			this.btn_Search.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.NormalImage");
			this.btn_Search.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Search.PressedImage");
			this.btn_Zoom.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.DisableImage");
			this.btn_Zoom.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.NormalImage");
			this.btn_Zoom.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Zoom.PressedImage");
			this.btn_Copy.DisableImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.DisableImage");
			this.btn_Copy.NormalImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.NormalImage");
			this.btn_Copy.PressedImage = (System.Drawing.Image)resourceManager.GetObject("btn_Copy.PressedImage");
			// Combo item texts are not reloaded; only the saved positions are restored, and then
			// the rows are refilled with the current camera titles.
			this.setConboBoxValue();
			this.setCameraTitle();
			this.searchDisplayControl1.ReloadItems();
		}

		/// <summary>
		/// Both arrow boxes share this handler and draw the same 6-pixel white arrow from (12,0)
		/// down to (12,15).
		/// </summary>
		private void picBox_Allow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics graphics = e.Graphics;
			System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.White, 6f);
			// The ArrowAnchor end cap puts the arrow head at the end point (12,15), so the arrow
			// points down.
			pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			graphics.DrawLine(pen, 12, 0, 12, 15);
			pen.Dispose();
		}

		private void btn_sCalendar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The handler is attached only to btn_sCalendar, so the cast always sees a Button.
			System.Windows.Forms.Button button = (System.Windows.Forms.Button)sender;
			// Draws the background image stretched over the whole button face.
			e.Graphics.DrawImage(button.BackgroundImage, button.ClientRectangle);
		}

		/// <summary>
		/// Covers the same sixteen controls as setAllControlEnalbe; labels are not touched.
		/// </summary>
		public void setAllControlDisable()
		{
			this.cmbBox_sMinute.Enabled = false;
			this.picBox_AllowRight.Enabled = false;
			this.picBox_AllowLeft.Enabled = false;
			this.btn_sCalendar.Enabled = false;
			this.chkBox_Normal.Enabled = false;
			this.chkBox_Alarm.Enabled = false;
			this.cmbBox_sHour.Enabled = false;
			this.cmbBox_sDay.Enabled = false;
			this.cmbBox_sMonth.Enabled = false;
			this.cmbBox_sYear.Enabled = false;
			this.btn_Copy.Enabled = false;
			this.btn_Search.Enabled = false;
			this.panelNumberGraph1.Enabled = false;
			this.btn_Zoom.Enabled = false;
			this.cmbBox_Length.Enabled = false;
			this.searchDisplayControl1.Enabled = false;
		}

		/// <summary>
		/// Mirror of setAllControlDisable; every control, including btn_Search, is enabled again
		/// whatever the check boxes show.
		/// </summary>
		public void setAllControlEnalbe()
		{
			this.cmbBox_sMinute.Enabled = true;
			this.picBox_AllowRight.Enabled = true;
			this.picBox_AllowLeft.Enabled = true;
			this.btn_sCalendar.Enabled = true;
			this.chkBox_Normal.Enabled = true;
			this.chkBox_Alarm.Enabled = true;
			this.cmbBox_sHour.Enabled = true;
			this.cmbBox_sDay.Enabled = true;
			this.cmbBox_sMonth.Enabled = true;
			this.cmbBox_sYear.Enabled = true;
			this.btn_Copy.Enabled = true;
			this.btn_Search.Enabled = true;
			this.panelNumberGraph1.Enabled = true;
			this.btn_Zoom.Enabled = true;
			this.cmbBox_Length.Enabled = true;
			this.searchDisplayControl1.Enabled = true;
		}

		/// <summary>
		/// Has no effect until bSearchFlg is set. CurrentPlayTime always follows, but the view is
		/// redrawn only after moving at least one minute-scale step from the last redraw. For
		/// example, with a scale of 5 and a last redraw at 10:00, 10:03 only updates
		/// CurrentPlayTime, while 10:05 redraws and becomes the new reference. A scale of 0 never
		/// redraws.
		/// </summary>
		public void updatePlayTime(System.DateTime newTime)
		{
			if (!this.bSearchFlg)
			{
				return;
			}
			this.searchDisplayControl1.CurrentPlayTime = newTime;
			float minuteScale = this.searchDisplayControl1.getMinuteScale();
			// Math.Abs makes backward jumps redraw too. For example, with a scale of 5, moving
			// from 10:00 back to 09:50 redraws.
			if ((double)System.Math.Abs((newTime - this.saveTime).TotalMinutes) < (double)minuteScale || (double)minuteScale == 0.0)
			{
				return;
			}
			this.saveTime = newTime;
			this.searchDisplayControl1.PlayTime = newTime;
			this.searchDisplayControl1.drawShowImage();
		}

		/// <summary>
		/// initDrawflg suppresses a single reset: when it is set, the timelines are kept once and
		/// the flag is cleared.
		/// </summary>
		private void ViewportGrid_DisplayModeChanged(object sender, System.EventArgs e)
		{
			if (!this.initDrawflg)
			{
				// Clearing bSearchFlg turns off zoom and play-time tracking until the next search.
				this.searchDisplayControl1.drawInitialize();
				this.bSearchFlg = false;
			}
			this.initDrawflg = false;
		}

		/// <summary>
		/// Parses the combo texts, so empty or non-numeric text throws FormatException and an
		/// impossible date throws ArgumentOutOfRangeException. Seconds are always 0.
		/// </summary>
		private System.DateTime getSearchStartDate()
		{
			// The result has DateTimeKind Unspecified, and callers convert it with
			// ToUniversalTime, which treats it as local time.
			return new System.DateTime(int.Parse(this.cmbBox_sYear.Text), int.Parse(this.cmbBox_sMonth.Text), int.Parse(this.cmbBox_sDay.Text), int.Parse(this.cmbBox_sHour.Text), int.Parse(this.cmbBox_sMinute.Text), 0);
		}

		/// <summary>
		/// SelectionChangeCommitted is raised only by user choices, not by setting Text in code, so
		/// SetStartDate calls setCmbBoxday itself.
		/// </summary>
		private void cmbBox_sYear_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this.setCmbBoxday();
		}

		private void cmbBox_sMonth_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this.setCmbBoxday();
		}

		/// <summary>
		/// Rebuilds the day list to fit the chosen year and month, keeping the day if it still
		/// exists and otherwise moving to the last day. For example, day 31 (index 30) becomes day
		/// 28 (index 27) for February 2023.
		/// </summary>
		private void setCmbBoxday()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.SearchDisplayForm));
			object[] items = null;
			int num = 0;
			// The index is read before Items.Clear, which drops the selection.
			int selectedIndex = this.cmbBox_sDay.SelectedIndex;
			// Empty year or month text makes int.Parse throw here.
			int num2 = int.Parse(this.cmbBox_sYear.Text);
			int num3 = int.Parse(this.cmbBox_sMonth.Text);
			// Before August, odd months have 31 days; from August on, even months do. So 7 and 8
			// give 31, while 4 and 9 give 30.
			if (num3 == 2)
			{
				if (System.DateTime.IsLeapYear(num2))
				{
					num = 29;
				}
				else
				{
					num = 28;
				}
			}
			else if (num3 < 8)
			{
				if (num3 % 2 == 0)
				{
					num = 30;
				}
				else
				{
					num = 31;
				}
			}
			else if (num3 % 2 == 0)
			{
				num = 31;
			}
			else
			{
				num = 30;
			}
			// Each case builds the first N entries of the same day resources that
			// InitializeComponent uses, so item k keeps its position.
			switch (num)
			{
			case 28:
				items = new object[]
				{
					resourceManager.GetString("cmbBox_sDay.Items"),
					resourceManager.GetString("cmbBox_sDay.Items1"),
					resourceManager.GetString("cmbBox_sDay.Items2"),
					resourceManager.GetString("cmbBox_sDay.Items3"),
					resourceManager.GetString("cmbBox_sDay.Items4"),
					resourceManager.GetString("cmbBox_sDay.Items5"),
					resourceManager.GetString("cmbBox_sDay.Items6"),
					resourceManager.GetString("cmbBox_sDay.Items7"),
					resourceManager.GetString("cmbBox_sDay.Items8"),
					resourceManager.GetString("cmbBox_sDay.Items9"),
					resourceManager.GetString("cmbBox_sDay.Items10"),
					resourceManager.GetString("cmbBox_sDay.Items11"),
					resourceManager.GetString("cmbBox_sDay.Items12"),
					resourceManager.GetString("cmbBox_sDay.Items13"),
					resourceManager.GetString("cmbBox_sDay.Items14"),
					resourceManager.GetString("cmbBox_sDay.Items15"),
					resourceManager.GetString("cmbBox_sDay.Items16"),
					resourceManager.GetString("cmbBox_sDay.Items17"),
					resourceManager.GetString("cmbBox_sDay.Items18"),
					resourceManager.GetString("cmbBox_sDay.Items19"),
					resourceManager.GetString("cmbBox_sDay.Items20"),
					resourceManager.GetString("cmbBox_sDay.Items21"),
					resourceManager.GetString("cmbBox_sDay.Items22"),
					resourceManager.GetString("cmbBox_sDay.Items23"),
					resourceManager.GetString("cmbBox_sDay.Items24"),
					resourceManager.GetString("cmbBox_sDay.Items25"),
					resourceManager.GetString("cmbBox_sDay.Items26"),
					resourceManager.GetString("cmbBox_sDay.Items27")
				};
				break;
			case 29:
				items = new object[]
				{
					resourceManager.GetString("cmbBox_sDay.Items"),
					resourceManager.GetString("cmbBox_sDay.Items1"),
					resourceManager.GetString("cmbBox_sDay.Items2"),
					resourceManager.GetString("cmbBox_sDay.Items3"),
					resourceManager.GetString("cmbBox_sDay.Items4"),
					resourceManager.GetString("cmbBox_sDay.Items5"),
					resourceManager.GetString("cmbBox_sDay.Items6"),
					resourceManager.GetString("cmbBox_sDay.Items7"),
					resourceManager.GetString("cmbBox_sDay.Items8"),
					resourceManager.GetString("cmbBox_sDay.Items9"),
					resourceManager.GetString("cmbBox_sDay.Items10"),
					resourceManager.GetString("cmbBox_sDay.Items11"),
					resourceManager.GetString("cmbBox_sDay.Items12"),
					resourceManager.GetString("cmbBox_sDay.Items13"),
					resourceManager.GetString("cmbBox_sDay.Items14"),
					resourceManager.GetString("cmbBox_sDay.Items15"),
					resourceManager.GetString("cmbBox_sDay.Items16"),
					resourceManager.GetString("cmbBox_sDay.Items17"),
					resourceManager.GetString("cmbBox_sDay.Items18"),
					resourceManager.GetString("cmbBox_sDay.Items19"),
					resourceManager.GetString("cmbBox_sDay.Items20"),
					resourceManager.GetString("cmbBox_sDay.Items21"),
					resourceManager.GetString("cmbBox_sDay.Items22"),
					resourceManager.GetString("cmbBox_sDay.Items23"),
					resourceManager.GetString("cmbBox_sDay.Items24"),
					resourceManager.GetString("cmbBox_sDay.Items25"),
					resourceManager.GetString("cmbBox_sDay.Items26"),
					resourceManager.GetString("cmbBox_sDay.Items27"),
					resourceManager.GetString("cmbBox_sDay.Items28")
				};
				break;
			case 30:
				items = new object[]
				{
					resourceManager.GetString("cmbBox_sDay.Items"),
					resourceManager.GetString("cmbBox_sDay.Items1"),
					resourceManager.GetString("cmbBox_sDay.Items2"),
					resourceManager.GetString("cmbBox_sDay.Items3"),
					resourceManager.GetString("cmbBox_sDay.Items4"),
					resourceManager.GetString("cmbBox_sDay.Items5"),
					resourceManager.GetString("cmbBox_sDay.Items6"),
					resourceManager.GetString("cmbBox_sDay.Items7"),
					resourceManager.GetString("cmbBox_sDay.Items8"),
					resourceManager.GetString("cmbBox_sDay.Items9"),
					resourceManager.GetString("cmbBox_sDay.Items10"),
					resourceManager.GetString("cmbBox_sDay.Items11"),
					resourceManager.GetString("cmbBox_sDay.Items12"),
					resourceManager.GetString("cmbBox_sDay.Items13"),
					resourceManager.GetString("cmbBox_sDay.Items14"),
					resourceManager.GetString("cmbBox_sDay.Items15"),
					resourceManager.GetString("cmbBox_sDay.Items16"),
					resourceManager.GetString("cmbBox_sDay.Items17"),
					resourceManager.GetString("cmbBox_sDay.Items18"),
					resourceManager.GetString("cmbBox_sDay.Items19"),
					resourceManager.GetString("cmbBox_sDay.Items20"),
					resourceManager.GetString("cmbBox_sDay.Items21"),
					resourceManager.GetString("cmbBox_sDay.Items22"),
					resourceManager.GetString("cmbBox_sDay.Items23"),
					resourceManager.GetString("cmbBox_sDay.Items24"),
					resourceManager.GetString("cmbBox_sDay.Items25"),
					resourceManager.GetString("cmbBox_sDay.Items26"),
					resourceManager.GetString("cmbBox_sDay.Items27"),
					resourceManager.GetString("cmbBox_sDay.Items28"),
					resourceManager.GetString("cmbBox_sDay.Items29")
				};
				break;
			case 31:
				items = new object[]
				{
					resourceManager.GetString("cmbBox_sDay.Items"),
					resourceManager.GetString("cmbBox_sDay.Items1"),
					resourceManager.GetString("cmbBox_sDay.Items2"),
					resourceManager.GetString("cmbBox_sDay.Items3"),
					resourceManager.GetString("cmbBox_sDay.Items4"),
					resourceManager.GetString("cmbBox_sDay.Items5"),
					resourceManager.GetString("cmbBox_sDay.Items6"),
					resourceManager.GetString("cmbBox_sDay.Items7"),
					resourceManager.GetString("cmbBox_sDay.Items8"),
					resourceManager.GetString("cmbBox_sDay.Items9"),
					resourceManager.GetString("cmbBox_sDay.Items10"),
					resourceManager.GetString("cmbBox_sDay.Items11"),
					resourceManager.GetString("cmbBox_sDay.Items12"),
					resourceManager.GetString("cmbBox_sDay.Items13"),
					resourceManager.GetString("cmbBox_sDay.Items14"),
					resourceManager.GetString("cmbBox_sDay.Items15"),
					resourceManager.GetString("cmbBox_sDay.Items16"),
					resourceManager.GetString("cmbBox_sDay.Items17"),
					resourceManager.GetString("cmbBox_sDay.Items18"),
					resourceManager.GetString("cmbBox_sDay.Items19"),
					resourceManager.GetString("cmbBox_sDay.Items20"),
					resourceManager.GetString("cmbBox_sDay.Items21"),
					resourceManager.GetString("cmbBox_sDay.Items22"),
					resourceManager.GetString("cmbBox_sDay.Items23"),
					resourceManager.GetString("cmbBox_sDay.Items24"),
					resourceManager.GetString("cmbBox_sDay.Items25"),
					resourceManager.GetString("cmbBox_sDay.Items26"),
					resourceManager.GetString("cmbBox_sDay.Items27"),
					resourceManager.GetString("cmbBox_sDay.Items28"),
					resourceManager.GetString("cmbBox_sDay.Items29"),
					resourceManager.GetString("cmbBox_sDay.Items30")
				};
				break;
			}
			this.cmbBox_sDay.Items.Clear();
			this.cmbBox_sDay.Items.AddRange(items);
			int count = this.cmbBox_sDay.Items.Count;
			// A previous index of -1 stays -1, since any count is greater.
			if (count > selectedIndex)
			{
				this.cmbBox_sDay.SelectedIndex = selectedIndex;
				return;
			}
			// The old day no longer exists, so the last day of the month is chosen.
			this.cmbBox_sDay.SelectedIndex = count - 1;
		}

		/// <summary>
		/// A change to either box rechecks whether search is allowed.
		/// </summary>
		private void chkBox_Alarm_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkCheckBox();
		}

		private void chkBox_Normal_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkCheckBox();
		}

		/// <summary>
		/// Search is allowed only while at least one of Normal and Alarm is checked.
		/// </summary>
		private void checkCheckBox()
		{
			// Only the search button follows the boxes; copy and zoom are left unchanged.
			if (this.chkBox_Alarm.Checked || this.chkBox_Normal.Checked)
			{
				this.btn_Search.Enabled = true;
				return;
			}
			this.btn_Search.Enabled = false;
		}
	}
}
