/*
 * Shows one camera's JPEG-related settings as a single 990x40 row inside a parent
 * CameraSettingJpeg, which it reaches as Parent.Parent. The row holds the camera number, an audio
 * flag, the title, resolution, quality, rate, a live-recording audio flag and a Set button. Every
 * editing event bolds and enables the row's Set button and tells the parent, and clicks hand the
 * row to the parent so it can highlight it. On Set, the row checks host and title, pushes its
 * values through the parent's propertySet, and for an enabled camera sends them to the device on a
 * pool thread while a modal Sending dialog waits. After a send, the row reloads from the camera
 * and reports any item the device did not keep. All camera state is read from
 * ApplicationData.CameraManager indexed by m_nID, and which choices are offered or enabled depends
 * on the camera's image mode, definition, display mode, codec, model and the product settings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// PreCameraSettingJpeg の概要の説明です。
	/// </summary>
	public class PreCameraSettingJpeg : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Layout from left to right: label1 for the camera number, checkBox_Audio, customTextBox1
		/// for the title, comboBox3 for resolution, comboBox2 for quality, comboBox1 for rate,
		/// checkBox_LiveRecAudio and setButton.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox3;

		/// <summary>
		/// Read-only title field limited to 16 characters; its text is still checked against reg2
		/// in setButton_Click before a send.
		/// </summary>
		private CustomTextBox customTextBox1;

		private System.Windows.Forms.Button setButton;
		/// <summary>
		/// Index of this row's camera in ApplicationData.CameraManager, fixed at construction and
		/// used by every lookup in the class.
		/// </summary>
		private int m_nID;

        /// <summary>
        /// Cancellation flag shared with the pool thread: setButton_Click clears it before queuing
        /// the send and sets it under m_lock_SetStatus when the Sending dialog returns Cancel, and
        /// Setting reads it once under the same lock.
        /// </summary>
        private volatile bool bSetStatus;
        private System.Windows.Forms.CheckBox checkBox_Audio;
        private System.Windows.Forms.CheckBox checkBox_LiveRecAudio;

		#region Methods

        /// <summary>
        /// Draws the row's grid: a left edge, a bottom edge and vertical separators at fixed x
        /// positions that sit between the controls (76 falls between the label and the audio box at
        /// 90, and 320 falls just after the title box, which ends at 128 + 188 = 316).
        /// </summary>
        private void myPaint(Graphics g)
        {
            Pen pen = new Pen(Color.Gray, 1);

            g.DrawLine(pen, 0, 0, 0, 39);
            g.DrawLine(pen, 0, 39, 989, 39);
            g.DrawLine(pen, 76, 0, 76, 40);
            g.DrawLine(pen, 116, 0, 116, 40);
            g.DrawLine(pen, 320, 0, 320, 40);
            g.DrawLine(pen, 500, 0, 500, 40);
            g.DrawLine(pen, 680, 0, 680, 40);
            g.DrawLine(pen, 780, 0, 780, 40);
            g.DrawLine(pen, 860, 0, 860, 40);
            g.DrawLine(pen, 989, 0, 989, 40);

            pen.Dispose();
            // The Graphics passed in comes from panel1.CreateGraphics in the paint handler, so
            // this method owns it and disposes it along with the pen.
            g.Dispose();
        }

        /// <summary>
        /// Modal progress dialog for the current send; created in setButton_Click and closed by
        /// Setting on the worker thread through ok_close.
        /// </summary>
        private Sending sending = null;

        /// <summary>
        /// Set to true by Setting after a send, so the next comboBox3 click skips the parent
        /// highlight calls once and then clears the flag.
        /// </summary>
        private volatile bool bSetClick = false;
        private object m_lock_SetStatus = new object();

        /// <summary>
        /// Bit mask of settings the camera did not keep after a send: 1 audio, 2 title, 4
        /// resolution, 8 quality, 0x10 rate, 0x20 live-recording audio. CheckDifferentContents
        /// fills it, CreateInfoMessage reads it and ClearDifferentContents resets it.
        /// </summary>
        private uint DifferentContents = 0;

        #endregion

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the row for camera id, starting with white colors, a disabled Set button in
		/// regular font and the resolution list filled for the camera's current mode.
		/// </summary>
		public PreCameraSettingJpeg(int id)
		{
			m_nID = id;
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			// コンポーネント関数 InitializeComponent() の呼び出しの前に、コード等を追加してください。
			InitializeComponent();
			Init_BackColor();

			Font font = new Font("Arial", 9.75F , FontStyle.Regular);
			setButton.Font = font;
			setButton.Enabled = false;
			// The resolution list must be filled before any ResolutionSet call, because that call
			// picks an item by index.
			SetComboBox3();

			// Subscribes only when a camera exists at this index; Dispose makes the same check
			// before it unsubscribes.
			if(ApplicationData.ApplicationData.CameraManager[id] != null)
			{
				ApplicationData.ApplicationData.CameraManager[id].AlarmSettingUpdate += new TALVATO.VASW50.NetworkRecorder.CameraManagement.AlarmSettingUpdateEventHandler(PreCameraSettingJpeg_AlarmSettingUpdate);
			}
            
			// Runs after SetComboBox3 because AudioCheckBoxDisabled, which this may call, reads
			// comboBox3.SelectedIndex.
			SetAudioSupportedItemsEnabled();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Removing a freshly built delegate works because delegates compare equal when they
			// share the same target and method, so this undoes the constructor's subscription.
			if(ApplicationData.ApplicationData.CameraManager[m_nID] != null)
			{
				ApplicationData.ApplicationData.CameraManager[m_nID].AlarmSettingUpdate -= new TALVATO.VASW50.NetworkRecorder.CameraManagement.AlarmSettingUpdateEventHandler(PreCameraSettingJpeg_AlarmSettingUpdate);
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
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_LiveRecAudio = new System.Windows.Forms.CheckBox();
            this.checkBox_Audio = new System.Windows.Forms.CheckBox();
            this.customTextBox1 = new TALVATO.VASW50.NetworkRecorder.UI.CustomTextBox();
            this.setButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox_LiveRecAudio);
            this.panel1.Controls.Add(this.checkBox_Audio);
            this.panel1.Controls.Add(this.customTextBox1);
            this.panel1.Controls.Add(this.setButton);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Controls.Add(this.comboBox3);
            this.panel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(990, 40);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // checkBox_LiveRecAudio
            // 
            this.checkBox_LiveRecAudio.Location = new System.Drawing.Point(812, 8);
            this.checkBox_LiveRecAudio.Name = "checkBox_LiveRecAudio";
            this.checkBox_LiveRecAudio.Size = new System.Drawing.Size(16, 16);
            this.checkBox_LiveRecAudio.TabIndex = 6;
            this.checkBox_LiveRecAudio.CheckedChanged += new System.EventHandler(this.checkBox_LiveRecAudio_CheckedChanged);
            this.checkBox_LiveRecAudio.Click += new System.EventHandler(this.checkBox_LiveRecAudio_Click);
            // 
            // checkBox_Audio
            // 
            this.checkBox_Audio.Location = new System.Drawing.Point(90, 8);
            this.checkBox_Audio.Name = "checkBox_Audio";
            this.checkBox_Audio.Size = new System.Drawing.Size(16, 16);
            this.checkBox_Audio.TabIndex = 1;
            this.checkBox_Audio.CheckedChanged += new System.EventHandler(this.checkBox_Audio_CheckedChanged);
            this.checkBox_Audio.Click += new System.EventHandler(this.checkBox_Audio_Click);
            // 
            // customTextBox1
            // 
            this.customTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.customTextBox1.Font = new System.Drawing.Font("Arial", 10F);
            this.customTextBox1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.customTextBox1.Location = new System.Drawing.Point(128, 8);
            this.customTextBox1.MaxLength = 16;
            this.customTextBox1.Name = "customTextBox1";
            this.customTextBox1.ReadOnly = true;
            this.customTextBox1.Size = new System.Drawing.Size(188, 16);
            this.customTextBox1.TabIndex = 2;
            this.customTextBox1.Text = "";
            this.customTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.customTextBox1_MouseDown);
            // 
            // setButton
            // 
            this.setButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setButton.Location = new System.Drawing.Point(900, 8);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(64, 24);
            this.setButton.TabIndex = 7;
            this.setButton.Text = "Set";
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "CAM.No";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "MAX",
            "0.5s",
            "1s",
            "2s",
            "3s",
            "5s",
            "10s",
            "15s",
            "20s",
            "30s",
            "1m",
            "2m",
            "3m",
            "5m",
            "10m",
            "15m",
            "20m",
            "30m",
            "1h"});
            this.comboBox1.Location = new System.Drawing.Point(700, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(70, 22);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox1_KeyPress);
            this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Location = new System.Drawing.Point(540, 8);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(96, 22);
            this.comboBox2.TabIndex = 4;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.comboBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox2_KeyPress);
            this.comboBox2.Click += new System.EventHandler(this.comboBox2_Click);
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox3.Location = new System.Drawing.Point(360, 8);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(96, 22);
            this.comboBox3.TabIndex = 3;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            this.comboBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox3_KeyPress);
            this.comboBox3.Click += new System.EventHandler(this.comboBox3_Click);
            // 
            // PreCameraSettingJpeg
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PreCameraSettingJpeg";
            this.Size = new System.Drawing.Size(990, 40);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region Methods

        /// <summary>
        /// 言語変更
        /// </summary>
		public void ReloadText()
		{
            // 言語変更の途中でイベント発生しないように
            comboBox2.SelectedIndexChanged -= new System.EventHandler(this.comboBox2_SelectedIndexChanged);

            // Replaces only the first rate entry, "MAX", with its localized text; the other rate
            // labels are the same in every language, and the index order that retRate relies on is
            // kept.
            comboBox1.Items.RemoveAt(0);
            comboBox1.Items.Insert(0, ApplicationData.ApplicationData.LocRM.GetString("Area_Max"));

            string FontType = ApplicationData.ApplicationData.LocRM.GetString("Font");
            // Japanese text gets a fixed 9.75 pt size, while other languages keep the combo's
            // current size and change only the font family.
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja")
            {
                comboBox1.Font = new Font(FontType, 9.75F);
            }
            else
            {
                comboBox1.Font = new Font(FontType, comboBox1.Font.SizeInPoints);
            }

            // Rebuilds the quality list in the resource's language. The Bitrate entry is appended
            // only when the camera is already in Bitrate mode, so that the cast of Quality to an
            // index lands on an existing item, and the combo is then locked because that mode
            // cannot be chosen here.
            ArrayList qualityItems = new ArrayList();
            comboBox2.Items.Clear();

            qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
            qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
            qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
            qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
            qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
            if (ApplicationData.ApplicationData.CameraManager[m_nID].Quality == TALVATO.VASW50.NetworkRecorder.CameraManagement.Quality.Bitrate)
            {
                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Bitrate"));
                comboBox2.Items.AddRange(qualityItems.ToArray());
                // This assignment would normally raise SelectedIndexChanged and enable the Set
                // button, which is why the handler is unhooked above while the list is rebuilt.
                comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].Quality;
                comboBox2.Enabled = false;
            }
            else
            {
                comboBox2.Items.AddRange(qualityItems.ToArray());
                comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].Quality;
            }

            setButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SET");

            // 言語変更の途中でイベント発生しないように
            comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            
		}

        /// <summary>
        /// 解像度要素の入力
        /// </summary>
		public void SetComboBox3()
		{
           
            // Nothing is filled when the camera entry is missing or disabled, or when the image
            // mode is neither NTSC nor PAL, so the combo keeps whatever it held before.
            if (ApplicationData.ApplicationData.CameraManager[m_nID] != null)
            {
                if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
                {
                    // Fills the resolution list. The position of each entry matters: retResolution
                    // returns the selected index, and CheckDifferentContents and pasteRow compare
                    // or copy that index as is.
                    lock(this)
                    {
                        if(ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
                        {
                            // The mode's default text is assigned first and replaced below in the
                            // D2 branches, which also set their own default text.
                            comboBox3.Text = "720x240";

                            // サイクリックスキャンはD2のみ
                            if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.D2)
                            {
                                comboBox3.Items.Clear();

                                // For a 16:9 sensor, any display mode but 16:9-only (4:3-only or
                                // none fixed) offers the full 4:3 list up to 2288x1712.
                                if (ApplicationData.ApplicationData.CameraManager[m_nID].ResolutionType == ResolutionType._16_9type &&
                                    ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw != DisplayModeSw.DisplayMode_1_1Only)
                                {
                                    // In this branch a 16:9 sensor shows the 16:9 list only for
                                    // DisplayMode_16_9Only, and otherwise shows the full
                                    // seven-entry 4:3 list.
                                    if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.DisplayMode_16_9Only)
                                    {
                                        comboBox3.Text = "1920x1080";

                                        object[] itemObject = { "640x360", "1024x576", "1280x720", "1920x1080" };
                                        comboBox3.Items.AddRange(itemObject);
                                    }
                                    else
                                    {
                                        comboBox3.Text = "640x480";
                                        object[] itemObject = { "320x240", "640x480", "800x600", "1024x768", "1280x960", "1600x1200", "2288x1712" };
                                        comboBox3.Items.AddRange(itemObject);
                                    }
                                }
                                else if(ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.DisplayMode_16_9Only)
                                {
                                    comboBox3.Text = "1920x1080";
                                    object[] itemObject = { "640x360", "1024x576", "1280x720", "1920x1080" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                                else if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.DisplayMode_4_3Only)
                                {
                                    comboBox3.Text = "640x480";
                                    object[] itemObject = { "320x240", "640x480", "800x600", "1024x768" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                                else
                                {
                                    comboBox3.Text = "640x480";
                                    object[] itemObject = { "320x240", "640x480", "800x600", "1024x768", "1280x960", "1600x1200", "2288x1712" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                            }
                            else if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.MPEG4)
                            {
                                // Non-D2 MPEG4 cameras get the NTSC sizes, with no DFFC entries.
                                object[] itemObject = { "176x120","360x240", "720x240", "640x480","720x480"};
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                            else if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4586P2 ||
                                     ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4586P2)
                            {
                                // For this model family, index 3 is "640x480";
                                // AudioCheckBoxDisabled relies on that index to switch audio off.
                                object[] itemObject = { "180x120","360x240", "720x240", "640x480"};
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                            else
                            {
                                // Other non-D2 NTSC cameras also offer the two DFFC variants at
                                // indexes 5 and 6.
                                object[] itemObject = { "180x120","360x240", "720x240", "640x480","720x480","640x480DFFC","720x480DFFC"};
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                        }
                        else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
                        {
                            // PAL follows the same pattern as NTSC, with PAL heights, and has no
                            // separate 16:9-sensor case in its D2 branch.
                            comboBox3.Text = "720x286";
                            
                            // サイクリックスキャンはD2のみ
                            if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.D2)
                            {
                                comboBox3.Items.Clear();
                                
                                if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.DisplayMode_16_9Only)
                                {
                                    comboBox3.Text = "1920x1080";
                                    object[] itemObject = { "640x360", "1024x576", "1280x720", "1920x1080" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                                else if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.DisplayMode_4_3Only)
                                {
                                    comboBox3.Text = "640x480";
                                    object[] itemObject = { "320x240", "640x480", "800x600", "1024x768" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                                else
                                {
                                    comboBox3.Text = "640x480";
                                    object[] itemObject = { "320x240", "640x480", "800x600", "1024x768", "1280x960", "1600x1200", "2288x1712" };
                                    comboBox3.Items.AddRange(itemObject);
                                }
                            }
                            else if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.MPEG4)
                            {
                                object[] itemObject = { "176x144","360x288", "720x288", "640x480","720x576" };
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                            else if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4586P2 ||
                                     ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4586P2)
                            {
                                // As in the NTSC list, index 3 for this model family is "640x480",
                                // which AudioCheckBoxDisabled checks.
                                object[] itemObject = { "180x143","360x286","720x286", "640x480" };
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                            else
                            {
                                object[] itemObject = { "180x143", "360x286", "720x286", "640x480","720x572","640x480DFFC","720x572DFFC"};
                                comboBox3.Items.Clear();
                                comboBox3.Items.AddRange(itemObject);
                            }
                        }
                        else
                        {
                            return ;
                        }
                    }
                }
            }
		}
        #endregion

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paints through a new Graphics from CreateGraphics, which myPaint disposes.
			myPaint(panel1.CreateGraphics());
     	}
        
     
        /// <summary>
        /// 初期化
        /// </summary>
        public void enabledSetButton()
        {
            System.Drawing.Font font;
            font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.setButton.Font = font;
            this.setButton.Enabled = false;
        }
        
        /// <summary>
        /// セットボタンのEnabled確認
        /// </summary>
        /// <returns></returns>
        public bool askEnabledSetButton()
        {
            // Lets the parent ask whether this row has unsent edits, because every edit handler
            // enables the button and every completed Set disables it.
            return setButton.Enabled;
        }
        #region "コンボボックスキー入力禁止"

        /// <summary>
        /// Swallows every typed character so the drop-down lists can be changed only with the
        /// mouse; the other two combos do the same.
        /// </summary>
        private void comboBox1_KeyPress(object sender, KeyPressEventArgs e){
            e.Handled = true;
        }

		private void comboBox2_KeyPress(object sender, KeyPressEventArgs e)
		{
            e.Handled = true;
        }

		private void comboBox3_KeyPress(object sender, KeyPressEventArgs e)
		{
            e.Handled = true;
        }

        #endregion
        
        /// <summary>
        /// Saves the alarm recorder settings whenever the camera raises AlarmSettingUpdate; the
        /// camera id passed in is not used.
        /// </summary>
        private void  PreCameraSettingJpeg_AlarmSettingUpdate(int CameraID)
        {
            ApplicationData.ApplicationData.AlarmRecorderManager.Save();
        }
		/// <summary>
		/// Each edit handler follows the same pattern: the Set button turns bold and enabled as a
		/// sign of pending changes, then the grandparent CameraSettingJpeg recomputes its Set All
		/// button.
		/// </summary>
		private void checkBox_Audio_CheckedChanged(object sender, System.EventArgs e)
		{
            System.Drawing.Font font;
            font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.setButton.Font = font;
            this.setButton.Enabled = true;

			CameraSettingJpeg parentobj = this.Parent.Parent as CameraSettingJpeg;
			parentobj.ValidSetAllButton();
		}

		/// <summary>
		/// A new resolution can change whether audio is allowed, for example index 3 on the 4586P2
		/// models, so the audio boxes are re-evaluated.
		/// </summary>
		private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            System.Drawing.Font font;
            font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.setButton.Font = font;
            this.setButton.Enabled = true;

			CameraSettingJpeg parentobj = this.Parent.Parent as CameraSettingJpeg;
			parentobj.ValidSetAllButton();
            SetAudioSupportedItemsEnabled();
		}
		
        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Checks for a parent because comboBox2's selection is also changed in code, through
            // QualitySet and SetJpegSupportedItemsEnabled, which can happen before the row is
            // placed in its container.
            if (this.Parent != null)
            {
                System.Drawing.Font font;
                font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
                this.setButton.Font = font;
                this.setButton.Enabled = true;

                CameraSettingJpeg parentobj = this.Parent.Parent as CameraSettingJpeg;
                parentobj.ValidSetAllButton();
            }
        }

		/// <summary>
		/// The rate affects live-recording audio: AudioCheckBoxDisabled clears and disables it when
		/// the index is above LiveRate.Rate10.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            System.Drawing.Font font;
            font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.setButton.Font = font;
            this.setButton.Enabled = true;

			CameraSettingJpeg parentobj = this.Parent.Parent as CameraSettingJpeg;
			parentobj.ValidSetAllButton();
            
            SetAudioSupportedItemsEnabled();
		}
        
        private void checkBox_LiveRecAudio_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Drawing.Font font;
            font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.setButton.Font = font;
            this.setButton.Enabled = true;

            CameraSettingJpeg parentobj = this.Parent.Parent as CameraSettingJpeg;
            parentobj.ValidSetAllButton();

            SetAudioSupportedItemsEnabled();
        }
       
        private void panel1_paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			myPaint(panel1.CreateGraphics());
		}
        
        /// <summary>
        /// Click handlers make this row the parent's current row: the parent recolors it, updates
        /// its Copy and Browser buttons, and focus moves to the clicked control.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();

			panel1.Focus();
		}

        private void label1_Click(object sender, System.EventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();

            label1.Focus();
        }

        private void checkBox_Audio_Click(object sender, System.EventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();

            checkBox_Audio.Focus();
        }
        
        private void customTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();

            customTextBox1.Focus();
        }

        /// <summary>
        /// Skips the row-selection calls once after a send, when Setting has set bSetClick, and
        /// always clears the flag afterwards.
        /// </summary>
        private void comboBox3_Click(object sender, System.EventArgs e)
        {
            if (!bSetClick)
            {
                CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

                parent1.changeBackColor(this);
                parent1.CopyButtonEnabled();
                parent1.BrowserButtonEnabled();
            }
            bSetClick = false;
        }
        
        private void comboBox2_Click(object sender, System.EventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();
        }
        
        private void comboBox1_Click(object sender, System.EventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();
        }
        
        private void checkBox_LiveRecAudio_Click(object sender, System.EventArgs e)
        {
            CameraSettingJpeg parent1 = this.Parent.Parent as CameraSettingJpeg;

            parent1.changeBackColor(this);
            parent1.CopyButtonEnabled();
            parent1.BrowserButtonEnabled();

            checkBox_LiveRecAudio.Focus();
        }

        /// <summary>
        /// Runs a Set for this row: it validates, hands the values to the parent, then either saves
        /// locally for a disabled camera or sends to the device and reports the result.
        /// </summary>
        private void setButton_Click(object sender, System.EventArgs e)
        {
            string strMessage = "";

            // 背景色変更
            CameraSettingJpeg parent = this.Parent.Parent as CameraSettingJpeg;
            parent.changeBackColor(this);

            // ----- IPアドレスチェック -----
            //正規表現でのチェック
            Regex reg = new Regex(@"^[^\x3A]+$");
            try
            {
                if (retIPAddressOrURL().Trim() != "" && reg.IsMatch(retIPAddressOrURL().Trim()) != true)
                {
                    MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError") , "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (retIPAddressOrURL().Trim() != "")
                {
                    //URLでの形式チェック
                    UriBuilder ur = new UriBuilder(retIPAddressOrURL().Trim());
                }
            }
            catch (UriFormatException)
            {
                MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError") , "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch (ArgumentNullException)
            {
                // A null host from retIPAddressOrURL ends the Set silently, without any message.
                return;
            }

            //カメラタイトルのチェック
            Regex reg2 = new Regex(@"^[\x00-\x21\x23-\x7F]+$");
            if ((customTextBox1.Text.Trim() != "") && (reg2.IsMatch(customTextBox1.Text.Trim()) != true))
            {
                //テキストボックスのフィールドの正規表現によるチェック．ASCII制御文字以外の，ASCII文字であることをチェックする．

                MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.TittleError"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //カメラ設定のデータを親ページに送る
            parent.propertySet(m_nID,false);

            ////設定
            if (retEnabled() == false)
            {
                // For a disabled camera nothing is sent: the row goes back to its idle look, the
                // parent's Set All state is refreshed and the settings are saved at once.
                parent.SetState = true;
                System.Drawing.Font font;
                font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
                this.setButton.Font = font;
                this.setButton.Enabled = false;
                parent.enabledSetAllButton();
                // Stores whether the audio box is enabled, not whether it is checked, as the
                // camera's AudioSupported value. SetAudioSupportedItemsEnabled later reads this
                // value and keeps both audio boxes disabled while it is false.
                ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported = checkBox_Audio.Enabled;
                ApplicationData.ApplicationData.CameraManager.Save();
            }
            else
            {
                // The flag is cleared before the work item is queued. Setting reads it only once
                // at its start, so a Cancel sets it in time only if the worker has not yet reached
                // that read.
                bSetStatus = false;
                sending = new Sending();
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(SendSetting), true);
                // ShowDialog blocks this handler but keeps the UI message loop running, which lets
                // the worker's Invoke of RefreshRowAfterSend run while the dialog is open. The
                // dialog returns when Setting calls ok_close.
                if (sending.ShowDialog(this) == DialogResult.Cancel)
                {
                    lock (m_lock_SetStatus)
                    {
                        bSetStatus = true;
                    }
                }

                System.Drawing.Font font;
                font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
                this.setButton.Font = font;
                this.setButton.Enabled = false;
                ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported = checkBox_Audio.Enabled;
                ApplicationData.ApplicationData.CameraManager.Save();
                // The Set All state is refreshed after both a completed send and a cancelled one,
                // because the row's Set button has been disabled in either case.
                parent.enabledSetAllButton(); // キャンセルでもセットボタンをアンアクティブにするので、位置を移動 

                //さらにエラー時の処理を追加
                if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled && ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus != ConnectionStatus.NoError)
                {
                    ErrorResult error = new ErrorResult(m_nID);
                    error.ShowDialog(this);
                }
                if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled && ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.NoError)
                {
                    strMessage= this.CreateInfoMessage();
                    if (string.Compare(strMessage, "") != 0)
                    {
                        MessageBox.Show(this, strMessage, "Network Recorder", MessageBoxButtons.OK);
                    }
                }
                // Resets the mask so that a later message reflects only the next send.
                ClearDifferentContents();
            }
        }

        /// <summary>
        /// Pool-thread entry point. Any exception from Setting is discarded, so the UI learns of
        /// failures only through the camera's ConnectionStatus.
        /// </summary>
        private void SendSetting(object obj)
        {
            try
            {
                Setting();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the settings unless the dialog was already cancelled. Once a save succeeds, it
        /// reloads the camera's settings, waits 500 ms and then refreshes the row on the UI thread.
        /// </summary>
        private void Setting()
        {
            bool bSetStatus_;
            lock(m_lock_SetStatus)
            {
                bSetStatus_ = bSetStatus;
            }
            if (!bSetStatus_)
            {
                CameraSettingJpeg parent = this.Parent.Parent as CameraSettingJpeg;
                try
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].SaveJpegSettingsToCamera())
                    {
                        ApplicationData.ApplicationData.CameraManager[m_nID].LoadJpegSettingsFromCamera();
                        Thread.Sleep(500);
                        // Invoke marshals the refresh onto the UI thread, because the row's
                        // controls cannot be touched from this pool thread.
                        this.Invoke(new MethodInvoker(RefreshRowAfterSend));
                    }
                }
                catch (Exception)
                {
                }
                // Whether or not the send succeeded, the next comboBox3 click is kept from
                // re-highlighting the row, and the parent is flagged as set.
                bSetClick = true;
                parent.SetState = true;

            }
            // Closing the dialog happens on every path, including a cancelled one, so ShowDialog
            // in setButton_Click can always return.
            sending.ok_close();
        }

        /// <summary>
        /// Runs on the UI thread after a reload. The comparison must come before propertyGet, which
        /// presumably rewrites the row from the reloaded camera values, so that the row still shows
        /// what the user asked for while it is compared.
        /// </summary>
        private void RefreshRowAfterSend()
        {
            CameraSettingJpeg parent = this.Parent.Parent as CameraSettingJpeg;
            CheckDifferentContents();
            parent.SetSupportedItemsEnabled(m_nID);
            parent.propertyGet(m_nID);
        }

        #region 設定内容の差異(カメラタイトル、ビットレートなど)を調べる

        /// <summary>
        /// Rebuilds the mismatch mask by comparing each control with the values reloaded from the
        /// camera. For example, if the audio box differs from EnableAudio and the rate index
        /// differs from Rate, the result is 1 | 0x10 = 0x11.
        /// </summary>
        public void CheckDifferentContents()
        {

            DifferentContents = 0;

            // 設定変更
            if (ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.NoError)
            {
                // Audio
                if ((checkBox_Audio.Checked != ApplicationData.ApplicationData.CameraManager[m_nID].EnableAudio))
                {
                    DifferentContents |= 1;
                }

                // CaremaTitle
                if (customTextBox1.Text != ApplicationData.ApplicationData.CameraManager[m_nID].Title)
                {
                    DifferentContents |= 2;
                }

                // ImageSize
                if (comboBox3.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].LiveResolution)
                {
                    DifferentContents |= 4;
                }

                // Quality
                if (comboBox2.Enabled && comboBox2.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].Quality)
                {
                    DifferentContents |= 8;
                }

                // Rate 
                if (comboBox1.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].Rate)
                {
                    DifferentContents |= 0x10;
                }

                if (checkBox_LiveRecAudio.Checked != ApplicationData.ApplicationData.CameraManager[m_nID].EnableAudioLiveRec)
                {
                    DifferentContents |= 0x20;
                }
            }

        }


        /// <summary>
        /// 異なる内容フラグをリセットする．
        /// </summary>
        public void ClearDifferentContents()
        {
            DifferentContents = 0;
        }

        /// <summary>
        /// カメラ設定完了メッセージを生成
        /// </summary>
        /// <returns></returns>
        public string CreateInfoMessage()
        {
            string strMessage = "";

            if (DifferentContents != 0 )
            {
                strMessage += string.Format(ApplicationData.ApplicationData.LocRM.GetString("SettingWarning") + "\n" );
                strMessage += string.Format("\n CAM{0:000} ({1})" , m_nID + 1, customTextBox1.Text);

                // Audio
                if ((DifferentContents & 0x01) == 0x01)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio"));
                }
                // CaremaTitle
                if ((DifferentContents & 0x02) == 0x02)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle"));
                }
                // ImageSize
                if ((DifferentContents & 0x04) == 0x04)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Resolution"));
                }
                // Quality
                if ((DifferentContents & 0x08) == 0x08)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Quality"));
                }
                // Rate 
                if ((DifferentContents & 0x10) == 0x10)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Rate"));
                }
                // Digital Audio Live Recode
                if ((DifferentContents & 0x20) == 0x20)
                {
                    strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio"));
                }
            }

            return strMessage;
        }

        #endregion

        /// <summary>
        /// Highlight colors for the selected row; the three combo boxes keep their own colors.
        /// </summary>
        public void SetBackColor()
		{
            panel1.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
			label1.BackColor = System.Drawing.Color.FromArgb(192,192,255);
			customTextBox1.BackColor = System.Drawing.Color.FromArgb(192,192,255);
			setButton.BackColor = System.Drawing.Color.FromArgb(192,192,255);
            checkBox_Audio.BackColor = System.Drawing.Color.FromArgb(192,192,255);
            checkBox_LiveRecAudio.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
		}

		/// <summary>
		/// Resets the same controls that SetBackColor colors back to white.
		/// </summary>
		public void Init_BackColor()
		{
            panel1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			label1.BackColor = System.Drawing.Color.FromArgb(255,255,255);
			customTextBox1.BackColor = System.Drawing.Color.FromArgb(255,255,255);
			setButton.BackColor = System.Drawing.Color.FromArgb(255,255,255);
            checkBox_Audio.BackColor = System.Drawing.Color.FromArgb(255,255,255);
            checkBox_LiveRecAudio.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
		}
        
        /// <summary>
        /// Sets one audio box from the parent, where no is 1 for checkBox_Audio and 2 for
        /// checkBox_LiveRecAudio. Any other value is ignored, and a disabled box is left unchanged.
        /// </summary>
        public void changeCheckBox(bool bCheck,int no)
        {
            switch (no)
            {
                case 1:
                    if (checkBox_Audio.Enabled == true)
                    {
                        checkBox_Audio.Checked = bCheck;
                    }
                    break;
                case 2:
                    if (checkBox_LiveRecAudio.Enabled == true)
                    {
                        checkBox_LiveRecAudio.Checked = bCheck;
                    }
                    break;
            }
        }
        
        public void initCameraNumber(string strNumber)
        {
            label1.Text = strNumber;
        }
        
        /// <summary>
        /// Copies this row into a buffer for pasting. The camera's model, codec, definition and
        /// display mode are stored with the values so that pasteRow can tell whether a resolution
        /// index means the same thing on the target row.
        /// </summary>
        public void copyRow(ref CameraSettingBufferJpeg buf)
        {
            buf.m_cameramodel = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel;
            buf.m_CameraModelCodec = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec;
            buf.m_Definition= ApplicationData.ApplicationData.CameraManager[m_nID].Definition;
            buf.m_DispModeSw = ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw;

            buf.m_bCheckBox_Audio_Checked = checkBox_Audio.Checked;
            
            // Resolution is stored as an index, while quality and rate are stored as the selected
            // item objects, which pasteRow selects again by value.
            buf.m_nComboBox3_SelectedIndex = comboBox3.SelectedIndex; 
            buf.m_nComboBox2_SelectedItem = comboBox2.SelectedItem; 
            buf.m_nComboBox1_SelectedItem = comboBox1.SelectedItem; 
            buf.m_bCheckBox_LiveRecAudio_Checked = checkBox_LiveRecAudio.Checked;        
        }
        
        /// <summary>
        /// Pastes a buffer from copyRow into this row. Disabled controls keep their values, and the
        /// resolution is applied only when the source row's list has the same layout.
        /// </summary>
        public void pasteRow(ref CameraSettingBufferJpeg buf)
        {   
            if (checkBox_Audio.Enabled == true)
            {   
                checkBox_Audio.Checked = buf.m_bCheckBox_Audio_Checked;
            }
            // The resolution index is copied only when codec, definition and display mode match,
            // and the model is the same or is one of the listed pairs that differ only in the P2
            // variant. Otherwise the same index could point to a different size in this row's
            // list.
            if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == buf.m_CameraModelCodec &&
                ApplicationData.ApplicationData.CameraManager[m_nID].Definition == buf.m_Definition && 
                ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == buf.m_DispModeSw)
            {
                if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == buf.m_cameramodel)
                {
                    comboBox3.SelectedIndex = buf.m_nComboBox3_SelectedIndex;
                }
                else
                {
                    if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4897 &&
                            buf.m_cameramodel == CameraModel.VCCM4897P2
                            ) ||
                        (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4897P2 &&
                            buf.m_cameramodel == CameraModel.VCCM4897 )  ||
                       (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4897 &&
                            buf.m_cameramodel == CameraModel.VCC4897P2  ) ||
                       (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4897P2 &&
                            buf.m_cameramodel == CameraModel.VCC4897 )
                        )
                    {
                        comboBox3.SelectedIndex = buf.m_nComboBox3_SelectedIndex;
                    }
                }
            }

            if (comboBox2.Enabled == true)
            {
                // Selecting by item only works when the stored object is found in the list. A
                // quality string copied under another language, or the Bitrate entry pasted into a
                // five-item list, finds no match here.
                comboBox2.SelectedItem = buf.m_nComboBox2_SelectedItem;
            }

            comboBox1.SelectedItem = buf.m_nComboBox1_SelectedItem;
            if (checkBox_LiveRecAudio.Enabled == true)
            {
                checkBox_LiveRecAudio.Checked = buf.m_bCheckBox_LiveRecAudio_Checked;
            }

        }

        
        /// <summary>
        /// The rest of these members read or write single values for the parent. Values that come
        /// from the camera record (enabled state, host, port, proxy, SSL, password) are read from
        /// CameraManager, while rate, quality, resolution and title are read from the row's
        /// controls.
        /// </summary>
        public bool retEnabled()
        {
            return ApplicationData.ApplicationData.CameraManager[m_nID].Enabled;
        }

		public string retCameraTitle()
		{
			return customTextBox1.Text.Trim();
		}

		public void CameraTitleSet(string item)
		{
			customTextBox1.Text = item;
		}

		public string retIPAddressOrURL()
		{
            return ApplicationData.ApplicationData.CameraManager[m_nID].Host;
		}

		public int retPort()
		{
            return ApplicationData.ApplicationData.CameraManager[m_nID].Port;
		}

		public bool retProxy()
		{
            return ApplicationData.ApplicationData.CameraManager[m_nID].ProxyEnabled;
		}

		public bool retSSL()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].UseSSL;
		}

		public string retCameraPassword()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Password;
		}

		public LiveRate retRate()
		{
			// Rate and quality are turned into their enums straight from the selected index, so
			// the combo lists must stay in enum order; -1 is passed through when nothing is
			// selected.
			return (LiveRate)comboBox1.SelectedIndex;
		}

		public void RateSet(LiveRate item)
		{
			comboBox1.SelectedIndex = (int)item;
		}
		public Quality retQuality()
		{
			return (Quality)comboBox2.SelectedIndex;
		}

		public void QualitySet(Quality item)
		{
            // Treats -1 as no value and leaves the current selection in place.
            if ((int)item == -1)
                return;

			comboBox2.SelectedIndex = (int)item;
		}

		public int retResolution()
		{
			return comboBox3.SelectedIndex;
		}

		/// <summary>
		/// Sets the resolution index only for NTSC or PAL cameras. For any other mode the list was
		/// never filled by SetComboBox3, so the call does nothing.
		/// </summary>
		public void ResolutionSet(int item)
		{
            if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
            {
                comboBox3.SelectedIndex = item;
            }
            else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
            {
                comboBox3.SelectedIndex = item;
            }
        }

        #region Properties
        public Boolean EnableAudio
        {
            get { return checkBox_Audio.Checked; }
            set { checkBox_Audio.Checked = value; }
        }

        public Boolean EnableAudioLiveRec
        {
            get { return checkBox_LiveRecAudio.Checked; }
            set { checkBox_LiveRecAudio.Checked = value; }
        }


        /// <summary>
        /// Exposes whether audio can be changed on this row, which the row itself also stores as
        /// AudioSupported on Set.
        /// </summary>
        public bool AudioItemsEnabled
        {
            get
            {
                return checkBox_Audio.Enabled;
            }
        }
        #endregion

        public void LiveRecAudioDisabled()
        {
            checkBox_LiveRecAudio.Enabled = false;
        }

        /// <summary>
        /// Decides whether the audio boxes can be used. They are blocked while the camera's
        /// AudioSupported is false, and are otherwise opened only for an enabled MPEG4 or JPEG2000
        /// camera, with live-recording audio also requiring ProductFlag and a software model other
        /// than FREE. AudioCheckBoxDisabled then narrows the result by resolution and rate.
        /// </summary>
        public void SetAudioSupportedItemsEnabled()
        {
            if (ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported == false)
            {
                checkBox_Audio.Enabled = false;
                checkBox_LiveRecAudio.Enabled = false;
                return;
            }

            if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
            {
                if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.MPEG4 ||
                    ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.JPEG2000)
                {
                    // 参考:CAM-2100対策
                    checkBox_Audio.Enabled = true;
                    if (ApplicationData.ApplicationData.OtherSettings.ProductFlag == true && ApplicationData.ApplicationData.OtherSettings.SoftwareModel != TALVATO.VASW50.NetworkRecorder.ApplicationData.OtherSettings.SoftModel_enum.FREE)
                    {
                        checkBox_LiveRecAudio.Enabled = true;
                    }
                    
                    AudioCheckBoxDisabled();

                    return;
                }
            }
            // Disabled cameras and other codecs end with both boxes disabled; their Checked values
            // are left as they are.
            checkBox_Audio.Enabled = false;
            checkBox_LiveRecAudio.Enabled = false;
        }

        /// <summary>
        /// Refines the audio boxes for the current resolution and rate. On the 4586P2 models, index
        /// 3 ("640x480" in both the NTSC and PAL lists) clears and disables both boxes. Otherwise
        /// audio is enabled, and live-recording audio is cleared and disabled when the rate index
        /// is above LiveRate.Rate10.
        /// </summary>
        public void AudioCheckBoxDisabled()
        {
            if (ApplicationData.ApplicationData.CameraManager[m_nID] != null)
            {
                if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
                {
                    if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4586P2 || ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4586P2)
                        && comboBox3.SelectedIndex == 3)
                    {
                        checkBox_Audio.Checked = false;
                        checkBox_LiveRecAudio.Checked = false;
                        checkBox_Audio.Enabled = false;
                        checkBox_LiveRecAudio.Enabled = false;
                    }
                    else
                    {
                        // 参考:CAM-2100対策
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported == false)
                        {
                            // Leaves the boxes as the caller set them while the camera reports no
                            // audio support.
                            return;
                        }
                        checkBox_Audio.Enabled = true;
                        if (ApplicationData.ApplicationData.OtherSettings.ProductFlag == true && ApplicationData.ApplicationData.OtherSettings.SoftwareModel != TALVATO.VASW50.NetworkRecorder.ApplicationData.OtherSettings.SoftModel_enum.FREE)
                        {
                            if (comboBox1.SelectedIndex > (int)TALVATO.VASW50.NetworkRecorder.CameraManagement.LiveRate.Rate10)
                            {
                                checkBox_LiveRecAudio.Checked = false;
                                checkBox_LiveRecAudio.Enabled = false;
                            }
                            else
                            {
                                checkBox_LiveRecAudio.Enabled = true;
                            }
                        }
                    }
                }
                // The PAL block mirrors the NTSC block; the two modes are exclusive, so at most
                // one of them acts.
                if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
                {
                    if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCC4586P2 || ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.VCCM4586P2)
                       && comboBox3.SelectedIndex == 3)
                    {
                        checkBox_Audio.Checked = false;
                        checkBox_LiveRecAudio.Checked = false;
                        checkBox_Audio.Enabled = false;
                        checkBox_LiveRecAudio.Enabled = false;
                    }
                    else
                    {
                        // 参考:CAM-2100対策
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported == false)
                        {
                            return;
                        }
                        checkBox_Audio.Enabled = true;
                        if (ApplicationData.ApplicationData.OtherSettings.ProductFlag == true && ApplicationData.ApplicationData.OtherSettings.SoftwareModel != TALVATO.VASW50.NetworkRecorder.ApplicationData.OtherSettings.SoftModel_enum.FREE)
                        {
                            if (comboBox1.SelectedIndex > (int)TALVATO.VASW50.NetworkRecorder.CameraManagement.LiveRate.Rate10)
                            {
                                checkBox_LiveRecAudio.Checked = false;
                                checkBox_LiveRecAudio.Enabled = false;
                                return;
                            }
                            else
                            {
                                checkBox_LiveRecAudio.Enabled = true;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sets which controls can be edited for this camera type. An enabled MPEG4 or JPEG2000
        /// camera with definition D1, or D2 with a display mode set, gets title and resolution
        /// enabled, a rebuilt quality list and a rate combo that depends on the product settings.
        /// Any other enabled camera has every editable control disabled and both audio boxes
        /// cleared.
        /// </summary>
        public void SetJpegSupportedItemsEnabled()
        {
            if (ApplicationData.ApplicationData.CameraManager[m_nID] != null)
            {

                if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.MPEG4 ||
                        ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.JPEG2000)
                    {
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.D1 ||
                            (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.D2 &&
                             ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw != DisplayModeSw.DisplayModeNULL))
                        {
                            label1.Enabled = true;
                            customTextBox1.Enabled = true;
                            comboBox3.Enabled = true;
                            // Rebuilds the quality list in the same way as ReloadText, so the
                            // selected index cast from Quality always has a matching entry.
                            if (ApplicationData.ApplicationData.CameraManager[m_nID].Quality == Quality.Bitrate)
                            {
                                ArrayList qualityItems = new ArrayList();
                                comboBox2.Items.Clear();

                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Bitrate"));
                                comboBox2.Items.AddRange(qualityItems.ToArray());
                                comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].Quality;
                                comboBox2.Enabled = false;
                            }
                            else
                            {
                                ArrayList qualityItems = new ArrayList();
                                comboBox2.Items.Clear();

                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
                                qualityItems.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
                                comboBox2.Items.AddRange(qualityItems.ToArray());
                                comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].Quality;
                                comboBox2.Enabled = true;
                            }

                            if (ApplicationData.ApplicationData.OtherSettings.ProductFlag == true && ApplicationData.ApplicationData.OtherSettings.SoftwareModel != TALVATO.VASW50.NetworkRecorder.ApplicationData.OtherSettings.SoftModel_enum.FREE)
                            {
                                comboBox1.Enabled = true;
                            }
                            else
                            {
                                comboBox1.Enabled = false;
                            }

                            return;
                        }
                    }
                }
                
                // A disabled camera reaches this point and keeps its current control states,
                // because only enabled cameras are locked here.
                if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
                {
                    label1.Enabled = false;
                    checkBox_Audio.Checked = false;
                    checkBox_Audio.Enabled = false;
                    customTextBox1.Enabled = false;
                    comboBox3.Enabled = false;
                    comboBox2.Enabled = false;
                    comboBox1.Enabled = false;
                    checkBox_LiveRecAudio.Checked = false;
                    checkBox_LiveRecAudio.Enabled = false;
                }
            }
        }

	}
}
