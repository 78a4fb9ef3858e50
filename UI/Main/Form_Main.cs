/*
 * Loads settings, shows the login screen, and then keeps exactly one full-window screen in
 * Controls at a time: the live display, the camera layout or its test view, or the camera, audio
 * or alarm settings. Menu handlers send playback commands for the selected viewport to its player
 * in PlayerManager. Each screen switch first asks CheckValueChanges whether the current screen may
 * be left, then clears Controls and disposes the screens that are rebuilt on demand. Resizing
 * toggles the tray icon and sets static minimise and repaint flags. A thread-pool loop samples CPU
 * load and the mix of H.264 and JPEG live views, and raises or lowers a connection delay on every
 * camera. After sustained overload it raises ModalPopUpDisp, which is marshalled to the UI thread
 * as a warning box. Closing the form sets the static stop flags.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.UI.CameraLayout;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// シングルトンなメインフォーム
    /// </summary>
    public partial class Form_Main : System.Windows.Forms.Form
    {

        #region Fields

        /// <summary>
        /// ModalPopUp表示イベント
        /// </summary>
        public event ModalPopUpDispEventHandler ModalPopUpDisp
        {
            // MethodImplOptions.Synchronized serialises add and remove on this instance, so two
            // concurrent subscriptions cannot drop each other while the multicast delegate in
            // m_pModalPopUpDisp is rebuilt.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_pModalPopUpDisp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_pModalPopUpDisp -= value;
            }
        }
        #endregion

        #region Fields (screens and state)
        // ModalPopUpDisp のハンドラ
        private ModalPopUpDispEventHandler m_pModalPopUpDisp;
        // タスクトレイのメニュー（最小化中のトレイアイコンが持つ）
        private System.Windows.Forms.ContextMenu contextMenu1;
        /// <summary>
        /// Created in the constructor rather than by the designer; it is made visible only while
        /// the window is minimised and hidden again when the form closes.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        // doLock で退避したメニューの状態
        private System.Windows.Forms.MainMenu workMenu;
        /// <summary>
        /// The switching code below always clears Controls before adding one of these screens,
        /// which is why Controls[0] can be treated as the screen in view.
        /// </summary>
        private TALVATO.VASW50.NetworkRecorder.UI.UserManagement.UC_Login uC_Login1;
        private TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.LiveDisplay2 liveDisplay21;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraLayout.UC_CameraLayout uC_CameraLayout1;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraLayout.CheckCameraLayout checkCameraLayout1;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingNewDisplay uC_CameraSettingNewDisplay1;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingJpegDisplay uC_CameraSettingJpegDisplay1;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingH264Display uC_CameraSettingH264Display1;
        private TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_AudioSettingDisplay uC_AudioSettingDisplay1;
        private TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting.UC_AlarmSettingDisplay uC_AlarmSettingDisplay1;
        // ログイン失敗回数
        private int iErrorCount;
        /// <summary>
        /// Built once in the constructor from the saved NTP server and the two clock-adjust
        /// settings, and kept for the life of the form.
        /// </summary>
        private TimeSync.TimeSync timesync;
        // 全画面表示中
        private bool m_bFullScreen = false;
        // 全画面表示前の位置と大きさ
        private System.Drawing.Rectangle m_rcNormalBounds;

        // スクリーンセーバの取得・設定 (user32)
        private const int SPI_GETSCREENSAVE = 0x0010;
        private const int SPI_SETSCREENSAVE = 0x0011;
        /// <summary>
        /// Two overloads of the same user32 entry point: the ref bool form lets a query write its
        /// answer back, and the int form passes a value in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(int uiAction, int uiParam, ref bool pvParam, int fWinIni);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(int uiAction, int uiParam, int pvParam, int fWinIni);

        /// <summary>
        /// コンストラクタ: 設定ファイルを読み込み、メニューとログイン画面を作る
        /// </summary>
        public Form_Main()
        {
            // Settings and the camera list must be loaded first, because the UI culture below and
            // the TimeSync arguments both read OtherSettings.
            ApplicationData.ApplicationData.Load();
            ApplicationData.ApplicationData.LoadCamera();
            // 前回ログイン画面で選んだ表示言語
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ApplicationData.ApplicationData.OtherSettings.DefaultLanguage);

            // Runs after the culture is set, so anything it reads through the current UI culture
            // comes out in the saved language.
            InitializeComponent();
            this.Menu = null;           // メニューはログイン後に表示
            // The tray menu reuses the designer's return and exit items, so menu_Task_Return_Click
            // and menu_Task_Exit_Click serve it; doLock and doUnLock toggle exactly these items.
            this.contextMenu1 = new System.Windows.Forms.ContextMenu(new MenuItem[] { menu_Task_Return, menu_Task_Exit });
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIcon1.ContextMenu = contextMenu1;
            // Falls back to the stock application icon when the form has no icon of its own.
            this.notifyIcon1.Icon = (this.Icon != null) ? this.Icon : System.Drawing.SystemIcons.Application;
            this.notifyIcon1.Text = this.Text;
            // Resize drives the tray icon and the minimise and repaint flags, KeyDown lets Esc
            // leave full screen, and FormClosed stops the watch loops and buzzer watching.
            this.Resize += new EventHandler(Form_Main_Resize);
            this.KeyDown += new KeyEventHandler(Form_Main_KeyDown);
            this.FormClosed += new FormClosedEventHandler(Form_Main_FormClosed);
            // The form subscribes to its own event, so the performance loop, which holds only the
            // delegate, ends up in Form_Main_ModalPopUpDisp.
            this.ModalPopUpDisp += new ModalPopUpDispEventHandler(Form_Main_ModalPopUpDisp);

            // 時刻合わせ (保存された NTP 設定で開始)
            timesync = new TimeSync.TimeSync(ApplicationData.ApplicationData.OtherSettings.ClockNTPServer,
                ApplicationData.ApplicationData.OtherSettings.ClockMachineAdjust, ApplicationData.ApplicationData.OtherSettings.ClockCameraAdjust);

            // Runs last, with the menu already removed, so the login screen appears in a window
            // without menus.
            InitializeComponentBeforeLogin();
        }
        #endregion

        #region Methods
        /// <summary>
        /// メインフォームのコンポーネントをロック
        /// </summary>
        private void doLock()
        {
            // 再生に関わるコンポーネント
            if (ApplicationData.ApplicationData.OtherSettings.ProductFlag)
            {
                // 再生
                PlayRecController.Instance.Enabled = false;
                // 検索
                SearchDisplayForm.Instance.Enabled = false;
                // アラーム
                if (uC_AlarmSettingDisplay1 != null)
                {
                    // Playback, search and alarm settings are touched only when ProductFlag is
                    // set, matching doUnLock. The alarm screen exists only after it has been
                    // opened once, hence the null check.
                    uC_AlarmSettingDisplay1.CtrAlarmSetting.Enabled = false;
                }
            }
            // スナップ撮影
            CameraController.Instance.Enabled = false;
            // メニューの状態を退避して無効化
            workMenu = mainMenu1.CloneMenu();
            // The clone taken just above keeps each top-level item's Enabled state, so doUnLock
            // can leave disabled items disabled instead of enabling them all. Here every top-level
            // item is disabled; i holds the count once.
            for (int i = mainMenu1.MenuItems.Count, j = 0; j < i; j++)
            {
                mainMenu1.MenuItems[j].Enabled = false;
            }
            // The viewport grid and every open settings panel are disabled, so no camera, layout
            // or setting change can start while the form is locked.
            LiveDisplay2.Instance.ViewportGrid.Enabled = false;
            if (uC_CameraSettingNewDisplay1 != null)
            {
                uC_CameraSettingNewDisplay1.CtrCameraSetting.Enabled = false;
            }

            if (uC_CameraSettingJpegDisplay1 != null)
            {
                uC_CameraSettingJpegDisplay1.CtrCameraSetting.Enabled = false;
            }

            if (uC_CameraSettingH264Display1 != null)
            {
                uC_CameraSettingH264Display1.CtrCameraSetting.Enabled = false;
            }

            if (uC_AudioSettingDisplay1 != null)
            {
                uC_AudioSettingDisplay1.CtrCameraSetting.Enabled = false;
            }
            // uC_CameraLayout1 is used without a null check, so the layout screen must already
            // exist when doLock runs.
            uC_CameraLayout1.CtrPanelBase.Enabled = false;

            // コンテキストメニュー
            for (int i = contextMenu1.MenuItems.Count, j = 0; j < i; j++)
            {
                // The tray items are disabled too, so the window cannot be restored or closed from
                // the tray while it is locked.
                contextMenu1.MenuItems[j].Enabled = false;
            }
        }

        /// <summary>
        /// メインフォームのコンポーネントのロックを解除
        /// </summary>
        private void doUnLock()
        {
            // 再生に関わるコンポーネント
            if (ApplicationData.ApplicationData.OtherSettings.ProductFlag)
            {
                // 再生
                PlayRecController.Instance.Enabled = true;
                // 検索
                SearchDisplayForm.Instance.Enabled = true;
                // アラーム
                if (uC_AlarmSettingDisplay1 != null)
                {
                    // Uses the same ProductFlag gate as doLock, so components that doLock left
                    // alone are left alone here.
                    uC_AlarmSettingDisplay1.CtrAlarmSetting.Enabled = true;
                }
            }
            // スナップ撮影
            CameraController.Instance.Enabled = true;
            // 退避したメニューの状態を復元
            for (int i = mainMenu1.MenuItems.Count, j = 0; j < i; j++)
            {
                // Restores by index from the workMenu clone. A call therefore needs an earlier
                // doLock, and the top-level items must keep their number and order in between.
                mainMenu1.MenuItems[j].Enabled = workMenu.MenuItems[j].Enabled;
            }
            // The grid and the panels are set to true outright rather than restored, so any of
            // them that was disabled before doLock comes back enabled.
            LiveDisplay2.Instance.ViewportGrid.Enabled = true;

            if (uC_CameraSettingNewDisplay1 != null)
            {
                uC_CameraSettingNewDisplay1.CtrCameraSetting.Enabled = true;
            }

            if (uC_CameraSettingJpegDisplay1 != null)
            {
                uC_CameraSettingJpegDisplay1.CtrCameraSetting.Enabled = true;
            }

            if (uC_CameraSettingH264Display1 != null)
            {
                uC_CameraSettingH264Display1.CtrCameraSetting.Enabled = true;
            }

            if (uC_AudioSettingDisplay1 != null)
            {
                uC_AudioSettingDisplay1.CtrCameraSetting.Enabled = true;
            }
            uC_CameraLayout1.CtrPanelBase.Enabled = true;

            // コンテキストメニュー
            for (int i = contextMenu1.MenuItems.Count, j = 0; j < i; j++)
            {
                // Tray items are likewise set to true rather than restored from a snapshot.
                contextMenu1.MenuItems[j].Enabled = true;
            }
        }

        /// <summary>
        /// 選択しているカメラIDを取得する
        /// </summary>
        /// <returns></returns>
        private int getSelectId()
        {
            // Returns the selection's ID, which indexes PlayerManager; this is not
            // Selection.CameraID, which indexes cameras and permissions. Callers check Selection
            // for null first, since it is read here directly.
            int o = LiveDisplay2.Instance.ViewportGrid.Selection.ID;
            return o;
        }

        /// <summary>
        /// CommandPlayback｜再生メニューの有効・無効を設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Playback_Popup(object sender, System.EventArgs e)
        {
            // Runs when the Playback menu opens and on every selection change
            // (viewportGrid1_SelectionChanged), so keyboard shortcuts follow the same enable rule.
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                // Camera state and permissions are looked up by CameraID, not by the viewport ID
                // used for PlayerManager.
                int CameraID = LiveDisplay2.Instance.ViewportGrid.Selection.CameraID;
                // "カメラ有効/LIVE/PlayBack"
                if (ApplicationData.ApplicationData.CameraManager[CameraID].Enabled == true &&
                    ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.LiveView[CameraID] == true &&
                    ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback[CameraID] == true)
                {
                    // All three must hold: the camera is enabled, and the current user has both
                    // live-view and playback rights for it. For example, live rights without
                    // playback rights disable the whole group.
                    PlaybackMenuEnabled();
                }
                else
                {
                    PlaybackMenuDisabled();
                }
            }
            else
            {
                // With no selected viewport there is nothing to play, so the group is disabled.
                PlaybackMenuDisabled();
            }
        }

        /// <summary>
        /// Playback Menu Enabled 設定
        /// </summary>
        private void PlaybackMenuEnabled()
        {
            // Playback
            this.menu_Playback_Live.Enabled = true;
            // PlaybackMenuEnabled and PlaybackMenuDisabled set the same nine items; a new playback
            // item has to be added to both.
            this.menu_Live.Enabled = true;
            this.menu_ReversePlay.Enabled = true;
            this.menuItem20.Enabled = true;
            this.menu_Pause.Enabled = true;
            this.menuItem33.Enabled = true;
            this.menu_FastForward.Enabled = true;
            this.menu_Rewind.Enabled = true;
            this.menuItem38.Enabled = true;
        }
        /// <summary>
        /// Playback Menu Disabled 設定
        /// </summary>
        private void PlaybackMenuDisabled()
        {
            // Playback
            this.menu_Playback_Live.Enabled = false;
            this.menu_Live.Enabled = false;
            this.menu_ReversePlay.Enabled = false;
            this.menuItem20.Enabled = false;
            this.menu_Pause.Enabled = false;
            this.menuItem33.Enabled = false;
            this.menu_FastForward.Enabled = false;
            this.menu_Rewind.Enabled = false;
            this.menuItem38.Enabled = false;
        }

        #region メニューイベントハンドラ
        /// <summary>
        /// CommandPlayback｜Playback/LIVEメニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Playback_Live_Click(object sender, System.EventArgs e)
        {
            // Every command below does nothing when no viewport is selected, so a shortcut pressed
            // with an empty selection is ignored.
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                // Start, live and reverse go through the selected viewport itself; the speed and
                // skip commands go through the player in PlayerManager.
                LiveDisplay2.Instance.ViewportGrid.Selection.StartPlayback();
            }
        }

        /// <summary>
        /// CommandPlayback｜LIVEメニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Live_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                LiveDisplay2.Instance.ViewportGrid.Selection.ReturnToLiveView();
            }
        }

        /// <summary>
        /// CommandPlayback｜Play - Reverse メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_ReversePlay_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                LiveDisplay2.Instance.ViewportGrid.Selection.StartReversePlayback();
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 1/20x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed1_20_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                // The speed handlers differ only in the PlaySpeed value they write to the selected
                // viewport's player. Unlike Pause and the skip commands, they do not check the
                // playback state.
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_1_20;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 1/10x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed1_10_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_1_10;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 1/5x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed1_5_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_1_5;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 1/2x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed1_2_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_1_2;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 1x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed1_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Normal;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 2x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed2_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_2;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 5x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed5_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_5;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 10x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed10_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_10;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 20x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed20_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_20;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 50x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed50_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_50;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 100x メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed100_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Multiple_100;
            }
        }

        /// <summary>
        /// CommandPlayback｜Speed 0.5 sec メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Speed0_5s_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].PlaySpeed = PlaySpeed.Half_Sec;
            }
        }

        /// <summary>
        /// CommandPlayback｜Pause メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Pause_Click(object sender, System.EventArgs e)
        {
            // Pause and the skip commands act only while the selection is in
            // VideoSelectorState.Play. The && short-circuits, so State is never read on a null
            // selection.
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                LiveDisplay2.Instance.ViewportGrid.Selection.PausePlayback();
            }
        }

        /// <summary>
        /// CommandPlayback｜Previous メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_FrameSkip_Previous_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                // A frame skip uses two IDs: the viewport ID picks the player, and CameraID picks
                // the camera whose frames are stepped.
                int SelectID = getSelectId();
                int CameraID = LiveDisplay2.Instance.ViewportGrid.Selection.CameraID;
                ApplicationData.ApplicationData.PlayerManager[SelectID].FrameSkipPrevious(CameraID);
            }
        }

        /// <summary>
        /// CommandPlayback｜Next メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_FrameSkip_Next_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                int SelectID = getSelectId();
                int CameraID = LiveDisplay2.Instance.ViewportGrid.Selection.CameraID;
                ApplicationData.ApplicationData.PlayerManager[SelectID].FrameSkipNext(CameraID);
            }
        }

        /// <summary>
        /// CommandPlayback｜Fast Forward メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_FastForward_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                // Fast forward, rewind and the alarm skips call PlayStop on the grid before
                // handing the command to the player; frame stepping does not.
                LiveDisplay2.Instance.ViewportGrid.PlayStop();
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].FastForward();
            }
        }

        /// <summary>
        /// CommandPlayback｜Rewind メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_Rewind_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                LiveDisplay2.Instance.ViewportGrid.PlayStop();
                int SelectID = getSelectId();
                ApplicationData.ApplicationData.PlayerManager[SelectID].Rewind();
            }
        }

        /// <summary>
        /// CommandPlayback｜Previous Alarm メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_AlarmSkip_Previous_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                // As with fast forward, the grid's playback is stopped first, and then the player
                // searches for the previous alarm of this camera.
                LiveDisplay2.Instance.ViewportGrid.PlayStop();
                int SelectID = getSelectId();
                int CameraID = LiveDisplay2.Instance.ViewportGrid.Selection.CameraID;
                ApplicationData.ApplicationData.PlayerManager[SelectID].AlarmSkipPrevious(CameraID);
            }
        }

        /// <summary>
        /// CommandPlayback｜Next Alarm メニューを押下されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_AlarmSkip_Next_Click(object sender, System.EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null
                && LiveDisplay2.Instance.ViewportGrid.Selection.State == VideoSelectorState.Play)
            {
                LiveDisplay2.Instance.ViewportGrid.PlayStop();
                int SelectID = getSelectId();
                int CameraID = LiveDisplay2.Instance.ViewportGrid.Selection.CameraID;
                ApplicationData.ApplicationData.PlayerManager[SelectID].AlarmSkipNext(CameraID);
            }
        }

        /// <summary>
        /// CommandContext｜Record All Camera押下時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_RecordAllCamera_Click(object sender, System.EventArgs e)
        {
            // Acts on the whole grid, so no selection is needed.
            LiveDisplay2.Instance.ViewportGrid.RecordAllViewport();
        }

        /// <summary>
        /// CommandContext｜Record Stop All Camera押下時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_RecordStopAllCamera_Click(object sender, System.EventArgs e)
        {
            LiveDisplay2.Instance.ViewportGrid.RecordStopAllViewport();
        }

        /// <summary>
        /// ButtonAlarm押下時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAlarm_Click(object sender, System.EventArgs e)
        {
            // 値が変更されたかを確認する
            if (CheckValueChanges())
            {
                // After confirming that the current screen may be left, forwards to the layout
                // screen's base-menu handler, whichever screen raised the click.
                uC_CameraLayout1.CtrBaseMenu.ButtonAlarmClick(sender, e);
            }
        }

        /// <summary>
        /// ModalPopUp表示のイベントリスナ
        /// </summary>
        /// <param name="DispStr"></param>
        private void Form_Main_ModalPopUpDisp(string DispStr)
        {
            // 監視スレッドから呼ばれるので UI スレッドで表示する
            if (this.InvokeRequired)
            {
                // Invoke rather than BeginInvoke, so the calling watch loop waits until the user
                // dismisses the warning before it measures again.
                this.Invoke(new ModalPopUpDispEventHandler(Form_Main_ModalPopUpDisp), DispStr);
                return;
            }
            // The warning appears only while the live display is the screen in view; on the
            // settings or login screens it is dropped, not queued.
            if (this.Controls[0].Equals(liveDisplay21))
            {
                #region カルチャーを設定

                // The UI thread's culture is reset to the saved language before the lookup, so
                // LocRM returns the text in that language.
                string cultureStr = ApplicationData.ApplicationData.OtherSettings.DefaultLanguage;

                // カレントカルチャを変更する
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureStr);

                #endregion
                // DispStr is a resource key, looked up in LocRM together with the window title
                // key.
                MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString(DispStr), ApplicationData.ApplicationData.LocRM.GetString("WindowTitle"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #endregion

        #region 画面切替・メニューのイベントハンドラ
        /// <summary>
        /// ライブ表示画面に戻す（設定画面を閉じたとき・ログイン後）
        /// </summary>
        private void ShowLiveDisplay()
        {
            // The current screen is removed before menuDispose frees the throwaway screens, so no
            // disposed control is still parented to the form.
            this.Controls.Clear();
            menuDispose();
            // The settings screens disable View, Edit, Playback and Print; returning to the live
            // view enables them again.
            menu_View.Enabled = true;
            menu_Edit.Enabled = true;
            menu_Playback.Enabled = true;
            menu_Print.Enabled = true;
            this.Controls.Add(this.liveDisplay21);
            // 配置・登録カメラが変わっていてもよいように、表示切替と同じくページ数と SEQ ボタンを数え直す
            liveDisplay21.DoChangeDivision(ApplicationData.ApplicationData.LayoutManager.DisplayMode);
            this.Activate();
        }

        /// <summary>
        /// 表示中の設定画面に未適用の変更があれば確認する。画面を離れてよいとき true
        /// </summary>
        private bool CheckValueChanges()
        {
            // With no screen in Controls there is nothing to confirm.
            if (this.Controls.Count == 0)
            {
                return true;
            }
            // Controls[0] is the screen in view, because every switch clears Controls before
            // adding one.
            Control current = this.Controls[0];
            if (current == uC_CameraLayout1)
            {
                // The layout screen answers directly whether it may be left.
                return uC_CameraLayout1.CheckChangeLayout();
            }
            if (current == uC_CameraSettingNewDisplay1)
            {
                // Each settings screen runs its own change check, which sets CloseCancel. A true
                // CloseCancel means stay, so the result is its negation.
                uC_CameraSettingNewDisplay1.CtrCameraSetting.CheckValueChange();
                return !uC_CameraSettingNewDisplay1.CtrCameraSetting.CloseCancel;
            }
            if (current == uC_CameraSettingJpegDisplay1)
            {
                uC_CameraSettingJpegDisplay1.CtrCameraSetting.CheckValueChange();
                return !uC_CameraSettingJpegDisplay1.CtrCameraSetting.CloseCancel;
            }
            if (current == uC_CameraSettingH264Display1)
            {
                uC_CameraSettingH264Display1.CtrCameraSetting.CheckValueChange();
                return !uC_CameraSettingH264Display1.CtrCameraSetting.CloseCancel;
            }
            if (current == uC_AudioSettingDisplay1)
            {
                uC_AudioSettingDisplay1.CtrCameraSetting.CheckValueChange();
                return !uC_AudioSettingDisplay1.CtrCameraSetting.CloseCancel;
            }
            if (current == uC_AlarmSettingDisplay1)
            {
                uC_AlarmSettingDisplay1.CtrAlarmSetting.CheckValueChange();
                return !uC_AlarmSettingDisplay1.CtrAlarmSetting.CloseCancel;
            }
            // The live display, the test layout view or any other control has nothing to save.
            return true;
        }

        /// <summary>
        /// 画面切替時に、前の画面で使い捨てた表示（配置のテスト表示）を破棄する。
        /// ライブ表示に付属するウィンドウは LiveDisplay2 が親の変更時に閉じる。
        /// カメラ毎の行を作成時に作る設定画面も破棄し、次に開くとき有効なカメラで作り直す。
        /// </summary>
        private void menuDispose()
        {
            // Only the test view and the JPEG, H.264 and audio settings screens are disposed; the
            // new-camera, alarm and layout screens survive between visits. Each field is set to
            // null, so later code treats that screen as not yet created.
            if (checkCameraLayout1 != null)
            {
                checkCameraLayout1.Dispose();
                checkCameraLayout1 = null;
            }
            if (uC_CameraSettingJpegDisplay1 != null)
            {
                uC_CameraSettingJpegDisplay1.Dispose();
                uC_CameraSettingJpegDisplay1 = null;
            }
            if (uC_CameraSettingH264Display1 != null)
            {
                uC_CameraSettingH264Display1.Dispose();
                uC_CameraSettingH264Display1 = null;
            }
            if (uC_AudioSettingDisplay1 != null)
            {
                uC_AudioSettingDisplay1.Dispose();
                uC_AudioSettingDisplay1 = null;
            }
        }

        /// <summary>
        /// Starts buzzer watching, runs one alarm check so the alarm list has state from start-up,
        /// and then subscribes to AlarmStarted.
        /// </summary>
        private void Form_Main_Load(object sender, System.EventArgs e)
        {
            // ブザー監視開始
            ApplicationData.ApplicationData.BuzzerManager.WatchStart();
            // アラーム一覧はアラーム発生を起動時から受け取る
            ApplicationData.Alarm.Instance.AlarmCheck();
            // Subscribed in Load, after the window handle exists, so an AlarmStarted raised from
            // now on can reach BeginInvoke.
            ApplicationData.Alarm.Instance.AlarmStarted += new Recording.AlarmRecordingEventHandler(Alarm_AlarmStarted);
        }

        /// <summary>
        /// アラーム録画の開始: ポップアップ設定が有効ならメインウィンドウを前面に出す
        /// </summary>
        private void Alarm_AlarmStarted(object sender, Recording.AlarmRecordingEventArgs e)
        {
            // The work is posted with BeginInvoke so that it runs on the UI thread, whatever
            // thread raised the event. IsHandleCreated guards the call because BeginInvoke needs a
            // window handle. When PopupEnabled is off, nothing happens.
            if (ApplicationData.ApplicationData.OtherSettings.PopupEnabled && this.IsHandleCreated)
            {
                this.BeginInvoke(new PopupDelegate(PopupMain), e.id);
            }
        }

        private void PopupMain(int camNo)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Restoring the window from minimised comes before Activate, so the form is
                // brought forward already in its normal state.
                this.WindowState = FormWindowState.Normal;
                // Mono は最小化からの復帰で Resize を出さないので、トレイと描画の状態をここで戻す
                Form_Main_Resize(this, EventArgs.Empty);
            }
            this.Activate();
        }

        /// <summary>
        /// Hides the tray icon, sets both static stop flags and stops buzzer watching. The CPU loop
        /// sees its flag only at the end of its current pass, including that pass's sleeps.
        /// </summary>
        private void Form_Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            notifyIcon1.Visible = false;
            Perform_chk_fin(true);
            Minimize_chk_fin(true);
            ApplicationData.ApplicationData.BuzzerManager.WatchStop();
        }

        private void Form_Main_Resize(object sender, EventArgs e)
        {
            // 最小化中はトレイアイコンを出し、ビューポートの描画を止める
            bool minimized = (this.WindowState == FormWindowState.Minimized);
            notifyIcon1.Visible = minimized;
            // Minimize_exe records a minimise or, only after one, a restore. Repaint_exe is asked
            // for a repaint only when the window is not minimised.
            Minimize_exe(minimized);
            if (!minimized)
            {
                Repaint_exe(true);
            }
        }

        private void Form_Main_KeyDown(object sender, KeyEventArgs e)
        {
            // 全画面表示は Esc で解除
            if (e.KeyCode == Keys.Escape && m_bFullScreen)
            {
                // Reuses the menu handler, which also puts back the main menu and the saved
                // bounds.
                menu_Normal_Click(sender, e);
            }
        }

        private void viewportGrid1_SelectionChanged(object sender, SelectedViewportChangeEventArgs e)
        {
            // ショートカットでも選択中のビューポートに合った再生メニューになるようにする
            menu_Playback_Popup(sender, e);
        }

        /// <summary>
        /// These three post to the UI thread with BeginInvoke and return at once, so they can be
        /// called from any thread; the grid changes when the UI thread processes the message.
        /// </summary>
        private void ViewportPauseStart()
        {
            this.BeginInvoke(new MethodInvoker(delegate { liveDisplay21.ViewportGrid.Visible = false; }));
        }

        private void ViewportPauseEnd()
        {
            this.BeginInvoke(new MethodInvoker(delegate { liveDisplay21.ViewportGrid.Visible = true; }));
        }

        private void ViewportRepaint()
        {
            this.BeginInvoke(new MethodInvoker(delegate { liveDisplay21.ViewportGrid.Refresh(); }));
        }

        private void menu_Task_Return_Click(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            // Mono は最小化からの復帰で Resize を出さないので、トレイと描画の状態をここで戻す
            Form_Main_Resize(this, e);
            this.Activate();
        }

        private void menu_Task_Exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void menu_Backup_Click(object sender, System.EventArgs e)
        {
            Backup backupForm = new Backup();
            backupForm.ShowDialog(this);
            // ShowDialog blocks until the dialog closes. A form shown modally is not disposed when
            // it closes, hence the explicit Dispose; the same pattern is used for DeleteData.
            backupForm.Dispose();
        }

        private void menu_Print_Click(object sender, System.EventArgs e)
        {
            // print1 gets the form and the live display's panel before PrintStart, so the printout
            // is taken from the live panel.
            print1.MyForm = this;
            print1.MyPanel = liveDisplay21.MyPanel;
            print1.PrintStart(this);
        }

        private void ButtonPrint2_Click(object sender, System.EventArgs e)
        {
            menu_Print_Click(sender, e);
        }

        private void menu_LogOff_Click(object sender, System.EventArgs e)
        {
            // Log-off stops here when CheckValueChanges says the current screen may not be left.
            if (!CheckValueChanges())
            {
                return;
            }
            // Full screen is left first so the border and bounds return to normal; the menu it
            // puts back is then removed again by Menu = null.
            if (m_bFullScreen)
            {
                menu_Normal_Click(sender, e);
            }
            this.Controls.Clear();
            menuDispose();
            this.Menu = null;
            // The login screen is built again as at start-up, while the live display and layout
            // screens are kept.
            InitializeComponentBeforeLogin();
        }

        private void menu_Exit_Click_1(object sender, System.EventArgs e)
        {
            if (!CheckValueChanges())
            {
                return;
            }
            // Close raises FormClosed, which stops the watch loops and buzzer watching.
            this.Close();
        }

        private void menu_SearchImage_Click(object sender, System.EventArgs e)
        {
            // 閉じる時に Owner を前に出すので、メイン画面を Owner にして表示する
            SearchDisplayForm.Instance.Show(this);
            LiveDisplay2.Instance.setSearchDisplayEnable();
            SearchDisplayForm.Instance.Activate();
        }

        private void menu_View_Popup(object sender, System.EventArgs e)
        {
            // The check marks are recomputed each time the View menu opens, from the grid's
            // current division and the full-screen flag.
            DisplayMode mode = liveDisplay21.ViewportGrid.DisplayMode;
            menu_Normal.Checked = !m_bFullScreen;
            menu_FullScreen.Checked = m_bFullScreen;
            menu_View4x4.Checked = (mode == DisplayMode.Sixteen);
            menu_View3x3.Checked = (mode == DisplayMode.NiNe);
            menu_View2x2.Checked = (mode == DisplayMode.Four);
            menu_View1x1.Checked = (mode == DisplayMode.Live);
            // 再生録画コントローラはライブメニューのボタンと同じ条件で有効
            menu_PlayRecCtr.Enabled = liveDisplay21.CtrMenu.btnOpenPlayRec.Enabled;
        }

        /// <summary>
        /// Returns at once unless the window is in full screen, so Esc, this menu item and the
        /// toggle button can all call it.
        /// </summary>
        private void menu_Normal_Click(object sender, System.EventArgs e)
        {
            if (!m_bFullScreen)
            {
                return;
            }
            m_bFullScreen = false;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.WindowState = FormWindowState.Normal;
            // The menu and border are restored before Bounds is applied, so the saved rectangle is
            // the last thing to set the window's size.
            this.Menu = mainMenu1;
            this.Bounds = m_rcNormalBounds;
        }

        private void menu_FullScreen_Click(object sender, System.EventArgs e)
        {
            if (m_bFullScreen)
            {
                return;
            }
            m_bFullScreen = true;
            // Bounds is saved before the menu and border are removed, so menu_Normal_Click can
            // restore the exact windowed rectangle.
            m_rcNormalBounds = this.Bounds;
            this.Menu = null;
            this.FormBorderStyle = FormBorderStyle.None;
            // 最大化せずに画面の大きさにする（最大化するとウィンドウマネージャが最大化のまま保ち、標準で元の大きさに戻せない）
            this.Bounds = Screen.FromControl(this).Bounds;
        }

        /// <summary>
        /// A toggle used by a button; each branch is guarded again inside the handler it calls.
        /// </summary>
        private void button_FullScreen_Click(object sender, System.EventArgs e)
        {
            if (m_bFullScreen)
            {
                menu_Normal_Click(sender, e);
            }
            else
            {
                menu_FullScreen_Click(sender, e);
            }
        }

        private void menu_View4x4_Click(object sender, System.EventArgs e)
        {
            // Each division item only passes a DisplayMode to the live display, which does the
            // relayout.
            liveDisplay21.DoChangeDivision(DisplayMode.Sixteen);
        }

        private void menu_View3x3_Click(object sender, System.EventArgs e)
        {
            liveDisplay21.DoChangeDivision(DisplayMode.NiNe);
        }

        private void menu_View2x2_Click(object sender, System.EventArgs e)
        {
            liveDisplay21.DoChangeDivision(DisplayMode.Four);
        }

        private void menu_View1x1_Click(object sender, System.EventArgs e)
        {
            liveDisplay21.DoChangeDivision(DisplayMode.Live);
        }

        private void menu_CameraCtr_Click(object sender, System.EventArgs e)
        {
            // The controller is a single shared window: it is shown, the live display is told it
            // is open, and then it is brought to the front; menu_PlayRecCtr_Click follows the same
            // steps.
            CameraController.Instance.Show();
            CameraController.Instance.Focus();
            LiveDisplay2.Instance.setCameraControlEnable();
            CameraController.Instance.Activate();
        }

        private void menu_PlayRecCtr_Click(object sender, System.EventArgs e)
        {
            PlayRecController.Instance.Show();
            PlayRecController.Instance.Focus();
            LiveDisplay2.Instance.setPlayRecControlEnable();
            PlayRecController.Instance.Activate();
        }

        private void menu_AlarmSetting_Click(object sender, System.EventArgs e)
        {
            if (!CheckValueChanges())
            {
                return;
            }
            // View, Edit and Playback stay disabled while the alarm settings are open;
            // ShowLiveDisplay enables them again.
            menu_View.Enabled = false;
            menu_Edit.Enabled = false;
            menu_Playback.Enabled = false;

            this.Controls.Clear();
            menuDispose();
            // The alarm screen is built once and kept, since menuDispose does not free it. Its
            // handlers are wired only here, so reopening the screen adds no second Click handler.
            if (uC_AlarmSettingDisplay1 == null)
            {
                this.uC_AlarmSettingDisplay1 = new TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting.UC_AlarmSettingDisplay();
                this.uC_AlarmSettingDisplay1.BackColor = System.Drawing.Color.Black;
                this.uC_AlarmSettingDisplay1.Location = new System.Drawing.Point(0, 0);
                this.uC_AlarmSettingDisplay1.Name = "uC_AlarmSettingDisplay1";
                this.uC_AlarmSettingDisplay1.Size = new System.Drawing.Size(1024, 768);
                this.uC_AlarmSettingDisplay1.TabIndex = 2;
                // Close goes through AlarmSetting_ButtonClose_Click, which runs the change check
                // itself; the three alarm buttons of the base menu share ButtonAlarm_Click.
                this.uC_AlarmSettingDisplay1.ButtonClose.Click += new System.EventHandler(AlarmSetting_ButtonClose_Click);
                this.uC_AlarmSettingDisplay1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(ButtonAlarm_Click);
                this.uC_AlarmSettingDisplay1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(ButtonAlarm_Click);
                this.uC_AlarmSettingDisplay1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(ButtonAlarm_Click);
                uC_AlarmSettingDisplay1.ReloadText();
                // Without ProductFlag the main alarm button is disabled, while the blue and red
                // variants stay wired.
                if (!ApplicationData.ApplicationData.OtherSettings.ProductFlag)
                {
                    this.uC_AlarmSettingDisplay1.CtrBaseMenu.ButtonAlarm.Enabled = false;
                }
            }
            this.Controls.Add(this.uC_AlarmSettingDisplay1);
            // Printing takes the live panel, so it is switched off while the alarm screen is
            // shown.
            menu_Print.Enabled = false;
            this.Activate();
        }

        private void menu_DeleteData_Click(object sender, System.EventArgs e)
        {
            DeleteData deleteDataForm = new DeleteData();
            deleteDataForm.ShowDialog(this);
            deleteDataForm.Dispose();
        }

        private void menu_WebPage_Click(object sender, System.EventArgs e)
        {
            // 設定ファイル (app.config の appSettings "WebPage") のアドレスを既定のブラウザで開く
            string url = System.Configuration.ConfigurationManager.AppSettings["WebPage"];
            // A missing appSettings key and an empty value both lead to the not-set message.
            if (string.IsNullOrEmpty(url))
            {
                MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("WebPageNotSet"), ApplicationData.ApplicationData.LocRM.GetString("WindowTitle"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Mono 6.6 and later no longer hand an address on to xdg-open, so on Unix the program calls it.
            if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url);
            else Process.Start(url);
        }

        private void menu_About_Click(object sender, System.EventArgs e)
        {
            // プログラム自身のアセンブリの名前と版 (Application.ProductName は起動したアセンブリのもの)
            System.Reflection.AssemblyName assembly = typeof(Form_Main).Assembly.GetName();
            // The & mnemonic markers are removed from the menu text so it can serve as the box
            // title; the version shown is this assembly's own.
            MessageBox.Show(this, assembly.Name + "\n" + ApplicationData.ApplicationData.LocRM.GetString("Version") + " " + assembly.Version,
                            menu_About.Text.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This and the next three close handlers run no check of their own. They read CloseCancel,
        /// which the screen's own close has just set, and return to the live view only when it is
        /// false.
        /// </summary>
        private void CameraSettingNew_ButtonClose_Click(object sender, System.EventArgs e)
        {
            // 画面自身の Close が先に確認済み（button5_Click → CheckValueChange）
            if (!uC_CameraSettingNewDisplay1.CtrCameraSetting.CloseCancel)
            {
                ShowLiveDisplay();
            }
        }

        private void CameraSettingJpeg_ButtonClose_Click(object sender, System.EventArgs e)
        {
            // 画面自身の Close が先に確認済み（button5_Click → CheckValueChange）
            if (!uC_CameraSettingJpegDisplay1.CtrCameraSetting.CloseCancel)
            {
                ShowLiveDisplay();
            }
        }

        private void CameraSettingH264_ButtonClose_Click(object sender, System.EventArgs e)
        {
            // 画面自身の Close が先に確認済み（button5_Click → CheckValueChange）
            if (!uC_CameraSettingH264Display1.CtrCameraSetting.CloseCancel)
            {
                ShowLiveDisplay();
            }
        }

        private void AudioSetting_ButtonClose_Click(object sender, System.EventArgs e)
        {
            // 画面自身の Close が先に確認済み（button5_Click → CheckValueChange）
            if (!uC_AudioSettingDisplay1.CtrCameraSetting.CloseCancel)
            {
                ShowLiveDisplay();
            }
        }

        /// <summary>
        /// The alarm screen's close runs the full CheckValueChanges itself.
        /// </summary>
        private void AlarmSetting_ButtonClose_Click(object sender, System.EventArgs e)
        {
            if (CheckValueChanges())
            {
                ShowLiveDisplay();
            }
        }

        /// <summary>
        /// カメラ配置画面の OK: 画面側で保存した配置でライブ表示に戻る
        /// </summary>
        private void LayoutButtonSet_Click(object sender, System.EventArgs e)
        {
            ShowLiveDisplay();
            // SetFirstPage runs after ShowLiveDisplay has recounted the pages for the new layout,
            // so it works on the updated page count.
            liveDisplay21.SetFirstPage();
        }

        /// <summary>
        /// カメラ配置画面のキャンセル: 画面側で元に戻した上でライブ表示に戻る
        /// </summary>
        private void LayoutButtonCancel_Click(object sender, System.EventArgs e)
        {
            ShowLiveDisplay();
        }

        /// <summary>
        /// テスト表示 No.1～8: そのページの配置を CheckCameraLayout で表示する
        /// </summary>
        private void BtnTest_Click(object sender, System.EventArgs e)
        {
            // The eight test buttons map in order to pages 1 to 8: IndexOf gives 0 to 7, so
            // BtnTest3 yields page 3.
            Control[] buttons = new Control[] { uC_CameraLayout1.BtnTest1, uC_CameraLayout1.BtnTest2, uC_CameraLayout1.BtnTest3, uC_CameraLayout1.BtnTest4,
                                                uC_CameraLayout1.BtnTest5, uC_CameraLayout1.BtnTest6, uC_CameraLayout1.BtnTest7, uC_CameraLayout1.BtnTest8 };
            int pageNo = Array.IndexOf(buttons, sender) + 1;
            // A sender that is none of these buttons gives IndexOf -1, which is page 0, and
            // nothing happens.
            if (pageNo <= 0)
            {
                return;
            }
            // The layout screen is only removed, not disposed, so CheckCameraLayout_Return_Click
            // can put it back with its edits intact.
            this.Controls.Clear();
            // A new test view is built on every press, from the camera numbers that the layout
            // screen returns for that page.
            checkCameraLayout1 = new CheckCameraLayout(uC_CameraLayout1.GetTestCameraNo(pageNo));
            checkCameraLayout1.Dock = DockStyle.Fill;
            // Return is wired on each new instance; the instance is then disposed either on return
            // or by menuDispose at the next screen switch.
            checkCameraLayout1.BtmReturn.Click += new EventHandler(CheckCameraLayout_Return_Click);
            this.Controls.Add(checkCameraLayout1);
        }

        private void CheckCameraLayout_Return_Click(object sender, System.EventArgs e)
        {
            this.Controls.Clear();
            checkCameraLayout1.Dispose();
            checkCameraLayout1 = null;
            // The kept layout screen goes back into Controls, so CheckValueChanges sees it again
            // as the current screen.
            this.Controls.Add(uC_CameraLayout1);
        }
        #endregion

        #region Public funcsion

        #region Performance監視スレッド
        private static void Performance_Watch( Form_Main thisform)
        {
            // Passes the form as the work item's state, so the static loop can reach the
            // instance's event delegate.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Performance_Watch_Thread),thisform);
        }

        private static void Perform_chk_fin(bool flg)
        {
            // A static flag, shared by every instance; true makes the CPU loop exit after its
            // current pass.
            perform_chk_fin = flg;
        }
        #endregion

        #region Performance監視スレッド
        /// <summary>
        /// Each pass sleeps 400 ms and adds one CPU sample. After 10 samples, or when a window runs
        /// long, the loop moves h264_level, the connection delay written to every camera, up under
        /// load and down when idle. With no H.264 view the level may rise to 51; with H.264 views
        /// the cap comes from the JPEG-share table.
        /// </summary>
        private static void Performance_Watch_Thread(object thisform)
        {
            int count_spike = 0;        //計測回数
            int h264_level = 0;         //H.264からJPEGへの切り替えレベル
            // loop_max is the shortest window length seen. Starting at Int32.MaxValue means the
            // overrun test cannot fire until a first window has been measured.
            int loop_max = System.Int32.MaxValue; //ループ最大値
            int loop_time;              //ループ時間（ms）
            int total_cpu = 0;          //CPU使用率合計値保持用
            int chk_level = 0;          //適用する最大レベルのインデックス
            bool boiling_flg = false;   //沸騰監視フラグ
            // ratio and maxlevel pair by index: JPEG shares of 71–100, 41–70, 31–40 and 1–30
            // percent map to caps 30, 20, 15 and 10.
            uint[] ratio = new uint[] { 100, 70, 40, 30 };   //JPEGカメラ比率閾値
            uint[] maxlevel = new uint[] { 30, 20, 15, 10 };  //最大H.264ハンドリングレベル
            int max_ratio = ratio.Length;    //閾値テーブル配列数
            int ratio_level = 0;            //適用する閾値レベル
            int draw_level = 0;             //H264接続可能枚数
            DateTime tm;                    //沸騰開始時間
            // Overload must last longer than this many milliseconds before the warning is raised,
            // and the warning then repeats at about this interval.
            int warning_time = 30000;       //ワーニング表示時間（ms）
            int boil_total_cpu = 0;         //沸騰時のCPUトータル
            int boil_count = 0;             //沸騰回数

            //CPU使用率計測用
            PerformanceCounter oPerfCounter = new PerformanceCounter();
            // Reads the _Total instance of the Processor category. Its first NextValue usually
            // returns 0, so the first window's average starts low.
            oPerfCounter.CategoryName = "Processor";
            // Mono has no "% Idle Time" (it reads 0): there the busy time is read directly.
            bool bMono = Type.GetType("Mono.Runtime") != null;
            oPerfCounter.CounterName = bMono ? "% Processor Time" : "% Idle Time";
            oPerfCounter.InstanceName = "_Total";

            // tm1 marks the start of the current window; tm marks when the current run of overload
            // began.
            DateTime tm1 = System.DateTime.UtcNow;
            DateTime tm2 = System.DateTime.UtcNow;
            tm = System.DateTime.UtcNow;     //沸騰検知開始

            // The do...while tests the stop flag only after a full pass, so at least one pass
            // always runs.
            do
            {

                //CPU使用率監視間隔
                Thread.Sleep(400);

                //H264の枚数取得
                int h264_count = ApplicationData.ApplicationData.LayoutManager.H264_GetLiveCount();

                //Jpegの枚数取得
                int jpg_count = ApplicationData.ApplicationData.LayoutManager.Jpeg_GetLiveCount();
                tm2 = System.DateTime.UtcNow;

                //ループ開始からの経過時間取得
                TimeSpan tmToday = tm2 - tm1;
                // loop_time is the age of the window in ms. Ten samples of 400 ms give a little
                // over 4000, so a much larger value means the passes are being delayed.
                loop_time = (int)tmToday.TotalMilliseconds;

                //瞬間的なCPU使用率取得（瞬間的なIdle値を取得して反転させている）
                total_cpu += bMono ? (int)oPerfCounter.NextValue() : (100 - (int)oPerfCounter.NextValue());

                // Without H.264 live views the level is tuned against CPU alone, with wider bands
                // (above 80% raises it, below 50% lowers it) and a 1.5× overrun test.
                if (h264_count <= 0)
                {
                    //h264カメラ存在しない場合
                    if (100 != draw_level)
                    {
                        // A draw_level of 100 marks the all-JPEG state. Any H.264 share gives a
                        // ratio below 100, so the first H.264 view forces a table lookup.
                        draw_level = 100;
                    }

                    // A window closes at its tenth sample, or early once it has run more than 1.5
                    // times the shortest window; count_spike is incremented inside the test. In
                    // this branch only windows longer than 4000 ms update loop_max.
                    if ((count_spike = count_spike + 1) >= 10 || loop_time > loop_max * 1.5)
                    {
                        //10回分のCPU Spikeまたは予備ループ回数経過時にタイムアウト発生
                        if (loop_max > loop_time && loop_time > 4000)
                        {
                            //最小ループ時間を更新する
                            loop_max = loop_time;
                        }
                        // total_cpu is the sum of count_spike samples, so comparing it with 80 *
                        // count_spike tests the average. For example, 10 samples summing 850
                        // average 85% and raise the level, while a sum of 450 averages 45% and
                        // lowers it. An overrun window also raises the level.
                        if (total_cpu > 80 * count_spike || loop_time > loop_max * 1.5)
                        {
                            // The level stops at 51 in this branch.
                            if (h264_level < 51)
                            {
                                //レベルUPして上げる
                                h264_level++;
                                //connectionの間隔直接設定
                                for (int i = 0; i < 128; i++)
                                {
                                    // All 128 camera slots get the same delay, and Viewport.level
                                    // is kept equal to it.
                                    ApplicationData.ApplicationData.CameraManager[i].DelayConnectionSpeed = h264_level;
                                }
                                Viewport.Viewport.level = h264_level;

                                LogOut.WriteLine("<PerformanceWatch> Level= " + h264_level + " loop_time= " + loop_time + " [MIN:" + loop_max + "] total_cpu=" + total_cpu / count_spike);

                                // After each change the loop pauses for one second before sampling
                                // again.
                                System.Threading.Thread.Sleep(1000);


                            }
                        }
                        else if (total_cpu < 50 * count_spike)
                        {
                            // The level never goes below 0.
                            if (h264_level > 0)
                            {
                                //レベルDOWNして下げる
                                h264_level--;
                                //connectionの間隔直接設定
                                for (int i = 0; i < 128; i++)
                                {
                                    ApplicationData.ApplicationData.CameraManager[i].DelayConnectionSpeed = h264_level;
                                }
                                Viewport.Viewport.level = h264_level;

                                LogOut.WriteLine("<PerformanceWatch> Level= " + h264_level + " loop_time= " + loop_time + " [MIN:" + loop_max + "] total_cpu=" + total_cpu / count_spike);

                                System.Threading.Thread.Sleep(1000);
                            }
                        }


                        //CPU Spikeまたは予備ループ回数リセットCPU使用率合計値リセット
                        count_spike = 0;
                        total_cpu = 0;

                        // tm1 takes tm2, which was read before any pause above, as the start of
                        // the next window.
                        tm1 = tm2;
                    }
                }
                else
                {
                    //JPEGカメラ比率を算出
                    ratio_level = (int)((1.0 - (double)((double)h264_count / (double)(h264_count + jpg_count))) * 100);

                    // The band lookup reruns only when the JPEG share changes. For example, 3
                    // H.264 and 1 JPEG view give (1 − 3/4) × 100 = 25%; chk_level restarts from 0
                    // for the lookup.
                    if (draw_level != ratio_level)
                    {
                        //比率変わったのでチェック用のレベル初期化する
                        chk_level = 0;

                        draw_level = ratio_level;

                        //閾値テーブルからJPEG利用率に合致したOFFLIMITカメラ数を選出
                        for (int i = 0; i < max_ratio; i++)
                        {
                            // For every index but the last, the band runs from ratio[i+1]+1 to
                            // ratio[i]; the last band runs from 1 to ratio[i]. chk_level counts
                            // the bands passed. Tracing 25%: 100/71, 70/41 and 40/31 fail, then
                            // 30/1 matches with chk_level 3 and cap 10. A share of 50% stops at
                            // index 1, giving cap 20.
                            if (i + 1 < max_ratio)
                            {
                                if ((ratio[i] >= ratio_level) && (ratio[i + 1] + 1 <= ratio_level))
                                {
                                    //適用比率見つかった場合のループ抜ける
                                    break;
                                }
                                else
                                {
                                    //主のループ回数
                                    chk_level = chk_level + 1;
                                }
                            }
                            else
                            {
                                if ((ratio[i] >= ratio_level) && (1 <= ratio_level))
                                {
                                    //適用比率見つかった場合のループ抜ける
                                    break;
                                }
                                else
                                {
                                    // A share of 0 (no JPEG views) matches no band. The delay is
                                    // cleared on all cameras, and chk_level stays at 3.
                                    if (ratio_level == 0)
                                    {
                                        //Jpegが１枚もない場合
                                        for (int j = 0; j < 128; j++)
                                        {
                                            ApplicationData.ApplicationData.CameraManager[j].DelayConnectionSpeed = 0;
                                        }
                                        break;

                                    }
                                    else
                                    {
                                        //主のループ回数
                                        chk_level = chk_level + 1;
                                    }
                                }
                            }

                        }

                        // Keeps chk_level a valid index into maxlevel.
                        if (maxlevel.Length - 1 < chk_level)
                        {
                            //テーブルの最終レベルで制限
                            chk_level = maxlevel.Length - 1;
                        }


                        LogOut.WriteLine("<H264 ratio> Jpeg= " + jpg_count + " H.264= " + h264_count + " Jpeg ratio= " + ratio_level + "% MaxLevel= " + maxlevel[chk_level]);


                    }

                    // When the new band's cap is below the current level, the level is pulled down
                    // to the cap at once, and with no JPEG it is forced to 0. Only h264_level
                    // changes here; the cameras and Viewport.level keep their old value until the
                    // next step.
                    if (h264_level > maxlevel[chk_level] && ratio_level > 0)
                    {
                        //条件分岐内に収めるため、H.264利用率の上限をh264_levelに代入
                        h264_level = (int)maxlevel[chk_level];

                        //沸騰判定用の値を保存
                        boil_total_cpu = total_cpu;
                        boil_count = count_spike;

                    }
                    else if (ratio_level == 0)
                    {
                        //Jpegの枚数が０の場合、強制的に制御を初期状態の0に戻す
                        h264_level = 0;
                    }


                    // H.264 windows close at 10 samples or after 1.3 times the shortest window,
                    // and in this branch any positive window length can update loop_max.
                    if ((count_spike = count_spike + 1) >= 10 || loop_time > loop_max * 1.3)
                    {

                        //10回分のCPU Spikeまたは予備ループ回数経過時にタイムアウト発生
                        if (loop_max > loop_time && loop_time > 0)
                        {
                            //最小ループ時間を更新する
                            loop_max = loop_time;
                        }

                        // The level goes up when the average is above 80% (or the window overran)
                        // and it is still under the band's cap, and goes down when the average is
                        // below 60%.
                        if (total_cpu > 80 * count_spike || loop_time > loop_max * 1.3)
                        {
                            if (h264_level < maxlevel[chk_level])
                            {
                                //レベルUPして上げる
                                h264_level++;
                                // With no JPEG views (ratio_level 0) the counter moves but nothing
                                // is written to the cameras, and the next pass resets it to 0.
                                if (ratio_level != 0)
                                {
                                    //connectionの間隔直接設定
                                    for (int i = 0; i < 128; i++)
                                    {
                                        ApplicationData.ApplicationData.CameraManager[i].DelayConnectionSpeed = h264_level;
                                    }
                                    Viewport.Viewport.level = h264_level;

                                    LogOut.WriteLine("<H264PerformanceWatch> Level= " + h264_level + " loop_time= " + loop_time + " [MIN:" + loop_max + "] total_cpu=" + total_cpu / count_spike);

                                    System.Threading.Thread.Sleep(1000);
                                }       

                            }

                        }
                        else if ((total_cpu < 60 * count_spike) && (h264_level > 0))
                        {

                            //レベルDOWNして下げる
                            h264_level--;
                            if (ratio_level != 0)
                            {
                                //connectionの間隔直接設定
                                for (int i = 0; i < 128; i++)
                                {
                                    ApplicationData.ApplicationData.CameraManager[i].DelayConnectionSpeed = h264_level;
                                }
                                Viewport.Viewport.level = h264_level;

                                LogOut.WriteLine("<H264PerformanceWatch> Level= " + h264_level + " loop_time= " + loop_time + " [MIN:" + loop_max + "] total_cpu=" + total_cpu / count_spike);

                                System.Threading.Thread.Sleep(1000);

                            }

                        }




                        //CPU Spikeまたは予備ループ回数リセットCPU使用率合計値リセット
                        boil_total_cpu = total_cpu;
                        // The closed window's sums are kept in boil_total_cpu and boil_count for
                        // the overload check below. That check runs only on a pass that has just
                        // closed a window, when count_spike and total_cpu are both 0.
                        boil_count = count_spike;

                        count_spike = 0;
                        total_cpu = 0;
                        tm1 = tm2;            //ループ開始時間更新

                    }

                    //沸騰時間監視
                    if (count_spike == 0 && total_cpu == 0 && boil_total_cpu != 0 && boil_count != 0)
                    {
                        //沸騰判定に必要な値が揃った場合

                        if ((ratio_level > 0 && h264_level >= maxlevel[chk_level]) || ratio_level == 0)
                        {
                            //H.264カメラがあって、H.264制御レベルがH.264最大制限に達している場合
                            if (boil_total_cpu > 70 * boil_count)
                            {
                                //70%以上のCPU使用率の場合
                                if (!boiling_flg)
                                {
                                    // Overload counts only when the level is at its cap (or there
                                    // are no JPEG views) and the closed window averaged above 70%.
                                    // tm is set only at the first such window, so it measures how
                                    // long the overload has lasted.
                                    tm = System.DateTime.UtcNow;
                                }
                                boiling_flg = true;     //沸騰開始フラグ True
                            }
                            else
                            {
                                // A single window at or below 70% ends the run, and the next
                                // overload starts timing again.
                                boiling_flg = false;    //沸騰開始フラグ False
                            }

                        }
                        else
                        {
                            boiling_flg = false;    //沸騰開始フラグ False
                        }

                        //ワーニング表示の監視
                        if (boiling_flg)
                        {
                            //沸騰中
                            LogOut.WriteLine("<H264MAX PerformanceWatch> Level= " + h264_level + " MaxLevel= " + maxlevel[chk_level] + " [MIN:" + loop_max + "] total_cpu=" + boil_total_cpu / boil_count);

                            TimeSpan timeSpan = System.DateTime.UtcNow - tm;

   
                            // After more than 30 s of continuous overload the warning fires. A
                            // negative span, as after the clock moves back, also fires it straight
                            // away instead of waiting.
                            if (timeSpan.TotalMilliseconds > warning_time || timeSpan.TotalMilliseconds < 0)
                            {
                                //ModalPopUpディスパッチ
                                Form_Main chform = ((Form_Main)thisform);

                                // Invoke runs the form's handler on this thread, and that handler
                                // marshals to the UI thread with Invoke, so the loop pauses until
                                // the box is closed.
                                chform.m_pModalPopUpDisp.Invoke("WarningPerformance");

                                // tm restarts, so while the overload lasts the warning repeats
                                // about every 30 s after each box is closed.
                                tm = System.DateTime.UtcNow;
                            }
   
                        }

                        //CHK用沸騰時間リセット
                        boil_total_cpu = 0;
                        // Cleared so that the overload check runs once per closed window.
                        boil_count = 0;

                    }


                }


            } while (!perform_chk_fin);
        }
        #endregion

        #region 最小化監視スレッド
        private static void Minimize_Watch(Form_Main thisform)
        {
            // Queues the minimise watcher on the thread pool with the form as its state.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Minimize_Watch_Thread), thisform);
        }

        private static void Minimize_chk_fin(bool flg)
        {
            // A static flag, shared by every instance, set to true when the form closes.
            minimize_chk_fin = flg;
        }

        /// <summary>
        /// Only records requests in static flags. A minimise always sets one; a restore is
        /// requested only when a minimise was recorded before, so Resize events while already
        /// normal produce no restore request.
        /// </summary>
        private static void Minimize_exe(bool flg)
        {
            if (flg)
            {
                //フォームを最小化してタスクフォーカスをフォームから切り離す
                minimize_exe_minimize = true;
                minimize_flg = true;
            }
            else
            {
                //タスクフォーカスをフォームから切り離ししていた場合には復活させて再描画も実行する
                if (minimize_flg)
                {
                    minimize_exe_restore = true;
                    minimize_flg = false;
                }
            }
        }
        #endregion

        #region 再描画スレッド
        private static void Repaint_exe(bool flg)
        {
            // On systems whose major OS version is below 6, returns without touching Repaint_flg.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                return;
            }

            // true sets the flag only if it is not already set; false clears it.
            if (flg == true)
            {
                //最小化以外の操作がフォームに実施
                if (!Repaint_flg)
                {
                    Repaint_flg = true;
                }
            }
            else
            {
                //最小化以外の操作がフォームに実施されていない
                Repaint_flg = false;
            }
        }
        #endregion

        #endregion

    }
}
