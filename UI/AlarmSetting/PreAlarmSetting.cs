/*
 * One row of the alarm-settings grid for the camera at index m_nID. The parent fills the row
 * through setters that hold m_bLoading, so those values never count as user edits. A later user
 * edit sets m_bSetEnabled and enables the parent's Set All button. Changing the area rebuilds the
 * duration and rate lists, so the area must be set before those indices. setAlarmProperty writes
 * the row to a camera, CheckDifferentContents compares the camera's read-back values with the row
 * into a bitmask, and CreateInfoMessage turns that mask into text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;

namespace TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting
{
	/// <summary>
	/// アラーム設定画面の 1 カメラ分の行。列の位置は Frame に従う：
	/// No. | 有効 | タイトル | エリア | 記録時間 | 解像度 | 画質 | レート | 音声。
	/// 値の変更は親の AlarmSetting（this.Parent.Parent）に知らせる。
	/// </summary>
	public class PreAlarmSetting : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBox1;
		private CustomTextBox customTextBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Index into CameraManager; CreateInfoMessage shows it as CAM number m_nID + 1.
		/// </summary>
		private int m_nID = 0;
		/// <summary>
		/// 未送信の変更があるか（各画面の行の Set ボタンに当たる）。
		/// </summary>
		private bool m_bSetEnabled = false;
		/// <summary>
		/// 親画面からの値の設定中は変更扱いにしない。
		/// </summary>
		private bool m_bLoading = false;
		/// <summary>
		/// Resolution index held until SetComboBox3_Resolution applies it; -1 until the Resolution
		/// setter runs.
		/// </summary>
		private int m_nResolution = -1;
		/// <summary>
		/// Mismatch bitmask filled by CheckDifferentContents and read by CreateInfoMessage; 0 means
		/// no difference.
		/// </summary>
		private uint DifferentContents = 0;

		public PreAlarmSetting(int cameraIndex)
		{
			// Set first, because SetAudioSupportedItemsEnabled at the end reads this camera
			// through it.
			m_nID = cameraIndex;
			InitializeComponent();
			init_BackColor();
			m_bLoading = true;
			// Adds one entry per AlarmArea value from 0 through SD_Memory, so a list index equals
			// the enum value that setAlarmProperty casts back.
			for (int i = 0; i <= (int)CameraManagement.AlarmArea.SD_Memory; i++)
			{
				comboBox1.Items.Add(AlarmAreaValue.GetString((CameraManagement.AlarmArea)i));
			}
			SetQualityItems();
			m_bLoading = false;
			// Runs outside the guard; in a new row the audio box is already unchecked, so
			// unchecking it raises no change event.
			SetAudioSupportedItemsEnabled();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.customTextBox1 = new CustomTextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox5 = new System.Windows.Forms.ComboBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.customTextBox1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.comboBox2);
			this.panel1.Controls.Add(this.comboBox3);
			this.panel1.Controls.Add(this.comboBox4);
			this.panel1.Controls.Add(this.comboBox5);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size((int)Frame.LineMax + 1, 40);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 0;
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point((int)Frame.Line01 + 12, 12);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(16, 16);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.Value_Changed);
			this.checkBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
			// 
			// customTextBox1
			// 
			this.customTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.customTextBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.customTextBox1.Location = new System.Drawing.Point((int)Frame.Line02 + 4, 12);
			this.customTextBox1.Name = "customTextBox1";
			this.customTextBox1.ReadOnly = true;
			this.customTextBox1.Size = new System.Drawing.Size((int)Frame.Line03 - (int)Frame.Line02 - 8, 16);
			this.customTextBox1.TabIndex = 2;
			this.customTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
			// 
			// comboBox1 (Area)
			// 
			SetComboBoxStyle(this.comboBox1, "comboBox1", (int)Frame.Line03, (int)Frame.Line04, 3);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// comboBox2 (Duration)
			// 
			SetComboBoxStyle(this.comboBox2, "comboBox2", (int)Frame.Line04, (int)Frame.Line05, 4);
			// 
			// comboBox3 (Resolution)
			// 
			SetComboBoxStyle(this.comboBox3, "comboBox3", (int)Frame.Line05, (int)Frame.Line06, 5);
			// 
			// comboBox4 (Quality)
			// 
			SetComboBoxStyle(this.comboBox4, "comboBox4", (int)Frame.Line06, (int)Frame.Line07, 6);
			// 
			// comboBox5 (Rate)
			// 
			SetComboBoxStyle(this.comboBox5, "comboBox5", (int)Frame.Line07, (int)Frame.Line08, 7);
			// 
			// checkBox2 (Audio)
			// 
			this.checkBox2.Location = new System.Drawing.Point((int)Frame.Line08 + 12, 12);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(16, 16);
			this.checkBox2.TabIndex = 8;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.Value_Changed);
			this.checkBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
			// 
			// PreAlarmSetting
			// 
			this.Controls.Add(this.panel1);
			this.Name = "PreAlarmSetting";
			this.Size = new System.Drawing.Size((int)Frame.LineMax + 1, 40);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Places a combo box between two Frame boundaries with a 4-pixel inset on each side; for
		/// example, left 100 and right 200 give x 104 and width 92.
		/// </summary>
		private void SetComboBoxStyle(ComboBox comboBox, string name, int left, int right, int tabIndex)
		{
			comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			comboBox.Location = new System.Drawing.Point(left + 4, 9);
			comboBox.Name = name;
			comboBox.Size = new System.Drawing.Size(right - left - 8, 21);
			comboBox.TabIndex = tabIndex;
			// comboBox1 is left out because its own handler already ends by calling Value_Changed;
			// subscribing it here too would run that twice per change.
			if (comboBox != this.comboBox1)
			{
				comboBox.SelectedIndexChanged += new System.EventHandler(this.Value_Changed);
			}
			comboBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Row_MouseDown);
		}

		#region イベント
		/// <summary>
		/// Draws the row grid: a left edge, a bottom edge at y 39, and a vertical line at every
		/// column boundary from Line01 through LineMax.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen pen = new Pen(System.Drawing.Color.Gray, 1);
			Graphics g = e.Graphics;
			g.DrawLine(pen, 0, 0, 0, 39);
			g.DrawLine(pen, 0, 39, (int)Frame.LineMax, 39);
			foreach (int x in new int[] { (int)Frame.Line01, (int)Frame.Line02, (int)Frame.Line03, (int)Frame.Line04, (int)Frame.Line05, (int)Frame.Line06, (int)Frame.Line07, (int)Frame.Line08, (int)Frame.Line09, (int)Frame.LineMax })
			{
				g.DrawLine(pen, x, 0, x, 40);
			}
			pen.Dispose();
		}

		/// <summary>
		/// 選択行の変更による背景色の設定
		/// </summary>
		private void Row_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Wired to the panel and every child control, so a click anywhere in the row selects
			// it and refreshes the parent's Copy and Browser buttons.
			AlarmSetting parent = this.Parent.Parent as AlarmSetting;
			if (parent != null)
			{
				parent.changeBackColor(this);
				parent.CopyButtonEnabled();
				parent.BrowserButtonEnabled();
			}
		}

		/// <summary>
		/// エリアによって記録時間・レートの選択肢が変わる。
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps the caller's guard, so a programmatic area change through the AlarmSetting
			// setter still rebuilds the lists but is not counted as an edit.
			bool bLoading = m_bLoading;
			m_bLoading = true;
			// Old indices survive only if the new list is long enough. A duration index of 5
			// becomes -1 after a switch to SD_Memory, which has 2 entries, and a rate index of 6
			// becomes -1 when the 4-entry PC list replaces the 7-entry one.
			int nDuration = comboBox2.SelectedIndex;
			int nRate = comboBox5.SelectedIndex;
			SetComboBox2();
			SetComboBox5();
			comboBox2.SelectedIndex = (nDuration < comboBox2.Items.Count) ? nDuration : -1;
			comboBox5.SelectedIndex = (nRate < comboBox5.Items.Count) ? nRate : -1;
			m_bLoading = bLoading;
			// Called after the guard is restored, so the row is marked changed only by a user
			// edit.
			Value_Changed(sender, e);
		}

		/// <summary>
		/// 利用者による値の変更：行を変更ありにして、親の Set All を有効にする。
		/// </summary>
		private void Value_Changed(object sender, System.EventArgs e)
		{
			// Guarded setters and list rebuilds stop here and leave the pending flag and the
			// parent untouched.
			if (m_bLoading)
			{
				return;
			}
			m_bSetEnabled = true;
			// The null check covers a row that is not yet placed on the screen, as while the
			// constructor runs.
			AlarmSetting parent = (this.Parent == null) ? null : this.Parent.Parent as AlarmSetting;
			if (parent != null)
			{
				parent.ValidSetAllButton();
			}
		}
		#endregion

		#region 行の状態
		public string CameraNo
		{
			set { this.label1.Text = value; }
		}

		public string CameraTitle
		{
			set { this.customTextBox1.Text = value; }
		}

		public void SetCameraTitle()
		{
			this.customTextBox1.Text = ApplicationData.ApplicationData.CameraManager[m_nID].Title;
		}

		public void enabledSetButton()
		{
			m_bSetEnabled = false;
		}

		public bool askEnabledSetButton()
		{
			return m_bSetEnabled;
		}

		public bool retEnabled()
		{
			return checkBox1.Checked;
		}

		/// <summary>
		/// Not guarded, so a real change raises Value_Changed and marks the row changed;
		/// CheckEnabled sets the same box without doing that.
		/// </summary>
		public void EnabledSet(bool bEnabled)
		{
			checkBox1.Checked = bEnabled;
		}

		public bool CheckEnabled
		{
			set
			{
				m_bLoading = true;
				checkBox1.Checked = value;
				m_bLoading = false;
			}
		}

		public void setBackColor()
		{
			SetRowBackColor(Color.FromArgb(192, 192, 255));
		}

		public void init_BackColor()
		{
			SetRowBackColor(Color.FromArgb(255, 255, 255));
		}

		/// <summary>
		/// Only the panel, the number label and the title box change colour; the check boxes and
		/// lists keep their own colours.
		/// </summary>
		private void SetRowBackColor(Color color)
		{
			panel1.BackColor = color;
			label1.BackColor = color;
			customTextBox1.BackColor = color;
		}

		/// <summary>
		/// mode 1: 有効チェック、mode 2: 音声チェック（音声対応のときのみ）
		/// </summary>
		public void changeCheckBox(bool bCheck, int mode)
		{
			// Unguarded, so a box that actually changes marks the row changed. Mode 2 is ignored
			// while the audio box is disabled, and any other mode does nothing.
			if (mode == 1)
			{
				checkBox1.Checked = bCheck;
			}
			else if (mode == 2 && checkBox2.Enabled)
			{
				checkBox2.Checked = bCheck;
			}
		}

		/// <summary>
		/// 音声録音はカメラが音声対応のときだけ選べる。
		/// </summary>
		public void SetAudioSupportedItemsEnabled()
		{
			Camera camera = ApplicationData.ApplicationData.CameraManager[m_nID];
			// Disabling the box also unchecks it, so a camera that is off or lacks audio never
			// keeps audio recording selected.
			if (camera.Enabled && camera.AudioSupported)
			{
				checkBox2.Enabled = true;
			}
			else
			{
				checkBox2.Enabled = false;
				checkBox2.Checked = false;
			}
		}

		public void ReloadText(int index)
		{
			SetCameraTitle();
			// The quality texts are rebuilt under the guard so that a language reload is not taken
			// as an edit; SetQualityItems keeps the selected index.
			m_bLoading = true;
			SetQualityItems();
			m_bLoading = false;
		}
		#endregion

		#region 値
		/// <summary>
		/// エリア（0 = PC、1～9 = カメラ内バッファ、10 = SD メモリ）
		/// </summary>
		public int AlarmArea
		{
			get { return comboBox1.SelectedIndex; }
			set
			{
				m_bLoading = true;
				// Out-of-range values, including negatives, clear the selection instead of
				// throwing. This fires comboBox1_SelectedIndexChanged, which rebuilds the duration
				// and rate lists, so AlarmDuration and Rate must be set after this.
				comboBox1.SelectedIndex = (value >= 0 && value < comboBox1.Items.Count) ? value : -1;
				m_bLoading = false;
			}
		}

		/// <summary>
		/// 記録時間の選択肢をエリアに合わせて作る。
		/// </summary>
		public void SetComboBox2()
		{
			bool bLoading = m_bLoading;
			m_bLoading = true;
			// No selection (-1) is treated as index 0.
			CameraManagement.AlarmArea area = (CameraManagement.AlarmArea)Math.Max(AlarmArea, 0);
			CameraModel model = ApplicationData.ApplicationData.CameraManager[m_nID].CameraModel;
			int nCount;
			// List length by area: PC gives 12 entries on VCC_HD4000 and VCC_HD2500 and 11 on
			// other models, SD_Memory gives 2, and any other area gives 6.
			if (area == CameraManagement.AlarmArea.PC)
			{
				nCount = (model == CameraModel.VCC_HD4000 || model == CameraModel.VCC_HD2500) ? 12 : 11;
			}
			else if (area == CameraManagement.AlarmArea.SD_Memory)
			{
				nCount = 2;
			}
			else
			{
				nCount = 6;
			}
			comboBox2.Items.Clear();
			for (int i = 0; i < nCount; i++)
			{
				comboBox2.Items.Add(AlarmDurationValue.GetString(i, area, model));
			}
			m_bLoading = bLoading;
		}

		public int AlarmDuration
		{
			get { return comboBox2.SelectedIndex; }
			set
			{
				m_bLoading = true;
				comboBox2.SelectedIndex = (value >= 0 && value < comboBox2.Items.Count) ? value : -1;
				m_bLoading = false;
			}
		}

		/// <summary>
		/// レートの選択肢をエリアと映像方式に合わせて作る。
		/// </summary>
		public void SetComboBox5()
		{
			bool bLoading = m_bLoading;
			m_bLoading = true;
			CameraManagement.AlarmArea area = (CameraManagement.AlarmArea)Math.Max(AlarmArea, 0);
			ImageMode mode = ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode;
			// PC gets 4 rates and every other area gets 7; each text depends on both the area and
			// the camera's image mode.
			int nCount = (area == CameraManagement.AlarmArea.PC) ? 4 : 7;
			comboBox5.Items.Clear();
			for (int i = 0; i < nCount; i++)
			{
				comboBox5.Items.Add(RateValue.GetString(i, area, mode));
			}
			m_bLoading = bLoading;
		}

		public int Rate
		{
			set
			{
				m_bLoading = true;
				comboBox5.SelectedIndex = (value >= 0 && value < comboBox5.Items.Count) ? value : -1;
				m_bLoading = false;
			}
		}

		public int retRate()
		{
			return comboBox5.SelectedIndex;
		}

		/// <summary>
		/// Unlike the Rate setter this is not guarded, so a changed index marks the row changed;
		/// ResolutionSet and QualitySet work the same way.
		/// </summary>
		public void RateSet(int item)
		{
			comboBox5.SelectedIndex = (item >= 0 && item < comboBox5.Items.Count) ? item : -1;
		}

		public int Resolution
		{
			// Only stored here; SetComboBox3_Resolution applies it after SetComboBox3 has filled
			// the list.
			set { m_nResolution = value; }
		}

		/// <summary>
		/// 解像度の選択肢を映像方式に合わせて作る。
		/// </summary>
		public void SetComboBox3()
		{
			bool bLoading = m_bLoading;
			m_bLoading = true;
			ImageMode mode = ApplicationData.ApplicationData.CameraManager[m_nID].ImageMode;
			comboBox3.Items.Clear();
			for (int i = 0; i <= (int)RecordResolutionNTSC.Resolution_720x480DFFC; i++)
			{
				comboBox3.Items.Add(ResolutionValue.GetString(i, mode));
			}
			m_bLoading = bLoading;
		}

		/// <summary>
		/// Resolution で渡された値を選択する。
		/// </summary>
		public void SetComboBox3_Resolution()
		{
			m_bLoading = true;
			// Must follow SetComboBox3, because against an empty list the range check yields -1.
			comboBox3.SelectedIndex = (m_nResolution >= 0 && m_nResolution < comboBox3.Items.Count) ? m_nResolution : -1;
			m_bLoading = false;
		}

		public int retResolution()
		{
			return comboBox3.SelectedIndex;
		}

		public void ResolutionSet(int item)
		{
			comboBox3.SelectedIndex = (item >= 0 && item < comboBox3.Items.Count) ? item : -1;
		}

		private void SetQualityItems()
		{
			// The five entries are rebuilt in place and the previous index, -1 on the first call,
			// is reselected. A key with no localized text is shown as the key itself.
			int nIndex = comboBox4.SelectedIndex;
			comboBox4.Items.Clear();
			foreach (string key in new string[] { "PreCameraSetting.Basic", "PreCameraSetting.Normal", "PreCameraSetting.Enhanced", "PreCameraSetting.Fine", "PreCameraSetting.SuperFine" })
			{
				string text = ApplicationData.ApplicationData.LocRM.GetString(key);
				comboBox4.Items.Add((text == null) ? key : text);
			}
			comboBox4.SelectedIndex = nIndex;
		}

		public int Quality
		{
			set
			{
				m_bLoading = true;
				comboBox4.SelectedIndex = (value >= 0 && value < comboBox4.Items.Count) ? value : -1;
				m_bLoading = false;
			}
		}

		public int retQuality()
		{
			return comboBox4.SelectedIndex;
		}

		public void QualitySet(int item)
		{
			comboBox4.SelectedIndex = (item >= 0 && item < comboBox4.Items.Count) ? item : -1;
		}

		public bool EnableAudioAlarmRec
		{
			set
			{
				m_bLoading = true;
				// As SetAudioSupportedItemsEnabled decides, not by the box's state: Set All reloads
				// the row while it is disabled.
				Camera camera = ApplicationData.ApplicationData.CameraManager[m_nID];
				checkBox2.Checked = value && camera.Enabled && camera.AudioSupported;
				m_bLoading = false;
			}
		}
		#endregion

		#region 設定
		/// <summary>
		/// 行の値をカメラのアラーム設定（AlarmRecorderManager と同じもの）へ書き込む。
		/// 有効な行で未選択の項目があれば何もせず false。
		/// </summary>
		public bool setAlarmProperty(int index)
		{
			// An enabled row needs every list selected. A disabled row is written even with gaps,
			// and each unselected field is skipped.
			if (checkBox1.Checked &&
				(comboBox1.SelectedIndex < 0 || comboBox2.SelectedIndex < 0 || comboBox3.SelectedIndex < 0 ||
				 comboBox4.SelectedIndex < 0 || comboBox5.SelectedIndex < 0))
			{
				return false;
			}
			// The camera comes from the index argument, not from m_nID.
			Camera camera = ApplicationData.ApplicationData.CameraManager[index];
			CameraManagement.AlarmSetting setting = camera.AlarmSetting;
			camera.AlarmEnable = checkBox1.Checked;
			if (comboBox1.SelectedIndex >= 0)
			{
				// Written before duration and rate because both branches below test
				// camera.AlarmArea; with no area selected, the camera's existing area decides.
				camera.AlarmArea = (CameraManagement.AlarmArea)comboBox1.SelectedIndex;
			}
			// Each area keeps its duration in its own property: PC in AlarmDurationPC, SD_Memory
			// in PreAlarm, and the rest in AlarmDurationNotPC.
			if (comboBox2.SelectedIndex >= 0)
			{
				if (camera.AlarmArea == CameraManagement.AlarmArea.PC)
				{
					camera.AlarmDurationPC = (AlarmDurationPC)comboBox2.SelectedIndex;
				}
				else if (camera.AlarmArea == CameraManagement.AlarmArea.SD_Memory)
				{
					camera.PreAlarm = comboBox2.SelectedIndex;
				}
				else
				{
					camera.AlarmDurationNotPC = (AlarmDurationNotPC)comboBox2.SelectedIndex;
				}
			}
			if (comboBox5.SelectedIndex >= 0)
			{
				// PC rates are split by image mode, PAL or otherwise NTSC; all buffer areas share
				// BufferRate.
				if (camera.AlarmArea == CameraManagement.AlarmArea.PC)
				{
					if (camera.ImageMode == ImageMode.PAL)
					{
						setting.RatePC_PAL = (RatePC_PAL)comboBox5.SelectedIndex;
					}
					else
					{
						setting.RatePC_NTSC = (RatePC_NTSC)comboBox5.SelectedIndex;
					}
				}
				else
				{
					camera.BufferRate = comboBox5.SelectedIndex;
				}
			}
			if (comboBox3.SelectedIndex >= 0)
			{
				camera.RecordResolution = comboBox3.SelectedIndex;
			}
			if (comboBox4.SelectedIndex >= 0)
			{
				camera.RecordQuality = (CameraManagement.Quality)comboBox4.SelectedIndex;
			}
			camera.EnableAudioAlarmRec = checkBox2.Checked;
			return true;
		}

		/// <summary>
		/// カメラから読み戻した値と行の値を比べる（接続正常のときのみ）：
		/// 0x01 エリア、0x02 記録時間、0x04 解像度、0x08 画質、0x10 レート、0x20 音声。
		/// </summary>
		public void CheckDifferentContents()
		{
			// Reset first, so a camera whose connection is not Normal reports no differences and
			// CreateInfoMessage returns an empty string.
			DifferentContents = 0;
			Camera camera = ApplicationData.ApplicationData.CameraManager[m_nID];
			if (camera.ConnectionStatus != ConnectionStatus.Normal)
			{
				return;
			}
			int nDuration;
			int nRate;
			// Reads duration and rate from the same area-dependent properties that
			// setAlarmProperty writes.
			if (camera.AlarmArea == CameraManagement.AlarmArea.PC)
			{
				nDuration = (int)camera.AlarmDurationPC;
				nRate = (camera.ImageMode == ImageMode.PAL) ? (int)camera.AlarmSetting.RatePC_PAL : (int)camera.AlarmSetting.RatePC_NTSC;
			}
			else
			{
				nDuration = (camera.AlarmArea == CameraManagement.AlarmArea.SD_Memory) ? camera.PreAlarm : (int)camera.AlarmDurationNotPC;
				nRate = camera.BufferRate;
			}
			// Each mismatch sets one bit; a wrong quality and rate give 0x08 | 0x10 = 0x18. An
			// unselected list (-1) counts as a mismatch against any valid camera value.
			if (comboBox1.SelectedIndex != (int)camera.AlarmArea) DifferentContents |= 0x01;
			if (comboBox2.SelectedIndex != nDuration) DifferentContents |= 0x02;
			if (comboBox3.SelectedIndex != camera.RecordResolution) DifferentContents |= 0x04;
			if (comboBox4.SelectedIndex != (int)camera.RecordQuality) DifferentContents |= 0x08;
			if (comboBox5.SelectedIndex != nRate) DifferentContents |= 0x10;
			if (checkBox2.Checked != camera.EnableAudioAlarmRec) DifferentContents |= 0x20;
		}

		public void ClearDifferentContents()
		{
			DifferentContents = 0;
		}

		/// <summary>
		/// カメラが受け付けなかった項目の一覧（なければ空文字列）。
		/// </summary>
		public string CreateInfoMessage()
		{
			string ReturnMessage = "";
			if (DifferentContents != 0)
			{
				ReturnMessage += ApplicationData.ApplicationData.LocRM.GetString("SettingWarning") + "\n";
				// For m_nID 4 the header reads CAM005, followed by the title in parentheses.
				ReturnMessage += "\n CAM" + String.Format("{0:000}", (m_nID + 1)) + " (" + this.customTextBox1.Text + ")";
				string[] keys = { "AlarmSetting.Alarmarea", "AlarmSetting.AlarmDuration", "CameraSetting.Resolution", "CameraSetting.Quality", "CameraSetting.Rate", "CameraSetting.Audio" };
				for (int i = 0; i < keys.Length; i++)
				{
					// Bit i selects keys[i], in the same order as the masks in
					// CheckDifferentContents, so 0x18 lists Quality and Rate.
					if ((DifferentContents & (1u << i)) != 0)
					{
						ReturnMessage += "\n -" + ApplicationData.ApplicationData.LocRM.GetString(keys[i]);
					}
				}
			}
			return ReturnMessage;
		}
		#endregion

		#region コピー・貼り付け
		/// <summary>
		/// Index fields are copied as values, but the enable box, area list, quality list and audio
		/// box are stored as control references, so pasteRow reads their state at paste time.
		/// </summary>
		public void copyRow(ref AlarmSettingBuffer buf)
		{
			Camera camera = ApplicationData.ApplicationData.CameraManager[m_nID];
			buf.m_checkBox1 = this.checkBox1;
			buf.m_comboBox1 = this.comboBox1;
			buf.m_nComboBox1Index = this.comboBox1.SelectedIndex;
			buf.m_nComboBox2Index = this.comboBox2.SelectedIndex;
			buf.m_nComboBox3Index = this.comboBox3.SelectedIndex;
			buf.m_comboBox4 = this.comboBox4;
			buf.m_nComboBox5Index = this.comboBox5.SelectedIndex;
			buf.m_checkBox2 = this.checkBox2;
			buf.m_cameramodel = camera.CameraModel;
			buf.m_CameraModelCodec = camera.CameraModelCodec;
			buf.m_Definition = camera.Definition;
			buf.m_DispModeSw = camera.DispModeSw;
		}

		public void pasteRow(ref AlarmSettingBuffer buf)
		{
			// Nothing is pasted before the first copy, or into a row whose camera is disabled.
			if (buf.m_comboBox1 == null || !ApplicationData.ApplicationData.CameraManager[m_nID].Enabled)
			{
				return;
			}
			// Unguarded: setting the area fires its handler and rebuilds the duration and rate
			// lists, so those indices are checked against the new lists.
			this.checkBox1.Checked = buf.m_checkBox1.Checked;
			this.comboBox1.SelectedIndex = (buf.m_nComboBox1Index < comboBox1.Items.Count) ? buf.m_nComboBox1Index : -1;
			this.comboBox2.SelectedIndex = (buf.m_nComboBox2Index < comboBox2.Items.Count) ? buf.m_nComboBox2Index : -1;
			this.comboBox3.SelectedIndex = (buf.m_nComboBox3Index < comboBox3.Items.Count) ? buf.m_nComboBox3Index : -1;
			this.comboBox4.SelectedIndex = (buf.m_comboBox4.SelectedIndex < comboBox4.Items.Count) ? buf.m_comboBox4.SelectedIndex : -1;
			this.comboBox5.SelectedIndex = (buf.m_nComboBox5Index < comboBox5.Items.Count) ? buf.m_nComboBox5Index : -1;
			// The audio value is taken only when this camera supports audio.
			if (this.checkBox2.Enabled)
			{
				this.checkBox2.Checked = buf.m_checkBox2.Checked;
			}
			// Marks the row changed even when every pasted value was already equal.
			Value_Changed(this, EventArgs.Empty);
		}
		#endregion

		#region カメラ接続情報
		/// <summary>
		/// Return this camera's connection settings as stored in the camera manager.
		/// </summary>
		public bool retProxy()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].ProxyEnabled;
		}

		public string retIPAddressOrURL()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Host;
		}

		public int retPort()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Port;
		}

		public string retCameraPassword()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].Password;
		}

		public bool retSSL()
		{
			return ApplicationData.ApplicationData.CameraManager[m_nID].UseSSL;
		}
		#endregion
	}
}
