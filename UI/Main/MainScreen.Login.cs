/*
 * Runs the program's start-up and the screens around login. Main admits one running copy, using a
 * named mutex and, on Unix, a file lock. It then sets up optional tracing and exception dialogs,
 * switches the screensaver off and runs the main form. InitializeComponentBeforeLogin builds the
 * login control and, once only, the live display. A successful button_OK_Click sets the current
 * user, builds the camera layout screen, attaches the menu bar and shows the live display. The
 * menu handlers either open modal dialogs or clear the form and put up a full-window settings
 * control, built on first use and reused afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using Microsoft.Win32;

using TALVATO.VASW50.NetworkRecorder;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.CameraLayout;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting;
using TALVATO.VASW50.NetworkRecorder.UI.TimerSetting;
using TALVATO.VASW50.NetworkRecorder.UI.UserRegistration;
using TALVATO.VASW50.NetworkRecorder.UI.Print;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

using System.Reflection;
using System.Globalization;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	public partial class Form_Main : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds a new login control each time it is called and sets the failed-attempt count back
		/// to 0. The live display, in contrast, is created only while the field is still null, so
		/// its event handlers are subscribed exactly once.
		/// </summary>
		private void InitializeComponentBeforeLogin()
		{
			// Disposes and drops a login control left from an earlier call before making a new
			// one, so the form never holds two of them.
			if (uC_Login1 != null)
			{
				uC_Login1.Dispose();
				uC_Login1 = null;
			}
			// Counts failed attempts in button_OK_Click; a new login screen starts again from 0.
			iErrorCount = 0;
			this.uC_Login1 = new TALVATO.VASW50.NetworkRecorder.UI.UserManagement.UC_Login();
			this.uC_Login1.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.uC_Login1.Location = new System.Drawing.Point(0, 0);
			this.uC_Login1.Name = "uC_Login1";
			this.uC_Login1.Size = new System.Drawing.Size(1016, 722);
			this.uC_Login1.TabIndex = 0;
			// These handlers go on the control just created, so repeated calls never subscribe
			// twice to the same button.
			this.uC_Login1.Button_OK.Click += new System.EventHandler(this.button_OK_Click);
			this.uC_Login1.Button_Exit.Click += new System.EventHandler(this.button_Exit_Click);
			// All four radios share one handler, which tells them apart by sender; Click is used,
			// so the handler runs even if the clicked radio was already selected.
			this.uC_Login1.Radio_US.Click += new System.EventHandler(this.LangRadio_CheckedChanged);
			this.uC_Login1.Radio_FR.Click += new System.EventHandler(this.LangRadio_CheckedChanged);
			this.uC_Login1.Radio_DE.Click += new System.EventHandler(this.LangRadio_CheckedChanged);
			this.uC_Login1.Radio_ES.Click += new System.EventHandler(this.LangRadio_CheckedChanged);
			
			// Only the login control is put on the form here; the live display is built below but
			// not added to the controls by this method.
			this.Controls.Add(this.uC_Login1);
			
			// The null check keeps one live display for the life of the form; subscribing its
			// handlers again would make each click run twice.
			if (null == liveDisplay21)
			{
				liveDisplay21 = new TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay.LiveDisplay2();
				this.liveDisplay21.Dock = System.Windows.Forms.DockStyle.Fill;
				liveDisplay21.CtrMenu.ButtonFullScreen.Click += new System.EventHandler(this.button_FullScreen_Click);
				this.liveDisplay21.ButtonPrint2.Click += new System.EventHandler(this.ButtonPrint2_Click);
				this.liveDisplay21.ViewportGrid.SelectionChanged += new TALVATO.VASW50.NetworkRecorder.UI.Viewport.SelectedViewportChangeEventHandler(this.viewportGrid1_SelectionChanged);
			
				// Wires the camera-controller and playback-controller requests of viewports 0 to
				// 127; UserRegistrationSetting walks the same 128 indexes.
				for(int i = 0; i < 128; i++ )
				{
					this.liveDisplay21.ViewportGrid[i].OpenCameraController += new TALVATO.VASW50.NetworkRecorder.UI.Viewport.OpenCameraControllerEventHandler(this.menu_CameraCtr_Click);
					this.liveDisplay21.ViewportGrid[i].OpenPlayRecController += new TALVATO.VASW50.NetworkRecorder.UI.Viewport.OpenPlayRecControllerEventHandler(this.menu_PlayRecCtr_Click);
				}
				this.liveDisplay21.BackColor = System.Drawing.Color.Black;
				this.liveDisplay21.Location = new System.Drawing.Point(0, 0);
				this.liveDisplay21.Name = "liveDisplay21";
				this.liveDisplay21.Size = new System.Drawing.Size(1024, 715);
				this.liveDisplay21.TabIndex = 0;
			}
		}

		/// <summary>
		/// Creates the camera layout screen only on the first successful login; later logins reuse
		/// it with its handlers already attached. menu_CamLayoutSetting_Click relies on this having
		/// run.
		/// </summary>
		private void InitializeComponentAfterLogin()
		{
			if (uC_CameraLayout1 == null)
			{
				this.uC_CameraLayout1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraLayout.UC_CameraLayout();
				//
				// uC_CameraLayout1
				//
				this.uC_CameraLayout1.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.uC_CameraLayout1.Location = new System.Drawing.Point(0, 0);
				this.uC_CameraLayout1.Name = "uC_CameraLayout1";
				this.uC_CameraLayout1.Size = new System.Drawing.Size(1024, 768);
				this.uC_CameraLayout1.TabIndex = 0;
				this.uC_CameraLayout1.ButtonSet.Click += new System.EventHandler(this.LayoutButtonSet_Click);
				this.uC_CameraLayout1.ButtonCancel.Click += new System.EventHandler(this.LayoutButtonCancel_Click);
				// The eight test buttons share BtnTest_Click, which must use the sender to know
				// which one was pressed.
				this.uC_CameraLayout1.BtnTest1.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest2.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest3.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest4.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest5.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest6.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest7.Click += new System.EventHandler(this.BtnTest_Click);
				this.uC_CameraLayout1.BtnTest8.Click += new System.EventHandler(this.BtnTest_Click);
				// The plain, blue and red alarm buttons all go to ButtonAlarm_Click; each settings
				// screen below wires its own three in the same way.
				this.uC_CameraLayout1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(this.ButtonAlarm_Click);
				this.uC_CameraLayout1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(this.ButtonAlarm_Click);
				this.uC_CameraLayout1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(this.ButtonAlarm_Click);
			}
		}

		/// <summary>
		/// ログイン: 登録ユーザー (UserManager の 10 件) の ID とパスワードが一致すればライブ表示へ
		/// </summary>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Scans user slots 0 to MaxUserCount-1 and skips empty ones. The first slot whose name
			// and password both equal the entered text wins, using case-sensitive ordinal string
			// equality. If slots 2 and 5 both match, slot 2 is used.
			TALVATO.VASW50.NetworkRecorder.UserManagement.UserManager userManager = ApplicationData.ApplicationData.UserManager;
			TALVATO.VASW50.NetworkRecorder.UserManagement.User loginUser = null;
			for (int i = 0; i < TALVATO.VASW50.NetworkRecorder.UserManagement.UserManager.MaxUserCount; i++)
			{
				TALVATO.VASW50.NetworkRecorder.UserManagement.User user = userManager[i];
				if (user != null && user.Name == uC_Login1.UserID && user.Password == uC_Login1.Password)
				{
					loginUser = user;
					break;
				}
			}
			// On a failed login the count rises, the localized error is shown and the login screen
			// stays; CurrentUser is left as it was.
			if (loginUser == null)
			{
				iErrorCount++;
				uC_Login1.ShowError(ApplicationData.ApplicationData.LocRM.GetString("Login.Error"));
				return;
			}
			// The current user is set before the screen changes, because UserRegistrationSetting
			// and the permission checks read its rights from here on.
			userManager.CurrentUser = loginUser;

			// ログイン画面は次のログオフで作り直すときに破棄される
			InitializeComponentAfterLogin();
			// The menu bar is attached only after a successful login.
			this.Menu = mainMenu1;
			// 設定メニューは「メインメニュー設定」の権限がある利用者だけ
			this.menu_Options.Enabled = loginUser.APUserAuthority.MainMenuSetup;
			ShowLiveDisplay();
			// The live menu's buttons follow the selected viewport and the rights of the user now
			// logged in, as a new selection would set them.
			liveDisplay21.viewportGrid1_SelectionChanged(this, new TALVATO.VASW50.NetworkRecorder.UI.Viewport.SelectedViewportChangeEventArgs(liveDisplay21.ViewportGrid.Selection));
		}

		/// <summary>
		/// ログイン画面の終了
		/// </summary>
		private void button_Exit_Click(object sender, System.EventArgs e)
		{
			// Closing the main form ends Application.Run in Main, which then restores the
			// screensaver setting.
			this.Close();
		}

		/// <summary>
		/// 表示言語の切替: UI カルチャを変えてメニューとログイン画面の文字列を読み直す
		/// </summary>
		private void LangRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any sender that is not the French, German or Spanish radio, Radio_US included,
			// selects "en".
			string language = "en";
			if (sender == uC_Login1.Radio_FR)
			{
				language = "fr";
			}
			else if (sender == uC_Login1.Radio_DE)
			{
				language = "de";
			}
			else if (sender == uC_Login1.Radio_ES)
			{
				language = "es";
			}
			// The UI culture must change before InitializeMenu and ReloadText, since their
			// resource lookups read it; in the other order the text would stay in the old
			// language. The choice is also saved as the default language.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
			ApplicationData.ApplicationData.OtherSettings.DefaultLanguage = language;
			ApplicationData.ApplicationData.OtherSettings.Save();
			InitializeMenu();
			uC_Login1.ReloadText();
		}

		/// <summary>
		/// 言語別のメニューバー表示を切り替える. 
		/// </summary>
		private void InitializeMenu()
		{
			// GetString without a culture argument uses the thread's current UI culture. For
			// example, after "de" is chosen each menu text comes from the German resources where
			// present, and from the neutral ones otherwise.
			System.Resources.ResourceManager resources
				= new System.Resources.ResourceManager(typeof(Form_Main));
			
			this.menu_Task_Return.Text = resources.GetString("menu_Task_Return.Text");
			this.menu_Task_Exit.Text = resources.GetString("menu_Task_Exit.Text");
			
			this.menu_File.Text = resources.GetString("menu_File.Text");
			this.menu_Backup.Text = resources.GetString("menu_Backup.Text");
			this.menu_Print.Text = resources.GetString("menu_Print.Text");
			this.menu_LogOff.Text = resources.GetString("menu_LogOff.Text");
			this.menu_Exit.Text = resources.GetString("menu_Exit.Text");
			
			this.menuItem2.Text = resources.GetString("menuItem2.Text");
			this.menu_Edit.Text = resources.GetString("menu_Edit.Text");
			
			this.menu_SearchImage.Text = resources.GetString("menu_SearchImage.Text");
			
			this.menu_View.Text = resources.GetString("menu_View.Text");
			this.menu_Normal.Text = resources.GetString("menu_Normal.Text");
			this.menu_FullScreen.Text = resources.GetString("menu_FullScreen.Text");
			this.menu_View4x4.Text = resources.GetString("menu_View4x4.Text");
			this.menu_View3x3.Text = resources.GetString("menu_View3x3.Text");
			this.menu_View2x2.Text = resources.GetString("menu_View2x2.Text");
			this.menu_View1x1.Text = resources.GetString("menu_View1x1.Text");
			
			this.menuItem15.Text = resources.GetString("menuItem15.Text");
			this.menu_CameraCtr.Text = resources.GetString("menu_CameraCtr.Text");
			this.menu_PlayRecCtr.Text = resources.GetString("menu_PlayRecCtr.Text");
			this.menu_Playback.Text = resources.GetString("menu_Playback.Text");
			
			this.menu_Playback_Live.Text = resources.GetString("menu_Playback_Live.Text");
			this.menu_Live.Text = resources.GetString("menu_Live.Text");
			this.menu_ReversePlay.Text = resources.GetString("menu_ReversePlay.Text");
			
			this.menuItem20.Text = resources.GetString("menuItem20.Text");
			this.menu_Speed1_20.Text = resources.GetString("menu_Speed1_20.Text");
			this.menu_Speed1_10.Text = resources.GetString("menu_Speed1_10.Text");
			this.menu_Speed1_5.Text = resources.GetString("menu_Speed1_5.Text");
			this.menu_Speed1_2.Text = resources.GetString("menu_Speed1_2.Text");
			this.menu_Speed1.Text = resources.GetString("menu_Speed1.Text");
			this.menu_Speed2.Text = resources.GetString("menu_Speed2.Text");
			this.menu_Speed5.Text = resources.GetString("menu_Speed5.Text");
			this.menu_Speed10.Text = resources.GetString("menu_Speed10.Text");
			this.menu_Speed20.Text = resources.GetString("menu_Speed20.Text");
			this.menu_Speed50.Text = resources.GetString("menu_Speed50.Text");
			this.menu_Speed100.Text = resources.GetString("menu_Speed100.Text");
			this.menu_Speed0_5s.Text = resources.GetString("menu_Speed0_5s.Text");
			this.menu_Pause.Text = resources.GetString("menu_Pause.Text");
			
			this.menuItem33.Text = resources.GetString("menuItem33.Text");
			this.menu_FrameSkip_Previous.Text = resources.GetString("menu_FrameSkip_Previous.Text");
			this.menu_FrameSkip_Next.Text = resources.GetString("menu_FrameSkip_Next.Text");
			this.menu_FastForward.Text = resources.GetString("menu_FastForward.Text");
			this.menu_Rewind.Text = resources.GetString("menu_Rewind.Text");
			
			this.menuItem38.Text = resources.GetString("menuItem38.Text");
			this.menu_AlarmSkip_Previous.Text = resources.GetString("menu_AlarmSkip_Previous.Text");
			this.menu_AlarmSkip_Next.Text = resources.GetString("menu_AlarmSkip_Next.Text");
			
			this.menu_Record.Text = resources.GetString("menu_Record.Text");
			this.menu_RecordAllCamera.Text = resources.GetString("menu_RecordAllCamera.Text");
			this.menu_RecordStopAllCamera.Text = resources.GetString("menu_RecordStopAllCamera.Text");
			
			this.menu_Options.Text = resources.GetString("menu_Options.Text");
			this.menu_CamSetting.Text = resources.GetString("menu_CamSetting.Text");
			this.menu_LiveSettingJpeg.Text = resources.GetString("menu_LiveSettingJpeg.Text");
			this.menu_LiveSettingH264.Text = resources.GetString("menu_LiveSettingH264.Text");
			this.menu_AudioSetting.Text = resources.GetString("menu_AudioSetting.Text");
			this.menu_CamLayoutSetting.Text = resources.GetString("menu_CamLayoutSetting.Text");
			this.menu_TimerSetting.Text = resources.GetString("menu_TimerSetting.Text");
			this.menu_AlarmSetting.Text = resources.GetString("menu_AlarmSetting.Text");
			this.menu_DeleteData.Text = resources.GetString("menu_DeleteData.Text");
			
			this.menuItem50.Text = resources.GetString("menuItem50.Text");
			this.menu_DataStorage.Text = resources.GetString("menu_DataStorage.Text");
			this.menu_Proxy.Text = resources.GetString("menu_Proxy.Text");
			this.menu_Clock.Text = resources.GetString("menu_Clock.Text");
			this.menu_UserRegistration.Text = resources.GetString("menu_UserRegistration.Text");
			this.menu_StartUp.Text = resources.GetString("menu_StartUp.Text");
			this.menu_Popup.Text = resources.GetString("menu_Popup.Text");
			this.menu_Buzzer.Text = resources.GetString("menu_Buzzer.Text");
			this.menu_Display.Text = resources.GetString("menu_Display.Text");
			
			this.menu_Version.Text = resources.GetString("menu_Version.Text");
			this.menu_WebPage.Text = resources.GetString("menu_WebPage.Text");
			this.menu_About.Text = resources.GetString("menu_About.Text");
		}

		/// <summary>
		/// The single-threaded apartment is needed by Windows Forms and its dialogs. Any exception
		/// thrown during start-up or the run is caught and ignored, so the process then just ends.
		/// </summary>
		[STAThread]
		static void Main()
		{
			try
			{
				// The mutex is created unowned and taken only by WaitOne(0) below, so whether this
				// copy holds it depends on that call alone.
				using (System.Threading.Mutex mutex = new System.Threading.Mutex(false, System.Windows.Forms.Application.ProductName))
				// Mono's named mutex is seen by its own process only: on Unix a lock on a file beside
				// the program, named after the product, is taken too, which other processes see.
				using (FileStream running = (Environment.OSVersion.Platform == PlatformID.Unix) ? new FileStream(Path.Combine(Application.StartupPath, Application.ProductName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite) : null)
				{
					// The named mutex is keyed on the product name, so a second copy fails
					// WaitOne(0) (or the lock) at once and only shows the already-running message
					// instead of opening another main window.
					if (mutex.WaitOne(0, false) && LockRunning(running))
					{
						bool bTrace = false;
						string[] args = Environment.GetCommandLineArgs();
						foreach(string str in args)
						{
							// Each argument is compared whole, the program path included. Any
							// argument equal to "trace" sends console output to log.txt in the
							// start-up folder, and that file is overwritten on each run.
							if(str.CompareTo("trace")==0)
							{
								bTrace = true;
							}
						}
						if(bTrace)
						{
							StreamWriter writer = new StreamWriter(Application.StartupPath + @"\log.txt");
							// AutoFlush makes each write reach the file at once; the synchronized
							// wrapper lets several threads write without mixing lines.
							writer.AutoFlush = true;
							TextWriter mywrite = TextWriter.Synchronized(writer);
							Console.SetOut(mywrite);
						}
						// The form is created first because the two watchers below are given it.
						Form_Main fm = new Form_Main();
						LogOut.LogOut_Start(System.Windows.Forms.Application.StartupPath + @"\Log");
						
						Performance_Watch(fm);
						Minimize_Watch(fm);
						
						CameraController.Instance.ZoomPosition_ThreadStart();
						
						// Both handlers are registered before Application.Run. Exceptions on the
						// UI thread reach Application_ThreadException, and unhandled exceptions on
						// other threads reach Application_UnhandledException.
						Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
						Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);
						
						// Must run before Application.Run, so the dialog flag is set before any
						// exception can reach ShowErrorMessage.
						LoadDynamicSettings();
						
						// Saves whether the screensaver was active, turns it off for the whole
						// run, and after the form closes writes the saved value back as 1 or 0.
						SystemParametersInfo(SPI_GETSCREENSAVE, 0, ref m_pScreenSaveActiveBefore, 0);
						SystemParametersInfo(SPI_SETSCREENSAVE , 0, 0, 0);
						Application.Run(fm);
						// 起動前のスクリーンセーバ設定に戻す
						SystemParametersInfo(SPI_SETSCREENSAVE, m_pScreenSaveActiveBefore ? 1 : 0, 0, 0);
					}
					else
					{
						// Takes the two-letter language of the current culture, such as "fr" from
						// "fr-FR", so the already-running message follows the system language.
						string culture = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
						// Under LANG=C the current culture is the invariant one, whose "iv" names no
						// culture (CultureNotFoundException): the UI culture is then left as it is.
						if (!System.Globalization.CultureInfo.CurrentCulture.Equals(System.Globalization.CultureInfo.InvariantCulture))
							Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);

						// Load
						Assembly myAssembly = Assembly.GetExecutingAssembly();
						// The message comes from the "ProtoTypeMain.Lang" resources in this
						// assembly, not from the form's resources.
						System.Resources.ResourceManager MainLang_resources = new System.Resources.ResourceManager("ProtoTypeMain.Lang", myAssembly);

						MessageBox.Show(MainLang_resources.GetString("AlreadyRunning"));
					}
					
					// Keeps the mutex reachable until this point, so it is held for the whole run.
					GC.KeepAlive(mutex);
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Locks the first byte of the file for this process; false when another process holds it.
		/// Without a file (Windows) the mutex alone decides.
		/// </summary>
		private static bool LockRunning(FileStream running)
		{
			try
			{
				if (running != null)
				{
					// Lock throws IOException when another process already holds byte 0. The
					// stream stays open inside Main's using, so the lock lasts until the program
					// leaves that block.
					running.Lock(0, 1);
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Handling this event replaces the default Windows Forms error dialog, so UI-thread
		/// exceptions appear only through ShowErrorMessage.
		/// </summary>
		public static  void Application_ThreadException(Object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ShowErrorMessage(e.Exception, "Application_ThreadException");
		}
		public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject may be an object that is not an Exception; nothing is shown then.
			Exception err = e.ExceptionObject as Exception;
			if (err != null)
			{
				ShowErrorMessage(err, "Application_UnhandledException");
			}
		}
		public static void ShowErrorMessage(Exception ex, string extraMessage)
		{
			// With the flag off, both handlers show nothing at all. The text combines the label,
			// the message and the stack trace.
			if (EnableUnhandledExceptionDialog)
			{
				MessageBox.Show(extraMessage + " \n----------------\n\n[error]\n" + ex.Message + "\n\n[trace]\n" + ex.StackTrace);
			}
		}
		
		private static void LoadDynamicSettings()
		{
			// GetValue throws when the key is missing or is not a bool; the catch leaves
			// EnableUnhandledExceptionDialog as it was.
			System.Configuration.AppSettingsReader reader = new System.Configuration.AppSettingsReader();
			try
			{
				EnableUnhandledExceptionDialog = (bool)reader.GetValue("EnableUnhandledExceptionDialog", typeof(bool));
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// タイマー
		/// </summary>
		private void menu_TimerSetting_Click(object sender, System.EventArgs e)
		{
			// Each option dialog follows one pattern: it is shown modally, the call blocks until
			// it closes, and then it is disposed, since a form shown by ShowDialog is not disposed
			// when it closes.
			TimerSetting.TimerSetting settingTimeForm = new TimerSetting.TimerSetting();
			settingTimeForm.ShowDialog(this);
			settingTimeForm.Dispose();
		}
		/// <summary>
		/// データストレージ
		/// </summary>
		private void menu_DataStorage_Click(object sender, System.EventArgs e)
		{
			DataStorage dataStorageForm = new DataStorage();
			dataStorageForm.ShowDialog(this);
			dataStorageForm.Dispose();
		}
		/// <summary>
		/// プロキシ
		/// </summary>
		private void menu_Proxy_Click(object sender, System.EventArgs e)
		{
			Proxy innProxyForm = new Proxy();
			innProxyForm.ShowDialog(this);
			innProxyForm.Dispose();
		}
		/// <summary>
		/// クロック
		/// </summary>
		private void menu_Clock_Click(object sender, System.EventArgs e)
		{
			// The clock dialog is given the form's timesync object.
			Clock clockForm = new Clock(timesync);
			clockForm.ShowDialog(this);
			clockForm.Dispose();
		}
		/// <summary>
		/// ユーザ登録
		/// </summary>
		private void menu_UserRegistration_Click(object sender, System.EventArgs e)
		{
			// The callback is attached only while the dialog is open. Removing it with a new
			// delegate works because delegates with the same target and method are equal.
			UserRegistrationForm.Instance.UserRegistrationSetting += new UserRegistrationSettingEventHandler(UserRegistrationSetting);
			UserRegistrationForm.Instance.ShowDialog(this);
			UserRegistrationForm.Instance.UserRegistrationSetting -= new UserRegistrationSettingEventHandler(UserRegistrationSetting);
			UserRegistrationForm.Instance.Dispose();
			
			// IndexOf returns -1 unless the live display is the screen now on the form, so the
			// refresh runs only when it is visible.
			if(this.Controls.IndexOf(liveDisplay21) != -1)
			{
				this.liveDisplay21.CtrMenu.Refresh();
				this.liveDisplay21.ViewportGrid.Refresh();
			}
		}
		/// <summary>
		/// ユーザー登録の際のコールバック関数
		/// </summary>
		private void UserRegistrationSetting()
		{
			// Goes through viewports 0 to 127. A viewport in playback is returned to live view if
			// the current user, after the edit, no longer has playback rights for that viewport's
			// camera.
			for (int i = 0; i < 128;i++ )
			{
				if (this.liveDisplay21.ViewportGrid[i].State == LayoutManagement.VideoSelectorState.PlaybackView
					&& !ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Playback[this.liveDisplay21.ViewportGrid[i].CameraID])
				{
					//再生しているがユーザーに再生の権限が無いのでライブ静止画に戻す
					this.liveDisplay21.ViewportGrid[i].ReturnToLiveView();
				}
			}
			//現在の音声最大に設定
			if (this.Controls.IndexOf(liveDisplay21) != -1)
			{
				// The sound buttons are reset only when the live display is shown and a viewport
				// is selected.
				if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
				{
					LiveDisplay2.Instance.CtrMenu.SetSoundButtonSelection();
				}
			}
		}
		/// <summary>
		/// 起動設定
		/// </summary>
		private void menu_StartUp_Click(object sender, System.EventArgs e)
		{
			StartUp startUpForm = new StartUp();
			startUpForm.ShowDialog(this);
			startUpForm.Dispose();
		}
		/// <summary>
		/// ポップアップ
		/// </summary>
		private void menu_Popup_Click(object sender, System.EventArgs e)
		{
			Popup popupForm = new Popup();
			popupForm.ShowDialog(this);
			popupForm.Dispose();
		}
		/// <summary>
		/// ブザー
		/// </summary>
		private void menu_Buzzer_Click(object sender, System.EventArgs e)
		{
			Buzzer buzzerForm = new Buzzer();
			buzzerForm.ShowDialog(this);
			buzzerForm.Dispose();
		}
		/// <summary>
		/// ディスプレイ
		/// </summary>
		private void menu_Display_Click(object sender, System.EventArgs e)
		{
			// The display dialog is given the live display, which it can act on directly.
			Display displayForm = new Display(liveDisplay21);
			displayForm.ShowDialog(this);
			displayForm.Dispose();
		}
		/// <summary>
		/// カメラ配置設定
		/// </summary>
		private void menu_CamLayoutSetting_Click(object sender, System.EventArgs e)
		{
			// Each full-window settings screen starts this way: when CheckValueChanges returns
			// false, nothing changes. Otherwise the View, Edit and Playback menus are disabled,
			// the form's controls are cleared and menuDispose runs.
			if (!CheckValueChanges())
			{
				return;
			}
			menu_View.Enabled = false;
			menu_Edit.Enabled = false;
			menu_Playback.Enabled = false;
			
			// Controls.Clear removes the current screen without disposing it, so the live display
			// and the other screens survive for reuse.
			this.Controls.Clear();
			menuDispose();
			// uC_CameraLayout1 exists only after InitializeComponentAfterLogin, that is, after a
			// successful login.
			this.Controls.Add(this.uC_CameraLayout1);
			uC_CameraLayout1.setCameraState();
			uC_CameraLayout1.resetListView();
			
			menu_Print.Enabled = false;
			
			this.Activate();
		}
		/// <summary>
		/// カメラ設定
		/// </summary>
		private void menu_CamSetting_Click(object sender, System.EventArgs e)
		{
			if (!CheckValueChanges())
			{
				return;
			}
			menu_View.Enabled = false;
			menu_Edit.Enabled = false;
			menu_Playback.Enabled = false;
			
			this.Controls.Clear();
			menuDispose();
			// The camera settings screen is built and wired on first use only, and ReloadText runs
			// only then. When ProductFlag is false, just the plain alarm button is disabled; the
			// blue and red ones stay enabled.
			if (uC_CameraSettingNewDisplay1 == null)
			{
				this.uC_CameraSettingNewDisplay1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingNewDisplay();
				//
				// uC_CameraSettingNewDisplay1
				//
				this.uC_CameraSettingNewDisplay1.BackColor = System.Drawing.Color.Black;
				this.uC_CameraSettingNewDisplay1.Location = new System.Drawing.Point(0, 0);
				this.uC_CameraSettingNewDisplay1.Name = "uC_CameraSettingNewDisplay1";
				this.uC_CameraSettingNewDisplay1.Size = new System.Drawing.Size(1024, 768);
				this.uC_CameraSettingNewDisplay1.TabIndex = 2;
				this.uC_CameraSettingNewDisplay1.ButtonClose.Click += new System.EventHandler(CameraSettingNew_ButtonClose_Click);
				this.uC_CameraSettingNewDisplay1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingNewDisplay1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingNewDisplay1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(ButtonAlarm_Click);
				uC_CameraSettingNewDisplay1.ReloadText();
				if(!ApplicationData.ApplicationData.OtherSettings.ProductFlag)
				{
					this.uC_CameraSettingNewDisplay1.CtrBaseMenu.ButtonAlarm.Enabled = false;
				}
			}
			// SetState is cleared and the settings are reloaded each time the screen is shown, so
			// it reflects the current values and not those from its last visit.
			uC_CameraSettingNewDisplay1.CtrCameraSetting.SetState = false;
			this.Controls.Add(this.uC_CameraSettingNewDisplay1);
			menu_Print.Enabled = false;
			uC_CameraSettingNewDisplay1.CtrCameraSetting.ReloadCameraSetting();
			
			this.Activate();
		}

		/// <summary>
		/// Same steps as camera settings, for the JPEG live settings screen; it is built once and
		/// reloaded on each visit.
		/// </summary>
		private void menu_LiveSettingJpeg_Click(object sender, System.EventArgs e)
		{
			if (!CheckValueChanges())
			{
				return;
			}
			menu_View.Enabled = false;
			menu_Edit.Enabled = false;
			menu_Playback.Enabled = false;
			
			this.Controls.Clear();
			menuDispose();
			if (uC_CameraSettingJpegDisplay1 == null)
			{
				this.uC_CameraSettingJpegDisplay1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingJpegDisplay();
				//
				// uC_CameraSettingJpegDisplay1
				//
				this.uC_CameraSettingJpegDisplay1.BackColor = System.Drawing.Color.Black;
				this.uC_CameraSettingJpegDisplay1.Location = new System.Drawing.Point(0, 0);
				this.uC_CameraSettingJpegDisplay1.Name = "uC_CameraSettingJpegDisplay1";
				this.uC_CameraSettingJpegDisplay1.Size = new System.Drawing.Size(1024, 768);
				this.uC_CameraSettingJpegDisplay1.TabIndex = 2;
				this.uC_CameraSettingJpegDisplay1.ButtonClose.Click += new System.EventHandler(CameraSettingJpeg_ButtonClose_Click);
				this.uC_CameraSettingJpegDisplay1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingJpegDisplay1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingJpegDisplay1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(ButtonAlarm_Click);
				uC_CameraSettingJpegDisplay1.ReloadText();
				if(!ApplicationData.ApplicationData.OtherSettings.ProductFlag)
				{
					this.uC_CameraSettingJpegDisplay1.CtrBaseMenu.ButtonAlarm.Enabled = false;
				}
			}
			uC_CameraSettingJpegDisplay1.CtrCameraSetting.SetState = false;
			this.Controls.Add(this.uC_CameraSettingJpegDisplay1);
			menu_Print.Enabled = false;
			uC_CameraSettingJpegDisplay1.CtrCameraSetting.ReloadCameraSetting();
			
			this.Activate();
		}

		/// <summary>
		/// Same steps, for the H.264 live settings screen with its own control and close handler.
		/// </summary>
		private void menu_LiveSettingH264_Click(object sender, System.EventArgs e)
		{
			if (!CheckValueChanges())
			{
				return;
			}
			menu_View.Enabled = false;
			menu_Edit.Enabled = false;
			menu_Playback.Enabled = false;
			
			this.Controls.Clear();
			menuDispose();
			if (uC_CameraSettingH264Display1 == null)
			{
				this.uC_CameraSettingH264Display1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_CameraSettingH264Display();
				//
				// uC_CameraSettingH264Display1
				//
				this.uC_CameraSettingH264Display1.BackColor = System.Drawing.Color.Black;
				this.uC_CameraSettingH264Display1.Location = new System.Drawing.Point(0, 0);
				this.uC_CameraSettingH264Display1.Name = "uC_CameraSettingH264Display1";
				this.uC_CameraSettingH264Display1.Size = new System.Drawing.Size(1024, 768);
				this.uC_CameraSettingH264Display1.TabIndex = 2;
				this.uC_CameraSettingH264Display1.ButtonClose.Click += new System.EventHandler(CameraSettingH264_ButtonClose_Click);
				this.uC_CameraSettingH264Display1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingH264Display1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_CameraSettingH264Display1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(ButtonAlarm_Click);
				uC_CameraSettingH264Display1.ReloadText();
				if(!ApplicationData.ApplicationData.OtherSettings.ProductFlag)
				{
					this.uC_CameraSettingH264Display1.CtrBaseMenu.ButtonAlarm.Enabled = false;
				}
			}
			uC_CameraSettingH264Display1.CtrCameraSetting.SetState = false;
			this.Controls.Add(this.uC_CameraSettingH264Display1);
			menu_Print.Enabled = false;
			uC_CameraSettingH264Display1.CtrCameraSetting.ReloadCameraSetting();
			
			this.Activate();
		}

		/// <summary>
		/// Same steps, for the audio settings screen; on each visit it reloads the audio settings
		/// rather than the camera settings.
		/// </summary>
		private void menu_AudioSetting_Click(object sender, System.EventArgs e)
		{
			if (!CheckValueChanges())
			{
				return;
			}
			menu_View.Enabled = false;
			menu_Edit.Enabled = false;
			menu_Playback.Enabled = false;
			
			this.Controls.Clear();
			menuDispose();
			if (uC_AudioSettingDisplay1 == null)
			{
				this.uC_AudioSettingDisplay1 = new TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.UC_AudioSettingDisplay();
				//
				// uC_AudioSettingDisplay1
				//
				this.uC_AudioSettingDisplay1.BackColor = System.Drawing.Color.Black;
				this.uC_AudioSettingDisplay1.Location = new System.Drawing.Point(0, 0);
				this.uC_AudioSettingDisplay1.Name = "uC_AudioSettingDisplay1";
				this.uC_AudioSettingDisplay1.Size = new System.Drawing.Size(1024, 768);
				this.uC_AudioSettingDisplay1.TabIndex = 2;
				this.uC_AudioSettingDisplay1.ButtonClose.Click += new System.EventHandler(AudioSetting_ButtonClose_Click);
				this.uC_AudioSettingDisplay1.CtrBaseMenu.ButtonAlarm.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_AudioSettingDisplay1.CtrBaseMenu.ButtonAlarmBlue.Click += new System.EventHandler(ButtonAlarm_Click);
				this.uC_AudioSettingDisplay1.CtrBaseMenu.ButtonAlarmRed.Click += new System.EventHandler(ButtonAlarm_Click);
				uC_AudioSettingDisplay1.ReloadText();
				if(!ApplicationData.ApplicationData.OtherSettings.ProductFlag)
				{
					this.uC_AudioSettingDisplay1.CtrBaseMenu.ButtonAlarm.Enabled = false;
				}
			}
			uC_AudioSettingDisplay1.CtrCameraSetting.SetState = false;
			this.Controls.Add(this.uC_AudioSettingDisplay1);
			menu_Print.Enabled = false;
			uC_AudioSettingDisplay1.CtrCameraSetting.ReloadAudioSetting();
			
			this.Activate();
		}
	}
}
