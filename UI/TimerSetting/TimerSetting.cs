/*
 * Lets the user edit holidays and 128 timer schedules, then writes them back to
 * TimerRecorderManager. At construction, setRestoration copies the stored settings into the
 * holiday control and into workTimer, turning them into combo-box indexes. A single
 * TimerSettingControl moves between tab pages. On each tab change, a timer page being left is
 * validated, copied back into workTimer and cleared, and the new page is loaded from workTimer.
 * Copy, Paste and Paste All move one schedule through BufTimer. OK and Apply validate, then call
 * save, which flushes the open tab, turns the indexes back into stored values and persists
 * everything.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.Recording;


namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
	/// <summary>
	/// Settings dialog. Tab 0 edits up to 20 holidays, and tabs 1 to 128 edit timer schedules of
	/// eight slots each. The schedules are held in workTimer until save writes them to
	/// TimerRecorderManager.
	/// </summary>
	public class TimerSetting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		/// <summary>
		/// Added after tabPage1, so TabPages index k (1 to 128) shows tabPage[k-1] and edits
		/// workTimer[k-1].
		/// </summary>
		private System.Windows.Forms.TabPage[] tabPage;
		/// <summary>
		/// One shared instance for all 128 timer pages; it is attached only to the selected page
		/// and removed again when that page is left.
		/// </summary>
		private TimerSettingControl timerSettingControl;
		private Button button_Ok;
		private Button button_Cancel;
		private Button button_Apply;
		/// <summary>
		/// 0 is the holiday tab, and 1 to 128 are timer tabs. Code subtracts 1 to reach workTimer.
		/// </summary>
		private int nowTabPage = 0;		// 現在開いているタブ
		private HolidaySettingControl holidaySettingControl1;
		/// <summary>
		/// One entry per timer tab, indexed 0 to 127. Values are combo-box indexes, not stored
		/// values, until save converts them.
		/// </summary>
		private TimerSettingWorkData[] workTimer;
		private Button CopyButton;
		private Button PasteButton;
		private Button PasteAllButton;
		/// <summary>
		/// Last tab index that passed validation. A failed check on leaving a timer tab reselects
		/// this index.
		/// </summary>
		private int nBufIndex = 0;
		/// <summary>
		/// Copy buffer filled by Copy and read by Paste and Paste All. It is reset to all zeros
		/// after Paste All.
		/// </summary>
		private TimerSettingWorkData BufTimer;
		/// <summary>
		/// Paste button states saved while the holiday tab is shown, because that tab disables the
		/// buttons.
		/// </summary>
		private bool TmpPasteButton = false;
		private bool TmpPastAllButton = false;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because makeTimerSetting adds tabs to tabControl1
		/// and setRestoration fills holidaySettingControl1.
		/// </summary>
		public TimerSetting()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			makeTimerSetting();
			setRestoration();
		}

		/// <summary>
		/// The pages are appended after tabPage1, so each timer page's tab index equals its
		/// one-based schedule number. The shared control is created here but not placed on any
		/// page.
		/// </summary>
		private void makeTimerSetting()
		{
			tabPage = new TabPage[128];
			this.timerSettingControl = new TimerSettingControl();
			this.timerSettingControl.Location = new System.Drawing.Point(0, 0);
			this.timerSettingControl.Name = "timerSettingControl";
			this.timerSettingControl.Size = new System.Drawing.Size(600, 372);
			this.timerSettingControl.TabIndex = 0;
			for(int i = 0;i < 128;i++)
			{
            	this.tabPage[i] = new TabPage();
				
			
			// Layout is suspended and resumed once per page, so each iteration is balanced on its
			// own.
			this.tabControl1.SuspendLayout();
			this.tabPage[i].SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabPage[i]);
			
			// 
			// tabPage
			// 
			this.tabPage[i].BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPage[i].Location = new System.Drawing.Point(4, 24);
			string name = "tabPage"+(i+1).ToString();
			this.tabPage[i].Name = name;
			this.tabPage[i].Size = new System.Drawing.Size(600, 372);
			this.tabPage[i].TabIndex = 0;			
			// Tab text is the one-based number in three digits: i = 0 gives "001" and i = 127
			// gives "128".
			this.tabPage[i].Text = string.Format("{0:D3}",(i+1));
			this.tabPage[i].Visible=false;					
			this.tabControl1.ResumeLayout(false);
			this.tabPage[i].ResumeLayout(false);
			this.ResumeLayout(false);
			}		

		}

		///// <summary>
		///// 使用されているリソースに後処理を実行します。
		///// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the child controls go through
			// base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。また、このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimerSetting));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.holidaySettingControl1 = new HolidaySettingControl();
			this.button_Ok = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Apply = new System.Windows.Forms.Button();
			this.CopyButton = new System.Windows.Forms.Button();
			this.PasteButton = new System.Windows.Forms.Button();
			this.PasteAllButton = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = ((string)(resources.GetObject("tabControl1.AccessibleDescription")));
			this.tabControl1.AccessibleName = ((string)(resources.GetObject("tabControl1.AccessibleName")));
			this.tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl1.Alignment")));
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl1.Anchor")));
			this.tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl1.Appearance")));
			this.tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl1.BackgroundImage")));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl1.Dock")));
			this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControl1.Enabled = ((bool)(resources.GetObject("tabControl1.Enabled")));
			this.tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("tabControl1.Font")));
			this.tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl1.ImeMode")));
			this.tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl1.ItemSize")));
			this.tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("tabControl1.Location")));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl1.Padding")));
			this.tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl1.RightToLeft")));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = ((bool)(resources.GetObject("tabControl1.ShowToolTips")));
			this.tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("tabControl1.Size")));
			this.tabControl1.TabIndex = ((int)(resources.GetObject("tabControl1.TabIndex")));
			this.tabControl1.Text = resources.GetString("tabControl1.Text");
			this.tabControl1.Visible = ((bool)(resources.GetObject("tabControl1.Visible")));
			this.tabControl1.DrawItem +=new DrawItemEventHandler(tabControl1_DrawItem);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.AccessibleDescription = ((string)(resources.GetObject("tabPage1.AccessibleDescription")));
			this.tabPage1.AccessibleName = ((string)(resources.GetObject("tabPage1.AccessibleName")));
			this.tabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage1.Anchor")));
			this.tabPage1.AutoScroll = ((bool)(resources.GetObject("tabPage1.AutoScroll")));
			this.tabPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMargin")));
			this.tabPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMinSize")));
			this.tabPage1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage1.BackgroundImage")));
			this.tabPage1.Controls.Add(this.holidaySettingControl1);
			this.tabPage1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage1.Dock")));
			this.tabPage1.Enabled = ((bool)(resources.GetObject("tabPage1.Enabled")));
			this.tabPage1.Font = ((System.Drawing.Font)(resources.GetObject("tabPage1.Font")));
			this.tabPage1.ImageIndex = ((int)(resources.GetObject("tabPage1.ImageIndex")));
			this.tabPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage1.ImeMode")));
			this.tabPage1.Location = ((System.Drawing.Point)(resources.GetObject("tabPage1.Location")));
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage1.RightToLeft")));
			this.tabPage1.Size = ((System.Drawing.Size)(resources.GetObject("tabPage1.Size")));
			this.tabPage1.TabIndex = ((int)(resources.GetObject("tabPage1.TabIndex")));
			this.tabPage1.Text = resources.GetString("tabPage1.Text");
			this.tabPage1.ToolTipText = resources.GetString("tabPage1.ToolTipText");
			this.tabPage1.Visible = ((bool)(resources.GetObject("tabPage1.Visible")));
			// 
			// holidaySettingControl1
			// 
			this.holidaySettingControl1.AccessibleDescription = ((string)(resources.GetObject("holidaySettingControl1.AccessibleDescription")));
			this.holidaySettingControl1.AccessibleName = ((string)(resources.GetObject("holidaySettingControl1.AccessibleName")));
			this.holidaySettingControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("holidaySettingControl1.Anchor")));
			this.holidaySettingControl1.AutoScroll = ((bool)(resources.GetObject("holidaySettingControl1.AutoScroll")));
			this.holidaySettingControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("holidaySettingControl1.AutoScrollMargin")));
			this.holidaySettingControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("holidaySettingControl1.AutoScrollMinSize")));
			this.holidaySettingControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("holidaySettingControl1.BackgroundImage")));
			this.holidaySettingControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("holidaySettingControl1.Dock")));
			this.holidaySettingControl1.Enabled = ((bool)(resources.GetObject("holidaySettingControl1.Enabled")));
			this.holidaySettingControl1.Font = ((System.Drawing.Font)(resources.GetObject("holidaySettingControl1.Font")));
			this.holidaySettingControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("holidaySettingControl1.ImeMode")));
			this.holidaySettingControl1.Location = ((System.Drawing.Point)(resources.GetObject("holidaySettingControl1.Location")));
			this.holidaySettingControl1.Name = "holidaySettingControl1";
			this.holidaySettingControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("holidaySettingControl1.RightToLeft")));
			this.holidaySettingControl1.Size = ((System.Drawing.Size)(resources.GetObject("holidaySettingControl1.Size")));
			this.holidaySettingControl1.TabIndex = ((int)(resources.GetObject("holidaySettingControl1.TabIndex")));
			this.holidaySettingControl1.Visible = ((bool)(resources.GetObject("holidaySettingControl1.Visible")));
			// 
			// button_Ok
			// 
			this.button_Ok.AccessibleDescription = ((string)(resources.GetObject("button_Ok.AccessibleDescription")));
			this.button_Ok.AccessibleName = ((string)(resources.GetObject("button_Ok.AccessibleName")));
			this.button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Ok.Anchor")));
			this.button_Ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Ok.BackgroundImage")));
			this.button_Ok.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Ok.Dock")));
			this.button_Ok.Enabled = ((bool)(resources.GetObject("button_Ok.Enabled")));
			this.button_Ok.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Ok.FlatStyle")));
			this.button_Ok.Font = ((System.Drawing.Font)(resources.GetObject("button_Ok.Font")));
			this.button_Ok.Image = ((System.Drawing.Image)(resources.GetObject("button_Ok.Image")));
			this.button_Ok.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Ok.ImageAlign")));
			this.button_Ok.ImageIndex = ((int)(resources.GetObject("button_Ok.ImageIndex")));
			this.button_Ok.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Ok.ImeMode")));
			this.button_Ok.Location = ((System.Drawing.Point)(resources.GetObject("button_Ok.Location")));
			this.button_Ok.Name = "button_Ok";
			this.button_Ok.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Ok.RightToLeft")));
			this.button_Ok.Size = ((System.Drawing.Size)(resources.GetObject("button_Ok.Size")));
			this.button_Ok.TabIndex = ((int)(resources.GetObject("button_Ok.TabIndex")));
			this.button_Ok.Text = resources.GetString("button_Ok.Text");
			this.button_Ok.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Ok.TextAlign")));
			this.button_Ok.Visible = ((bool)(resources.GetObject("button_Ok.Visible")));
			this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.AccessibleDescription = ((string)(resources.GetObject("button_Cancel.AccessibleDescription")));
			this.button_Cancel.AccessibleName = ((string)(resources.GetObject("button_Cancel.AccessibleName")));
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Cancel.Anchor")));
			this.button_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Cancel.BackgroundImage")));
			this.button_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Cancel.Dock")));
			this.button_Cancel.Enabled = ((bool)(resources.GetObject("button_Cancel.Enabled")));
			this.button_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Cancel.FlatStyle")));
			this.button_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("button_Cancel.Font")));
			this.button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("button_Cancel.Image")));
			this.button_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Cancel.ImageAlign")));
			this.button_Cancel.ImageIndex = ((int)(resources.GetObject("button_Cancel.ImageIndex")));
			this.button_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Cancel.ImeMode")));
			this.button_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("button_Cancel.Location")));
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Cancel.RightToLeft")));
			this.button_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("button_Cancel.Size")));
			this.button_Cancel.TabIndex = ((int)(resources.GetObject("button_Cancel.TabIndex")));
			this.button_Cancel.Text = resources.GetString("button_Cancel.Text");
			this.button_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Cancel.TextAlign")));
			this.button_Cancel.Visible = ((bool)(resources.GetObject("button_Cancel.Visible")));
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_Apply
			// 
			this.button_Apply.AccessibleDescription = ((string)(resources.GetObject("button_Apply.AccessibleDescription")));
			this.button_Apply.AccessibleName = ((string)(resources.GetObject("button_Apply.AccessibleName")));
			this.button_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button_Apply.Anchor")));
			this.button_Apply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Apply.BackgroundImage")));
			this.button_Apply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button_Apply.Dock")));
			this.button_Apply.Enabled = ((bool)(resources.GetObject("button_Apply.Enabled")));
			this.button_Apply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button_Apply.FlatStyle")));
			this.button_Apply.Font = ((System.Drawing.Font)(resources.GetObject("button_Apply.Font")));
			this.button_Apply.Image = ((System.Drawing.Image)(resources.GetObject("button_Apply.Image")));
			this.button_Apply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Apply.ImageAlign")));
			this.button_Apply.ImageIndex = ((int)(resources.GetObject("button_Apply.ImageIndex")));
			this.button_Apply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button_Apply.ImeMode")));
			this.button_Apply.Location = ((System.Drawing.Point)(resources.GetObject("button_Apply.Location")));
			this.button_Apply.Name = "button_Apply";
			this.button_Apply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button_Apply.RightToLeft")));
			this.button_Apply.Size = ((System.Drawing.Size)(resources.GetObject("button_Apply.Size")));
			this.button_Apply.TabIndex = ((int)(resources.GetObject("button_Apply.TabIndex")));
			this.button_Apply.Text = resources.GetString("button_Apply.Text");
			this.button_Apply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button_Apply.TextAlign")));
			this.button_Apply.Visible = ((bool)(resources.GetObject("button_Apply.Visible")));
			this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
			// 
			// CopyButton
			// 
			this.CopyButton.AccessibleDescription = ((string)(resources.GetObject("CopyButton.AccessibleDescription")));
			this.CopyButton.AccessibleName = ((string)(resources.GetObject("CopyButton.AccessibleName")));
			this.CopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CopyButton.Anchor")));
			this.CopyButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CopyButton.BackgroundImage")));
			this.CopyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CopyButton.Dock")));
			this.CopyButton.Enabled = ((bool)(resources.GetObject("CopyButton.Enabled")));
			this.CopyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CopyButton.FlatStyle")));
			this.CopyButton.Font = ((System.Drawing.Font)(resources.GetObject("CopyButton.Font")));
			this.CopyButton.Image = ((System.Drawing.Image)(resources.GetObject("CopyButton.Image")));
			this.CopyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CopyButton.ImageAlign")));
			this.CopyButton.ImageIndex = ((int)(resources.GetObject("CopyButton.ImageIndex")));
			this.CopyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CopyButton.ImeMode")));
			this.CopyButton.Location = ((System.Drawing.Point)(resources.GetObject("CopyButton.Location")));
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CopyButton.RightToLeft")));
			this.CopyButton.Size = ((System.Drawing.Size)(resources.GetObject("CopyButton.Size")));
			this.CopyButton.TabIndex = ((int)(resources.GetObject("CopyButton.TabIndex")));
			this.CopyButton.Text = resources.GetString("CopyButton.Text");
			this.CopyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CopyButton.TextAlign")));
			this.CopyButton.Visible = ((bool)(resources.GetObject("CopyButton.Visible")));
			this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
			// 
			// PasteButton
			// 
			this.PasteButton.AccessibleDescription = ((string)(resources.GetObject("PasteButton.AccessibleDescription")));
			this.PasteButton.AccessibleName = ((string)(resources.GetObject("PasteButton.AccessibleName")));
			this.PasteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PasteButton.Anchor")));
			this.PasteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PasteButton.BackgroundImage")));
			this.PasteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PasteButton.Dock")));
			this.PasteButton.Enabled = ((bool)(resources.GetObject("PasteButton.Enabled")));
			this.PasteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PasteButton.FlatStyle")));
			this.PasteButton.Font = ((System.Drawing.Font)(resources.GetObject("PasteButton.Font")));
			this.PasteButton.Image = ((System.Drawing.Image)(resources.GetObject("PasteButton.Image")));
			this.PasteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasteButton.ImageAlign")));
			this.PasteButton.ImageIndex = ((int)(resources.GetObject("PasteButton.ImageIndex")));
			this.PasteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PasteButton.ImeMode")));
			this.PasteButton.Location = ((System.Drawing.Point)(resources.GetObject("PasteButton.Location")));
			this.PasteButton.Name = "PasteButton";
			this.PasteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PasteButton.RightToLeft")));
			this.PasteButton.Size = ((System.Drawing.Size)(resources.GetObject("PasteButton.Size")));
			this.PasteButton.TabIndex = ((int)(resources.GetObject("PasteButton.TabIndex")));
			this.PasteButton.Text = resources.GetString("PasteButton.Text");
			this.PasteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasteButton.TextAlign")));
			this.PasteButton.Visible = ((bool)(resources.GetObject("PasteButton.Visible")));
			this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
			// 
			// PasteAllButton
			// 
			this.PasteAllButton.AccessibleDescription = ((string)(resources.GetObject("PasteAllButton.AccessibleDescription")));
			this.PasteAllButton.AccessibleName = ((string)(resources.GetObject("PasteAllButton.AccessibleName")));
			this.PasteAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PasteAllButton.Anchor")));
			this.PasteAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PasteAllButton.BackgroundImage")));
			this.PasteAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PasteAllButton.Dock")));
			this.PasteAllButton.Enabled = ((bool)(resources.GetObject("PasteAllButton.Enabled")));
			this.PasteAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PasteAllButton.FlatStyle")));
			this.PasteAllButton.Font = ((System.Drawing.Font)(resources.GetObject("PasteAllButton.Font")));
			this.PasteAllButton.Image = ((System.Drawing.Image)(resources.GetObject("PasteAllButton.Image")));
			this.PasteAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasteAllButton.ImageAlign")));
			this.PasteAllButton.ImageIndex = ((int)(resources.GetObject("PasteAllButton.ImageIndex")));
			this.PasteAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PasteAllButton.ImeMode")));
			this.PasteAllButton.Location = ((System.Drawing.Point)(resources.GetObject("PasteAllButton.Location")));
			this.PasteAllButton.Name = "PasteAllButton";
			this.PasteAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PasteAllButton.RightToLeft")));
			this.PasteAllButton.Size = ((System.Drawing.Size)(resources.GetObject("PasteAllButton.Size")));
			this.PasteAllButton.TabIndex = ((int)(resources.GetObject("PasteAllButton.TabIndex")));
			this.PasteAllButton.Text = resources.GetString("PasteAllButton.Text");
			this.PasteAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PasteAllButton.TextAlign")));
			this.PasteAllButton.Visible = ((bool)(resources.GetObject("PasteAllButton.Visible")));
			this.PasteAllButton.Click += new System.EventHandler(this.PasteAllButton_Click);
			// 
			// TimerSetting
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.PasteAllButton);
			this.Controls.Add(this.PasteButton);
			this.Controls.Add(this.CopyButton);
			this.Controls.Add(this.button_Apply);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_Ok);
			this.Controls.Add(this.tabControl1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TimerSetting";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// A failed check of any kind leaves the stored settings untouched.
		/// </summary>
		private void button_Apply_Click(object sender, System.EventArgs e)
		{
			bool result = true;
			// A duplicate holiday makes result false, which also skips the timer checks and the
			// save.
			result = checkHolidayRepetition();

			// Holidays are checked first. The timer checks run only when a timer tab is open,
			// because only the open tab is held in the control.
			if(result && this.nowTabPage != 0)
			{
				if(!timerSettingControl.checkInput())
					return;
				if(!timerSettingControl.checkOver24(Timer24Set.OkClick))
					return;
			}
			// Apply saves without closing the dialog.
			if(result)
				save();
		}

		/// <summary>
		/// Runs the same checks as Apply. The dialog closes only after a successful save, so a
		/// failed check keeps it open with the edits intact.
		/// </summary>
		private void button_Ok_Click(object sender, System.EventArgs e)
		{
			bool result = true;
			result = checkHolidayRepetition();

			if(result && this.nowTabPage != 0)
			{
				if(!timerSettingControl.checkInput())
					return;
				if(!timerSettingControl.checkOver24(Timer24Set.OkClick))
					return;
			}
			if(result)
			{
				save();
				this.Close();
			}
		}

		/// <summary>
		/// Closes without calling save. TimerRecorderManager is written only by save, so every edit
		/// held in the controls and in workTimer is dropped.
		/// </summary>
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();

		}

		/// <summary>
		/// Collects a key for each holiday that has both month and day chosen, then compares every
		/// pair. With n keys this makes n*(n-1)/2 comparisons; for example, 20 keys give 190.
		/// </summary>
		private bool checkHolidayRepetition()
		{
			ArrayList dateArray = new ArrayList();
			int count = this.holidaySettingControl1.Data.Length;
			for(int i = 0; i < count; i++)
			{
				// checkDate adds nothing for incomplete entries, so dateArray may be shorter than
				// Data.
				checkDate(this.holidaySettingControl1.Data[i], dateArray);
			}
			int arrayCount = dateArray.Count;
			for(int i = 0; i < arrayCount; i++)
			{
				string date1 = (string)dateArray[i];
				
				// Starting j at i + 1 compares each pair once and never compares an entry with
				// itself.
				for(int j= i + 1; j < arrayCount; j++)
				{
					string date2 = (string)dateArray[j];
					if(date1.Equals(date2))
					{
						// On the first duplicate the holiday tab is selected so the clashing dates
						// are visible. No later pair is checked.
						this.tabControl1.SelectedIndex = 0;
						MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("TimerSetting.HolidayDupError"));

						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the result of timerSettingControl.checkInput for the schedule now in the
		/// control. Callers use it only while a timer tab is open.
		/// </summary>
		private bool checkTimerSetting()
		{
			bool result = false;
			string messageString = "";
			//アラームが矛盾していたらエラー

			if(messageString.Length != 0)
			{
				this.tabControl1.SelectedIndex = this.nowTabPage;
				MessageBox.Show(this, messageString);
				return result;
			}

			// Runs against the control, so it checks the tab being left before its values are
			// copied into workTimer.
			if(!timerSettingControl.checkInput())
				return false;

			result = true;
			return result;
		}


		/// <summary>
		/// Keys compare the combo texts, not their indexes.
		/// </summary>
		private void checkDate(HolidaySettingData holidaySettingData, ArrayList dateArray)
		{
			// Entries with "--" in month or day are left out of the duplicate check.
			if(!holidaySettingData.month.Text.Equals("--")&& !holidaySettingData.day.Text.Equals("--"))
			{
				// The key is the month text followed by the day text.
				dateArray.Add(holidaySettingData.month.Text + holidaySettingData.day.Text);
			}

		}


		/// <summary>
		/// Fills the holiday combos and workTimer from the stored settings. Holiday month and day
		/// are used as SelectedIndex directly, with no offset, which matches how save stores them.
		/// </summary>
		private void setRestoration()
		{
			for(int i=0;i<20;i++)
			{
				// Disabled entries are skipped, which leaves those combos at their defaults.
				if(!ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Enabled[i])
					continue;
				holidaySettingControl1.Data[i].month.SelectedIndex = ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Month[i];
				holidaySettingControl1.Data[i].day.SelectedIndex = ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Day[i];
			}

			// All 128 entries are created here. Every later workTimer access relies on this
			// running in the constructor.
			workTimer = new TimerSettingWorkData[128];
			for(int current=0;current<128;current++)
			{
				workTimer[current] = new TimerSettingWorkData();
				//24時間
				workTimer[current].Over24Checked = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Over24Checked;
					
				for(int i = 0;i < 8;i++)
				{
					// workTimer keeps combo-box indexes, which are one above the stored values: a
					// stored StartHour of 9 is held as 10. save subtracts the 1 again, so both
					// offsets must change together.
					workTimer[current].StartHour[i] = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.StartHour[i] + 1;
					workTimer[current].StartMinute[i] = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.StartMinute[i] + 1;
					workTimer[current].EndHour[i] = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.EndHour[i] + 1;
					workTimer[current].EndMinute[i] = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.EndMinute[i] + 1;
					workTimer[current].SetChecked[i] = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.SetChecked[i];
					// Back to the combo index save maps from: every day 0, Mon..Sat 1..6, Sun 7.
					Week day = ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i];
					// For the round trip through save's switch, (int)day of Mon to Sat must be 1
					// to 6. EveryDay and Sun are mapped explicitly.
					workTimer[current].Day[i] = day == Week.EveryDay ? 0 : (day == Week.Sun ? 7 : (int)day);
				}
			}
			// The copy buffer starts with every slot at index 0 and unchecked.
			BufTimer = new TimerSettingWorkData();
			BufTimer.Over24Checked = false;
			for(int i = 0;i < 8;i++)
			{
				BufTimer.StartHour[i] = 0;
				BufTimer.StartMinute[i] = 0;
				BufTimer.EndHour[i] = 0;
				BufTimer.EndMinute[i] = 0;
				BufTimer.SetChecked[i] = false;
				BufTimer.Day[i] = 0;
			}
		}

		/// <summary>
		/// Order matters: the open tab goes into workTimer first, then holidays and schedules are
		/// copied into TimerRecorderManager, and the Save call at the end persists them.
		/// </summary>
		private void save()
		{
			// Writes the open tab's control values into workTimer first, so edits on the visible
			// tab are part of the 128 schedules written below.
			if(this.nowTabPage != 0)
				SaveTimerSetting(this.nowTabPage-1);

			// The holiday control is read directly, because it is never moved or cleared like the
			// timer control.
			for(int i=0;i<20;i++)
			{
				// A holiday is kept only when both month and day have a non-zero index. Otherwise
				// its month, day and Enabled flag are reset.
				if(holidaySettingControl1.Data[i].month.SelectedIndex != 0 && holidaySettingControl1.Data[i].day.SelectedIndex != 0)
				{
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Month[i] = (int)holidaySettingControl1.Data[i].month.SelectedIndex;
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Day[i] = (int)holidaySettingControl1.Data[i].day.SelectedIndex;
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Enabled[i] = true;
				}
				else
				{
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Month[i] = 0;
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Day[i] = 0;
					ApplicationData.ApplicationData.TimerRecorderManager.HolidaySetting.Enabled[i] = false;
				}
			}

			// Every schedule is written, including tabs never opened. Those keep their values as
			// long as they round-trip through the index offset unchanged.
			for(int current=0;current<128;current++)
			{
				ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Over24Checked = workTimer[current].Over24Checked;

				for(int i = 0;i < 8;i++)
				{
					// Turns combo indexes back into stored values by subtracting 1: index 10
					// becomes 9, and index 0 becomes -1.
					ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.StartHour[i] = workTimer[current].StartHour[i] - 1;
					ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.StartMinute[i] = workTimer[current].StartMinute[i] - 1;
					ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.EndHour[i] = workTimer[current].EndHour[i] - 1;
					ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.EndMinute[i] = workTimer[current].EndMinute[i] - 1;
					ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.SetChecked[i] = workTimer[current].SetChecked[i];
					switch(workTimer[current].Day[i])
					{
						// Day combo index 0 is every day and 1 to 7 are Monday to Sunday. Any
						// other index leaves the stored Day unchanged.
						case 0:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.EveryDay;
							break;
						case 1:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Mon;
							break;
						case 2:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Tue;
							break;
						case 3:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Wed;
							break;
						case 4:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Thu;
							break;
						case 5:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Fri;
							break;
						case 6:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Sat;
							break;
						case 7:
							ApplicationData.ApplicationData.TimerRecorderManager[current].TimerRecorderSetting.Day[i] = Week.Sun;
							break;
					}
				}
			}
			// Runs only after every field has been copied.
			ApplicationData.ApplicationData.TimerRecorderManager.Save();
		}

		/// <summary>
		/// tabControlのTabPageを切り替える
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs on every selection change, including the ones this handler and CopyButton_Click
			// make themselves to reselect a tab.
			int select = tabControl1.SelectedIndex;

			// Stops a reselect of the current tab from saving and reloading the same page.
			if(nowTabPage == select){
				return;
			}
			// Validation applies only when a timer tab is being left, because only then does the
			// control hold a schedule.
			if(nowTabPage != 0){
				//検査追加
				//｢重複設定があります。時刻設定で重複がないかを確認してください。」
				bool result = this.checkTimerSetting();
				if(!result)
				{
					// Only a timer tab index, 1 to 128, is reselected; otherwise the handler
					// returns with nowTabPage unchanged.
					if(nBufIndex < 1 || nBufIndex > 128)
						return;
					// Setting SelectedIndex raises this handler again. nBufIndex equals nowTabPage
					// here, so the nested call stops at the first check and the rejected tab is
					// never loaded.
					tabControl1.SelectedIndex = nBufIndex;
					return;
				}
				// Unlike OK and Apply, this passes Timer24Set.TabChange.
				if(!timerSettingControl.checkOver24(Timer24Set.TabChange))
				{
					if(nBufIndex < 1 || nBufIndex > 128)
						return;
					tabControl1.SelectedIndex = nBufIndex;
					return;
				}
			}
			// Recorded only after validation passes, so it holds the last tab that was accepted.
			nBufIndex = tabControl1.SelectedIndex;
			// Going to the holiday tab: the timer page being left is flushed and emptied, and the
			// copy and paste buttons are disabled.
			if(select == 0)
			{
				//移す前で保存
				SaveTimerSetting(nowTabPage-1);	
				// Removes the shared control from the page being left, so it can be added to
				// another page later.
				tabControl1.TabPages[nowTabPage].Controls.Clear();
				nowTabPage = select;
				// The paste states are remembered because the holiday tab disables all three
				// buttons. Returning to a timer tab restores them.
				TmpPasteButton = (bool)(PasteButton.Enabled);
				TmpPastAllButton = (bool)(PasteAllButton.Enabled);
				CopyButton.Enabled = false;
				PasteButton.Enabled = false;
				PasteAllButton.Enabled = false;
				
			}
			else
			{
				// Coming back from the holiday tab re-enables Copy and restores the saved paste
				// states.
				if(nowTabPage == 0)
				{
					CopyButton.Enabled = true;
					PasteButton.Enabled = TmpPasteButton;
					PasteAllButton.Enabled = TmpPastAllButton;
				}
				//移す前で保存
				if(nowTabPage!=0)
				{
					// The old page is flushed before LoadTimerSetting overwrites the control.
					// Swapping these steps would copy the new tab's values over the old tab's
					// entry.
					SaveTimerSetting(nowTabPage-1);	
					tabControl1.TabPages[nowTabPage].Controls.Clear();
				}
				//タブページ更新
				//-----------------------------------------------------------------------
				//	↓　ここで雛形から表示するTabPageをロード
				//-----------------------------------------------------------------------
				LoadTimerSetting(select-1);

				//タブページの表示
				tabControl1.TabPages[select].Controls.Add(this.timerSettingControl);
				// nowTabPage is updated last, so the SaveTimerSetting calls above still used the
				// previous tab.
				nowTabPage = select;
			}
			
		}

		/// <summary>
		/// Shows workTimer[index] in the shared control. index is the tab index minus one.
		/// </summary>
		private void LoadTimerSetting(int index)
		{
			this.timerSettingControl.Reload();

			//設定をONOFFする間違いを修正
			this.timerSettingControl.Over24Checked = !(bool)(workTimer[index].Over24Checked);
			this.timerSettingControl.clickOver24();

			for(int i = 0;i < 8;i++)
			{
				this.timerSettingControl.StartHour[i].SelectedIndex = (int)(workTimer[index].StartHour[i]);
				this.timerSettingControl.StartMinute[i].SelectedIndex = (int)(workTimer[index].StartMinute[i]);
				this.timerSettingControl.EndHour[i].SelectedIndex = (int)(workTimer[index].EndHour[i]);
				this.timerSettingControl.EndMinute[i].SelectedIndex = (int)(workTimer[index].EndMinute[i]);
				// Exactly one of the two radio buttons is checked for each slot, chosen by
				// SetChecked.
				if((bool)(workTimer[index].SetChecked[i]))
				{
					this.timerSettingControl[i].radioOn.Checked = true;
				}
				else
				{
					this.timerSettingControl[i].radioOff.Checked = true;
				}
				this.timerSettingControl.Day[i].SelectedIndex = (int)(workTimer[index].Day[i]);
			}
		}


		/// <summary>
		/// Copies the control into workTimer[index] as combo indexes. The -1 offset is applied only
		/// later, in save.
		/// </summary>
		private void SaveTimerSetting(int index)
		{
			workTimer[index].Over24Checked = this.timerSettingControl.Over24Checked;
			for(int i = 0;i < 8;i++)
			{
				workTimer[index].StartHour[i] = this.timerSettingControl.StartHour[i].SelectedIndex;
				workTimer[index].StartMinute[i] = this.timerSettingControl.StartMinute[i].SelectedIndex;
				workTimer[index].EndHour[i] = this.timerSettingControl.EndHour[i].SelectedIndex;
				workTimer[index].EndMinute[i] = this.timerSettingControl.EndMinute[i].SelectedIndex;
				//ここでcheckBox
				workTimer[index].SetChecked[i] = this.timerSettingControl.Checked[i].Checked;
				workTimer[index].Day[i] = this.timerSettingControl.Day[i].SelectedIndex;
			}
		}


		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Validates the same way as leaving a tab. A failure reselects nBufIndex, which at
				// that point is the open tab, so the selection does not change.
				if(this.nowTabPage!=0)
				{
					//検査追加
					//	｢重複設定があります。時刻設定で重複がないかを確認してください。」
					bool result = this.checkTimerSetting();
					if(!result)
					{
						if(nBufIndex < 1 || nBufIndex > 128)
							return;
							tabControl1.SelectedIndex = nBufIndex;
						return;
					}
					if(!timerSettingControl.checkOver24(Timer24Set.TabChange))
					{
						if(nBufIndex < 1 || nBufIndex > 128)
							return;
							tabControl1.SelectedIndex = nBufIndex;
						return;
					}
				}


				// Reads the control rather than workTimer, so unsaved edits on the visible tab are
				// part of the copy.
				BufTimer.Over24Checked = this.timerSettingControl.Over24Checked;

				for(int i = 0;i < 8;i++)
				{
					BufTimer.StartHour[i] = this.timerSettingControl.StartHour[i].SelectedIndex;
					BufTimer.StartMinute[i] = this.timerSettingControl.StartMinute[i].SelectedIndex;
					BufTimer.EndHour[i] = this.timerSettingControl.EndHour[i].SelectedIndex;
					BufTimer.EndMinute[i] = this.timerSettingControl.EndMinute[i].SelectedIndex;
					BufTimer.SetChecked[i] = this.timerSettingControl.Checked[i].Checked;
					BufTimer.Day[i] = this.timerSettingControl.Day[i].SelectedIndex;
				}

				// Paste is enabled only after the buffer has been filled.
				this.PasteButton.Enabled = true;
				this.PasteAllButton.Enabled = true;
			}
			catch(Exception)
			{
                // Any exception during copy is reported with a message box instead of being thrown
                // further.
                MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("TimerCopyError"),
                                      "",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
			}
		}

		private void PasteButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Paste changes only the control. This tab's workTimer entry takes the values when
				// the tab is left or saved.
				timerSettingControl.pasteTab(ref BufTimer);
			}
			catch(Exception)
			{
                MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("TimerPasteError"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

			}
		}

		/// <summary>
		/// Overwrites all 128 schedules, including ones already edited, with the buffer contents.
		/// </summary>
		private void PasteAllButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each slot value is copied one field at a time, so no workTimer entry shares
				// arrays with BufTimer.
				for(int current = 0;current <128;current++)
				{
					//全タブ貼り付け
					this.workTimer[current].Over24Checked = this.BufTimer.Over24Checked;

					for(int i = 0;i < 8;i++)
					{
						this.workTimer[current].StartHour[i] = this.BufTimer.StartHour[i];
						this.workTimer[current].StartMinute[i] = this.BufTimer.StartMinute[i];
						this.workTimer[current].EndHour[i] = this.BufTimer.EndHour[i];
						this.workTimer[current].EndMinute[i] = this.BufTimer.EndMinute[i];
						this.workTimer[current].SetChecked[i] = this.BufTimer.SetChecked[i];
						this.workTimer[current].Day[i] = this.BufTimer.Day[i];
					}
					if(this.nowTabPage == current + 1)
					{
						// The visible tab is also pushed into the control. Leaving the tab or
						// saving copies the control back into workTimer, which would otherwise
						// undo the paste for that tab.
						timerSettingControl.pasteTab(ref BufTimer);
					}
				}
				// The buffer is emptied after Paste All and both paste buttons are disabled, so
				// another Copy is needed before the next paste.
				this.BufTimer.Over24Checked = false;
				for(int i = 0;i < 8;i++)
				{
					BufTimer.StartHour[i] = 0;
					BufTimer.StartMinute[i] = 0;
					BufTimer.EndHour[i] = 0;
					BufTimer.EndMinute[i] = 0;
					BufTimer.SetChecked[i] = false;
					BufTimer.Day[i] = 0;
				}
				this.PasteButton.Enabled = false;
				this.PasteAllButton.Enabled = false;
			}
			catch(Exception)
			{
                MessageBox.Show(this,ApplicationData.ApplicationData.LocRM.GetString("TimerPasteAllError"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
			}
		}



		/// <summary>
		/// Handler for the owner-drawn tab strip; tabControl1 uses TabDrawMode.OwnerDrawFixed, so
		/// the tab headers are painted only here.
		/// </summary>
		private void tabControl1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			TabControl tabControl = (TabControl)sender;
			System.Drawing.Graphics g = e.Graphics;
			Brush _textBrush;

			// The selected tab is filled light blue and the others white, with the text centred in
			// black.
			if (e.Index == tabControl.SelectedIndex)
			{
				_textBrush = new SolidBrush(Color.FromArgb(192,192,255));
			}
			else
			{
				_textBrush = new SolidBrush(Color.White);
			}
			// The tab rectangle is filled before the text is drawn, so the text appears on top of
			// the background.
			g.FillRectangle (_textBrush, this.tabControl1.GetTabRect(e.Index));
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment =StringAlignment.Center;
			g.DrawString(tabControl.TabPages[e.Index].Text, tabControl.Font, new SolidBrush(Color.Black), tabControl.GetTabRect(e.Index), sf);
			// After the last tab, the strip to its right is painted in the Control colour through
			// a Graphics taken from the control handle, which is disposed here.
			if(e.Index == tabControl.TabCount -1)
			{
				_textBrush = new SolidBrush(Color.FromKnownColor(System.Drawing.KnownColor.Control));
				System.Drawing.Rectangle rect = tabControl.GetTabRect(e.Index);
				// e.Graphics covers only the item's bounds, so a Graphics for the whole control
				// handle is taken to paint past the last tab.
				g = System.Drawing.Graphics.FromHwnd(tabControl.Handle);
				g.FillRectangle(_textBrush,rect.Right,rect.Top, tabControl.Width-rect.Right,rect.Height);
				g.Dispose();
			}
		}
	}

}
