/*
 * Hosts the recorder's live camera grid and its menu bar. It turns menu presses, wheel turns,
 * context-menu picks and grid events into page changes, division changes and updates to the
 * companion windows. The current page and the page count are cached one-based in iPageNow and
 * iPageMax, and they reach the shared LayoutManager and the grid layout only through
 * setPageNo(true). Holding a page button starts a worker that, after about a second, repeats the
 * step every 200 ms, while sequence mode runs its own background thread that waits SequentialTime
 * seconds and then advances one page on the UI thread. Shared flags are guarded by lock(this), and
 * worker threads reach the screen through Invoke or BeginInvoke.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Viewport = TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using LayoutManagement = TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using UserManagement = TALVATO.VASW50.NetworkRecorder.UserManagement;
using StorageManagement = TALVATO.VASW50.NetworkRecorder.StorageManagement;
using CameraManagement = TALVATO.VASW50.NetworkRecorder.CameraManagement;
using BaseMenu = TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using ApplicationData = TALVATO.VASW50.NetworkRecorder.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// LiveDisplay2 の概要の説明です。
	/// </summary>
	public class LiveDisplay2 : System.Windows.Forms.UserControl
	{
		//------------------------------------------------------------------------
		//const
		private const int MAX_CAMERA = 128;
		/// <summary>
		/// Created in the constructor rather than in the designer code, docked into panel1, and
		/// kept hidden until the Load event has applied the stored layout.
		/// </summary>
		private Viewport.ViewportGrid viewportGrid1;
		/// <summary>
		/// One-based page currently shown, while LayoutManager.Page holds the same page zero-based;
		/// it is written from the UI thread as well as from the page-loop and sequence threads,
		/// hence volatile.
		/// </summary>
		private volatile int iPageNow = 1;
		/// <summary>
		/// Page count copied from LayoutManager.MaxPageCount; when it is zero the page text shows
		/// "1" and neither paging direction wraps around.
		/// </summary>
		private volatile int iPageMax = MAX_CAMERA;

		// ページ表示の為のインスタンス変数
		private int iDivision = 1;						// 分割モード
													
		private UC_LiveDisplay_Menu uC_LiveDisplay_Menu1;
		/// <summary>
		/// True while the automatic page sequence runs; it blocks the mouse wheel, turns off the
		/// controller items of the context menu and stops the controller refresh on selection
		/// change.
		/// </summary>
		bool m_bSequential = false;

		/// <summary>
		/// Viewport whose PlaybackTimeUpdated event is currently subscribed; it follows the
		/// selection so that the playback clocks get their times from the selected viewport.
		/// </summary>
		private Viewport.Viewport m_selectViewport;

		/// <summary>
		/// True only for the duration of DoChangeDivision, so that
		/// viewportGrid1_DisplayModeChanged, raised when the grid mode is assigned there, skips its
		/// own resynchronisation of page and menu.
		/// </summary>
		private bool m_divisionFlg;
		
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menu_Info;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menu_SaveImage;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menu_PlayRecController;
		private System.Windows.Forms.MenuItem menu_CameraController;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Last constructed instance, also replaceable through the Instance setter;
		/// btnOpenCam_Click and btnOpenPlayRec_Click act on this shared instance rather than on
		/// this.
		/// </summary>
		private static LiveDisplay2 _instance;

		/// <summary>
		/// True while a page button is held; it is written by the mouse handlers and polled by the
		/// page-loop thread, always under lock(this).
		/// </summary>
		volatile bool ChangePageFlg = false;
		/// <summary>
		/// Auto-repeat worker started on each page-button press and joined on the matching release.
		/// </summary>
		System.Threading.Thread PageThread = null;
		
		/// <summary>
		/// Sequence worker; it is kept between runs until doSequentialEnd aborts it and clears the
		/// reference, after which ThreadStart creates a new one.
		/// </summary>
		private System.Threading.Thread m_pSequentialThread = null;
		/// <summary>
		/// Worker that handles a sequence-button release; while it is still alive, further releases
		/// are dropped.
		/// </summary>
		private System.Threading.Thread m_pSequentialStartThread = null;
		/// <summary>
		/// Gate the sequence worker waits on once, before its loop starts; doSequentialStart sets
		/// it and doSequentialEnd resets it.
		/// </summary>
		private System.Threading.AutoResetEvent m_pSequentialEvent =
            new System.Threading.AutoResetEvent(false);
		//------------------------------------------------------------------------
		private volatile bool m_bRunning = false;
		/// <summary>
		/// Set by the sequence button's Click and consumed by SequentialMouseUp, so a mouse release
		/// without a completed click does not toggle the sequence.
		/// </summary>
		private bool m_bClickSequential = false;
		/// <summary>
		/// Read by the wheel handler; other windows change it through MouseWheelEnabled.
		/// </summary>
		private bool m_bMouseWheelEnabled = true;
		/// <summary>
		/// UTC time of the last MouseWheelEnabled assignment, or MinValue when no hold-off applies;
		/// the wheel is ignored for 3 seconds after that time.
		/// </summary>
		private DateTime m_pPopupTimeUtc = DateTime.MinValue;
		//------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LiveDisplay2()
		{
		
			// InitializeComponent must run first, because the grid is added to panel1 and the menu
			// buttons wired below are created there.
			InitializeComponent();
			
			viewportGrid1 = new Viewport.ViewportGrid();
			viewportGrid1.SuspendLayout();
			viewportGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			viewportGrid1.Location = new System.Drawing.Point(0, 0);
			viewportGrid1.TabIndex = 0;
            // These three grid events keep the menu buttons, the page text and the sound buttons
            // in step with selection and mode changes made inside the grid itself.
            viewportGrid1.SelectionChanged += new Viewport.SelectedViewportChangeEventHandler(viewportGrid1_SelectionChanged); //非表示のものに対して、再生時刻が更新された時があるので、EventHandlerを追加
			viewportGrid1.DisplayModeChanged += new EventHandler(viewportGrid1_DisplayModeChanged);//2015.02.11 Linux対応 Selection.CameraIDの変化（ライブ再生の切替、アラーム再生など）にボタンの表示を伴う。
			viewportGrid1.CameraLiveModeChanged += new EventHandler(LiveDisplay2_CameraLiveModeChanged);//ライブ再生の切替、アラーム再生のイベント用
			this.panel1.Controls.Add(viewportGrid1);
			viewportGrid1.ResumeLayout(false);
			// Stays hidden until LiveDisplay2_Load has applied the stored division and page.
			viewportGrid1.Visible = false;

			// The designer code leaves components unset, so this container is what Dispose
			// releases.
			this.components = new System.ComponentModel.Container();

			// コントロールのイベント登録
			uC_LiveDisplay_Menu1.ButtonDivision.Click += new System.EventHandler(button_division_Click);
			// The page buttons use MouseDown and MouseUp instead of Click, so that holding a
			// button can auto-repeat.
			uC_LiveDisplay_Menu1.ButtonSend.MouseDown += new MouseEventHandler(this.ButtonSend_MouseDown);
			uC_LiveDisplay_Menu1.ButtonSend.MouseUp += new MouseEventHandler(this.ButtonSend_MouseUp);
			uC_LiveDisplay_Menu1.ButtonReturn.MouseDown += new MouseEventHandler(this.ButtonReturn_MouseDown);
			uC_LiveDisplay_Menu1.ButtonReturn.MouseUp += new MouseEventHandler(this.ButtonReturn_MouseUp);
			uC_LiveDisplay_Menu1.ButtonAlarm.Click += new EventHandler(this.button_Alarm_Click);
			// The sequence button needs both events: Click records the press and MouseUp acts on
			// it.
			uC_LiveDisplay_Menu1.ButtonSequential.Click += new EventHandler(this.ButtonSequential_Click);
			uC_LiveDisplay_Menu1.ButtonSequential.MouseUp += new MouseEventHandler(this.ButtonSequential_MouseUp);

			uC_LiveDisplay_Menu1.SequentialUpDown.SelectedItemChanged += new EventHandler(this.SequentialUpDown_SelectedItemChanged);
			uC_LiveDisplay_Menu1.ButtonLiveAll.Click += new EventHandler(this.ButtonLiveAll_Click);
			uC_LiveDisplay_Menu1.btnOpenCam.Click += new System.EventHandler(this.btnOpenCam_Click);
			uC_LiveDisplay_Menu1.btnOpenPlayRec.Click += new System.EventHandler(this.btnOpenPlayRec_Click);
			// ビューポートの右クリックメニュー
			menu_Info.Click += new System.EventHandler(this.menu_Info_Click);
			menu_SaveImage.Click += new System.EventHandler(this.menu_SaveImage_Click);
			menu_PlayRecController.Click += new System.EventHandler(this.menu_PlayRecController_Click);
			menu_CameraController.Click += new System.EventHandler(this.menu_CameraController_Click);
			contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// One context menu serves every viewport; contextMenu1_Popup updates the enabled state
			// of its items each time it opens.
			viewportGrid1.ContextMenu = contextMenu1;
			//-2010/01/21-
			if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
			{
				//--
				//エコノミーモデルの場合、再生／録画controllerは無効にする。
				//--
				uC_LiveDisplay_Menu1.btnOpenPlayRec.Enabled = false; //0.6.2.10
			}
			else
			{
				//--
				//エコノミーモデル以外の場合は、製品フラグによって有効無効を切り替える。
				//--
				uC_LiveDisplay_Menu1.btnOpenPlayRec.Enabled = ApplicationData.ApplicationData.OtherSettings.ProductFlag;
			}
			// Registers this control as the shared instance and marks the sequence loop as allowed
			// to run.
			_instance = this;
			m_bRunning = true;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// base.OnParentChanged raises ParentChanged first, so LiveDisplay2_ParentChanged hides
			// the companion windows before the steps below run.
			base.OnParentChanged (e);

            // A running sequence is stopped whenever the control is moved or detached.
            if (m_bSequential)
            {
                doSequentialEnd();
            }
            // A null parent means the control was taken off the screen, so every viewport stops;
            // otherwise it was rehosted, and the visible images are merged again.
            if (Parent == null)
            {
                //PIPを含むすべてのビューポートを停止
                viewportGrid1.PlayStop();
            }
            else
            {
                //PIPを更新
                viewportGrid1.VisibleViewportMergeImage();
            }

        }

        /// <summary>
        /// Returns the instance last set by a constructor or by this setter; it is null until one
        /// of them has run.
        /// </summary>
        public static LiveDisplay2 Instance
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        public UC_LiveDisplay_Menu CtrMenu
        {
            get
            {
                return uC_LiveDisplay_Menu1;
            }
        }

        public Viewport.ViewportGrid ViewportGrid
        {
            get
            {
                return viewportGrid1;
            }
        }

        public bool SequentialFlg
        {
            get
            {
                return m_bSequential;
            }
        }
		//--------------------------------------------------------------------
        public bool Talk
        {
            get { return uC_LiveDisplay_Menu1.Talk; }
            set { uC_LiveDisplay_Menu1.Talk = value; }
        }
		//--------------------------------------------------------------------
		public bool MouseWheelEnabled
		{
			// Assigning either value restarts the 3-second wheel hold-off that
			// LiveDisplay2_MouseWheel checks.
			set
			{
				m_bMouseWheelEnabled = value;
				m_pPopupTimeUtc = DateTime.UtcNow;
			}
			get
			{
				return m_bMouseWheelEnabled;
			}
		}
		//-----------------------------------------------------------------------
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

            // Interrupts the sequence worker under the same lock that guards its creation. A
            // worker blocked in Sleep or WaitOne gets a ThreadInterruptedException, which the
            // general catch in SequentialProc absorbs, and the worker then ends.
            lock (this)
            {
                if (m_pSequentialThread != null)
                {
                    m_pSequentialThread.Interrupt();
                }
            }
			// Cleared after the base disposal, so that any worker loop still running leaves its
			// do-while at its next check.
			m_bRunning = false;
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナに必要なメソッドです。 
		/// このメソッド内のコードをコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LiveDisplay2));
            this.uC_LiveDisplay_Menu1 = new UC_LiveDisplay_Menu();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menu_Info = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menu_SaveImage = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menu_PlayRecController = new System.Windows.Forms.MenuItem();
            this.menu_CameraController = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // uC_LiveDisplay_Menu1
            // 
            this.uC_LiveDisplay_Menu1.AccessibleDescription = ((string)(resources.GetObject("uC_LiveDisplay_Menu1.AccessibleDescription")));
            this.uC_LiveDisplay_Menu1.AccessibleName = ((string)(resources.GetObject("uC_LiveDisplay_Menu1.AccessibleName")));
            this.uC_LiveDisplay_Menu1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uC_LiveDisplay_Menu1.Anchor")));
            this.uC_LiveDisplay_Menu1.AutoScroll = ((bool)(resources.GetObject("uC_LiveDisplay_Menu1.AutoScroll")));
            this.uC_LiveDisplay_Menu1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("uC_LiveDisplay_Menu1.AutoScrollMargin")));
            this.uC_LiveDisplay_Menu1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("uC_LiveDisplay_Menu1.AutoScrollMinSize")));
            this.uC_LiveDisplay_Menu1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
            this.uC_LiveDisplay_Menu1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uC_LiveDisplay_Menu1.BackgroundImage")));
            this.uC_LiveDisplay_Menu1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uC_LiveDisplay_Menu1.Dock")));
            this.uC_LiveDisplay_Menu1.Enabled = ((bool)(resources.GetObject("uC_LiveDisplay_Menu1.Enabled")));
            this.uC_LiveDisplay_Menu1.Font = ((System.Drawing.Font)(resources.GetObject("uC_LiveDisplay_Menu1.Font")));
            this.uC_LiveDisplay_Menu1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uC_LiveDisplay_Menu1.ImeMode")));
            this.uC_LiveDisplay_Menu1.Location = ((System.Drawing.Point)(resources.GetObject("uC_LiveDisplay_Menu1.Location")));
            this.uC_LiveDisplay_Menu1.Name = "uC_LiveDisplay_Menu1";
            this.uC_LiveDisplay_Menu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uC_LiveDisplay_Menu1.RightToLeft")));
            this.uC_LiveDisplay_Menu1.Size = ((System.Drawing.Size)(resources.GetObject("uC_LiveDisplay_Menu1.Size")));
            this.uC_LiveDisplay_Menu1.TabIndex = ((int)(resources.GetObject("uC_LiveDisplay_Menu1.TabIndex")));
            this.uC_LiveDisplay_Menu1.Talk = false;
            this.uC_LiveDisplay_Menu1.Visible = ((bool)(resources.GetObject("uC_LiveDisplay_Menu1.Visible")));
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Info,
            this.menuItem2,
            this.menu_SaveImage,
            this.menuItem4,
            this.menu_PlayRecController,
            this.menu_CameraController});
            this.contextMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
            // 
            // menu_Info
            // 
            this.menu_Info.Enabled = ((bool)(resources.GetObject("menu_Info.Enabled")));
            this.menu_Info.Index = 0;
            this.menu_Info.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Info.Shortcut")));
            this.menu_Info.ShowShortcut = ((bool)(resources.GetObject("menu_Info.ShowShortcut")));
            this.menu_Info.Text = resources.GetString("menu_Info.Text");
            this.menu_Info.Visible = ((bool)(resources.GetObject("menu_Info.Visible")));
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
            this.menuItem2.Index = 1;
            this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
            this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
            this.menuItem2.Text = resources.GetString("menuItem2.Text");
            this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
            // 
            // menu_SaveImage
            // 
            this.menu_SaveImage.Enabled = ((bool)(resources.GetObject("menu_SaveImage.Enabled")));
            this.menu_SaveImage.Index = 2;
            this.menu_SaveImage.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_SaveImage.Shortcut")));
            this.menu_SaveImage.ShowShortcut = ((bool)(resources.GetObject("menu_SaveImage.ShowShortcut")));
            this.menu_SaveImage.Text = resources.GetString("menu_SaveImage.Text");
            this.menu_SaveImage.Visible = ((bool)(resources.GetObject("menu_SaveImage.Visible")));
            // 
            // menuItem4
            // 
            this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
            this.menuItem4.Index = 3;
            this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
            this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
            this.menuItem4.Text = resources.GetString("menuItem4.Text");
            this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
            // 
            // menu_PlayRecController
            // 
            this.menu_PlayRecController.Enabled = ((bool)(resources.GetObject("menu_PlayRecController.Enabled")));
            this.menu_PlayRecController.Index = 4;
            this.menu_PlayRecController.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_PlayRecController.Shortcut")));
            this.menu_PlayRecController.ShowShortcut = ((bool)(resources.GetObject("menu_PlayRecController.ShowShortcut")));
            this.menu_PlayRecController.Text = resources.GetString("menu_PlayRecController.Text");
            this.menu_PlayRecController.Visible = ((bool)(resources.GetObject("menu_PlayRecController.Visible")));
            // 
            // menu_CameraController
            // 
            this.menu_CameraController.Enabled = ((bool)(resources.GetObject("menu_CameraController.Enabled")));
            this.menu_CameraController.Index = 5;
            this.menu_CameraController.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_CameraController.Shortcut")));
            this.menu_CameraController.ShowShortcut = ((bool)(resources.GetObject("menu_CameraController.ShowShortcut")));
            this.menu_CameraController.Text = resources.GetString("menu_CameraController.Text");
            this.menu_CameraController.Visible = ((bool)(resources.GetObject("menu_CameraController.Visible")));
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = ((string)(resources.GetObject("panel1.AccessibleDescription")));
            this.panel1.AccessibleName = ((string)(resources.GetObject("panel1.AccessibleName")));
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
            this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
            this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
            this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
            this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
            this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
            this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
            this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
            this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
            this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
            this.panel1.Text = resources.GetString("panel1.Text");
            this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
            // 
            // LiveDisplay2
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uC_LiveDisplay_Menu1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "LiveDisplay2";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.LiveDisplay2_Load);
            this.ParentChanged += new System.EventHandler(this.LiveDisplay2_ParentChanged);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.LiveDisplay2_MouseWheel);
            this.ResumeLayout(false);
		}
		#endregion
		//------------------------------------
		// メニュー機能
		//------------------------------------
		/// <summary>
		/// 分割表示ボタン
		/// </summary>
		public void button_division_Click(object sender, System.EventArgs e)
		{
			// Cycles Four, NiNe, Sixteen, Live and back to Four; any other current mode leaves the
			// layout unchanged.
			switch(viewportGrid1.DisplayMode)
			{
				case LayoutManagement.DisplayMode.Four:
					DoChangeDivision( LayoutManagement.DisplayMode.NiNe );
					break;
				case LayoutManagement.DisplayMode.NiNe:
					DoChangeDivision( LayoutManagement.DisplayMode.Sixteen );
					break;
				case LayoutManagement.DisplayMode.Sixteen:
					DoChangeDivision(LayoutManagement.DisplayMode.Live);
					break;
				case LayoutManagement.DisplayMode.Live:
					DoChangeDivision( LayoutManagement.DisplayMode.Four );
					break;
			}
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// 分割表示ボタン処理 (ボタン・ドラッグ＆ドロップから呼出される)
		/// </summary>
		/// <param name="dm"></param>
		/// <remarks>
		/// 呼出元：
		///		button_division_Click()
		///		DynamicScale_DragAndDropNine()
		///		DynamicScale_DragAndDropFour()
		///		DynamicScale_DragAndDropOne()
		///		DynamicScale_DragAndDropSixteen()
		/// </remarks>
		public void DoChangeDivision(LayoutManagement.DisplayMode dm)
		{
			// flg becomes true only when switching to Four while a viewport is selected. It is
			// passed to setPageNo at the end: true relays out the grid on the page that holds that
			// camera, false refreshes only the page text.
			bool flg = false;
			m_divisionFlg = true;
			int tmpCameraID = 0;

			//-start-AN P'01.07.24 フルから分割表示のときに選択していたカメラを一時記憶
			if (viewportGrid1.Selection != null)
			{
				if (dm == LayoutManagement.DisplayMode.Four)
				{
					//--
					// 一時記憶
					//--
					tmpCameraID = viewportGrid1.Selection.ID;
					flg = true;
					viewportGrid1.SelectPageFlg = flg; //0.6.2.10 ページ内に存在するカメラが存在し無い場合ページを返す時フラグ
				}
			}
			//-end-

			switch( dm ) //0.6.2.10 設定が上にされたため再設定処理追加
			{
				// Each mode sets the menu's division image, the grid mode and iDivision. iDivision
				// only picks the page-text format in setPageNo. Assigning the grid mode raises
				// DisplayModeChanged, which m_divisionFlg turns into a no-op for the page resync.
				case LayoutManagement.DisplayMode.Four:
					uC_LiveDisplay_Menu1.DivisionBitmap = 4;
					viewportGrid1.DisplayMode = LayoutManagement.DisplayMode.Four;
					iDivision = 1;
					break;

				case LayoutManagement.DisplayMode.NiNe:
					uC_LiveDisplay_Menu1.DivisionBitmap = 9;
					viewportGrid1.DisplayMode = LayoutManagement.DisplayMode.NiNe;
					iDivision = 4;
					break;

				case LayoutManagement.DisplayMode.Sixteen:
					uC_LiveDisplay_Menu1.DivisionBitmap = 16;
					viewportGrid1.DisplayMode = LayoutManagement.DisplayMode.Sixteen;
					iDivision = 9;
					break;

				case LayoutManagement.DisplayMode.Live: //0.6.2.10
					uC_LiveDisplay_Menu1.DivisionBitmap = 1;
					viewportGrid1.DisplayMode = LayoutManagement.DisplayMode.Live;
					iDivision = 16;
					break;
			}

			// Page and count are read after the grid mode is set, so they reflect the page count
			// of the new layout.
			iPageNow = (int)(ApplicationData.ApplicationData.LayoutManager.Page) + 1;
			iPageMax = ApplicationData.ApplicationData.LayoutManager.MaxPageCount;

			//-start-AN P'01.07.24 フルから分割表示のときに選択していたカメラのあるページを表示
			if ((dm == LayoutManagement.DisplayMode.Four)&&(viewportGrid1.Selection != null))
			{
				//1ページ目から検索してあればページアップ
				// AgreePage takes the internal 4-split page that holds the selected slot.
				int quadPage = (ApplicationData.ApplicationData.LayoutManager.QuadType == LayoutManagement.QuadType.QuadType1) ? tmpCameraID / 8 * 2 + tmpCameraID % 4 / 2 : tmpCameraID / 4;
				// Example: with QuadType1, slot ID 13 gives 13 / 8 * 2 + 13 % 4 / 2 = 2 + 0 = 2,
				// and ID 6 gives 0 + 1 = 1; with the other quad type, ID 13 gives 13 / 4 = 3. The
				// result of AgreePage is handled like LayoutManager.Page, hence the + 1.
				iPageNow = ApplicationData.ApplicationData.LayoutManager.AgreePage(quadPage) + 1;
			}
			//-end-
			setPageNo(flg); //0.6.2.10 フラグ追加
			// Cleared only after setPageNo, so a DisplayModeChanged raised during that relayout is
			// skipped as well.
			m_divisionFlg = false;
		}
		//-------------------------------
		// 送り
		private void ButtonSend_Click(object sender, System.EventArgs e)
		{
			SendPage(true);
		}
		//-------------------------------
		// 戻し
		private void ButtonReturn_Click(object sender, System.EventArgs e)
		{
			ReturnPage(true);
		}
		//-------------------------------
		// 戻し
		private void ButtonReturn_MouseDown( object sender, MouseEventArgs e )
		{
			// Only the left button pages; other buttons neither step nor start the repeat thread.
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}

			//20120305 Linux対応 Check Software Model
			if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel != ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
			{
				//ここでフォーカスがページ送りに行くので、ビューポートに移しておく。
				this.viewportGrid1.Focus();
			}

			// The first step happens at once but updates only the page text; the layout is applied
			// a single time on MouseUp.
			ReturnPage(false); //0.6.2.10 (true)から(false)に変更 画像処理のリソースエラー対応

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			lock (this)
			{
				ChangePageFlg = true;
			}
			// Capturing the mouse makes the MouseUp reach this button even if the pointer has left
			// it, and that MouseUp is what stops the loop.
			uC_LiveDisplay_Menu1.ButtonReturn.Capture = true;
			// A new worker is created for each press; ButtonReturn_MouseUp clears the flag and
			// joins it.
			PageThread = new Thread(new ThreadStart(ReturnPageLoop));
			PageThread.Name = "Return Page";
            PageThread.IsBackground = true;
			PageThread.Start();
		}
		//-------------------------------
		// マウス押下状態処理
		private void ReturnPageLoop()
		{
			// Phase one polls every 100 ms and returns quietly if the button is released before
			// about a second has passed; ed.Seconds reaches 1 once at least one full second has
			// elapsed.
			DateTime st = DateTime.UtcNow;
			TimeSpan ed;

			//1秒間ほど待っても離されないすればループを抜ける
			while (true)
			{
				Thread.Sleep(100);

				//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
				lock (this)
				{
					if (false == ChangePageFlg) return;
				}
				ed = DateTime.UtcNow - st;
				if (1 <= ed.Seconds)
					break;
			}

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			bool flg;
			lock (this)
			{
				flg = ChangePageFlg;
			}

			//マウス押下が終わるまでループ
			while (flg)
			{
				// Phase two steps one page every 200 ms, with text-only updates, until MouseUp
				// clears ChangePageFlg; setPageNo posts each text change to the UI thread.
				ReturnPage(false);
				Thread.Sleep(200); //0.6.2.10 160->200
				//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
				lock (this)
				{
					flg = ChangePageFlg;
				}
			}
		}
		//-------------------------------
		// ページ戻し(引数:ビューのID変更指示)
		private void ReturnPage(bool bViewChange)
		{
			// Steps back one page. From page 1 it wraps to the last page, but only when there is
			// more than one page and the count is not zero. Example: with iPageMax 5, page 1
			// becomes 5; with iPageMax 1, page 1 stays and the search display is not reset.
			if (iPageNow > 1)
			{
				iPageNow--;
				setPageNo(bViewChange);
                // The search display is reinitialised after every page change made here.
                SearchDisplayForm.Instance.drawInitialize();
			}
			else if ((iPageNow == 1) && (iPageNow != iPageMax) && (iPageMax != 0))
			{
				//1ページになったら最後のページに戻す	 //0.6.2.10 "if" から "else if"に条件変更
				iPageNow = iPageMax;
				setPageNo(bViewChange);
                SearchDisplayForm.Instance.drawInitialize();
			}
		}

		//-------------------------------
		// 戻し
		private void ButtonReturn_MouseUp( object sender, MouseEventArgs e )
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			lock (this)
			{
				ChangePageFlg = false;
			}

			// Waits for the repeat worker to see the cleared flag and finish, so its last step is
			// done before the final relayout; the worker checks the flag at least every 200 ms.
			PageThread.Join();

			uC_LiveDisplay_Menu1.ButtonReturn.Capture = false;
			// Applies the page reached during the hold to LayoutManager and to the grid in one
			// relayout.
			setPageNo(true);
		}
		//-------------------------------
		// 送り
		private void ButtonSend_MouseDown( object sender, MouseEventArgs e )
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}
			//20120305 Linux対応 Check Software Model
			if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel != ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
			{
				//ここでフォーカスがページ送りに行くので、ビューポートに移しておく。
				this.viewportGrid1.Focus();
			}
			// As with the return button, the immediate step only changes the page text.
			SendPage(false); //0.6.2.10 (true)から(false)に変更 画像処理のリソースエラー対応

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			lock (this)
			{
				ChangePageFlg = true;
			}

			uC_LiveDisplay_Menu1.ButtonSend.Capture = true;
			// Same two-phase loop as the return button, driving SendPage instead.
			PageThread = new Thread(new ThreadStart(SendPageLoop));
			PageThread.Name = "Send Page";
			PageThread.Start();
		}
		//-------------------------------
		// ページ送り処理
		//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
		private void SendPageLoop()
		{
			DateTime st = DateTime.UtcNow;
			TimeSpan ed;

			//1秒間ほど待っても離されないすればループを抜ける
			while (true)
			{
				Thread.Sleep(100);

				//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
				lock (this)
				{
					if (false == ChangePageFlg) return;
				}
				ed = DateTime.UtcNow - st;
				if (1 <= ed.Seconds)
					break;
			}

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			bool flg;
			lock (this)
			{
				flg = ChangePageFlg;
			}

			//マウス押下が終わるまでループ
			while (flg)
			{
				SendPage(false);
				Thread.Sleep(200); //0.6.2.10 160->200
				//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
				lock (this)
				{
					flg = ChangePageFlg;
				}
			}
		}
		//-------------------------------
		// ページ送り(引数:ビューのID変更指示)
		private void SendPage(bool bViewChange)
		{
			// Steps forward one page. On the last page it wraps to page 1, unless there is only
			// one page or none. Example: with iPageMax 3, the pages go 1, 2, 3, 1.
			if (iPageNow < iPageMax)
			{
				iPageNow++;
				setPageNo(bViewChange);
                SearchDisplayForm.Instance.drawInitialize();
			}
			else if (((iPageNow == iPageMax) && (iPageMax != 1)) && (iPageMax != 0))
			{
				//最後のページになったら1ページに戻す	//0.6.2.10 "if" から "else if"に条件変更
				iPageNow = 1;
				setPageNo(bViewChange);
                SearchDisplayForm.Instance.drawInitialize();
			}
		}
		//-------------------------------
		// 送り
		private void ButtonSend_MouseUp( object sender, MouseEventArgs e )
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}

			//Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
			lock (this)
			{
				ChangePageFlg = false;
			}

			// Joins the worker before releasing capture and applying the page, as
			// ButtonReturn_MouseUp does.
			PageThread.Join();
			uC_LiveDisplay_Menu1.ButtonSend.Capture = false;
			setPageNo(true);
		}
		//-------------------------------
		// アラーム
		private void button_Alarm_Click(object sender, System.EventArgs e)
		{
			//0.6.2.5 アラームボタンのイメージ画像表示を修正
			//--
			//アラームボタンの押下状態のイメージをセットする
			//--
			TALVATO.VASW50.NetworkRecorder.ApplicationData.Alarm.Instance.SetAlarmBtn();
			// Shown modally with this control as owner, so the call returns only when the alarm
			// window is dismissed.
			TALVATO.VASW50.NetworkRecorder.ApplicationData.Alarm.Instance.ShowDialog(this);
			TALVATO.VASW50.NetworkRecorder.ApplicationData.Alarm.Instance.Hide(); //0.6.2.10 アラーム画面がすぐに消える
		}
		//-------------------------------

		/// <summary>
		/// シーケンスボタンを押した時のクリックイベント
		/// なにもせずにシーケンスフラグを立てる
		/// 処理はボタンを離したときに行う
		/// </summary>
		private void ButtonSequential_Click(object sender, System.EventArgs e)
		{
			//シーケンスフラグを立てる
            m_bClickSequential = true;
            uC_LiveDisplay_Menu1.Focus();
		}

		private void ButtonSequential_MouseUp(object sender, MouseEventArgs e)
		{
            //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
            lock (this)
            {

                try
                {
                    // The release is handed to a background worker. If the worker from an earlier
                    // release is still alive, this click is discarded by clearing
                    // m_bClickSequential.
                    if ((null == m_pSequentialStartThread) || (!m_pSequentialStartThread.IsAlive))
                    {
                        m_pSequentialStartThread = new Thread(new ThreadStart(SequentialMouseUp));
                        m_pSequentialStartThread.Name = "Sequential_MouseUp";
                        m_pSequentialStartThread.IsBackground = true;
                        m_pSequentialStartThread.Start();
                    }
                    else
                    {
                        //ボタン高速連打対策
                        m_bClickSequential = false;
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Runs on the worker. Under lock(this) it acts only if a Click was recorded: it consumes
        /// the flag, lets the menu update its sequence display, and toggles the sequence on or off.
        /// Exceptions are swallowed, so a failure leaves the flags as they stood at that point.
        /// </summary>
        private void SequentialMouseUp()
        {
            try
            {

                //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
                lock (this)
                {
                    if (false == m_bClickSequential)
                    {
                        if (uC_LiveDisplay_Menu1.ButtonSequential.PressedFlg == true)
                        {
                            uC_LiveDisplay_Menu1.ButtonSequential.PressedFlg = true;
                        }
                        return;
                    }
                    m_bClickSequential = false;
                    uC_LiveDisplay_Menu1.DoSequential();
                    if (m_bSequential == true)
                    {
                        doSequentialEnd();
                    }
                    else
                    {
                        doSequentialStart();
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
		/// シーケンス開始時の処理
		/// </summary>
		private void doSequentialStart()
		{
            //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
            lock (this)
            {
                // Resumes the existing worker or starts a new one; Set then releases the worker's
                // initial WaitOne.
                ThreadStart();
                m_pSequentialEvent.Set();
                m_bRunning = true;
                // The camera controller's inputs stay disabled for the whole sequence;
                // doSequentialEnd restores them with setCameraMenuSetup.
                CameraController.Instance.setAllControlDisable();
                lock (uC_LiveDisplay_Menu1.ButtonSequential)
                {
                    uC_LiveDisplay_Menu1.ButtonSequential.PressedFlg = true;
                }

                // The worker sleeps and pages only while this flag is true, so no page advance
                // happens before this assignment.
                m_bSequential = true;
                viewportGrid1.EnableChangeContextMenu(m_bSequential); //2010/07/23
            }
		}
		
		/// <summary>
		/// シーケンス終了時の処理
		/// </summary>
		public void doSequentialEnd()
		{
			try
			{
                //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
                lock (this)
                {
                    //シーケンスが稼動していたら、シーケンスを停止する
                    m_pSequentialEvent.Reset();
                    // Clearing m_bRunning ends the worker's do-while, and the Abort below stops it
                    // even in the middle of a Sleep.
                    m_bRunning = false;
                    if (m_pSequentialThread != null)
                    {
                        // Abort and then Join make sure the worker has stopped before the
                        // reference is cleared, so the next doSequentialStart creates a fresh
                        // thread instead of resuming this one.
                        m_pSequentialThread.Abort();
                        m_pSequentialThread.Join();
                        m_pSequentialThread = null;
                    }
                    uC_LiveDisplay_Menu1.ButtonSequential.PressedFlg = false;
                    m_bSequential = false;
                    viewportGrid1.EnableChangeContextMenu(m_bSequential); //2010/07/23
                }                

                //コントローラーを再設定
                CameraController.Instance.setCameraMenuSetup();
			}
			catch (System.Exception ex)
			{
			}
		}


        
		/// <summary>
		/// シーケンス定時実行処理
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			
			// Called on the UI thread through Invoke from SequentialProc; it advances one page and
			// wraps from the last page to 1. With iPageMax 0 neither branch matches and nothing
			// changes; with a single page, page 1 is reapplied on every tick.
			if (iPageNow < iPageMax)
			{
				iPageNow++;
				setPageNo(true);
                SearchDisplayForm.Instance.drawInitialize();
			}
			else if(iPageNow == iPageMax)
			{
				//最後のページになったら1ページに戻す
				iPageNow = 1;
				setPageNo(true);
                SearchDisplayForm.Instance.drawInitialize();
			}
		}

        /// <summary>
		/// シーケンススレッドの開始または再開
		/// </summary>
        private void ThreadStart()
        {
            //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
            lock (this)
            {
                // An existing thread is resumed; otherwise a new background worker is created and
                // started.
                if (null != m_pSequentialThread)
                {
                    m_pSequentialThread.Resume();
                }
                else
                {
                    m_pSequentialThread = new Thread(new ThreadStart(SequentialProc));
                    m_pSequentialThread.Name = "SequentialThread ";
                    m_pSequentialThread.IsBackground = true;
                    m_pSequentialThread.Start();
                }
            }
        }

        /// <summary>
        /// シーケンス自動実行処理
        /// </summary>
        private void SequentialProc()
        {
                try
                {
                    // Blocks until doSequentialStart signals the event; each thread waits on it
                    // only once.
                    m_pSequentialEvent.WaitOne();
                    do
                    {
                        if (true == m_bSequential)
                        {
                            // SequentialTime is read again on every cycle, so a new value from the
                            // spin control applies to the next wait. Example: 5 gives a 5000 ms
                            // sleep before the page advances.
                            int interval = uC_LiveDisplay_Menu1.SequentialTime;

                            //秒 → ミリ秒変換
                            interval *= 1000;

                            System.Threading.Thread.Sleep(interval);
                            //ウエイト終了メソッドを呼び出し処理を行う
                            this.Invoke(new System.EventHandler(timer1_Tick));
                        }
                    } while (m_bRunning);
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                }
                catch (System.Exception ex)
                {
                }
        }

		/// <summary>
		/// スピンボタン切替
		/// </summary>
		private void SequentialUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			System.Threading.Thread t;
			
            //Modify 2012/01/12 マルチスレッドによるアクセス対策 排他制御ロック追加
            lock (this)
            {
                try
                {
                    // Each change of the spin control is handled on a short-lived background
                    // worker.
                    t = new Thread(new ThreadStart(SequentialUpDown));
                    t.Name = "SequentialUpDown_Changed";
                    t.IsBackground = true;
                    t.Start();
                }
                catch (System.Exception ex)
                {
                }
            }
		}

		/// <summary>
		/// シーケンス切替処理
		/// </summary>
		private void SequentialUpDown()
		{
			try
			{
				//--
				// シーケンスが稼動していいる場合のみ動作させる。
				//--
				if (true == m_bSequential)
                {
                    //現在選択されている時間を取得する
                    int iWaitTime = uC_LiveDisplay_Menu1.SequentialTime;
                }
            }
            catch (System.Exception ex)
            {
            }
		}


		/// <summary>
		/// 全分割ボタンイベント
		/// </summary>
		private void ButtonLiveAll_Click(object sender, System.EventArgs e)
		{
			viewportGrid1.ReturnToLiveAllViewport();
		}

		//---------------------------
		//メニュートリックのコード
		//---------------------------
		private void menu_Info_Click(object sender, System.EventArgs e)
		{
			// Without a selection there is no camera to describe, so nothing opens.
			if (viewportGrid1.Selection == null)
			{
				return;
			}
			// The information form is disposed as soon as its modal display ends.
			using (Viewport.InformationForm form = new Viewport.InformationForm(viewportGrid1.Selection.CameraID))
			{
				form.ShowDialog(this);
			}
		}

		//---------------------------
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// コントローラはライブメニューのボタンと同じ条件（権限・製品フラグ）で開ける。
			// シーケンス中は開けない（EnableChangeContextMenu と同じ）
			menu_PlayRecController.Enabled = !m_bSequential && uC_LiveDisplay_Menu1.btnOpenPlayRec.Enabled;
			menu_CameraController.Enabled = !m_bSequential && uC_LiveDisplay_Menu1.btnOpenCam.Enabled;
		}

		//---------------------------
		private void menu_PlayRecController_Click(object sender, System.EventArgs e)
		{
			// Item 4 is menu_PlayRecController in the designer order. Checking it opens the
			// controller; unchecking only clears the check mark and leaves the window open.
			if (contextMenu1.MenuItems[4].Checked)
			{
				contextMenu1.MenuItems[4].Checked = false;
			}
			else
			{
				contextMenu1.MenuItems[4].Checked = true;
				PlayRecController.Instance.Show();
			}
		}
		//---------------------------
		// CameraControllerを開く
		private void menu_CameraController_Click(object sender, System.EventArgs e)
		{
			// Item 5 is menu_CameraController; as with item 4, only the unchecked-to-checked
			// change shows the window.
			if (contextMenu1.MenuItems[5].Checked)
			{
				contextMenu1.MenuItems[5].Checked = false;
			}
			else
			{
				contextMenu1.MenuItems[5].Checked = true;
				CameraController.Instance.Show();
			}
		}
		//---------------------------
		private void menu_SaveImage_Click(object sender, System.EventArgs e)
		{
			// 選んだ時点の画像を保存する（保存先は設定に無いので利用者に尋ねる）
			Viewport.Viewport viewport = viewportGrid1.Selection;
			// Nothing is saved when there is no selection or the selected viewport holds no
			// encoded frame.
			byte[] byteImage = (viewport == null) ? null : viewport.ByteImage;
			if (byteImage == null)
			{
				return;
			}
			// Time, bytes and image are taken before the dialog opens, so the frame saved is the
			// one shown when the item was picked.
			DateTime imageTime = viewport.ImageTime;
			using (Image image = viewport.Image)
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "JPEG (*.jpg)|*.jpg";
				// The file name is the one-based camera number in three digits, an underscore and
				// the image time as 14 digits; CameraID 4 gives a name starting with 005_.
				dialog.FileName = String.Format("{0:000}_{1:yyyyMMddHHmmss}.jpg", viewport.CameraID + 1, imageTime);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The encoded bytes are passed to the ImageViewer along with the decoded image
					// and its time.
					new StorageManagement.ImageViewer(ApplicationData.ApplicationData.LocRM).Save(dialog.FileName, image, imageTime, byteImage);
				}
			}
		}
		//-----------------------------------------

		/// <summary>
		/// ページ表示処理
		/// </summary>
		/// <param name="bViewChange">ビューの変化指示(true:変更する)</param>
		/// <remarks>
		/// ページ数を表示
		/// </remarks>
		private void setPageNo(bool bViewChange)
		{
			// The page loop and sequence threads come here too; the screen is updated on the UI thread.
			if (this.InvokeRequired)
			{
				// Re-posts itself with the same argument on the UI thread and returns at once, so
				// a worker thread never waits for the screen update.
				this.BeginInvoke(new Action<bool>(setPageNo), bViewChange);
				return;
			}
			string page = null;

			// 最大が０の時は、１ページ目と表示
			if (iPageMax == 0)
			{
				page = "1";
			}
			else
			{
				//--
				// ページ番号の文字も変更
				//--
				switch( iDivision ) 
				{
					// Example: iPageNow 7 and iPageMax 12 give "007" for iDivision 1, "07/12" for
					// 4 or 9, and "7/12" for 16; any other iDivision leaves the text null.
					case 1 :
						page = String.Format("{0:D3}", iPageNow);
					break;
						
					case 4 :
					case 9 : 
						page = String.Format("{0:D2}", iPageNow) + "/" + String.Format("{0:D2}", iPageMax);
						break;
				
					case 16 :
						page = iPageNow.ToString() + "/" + iPageMax.ToString();
						break;
				}
			}

			if( bViewChange == false )
			{
				// Text-only path used while a page button is held: LayoutManager.Page and the grid
				// stay on the old page.
				uC_LiveDisplay_Menu1.TextPage.Text = page;
				uC_LiveDisplay_Menu1.TextPage.Refresh();
			}
			else
			{
				// マルチスレッド 排他制御(画像処理との競合回避)
				lock( this )
				{
					// LayoutManager.Page is zero-based, so page 3 on screen is stored as 2, and
					// the grid is then laid out again from it.
					ApplicationData.ApplicationData.LayoutManager.Page = iPageNow-1;
					//画像が表示されなくなることへの対応
					SuspendLayout();
					viewportGrid1.SetLayout();
					viewportGrid1.VisibleViewportMergeImage();
					//画面ページ更新
					uC_LiveDisplay_Menu1.TextPage.Text = page;  //0.6.2.10 ページ表示がgridのSetLayout後のため選択カメラが見つからかったときのみ悪さをする不具合対応
					//--------------------------------------------------------
					uC_LiveDisplay_Menu1.TextPage.Refresh();
					//画像が表示されなくなることへの対応
					ResumeLayout();
				}
			}
		}

		#region パブリック アクセスが可能なメソッド
        ///-------------------------
        /// 公開 メソッド
        ///-------------------------
        // 表示と内容を頭に
        public void SetFirstPage()
		{
			// ページを頭にする
			iPageNow = 1;
			ApplicationData.ApplicationData.LayoutManager.Page = 0;
			setPageNo(true);
		}
		#endregion
		//------------------------------

		private void LiveDisplay2_Load(object sender, System.EventArgs e)
		{
			//ページ取得
			iPageNow = (int)(ApplicationData.ApplicationData.LayoutManager.Page) + 1;

			// DoChangeDivision reapplies the stored mode and also reads page and page count again
			// from LayoutManager.
			DoChangeDivision(ApplicationData.ApplicationData.LayoutManager.DisplayMode);

			viewportGrid1.Visible = true;

			//ページの最大数取得
			iPageMax = ApplicationData.ApplicationData.LayoutManager.MaxPageCount;

			// ドラッグ＆ドロップ イベント登録
			PlayRecController.Instance.DynamicScale.Instance.DragAndDropScale += new CustomControlBase.DynamicScale.DragAndDropScaleEventHandler(Instance_DragAndDropScale);
			// A single page leaves nothing to cycle through, so the sequence button starts
			// disabled; viewportGrid1_DisplayModeChanged checks this again on later mode changes.
			if (ApplicationData.ApplicationData.LayoutManager.MaxPageCount <= 1 )
			{
                uC_LiveDisplay_Menu1.ButtonSequential.Enabled = false;
			}
		}
		public Panel MyPanel
		{
			get
			{
				return panel1;
			}
		}

        public CustomControlBase.PictureBoxEX ButtonPrint2
        {
            get {
                return uC_LiveDisplay_Menu1.buttonPrint; }
        }

		private void LiveDisplay2_ParentChanged(object sender, System.EventArgs e)
		{
			// When the panel moves, the companion windows are hidden. The camera controller is
			// hidden, not closed: closing a panel never shown disposes it, and its threads would
			// then serve a dead panel.
			PlayRecController.Instance.Hide();
			CameraController.Instance.Hide();
			SearchDisplayForm.Instance.Hide();
		}

		internal void viewportGrid1_SelectionChanged(object sender, Viewport.SelectedViewportChangeEventArgs e)
		{
            //これをかませないと操作画面上表示上、処理上、矛盾が生じる
            if (m_bSequential == false)
            {
                // The controller windows follow the selection only outside a sequence.
                setCameraControlEnable();
                setPlayRecControlEnable();
                setSearchDisplayEnable();
            }

            //選択枠が見えないビューポートの時間更新が行われている時があるので、1カメラの時にポーリング
            if (viewportGrid1.Selection != null)
            {
                // The time-update subscription moves from the previous viewport to the new
                // selection. When the selection becomes null, this block is skipped and the
                // previous viewport stays subscribed.
                if (m_selectViewport != null)
                {
                    m_selectViewport.PlaybackTimeUpdated -= new Viewport.PlaybackTimeUpdateEventHandler(m_selectViewport_PlaybackTimeUpdated);
                    m_selectViewport = null;
                    m_selectViewport = viewportGrid1.Selection;
                    m_selectViewport.PlaybackTimeUpdated += new Viewport.PlaybackTimeUpdateEventHandler(m_selectViewport_PlaybackTimeUpdated);
                }
                else
                {
                    m_selectViewport = viewportGrid1.Selection;
                    m_selectViewport.PlaybackTimeUpdated += new Viewport.PlaybackTimeUpdateEventHandler(m_selectViewport_PlaybackTimeUpdated);
                }
				//--
				// 各権限配列の取得
				//--
				bool[] cameraMenu = new bool[MAX_CAMERA];
				// The current user's authority arrays replace the preallocated ones and are
				// indexed below by the selected viewport's CameraID.
				cameraMenu = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.CameraMenuSetup;
                bool[] ptzControl = new bool[MAX_CAMERA];
				ptzControl  = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.PTZControl;
                bool[] liveView   = new bool[MAX_CAMERA];
				liveView    = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.LiveView;
                bool[] playback   = new bool[MAX_CAMERA];
				playback    = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback;
                bool[] record     = new bool[MAX_CAMERA];
				record      = ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Record;

				//--
				// 印刷ボタンのEnable制御をする
				//--
				uC_LiveDisplay_Menu1.buttonPrint.Enabled = liveView[viewportGrid1.Selection.CameraID];

				//--
                // カメラ操作画面 ボタンのEnable制御をする
				//--
				uC_LiveDisplay_Menu1.btnOpenCam.Enabled = cameraMenu[viewportGrid1.Selection.CameraID] | ptzControl[viewportGrid1.Selection.CameraID];

                //--
				// 再生／録画 ボタンのEnable制御をする
				//--
				uC_LiveDisplay_Menu1.btnOpenPlayRec.Enabled = ApplicationData.ApplicationData.OtherSettings.ProductFlag & (playback[viewportGrid1.Selection.CameraID]|record[viewportGrid1.Selection.CameraID]);
				//-2012/12/26-
                uC_LiveDisplay_Menu1.SetSoundButtonSelection();

                //20120312 ハード情報設定のオブジェクトを重複使用しないように参照変更

				//--
				// 再生／録画 ボタンのEnable制御をする
				//--
				if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
				{
					//--
					// 印刷ボタンのEnable制御をする
					//--
					uC_LiveDisplay_Menu1.buttonPrint.Enabled = false;

					//--
					//カメラ操作画面 ボタンのEnable制御をする
					//--
					uC_LiveDisplay_Menu1.btnOpenCam.Enabled = false;
					//--
					//再生／録画 ボタンのEnable制御をする
					//--
					uC_LiveDisplay_Menu1.btnOpenPlayRec.Enabled = false;
					//--
					//　ソフトウェアエコノミーモデルの場合は音声ボタンの表示は無効
					//--
                    uC_LiveDisplay_Menu1.SetSoundButtonNoSelection();
				}
			}
			else
			{
				//--
				//カメラ操作画面 ボタンのEnable制御をする
				//--
				uC_LiveDisplay_Menu1.btnOpenCam.Enabled = false;
				//-2012/12/26-
                uC_LiveDisplay_Menu1.SetSoundButtonNoSelection();
			}
		}

        /// <summary>
        /// Raised by the grid when live and alarm playback are switched; it recomputes the sound
        /// buttons for the current selection and forces them off in the economy model.
        /// </summary>
        private void LiveDisplay2_CameraLiveModeChanged(object sender, EventArgs e)
        {
            //--
            //0.6.2.3 音声出力ボタン
            //--
            if (viewportGrid1.Selection != null)
            {
                //--
                //　Recording.APSoundPlayer.Instance.MaxChannelCountを判定し、
                //  音声出入力ボタンの表示状態を切り替える
                //  ※ViewportGrid.Instance.DisplayModeが変更される度に行う
				//--
				uC_LiveDisplay_Menu1.SetSoundButtonSelection();
				//20120312 ハード情報設定のオブジェクトを重複使用しないように参照変更
				if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
				{
					//--
					//音声ボタン、マイクボタン 表示、クリックON
					//　ソフトウェアエコノミーモデルの場合は音声ボタンの表示は無効
					//--
                    uC_LiveDisplay_Menu1.SetSoundButtonNoSelection();
				}
			}
			else
			{
				//--
				//音声ボタン、マイクボタン 非表示、クリックOFF
				//--
                uC_LiveDisplay_Menu1.SetSoundButtonNoSelection();
			}
        }

		/// <summary>
		/// Shows and focuses the camera controller and refreshes its enabled state through the
		/// shared Instance. It then activates the parent form before the controller, so the
		/// controller ends up in front.
		/// </summary>
		private void btnOpenCam_Click(object sender, System.EventArgs e)
		{
            CameraController.Instance.Show();
            CameraController.Instance.Focus();
            LiveDisplay2.Instance.setCameraControlEnable();
            this.ParentForm.Activate();
            CameraController.Instance.Activate();

		}

		/// <summary>
		/// Same sequence as btnOpenCam_Click, for the play/record controller.
		/// </summary>
		private void btnOpenPlayRec_Click(object sender, System.EventArgs e)
		{
            PlayRecController.Instance.Show();
            PlayRecController.Instance.Focus();
            LiveDisplay2.Instance.setPlayRecControlEnable();
            this.ParentForm.Activate();
            PlayRecController.Instance.Activate();
		}

		/// <summary>
		/// With no selection every controller input is disabled; otherwise the controller sets
		/// itself up for the current selection. setPlayRecControlEnable and setSearchDisplayEnable
		/// follow the same rule.
		/// </summary>
		public void setCameraControlEnable()
		{
            if (viewportGrid1.Selection == null)
            {
                CameraController.Instance.setAllControlDisable();
            }
            else
            {
                CameraController.Instance.setCameraMenuSetup();
            }
		}

		public void setPlayRecControlEnable()
		{
            if (viewportGrid1.Selection == null)
            {
                PlayRecController.Instance.setAllControlDisable();
            }
            else
            {
                PlayRecController.Instance.setAllControlEnable();
            }
		}

        public void setSearchDisplayEnable()
        {
            if (viewportGrid1.Selection == null)
            {
                SearchDisplayForm.Instance.setAllControlDisable();
            }
            else
            {
                SearchDisplayForm.Instance.setAllControlEnalbe();
            }
        }

        private void m_selectViewport_PlaybackTimeUpdated(Viewport.Viewport viewport, Viewport.PlaybackTimeUpdateEventArgs e)
        {
            // In live view the play/record controller shows PlaybackTime; otherwise it shows
            // RecordTime passed through ToLocalTime. The search display receives only non-live
            // times.
            if (PlayRecController.Instance.Visible == true)
            {
                if (e.ViewState == LayoutManagement.VideoSelectorState.Live)
                {
                    PlayRecController.Instance.updateTime(e.PlaybackTime);
                }
                else
                {
                    PlayRecController.Instance.updateTime(e.RecordTime.ToLocalTime());
                }
            }
            if (e.ViewState == LayoutManagement.VideoSelectorState.Live)
            {
                return;
            }

            if (SearchDisplayForm.Instance.Visible == true)
            {
                SearchDisplayForm.Instance.updatePlayTime(e.RecordTime.ToLocalTime());
            }
        }

        /// <summary>
        /// Starts playback on the selected viewport at the time dropped on the scale, converted to
        /// UTC; without a selection the drop is ignored.
        /// </summary>
        void Instance_DragAndDropScale(object sender, CustomControlBase.DragAndDropScaleEventArgs de)
        {
			//PBの対象となるビューポートをチョイスし、再生を指示する。
			if(viewportGrid1.Selection != null)
			{
				//----------------------------------------------------------------------------
				int id = viewportGrid1.Selection.ID;

				//タイムバー 左端から-1時間移動した時に不具合対応
			    DateTime date = de.TimeScaleValue.ToUniversalTime();

				//------------------------------------------------
				viewportGrid1.Selection.StartPlayback(date);
				//------------------------------------------------
			}
        }

        //2010 5/8 欠番対応初期化表示ロジック変更
        private void viewportGrid1_DisplayModeChanged(object sender, EventArgs e)
        {
			//分割数の変更操作以外からイベントハンドラが呼ばれていないか
            if (false == m_divisionFlg)
            {
                //--
                //分割数ラジオボタンを現在の表示モードと等しくする
                //--
                switch (ApplicationData.ApplicationData.LayoutManager.DisplayMode)
                {
                    //--
                    //  4分割
                    //--
                    case LayoutManagement.DisplayMode.Four:
                        // Same mode mapping as DoChangeDivision; this path handles mode changes
                        // made elsewhere, while m_divisionFlg is false.
                        uC_LiveDisplay_Menu1.DivisionBitmap = 4;
                        iDivision = 1;
                        break;
                    //--
                    //  9分割
                    //--
                    case LayoutManagement.DisplayMode.NiNe:
                        uC_LiveDisplay_Menu1.DivisionBitmap = 9;
                        iDivision = 4;
                        break;
                    //--
                    // 16分割
                    //--
                    case LayoutManagement.DisplayMode.Sixteen:
                        uC_LiveDisplay_Menu1.DivisionBitmap = 16;
                        iDivision = 9;
                        break;

                    //--
                    //  1分割
                    //--
                    case LayoutManagement.DisplayMode.Live: //0.6.2.10
                        uC_LiveDisplay_Menu1.DivisionBitmap = 1;
                        iDivision = 16;
                        break;
                }

                //--
                //Page情報の取得
                //--
                iPageNow = (int)(ApplicationData.ApplicationData.LayoutManager.Page) + 1;
                iPageMax = ApplicationData.ApplicationData.LayoutManager.MaxPageCount;

                //--
                //  画面ページ更新
                //--
                setPageNo(true); //2010/5/8 引数追加
            }

            //--
            //シーケンスボタンの有効無効を切り替える
            //--
            //20120312 ハード情報設定のオブジェクトを重複使用しないように参照変更
			if (ApplicationData.ApplicationData.LayoutManager.MaxPageCount <= 1 )
			{
				// The sequence button rule is checked on every mode change: disabled with one page
				// or fewer or in the economy model, enabled otherwise.
				uC_LiveDisplay_Menu1.ButtonSequential.Enabled = false;
			}
			else
			{
				//--
				// ソフトウェアモデルの確認
				//--
				//20120312 ハード情報設定のオブジェクトを重複使用しないように参照変更
				if (ApplicationData.ApplicationData.OtherSettings.SoftwareModel == ApplicationData.OtherSettings.SoftModel_enum.EconomyModel)
				{
					uC_LiveDisplay_Menu1.ButtonSequential.Enabled = false;
				}
				else
				{
					uC_LiveDisplay_Menu1.ButtonSequential.Enabled = true;
				}
			}
        }

        /// <summary>
        /// Guards run in this order: sequence running, no parent, wheel disabled, then the 3-second
        /// hold-off after MouseWheelEnabled was last set.
        /// </summary>
        private void LiveDisplay2_MouseWheel(object sender, MouseEventArgs e)
        {
			//--
			// シーケンス中は処理はスルー
			//--
			if (m_bSequential)
			{
				return;
			}

			//--
			// 親がいない時は処理はスルー
			//--
			if (null == Parent)
			{
				return;
			}

			//--
			// ホイール無効時は処理はスルー
			//--
			if (false == m_bMouseWheelEnabled)
			{
				return;
			}

			//--
			//popup時は処理をスルー
			//--
			if (DateTime.MinValue != m_pPopupTimeUtc)
			{
				// A negative span, from the clock moving back, passes this check and clears the
				// hold-off just as an elapsed one does.
				TimeSpan pSpan = DateTime.UtcNow - m_pPopupTimeUtc;
				//--
				//非アクティブになって3秒たったらOKにする。
				//--
				if ((pSpan.TotalMilliseconds < 3000) && (pSpan.TotalMilliseconds >= 0))
				{
					return;
				}

				//--
				//初期化
				//--
				m_pPopupTimeUtc = DateTime.MinValue;
			}

			int iDetent = 0;
			// One notch is 120, so Delta 240 gives 2 and -120 gives -1. Only the sign is used
			// below, so each wheel event steps at most one page.
			iDetent = e.Delta / 120; //Delta/120:ホイール１回回転の取得

			//--
			// 回転方向取得
			//--
			bool upDown = true; //true:up, false:down
			if (iDetent < 0)
			{
				iDetent = Math.Abs(iDetent); //0.6.2.10 upDown->iDetent
				upDown = false;
			}

			//--
			// ページを送る
			//--
			if(upDown)
			{
				// The camera controller gets first claim on the wheel as a zoom step, and the
				// wheel pages only when it returns false. Turning up moves back a page; turning
				// down moves forward.
				bool res = CameraController.Instance.MouseWheelZoom(1);
				if (res)
				{
					return;
				}
				ReturnPage(true);
			}
			else
			{
				bool res = CameraController.Instance.MouseWheelZoom(-1);
				if (res)
				{
					return;
				}
				SendPage(true); //0.6.2.10 自身を呼び出しで変更
			}
        }
	}
}
