/*
 * Keeps 128 Viewport child controls, one per slot, for the whole life of the grid, and shows only
 * the slots listed for the current display mode and page while hiding the rest. In normal use the
 * slot list and the mode come from the application's LayoutManager. With a test layout the mode is
 * kept locally and the first slots are shown in order. SetLayout rebuilds the visible list and the
 * Visible flags, ArrangeViewports places those slots on an n×n grid, and OnLayout reruns the
 * placement on every resize. Selection, double-click single view and state changes arrive as
 * events from each viewport and are raised again as grid events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// 128 スロット分のビューポートを持ち、LayoutManager の表示モード・ページに従って
	/// 画面に並べる。テストレイアウト用のコンストラクタでは、渡されたカメラ番号を順に並べる。
	/// </summary>
	public class ViewportGrid : System.Windows.Forms.Control
	{
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// フィールド
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		private const int ViewportCount = 128;
		/// <summary>
		/// Indexed by Viewport.ID, which both constructors set to the loop index, so slot i is
		/// always m_apViewport[i].
		/// </summary>
		private readonly Viewport[] m_apViewport = new Viewport[ViewportCount];
		// テストレイアウト（カメラ番号の並び）。通常の表示では null
		private readonly int[] m_anTestLayout;
		private DisplayMode m_nTestDisplayMode = DisplayMode.FourByFour;
		private Viewport m_pSelection;
		private bool m_bSelectPageFlg;
		// ダブルクリックで 1 画面表示にする前の表示モード
		private DisplayMode m_nModeBeforeSingle;
		private bool m_bSingleByDoubleClick;
		/// <summary>
		/// Slot IDs placed by the last SetLayout, in screen order. ArrangeViewports and
		/// VisibleViewportMergeImage read it, and because it starts empty neither does anything
		/// before the first layout.
		/// </summary>
		private int[] m_anVisible = new int[0];

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// イベント
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		public event SelectedViewportChangeEventHandler SelectionChanged;
		public event EventHandler DisplayModeChanged;
		/// <summary>
		/// ビューポートのライブ／再生が切り替わった
		/// </summary>
		public event EventHandler CameraLiveModeChanged;

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// コンストラクタ
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		public ViewportGrid()
		{
			InitializeGrid();
			for (int i = 0; i < ViewportCount; i++)
			{
				AddViewport(new Viewport(i));
			}
			SetLayout();
		}

		/// <summary>
		/// テストレイアウト: anTestLayout[i] のカメラを i 番目に並べて表示する
		/// </summary>
		public ViewportGrid(int[] anTestLayout)
		{
			m_anTestLayout = anTestLayout;
			InitializeGrid();
			// A null test layout counts as zero cameras, so every slot is built with camera -1 and
			// the mode becomes One.
			int count = (anTestLayout == null) ? 0 : anTestLayout.Length;
			for (int i = 0; i < ViewportCount; i++)
			{
				AddViewport(new Viewport(i, i < count ? anTestLayout[i] : -1));
			}
			// Picks the smallest grid that holds every camera, e.g. 5 cameras give ThreeByThree;
			// more than 9 keep the FourByFour default.
			if (count <= 1) m_nTestDisplayMode = DisplayMode.One;
			else if (count <= 4) m_nTestDisplayMode = DisplayMode.TwoByTwo;
			else if (count <= 9) m_nTestDisplayMode = DisplayMode.ThreeByThree;
			SetLayout();
		}

		private void InitializeGrid()
		{
			// Double buffering with all painting done in WM_PAINT avoids flicker, and ResizeRedraw
			// repaints the black background whenever the size changes.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.BackColor = Color.Black;
		}

		private void AddViewport(Viewport viewport)
		{
			// Events are hooked here once and never removed, since the 128 viewports live as long
			// as the grid.
			m_apViewport[viewport.ID] = viewport;
			viewport.Selecting += new EventHandler(viewport_Selecting);
			viewport.SingleViewToggling += new EventHandler(viewport_SingleViewToggling);
			viewport.StateChanged += new EventHandler(viewport_StateChanged);
			this.Controls.Add(viewport);
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// プロパティ
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		public Viewport this[int index]
		{
			// There is no range check, so an index outside 0..127 throws IndexOutOfRangeException.
			get { return m_apViewport[index]; }
		}

		/// <summary>
		/// 選択中のビューポート（なければ null）
		/// </summary>
		public Viewport Selection
		{
			get { return m_pSelection; }
		}

		/// <summary>
		/// 分割表示モード。通常の表示では LayoutManager の表示モードとページを変えて並べ直す。
		/// </summary>
		public DisplayMode DisplayMode
		{
			get
			{
				if (m_anTestLayout != null) return m_nTestDisplayMode;
				return ApplicationData.ApplicationData.LayoutManager.DisplayMode;
			}
			set
			{
				if (m_anTestLayout != null)
				{
					m_nTestDisplayMode = value;
				}
				else
				{
					ApplicationData.ApplicationData.LayoutManager.DisplayMode = value;
				}
				// Any explicit mode change ends double-click single view, so a later double-click
				// in One mode does not jump back to an older mode.
				m_bSingleByDoubleClick = false;
				SetLayout();
				if (DisplayModeChanged != null)
				{
					DisplayModeChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// 次の並べ直しで、選択中のビューポートがページに無ければページ先頭のビューポートを選ぶ
		/// </summary>
		public bool SelectPageFlg
		{
			set { m_bSelectPageFlg = value; }
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// レイアウト
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// 現在の表示モード・ページのスロットを並べる
		/// </summary>
		public void SetLayout()
		{
			int[] visible;
			if (m_anTestLayout != null)
			{
				// Test layouts show slots 0..count-1, and slot i already holds camera
				// m_anTestLayout[i]; entries past 128 are dropped.
				int count = Math.Min(m_anTestLayout.Length, ViewportCount);
				visible = new int[count];
				for (int i = 0; i < count; i++) visible[i] = i;
			}
			else
			{
				visible = ApplicationData.ApplicationData.LayoutManager.GetLayout();
				if (visible == null) visible = new int[0];
			}
			m_anVisible = visible;

			// IDs outside 0..127 in the layout are ignored here and in ArrangeViewports, so they
			// never index the array.
			bool[] onScreen = new bool[ViewportCount];
			foreach (int id in visible)
			{
				if (0 <= id && id < ViewportCount) onScreen[id] = true;
			}
			// Layout is suspended while the 128 Visible flags change. ResumeLayout(false) skips
			// the pending layout pass because ArrangeViewports has already set the bounds.
			this.SuspendLayout();
			for (int i = 0; i < ViewportCount; i++)
			{
				m_apViewport[i].OnScreen = onScreen[i];
				m_apViewport[i].Visible = onScreen[i];
			}
			ArrangeViewports();
			this.ResumeLayout(false);

			// A selection that dropped off the page moves to the first visible slot only when
			// SelectPageFlg was set; otherwise the selection is cleared.
			if (m_pSelection != null && !onScreen[m_pSelection.ID])
			{
				Select(m_bSelectPageFlg && visible.Length > 0 ? m_apViewport[visible[0]] : null);
			}
			// The flag lasts for one call only: it is reset every time, whether or not it was
			// used.
			m_bSelectPageFlg = false;
		}

		private int Columns
		{
			get
			{
				// Reads the DisplayMode property, so it follows either the test mode or the
				// LayoutManager mode; any mode other than One, TwoByTwo and ThreeByThree gets 4
				// columns.
				switch (DisplayMode)
				{
					case DisplayMode.One: return 1;
					case DisplayMode.TwoByTwo: return 2;
					case DisplayMode.ThreeByThree: return 3;
					default: return 4;
				}
			}
		}

		// 表示するビューポートを列数×列数のます目に左上から並べる
		private void ArrangeViewports()
		{
			int n = Columns;
			Size size = this.ClientSize;
			for (int k = 0; k < m_anVisible.Length; k++)
			{
				int id = m_anVisible[k];
				if (id < 0 || id >= ViewportCount) continue;
				// Slots fill left to right, then downward, e.g. n = 3 and k = 4 give col 1, row 1;
				// the row is taken modulo n.
				int col = k % n;
				int row = (k / n) % n;
				// Each edge is computed from the total size rather than from a fixed cell size, so
				// the cells tile without gaps. With width 641 and n = 2 the columns span 0–320 and
				// 320–641, which are 320 and 321 pixels wide.
				int x0 = size.Width * col / n;
				int y0 = size.Height * row / n;
				int x1 = size.Width * (col + 1) / n;
				int y1 = size.Height * (row + 1) / n;
				m_apViewport[id].Bounds = new Rectangle(x0, y0, x1 - x0, y1 - y0);
			}
		}

		/// <summary>
		/// グリッドにメニューが設定されたら、ビューポートの上でもそのメニューを出す
		/// </summary>
		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			foreach (Viewport viewport in m_apViewport)
			{
				// Hidden slots get the menu too, so it is already in place when they come on
				// screen.
				viewport.HostContextMenu = this.ContextMenu;
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// Runs after every layout pass, including resizes, so the bounds follow the new client
			// size.
			ArrangeViewports();
		}

		/// <summary>
		/// 表示中のビューポートに最新の画像を出し直す
		/// </summary>
		public void VisibleViewportMergeImage()
		{
			foreach (int id in m_anVisible)
			{
				if (0 <= id && id < ViewportCount)
				{
					m_apViewport[id].MergeImage();
				}
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 再生・録画
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// 再生中のビューポートをすべて一時停止する（再生表示のまま）
		/// </summary>
		public void PlayStop()
		{
			foreach (Viewport viewport in m_apViewport)
			{
				// Goes through all 128 slots, not only the visible ones, so playback on other
				// pages is paused too.
				if (viewport.State == VideoSelectorState.Play)
				{
					viewport.PausePlayback();
				}
			}
		}

		/// <summary>
		/// すべてのビューポートをライブ表示に戻す
		/// </summary>
		public void ReturnToLiveAllViewport()
		{
			foreach (Viewport viewport in m_apViewport)
			{
				if (viewport.State != VideoSelectorState.Live)
				{
					viewport.ReturnToLiveView();
				}
			}
		}

		/// <summary>
		/// 有効なカメラのライブ録画を開始する
		/// </summary>
		public void RecordAllViewport()
		{
			SetRecording(true);
		}

		/// <summary>
		/// ライブ録画を停止する
		/// </summary>
		public void RecordStopAllViewport()
		{
			SetRecording(false);
		}

		private void SetRecording(bool record)
		{
			for (int id = 0; id < CameraManagement.CameraManager.MaxCameraCount; id++)
			{
				// Starting skips disabled cameras, while stopping goes through every camera index
				// below MaxCameraCount.
				if (record && !ApplicationData.ApplicationData.CameraManager[id].Enabled) continue;
				if (record)
				{
					ApplicationData.ApplicationData.LiveRecorderManager[id].Start();
				}
				else
				{
					ApplicationData.ApplicationData.LiveRecorderManager[id].Stop();
				}
			}
			// Every viewport is invalidated so each one repaints after the recording change.
			foreach (Viewport viewport in m_apViewport)
			{
				viewport.Invalidate();
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// メニュー・クリッピング
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// true の間（シーケンス中）はビューポートのメニューからコントローラを開けない
		/// </summary>
		public void EnableChangeContextMenu(bool flg)
		{
			foreach (Viewport viewport in m_apViewport)
			{
				viewport.ContextMenuChangeLocked = flg;
			}
		}

		/// <summary>
		/// カメラ cameraId を表示しているビューポートをクリッピング表示にする
		/// </summary>
		public void ClippingModeOn(int cameraId)
		{
			SetClippingMode(cameraId, true);
		}

		public void ClippingModeOff(int cameraId)
		{
			SetClippingMode(cameraId, false);
		}

		private void SetClippingMode(int cameraId, bool on)
		{
			foreach (Viewport viewport in m_apViewport)
			{
				if (viewport.CameraID == cameraId)
				{
					viewport.ClippingMode = on;
				}
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 選択
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		private void Select(Viewport viewport)
		{
			// Selecting the viewport that is already selected returns early, so SelectionChanged
			// fires only on a real change; passing null clears the selection.
			if (m_pSelection == viewport) return;
			if (m_pSelection != null) m_pSelection.Selected = false;
			m_pSelection = viewport;
			if (m_pSelection != null) m_pSelection.Selected = true;
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new SelectedViewportChangeEventArgs(m_pSelection));
			}
		}

		private void viewport_Selecting(object sender, EventArgs e)
		{
			Select((Viewport)sender);
		}

		// ダブルクリック: 分割表示ならそのスロットの 1 画面表示へ、ダブルクリックで 1 画面に
		// したときは元の分割表示へ戻す
		private void viewport_SingleViewToggling(object sender, EventArgs e)
		{
			// Double-click single view is disabled for test layouts.
			if (m_anTestLayout != null) return;
			Viewport viewport = (Viewport)sender;
			LayoutManager layout = ApplicationData.ApplicationData.LayoutManager;
			if (layout.DisplayMode != DisplayMode.One)
			{
				DisplayMode before = layout.DisplayMode;
				layout.DisplayMode = DisplayMode.One;
				// The page that shows this slot in One mode is looked up after the mode switch; a
				// negative result leaves the page unchanged.
				int page = layout.SeekPageByLayout(viewport.ID);
				if (page >= 0) layout.Page = page;
				// Saved so that a second double-click can restore the split view it came from.
				m_nModeBeforeSingle = before;
				m_bSingleByDoubleClick = true;
			}
			else if (m_bSingleByDoubleClick)
			{
				layout.DisplayMode = m_nModeBeforeSingle;
				m_bSingleByDoubleClick = false;
			}
			else
			{
				// In a One mode that was not entered by double-click, the double-click does
				// nothing and raises no event.
				return;
			}
			// The layout is rebuilt before selecting so the clicked viewport is on screen when it
			// becomes the selection; the visible slots then redraw their latest image.
			SetLayout();
			Select(viewport);
			VisibleViewportMergeImage();
			if (DisplayModeChanged != null)
			{
				DisplayModeChanged(this, EventArgs.Empty);
			}
		}

		private void viewport_StateChanged(object sender, EventArgs e)
		{
			if (CameraLiveModeChanged != null)
			{
				CameraLiveModeChanged(this, EventArgs.Empty);
			}
		}
	}
}
