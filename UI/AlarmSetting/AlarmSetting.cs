/*
 * Shows an alarm settings grid with one PreAlarmSetting row for each enabled camera slot, fills
 * the rows from the saved alarm settings, and lets the user copy, paste, reload from the cameras
 * or send changes to them. Set All and Reload each queue a thread-pool worker that walks the
 * slots, talks to each camera through CameraManager and rebuilds rows on the UI thread with
 * Invoke. Meanwhile the UI thread waits in a modal Sending or Reading dialog, which the worker
 * closes with ok_close. Cancel on that dialog sets a lock-guarded flag that the worker checks
 * before each camera. CheckValueChange runs on Close and offers to apply, discard or stay.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.Recording;


namespace TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting
{
	public class AlarmSetting : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button PasteAllButton;
		private System.Windows.Forms.Button PasteButton;
		private System.Windows.Forms.Button CopyButton;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button SetAllButton;
		private System.Windows.Forms.Button ReloadButton;
		private System.Windows.Forms.Button ViewCameraButton;
		private System.Windows.Forms.Button BrowserButton;
		/// <summary>
		/// Rows are indexed by camera slot from 0 to 127. Slots with a disabled camera have no row,
		/// which is why every loop checks Enabled before touching myUserControl.
		/// </summary>
		private const int MAX_CAM = 128;
		/// <summary>
		/// True after CheckValueChange or the Set All front half has stopped the close: a nested
		/// call, a Cancel answer, a row that fails validation, or a cancelled send. It is reset to
		/// false at the start of each accepted CheckValueChange call.
		/// </summary>
		public bool CloseCancel
		{
			get { return m_CloseCancel; }
		}
		private bool m_CloseCancel;

		/// <summary>
		/// Exposes button5, whose click runs CheckValueChange and leaves the outcome in
		/// CloseCancel.
		/// </summary>
		public System.Windows.Forms.Button ButtonClose
		{
			get { return button5; }
		}
		/// <summary>
		/// The worker threads read these rows directly through askEnabledSetButton, retEnabled and
		/// enabledSetButton. Only the row rebuild after a camera read goes through Invoke.
		/// </summary>
		private PreAlarmSetting[] myUserControl = new PreAlarmSetting[MAX_CAM];

		//----------------------------------------------
		// SetAllボタンの多重起動処理防止用（2005.08.29）
		private volatile bool bSetAllStatus;
		/// <summary>
		/// The UI thread sets bSetAllStatus under this lock when the Sending dialog is cancelled,
		/// and SetAllButton_Click_Back reads it under the same lock once per camera. The worker
		/// resets the flag to false when it starts, so a cancel affects only the run that is in
		/// progress.
		/// </summary>
		private object m_lock_SetAllStatus = new Object();
		//----------------------------------------------

		//----------------------------------------------
		// Reloadボタンの多重起動処理防止用（2005.08.29）
		private volatile bool bReloadStatus;
		/// <summary>
		/// Same cancel pattern as the Set All flag, shared by ReloadButton_Click on the UI thread
		/// and ReloadStart on the worker.
		/// </summary>
		private object m_lock_ReloadStatus = new Object();
		//----------------------------------------------

		private bool m_bClose = false;

		/// <summary>
		/// Last accepted state of the header checkbox1. A successful Yes in CheckValueChange stores
		/// it, and both the No path and ReloadCameraSetting restore checkbox1 from it while
		/// m_bClose suppresses row propagation.
		/// </summary>
		private bool m_AllCheck = false;

		private System.ComponentModel.Container components = null;
		//---------------------------------------
		int nIndex = 0;
		//---------------------------------------
		int hoge = 0;
		/// <summary>
		/// Holds one row's values from Copy until Paste or Paste All. Rows fill and read it by ref
		/// through copyRow and pasteRow.
		/// </summary>
		AlarmSettingBuffer buf = new AlarmSettingBuffer();

		/// <summary>
		/// Entry counter for CheckValueChange. It is changed only through Interlocked, so a nested
		/// call sees a value above 1.
		/// </summary>
		private int m_nEntryCount = 0;
		/// <summary>
		/// Modal progress dialogs for the current run. They are volatile because the worker thread
		/// reads them after the UI thread assigns them, and the worker closes them with ok_close.
		/// </summary>
		private volatile Reading reading = null;
		private volatile Sending sending = null;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox checkBox_AlarmRecAudio;

		public AlarmSetting()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			myInitializeComponent();

			// Rows must exist before enabledSetButton and GetAlarmProperty run, so
			// myInitializeComponent comes first.
			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
					myUserControl[i].enabledSetButton();
			}
			// Loads the saved alarm settings into the rows after their Set buttons have been
			// turned off.
			GetAlarmProperty();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void ClickSetButton(Object sender)
		{
		}

		/// <summary>
		/// The result of SetAllButton_Click_Front matters only to CheckValueChange, which calls the
		/// same method when the user answers Yes.
		/// </summary>
		private void SetAllButton_Click(object sender, System.EventArgs e)
		{
			if (SetAllButton_Click_Front() == false)	return;
		}

		/// <summary>
		/// Runs on the UI thread in three stages. First it validates each changed row and writes it
		/// into the alarm settings, then it sends the settings on a worker while the Sending dialog
		/// is modal, and last it reports cameras not in Normal status and each row's result
		/// message. Returns false when a close should be cancelled, and true otherwise, including
		/// when no row had changed.
		/// </summary>
		private bool SetAllButton_Click_Front()
		{
			int i;
			string strErr="";

			//---変更した項目が一つもない場合の対応-------
			for (i=0; i<MAX_CAM; i++)
			{
				// This first pass only looks for a pending change. It breaks at the first enabled
				// row whose Set button is on. When the test reaches slot MAX_CAM-1 without such a
				// row, Set All is switched off and the method returns true without sending
				// anything.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if (myUserControl[i].askEnabledSetButton() == true)
						break;
					if (i == MAX_CAM-1)	// 全てOFFの場合
					{
						// 変更がなかったので、SetAllボタンをOFFにする
						enabledSetAllButton();
						return true;
					}
				}
			}
			// Only rows with their Set button on are written back, so rows without a pending
			// change keep their stored settings.
			for (i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					if (myUserControl[i].askEnabledSetButton() == true)
					{
						if (myUserControl[i].retEnabled()==true)
						{
							if(
								ApplicationData.ApplicationData.CameraManager[i].Enabled == false
								)
							{
								MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("AlarmSetting.CameraEnable"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								m_CloseCancel = true;

								// Settings are saved even on this early return, before the close
								// is cancelled.
								ApplicationData.ApplicationData.AlarmRecorderManager.Save();

								return false;
							}
						
							// A checked row whose values fail setAlarmProperty cancels the close
							// and stops before anything is sent.
							if(
								myUserControl[i].setAlarmProperty(i)==false
								)
							{
								m_CloseCancel = true;

								ApplicationData.ApplicationData.AlarmRecorderManager.Save();

								return false;
							}
						}
						else
						{
							// An unchecked row still has its values written back. The result is
							// not checked.
							myUserControl[i].setAlarmProperty(i);
						}
					}
				}
			}

			sending = new Sending();
			// The worker is queued before the modal dialog opens, and it closes that dialog
			// through sending.ok_close() when it finishes. So sending must be assigned before the
			// queue call.
			ThreadPool.QueueUserWorkItem(new WaitCallback(AlarmSetAll),true);

			//----------SetAll通信中画面を開く-----------
			// モーダルにダイアログを表示する
			if (sending.ShowDialog(this) == DialogResult.Cancel)
			{
				Object temp;
				// Cancel only raises a flag. The worker reads it before each camera, so a camera
				// already being written finishes and the remaining cameras are skipped.
				Monitor.Enter(temp = m_lock_SetAllStatus);
				try
				{
					bSetAllStatus = true;
				}
				finally
				{
					Monitor.Exit(temp);
				}
				// After a cancel the error and result dialogs are skipped, and false tells a
				// closing caller to stay open.
				return false;
			}
			//-------------------------------------------

			//---------------エラー処理画面表示--------------
			for(i=0; i<MAX_CAM; i++)
			{
				// At most one ErrorResult dialog is shown, because the loop breaks after the first
				// enabled camera whose status is not Normal.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.Normal)
					{
						ErrorResult error = new ErrorResult();
						// モーダルにダイアログを表示する
						error.ShowDialog(this);
						break;
					}
				}
			}
			//-----------------------------------------------
			
			//--------------異常終了画面表示-----------------
			for (i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus == ConnectionStatus.Normal)
					{
						// Result messages are shown only for cameras still in Normal status. Every
						// enabled row's difference marks are cleared either way.
						strErr = myUserControl[i].CreateInfoMessage();

						// An empty message from CreateInfoMessage means there is nothing to report
						// for that row, so no box is shown.
						if (strErr.CompareTo("") != 0)
							MessageBox.Show(this, strErr, "Network Recorder", MessageBoxButtons.OK);
					}
					myUserControl[i].ClearDifferentContents();
				}
			}
			//-----------------------------------------------
			return true;
		}

		/// <summary>
		/// Thread-pool entry point for Set All. If the back half throws, the dialog is closed here
		/// so that ShowDialog in the front half returns.
		/// </summary>
		private void AlarmSetAll(object obj)
		{
			try
			{
				SetAllButton_Click_Back();
			}
			catch (Exception)
			{
				// セーブ中のエラーは常にスルーする。
				sending.ok_close();
			}
		}

		/// <summary>
		/// Runs on the worker thread. For each enabled slot it checks the cancel flag. For a row
		/// whose Set button is on, it writes either the full settings (checked row) or only the
		/// alarm-invalid settings (unchecked row), reads the camera back and refreshes the row on
		/// the UI thread. A failed write skips the read-back, but the row's Set button is still
		/// turned off. Always returns true.
		/// </summary>
		private bool SetAllButton_Click_Back()
		{

			int i;
			bool bTemp;

			//----------多重起動処理防止用（2005.08.30）--------------
			bSetAllStatus = false;
			//---------------------------------------------------------
			for (i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					//----------多重起動処理防止用（2005.08.30）--------------
					Object temp;
					// The flag is read under the same lock the UI thread uses to set it, once per
					// camera.
					Monitor.Enter(temp = m_lock_SetAllStatus);
					try
					{
						bTemp = bSetAllStatus;
					}
					finally
					{
						Monitor.Exit(temp);
					}
					//---------------------------------------------------------
					if (!bTemp)
					{
						if (myUserControl[i].askEnabledSetButton() == true)
						{
							try
							{
								// If the camera is no longer enabled at this point, the slot only
								// waits 100 ms and sends nothing.
								if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
								{
									bool bChanged = false;

									// The row's checked state is captured before the reload,
									// because the reload overwrites the row from camera data. It
									// is restored afterwards with EnabledSet(true).
									if (myUserControl[i].retEnabled()==true)
										bChanged = true;

									if (myUserControl[i].retEnabled()==true)
									{
										// A checked row sends its full settings. An unchecked row
										// sends only the alarm-invalid settings in the else
										// branch.
										if (ApplicationData.ApplicationData.CameraManager[i].SaveSettingsToCamera())
										{
											// After a successful write the settings are read back
											// and the row is refreshed from them. The 500 ms pause
											// comes before CheckDifferentContents compares the
											// result.
											ApplicationData.ApplicationData.CameraManager[i].LoadSettingsFromCamera();
											Thread.Sleep(500);
											// Invoke blocks the worker until the UI thread has
											// finished with the row. CheckDifferentContents runs
											// first, then ReloadCameraSettingOne fills the row
											// from the read-back camera data, and setAlarmProperty
											// writes those values into the alarm settings.
											this.Invoke(new MethodInvoker(delegate
											{
												myUserControl[i].CheckDifferentContents();
												ReloadCameraSettingOne(i);
												myUserControl[i].setAlarmProperty(i);
												if (bChanged)
													myUserControl[i].EnabledSet(true);
												myUserControl[i].SetAudioSupportedItemsEnabled();// 音声録音コントロールの有効･無効を設定する。
											}));
										}
									}
									else
									{
										// Unchecked rows go through the same read-back and refresh
										// steps, but only after
										// SaveAlarmInvaliditySettingsToCamera succeeds.
										if (ApplicationData.ApplicationData.CameraManager[i].SaveAlarmInvaliditySettingsToCamera())
										{
											ApplicationData.ApplicationData.CameraManager[i].LoadSettingsFromCamera();
											Thread.Sleep(500);
											this.Invoke(new MethodInvoker(delegate
											{
												myUserControl[i].CheckDifferentContents();
												ReloadCameraSettingOne(i);
												myUserControl[i].setAlarmProperty(i);
												if (bChanged)
													myUserControl[i].EnabledSet(true);
												myUserControl[i].SetAudioSupportedItemsEnabled();// 音声録音コントロールの有効･無効を設定する。
											}));
										}
									}
								}
								else
								{
									Thread.Sleep(100);
								}
							}
							catch (Exception)
							{
								// レコーダの再接続動作のため、必要な手順
							}
							finally
							{
								// This runs in finally, so the row's Set button is turned off even
								// when the write or reload throws.
								myUserControl[i].enabledSetButton();
							}
						}
					}
				}
			}

			// These steps run only after every camera has been handled or skipped. The dialog
			// closes last, so the UI thread resumes only once the save has finished.
			this.Invoke(new MethodInvoker(enabledSetAllButton));
			ApplicationData.ApplicationData.AlarmRecorderManager.Save();

			sending.ok_close();
			
			return true;
		}

		/// <summary>
		/// Touches only enabled slots, because other slots have no row. Nothing is sent to or read
		/// from the cameras here.
		/// </summary>
		public void GetAlarmProperty()
		{
			//設定ファイル、カメラ設定ファイルから、アラーム設定を読み込み、画面に反映させる
			int index;
			
			for (index=0; index<MAX_CAM; index++)
			{
				if (ApplicationData.ApplicationData.CameraManager[index].Enabled)
				{
					GetAlarmPropertyOne(index);
				}
			}
		}

		private void GetAlarmPropertyOne(int index)
		{
			myUserControl[index].CheckEnabled = ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.Enabled;
			myUserControl[index].AlarmArea = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.AlarmArea;

			// SetComboBox2 is called after AlarmArea is set and before the duration, and
			// SetComboBox5 after it. The combos are rebuilt in the same order the values depend on
			// each other.
			myUserControl[index].SetComboBox2();
			
			// The duration source depends on AlarmArea: 0 uses AlarmDurationPC, 10 uses PreAlarm,
			// and any other value uses AlarmDurationNotPC.
			if (myUserControl[index].AlarmArea == 0)
			{
				myUserControl[index].AlarmDuration = (int)ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.AlarmDurationPC;
			}
			else if (myUserControl[index].AlarmArea == 10)
			{
				myUserControl[index].AlarmDuration = ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.PreAlarm;
			}
			else
			{
				myUserControl[index].AlarmDuration = (int)ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.AlarmDurationNotPC;
			}

			myUserControl[index].SetComboBox5();

			// The PAL resolution field is used only for ImageMode.PAL. Every other mode, NTSC
			// included, takes the NTSC field.
			if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.PAL)
			{
				myUserControl[index].Resolution = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.ResolutionPAL;
			}
			else
			{
				myUserControl[index].Resolution = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.ResolutionNTSC;
			}
			myUserControl[index].SetComboBox3();			
			myUserControl[index].SetComboBox3_Resolution();
			
			if (myUserControl[index].AlarmArea == 0)
			{
				// The rate is set only for PAL or NTSC. Any other image mode leaves the row's
				// current rate as it is.
				if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.PAL)
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RatePC_PAL;
				}
				else if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.NTSC)
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RatePC_NTSC;
				}
			}
			else
			{
				if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.PAL)
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RateNotPC_PAL;
				}
				else if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.NTSC)
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RateNotPC_NTSC;
				}
			}
			myUserControl[index].Quality = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.Quality;
			myUserControl[index].EnableAudioAlarmRec = ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.EnableAudioAlarmRec;
		}
		//---------------------------------------

		public void ValidSetAllButton()
		{
			float size;
			// German gets 8.25 pt and every other culture 9.75 pt. Bold marks Set All as having
			// pending changes.
			string culName = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

			if (culName == "de")
				size = 8.25f;
			else
				size = 9.75f;
			
			Font font = new Font("Arial", size, FontStyle.Bold);

			this.SetAllButton.Font = font;
			
			this.SetAllButton.Enabled = true;
		}

		/// <summary>
		/// Counterpart of ValidSetAllButton and uses the same culture-based size. It runs directly
		/// when nothing has changed or after a discard, and through Invoke at the end of each Set
		/// All or Reload worker.
		/// </summary>
		public void enabledSetAllButton()
		{
			float size;
			string culName = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
		
			// Set All is turned off only when no enabled row still has its Set button on.
			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if (myUserControl[i].askEnabledSetButton() == true)
					{
						return ;
					}
				}
		  	}

			if (culName == "de")
				size = 8.25f;
			else
				size = 9.75f;

			((Control)SetAllButton).Font = new Font("Arial", size, FontStyle.Regular);
			((Control)SetAllButton).Enabled = false;
		}

		/// <summary>
		/// Existing rows are disposed and the panel is cleared before new rows are added. Rows are
		/// stacked by enabled-row count and not by slot, so the third enabled camera sits at 2 ×
		/// row height.
		/// </summary>
		private void myInitializeComponent()
		{
			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					if (myUserControl[i] != null)
						//リソースを解放
						((System.ComponentModel.Component)myUserControl[i]).Dispose();
				}
			}

			//コンポーネントを配置する前にコレクションをクリアする必要がある
			this.panel1.Controls.Clear();	
			//アラーム設定
			int count = 0;
			for (int i = 0; i < MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					//個のアラーム設定の作成
					myUserControl[i] = new PreAlarmSetting(i);
					//登録
					this.panel1.Controls.Add(this.myUserControl[i]);
					//位置
					myUserControl[i].Location = new System.Drawing.Point(0, count *myUserControl[i].Size.Height);
					//名前
					myUserControl[i].Name = "userControl" + (i+1);
					//サイズ
					myUserControl[i].Size = new System.Drawing.Size(myUserControl[i].Size.Width, myUserControl[i].Size.Height);
					//タブインデクス
					myUserControl[i].TabIndex = i;

					//カメラ番号をカメラ設定から取ってきて、制御オブジェクトに反映する
					int moji = ApplicationData.ApplicationData.CameraManager[i].ID;
					moji ++; 
					myUserControl[i].CameraNo = String.Format("{0:D3}", moji);
					//カメラタイトルをカメラ設定から取ってきて、制御オブジェクトに反映する
					myUserControl[i].CameraTitle = ApplicationData.ApplicationData.CameraManager[i].Title;
					//カメラ接続設定の取得を行った行数のみ、要素を追加する
					count ++;
				}
			}

		}

		//===================================================
		//リロードテキスト処理
		//===================================================
		public void ReloadText()
		{
			Single size;

			// font is the localized font family name. Reload, View Camera, Paste All and the bold
			// Set All font use it. For German, French and Spanish, Set All is fixed to Arial
			// Narrow instead.
			string font = ApplicationData.ApplicationData.LocRM.GetString("Font");

			//タイトル
			this.label1.Text = ApplicationData.ApplicationData.LocRM.GetString("AlarmSetting.AlarmSetting");

			//項目
			this.label2.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CAMNo");
			this.label3.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle");
			this.label4.Text = ApplicationData.ApplicationData.LocRM.GetString("AlarmSetting.Alarmarea");
			this.label5.Text = ApplicationData.ApplicationData.LocRM.GetString("AlarmSetting.AlarmDuration");
			this.label6.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Rate");
			this.label7.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Quality");
			this.label8.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Resolution");
			this.label10.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio");

			// Each for(;;) runs exactly once, and break skips to the end. For example, "es" gives
			// 8.0; any other culture keeps the button's current size.
			for( ; ; )
			{
				{
					string temp = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
					if (temp != null)
					{
						temp = String.Intern(temp);

						if (temp == "es")
						{
							size = 8.0f;
							break;
						}
					}

					// With no culture match only the family and weight change. The point size
					// stays as it was.
					size = this.ReloadButton.Font.SizeInPoints;
				}
				break;
			}
			this.ReloadButton.Font = new Font(font, size, FontStyle.Bold);

			this.ReloadButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Reload");

			
			// Resulting View Camera sizes are de 8.0, fr 8.25, en 9.0, and 9.75 for any other
			// culture, ja included.
			for( ; ; )
			{
				{
					string temp = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
					if (temp != null)
					{
						temp = String.Intern(temp);
						if (temp == "de")
						{
							size = 8.0f;
							break;
						}
						else if (temp == "fr")
						{
							size = 8.25f;
							break;
						}
						else if (temp == "en")
						{
							size = 9.0f;
							break;
						}
					}

					size = 9.75f;
				}
				break;
			}
			this.ViewCameraButton.Font = new Font(font, size, FontStyle.Bold);

			this.ViewCameraButton.Text = ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.ViewCamera");

			for( ; ; )
			{
				{
					string temp = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
					if (temp != null)
					{
						temp = String.Intern(temp);

						// For de, fr, es and ja the font is set inside, and break skips the bold
						// assignment below. For other cultures the font becomes bold at the
						// current size.
						if (temp == "de" || temp == "fr" || temp == "es")
						{
							size = 8.25f;
							this.SetAllButton.Font = new Font("Arial Narrow", size, FontStyle.Regular);
							break;
						}
						else if (temp == "ja")
						{
							size = 6.75f;
							this.SetAllButton.Font = new Font(font, size, FontStyle.Regular);
							break;
						}
					}

					size = this.SetAllButton.Font.SizeInPoints;
				}
				this.SetAllButton.Font = new Font(font, size, FontStyle.Bold);
				break;
			}

			this.SetAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SetAll");
			this.CopyButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Copy");
			this.PasteButton.Text = ApplicationData.ApplicationData.LocRM.GetString("Paste");

			// Paste All is 8.25 pt for German and keeps its current size otherwise. It is always
			// bold.
			for( ; ; )
			{
				{
					string temp = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
					if (temp != null)
					{
						temp = String.Intern(temp);

						if (temp == "de")
						{
							size = 8.25f;
							break;
						}
					}

					size = this.PasteAllButton.Font.SizeInPoints;
				}
				break;
			}
			this.PasteAllButton.Font = new Font(font, size, FontStyle.Bold);

			this.PasteAllButton.Text = ApplicationData.ApplicationData.LocRM.GetString("PasteAll");

			this.button5.Text = ApplicationData.ApplicationData.LocRM.GetString("Close");

			//制御オブジェクトで、レコード設定管理クラスからデータを取得して反映する。
			for(int i = 0; i < myUserControl.Length; i++)
			{
				// myUserControl.Length equals MAX_CAM, so this loop visits the same slots as the
				// other loops.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].ReloadText(i);
				}
			}
		}
		//===================================================

		#region コンポーネントデザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SetAllButton = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.PasteAllButton = new System.Windows.Forms.Button();
			this.PasteButton = new System.Windows.Forms.Button();
			this.CopyButton = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.BrowserButton = new System.Windows.Forms.Button();
			this.ViewCameraButton = new System.Windows.Forms.Button();
			this.ReloadButton = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.checkBox_AlarmRecAudio = new System.Windows.Forms.CheckBox();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Location = new System.Drawing.Point(0, 80);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1016, 552);
			this.panel1.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.label1);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1004, 40);
			this.panel3.TabIndex = 2;
			this.panel3.Click += new System.EventHandler(this.panel3_Click);
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Alarm Setting";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.checkBox_AlarmRecAudio);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.SetAllButton);
			this.panel2.Controls.Add(this.checkBox1);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1004, 40);
			this.panel2.TabIndex = 4;
			this.panel2.Click += new System.EventHandler(this.panel2_Click);
			this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.White;
			this.label8.Font = new System.Drawing.Font("Arial", 9F);
			this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label8.Location = new System.Drawing.Point(542, 8);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 16);
			this.label8.TabIndex = 5;
			this.label8.Text = "Resolution";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.White;
			this.label7.Font = new System.Drawing.Font("Arial", 9F);
			this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label7.Location = new System.Drawing.Point(654, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "Quality";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.Font = new System.Drawing.Font("Arial", 9F);
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(766, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 7;
			this.label6.Text = "Rate";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.White;
			this.label5.Font = new System.Drawing.Font("Arial", 9F);
			this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label5.Location = new System.Drawing.Point(410, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(116, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "Alarm Duration";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.White;
			this.label4.Font = new System.Drawing.Font("Arial", 9F);
			this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label4.Location = new System.Drawing.Point(310, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(92, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Alarm Area";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SetAllButton
			// 
			this.SetAllButton.BackColor = System.Drawing.Color.White;
			this.SetAllButton.Font = new System.Drawing.Font("Arial", 9F);
			this.SetAllButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SetAllButton.Location = new System.Drawing.Point(900, 8);
			this.SetAllButton.Name = "SetAllButton";
			this.SetAllButton.Size = new System.Drawing.Size(100, 24);
			this.SetAllButton.TabIndex = 10;
			this.SetAllButton.Text = "Set All";
			this.SetAllButton.Click += new System.EventHandler(this.SetAllButton_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.checkBox1.Location = new System.Drawing.Point(80, 8);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(16, 16);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.Font = new System.Drawing.Font("Arial", 9F);
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(112, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(188, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Camera Title";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Arial", 9F);
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 28);
			this.label2.TabIndex = 0;
			this.label2.Text = "CAM No.";
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.White;
			this.button5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button5.Location = new System.Drawing.Point(880, 6);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(88, 24);
			this.button5.TabIndex = 6;
			this.button5.Text = "Close";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// PasteAllButton
			// 
			this.PasteAllButton.BackColor = System.Drawing.Color.White;
			this.PasteAllButton.Enabled = false;
			this.PasteAllButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasteAllButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PasteAllButton.Location = new System.Drawing.Point(480, 5);
			this.PasteAllButton.Name = "PasteAllButton";
			this.PasteAllButton.Size = new System.Drawing.Size(96, 24);
			this.PasteAllButton.TabIndex = 4;
			this.PasteAllButton.Text = "Paste All";
			this.PasteAllButton.Click += new System.EventHandler(this.PasteAllButton_Click);
			// 
			// PasteButton
			// 
			this.PasteButton.BackColor = System.Drawing.Color.White;
			this.PasteButton.Enabled = false;
			this.PasteButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PasteButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PasteButton.Location = new System.Drawing.Point(368, 5);
			this.PasteButton.Name = "PasteButton";
			this.PasteButton.Size = new System.Drawing.Size(96, 24);
			this.PasteButton.TabIndex = 3;
			this.PasteButton.Text = "Paste";
			this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
			// 
			// CopyButton
			// 
			this.CopyButton.BackColor = System.Drawing.Color.White;
			this.CopyButton.Enabled = false;
			this.CopyButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CopyButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.CopyButton.Location = new System.Drawing.Point(256, 5);
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.Size = new System.Drawing.Size(96, 24);
			this.CopyButton.TabIndex = 2;
			this.CopyButton.Text = "Copy";
			this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Black;
			this.panel4.Controls.Add(this.BrowserButton);
			this.panel4.Controls.Add(this.ViewCameraButton);
			this.panel4.Controls.Add(this.ReloadButton);
			this.panel4.Controls.Add(this.button5);
			this.panel4.Controls.Add(this.CopyButton);
			this.panel4.Controls.Add(this.PasteButton);
			this.panel4.Controls.Add(this.PasteAllButton);
			this.panel4.Location = new System.Drawing.Point(0, 636);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1016, 52);
			this.panel4.TabIndex = 1;
			this.panel4.Click += new System.EventHandler(this.panel4_Click);
			// 
			// BrowserButton
			// 
			this.BrowserButton.BackColor = System.Drawing.Color.White;
			this.BrowserButton.Enabled = false;
			this.BrowserButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BrowserButton.Location = new System.Drawing.Point(592, 5);
			this.BrowserButton.Name = "BrowserButton";
			this.BrowserButton.Size = new System.Drawing.Size(104, 24);
			this.BrowserButton.TabIndex = 5;
			this.BrowserButton.Text = "Web browser";
			this.BrowserButton.Click += new System.EventHandler(this.BrowserButton_Click);
			// 
			// ViewCameraButton
			// 
			this.ViewCameraButton.BackColor = System.Drawing.Color.White;
			this.ViewCameraButton.Enabled = false;
			this.ViewCameraButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.ViewCameraButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ViewCameraButton.Location = new System.Drawing.Point(136, 5);
			this.ViewCameraButton.Name = "ViewCameraButton";
			this.ViewCameraButton.Size = new System.Drawing.Size(104, 24);
			this.ViewCameraButton.TabIndex = 1;
			this.ViewCameraButton.Text = "View Camera";
			this.ViewCameraButton.Click += new System.EventHandler(this.ViewCameraButton_Click);
			// 
			// ReloadButton
			// 
			this.ReloadButton.BackColor = System.Drawing.Color.White;
			this.ReloadButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ReloadButton.Location = new System.Drawing.Point(24, 5);
			this.ReloadButton.Name = "ReloadButton";
			this.ReloadButton.Size = new System.Drawing.Size(96, 24);
			this.ReloadButton.TabIndex = 0;
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.White;
			this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label9.Location = new System.Drawing.Point(1004, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(12, 80);
			this.label9.TabIndex = 3;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label10.Location = new System.Drawing.Point(866, 4);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 16);
			this.label10.TabIndex = 8;
			this.label10.Text = "Audio";
			// 
			// checkBox_AlarmRecAudio
			// 
			this.checkBox_AlarmRecAudio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.checkBox_AlarmRecAudio.Location = new System.Drawing.Point(874, 20);
			this.checkBox_AlarmRecAudio.Name = "checkBox_AlarmRecAudio";
			this.checkBox_AlarmRecAudio.Size = new System.Drawing.Size(16, 16);
			this.checkBox_AlarmRecAudio.TabIndex = 9;
			this.checkBox_AlarmRecAudio.Text = "checkBox2";
			this.checkBox_AlarmRecAudio.CheckedChanged += new System.EventHandler(this.checkBox_AlarmRecAudio_CheckedChanged);
			// 
			// AlarmSetting
			// 
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.Controls.Add(this.label9);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "AlarmSetting";
			this.Size = new System.Drawing.Size(1016, 684);
			this.Load += new System.EventHandler(this.AlarmSetting_Load);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The x positions of these lines match the header label columns laid out in
			// InitializeComponent.
			Graphics g = this.panel2.CreateGraphics();
			Pen pen = new Pen(Color.Gray, 1);

			// Outer frame of the 1004 x 40 header panel: the left, right, bottom and top edges.
			g.DrawLine(pen, 0, 0, 0, 40);
			g.DrawLine(pen, 1003, 0, 1003, 39);
			g.DrawLine(pen, 0, 39, 1003, 39);
			g.DrawLine(pen, 0, 0, 1003, 0);

			// Column dividers. For example, 308 sits just left of label4 at x 310, 862 just left
			// of label10 at 866, and 898 just left of SetAllButton at 900.
			g.DrawLine(pen, 68, 0, 68, 40);
			g.DrawLine(pen, 104, 0, 104, 40);
			g.DrawLine(pen, 308, 0, 308, 40);
			g.DrawLine(pen, 404, 0, 404, 40);
			g.DrawLine(pen, 532, 0, 532, 40);
			g.DrawLine(pen, 644, 0, 644, 40);
			g.DrawLine(pen, 758, 0, 758, 40);
			g.DrawLine(pen, 862, 0, 862, 40);
			g.DrawLine(pen, 898, 0, 898, 40);

			pen.Dispose();
			g.Dispose();
			
		}

		/// <summary>
		/// Draws only the left, right and top edges of the title panel, starting at y 2. There is
		/// no bottom line, and panel2 below draws its own top edge.
		/// </summary>
		private void panel3_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = this.panel3.CreateGraphics();
			Pen pen = new Pen(Color.Gray, 1);

			g.DrawLine(pen, 0, 2, 0, 40);
			g.DrawLine(pen, 1003, 2, 1003, 39);

			g.DrawLine(pen, 0, 2, 1003, 2);
			
			pen.Dispose();
			g.Dispose();

		}

		/// <summary>
		/// sender is compared with each row using Equals. When sender matches no row, every row
		/// loses its highlight and nIndex keeps its previous value.
		/// </summary>
		public void changeBackColor(Object sender)
		{
			int i=0;
			for(i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					// Selecting a row highlights it, clears the highlight from all other rows and
					// enables View Camera.
					if (((object)myUserControl[i]).Equals(sender))
					{
						nIndex = i;

						myUserControl[i].setBackColor();
						ViewCameraButton.Enabled = true;

					}
					else
					{
						myUserControl[i].init_BackColor();
					}
				}
			}
			// Any row selection or header click also turns the buzzer off.
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		/// <summary>
		/// m_bClose true means the change is a programmatic restore and is not copied onto the
		/// rows.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			//値が変わっていても保存確認ダイアログを表示しないよう

			if(m_bClose ==false)
			{
				int i = 0;
				//すべての行を、リロードチェックボックスと同じ状態にする
				if (this.checkBox1.Checked == true)
				{
					for (i=0; i<MAX_CAM; i++)
					{
						if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
						{	
							myUserControl[i].changeCheckBox(true, 1);
						}
					}
				}
				else
				{
					for (i=0; i<MAX_CAM; i++)
					{
						if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
						{	
							myUserControl[i].changeCheckBox(false, 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// The audio header checkbox pushes its state to every enabled row using mode 2, where the
		/// reload checkbox uses mode 1.
		/// </summary>
		private void checkBox_AlarmRecAudio_CheckedChanged(object sender, System.EventArgs e)
		{
			//値が変わっていても保存確認ダイアログを表示しないよう
			if(m_bClose ==false)
			{
				int i = 0;
				//すべての行を、音声チェックボックスと同じ状態にする
				if (this.checkBox_AlarmRecAudio.Checked == true)
				{
					for (i=0; i<MAX_CAM; i++)
					{
						if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
						{	
							myUserControl[i].changeCheckBox(true, 2);
						}
					}
				}
				else
				{
					for (i=0; i<MAX_CAM; i++)
					{
						if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
						{	
							myUserControl[i].changeCheckBox(false, 2);
						}
					}
				}
			}
		}

		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			// nIndex starts at 0 and changes only when changeBackColor selects a row. Copy, Paste,
			// View Camera and the browser all act on that row.
			myUserControl[nIndex].copyRow(ref buf);

			PasteButton.Enabled = true;				
			// Paste buttons become usable only once something has been copied into buf.
			PasteAllButton.Enabled = true;		
		}

		/// <summary>
		/// Copy starts disabled in InitializeComponent and is enabled only through this method.
		/// </summary>
		public void CopyButtonEnabled()
		{
			CopyButton.Enabled = true;
		}

		/// <summary>
		/// Pastes buf into the selected row only. Paste stays disabled until Copy has filled buf.
		/// </summary>
		private void PasteButton_Click(object sender, System.EventArgs e)
		{
			myUserControl[nIndex].pasteRow(ref buf);
		}

		private void PasteAllButton_Click(object sender, System.EventArgs e)
		{
			for(int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					// Paste All overwrites every enabled row with the copied buffer, including the
					// row it was copied from.
					myUserControl[i].pasteRow(ref buf);
				}					
			}
		}

		/// <summary>
		/// Set All starts regular and disabled, so it turns bold and usable only when
		/// ValidSetAllButton is called for a change. Every enabled row also refreshes its camera
		/// title here.
		/// </summary>
		private void AlarmSetting_Load(object sender, System.EventArgs e)
		{
			float size;
			string culName = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			
			if (culName == "de")
				size = 8.25f;
			else
				size = 9.75f;

			// 起動時点では太字を利用しない
			Font font = new Font("Arial", size, FontStyle.Regular);
			this.SetAllButton.Font = font;
			this.SetAllButton.Enabled = false;

			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					myUserControl[i].SetCameraTitle();
				}
			}
		}

		/// <summary>
		/// The outcome of the check is left in CloseCancel.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			//変更チェック
			CheckValueChange();
		}

		public void CheckValueChange()
		{
			try
			{
				// The counter rejects a nested call while one is already running, for example a
				// close click while a dialog from the first call is open. The finally block
				// decrements it on every path, including early returns.
				if (Interlocked.Increment(ref m_nEntryCount) > 1)
				{
					m_CloseCancel = true;
					return;
				}

				// Reset at the start of each accepted call so that an earlier cancel does not
				// carry over.
				m_CloseCancel = false;

				int i;

				//-----------------ボタンの状態をみて判断する-----------------
				bool bTrue = false;
				
				for (i=0; i<MAX_CAM; i++)
				{
					if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
					{	
						if (myUserControl[i].askEnabledSetButton() == true)
						{
							bTrue = true;
							break;
						}
					}
				}
				if (bTrue)
				{
					// The question appears only when at least one enabled row has its Set button
					// on. Otherwise nothing is asked and CloseCancel stays false.
					DialogResult result = MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.OKtoApply"), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

					switch(result)
					{
						case DialogResult.Yes:
							// Choosing Yes runs the same path as Set All. If that path fails or is
							// cancelled, the close is cancelled too.
							if (SetAllButton_Click_Front() == false)
							{
								m_CloseCancel = true;
								return ;
							}
							// The header state is remembered only after a successful apply, so
							// later restores return to it.
							this.m_AllCheck = this.checkBox1.Checked;
							break;
						case DialogResult.No:
							//値が変わっていても保存確認ダイアログを表示しないよう
							m_bClose = true;
							this.checkBox1.Checked = this.m_AllCheck;
							m_bClose = false;
							// No discards the edits. The rows are refilled from the saved alarm
							// settings, and their Set buttons and Set All are turned off.
							SetAudioSupportedItemsEnabled();
							// SetAllボタンの再設定
							ReloadCameraSetting();
							break;
						case DialogResult.Cancel:
							m_CloseCancel = true;
							return ;
					}
				}
			}
			finally
			{
				Interlocked.Decrement(ref m_nEntryCount);
			}
		}


		/// <summary>
		/// Discards unsaved edits. Rows are refilled from the saved alarm settings, their titles
		/// are reset and every Set button is turned off. enabledSetAllButton then finds no pending
		/// row and disables Set All.
		/// </summary>
		public void ReloadCameraSetting()
		{
			GetAlarmProperty();
			
			SetAudioSupportedItemsEnabled();// 音声録音コントロールの有効･無効を設定する。

			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					myUserControl[i].SetCameraTitle();
					myUserControl[i].enabledSetButton();
				}			
			}
			
			// The header checkbox is restored with row propagation suppressed, so each row keeps
			// its own reloaded state.
			m_bClose = true;
			this.checkBox1.Checked = this.m_AllCheck;
			m_bClose = false;

			enabledSetAllButton();
		}

		public void ReloadCameraSettingOne(int index)
		{
				myUserControl[index].SetCameraTitle();

				// This row is filled from values read back from the camera. GetAlarmPropertyOne
				// fills it from the saved alarm settings.
				myUserControl[index].AlarmArea = (int) ApplicationData.ApplicationData.CameraManager[index].AlarmArea;

			myUserControl[index].SetComboBox2();
			if (myUserControl[index].AlarmArea == 0)
			{
				myUserControl[index].AlarmDuration = (int)ApplicationData.ApplicationData.CameraManager[index].AlarmDurationPC;
			}
			else if (myUserControl[index].AlarmArea == 10)
			{
				myUserControl[index].AlarmDuration = ApplicationData.ApplicationData.CameraManager[index].PreAlarm;
			}
			else
			{
				myUserControl[index].AlarmDuration = (int)ApplicationData.ApplicationData.CameraManager[index].AlarmDurationNotPC;
			}

			myUserControl[index].SetComboBox5();

				// Resolution comes straight from the camera's RecordResolution, with no PAL or
				// NTSC choice as in GetAlarmPropertyOne.
				myUserControl[index].Resolution = ApplicationData.ApplicationData.CameraManager[index].RecordResolution;
				myUserControl[index].SetComboBox3();
		

				myUserControl[index].SetComboBox3_Resolution();


			if (myUserControl[index].AlarmArea == 0)
			{
				// With AlarmArea 0 the rate comes from the saved alarm settings and not from the
				// camera. Any mode other than NTSC takes the PAL value here.
				if (ApplicationData.ApplicationData.CameraManager[index].ImageMode == ImageMode.NTSC)
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RatePC_NTSC;
				}
				else
				{
					myUserControl[index].Rate = (int) ApplicationData.ApplicationData.AlarmRecorderManager[index].AlarmSetting.RatePC_PAL;
				}
			}
			else
			{
				// A BufferRate of -1 is shown as rate 6. Any other value is used as it stands.
				if (ApplicationData.ApplicationData.CameraManager[index].BufferRate == -1)
				{
					myUserControl[index].Rate = 6;
				}
				else
				{
					myUserControl[index].Rate = ApplicationData.ApplicationData.CameraManager[index].BufferRate;
				}
			}

				myUserControl[index].Quality = (int) ApplicationData.ApplicationData.CameraManager[index].RecordQuality;
			myUserControl[index].EnableAudioAlarmRec	= ApplicationData.ApplicationData.CameraManager[index].EnableAudioAlarmRec;
			
		}

		private void ReloadButton_Click(object sender, System.EventArgs e)
		{
			int i;
			
			// Reload goes ahead only if some enabled row is checked.
			for (i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					if (myUserControl[i].retEnabled()==true)
						break;
					if (i==MAX_CAM-1)
						return;
				}
			}
			
			// reading is assigned before the worker is queued, because ReloadStart and
			// AlarmReloadStart close the dialog through this field.
			reading = new Reading();
			ThreadPool.QueueUserWorkItem(new WaitCallback(AlarmReloadStart),reading);

			//----------Reload通信中画面を開く-----------
			// モーダルにダイアログを表示する
			if (reading.ShowDialog(this) == DialogResult.Cancel)
			{
				// Unlike Set All, a cancelled Reload still goes on to the connection error check
				// below.
				Object temp;
				Monitor.Enter(temp = m_lock_ReloadStatus);
				try
				{
					bReloadStatus = true;
				}
				finally
				{
					Monitor.Exit(temp);
				}
			}
			//-------------------------------------------

			//---------------エラー処理画面表示--------------
			for(i=0; i<MAX_CAM; i++)
			{
				// At most one ErrorResult dialog is shown, for the first enabled camera not in
				// Normal status.
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					if (ApplicationData.ApplicationData.CameraManager[i].ConnectionStatus != ConnectionStatus.Normal)
					{
						ErrorResult error = new ErrorResult();
						// モーダルにダイアログを表示する
						error.ShowDialog(this);
						break;
					}
				}
			}
			//-----------------------------------------------
		}

		/// <summary>
		/// If ReloadStart throws, the dialog is closed here so that ShowDialog in
		/// ReloadButton_Click returns.
		/// </summary>
		private void AlarmReloadStart(object obj)
		{
			try
			{
				ReloadStart();
			}
			catch (Exception)
			{
				// ロード中のエラーは常にスルーする。
				reading.ok_close();
			}
		}

		/// <summary>
		/// Runs on the worker thread. Unlike Set All, it visits every enabled slot and not only the
		/// changed rows. Each camera is read back and its row is rebuilt on the UI thread, and a
		/// row that was checked before the reload is checked again afterwards.
		/// </summary>
		private void ReloadStart()
		{

			bool bTemp;

			//----------多重起動処理防止用（2005.08.30)----------
			bReloadStatus = false;
			//---------------------------------------------------
			for (int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{	
					//----------多重起動処理防止用（2005.08.30)----------
					Object temp;
					Monitor.Enter(temp = m_lock_ReloadStatus);
					try
					{
						bTemp = bReloadStatus;
					}
					finally
					{
						Monitor.Exit(temp);
					}
					//---------------------------------------------------
					if (!bTemp)
					{
						bool bChanged = false;
						if (myUserControl[i].retEnabled()==true)
							bChanged = true;

						try
						{
							if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
							{
								ApplicationData.ApplicationData.CameraManager[i].LoadSettingsFromCamera();
								Thread.Sleep(500);
								this.Invoke(new MethodInvoker(delegate
								{
									ReloadCameraSettingOne(i);
									myUserControl[i].setAlarmProperty(i);
									if (bChanged)
										myUserControl[i].EnabledSet(true);

									myUserControl[i].SetAudioSupportedItemsEnabled();// 音声録音コントロールの有効･無効を設定する。
								}));
							}
							else
							{
								Thread.Sleep(100);
							}
						}
						catch (Exception)
						{
							// レコーダの再接続動作のため、必要な手順
						}
						finally
						{
							// Runs even when loading throws, so every visited row ends with its
							// Set button off.
							myUserControl[i].enabledSetButton();
						}
					}
				}
			}
			// Both managers are saved and the server settings copied after the loop, even when the
			// run was cancelled part way.
			ApplicationData.ApplicationData.AlarmRecorderManager.Save();
			//-----------
			ApplicationData.ApplicationData.CameraManager.Save();
			ApplicationData.ApplicationData.Copy_ServerSetting();
			//------------

			this.Invoke(new MethodInvoker(enabledSetAllButton));
			// The null check guards against the reload dialog not having been assigned.
			if(this.reading != null)
			{
				this.reading.ok_close();
			}
		}

		/// <summary>
		/// Clicks on the title, header and button panels only silence the buzzer.
		/// </summary>
		private void panel2_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel3_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		private void panel4_Click(object sender, System.EventArgs e)
		{
			ApplicationData.ApplicationData.BuzzerManager.BuzzerOff();
		}

		// 制御オブジェクトの音声録音フラグ関連の有効･無効を設定する。
		private void SetAudioSupportedItemsEnabled()
		{
			for(int i=0; i<MAX_CAM; i++)
			{
				if (ApplicationData.ApplicationData.CameraManager[i].Enabled)
				{
					//　音声録音対応の有効･無効設定
					myUserControl[i].SetAudioSupportedItemsEnabled();
				}
			}
		}

		// カメラ画像画面表示ボタン押下時に、カメラ映像を表示する。
		// 映像がmjpg、JPEGしか映らないため、
		// ActiveXを使わず自前で作成した。
		private void ViewCameraButton_Click(object sender, System.EventArgs e)
		{
			// 有効チェック
			if( nIndex < 0 || nIndex >= MAX_CAM){						// 範囲チェック
				return;
			}
			if ( ! ApplicationData.ApplicationData.CameraManager[nIndex].Enabled )
			{
				return;
			}

			// 選択カメラ情報を取得
			System.Net.IWebProxy proxy;
			// The row's proxy flag decides whether the global proxy is passed to the viewer or
			// null.
			if (myUserControl[nIndex].retProxy())
				proxy = ApplicationData.ApplicationData.OtherSettings.Proxy;

			else
				proxy = null;

			// The viewer is shown modally, so this screen waits until it is closed.
			TALVATO.VASW50.NetworkRecorder.UI.CameraSetting.ViewCameraForm fm =
				new ViewCameraForm(
				nIndex,
				myUserControl[nIndex].retIPAddressOrURL().Trim(),		// 前後の空白を除く
				myUserControl[nIndex].retPort(),
				myUserControl[nIndex].retCameraPassword().Trim(),		// 前後の空白を除く
				myUserControl[nIndex].retSSL(),
				proxy
				);
			fm.ShowDialog(this);
		}

		// カメラ設定画面をブラウザで開く
		private void BrowserButton_Click(object sender, System.EventArgs e)
		{
			// The browser is started on a background thread so Process.Start does not hold up the
			// screen. IsBackground means this thread does not keep the program running at exit.
			Thread pThread = new Thread(new ThreadStart(this.BrowserThread));
			pThread.IsBackground =	true;
			pThread.Name =			"BrowserThread";
			pThread.Priority =		System.Threading.ThreadPriority.Normal;
			pThread.Start();
		}
		/// <summary>
		/// Builds the camera's web address from the row selected by nIndex. The scheme is https
		/// when the row's SSL flag is set and http otherwise, followed by the address, a colon, the
		/// port and a trailing slash.
		/// </summary>
		private void BrowserThread()
		{
			// ポート番号とIPアドレスの取得
			string strIPAddress = myUserControl[nIndex].retIPAddressOrURL();
			string strPort = myUserControl[nIndex].retPort().ToString();
			
			string strProtocol = "http";
			if(myUserControl[nIndex].retSSL())
			{
				strProtocol = "https";
			}
			
			String strURL = String.Format(
				"{0}://{1}:{2}/",
				strProtocol,
				strIPAddress,
				strPort
				);

			OpenCameraSetting(strURL);
		}
		/// <summary>
		/// Web browser starts disabled in InitializeComponent and is enabled only through this
		/// method.
		/// </summary>
		public void BrowserButtonEnabled()
		{
			BrowserButton.Enabled = true;
		}

		// カメラ設定画面をデフォルトのブラウザで開く。
		private void OpenCameraSetting(string url)
		{
			try
			{
				// Mono 6.6 and later no longer hand an address on to xdg-open, so on Unix the program calls it.
				if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", url);
				else System.Diagnostics.Process.Start(url);
			}
			catch(Exception )
			{
				// Any failure to start the browser shows the localized ConnectError message
				// instead of throwing.
				MessageBox.Show(this,
					ApplicationData.ApplicationData.LocRM.GetString("ConnectError")
					,"",MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//==========以下は、プロパティ【外部公開用メソッド】
		public bool AlarmEnabled
		{
			get
			{
			 	// These properties act on the row at index hoge, and their setters ignore a
			 	// disabled camera.
			 	return myUserControl[hoge].retEnabled();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].EnabledSet(value);
				}
			}
		}

		public int AlarmArea
		{
			get
			{
				return myUserControl[hoge].AlarmArea;
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].AlarmArea = value;
				}
			}
		}

		public int AlarmDuration
		{
			get
			{
				return myUserControl[hoge].AlarmDuration;
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].AlarmDuration = value;
				}
			}
		}

		public int AlarmRate
		{
			get
			{
				return myUserControl[hoge].retRate();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].RateSet(value);
				}
			}
		}

		public int AlarmQuality
		{
			get
			{
				return myUserControl[hoge].retQuality();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].QualitySet(value);
				}
			}
		}

		public int AlarmResolution
		{
			get
			{
				return myUserControl[hoge].retResolution();
			}
			set
			{
				if (ApplicationData.ApplicationData.CameraManager[hoge].Enabled)
				{	
					myUserControl[hoge].ResolutionSet(value);
				}
			}
		}


	}
}
