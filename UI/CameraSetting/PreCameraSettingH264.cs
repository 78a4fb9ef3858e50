/*
 * Shows and edits one row of H.264 settings for the camera at index m_nID in
 * ApplicationData.CameraManager: audio, title, checkBox_DFFC, resolution, quality, frame rate,
 * protocol and multicast, plus a Set button. The constructor and SetH264SupportedItemsEnabled fill
 * the lists and enable the controls from the camera manager's values. Each user edit turns the Set
 * button bold and enabled and calls the enclosing CameraSettingH264's ValidSetAllButton; each
 * click on the row asks that parent to highlight it and refresh its copy and browse buttons.
 * setButton_Click validates the row and hands it to the parent's propertySet, then sends the
 * settings to the camera on a thread-pool thread behind a modal Sending dialog. It then reads the
 * settings back and warns about every field the camera did not take.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;

using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// Summary description for PreCameraSettingH264.
	/// </summary>
	public class PreCameraSettingH264 : UserControl
	{
		/// <summary>
		/// Holds every control of the row; its 990x40 size matches the outer lines drawn by
		/// myPaint.
		/// </summary>
		private Panel panel1;
		private Label label1;
		private CustomTextBox customTextBox1;
		private Button setButton;
		/// <summary>
		/// Index into ApplicationData.CameraManager for every camera read in this class;
		/// CreateInfoMessage shows it one-based, so index 4 appears as CAM005.
		/// </summary>
		private int m_nID;
		/// <summary>
		/// Cancel flag for a send: setButton_Click clears it before queuing the worker and sets it
		/// when the Sending dialog returns Cancel, and Setting reads it once under
		/// m_lock_SetStatus.
		/// </summary>
		private volatile bool bSetStatus;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
		private ComboBox comboBox6;
        private CheckBox checkBox_EnableAudioH264;
        private ComboBox comboBox2;
        private CheckBox checkBox_Multicast;
        private CheckBox checkBox_DFFC;

		/// <summary>
		/// Draws the row's left and bottom border and the column separators at fixed x positions;
		/// each control sits between two of them, e.g. checkBox_EnableAudioH264 at x=90 between 76
		/// and 116, customTextBox1 at 128 between 116 and 324, setButton at 900 between 880 and
		/// 989, so moving a control means moving its lines too.
		/// </summary>
		private void myPaint(Graphics g)
		{
			Pen pen = new Pen(Color.Gray, 1f);
			g.DrawLine(pen, 0, 0, 0, 39);
			g.DrawLine(pen, 0, 39, 989, 39);
			g.DrawLine(pen, 76, 0, 76, 40);
			g.DrawLine(pen, 116, 0, 116, 40);
			g.DrawLine(pen, 324, 0, 324, 40);
			g.DrawLine(pen, 372, 0, 372, 40);
			g.DrawLine(pen, 488, 0, 488, 40);
			g.DrawLine(pen, 604, 0, 604, 40);
			g.DrawLine(pen, 696, 0, 696, 40);
			g.DrawLine(pen, 816, 0, 816, 40);
			g.DrawLine(pen, 880, 0, 880, 40);
			g.DrawLine(pen, 989, 0, 989, 40);
			// The Graphics passed in is disposed here, so callers must pass one they own, such as
			// one from CreateGraphics, and never the Graphics of a PaintEventArgs.
			pen.Dispose();
			g.Dispose();
		}

        /// <summary>
        /// Progress dialog of the current send; it is created before the worker is queued because
        /// Setting calls sending.ok_close() at its end.
        /// </summary>
        private Sending sending = null;
        /// <summary>
        /// Set by Setting after a send; comboBox6_Click consumes it once to skip the row-selection
        /// calls to the parent, then clears it.
        /// </summary>
        private volatile bool bSetClick = false;
        /// <summary>
        /// Guards bSetStatus between the UI thread, which sets it on Cancel, and the thread-pool
        /// worker that reads it.
        /// </summary>
        private object m_lock_SetStatus = new object();
        /* Miscellaneous */
        uint DifferentContents = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because every later step touches the controls it
		/// creates; the Set button starts disabled in the regular font, which throughout this class
		/// means no pending edits.
		/// </summary>
		public PreCameraSettingH264(int id)
		{
			m_nID = id;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Init_BackColor();
			Font arial = new Font("Arial", 9.75f, FontStyle.Regular);
            this.setButton.Font = arial;
			this.setButton.Enabled = false;
            
            // Rate and resolution lists are filled here from the camera's current mode, before
            // SetH264SupportedItemsEnabled decides which controls are usable.
            SetComboBox4();
			SetComboBox6();

			// The handler is attached only when the manager has an entry for this id;
			// SetH264SupportedItemsEnabled then runs while the control has no Parent yet, which is
			// why several change handlers check Parent before calling the parent.
			if (ApplicationData.ApplicationData.CameraManager[id] != null)
				ApplicationData.ApplicationData.CameraManager[id].AlarmSettingUpdate += new AlarmSettingUpdateEventHandler(this.PreCameraSettingH264_AlarmSettingUpdate);

            //set the spported items
            SetH264SupportedItemsEnabled();

		}

		/// <summary>
		/// Detaches the alarm handler whether or not disposing is true; a new delegate to the same
		/// method on the same instance compares equal, so -= removes the one added in the
		/// constructor.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (ApplicationData.ApplicationData.CameraManager[m_nID] != null)
				ApplicationData.ApplicationData.CameraManager[m_nID].AlarmSettingUpdate -= new AlarmSettingUpdateEventHandler(this.PreCameraSettingH264_AlarmSettingUpdate);
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out one row of columns left to right with TabIndex 0 to 9; all four combo boxes are
		/// DropDownList boxes and all four have KeyPress handlers that swallow typed characters.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_DFFC = new System.Windows.Forms.CheckBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.checkBox_EnableAudioH264 = new System.Windows.Forms.CheckBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.checkBox_Multicast = new System.Windows.Forms.CheckBox();
            this.customTextBox1 = new TALVATO.VASW50.NetworkRecorder.UI.CustomTextBox();
            this.setButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox_DFFC);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Controls.Add(this.checkBox_EnableAudioH264);
            this.panel1.Controls.Add(this.comboBox4);
            this.panel1.Controls.Add(this.comboBox5);
            this.panel1.Controls.Add(this.comboBox6);
            this.panel1.Controls.Add(this.checkBox_Multicast);
            this.panel1.Controls.Add(this.customTextBox1);
            this.panel1.Controls.Add(this.setButton);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(990, 40);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // checkBox_DFFC
            // 
            this.checkBox_DFFC.Location = new System.Drawing.Point(340, 8);
            this.checkBox_DFFC.Name = "checkBox_DFFC";
            this.checkBox_DFFC.Size = new System.Drawing.Size(16, 16);
            this.checkBox_DFFC.TabIndex = 3;
            this.checkBox_DFFC.Click += new System.EventHandler(this.checkBox_DFFC_Click);
            this.checkBox_DFFC.CheckedChanged += new System.EventHandler(this.checkBox_DFFC_CheckedChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Items.AddRange(new object[] {
            "UDP(Unicast)",
            "HTTP"});
            this.comboBox2.Location = new System.Drawing.Point(712, 8);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(96, 22);
            this.comboBox2.TabIndex = 7;
            this.comboBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox2_KeyPress);
            this.comboBox2.Click += new System.EventHandler(this.comboBox2_Click);
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // checkBox_EnableAudioH264
            // 
            this.checkBox_EnableAudioH264.Location = new System.Drawing.Point(90, 8);
            this.checkBox_EnableAudioH264.Name = "checkBox_EnableAudioH264";
            this.checkBox_EnableAudioH264.Size = new System.Drawing.Size(16, 16);
            this.checkBox_EnableAudioH264.TabIndex = 1;
            this.checkBox_EnableAudioH264.Click += new System.EventHandler(this.checkBox_EnableAudioH264_Click);
            this.checkBox_EnableAudioH264.CheckedChanged += new System.EventHandler(this.checkBox_EnableAudioH264_CheckedChanged);
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox4.Location = new System.Drawing.Point(620, 8);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(70, 22);
            this.comboBox4.TabIndex = 6;
            this.comboBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox4_KeyPress);
            this.comboBox4.Click += new System.EventHandler(this.comboBox4_Click);
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox5.Location = new System.Drawing.Point(500, 8);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(96, 22);
            this.comboBox5.TabIndex = 5;
            this.comboBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox5_KeyPress);
            this.comboBox5.Click += new System.EventHandler(this.comboBox5_Click);
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox6.Location = new System.Drawing.Point(380, 8);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(96, 22);
            this.comboBox6.TabIndex = 4;
            this.comboBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox6_KeyPress);
            this.comboBox6.Click += new System.EventHandler(this.comboBox6_Click);
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // checkBox_Multicast
            // 
            this.checkBox_Multicast.Location = new System.Drawing.Point(840, 8);
            this.checkBox_Multicast.Name = "checkBox_Multicast";
            this.checkBox_Multicast.Size = new System.Drawing.Size(16, 16);
            this.checkBox_Multicast.TabIndex = 8;
            this.checkBox_Multicast.Click += new System.EventHandler(this.checkBox_Multicast_Click);
            this.checkBox_Multicast.CheckedChanged += new System.EventHandler(this.checkBox_Multicast_CheckedChanged);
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
            this.setButton.TabIndex = 9;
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
            // PreCameraSettingH264
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PreCameraSettingH264";
            this.Size = new System.Drawing.Size(990, 40);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Rebuilds the localized entries of the quality and protocol lists and the Set caption
		/// from LocRM, re-selecting the values the camera manager holds for this camera.
		/// </summary>
		public void ReloadText()
		{
			//イベント停止（remove）
            comboBox5.SelectedIndexChanged -= new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // Both SelectedIndexChanged handlers are detached so refilling and re-selecting does
            // not mark the row as edited; checkBox_Multicast is not detached, so checking it below
            // still runs its CheckedChanged handler.
            comboBox2.SelectedIndexChanged -= new System.EventHandler(this.comboBox2_SelectedIndexChanged);

            //Quality Combobox
            ArrayList al = new ArrayList();
            this.comboBox5.Items.Clear();
            // Entry order defines the indices: SelectedIndex is set from (int)QualityH264 and
            // retQualityH264 casts the index back, so this order must follow the Quality values.
            al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
			al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
			al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
			al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
			al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
            // Only a camera reporting BitrateCBR gets the extra Bitrate entry, and the box is then
            // disabled so the user can neither pick that entry nor move away from it.
            if (ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264 == Quality.BitrateCBR)
			{
				al.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Bitrate"));
                this.comboBox5.Items.AddRange(al.ToArray());
                this.comboBox5.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264;
                this.comboBox5.Enabled = false;
			}
			else
			{
				this.comboBox5.Enabled = true;
				this.comboBox5.Items.AddRange(al.ToArray());
                this.comboBox5.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264;
			}

            //Protocol Combobox
            ArrayList al2 = new ArrayList();
            this.comboBox2.Items.Clear();
            // With RTP the list holds a single entry at index 0, the box is locked, and multicast
            // is forced on and locked as well.
            if (ApplicationData.ApplicationData.CameraManager[m_nID].RtpSetH264 == RtpProtocolType.RTP)
            {
                al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.RTP"));
                this.comboBox2.Items.AddRange(al2.ToArray());
                this.comboBox2.SelectedIndex = 0;
                this.comboBox2.Enabled = false;
                this.checkBox_Multicast.Checked = true;
                this.checkBox_Multicast.Enabled = false;
                
            }
            else
            {
                al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.UDP"));
                al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.HTTP"));
                this.comboBox2.Items.AddRange(al2.ToArray());    
                // UDP is index 0 and HTTP index 1, so (int)ProtocolH264 selects directly and
                // retProtocolH264 casts the index back.
                this.comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].ProtocolH264;
                this.comboBox2.Enabled = true;
                this.checkBox_Multicast.Enabled = true;
            }
			
            setButton.Text = ApplicationData.ApplicationData.LocRM.GetString("SET");

            //イベント開始（add）
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // Handlers are reattached only after all selections above are set.
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);

        }

        /// <summary>
		/// Create frame rate combobox.
		/// </summary>
        public void SetComboBox4()
        {
            // Chooses the frame-rate list from the camera's Definition, ResolutionType and
            // ImageMode: HD with EXTERNAL resolution uses the viewRateC lists, other HD uses the
            // two-entry SW lists, and the rest use the SN lists, with NTSC or PAL choosing the 30
            // or 25 variant. Example: HD, not EXTERNAL, PAL gives {"12.5ips", "25ips"}. The index
            // is read and written as LiveRateH264, so its meaning depends on which list was
            // chosen; lock(this) serializes this with SetComboBox6.
            lock (this)
            {
                string[] viewRateC_30BIT = { "5ips", "10ips", "15ips", "30ips" };
                string[] viewRateC_25BIT = { "5ips", "8ips", "12.5ips", "25ips" };
                string[] viewRateSW_30BIT = { "15ips", "30ips" };
                string[] viewRateSW_25BIT = { "12.5ips", "25ips" };
                string[] viewRateSN_30BIT = { "5ips", "10ips", "15ips", "30ips" };
                string[] viewRateSN_25BIT = { "5ips", "10ips", "15ips", "25ips" };
                
                if ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                    && (ApplicationData.ApplicationData.CameraManager[m_nID].ResolutionType == ResolutionType.EXTERNAL))
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
                    {
                        this.comboBox4.Text = "30ips";
                        comboBox4.Items.Clear();
                        comboBox4.Items.AddRange(viewRateC_30BIT);
                    }
                    else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
                    {
                        this.comboBox4.Text = "25ips";
                        comboBox4.Items.Clear();
                        comboBox4.Items.AddRange(viewRateC_25BIT);
                    }
                    else
                    {
                        // An ImageMode other than NTSC or PAL leaves the previous list in place.
                        return;
                    }
                }
                else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                    {
                        this.comboBox4.Text = "30ips";
                        this.comboBox4.Items.Clear();
                        this.comboBox4.Items.AddRange(viewRateSW_30BIT);
                    }
                    else
                    {
                        this.comboBox4.Text = "30ips";
                        comboBox4.Items.Clear();
                        comboBox4.Items.AddRange(viewRateSN_30BIT);
                    }
                }
                else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                    {
                        this.comboBox4.Text = "25ips";
                        this.comboBox4.Items.Clear();
                        this.comboBox4.Items.AddRange(viewRateSW_25BIT);
                    }
                    else
                    {
                        this.comboBox4.Text = "25ips";
                        comboBox4.Items.Clear();
                        comboBox4.Items.AddRange(viewRateSN_25BIT);
                    }
                }
                else
                {
                    return;
                }
            }
        }

		/// <summary>
		/// Resolution combobox creation.
		/// </summary>
		public void SetComboBox6()
		{
            // Chooses the resolution list. HSN_WXF cameras not in QVGA_TITLE mode are tested
            // first, whatever their ImageMode; then NTSC and PAL split into HD lists chosen by
            // DispModeSw and a three-entry SD list. Example: NTSC, HD, QVGA gives sizeSN_NTSC_QVGA
            // with four sizes. The index is compared with LiveResolutionH264 and copied by index
            // in copyRow, so its meaning depends on the list picked here.
            lock (this)
            {
                // Var def'd
                string[] sizeSN_NTSC_SQVGA_HD = { "320x240", "640x480", "1024x768", "1280x960", "1600x1200" };
                string[] sizeSN_NTSC_QVGA_HD = { "320x180", "640x360", "1280x720", "1920x1080" };
                string[] sizeHD_NTSC_SQVGA = { "360x240", "720x480", "1080x720" };
                string[] sizeSD_NTSC_SQVGA = { "176x144", "352x240", "720x480" };
                string[] sizeSN_NTSC_QVGA = { "320x180", "640x360", "960x540", "1280x720" };
                string[] sizeHD_NTSC_QVGA = { "320x180", "640x360", "960x540", "1280x720", "1920x1080" };
                string[] sizeSN_PAL_QVGA_HD = { "320x180", "640x360", "960x540", "1280x720", "1920x1080" };
                string[] sizeHD_PAL_SQVGA = { "360x288", "720x576", "1080x864" };
                string[] sizeSD_PAL_SQVGA = { "176x144", "352x288", "720x576" };
                string[] sizeSN_PAL_QVGA = { "320x180", "640x360", "960x540", "1280x720" };

                if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.HSN_WXF)
                    && (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw != DisplayModeSw.QVGA_TITLE))
                {
                    // The list is cleared before the mode test, so an HSN_WXF camera whose
                    // DispModeSw is neither SQVGA_TITLE nor QVGA is left with an empty list.
                    comboBox6.Items.Clear();
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.SQVGA_TITLE)
                    {
                        comboBox6.Text = "1024x768";
                        comboBox6.Items.AddRange(sizeSN_NTSC_SQVGA_HD);
                    }
                    else if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.QVGA)
                    {
                        comboBox6.Text = "640x360";
                        comboBox6.Items.AddRange(sizeSN_NTSC_QVGA_HD);
                    }
                }
                else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.NTSC)
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                    {
                        comboBox6.Items.Clear();
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.SQVGA_TITLE)
                        {
                            comboBox6.Text = "1080x720";
                            comboBox6.Items.AddRange(sizeHD_NTSC_SQVGA);
                        }
                        else if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.QVGA)
                        {
                            comboBox6.Text = "960x540";
                            comboBox6.Items.AddRange(sizeSN_NTSC_QVGA);
                        }
                        else
                        {
                            comboBox6.Text = "960x540";
                            comboBox6.Items.AddRange(sizeHD_NTSC_QVGA);
                        }
                    }
                    else
                    {
                        this.comboBox6.Text = "352x240";
                        comboBox6.Items.Clear();
                        comboBox6.Items.AddRange(sizeSD_NTSC_SQVGA);
                    }

                }
                else if (ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode == ImageMode.PAL)
                {
                    if (ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                    {
                        comboBox6.Items.Clear();
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.SQVGA_TITLE)
                        {
                            this.comboBox6.Text = "1080x864";
                            comboBox6.Items.AddRange(sizeHD_PAL_SQVGA);
                        }
                        else if (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == DisplayModeSw.QVGA)
                        {
                            comboBox6.Text = "960x540";
                            comboBox6.Items.AddRange(sizeSN_PAL_QVGA);
                        }
                        else
                        {
                            this.comboBox6.Text = "960x540";
                            this.comboBox6.Items.AddRange(sizeSN_PAL_QVGA_HD);
                        }
                    }
                    else
                    {
                        this.comboBox6.Text = "352x288";
                        comboBox6.Items.Clear();
                        comboBox6.Items.AddRange(sizeSD_PAL_SQVGA);
                    }
                }
                else
                {
                    // An ImageMode other than NTSC or PAL leaves the previous list in place.
                    return;
                }
            }
		}

		/// <summary>
		/// Draws the grid on a Graphics created for panel1, which myPaint then disposes.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			myPaint(this.panel1.CreateGraphics());
		}

		/// <summary>
		/// Returns the Set button to its idle state, regular font and disabled, marking this row as
		/// having no pending edits.
		/// </summary>
		public void enabledSetButton()
		{
            Font arial = new Font("Arial", 9.75f, FontStyle.Regular);
            this.setButton.Font = arial;
			this.setButton.Enabled = false;
		}

		/// <summary>
		/// True while the row holds edits not yet sent, since the change handlers enable the button
		/// and a send or enabledSetButton disables it.
		/// </summary>
		public bool askEnabledSetButton()
		{
			return this.setButton.Enabled;
		}

		/// <summary>
		/// Marks every typed character as handled, so typing in the box does not change its
		/// selection.
		/// </summary>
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

		/// <summary>
		/// Ignores CameraID and saves the whole alarm recorder manager each time the camera manager
		/// raises the event for this camera.
		/// </summary>
		private void PreCameraSettingH264_AlarmSettingUpdate(int CameraID)
		{
			ApplicationData.ApplicationData.AlarmRecorderManager.Save();
		}

		/// <summary>
		/// Marks the row as edited (bold, enabled Set button) and lets the parent update its
		/// set-all button; with no Parent check here, the row must already sit two levels below a
		/// CameraSettingH264 when Checked changes, or parent is null and the call throws.
		/// </summary>
		private void checkBox_EnableAudioH264_CheckedChanged(object sender, System.EventArgs e)
		{
			Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
            this.setButton.Font = arial;
			this.setButton.Enabled = true;
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.ValidSetAllButton();
		}

		/// <summary>
		/// Same edit marking for checkBox_DFFC; changeCheckBox, pasteRow and the EnableDFFC setter
		/// also reach this handler when they change Checked.
		/// </summary>
		private void checkBox_DFFC_CheckedChanged(object sender, System.EventArgs e)
		{
			Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
            this.setButton.Font = arial;
			this.setButton.Enabled = true;
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.ValidSetAllButton();
		}

        /// <summary>
        /// Also runs when ResolutionH264Set or pasteRow changes the index, so programmatic
        /// selections mark the row as edited too.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
            this.setButton.Font = arial;
			this.setButton.Enabled = true;
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.ValidSetAllButton();
		}

		/// <summary>
		/// SetH264SupportedItemsEnabled sets this box's SelectedIndex from the constructor, before
		/// the row has a Parent; the check skips that case instead of throwing.
		/// </summary>
		private void comboBox5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Is an event in Video tab, so need a manual changes flag.
			if (this.Parent != null)
			{
				Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
                this.setButton.Font = arial;
				this.setButton.Enabled = true;
				CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
				parent.ValidSetAllButton();
			}
		}

		/// <summary>
		/// Also runs for RateH264Set and pasteRow, marking the row as edited.
		/// </summary>
		private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
            this.setButton.Font = arial;
			this.setButton.Enabled = true;
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.ValidSetAllButton();
		}

		/// <summary>
		/// Same Parent guard as comboBox5: the constructor path selects a protocol before the row
		/// is parented.
		/// </summary>
		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Is an event in Video tab, so need a manual changes flag.
			if (this.Parent != null)
			{
				Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
                this.setButton.Font = arial;
				this.setButton.Enabled = true;
				CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
				parent.ValidSetAllButton();
			}
		}

		/// <summary>
		/// The Parent guard also covers the constructor path, which checks this box for RTP
		/// cameras; ReloadText changes Checked while this handler stays attached.
		/// </summary>
		private void checkBox_Multicast_CheckedChanged(object sender, System.EventArgs e)
		{
			// Is an event in Video tab, so need a manual changes flag.
            if (this.Parent != null)
			{
                Font arial = new Font("Arial", 9.75f, FontStyle.Bold);
                this.setButton.Font = arial;
				this.setButton.Enabled = true;
				CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
				parent.ValidSetAllButton();
			}
		}

		/// <summary>
		/// The Paint handler wired in InitializeComponent; each repaint draws on a fresh Graphics
		/// that myPaint disposes.
		/// </summary>
		private void panel1_paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			myPaint(this.panel1.CreateGraphics());
		}

		/// <summary>
		/// Selecting the row: the parent highlights this row and refreshes its copy and browse
		/// buttons, then focus moves to the panel.
		/// </summary>
		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.panel1.Focus();
		}

		/// <summary>
		/// Same row selection as a panel click, with focus moved to the label.
		/// </summary>
		private void label1_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.label1.Focus();
		}

		/// <summary>
		/// Row selection on a click; the Checked change itself is handled by
		/// checkBox_EnableAudioH264_CheckedChanged.
		/// </summary>
		private void checkBox_EnableAudioH264_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.checkBox_EnableAudioH264.Focus();
		}

		/// <summary>
		/// Row selection on a click into the read-only title box.
		/// </summary>
		private void customTextBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.customTextBox1.Focus();
		}

		/// <summary>
		/// Row selection on a click; the Checked change is handled separately.
		/// </summary>
		private void checkBox_DFFC_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.checkBox_DFFC.Focus();
		}

		/// <summary>
		/// A click right after a send skips the selection calls once, because Setting left
		/// bSetClick true; the flag is cleared on every click either way.
		/// </summary>
		private void comboBox6_Click(object sender, System.EventArgs e)
		{
			if (!bSetClick)
			{
				CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
				parent.changeBackColor(this);
				parent.CopyButtonEnabled();
				parent.BrowserButtonEnabled();
			}
			bSetClick = false;
		}

		/// <summary>
		/// Row selection without an explicit Focus call.
		/// </summary>
		private void comboBox5_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		/// <summary>
		/// Row selection without an explicit Focus call.
		/// </summary>
		private void comboBox4_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		/// <summary>
		/// Row selection without an explicit Focus call.
		/// </summary>
		private void comboBox2_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
		}

		/// <summary>
		/// Row selection on a click, with focus kept on the multicast box.
		/// </summary>
		private void checkBox_Multicast_Click(object sender, System.EventArgs e)
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);
			parent.CopyButtonEnabled();
			parent.BrowserButtonEnabled();
			this.checkBox_Multicast.Focus();
		}

		/// <summary>
		/// Validates host and title, hands the row to the parent, then either just saves (disabled
		/// camera) or sends to the camera behind the Sending dialog, and finally reports connection
		/// failures or fields the camera did not take.
		/// </summary>
		private void setButton_Click(object sender, System.EventArgs e)
		{
			string strMessage = "";
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			parent.changeBackColor(this);

			// Host check
			Regex regex;
			try
			{
				// The host comes from the camera manager, not from the row; an empty host skips
				// both host checks.
				if (retIPAddressOrURL().Trim() != "")
				{
					// Requires at least one character and rejects any host containing the
					// character 0x3A.
					regex = new Regex("^[^\\x3A]+$");
					if (!regex.IsMatch(retIPAddressOrURL().Trim()))
					{
						MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// Constructed only so a malformed host throws UriFormatException; the builder
					// is discarded.
					new UriBuilder(retIPAddressOrURL().Trim());
				}
			}
			catch (UriFormatException)
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.IPAddressError"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			catch (ArgumentNullException)
			{
				// Ends the click silently, without a message.
				return;
			}

			// Title check
			Regex regexTitle = new Regex("^[\\x00-\\x21\\x23-\\x7F]+$");
			// An empty title is allowed; otherwise every character must lie in 0x00 to 0x7F and
			// not be 0x22.
			if ((this.customTextBox1.Text.Trim() != "") && !regexTitle.IsMatch(this.customTextBox1.Text.Trim()))
			{
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.TittleError"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Runs before the enabled check, so a disabled camera's row is also passed to
			// propertySet and then saved.
			parent.propertySet(m_nID, false);

			Font arial;
			// A disabled camera is not contacted: no dialog is shown, the row goes idle, the
			// configuration is saved and the click ends.
			if (!retEnabled())
			{
				parent.SetState = true;
				arial = new Font("Arial", 9.75f, FontStyle.Regular);
				this.setButton.Font = arial;
				this.setButton.Enabled = false;
				parent.enabledSetAllButton();
				ApplicationData.ApplicationData.CameraManager.Save();
				return;
			}

			// Order matters: the flag is cleared and the dialog created before the worker is
			// queued, and ShowDialog keeps the UI thread pumping messages so the worker's Invoke
			// of RefreshRowAfterSend can run while the dialog is open.
			bSetStatus = false;
			sending = new Sending();
			ThreadPool.QueueUserWorkItem(new WaitCallback(SendSetting), true);
			// The worker reads the flag only once, before contacting the camera, so Cancel changes
			// nothing once the send has started.
			if (sending.ShowDialog(this) == DialogResult.Cancel)
			{
				lock (m_lock_SetStatus)
				{
					bSetStatus = true;
				}
			}

			// Reached whether the send finished or was cancelled: the row goes idle and the
			// configuration is saved.
			arial = new Font("Arial", 9.75f, FontStyle.Regular);
			this.setButton.Font = arial;
			this.setButton.Enabled = false;
			ApplicationData.ApplicationData.CameraManager.Save();
			parent.enabledSetAllButton();

			// An enabled camera left unconnected gets the ErrorResult dialog; a connected one gets
			// the mismatch warning built from DifferentContents.
			if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled
				&& (ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus != ConnectionStatus.Connected))
			{
				ErrorResult errorResult = new ErrorResult(m_nID);
				errorResult.ShowDialog(this);
			}

			if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled
				&& (ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.Connected))
			{
				// DifferentContents was filled by RefreshRowAfterSend during the dialog, so an
				// empty message means every compared field matched.
				strMessage = CreateInfoMessage();
				if (string.Compare(strMessage, "") != 0)
				{
					MessageBox.Show(this, strMessage, "Network Recorder", MessageBoxButtons.OK);
				}
			}

			// Clears the mismatch bits so the next Set starts from zero.
			ClearDifferentContents();
		}

		/// <summary>
		/// Thread-pool entry point; the queued argument is ignored and any exception from Setting
		/// is caught here.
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

		private void Setting()
		{
			// setButton_Click clears the cancel flag before queuing this, and sets it to true under
			// m_lock_SetStatus when the dialog returns Cancel.
			bool bStatus;
			CameraSettingH264 parent;

			// The cancel flag is read once, under the same lock the UI thread uses to set it.
			lock (m_lock_SetStatus)
			{
				bStatus = bSetStatus;
			}

			if (!bStatus)
			{
				parent = this.Parent.Parent as CameraSettingH264;
				try
				{
					// On a successful save the settings are read back from the camera, then after
					// a 500 ms pause the row refresh is marshalled to the UI thread; Invoke waits
					// until it has run.
					if (ApplicationData.ApplicationData.CameraManager[m_nID].SaveH264SettingsToCamera())
					{
						ApplicationData.ApplicationData.CameraManager[m_nID].LoadH264SettingsFromCamera();
						Thread.Sleep(500);
						this.Invoke(new MethodInvoker(RefreshRowAfterSend));
					}
				}
				catch (Exception)
				{
				}
				// Set even when the save failed or threw, since those exceptions are caught above.
				bSetClick = true;
				parent.SetState = true;
			}
			// Runs whether or not the send was cancelled, so the dialog is closed from the worker
			// once it is done.
			sending.ok_close();
		}

		/// <summary>
		/// Runs on the UI thread; CheckDifferentContents runs before the parent's
		/// SetSupportedItemsEnabled and propertyGet calls, so it compares the values the row held
		/// when they were sent.
		/// </summary>
		private void RefreshRowAfterSend()
		{
			CameraSettingH264 parent = this.Parent.Parent as CameraSettingH264;
			CheckDifferentContents();
			parent.SetSupportedItemsEnabled(m_nID);
			parent.propertyGet(m_nID);
		}

		/// <summary>
		/// Compare the entered values with the values read back from the camera.
		/// </summary>
		public void CheckDifferentContents()
		{
			// Bits set: title 0x02, DFFC 0x04, resolution 0x08, quality 0x10, rate 0x20, protocol
			// 0x40, multicast 0x80; an unconnected camera leaves the mask at 0. Example: a
			// different title and resolution give 0x0A.
			DifferentContents = 0;
			if (ApplicationData.ApplicationData.CameraManager[m_nID].ConnectionStatus == ConnectionStatus.Connected)
			{
				if (this.customTextBox1.Text != ApplicationData.ApplicationData.CameraManager[m_nID].Title)
					DifferentContents |= 0x02;
				if (this.checkBox_DFFC.Checked != ApplicationData.ApplicationData.CameraManager[m_nID].DFFCSet)
					DifferentContents |= 0x04;
				if (this.comboBox6.SelectedIndex != ApplicationData.ApplicationData.CameraManager[m_nID].LiveResolutionH264)
					DifferentContents |= 0x08;
				// Quality, protocol and multicast are compared only while their controls are
				// enabled, so a locked BitrateCBR quality or RTP protocol never counts as a
				// mismatch.
				if (this.comboBox5.Enabled && (this.comboBox5.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264))
					DifferentContents |= 0x10;
				// For HSN_WX with RateH264 above 0, the row's index is compared with RateH264
				// minus 1: RateH264 3 expects index 2; any other case compares the index with
				// RateH264 directly.
				if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel == CameraModel.HSN_WX)
					&& ((int)ApplicationData.ApplicationData.CameraManager[m_nID].RateH264 > 0))
				{
					if (this.comboBox4.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].RateH264 - 1)
						DifferentContents |= 0x20;
				}
				else if (this.comboBox4.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].RateH264)
				{
					DifferentContents |= 0x20;
				}
				if (this.comboBox2.Enabled && (this.comboBox2.SelectedIndex != (int)ApplicationData.ApplicationData.CameraManager[m_nID].ProtocolH264))
					DifferentContents |= 0x40;
				if (this.checkBox_Multicast.Enabled && (this.checkBox_Multicast.Checked != ApplicationData.ApplicationData.CameraManager[m_nID].MultiSetH264))
					DifferentContents |= 0x80;
			}
		}

		/// <summary>
		/// Resets the mismatch mask; setButton_Click calls this after each reported send.
		/// </summary>
		public void ClearDifferentContents()
		{
			DifferentContents = 0;
		}

		/// <summary>
		/// Returns an empty string when no bit is set, which setButton_Click uses to skip the
		/// message box. Otherwise the warning header is followed by a line such as "CAM005 (title)"
		/// for m_nID 4 and one line per set bit, also covering 0x01 for audio; a mask of 0x0A lists
		/// title and resolution.
		/// </summary>
		public string CreateInfoMessage()
		{
			string strMessage = "";
			if (DifferentContents != 0)
			{
				strMessage += string.Format(ApplicationData.ApplicationData.LocRM.GetString("SettingWarning") + "\n");
				strMessage += string.Format("\n CAM{0:000} ({1})", m_nID + 1, this.customTextBox1.Text);
				if ((DifferentContents & 0x01) == 0x01)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Audio"));
				if ((DifferentContents & 0x02) == 0x02)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.CameraTitle"));
				if ((DifferentContents & 0x04) == 0x04)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.DFFC"));
				if ((DifferentContents & 0x08) == 0x08)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Resolution"));
				if ((DifferentContents & 0x10) == 0x10)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Quality"));
				if ((DifferentContents & 0x20) == 0x20)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Rate"));
				if ((DifferentContents & 0x40) == 0x40)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.UniProtocol"));
				if ((DifferentContents & 0x80) == 0x80)
					strMessage += string.Format("\n -" + ApplicationData.ApplicationData.LocRM.GetString("CameraSetting.Multicast"));
			}
			return strMessage;
		}

		/// <summary>
		/// Highlights the row in (192,192,255) on the panel, label, audio and multicast boxes,
		/// title box and Set button; the combo boxes and checkBox_DFFC keep their own colors.
		/// Init_BackColor restores white on the same controls.
		/// </summary>
		public void SetBackColor()
		{
            panel1.BackColor = Color.FromArgb(192, 192, 255);
            label1.BackColor = Color.FromArgb(192, 192, 255);

            checkBox_EnableAudioH264.BackColor = Color.FromArgb(192, 192, 255);
            customTextBox1.BackColor = Color.FromArgb(192, 192, 255);
            checkBox_Multicast.BackColor = Color.FromArgb(192, 192, 255);
            setButton.BackColor = Color.FromArgb(192, 192, 255);
		}

		public void Init_BackColor()
		{
            panel1.BackColor = Color.FromArgb(255, 255, 255);
            label1.BackColor = Color.FromArgb(255, 255, 255);

            checkBox_EnableAudioH264.BackColor = Color.FromArgb(255, 255, 255);
            customTextBox1.BackColor = Color.FromArgb(255, 255, 255);
            checkBox_Multicast.BackColor = Color.FromArgb(255, 255, 255);
            setButton.BackColor = Color.FromArgb(255, 255, 255);
		}

		/// <summary>
		/// 1 is audio, 2 is multicast, 3 is DFFC; disabled boxes are left as they are and other
		/// numbers do nothing. A real change of Checked runs the box's handler and marks the row as
		/// edited.
		/// </summary>
		public void changeCheckBox(bool bCheck,int no)
		{
			switch(no)
			{
				case 1:
					if(this.checkBox_EnableAudioH264.Enabled == true)
                        this.checkBox_EnableAudioH264.Checked = bCheck;
					return;
                case 2:
					if(this.checkBox_Multicast.Enabled == true)
                        this.checkBox_Multicast.Checked = bCheck;
					return;
				case 3:
					if(this.checkBox_DFFC.Enabled == true)
                        this.checkBox_DFFC.Checked = bCheck;
					return;
				default:
					return;
			}
		}

		public void initCameraNumber(string strNumber)
		{
			this.label1.Text = strNumber;
			return;
		}

		/// <summary>
		/// Fills buf only for CODEC and OVERSEAS_CODEC cameras and returns true; for any other
		/// model buf is untouched and false is returned.
		/// </summary>
		public bool copyRow(ref CameraSettingBufferH264 buf)
		{
            // Var def'd
            bool bRet = false; // default to false
					
            if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.CODEC)
                || (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.OVERSEAS_CODEC))
            {
                buf.m_imagemode = ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode;
                buf.m_Definition = ApplicationData.ApplicationData.CameraManager[m_nID].Definition;
                buf.m_DispModeSw = ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw;

                // Quality and protocol are copied as their selected items, the localized text;
                // resolution and rate as indices into lists that depend on the camera mode stored
                // alongside.
                buf.m_bCheckBox_EnableAudioH264_Checked = checkBox_EnableAudioH264.Checked;
                buf.m_bCheckBox_DFFC_checked = checkBox_DFFC.Checked;

                buf.m_nComboBox6_SelectedIndex = comboBox6.SelectedIndex;
                buf.m_nComboBox5_SelectedItem = comboBox5.SelectedItem;
                buf.m_nComboBox4_SelectedIndex = comboBox4.SelectedIndex;
                buf.m_nComboBox2_SelectedItem = comboBox2.SelectedItem;
                buf.m_bCheckBox_Multicast_Checked = checkBox_Multicast.Checked;

                bRet = true;
            }
            else
            {
                bRet = false;
            }

            return bRet;
		}

		/// <summary>
		/// Pastes only into an enabled codec camera in VGA, or in HD outside QVGA_TITLE, the same
		/// case in which SetH264SupportedItemsEnabled enables the row; each change below runs its
		/// handler and marks the row as edited.
		/// </summary>
		public void pasteRow(ref CameraSettingBufferH264 buf)
		{
            if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
            {
                if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.CODEC)
                    || (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.OVERSEAS_CODEC))
                {
                    if ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.VGA)
                        || ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD)
                            && (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw != DisplayModeSw.QVGA_TITLE)))
                    {
                        // Values to be pasted
                        if (this.checkBox_EnableAudioH264.Enabled)
                            this.checkBox_EnableAudioH264.Checked = buf.m_bCheckBox_EnableAudioH264_Checked;
                        if (this.checkBox_DFFC.Enabled)
                            this.checkBox_DFFC.Checked = buf.m_bCheckBox_DFFC_checked;

                        // Resolution and rate indices are applied only when Definition and
                        // DispModeSw match the copied row, since SetComboBox6 picks a different
                        // list for each of those modes.
                        if ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == buf.m_Definition)
                            && (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw == buf.m_DispModeSw))
                        {
                            comboBox6.SelectedIndex = buf.m_nComboBox6_SelectedIndex;
                            comboBox4.SelectedIndex = buf.m_nComboBox4_SelectedIndex;
                        }
                        if (this.comboBox5.Enabled == true)
                            comboBox5.SelectedItem = buf.m_nComboBox5_SelectedItem;
                        // The protocol item is applied even when the box is disabled for RTP.
                        comboBox2.SelectedItem = buf.m_nComboBox2_SelectedItem;
                        if (this.checkBox_Multicast.Enabled)
                            this.checkBox_Multicast.Checked = buf.m_bCheckBox_Multicast_Checked;
                    }
                }
            }
		}

		/// <summary>
		/// Reads the manager's value, not anything shown in the row.
		/// </summary>
		public bool retEnabled()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Enabled;
		}

		public string retCameraTitle()
		{
			// Trailing whitespace deleted
			return this.customTextBox1.Text.Trim();
		}

		public void CameraTitleSet(string item)
		{
			this.customTextBox1.Text = item;
		}

		/// <summary>
		/// Host, port, proxy, SSL and password are read from the camera manager rather than from
		/// this row, so setButton_Click validates the stored host.
		/// </summary>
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

        /// <summary>
        /// The setter writes even when the box is disabled, unlike EnableDFFC.
        /// </summary>
        public bool EnableAudioH264
        {
            get
            {
                return this.checkBox_EnableAudioH264.Checked;
            }
            set
            {
                this.checkBox_EnableAudioH264.Checked = value;
            }
        }

        /// <summary>
        /// The setter ignores the value while the box is disabled.
        /// </summary>
        public bool EnableDFFC
        {
            get
            {
                return this.checkBox_DFFC.Checked;
            }
            set
            {
                if (this.checkBox_DFFC.Enabled == true)
                {
                    this.checkBox_DFFC.Checked = value;
                }
            }
        }

		/// <summary>
		/// Index into the list SetComboBox6 built, -1 when nothing is selected.
		/// </summary>
		public int retResolutionH264()
		{
			return this.comboBox6.SelectedIndex;
		}

		public void ResolutionH264Set(int item)
		{
			this.comboBox6.SelectedIndex = item;
		}

		/// <summary>
		/// The index is cast straight to Quality, so the list order must follow the Quality values;
		/// no selection gives (Quality)(-1).
		/// </summary>
		public Quality retQualityH264()
		{
			return (Quality)this.comboBox5.SelectedIndex;
		}

		/// <summary>
		/// -1 is ignored; any other value must be below the item count, since ComboBox throws
		/// ArgumentOutOfRangeException for larger indices.
		/// </summary>
		public void QualityH264Set(Quality item)
		{
			if ((int)item == -1)
				return;

			this.comboBox5.SelectedIndex = (int)item;
		}

		/// <summary>
		/// Cast straight from the index, so its meaning depends on the list SetComboBox4 chose.
		/// </summary>
		public LiveRateH264 retRateH264()
		{
			return (LiveRateH264)this.comboBox4.SelectedIndex;
		}

		/// <summary>
		/// No -1 guard here; the value must exist in the current rate list.
		/// </summary>
		public void RateH264Set(LiveRateH264 item)
		{
			this.comboBox4.SelectedIndex = (int)item;
		}

		/// <summary>
		/// Index 0 is UDP, or RTP when the list holds only that entry; 1 is HTTP.
		/// </summary>
		public ProtocolH264 retProtocolH264()
		{
			return (ProtocolH264)this.comboBox2.SelectedIndex;
		}

		/// <summary>
		/// With RTP the list holds a single entry, so only 0 is valid then.
		/// </summary>
		public void ProtocolH264Set(ProtocolH264 item)
		{
			this.comboBox2.SelectedIndex = (int)item;
		}

		/// <summary>
		/// The setter writes even when the box is locked for RTP.
		/// </summary>
		public bool EnableMulticast
		{
			get
			{
				return this.checkBox_Multicast.Checked;
			}
			set
			{
				this.checkBox_Multicast.Checked = value;
			}
		}

        /// <summary>
        /// Set the spported items for H264 camera
        /// </summary>
        public void SetH264SupportedItemsEnabled()
        {
            //
            // Enable Items by camera model
            //
            if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
            {
                // Three outcomes: a supported enabled codec camera gets its controls enabled and
                // filled and the method returns; any other enabled camera falls through to the
                // disable block at the end; a disabled camera leaves all controls as they are.
                if ((ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.CODEC) ||
                    (ApplicationData.ApplicationData.CameraManager[m_nID].CameraModelCodec == CameraModelCodec.OVERSEAS_CODEC))
                {
                    if ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.VGA) ||
                        ((ApplicationData.ApplicationData.CameraManager[m_nID].Definition == Definition.HD) && (ApplicationData.ApplicationData.CameraManager[m_nID].DispModeSw != DisplayModeSw.QVGA_TITLE)))
                    {
                        this.label1.Enabled = true;
                        this.customTextBox1.Enabled = true;

                        //Compatible with Defensive type
                        if ((int)ApplicationData.ApplicationData.CameraManager[m_nID].Definition == (int)Definition.VGA)
                        {
                            this.checkBox_DFFC.Enabled = true;
                        }
                        else
                        {
                            this.checkBox_DFFC.Enabled = false;
                            this.checkBox_DFFC.Checked = false;
                        }

                        //Audio ON/OFF
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].AudioSupported)
                        {
                            this.checkBox_EnableAudioH264.Enabled = true;
                        }
                        else
                        {
                            this.checkBox_EnableAudioH264.Enabled = false;
                            this.checkBox_EnableAudioH264.Checked = false;
                        }

                        this.comboBox6.Enabled = true;

                        //Protocol
                        ArrayList al2 = new ArrayList();
                        this.comboBox2.Items.Clear();
                        // Same protocol rules as ReloadText, but the handlers stay attached here;
                        // comboBox2_SelectedIndexChanged skips the parent call while Parent is
                        // null during construction.
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].RtpSetH264 == RtpProtocolType.RTP)
                        {
                            al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.RTP"));
                            this.comboBox2.Items.AddRange(al2.ToArray());
                            this.comboBox2.SelectedIndex = 0;
                            this.checkBox_Multicast.Checked = true;
                        }
                        else
                        {
                            al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.UDP"));
                            al2.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.HTTP"));
                            this.comboBox2.Items.AddRange(al2.ToArray());
                            this.comboBox2.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].ProtocolH264;
                        }

                        //Multicast
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].RtpSetH264 == RtpProtocolType.RTP)
                        {
                            this.comboBox2.Enabled = false;
                            this.checkBox_Multicast.Enabled = false;
                        }
                        else
                        {
                            this.comboBox2.Enabled = true;
                            this.checkBox_Multicast.Enabled = true;
                        }
                        
                        
                        //Quality
                        comboBox5.Items.Clear();
                        // Same quality rules as ReloadText: the Bitrate entry exists only for
                        // BitrateCBR cameras, and the box is then locked.
                        if (ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264 == Quality.BitrateCBR)
                        {
                            ArrayList al1 = new ArrayList();
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Bitrate"));
                            this.comboBox5.Items.AddRange(al1.ToArray());
                            this.comboBox5.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264;
                            this.comboBox5.Enabled = false;
                        }
                        else
                        {
                            this.comboBox5.Enabled = true;
                            ArrayList al1 = new ArrayList();
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Basic"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Normal"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Enhanced"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.Fine"));
                            al1.Add(ApplicationData.ApplicationData.LocRM.GetString("PreCameraSetting.SuperFine"));
                            this.comboBox5.Items.AddRange(al1.ToArray());
                            this.comboBox5.SelectedIndex = (int)ApplicationData.ApplicationData.CameraManager[m_nID].QualityH264;

                            
                        }


                        this.comboBox4.Enabled = true;


                        // Skips the disable block below.
                        return;
                    }//if ((CameraManager[id].Definition == (Definition.VGA)) || ((CameraManager[id].Definition == (Definition.HD)) && (CameraManager[id].DispModeSw != DisplayModeSw.QVGA_TITLE)))

                }//if ((CameraManager[id].CameraModelCodec == CameraModelCodec.CODEC) || (CameraManager[id].CameraModelCodec == CameraModelCodec.OVERSEAS_CODEC))
            }
            
           // Reached by an enabled camera that is not a codec model or whose mode is unsupported:
           // every control is disabled and every check box cleared.
           if (ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
           {
                //Do not support
                this.label1.Enabled = false;
                this.checkBox_EnableAudioH264.Enabled = false;
                this.checkBox_EnableAudioH264.Checked = false;
                this.customTextBox1.Enabled = false;
                this.checkBox_DFFC.Enabled = false;
                this.checkBox_DFFC.Checked = false;
                this.comboBox6.Enabled = false;
                this.comboBox5.Enabled = false;
                this.comboBox4.Enabled = false;
                this.comboBox2.Enabled = false;
                this.checkBox_Multicast.Enabled = false;
                this.checkBox_Multicast.Checked = false;
      
           }
        }//public void SetH264SupportedItemsEnabled()
				
	}//public class PreCameraSettingH264 : System.Windows.Forms.UserControl
		
	}
