/*
 * Shows one camera's audio settings as a single 990-by-40-pixel row of combo boxes, a check box
 * and a Set button, hosted two levels below an AudioSetting page that it calls for row selection,
 * button state and value transfer. Any selection change marks the row dirty by enabling a bold Set
 * button. Set checks the host and title, then either saves locally for a disabled camera or pushes
 * the settings to the camera on a thread-pool worker while a modal Sending dialog waits. After a
 * push the worker reloads the camera's values, and a bit mask records which controls disagree with
 * them so a warning can list those items. Row copy and paste go through an AudioSettingBuffer,
 * with camera-model checks deciding which values carry over.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.Recording;
using System.Text.RegularExpressions;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	public class PreAudioSetting : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private CustomTextBox customTextBox1;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button setButton;

		/// <summary>
		/// Index into ApplicationData.CameraManager for this row's camera, fixed at construction.
		/// Many members dereference CameraManager[m_nID] without a null check, so they need the
		/// camera at this index to exist.
		/// </summary>
		private int m_nID = 0;
	
		/// <summary>
		/// A new progress dialog is created for each Set; the worker closes it through ok_close
		/// once its attempt ends.
		/// </summary>
		private Sending sending = null;
		/// <summary>
		/// Set to true on the UI thread when the user cancels the Sending dialog; the worker reads
		/// it under m_lock_SetStatus and skips the camera write when it is already true.
		/// </summary>
		private volatile bool bSetStatus = false;
		/// <summary>
		/// Raised by the worker after a push; the next Click on comboBox3 or comboBox6 consumes it,
		/// skipping one row-selection call and resetting it to false.
		/// </summary>
		private volatile bool bSetClick = false;
		private System.Windows.Forms.CheckBox checkBox_AudioOutput;
		private System.Windows.Forms.ComboBox comboBox3;

		/// <summary>
		/// Guards the handoff of bSetStatus between the UI thread and the worker thread.
		/// </summary>
		private object m_lock_SetStatus = new object();

		/// <summary>
		/// Draws the row's gray grid and then disposes the Graphics it was given, so callers must
		/// pass one they own, such as from CreateGraphics. Each vertical line sits just left of a
		/// column's control, e.g. x=280 before comboBox3 at 284 and x=76 before the title box at
		/// 80, so moving a control means moving its line; y=39 is the bottom edge of the 40-pixel
		/// row.
		/// </summary>
		private void myPaint(Graphics g) 
		{
			Pen pen = new Pen( System.Drawing.Color.Gray, 1 );
			g.DrawLine( pen, 0, 0, 0, 39 );
			g.DrawLine( pen, 0, 39, 989, 39 );
			g.DrawLine( pen, 76, 0, 76, 40 );
			g.DrawLine( pen, 280, 0, 280, 40 );
			g.DrawLine( pen, 380, 0, 380, 40 );
			g.DrawLine( pen, 474, 0, 474, 40 );
			g.DrawLine( pen, 572, 0, 572, 40 );
			g.DrawLine( pen, 662, 0, 662, 40 );
			g.DrawLine( pen, 752, 0, 752, 40 );
			g.DrawLine( pen, 792, 0, 792, 40 );
			g.DrawLine( pen, 880, 0, 880, 40 );
			g.DrawLine( pen, 989, 0, 989, 40 );
			pen.Dispose(); 
			g.Dispose();
		}
				
		/// <summary>
		/// Bit mask filled by CheckDifferentContents: 0x01 title, 0x02 audio input, 0x04 mic sense,
		/// 0x08 filter, 0x10 pan/tilt mute, 0x20 zoom mute, 0x40 audio output, 0x80 output level.
		/// Zero means no mismatch was recorded.
		/// </summary>
		private uint DifferentContents = 0;

		private System.ComponentModel.Container components = null;

		public PreAudioSetting(int id)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			m_nID = id;
			InitializeComponent();

			// The row starts unselected, with the white background that SetBackColor later
			// replaces.
			Init_BackColor();

			
			Font font = new Font("Arial",9.75f);
			setButton.Font = font;
			// The Set button starts disabled and regular-weight; a selection change later enables
			// it in bold, so the font weight doubles as the row's pending-change cue.
			setButton.Enabled = false;
			
			// The subscription is made only when the camera exists, and Dispose removes it under
			// the same check. Delegate removal matches on target and method, so the new delegate
			// instance in Dispose detaches the one added here.
			if (ApplicationData.ApplicationData.CameraManager[id] != null)
			{
				ApplicationData.ApplicationData.CameraManager[id].AlarmSettingUpdate += new TALVATO.VASW50.NetworkRecorder.CameraManagement.AlarmSettingUpdateEventHandler(PreAudioSetting_AlarmSettingUpdate);
			}
			
			// Sets each control's enabled state from the camera's Enabled and AudioSupported flags
			// before the row is first shown.
			SetAudioSupportedItemsEnabled();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The event is detached on every Dispose call, whether disposing is true or false, so
			// the camera stops holding a reference to this row.
			if (ApplicationData.ApplicationData.CameraManager[m_nID] != null)
			{
				ApplicationData.ApplicationData.CameraManager[m_nID].AlarmSettingUpdate -= new TALVATO.VASW50.NetworkRecorder.CameraManagement.AlarmSettingUpdateEventHandler(PreAudioSetting_AlarmSettingUpdate);
			}
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.checkBox_AudioOutput = new System.Windows.Forms.CheckBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox5 = new System.Windows.Forms.ComboBox();
			this.comboBox6 = new System.Windows.Forms.ComboBox();
			this.customTextBox1 = new CustomTextBox();
			this.setButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.comboBox3);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.checkBox_AudioOutput);
			this.panel1.Controls.Add(this.comboBox2);
			this.panel1.Controls.Add(this.comboBox4);
			this.panel1.Controls.Add(this.comboBox5);
			this.panel1.Controls.Add(this.comboBox6);
			this.panel1.Controls.Add(this.customTextBox1);
			this.panel1.Controls.Add(this.setButton);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(990, 40);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox3.Location = new System.Drawing.Point(284, 8);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(92, 22);
			this.comboBox3.TabIndex = 2;
			this.comboBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox3_KeyPress);
			this.comboBox3.Click += new System.EventHandler(this.comboBox3_Click);
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox1.Items.AddRange(new object[] {
														   "OFF",
														   "ON"});
			this.comboBox1.Location = new System.Drawing.Point(666, 8);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(82, 22);
			this.comboBox1.TabIndex = 8;
			this.comboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox1_KeyPress);
			this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// checkBox_AudioOutput
			// 
			this.checkBox_AudioOutput.Location = new System.Drawing.Point(770, 8);
			this.checkBox_AudioOutput.Name = "checkBox_AudioOutput";
			this.checkBox_AudioOutput.Size = new System.Drawing.Size(16, 16);
			this.checkBox_AudioOutput.TabIndex = 5;
			this.checkBox_AudioOutput.Click += new System.EventHandler(this.checkBox_AudioOutput_Click);
			this.checkBox_AudioOutput.CheckedChanged += new System.EventHandler(this.checkBox_AudioOutput_CheckedChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox2.Location = new System.Drawing.Point(576, 8);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(82, 22);
			this.comboBox2.TabIndex = 7;
			this.comboBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox2_KeyPress);
			this.comboBox2.Click += new System.EventHandler(this.comboBox2_Click);
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// comboBox4
			// 
			this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox4.Items.AddRange(new object[] {
														   "-1",
														   "0",
														   "1",
														   "2"});
			this.comboBox4.Location = new System.Drawing.Point(796, 8);
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new System.Drawing.Size(80, 22);
			this.comboBox4.TabIndex = 6;
			this.comboBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox4_KeyPress);
			this.comboBox4.Click += new System.EventHandler(this.comboBox4_Click);
			this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
			// 
			// comboBox5
			// 
			this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox5.Location = new System.Drawing.Point(478, 8);
			this.comboBox5.Name = "comboBox5";
			this.comboBox5.Size = new System.Drawing.Size(90, 22);
			this.comboBox5.TabIndex = 4;
			this.comboBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox5_KeyPress);
			this.comboBox5.Click += new System.EventHandler(this.comboBox5_Click);
			this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
			// 
			// comboBox6
			// 
			this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox6.Items.AddRange(new object[] {
														   "-3",
														   "-2",
														   "-1",
														   "0",
														   "1",
														   "2",
														   "3",
														   "4"});
			this.comboBox6.Location = new System.Drawing.Point(384, 8);
			this.comboBox6.Name = "comboBox6";
			this.comboBox6.Size = new System.Drawing.Size(86, 22);
			this.comboBox6.TabIndex = 3;
			this.comboBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox6_KeyPress);
			this.comboBox6.Click += new System.EventHandler(this.comboBox6_Click);
			this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
			// 
			// customTextBox1
			// 
			this.customTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.customTextBox1.Font = new System.Drawing.Font("Arial", 10F);
			this.customTextBox1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.customTextBox1.Location = new System.Drawing.Point(80, 8);
			this.customTextBox1.MaxLength = 16;
			this.customTextBox1.Name = "customTextBox1";
			this.customTextBox1.ReadOnly = true;
			this.customTextBox1.Size = new System.Drawing.Size(188, 16);
			this.customTextBox1.TabIndex = 1;
			this.customTextBox1.Text = "";
			this.customTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.customTextBox1_MouseDown);
			// 
			// setButton
			// 
			this.setButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.setButton.Location = new System.Drawing.Point(902, 8);
			this.setButton.Name = "setButton";
			this.setButton.Size = new System.Drawing.Size(64, 24);
			this.setButton.TabIndex = 9;
			this.setButton.Text = "Set";
			this.setButton.Click += new System.EventHandler(this.setButton_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "CAM.No";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// PreAudioSetting
			// 
			this.Controls.Add(this.panel1);
			this.Name = "PreAudioSetting";
			this.Size = new System.Drawing.Size(990, 40);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refills the localized items for the filter, mute and input boxes and selects stored
		/// values. The four SelectedIndexChanged handlers are detached first and reattached at the
		/// end, because programmatic selection would otherwise mark the row dirty and notify the
		/// parent. comboBox6 and comboBox4 keep their handlers since their items are not touched
		/// here.
		/// </summary>
		public void ReloadText()
		{
			comboBox5.SelectedIndexChanged -=new EventHandler(comboBox5_SelectedIndexChanged);
			comboBox2.SelectedIndexChanged -=new EventHandler(comboBox2_SelectedIndexChanged);
			comboBox1.SelectedIndexChanged -=new EventHandler(comboBox1_SelectedIndexChanged);
			comboBox3.SelectedIndexChanged -=new EventHandler(comboBox3_SelectedIndexChanged);

			//Audio Filter
			ArrayList arrayAudioFilter = new ArrayList();
			arrayAudioFilter.Add(ApplicationData.ApplicationData.LocRM.GetString("AudioFilter.Off"));
			arrayAudioFilter.Add(ApplicationData.ApplicationData.LocRM.GetString("AudioFilter.On_3dB"));
			arrayAudioFilter.Add(ApplicationData.ApplicationData.LocRM.GetString("AudioFilter.On_6dB"));
			comboBox5.Text = "OFF";
			comboBox5.Items.Clear();
			comboBox5.Items.AddRange(arrayAudioFilter.ToArray());
			// The stored AudioFilter must be within -1..2, the range of the three items just
			// added; outside it ComboBox throws ArgumentOutOfRangeException.
			comboBox5.SelectedIndex = ApplicationData.ApplicationData.CameraManager[m_nID].AudioFilter;

			//Audio Mute comboBox and checkBox
			ArrayList arrayAudioOutput = new ArrayList();
			arrayAudioOutput.Add(ApplicationData.ApplicationData.LocRM.GetString("AudioMute.Off"));
			arrayAudioOutput.Add(ApplicationData.ApplicationData.LocRM.GetString("AudioMute.On"));

			// For NSC_D100L, SNC_RZ25N and NSC_EPTZ25N both mute boxes are forced to the first
			// entry and disabled; any other model shows the stored AudioMutePanTilt and
			// AudioMuteZoom values, each of which must be within -1..1.
			CameraModel cameraModel  = CameraModel.NSC_D100L;
			cameraModel = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel;
			if( cameraModel == CameraModel.NSC_D100L )
			{
				comboBox2.Text = "OFF";
				comboBox2.Items.Clear();
				comboBox2.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox2.SelectedIndex = 0;
				comboBox2.Enabled = false;

				comboBox1.Text = "OFF";
				comboBox1.Items.Clear();
				comboBox1.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox1.SelectedIndex = 0;
				comboBox1.Enabled = false;
			}
			else if( cameraModel == CameraModel.SNC_RZ25N || cameraModel == CameraModel.NSC_EPTZ25N )
			{
				comboBox2.Text = "OFF";
				comboBox2.Items.Clear();
				comboBox2.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox2.SelectedIndex = 0;
				comboBox2.Enabled = false;

				comboBox1.Text = "OFF";
				comboBox1.Items.Clear();
				comboBox1.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox1.SelectedIndex = 0;
				comboBox1.Enabled = false;
			}
			else
			{
				comboBox2.Text = "OFF";
				comboBox2.Items.Clear();
				comboBox2.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox2.SelectedIndex = ApplicationData.ApplicationData.CameraManager[m_nID].AudioMutePanTilt;

				comboBox1.Text = "OFF";
				comboBox1.Items.Clear();
				comboBox1.Items.AddRange(arrayAudioOutput.ToArray());
				comboBox1.SelectedIndex = ApplicationData.ApplicationData.CameraManager[m_nID].AudioMuteZoom;
			}

			// Rebuilds the input list while comboBox3's handler is still detached; no input value
			// is selected here.
			SetComboBox3();
			setButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SET");

			comboBox5.SelectedIndexChanged +=new EventHandler(comboBox5_SelectedIndexChanged);
			comboBox2.SelectedIndexChanged +=new EventHandler(comboBox2_SelectedIndexChanged);
			comboBox1.SelectedIndexChanged +=new EventHandler(comboBox1_SelectedIndexChanged);
			comboBox3.SelectedIndexChanged +=new EventHandler(comboBox3_SelectedIndexChanged);
		}

		/// <summary>
		/// Leaves the list unchanged when the camera is missing or disabled. A third entry appears
		/// only for an audio-supported SNC_RZ25N or SNC_CH120, and that index 2 is why pasteRow
		/// refuses index 2 for other models. Clearing Items drops the current selection, so callers
		/// must set SelectedIndex afterwards if one is wanted.
		/// </summary>
		public void SetComboBox3()
		{			
			if (ApplicationData.ApplicationData.CameraManager[m_nID] != null &&
				ApplicationData.ApplicationData.CameraManager[m_nID].Enabled )
			{
				lock(this)
				{
					string[] arrayAudioInputList;
				
					CameraModel cameraModel = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel;
					
					bool audioSupported = ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported;
				
					if( audioSupported &&
						(cameraModel == CameraModel.SNC_RZ25N || cameraModel == CameraModel.SNC_CH120) &&
						cameraModel != CameraModel.NSC_EPTZ25N )
					{
						comboBox3.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioInput.Off");
						arrayAudioInputList = new string[]{	
							ApplicationData.ApplicationData.LocRM.GetString("AudioInput.Off"),
							ApplicationData.ApplicationData.LocRM.GetString("AudioInput.On_Ex"),
							ApplicationData.ApplicationData.LocRM.GetString("AudioInput.On_In")};
					}
					else
					{
						comboBox3.Text = ApplicationData.ApplicationData.LocRM.GetString("AudioInput.Off");
						arrayAudioInputList = new string[]{	
							ApplicationData.ApplicationData.LocRM.GetString("AudioInput.Off"),
							ApplicationData.ApplicationData.LocRM.GetString("AudioInput.On_Ex")};
					}

					comboBox3.Items.Clear();
					comboBox3.Items.AddRange(arrayAudioInputList);
				}
			}
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			myPaint(this.panel1.CreateGraphics());
		}

		/// <summary>
		/// Returns the Set button to its clean state: disabled and regular weight, the same state
		/// the constructor sets.
		/// </summary>
		public void enabledSetButton()
		{
			Font font = new System.Drawing.Font("Arial",9.75f);
			setButton.Font = font;
			setButton.Enabled = false;
		}

		/// <summary>
		/// Lets the parent check whether this row has a pending change, as shown by the Set button
		/// being enabled.
		/// </summary>
		public bool askEnabledSetButton()
		{
			return setButton.Enabled;
		}
		
		/// <summary>
		/// Swallows every character key, so typing cannot jump the selection by first letter; arrow
		/// keys do not raise KeyPress and still change it. The five handlers below do the same for
		/// the other boxes.
		/// </summary>
		private void comboBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void comboBox2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void comboBox4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void comboBox5_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void comboBox6_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void comboBox3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}
		
		/// <summary>
		/// Saves the alarm recorder settings whenever this row's camera raises AlarmSettingUpdate;
		/// the camera ID argument is not used.
		/// </summary>
		private void PreAudioSetting_AlarmSettingUpdate(int CameraID)
		{
			ApplicationData.ApplicationData.AlarmRecorderManager.Save();
		}

		/// <summary>
		/// Marks the row dirty with a bold font and an enabled Set button, then lets the parent
		/// recheck its set-all button. The row must sit two levels under an AudioSetting, or wnd is
		/// null and the call throws. Programmatic changes through EnableAudioOutput, changeCheckBox
		/// or pasteRow also land here when the value changes, and the six SelectedIndexChanged
		/// handlers below follow the same steps.
		/// </summary>
		private void checkBox_AudioOutput_CheckedChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font font = new System.Drawing.Font("Arial",9.75f, System.Drawing.FontStyle.Bold);
			setButton.Font = font;
			setButton.Enabled = true;

			AudioSetting wnd = this.Parent.Parent as AudioSetting;
			wnd.ValidSetAllButton();
		}

		/// <summary>
		/// This is the handler wired to panel1.Paint in InitializeComponent; it draws through a
		/// fresh Graphics from CreateGraphics, which myPaint disposes.
		/// </summary>
		private void panel1_paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			myPaint(this.panel1.CreateGraphics());
		}

		/// <summary>
		/// 選択行の変更による背景色の設定
		/// </summary>
		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Makes this the parent's selected row (back color, copy and browser buttons), then
			// moves focus. The label, check box and title-box handlers below repeat these steps,
			// as do the combo box Click handlers.
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
				
			panel1.Focus();
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();

			label1.Focus();
		}

		private void checkBox_AudioOutput_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();

			checkBox_AudioOutput.Focus();
		}

		private void customTextBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();

			customTextBox1.Focus();
		}

		private void comboBox3_Click(object sender, System.EventArgs e)
		{
			// A click that follows a push only consumes bSetClick and skips the row-selection
			// call; comboBox6_Click uses the same filter, while the other combo boxes always
			// select the row.
			if(!bSetClick)
			{
				AudioSetting parent = this.Parent.Parent as AudioSetting;
				parent.changeBackColor(this);

				parent.CopyButtonEnabled();
				parent.BrowserButtonEnabled();
			}
			bSetClick = false;
		}

		private void comboBox6_Click(object sender, System.EventArgs e)
		{
			if(!bSetClick)
			{
				AudioSetting parent = this.Parent.Parent as AudioSetting;
				parent.changeBackColor(this);

				parent.CopyButtonEnabled();
				parent.BrowserButtonEnabled();
			}
			bSetClick = false;
		}

		private void comboBox5_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		private void comboBox4_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		private void comboBox2_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		private void comboBox1_Click(object sender, System.EventArgs e)
		{
			AudioSetting parent = this.Parent.Parent as AudioSetting;
			parent.changeBackColor(this);

			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		private void setButton_Click(object sender, System.EventArgs e)
		{
			string FocusControl = "";
						
			AudioSetting page = this.Parent.Parent as AudioSetting;
			page.changeBackColor(this);

			//**** IPアドレスの妥当性チェック  ****
			try
			{
				// An empty or all-space host skips validation. The host is read from
				// CameraManager, not from a control on this row.
				if(retIPAddressOrURL().Trim() != "")
				{
					//使えない文字があると引っかかってかってくるこの式は抜けないので先に
					Regex	r = new Regex(@"^[^\x3A]+$");		// :   もはじこうしてます。
					// The pattern accepts one or more characters, none of which is a colon, so a
					// value such as "host:80" is rejected before UriBuilder sees it.
					if (r.IsMatch(retIPAddressOrURL().Trim()) == false)
					{
						MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"),
							"",
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
							);
						return;
					}
					// The builder is made only for its parsing: a malformed host throws
					// UriFormatException, handled below, and the object is then discarded.
					System.UriBuilder uri = new System.UriBuilder(retIPAddressOrURL().Trim());
				}
			}
			catch(System.UriFormatException)
			{
				MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"),
					"",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
					);
				return;
			}
			catch (System.ArgumentNullException)
			{
				// Returns without a message and leaves the row dirty.
				return;
			}

			//**** カメラタイトルの入力値チェック ****
			Regex rAlphanumeric = new Regex(@"^[\x00-\x21\x23-\x7F]+$");
			// The pattern allows only characters 0x00 to 0x7F except 0x22, the double quote; an
			// empty or all-space title passes. Example: abc"1 fails on the quote and shows the
			// title error.
			if(customTextBox1.Text.Trim() != "" && rAlphanumeric.IsMatch(customTextBox1.Text.Trim()) == false)
			{
				MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.TittleError"),
												  "",
												   MessageBoxButtons.OK,
												   MessageBoxIcon.Warning
												  );
				return;
			}
			//</ カメラタイトルの入力値チェック >
		
			page.propertySet(m_nID,false);	// 描画状態に戻す。(以前の表示状態にする。)

			// A disabled camera is not contacted: the row is made clean and CameraManager is saved
			// at once.
			if(retEnabled() == false)
			{
				page.SetState = true;
				
				Font font = new System.Drawing.Font("Arial",9.75f);
				setButton.Font = font;
				setButton.Enabled = false;

				page.enabledSetAllButton();

				//	カメラ全体に保存(PreItem類に保存する項目があるため)
				ApplicationData.ApplicationData.CameraManager.Save();

				return;
			}

			// The worker is queued before ShowDialog blocks this thread; the dialog returns when
			// the worker calls ok_close or the user cancels.
			bSetStatus = false;
			sending = new Sending();
			ThreadPool.QueueUserWorkItem( new WaitCallback(SendSetting) ,true);

			if(sending.ShowDialog(this) == DialogResult.Cancel)
			{			
				// After a Cancel the worker may still be running; this flag stops its camera write
				// only if it has not yet read bSetStatus.
				lock(m_lock_SetStatus)
				{
					bSetStatus = true;	// bSetStatus:正常に設定できなかった場合用。
				}
			}


			Font ft = new System.Drawing.Font("Arial",9.75f);
			setButton.Font = ft;
			setButton.Enabled = false;

			// Saves whatever CameraManager holds, whether the push succeeded, failed or was
			// cancelled.
			ApplicationData.ApplicationData.CameraManager.Save();

			page.enabledSetAllButton();
			
			// For an enabled camera exactly one of the two following checks holds: a failed
			// connection shows ErrorResult, and a good one shows the mismatch list when it is not
			// empty.
			if(ApplicationData.ApplicationData.CameraManager[m_nID].Enabled &&
			   ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus != ConnectionStatus.CONNECTION_SUCCEESS)
			{
				ErrorResult err = new ErrorResult(m_nID);
				err.ShowDialog(this);
			}

			if(ApplicationData.ApplicationData.CameraManager[m_nID].Enabled &&
			   ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.CONNECTION_SUCCEESS)
			{
				FocusControl = this.CreateInfoMessage();
				if(string.Compare(FocusControl,"") != 0)
				{
					MessageBox.Show(this,FocusControl,"Network Recorder",MessageBoxButtons.OK);
				}
			}
			
			// Clears the mask so that a later message does not reuse these flags.
			ClearDifferentContents();
		}

		/// <summary>
		/// Thread-pool entry point; the argument is not used, and any exception escaping Setting is
		/// caught here so it is not left unhandled on the pool thread.
		/// </summary>
		private void SendSetting(object obj)
		{
			try
			{
				Setting();
			}
			catch(Exception)
			{
			}
		}

		private void Setting()
		{
			// bSetStatus is cleared before the work is queued, so a Cancel that arrives before
			// the read below stops the write.
			bool bStatus = false;
			lock(m_lock_SetStatus)
			{
				bStatus = bSetStatus;
			}

			if(!bStatus)
			{
				AudioSetting page = this.Parent.Parent as AudioSetting;
				try
				{
					// Only a successful write reloads from the camera. The 500 ms pause runs on
					// the worker, and Invoke then blocks until RefreshAfterSetting has finished on
					// the UI thread, which control access requires. A failed or throwing write
					// skips the refresh.
					if(ApplicationData.ApplicationData.CameraManager[m_nID].SaveAudioSettingsToCamera() == true)
					{
						ApplicationData.ApplicationData.CameraManager[m_nID].LoadAudioSettingsFromCamera();
						Thread.Sleep(500);
						this.Invoke(new MethodInvoker(RefreshAfterSetting));
					}
				}
				catch (Exception)
				{
				}

				bSetClick = true;	//	値が変更されてないのに反応してしまうのを防止
				//	全て設定後、課題発生時に問題カメラを枠色で表示させる。
				page.SetState = true;
			}
			
			// Runs on every path, including after a Cancel, so the dialog is always closed from
			// the worker.
			sending.ok_close();
		}

		private void RefreshAfterSetting()
		{
			// Runs on the UI thread. CheckDifferentContents compares what the controls hold at
			// this moment with the values just loaded from the camera, before the parent's
			// SetSupportedItemsEnabled and propertyGet run for this camera.
			AudioSetting page = this.Parent.Parent as AudioSetting;
			CheckDifferentContents();
			page.SetSupportedItemsEnabled( m_nID );
			page.propertyGet(m_nID);
		}

		public void CheckDifferentContents()
		{
			// Example: for a connected camera titled "Lobby" while the box says "Lobby2", with
			// filter index 1 on screen and 0 on the camera, the mask ends as 0x01 | 0x08 = 0x09. A
			// camera that is not connected leaves the mask at 0, so no message follows.
			DifferentContents = 0;

			if(ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.CONNECTION_SUCCEESS)
			{
				if(this.customTextBox1.Text != ApplicationData.ApplicationData.CameraManager[m_nID].Title)
				{
					this.DifferentContents |= 0x00000001;
				}

				if(this.comboBox3.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].CameraAudioInput)
				{
					this.DifferentContents |= 0x00000002;
				}

				if(this.comboBox6.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].AudioMicSense)
				{
					this.DifferentContents |= 0x00000004;
				}

				if(this.comboBox5.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].AudioFilter)
				{
					this.DifferentContents |= 0x00000008;
				}

				if(this.comboBox2.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].AudioMutePanTilt)
				{
					this.DifferentContents |= 0x00000010;
				}

				if(this.comboBox1.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].AudioMuteZoom)
				{
					this.DifferentContents |= 0x00000020;
				}

				if(this.checkBox_AudioOutput.Checked != ApplicationData.ApplicationData.CameraManager[m_nID].CameraAudioOutputSet)
				{
					this.DifferentContents |= 0x00000040;
				}

				if(this.comboBox4.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].CameraAudioOutputLevel)
				{
					this.DifferentContents |= 0x00000080;
				}
			}
		}

		public void ClearDifferentContents()
		{
			this.DifferentContents = 0;
		}

		public string CreateInfoMessage()
		{
			// Returns "" when the mask is zero. Otherwise it builds a localized warning line, a
			// header such as "CAM005 (Lobby2)" for m_nID 4 ({0:000} zero-pads m_nID + 1 to three
			// digits), and one "-" line per set bit in mask order. setButton_Click shows the
			// message only when it is not empty.
			string ReturnMessage ="";
			string sCameraNo;

			if(DifferentContents != 0)
			{
				ReturnMessage += string.Format(ApplicationData.ApplicationData.LocRM.GetString("SettingWarning") + "\n");
				sCameraNo = String.Format("{0:000}",(m_nID + 1));
				ReturnMessage += "\n CAM" + sCameraNo + " (" + this.customTextBox1.Text + ")";

				if((DifferentContents & 0x00000001) == 0x00000001)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle"));
				}
				
				if((DifferentContents & 0x00000002) == 0x00000002)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("AudioSettings.Input"));
				}

				if((DifferentContents & 0x00000004) == 0x00000004)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("MicSensitivity"));
				}

				if((DifferentContents & 0x00000008) == 0x00000008)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("AudioFilter"));
				}

				if((DifferentContents & 0x00000010) == 0x00000010)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("MutePanTilt"));
				}

				if((DifferentContents & 0x00000020) == 0x00000020)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("MuteZoom"));
				}
		
				if((DifferentContents & 0x00000040) == 0x00000040)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("AudioOutput"));
				}

				if((DifferentContents & 0x00000080) == 0x00000080)
				{
					ReturnMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("OutputLevel"));
				}
			}

			return ReturnMessage;
		}

		/// <summary>
		/// 背景色を設定します
		/// </summary>
		public void SetBackColor()
		{
			// Light blue marks the selected row on the panel, label, title box and button;
			// Init_BackColor restores white. The combo boxes and the check box keep their own
			// colors.
			panel1.BackColor = Color.FromArgb(192, 192,255);
			label1.BackColor = Color.FromArgb(192, 192,255);
			customTextBox1.BackColor = Color.FromArgb(192, 192,255);
			setButton.BackColor = Color.FromArgb(192, 192,255);
		}

		/// <summary>
		/// 背景色を初期化します。
		/// </summary>
		public void Init_BackColor()
		{
			panel1.BackColor = Color.FromArgb(255, 255,255);
			label1.BackColor = Color.FromArgb(255, 255,255);
			customTextBox1.BackColor = Color.FromArgb(255, 255,255);
			setButton.BackColor = Color.FromArgb(255, 255,255);
		}

		/// <summary>
		/// チェックボックスの状態を変更します
		/// </summary>
		/// <param name="bCheck"></param>
		/// <param name="no"></param>
		public void changeCheckBox(bool bCheck,int no)
		{
			// Only no = 3 acts: it sets the audio output box if that box is enabled, which marks
			// the row dirty when the value changes. Every other value of no changes nothing.
			switch( no )
			{
				case 0 :
					// Camera No.
					break ;
				case 1 :
					// Camera title.
					break ;
				case 2 :
					// Audio Input.
					break ;
				case 3 :
					// Audio Output.
					if(this.checkBox_AudioOutput.Enabled)
					{
						this.checkBox_AudioOutput.Checked = bCheck;
					}
					break ;
				case 4 :
					// Mic Sense.
					break ;
				case 5 :
					// Filter.
					break ;
				case 6 :
					// Mute PAN/TILT.
					break ;
				case 7 :
					// Mute ZOOM.
					break ;
				case 8 :
					// Output Level.
					break ;
			}
		}

		/// <summary>
		/// No.の表示を行います。
		/// </summary>
		/// <param name="strNumber"></param>
		public void initCameraNumber(string strNumber)
		{
			this.label1.Text = strNumber;
		}
		
		/// <summary>
		/// 行のコントロールの値を配置します
		/// </summary>
		/// <param name="buf"></param>
		/// <returns></returns>
		public bool copyRow(ref AudioSettingBuffer buf)
		{
			// Returns false and leaves buf untouched when the camera lacks audio support. The
			// filter and mute boxes are copied as items and the others as indexes. For SNC_RZ25N
			// and NSC_EPTZ25N the mute flags are cleared, so a later paste carries no mute values
			// from this row.
			bool bReturn=false;
			bool bEnabled = ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported;	// この条件はExcelから使用するシーン用
			if(bEnabled)
			{
				buf.m_imagemode = ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode;
				buf.m_bCheckBox_AudioOutput_Checked = this.checkBox_AudioOutput.Checked;
				buf.m_nComboBox6_SelectedIndex = this.comboBox6.SelectedIndex;
				buf.m_nComboBox5_SelectedItem = this.comboBox5.SelectedItem;
				buf.m_nComboBox4_SelectedIndex = this.comboBox4.SelectedIndex;
				
				// (Combo Box配置が逆)
				if( ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.SNC_RZ25N &&
					ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.NSC_EPTZ25N )
				{
					buf.bComboBox2 = true;
					buf.m_nComboBox2_SelectedItem = this.comboBox2.SelectedItem;
					buf.bComboBox1 = true;
					buf.m_nComboBox1_SelectedItem = this.comboBox1.SelectedItem;
				}
				else
				{
					buf.bComboBox2 = false;
					buf.bComboBox1 = false;
				}
				buf.m_nComboBox3_SelectedIndex = this.comboBox3.SelectedIndex;
				bReturn = true;
			}
			else
			{
				bReturn = false;
			}
			
			return bReturn;
		}

		/// <summary>
		/// １カメラに対してコピーされた値を配置します
		/// </summary>
		/// <param name="buf"></param>
		public void pasteRow(ref AudioSettingBuffer buf)
		{
			// Applies only when the target camera is enabled and audio-supported. The check box
			// and the input box are skipped when disabled, but comboBox6, comboBox5 and comboBox4
			// are set regardless; every programmatic change raises the row's change handlers.
			if(ApplicationData.ApplicationData.CameraManager[m_nID].Enabled && ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported )
			{
				if(this.checkBox_AudioOutput.Enabled)
				{
					this.checkBox_AudioOutput.Checked = buf.m_bCheckBox_AudioOutput_Checked;
				}
				
				this.comboBox6.SelectedIndex = buf.m_nComboBox6_SelectedIndex;
								
				this.comboBox5.SelectedItem = buf.m_nComboBox5_SelectedItem;

				this.comboBox4.SelectedIndex = buf.m_nComboBox4_SelectedIndex;

				if( ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.SNC_RZ25N && 
					ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.NSC_EPTZ25N)
				{
					if( buf.bComboBox1 )
					{
						this.comboBox1.SelectedItem = buf.m_nComboBox1_SelectedItem;
					}
					if( buf.bComboBox2 )
					{
						this.comboBox2.SelectedItem = buf.m_nComboBox2_SelectedItem;
					}
				}

				// Audio Input
				// ｺﾝﾎﾞﾎﾞｯｸｽ用にカメラ種別を取得
				CameraModel nCameraModel = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel;
				// Index 2 exists only in the three-entry input list, so for other models a copied
				// index 2 ends the method and keeps the current input selection. This is the last
				// step, so the values above are already applied when it returns.
				if( nCameraModel != CameraModel.SNC_RZ25N && nCameraModel != CameraModel.SNC_CH120)
				{
					// ｺﾝﾎﾞﾎﾞｯｸｽ値がOFF又はEXTでない場合は値を保持するように修正
					if( buf.m_nComboBox3_SelectedIndex == 2)
					{
						return;
					}
				}
				if(this.comboBox3.Enabled)
				{
					this.comboBox3.SelectedIndex = buf.m_nComboBox3_SelectedIndex;
				}
			}
		}

		// 選択カメラが接続中化どうか？
		public bool retEnabled()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Enabled;
		}

		/// <summary>
		/// カメラタイトルを返します。
		/// </summary>
		public string retCameraTitle()
		{
			return customTextBox1.Text.Trim();
		}
		
		/// <summary>
		/// カメラタイトルを設定します
		/// </summary>
		/// <param name="item"></param>
		public void CameraTitleSet(string item)
		{
			customTextBox1.Text = item;
		}

		/// <summary>
		/// IPアドレスを返します。
		/// </summary>
		public string retIPAddressOrURL()
		{
			// Reads the host from CameraManager rather than from any control on this row;
			// setButton_Click checks this value before a push.
			return ApplicationData.ApplicationData.CameraManager[m_nID].Host;
		}
	
		/// <summary>
		/// ポート番号を返します。
		/// </summary>
		public int retPort()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Port;
		}
	
		/// <summary>
		/// プロキシ使用するが返されます。
		/// </summary>
		public bool retProxy()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].ProxyEnabled;
		}
		public bool retSSL()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].UseSSL;
		}
		/// <summary>
		/// パスワードを返します。
		/// </summary>
		public string retCameraPassword()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Password;
		}

		/// <summary>
		/// 音声出力を設定します。
		/// </summary>
		public bool EnableAudioOutput
		{
			set
			{
				// For NSC_EPTZ25N the box is enabled just long enough to set Checked and is then
				// left disabled, whatever its state before. Either way a changed value raises
				// CheckedChanged and marks the row dirty.
				if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.NSC_EPTZ25N)
				{
					checkBox_AudioOutput.Enabled = true;
					checkBox_AudioOutput.Checked = value;
					checkBox_AudioOutput.Enabled = false;
				}
				else
				{
					checkBox_AudioOutput.Checked = value;
				}
			}
			get
			{
				return checkBox_AudioOutput.Checked;
			}
		}

		/// <summary>
		/// 音声入力を返します。
		/// </summary>
		public int retAudioInput()
		{
			return this.comboBox3.SelectedIndex;
		}

		/// <summary>
		/// 音声入力を設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioInputSet(int item)
		{
			// Same pattern as EnableAudioOutput: for NSC_EPTZ25N the box ends disabled. item must
			// lie within the current list, two or three entries depending on SetComboBox3, or
			// ComboBox throws ArgumentOutOfRangeException.
			if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.NSC_EPTZ25N)
			{
				this.comboBox3.Enabled = true;
				this.comboBox3.SelectedIndex = item;
				this.comboBox3.Enabled = false;
			}
			else
			{
				this.comboBox3.SelectedIndex = item;
			}
		}

		/// <summary>
		/// 音声入力感度を返します。
		/// </summary>
		public int retAudioMicSense()
		{
			return this.comboBox6.SelectedIndex;
		}

		/// <summary>
		/// 音声入力感度を設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioMicSenseSet(int item)
		{
			// Programmatic selection raises SelectedIndexChanged, so this marks the row dirty when
			// the value changes; item must be within -1..7 for the eight items. The other setters
			// below work the same way for their own lists.
			this.comboBox6.SelectedIndex = item;
		}

		/// <summary>
		/// Audio Filterを返します。
		/// </summary>
		public int retAudioFilter()
		{
			return this.comboBox5.SelectedIndex;
		}

		/// <summary>
		/// Audio Filterを設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioFilterSet(int item)
		{
			this.comboBox5.SelectedIndex = item;
		}
	
		/// <summary>
		/// 音声出力レベルを返します。
		/// </summary>
		public int retAudioOutputLevel()
		{
			return this.comboBox4.SelectedIndex;
		}

		/// <summary>
		/// 音声出力レベルを設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioOutputLevelSet(int item)
		{
			this.comboBox4.SelectedIndex = item;
		}

		/// <summary>
		/// パン・チルト操作時の音声出力についてを返します。
		/// </summary>
		public int retAudioMutePanTilt()
		{
			return this.comboBox2.SelectedIndex;
		}
		
		/// <summary>
		/// パン・チルト操作時の音声出力を設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioMutePanTiltSet(int item)
		{
			this.comboBox2.SelectedIndex = item;
		}

		/// <summary>
		/// ズーム操作時の音声出力についてを返します。
		/// </summary>
		public int retAudioMuteZoom()
		{
			return this.comboBox1.SelectedIndex;
		}
		
		/// <summary>
		/// ズーム操作時の音声出力を設定します。
		/// </summary>
		/// <param name="item"></param>
		public void AudioMuteZoomSet(int item)
		{
			this.comboBox1.SelectedIndex = item;
		}
		
		public void	SetAudioSupportedItemsEnabled()
		{
			// Gives one of three outcomes: an enabled, audio-supported camera gets live controls,
			// an enabled camera without audio gets every control disabled, and a disabled or
			// missing camera leaves the controls as they were.
			if( ApplicationData.ApplicationData.CameraManager[m_nID] != null )
			{
				if( ApplicationData.ApplicationData.CameraManager[m_nID].Enabled &&
					ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported )
				{
					label1.Enabled = true;
					customTextBox1.Enabled = true;
					checkBox_AudioOutput.Enabled = true;
					comboBox6.Enabled = true;
					comboBox5.Enabled = true;
					comboBox4.Enabled = true;
				
					// The mute boxes stay off for SNC_RZ25N and NSC_EPTZ25N, matching ReloadText,
					// which forces them to the first entry for those models.
					if( ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.SNC_RZ25N && ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel != CameraModel.NSC_EPTZ25N)
					{
						comboBox2.Enabled = true;
						comboBox1.Enabled = true;
					}
					else
					{
						comboBox2.Enabled = false;
						comboBox1.Enabled = false;
					}

					comboBox3.Enabled = true;
				}
				else 
					if( ApplicationData.ApplicationData.CameraManager[m_nID].Enabled )
				{
					label1.Enabled = false;
					customTextBox1.Enabled = false;
					checkBox_AudioOutput.Enabled = false;
					// Unchecking the box raises CheckedChanged if it was checked, which enables
					// the Set button even though every control is now disabled.
					checkBox_AudioOutput.Checked = false;
					comboBox6.Enabled = false;
					comboBox5.Enabled = false;
					comboBox4.Enabled = false;
					comboBox2.Enabled = false;
					comboBox1.Enabled = false;
					comboBox3.Enabled = false;
				}
			}
		}
	}
}
