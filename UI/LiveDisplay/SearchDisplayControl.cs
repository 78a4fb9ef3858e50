/*
 * Draws a timeline of 16 camera rows between StartTime and EndTime, marking each minute that has
 * normal recordings (upper half of the row) or alarm recordings (lower half). Search runs on a
 * search thread: it reads storage for every enabled row, then swaps in new minute lists under
 * lock(this), the same lock OnPaint and DataExistCheck take. A left click picks a point, which
 * becomes a one-minute copy range and raises ChangePlayTime with that row's camera; a drag of more
 * than 3 pixels picks a copy range instead. getSearchDate hands the selection to callers. Rows are
 * filled in by other code through the CameraGraph array, and doContextMenuEnabled limits which
 * rows accept clicks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// 検索結果のタイムライン表示（表示中のカメラ毎に１行）。
	/// 左クリックでその時刻から再生（ChangePlayTime）、ドラッグでコピー範囲を指定します。
	/// </summary>
	public class SearchDisplayControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 再生時刻変更のイベントハンドラ
		/// </summary>
		public delegate void ChangePlayTimeEventHandler(object sender, ChangePlayTimeEventArgs e);

		/// <summary>
		/// タイムラインをクリックした時に発生します。
		/// </summary>
		public event ChangePlayTimeEventHandler ChangePlayTime;

		// getSearchDate のキー
		public readonly string CAMERANO = "CAMERANO";
		/// <summary>
		/// Key strings for the Hashtable returned by getSearchDate.
		/// </summary>
		public readonly string STARTTIME = "STARTTIME";
		public readonly string ENDTIME = "ENDTIME";

		/// <summary>
		/// Fixed row count; every per-row array has this length, and each row is one sixteenth of
		/// the control's height.
		/// </summary>
		private const int MAX_GRAPH = 16;
		/// <summary>
		/// Pixel width kept on the left for the title labels; the graph area starts at this x.
		/// </summary>
		private const int TITLE_WIDTH = 100;

		private Color NormalColor = Color.DarkTurquoise;
		private Color AlarmColor = Color.Red;
		private Color RangeColor = Color.Yellow;

		private CameraGraph[] cameraGraph = new CameraGraph[MAX_GRAPH];
		private Label[] titleLabel = new Label[MAX_GRAPH];
		// 録画のある分（ローカル時刻の分の先頭）
		private ArrayList[] normalMinutes = new ArrayList[MAX_GRAPH];
		/// <summary>
		/// Same form as normalMinutes, for minutes that hold alarm or AVI images.
		/// </summary>
		private ArrayList[] alarmMinutes = new ArrayList[MAX_GRAPH];

		private DateTime startTime;
		private DateTime endTime;
		private DateTime playTime;
		/// <summary>
		/// Only this value places the green play line in OnPaint.
		/// </summary>
		private DateTime currentPlayTime;
		private DateTime copyStartTime;
		private DateTime copyEndTime;
		/// <summary>
		/// Row drawn with an orange border.
		/// </summary>
		private int graphNo = -1;
		private int copyGraphNo;
		private int copyCameraNo;
		private bool playLineFlg = true;
		/// <summary>
		/// SetCopyRange always sets exactly one of these two flags; drawInitialize_Point clears
		/// both.
		/// </summary>
		private bool pointSetFlg = false;
		private bool rangeSetFlg = false;
		/// <summary>
		/// Set only when a Search has finished; the play line is drawn only while it is true.
		/// </summary>
		private bool searchFlg = false;
		// 表示モードで有効な行数
		private int activeGraphCount = MAX_GRAPH;

		/// <summary>
		/// -1 in these two fields means no left press is in progress.
		/// </summary>
		private int dragStartX = -1;
		private int dragRow = -1;

		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menu_Clear;

		public SearchDisplayControl()
		{
			// Double-buffered user painting, because OnPaint redraws the whole control each time.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
			this.BackColor = Color.Black;
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				titleLabel[i] = new Label();
				titleLabel[i].ForeColor = Color.White;
				titleLabel[i].BackColor = Color.Black;
				titleLabel[i].TextAlign = ContentAlignment.MiddleLeft;
				titleLabel[i].AutoSize = false;
				this.Controls.Add(titleLabel[i]);
				cameraGraph[i] = new CameraGraph(titleLabel[i]);
				normalMinutes[i] = new ArrayList();
				alarmMinutes[i] = new ArrayList();
			}
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menu_Clear = new System.Windows.Forms.MenuItem();
			this.menu_Clear.Text = "Clear selection";
			this.menu_Clear.Click += new EventHandler(this.menu_Clear_Click);
			this.contextMenu1.MenuItems.Add(this.menu_Clear);
			this.ContextMenu = this.contextMenu1;
			// A 320-pixel height gives 20-pixel rows.
			this.Size = new Size(560, 16 * 20);
			initCameraGraph();
			LayoutRows();
		}

		#region プロパティ

		public DateTime StartTime
		{
			get { return startTime; }
			set { startTime = value; }
		}

		public DateTime EndTime
		{
			get { return endTime; }
			set { endTime = value; }
		}

		/// <summary>表示上の再生位置（再描画の基準）</summary>
		public DateTime PlayTime
		{
			get { return playTime; }
			set { playTime = value; }
		}

		/// <summary>実際の再生時刻</summary>
		public DateTime CurrentPlayTime
		{
			get { return currentPlayTime; }
			set { currentPlayTime = value; }
		}

		public DateTime CopyStartTime
		{
			get { return copyStartTime; }
			set { copyStartTime = value; }
		}

		public DateTime CopyEndTime
		{
			get { return copyEndTime; }
			set { copyEndTime = value; }
		}

		/// <summary>選択されている行（-1:なし）</summary>
		public int GraphNo
		{
			get { return graphNo; }
			set { graphNo = value; }
		}

		public int CopyGraphNo
		{
			get { return copyGraphNo; }
			set { copyGraphNo = value; }
		}

		public int CopyCameraNo
		{
			get { return copyCameraNo; }
			set { copyCameraNo = value; }
		}

		public bool PlayLineFlg
		{
			get { return playLineFlg; }
			set { playLineFlg = value; }
		}

		public bool PointSetFlg
		{
			get { return pointSetFlg; }
		}

		public bool RangeSetFlg
		{
			get { return rangeSetFlg; }
		}

		public bool SearchFlg
		{
			get { return searchFlg; }
		}

		public CameraGraph[] CameraGraph
		{
			get { return cameraGraph; }
		}

		#endregion

		#region 公開メソッド

		/// <summary>
		/// 全行を未使用に戻します。
		/// </summary>
		public void initCameraGraph()
		{
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				cameraGraph[i].Enabled = false;
				cameraGraph[i].LayoutID = -1;
				cameraGraph[i].CameraNo = -1;
				cameraGraph[i].CameraTitle = "";
			}
		}

		/// <summary>
		/// 検索結果と選択を消去します。
		/// </summary>
		public void drawInitialize()
		{
			lock (this)
			{
				for (int i = 0; i < MAX_GRAPH; i++)
				{
					normalMinutes[i].Clear();
					alarmMinutes[i].Clear();
				}
				searchFlg = false;
			}
			drawInitialize_Point();
		}

		/// <summary>
		/// 選択（ポイント・範囲）だけを消去します。
		/// </summary>
		public void drawInitialize_Point()
		{
			pointSetFlg = false;
			rangeSetFlg = false;
			graphNo = -1;
			RequestRedraw();
		}

		public void drawShowImage()
		{
			RequestRedraw();
		}

		/// <summary>
		/// 表示モードで見えている行だけを操作可能にします。
		/// </summary>
		public void doContextMenuEnabled(LayoutManagement.DisplayMode mode)
		{
			int count = 0;
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				if (cameraGraph[i].Enabled)
				{
					count = i + 1;
				}
			}
			activeGraphCount = count;
			menu_Clear.Enabled = (count > 0);
		}

		/// <summary>
		/// 表示中のカメラの録画を StartTime～EndTime の範囲で分単位に調べます（検索スレッドから呼ばれる）。
		/// </summary>
		public void Search(bool normal, bool alarm)
		{
			// Results go into local arrays, so painting never sees half-filled lists; the lock is
			// held only for the final swap.
			ArrayList[] nmls = new ArrayList[MAX_GRAPH];
			ArrayList[] alms = new ArrayList[MAX_GRAPH];
			DateTime startUtc = startTime.ToUniversalTime();
			DateTime endUtc = endTime.ToUniversalTime();
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				nmls[i] = new ArrayList();
				alms[i] = new ArrayList();
				if (!cameraGraph[i].Enabled || cameraGraph[i].CameraNo < 0)
				{
					continue;
				}
				// Each pass opens a reader at t and reads the first image from there. For example,
				// with the range starting at 10:00 and the first image at 10:03:20, the minute is
				// 10:03 and t moves on to 10:04.
				DateTime t = startUtc;
				while (t < endUtc)
				{
					DateTime minute;
					using (StorageReader reader = VideoStorage.CreateReader(cameraGraph[i].CameraNo, t))
					{
						CameraImageInfo info = reader.Next();
						if (info == null || info.RecordTimeUtc >= endUtc)
						{
							// Leaves this row's loop when storage has no more images or the next
							// image is at or past the end.
							break;
						}
						DateTime rec = info.RecordTimeUtc;
						minute = new DateTime(rec.Year, rec.Month, rec.Day, rec.Hour, rec.Minute, 0, DateTimeKind.Utc);
						bool bNormal = false;
						bool bAlarm = false;
						// その分の中の画像の種類を調べる
						while (info != null && info.RecordTimeUtc < minute.AddMinutes(1))
						{
							if (IsNormal(info)) bNormal = true;
							if (IsAlarm(info)) bAlarm = true;
							// Stops reading this minute as soon as both kinds have been seen.
							if (bNormal && bAlarm) break;
							info = reader.Next();
						}
						// Minutes are stored as local time, which is what TimeToX compares against
						// startTime.
						if (bNormal && normal) nmls[i].Add(minute.ToLocalTime());
						if (bAlarm && alarm) alms[i].Add(minute.ToLocalTime());
					}
					// 次の分から（読み出しが手前の画像を返しても先へ進む）
					t = (minute.AddMinutes(1) > t) ? minute.AddMinutes(1) : t.AddMinutes(1);
				}
			}
			lock (this)
			{
				normalMinutes = nmls;
				alarmMinutes = alms;
				searchFlg = true;
			}
		}

		/// <summary>
		/// コピー対象（カメラ番号・開始・終了時刻）を返します。選択が無ければ null。
		/// </summary>
		public Hashtable getSearchDate()
		{
			// Returns null when nothing is selected. The camera number is boxed as an int and the
			// times as DateTime; for a point selection the end is one minute after the start.
			if (!pointSetFlg && !rangeSetFlg)
			{
				return null;
			}
			Hashtable hash = new Hashtable();
			hash[CAMERANO] = copyCameraNo;
			hash[STARTTIME] = copyStartTime;
			hash[ENDTIME] = copyEndTime;
			return hash;
		}

		/// <summary>
		/// 選択範囲に指定の種類の録画があるか。
		/// </summary>
		public bool DataExistCheck(bool normal, bool alarm)
		{
			if (copyGraphNo < 0 || copyGraphNo >= MAX_GRAPH)
			{
				return false;
			}
			// The start is cut down to its minute because marks are minute starts, and the end is
			// inclusive. For example, a range of 10:03:40 to 10:05:10 checks the marks 10:03,
			// 10:04 and 10:05.
			DateTime from = new DateTime(copyStartTime.Year, copyStartTime.Month, copyStartTime.Day, copyStartTime.Hour, copyStartTime.Minute, 0);
			lock (this)
			{
				if (normal && ContainsRange(normalMinutes[copyGraphNo], from, copyEndTime))
				{
					return true;
				}
				if (alarm && ContainsRange(alarmMinutes[copyGraphNo], from, copyEndTime))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// １ピクセル当たりの分数
		/// </summary>
		public float getMinuteScale()
		{
			// Returns 0 when the graph area has no width. For example, a 24-hour span (1440
			// minutes) over 460 pixels gives about 3.13 minutes per pixel.
			int w = GraphWidth;
			if (w <= 0)
			{
				return 0;
			}
			return (float)((endTime - startTime).TotalMinutes / w);
		}

		/// <summary>
		/// カメラタイトルを読み直して再描画します。
		/// </summary>
		public void ReloadItems()
		{
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				// Only rows whose camera is enabled in CameraManager get a new title; the others
				// keep their old text.
				if (cameraGraph[i].Enabled && cameraGraph[i].CameraNo >= 0 &&
					ApplicationData.ApplicationData.CameraManager[cameraGraph[i].CameraNo].Enabled)
				{
					cameraGraph[i].CameraTitle = ApplicationData.ApplicationData.CameraManager[cameraGraph[i].CameraNo].Title;
				}
			}
			RequestRedraw();
		}

		#endregion

		#region 描画

		private int RowHeight
		{
			// Never less than 1, because mouse handling divides e.Y by this value.
			get { return Math.Max(1, this.ClientSize.Height / MAX_GRAPH); }
		}

		private int GraphWidth
		{
			// Zero or negative when the control is narrower than TITLE_WIDTH; callers guard
			// against that.
			get { return this.ClientSize.Width - TITLE_WIDTH; }
		}

		private void LayoutRows()
		{
			for (int i = 0; i < MAX_GRAPH; i++)
			{
				titleLabel[i].SetBounds(0, i * RowHeight, TITLE_WIDTH - 2, RowHeight - 1);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutRows();
			Invalidate();
		}

		private void RequestRedraw()
		{
			if (this.IsHandleCreated && this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(this.Invalidate));
			}
			else
			{
				this.Invalidate();
			}
		}

		private int TimeToX(DateTime t)
		{
			double span = (endTime - startTime).TotalMinutes;
			if (span <= 0)
			{
				return TITLE_WIDTH;
			}
			// Linear map with no clamping, so times outside the span land outside the graph area.
			// For example, a 60-minute span over 460 pixels puts start plus 30 minutes at 100 +
			// 230 = 330.
			return TITLE_WIDTH + (int)((t - startTime).TotalMinutes * GraphWidth / span);
		}

		private DateTime XToTime(int x)
		{
			double span = (endTime - startTime).TotalMinutes;
			int w = GraphWidth;
			// Clamps x into the graph area, so presses on or beyond the edges map to StartTime or
			// EndTime; Max(1, w) avoids dividing by zero.
			x = Math.Max(0, Math.Min(w, x - TITLE_WIDTH));
			return startTime.AddMinutes(span * x / Math.Max(1, w));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int h = RowHeight;
			double span = (endTime - startTime).TotalMinutes;
			// One minute's width in pixels, at least 1 so marks stay visible on long spans.
			float minW = span > 0 ? Math.Max(1f, (float)(GraphWidth / span)) : 1f;
			lock (this)
			{
				for (int i = 0; i < MAX_GRAPH; i++)
				{
					Rectangle row = new Rectangle(TITLE_WIDTH, i * h, GraphWidth, h - 2);
					g.FillRectangle(cameraGraph[i].Enabled ? Brushes.White : Brushes.DimGray, row);
					if (i == graphNo)
					{
						g.DrawRectangle(Pens.Orange, row);
					}
					if (span <= 0)
					{
						continue;
					}
					using (SolidBrush nb = new SolidBrush(NormalColor))
					{
						foreach (DateTime m in normalMinutes[i])
						{
							// With h = 20 the drawn row is 18 pixels high: normal marks take the
							// top 9 pixels and alarm marks take the 9 below.
							g.FillRectangle(nb, TimeToX(m), i * h, minW, (h - 2) / 2);
						}
					}
					using (SolidBrush ab = new SolidBrush(AlarmColor))
					{
						foreach (DateTime m in alarmMinutes[i])
						{
							g.FillRectangle(ab, TimeToX(m), i * h + (h - 2) / 2, minW, (h - 2) - (h - 2) / 2);
						}
					}
					if ((pointSetFlg || rangeSetFlg) && i == copyGraphNo)
					{
						int x1 = TimeToX(copyStartTime);
						// A point selection is drawn as a box 2 pixels wide at its start.
						int x2 = rangeSetFlg ? TimeToX(copyEndTime) : x1 + 2;
						using (Pen p = new Pen(RangeColor, 2))
						{
							g.DrawRectangle(p, x1, i * h + 1, Math.Max(2, x2 - x1), h - 4);
						}
					}
				}
			}
			// The play line is drawn only after a search and only while the current play time lies
			// inside the span.
			if (playLineFlg && searchFlg && currentPlayTime >= startTime && currentPlayTime <= endTime)
			{
				int x = TimeToX(currentPlayTime);
				g.DrawLine(Pens.Lime, x, 0, x, MAX_GRAPH * h);
			}
		}

		#endregion

		#region マウス操作

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || !this.Enabled)
			{
				return;
			}
			int row = e.Y / RowHeight;
			// Ignores presses in the title column, on rows past activeGraphCount and on disabled
			// rows.
			if (e.X < TITLE_WIDTH || row < 0 || row >= activeGraphCount || !cameraGraph[row].Enabled)
			{
				return;
			}
			dragStartX = e.X;
			dragRow = row;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Left || dragRow < 0)
			{
				return;
			}
			int row = dragRow;
			int x1 = dragStartX;
			// Drag state is cleared before acting, so a release with no matching press is ignored.
			dragRow = -1;
			dragStartX = -1;
			// Movement of more than 3 pixels counts as a drag. Min and max let the drag run in
			// either direction.
			if (Math.Abs(e.X - x1) > 3)
			{
				// ドラッグ：コピー範囲の指定
				DateTime t1 = XToTime(Math.Min(x1, e.X));
				DateTime t2 = XToTime(Math.Max(x1, e.X));
				SetCopyRange(row, t1, t2, true);
			}
			else
			{
				// クリック：その時刻から再生、コピー点の指定
				SelectPoint(row, XToTime(x1));
			}
		}

		/// <summary>
		/// 行と時刻を選択してその時刻からの再生を要求します。
		/// </summary>
		public void SelectPoint(int row, DateTime time)
		{
			// The row must be a valid index, because the event reads cameraGraph[row]. The event
			// is raised after the copy range is set and a redraw is requested.
			graphNo = row;
			playTime = time;
			currentPlayTime = time;
			// ポイント指定は１分間をコピー対象とする
			SetCopyRange(row, time, time.AddMinutes(1), false);
			if (ChangePlayTime != null)
			{
				ChangePlayTime(this, new ChangePlayTimeEventArgs(time, cameraGraph[row].CameraNo));
			}
		}

		private void SetCopyRange(int row, DateTime start, DateTime end, bool range)
		{
			copyGraphNo = row;
			copyCameraNo = cameraGraph[row].CameraNo;
			copyStartTime = start;
			copyEndTime = end;
			pointSetFlg = !range;
			rangeSetFlg = range;
			RequestRedraw();
		}

		private void menu_Clear_Click(object sender, EventArgs e)
		{
			drawInitialize_Point();
		}

		#endregion

		/// <summary>
		/// Linear scan; both ends are inclusive.
		/// </summary>
		private static bool ContainsRange(ArrayList minutes, DateTime from, DateTime to)
		{
			foreach (DateTime m in minutes)
			{
				if (m >= from && m <= to)
				{
					return true;
				}
			}
			return false;
		}

		// ImageViewer.Save と同じ区分
		private static bool IsNormal(CameraImageInfo info)
		{
			return info.ImageType == ImageType.Normal;
		}

		private static bool IsAlarm(CameraImageInfo info)
		{
			// AVI images count as alarm recordings.
			return info.ImageType == ImageType.Avi || info.ImageType == ImageType.Alarm;
		}
	}
}
