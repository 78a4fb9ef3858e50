/*
 * Shows, for one user, a grid of 128 cameras with six check-box rights per camera, plus a check
 * box for the main menu right. Load builds a DataTable from currentUser's authority arrays and the
 * CameraManager titles, binds its DataView to the grid, and then attaches a ValueChanging handler
 * to each bool column style. Every write to a bool cell goes through
 * DataGridBoolColumnEX.SetColumnValueAtRow, whether it comes from a click, from Select all or
 * Clear all, or from a rule. That method raises ValueChanging, so the handlers can refuse a change
 * or first turn on the rights it needs. As a result, changes made in the grid keep LiveView on
 * wherever another right is on. Apply and OK copy the grid back into currentUser through
 * setAccessLevel, and OK and Cancel hide the form with a dialog result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.UserManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.UserRegistration
{
	/// <summary>
	/// カメラごとのユーザーアクセス権を編集するフォームです。
	/// </summary>
	public class EditAuthentication : System.Windows.Forms.Form
	{
		/// <summary>
		/// The grid that shows the 128 camera rows. setAllSelectBox and setAccessLevel read its
		/// DataSource back as the DataView bound in Load.
		/// </summary>
		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.DataGridEx dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label_User;
		private System.Windows.Forms.Label label_LiveView;
		private System.Windows.Forms.Label label_Playback;
		private System.Windows.Forms.Label label_Record;
		private System.Windows.Forms.Label label_CameraPTZ;
		private System.Windows.Forms.Label label_CameraMenu;
		private System.Windows.Forms.Button btn_SelectAll_Live;
		private System.Windows.Forms.Button btn_SelectAll_Playback;
		private System.Windows.Forms.Button btn_SelectAll_Record;
		private System.Windows.Forms.Button btn_SelectAll_PTZ;
		private System.Windows.Forms.Button btn_SelectAll_Menu;
		private System.Windows.Forms.Button btn_ClearAll_Menu;
		private System.Windows.Forms.Button btn_ClearAll_PTZ;
		private System.Windows.Forms.Button btn_ClearAll_Record;
		private System.Windows.Forms.Button btn_ClearAll_Playback;
		private System.Windows.Forms.Button btn_ClearAll_Live;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Apply;
		/// <summary>
		/// Holds the main menu right. It is filled in Load and read back only in setAccessLevel, so
		/// the grid rules never change it.
		/// </summary>
		private System.Windows.Forms.CheckBox cb_MenuSetup;
		/// <summary>
		/// Load reads the rights from this user, and setAccessLevel writes the grid back into it.
		/// </summary>
		private User currentUser;
		private User workUser;
		private System.Windows.Forms.Button btn_SelectAll_Talk;
		private System.Windows.Forms.Button btn_ClearAll_Talk;
		private System.Windows.Forms.Label label_Talk;
		/// <summary>
		/// The six bool column styles map as follows: 2 is LiveView, 3 is Playback, 4 is Record, 5
		/// is PTZ control, 6 is camera menu setup and 7 is Talk. Load replaces each of them with a
		/// new instance before use. The handlers detach and reattach through these fields, so the
		/// fields must refer to the instances in the table style.
		/// </summary>
		private DataGridBoolColumnEX dgColumnStyle2 = new DataGridBoolColumnEX();
		private DataGridBoolColumnEX dgColumnStyle3 = new DataGridBoolColumnEX();
		private DataGridBoolColumnEX dgColumnStyle4 = new DataGridBoolColumnEX();
		private DataGridBoolColumnEX dgColumnStyle5 = new DataGridBoolColumnEX();
		private DataGridBoolColumnEX dgColumnStyle6 = new DataGridBoolColumnEX();
		private DataGridBoolColumnEX dgColumnStyle7 = new DataGridBoolColumnEX();
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only the controls are built here. The grid is filled in Load, which reads
		/// currentUser.APUserAuthority and Name, so user must be non-null by the time the form
		/// loads.
		/// </summary>
		public EditAuthentication(User user)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.currentUser = user;
			// workUser is built from the passed user before any edit is made.
			this.workUser = new User(user);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, only the base class cleanup runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditAuthentication));
			this.dataGrid1 = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.DataGridEx();
			this.label1 = new System.Windows.Forms.Label();
			this.label_User = new System.Windows.Forms.Label();
			this.label_LiveView = new System.Windows.Forms.Label();
			this.label_Playback = new System.Windows.Forms.Label();
			this.label_Record = new System.Windows.Forms.Label();
			this.label_CameraPTZ = new System.Windows.Forms.Label();
			this.label_CameraMenu = new System.Windows.Forms.Label();
			this.btn_SelectAll_Live = new System.Windows.Forms.Button();
			this.btn_SelectAll_Playback = new System.Windows.Forms.Button();
			this.btn_SelectAll_Record = new System.Windows.Forms.Button();
			this.btn_SelectAll_PTZ = new System.Windows.Forms.Button();
			this.btn_SelectAll_Menu = new System.Windows.Forms.Button();
			this.btn_ClearAll_Menu = new System.Windows.Forms.Button();
			this.btn_ClearAll_PTZ = new System.Windows.Forms.Button();
			this.btn_ClearAll_Record = new System.Windows.Forms.Button();
			this.btn_ClearAll_Playback = new System.Windows.Forms.Button();
			this.btn_ClearAll_Live = new System.Windows.Forms.Button();
			this.cb_MenuSetup = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Apply = new System.Windows.Forms.Button();
			this.btn_SelectAll_Talk = new System.Windows.Forms.Button();
			this.btn_ClearAll_Talk = new System.Windows.Forms.Button();
			this.label_Talk = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.AccessibleDescription = resources.GetString("dataGrid1.AccessibleDescription");
			this.dataGrid1.AccessibleName = resources.GetString("dataGrid1.AccessibleName");
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dataGrid1.Anchor")));
			this.dataGrid1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dataGrid1.BackgroundImage")));
			this.dataGrid1.CaptionFont = ((System.Drawing.Font)(resources.GetObject("dataGrid1.CaptionFont")));
			this.dataGrid1.CaptionText = resources.GetString("dataGrid1.CaptionText");
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.ColumnHeadersVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dataGrid1.Dock")));
			this.dataGrid1.Enabled = ((bool)(resources.GetObject("dataGrid1.Enabled")));
			this.dataGrid1.Font = ((System.Drawing.Font)(resources.GetObject("dataGrid1.Font")));
			this.dataGrid1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dataGrid1.ImeMode")));
			this.dataGrid1.Location = ((System.Drawing.Point)(resources.GetObject("dataGrid1.Location")));
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsVisible = false;
			this.dataGrid1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dataGrid1.RightToLeft")));
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.Size = ((System.Drawing.Size)(resources.GetObject("dataGrid1.Size")));
			this.dataGrid1.TabIndex = ((int)(resources.GetObject("dataGrid1.TabIndex")));
			this.dataGrid1.Visible = ((bool)(resources.GetObject("dataGrid1.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// label_User
			// 
			this.label_User.AccessibleDescription = resources.GetString("label_User.AccessibleDescription");
			this.label_User.AccessibleName = resources.GetString("label_User.AccessibleName");
			this.label_User.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_User.Anchor")));
			this.label_User.AutoSize = ((bool)(resources.GetObject("label_User.AutoSize")));
			this.label_User.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_User.Dock")));
			this.label_User.Enabled = ((bool)(resources.GetObject("label_User.Enabled")));
			this.label_User.Font = ((System.Drawing.Font)(resources.GetObject("label_User.Font")));
			this.label_User.Image = ((System.Drawing.Image)(resources.GetObject("label_User.Image")));
			this.label_User.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_User.ImageAlign")));
			this.label_User.ImageIndex = ((int)(resources.GetObject("label_User.ImageIndex")));
			this.label_User.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_User.ImeMode")));
			this.label_User.Location = ((System.Drawing.Point)(resources.GetObject("label_User.Location")));
			this.label_User.Name = "label_User";
			this.label_User.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_User.RightToLeft")));
			this.label_User.Size = ((System.Drawing.Size)(resources.GetObject("label_User.Size")));
			this.label_User.TabIndex = ((int)(resources.GetObject("label_User.TabIndex")));
			this.label_User.Text = resources.GetString("label_User.Text");
			this.label_User.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_User.TextAlign")));
			this.label_User.Visible = ((bool)(resources.GetObject("label_User.Visible")));
			// 
			// label_LiveView
			// 
			this.label_LiveView.AccessibleDescription = resources.GetString("label_LiveView.AccessibleDescription");
			this.label_LiveView.AccessibleName = resources.GetString("label_LiveView.AccessibleName");
			this.label_LiveView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_LiveView.Anchor")));
			this.label_LiveView.AutoSize = ((bool)(resources.GetObject("label_LiveView.AutoSize")));
			this.label_LiveView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_LiveView.Dock")));
			this.label_LiveView.Enabled = ((bool)(resources.GetObject("label_LiveView.Enabled")));
			this.label_LiveView.Font = ((System.Drawing.Font)(resources.GetObject("label_LiveView.Font")));
			this.label_LiveView.Image = ((System.Drawing.Image)(resources.GetObject("label_LiveView.Image")));
			this.label_LiveView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_LiveView.ImageAlign")));
			this.label_LiveView.ImageIndex = ((int)(resources.GetObject("label_LiveView.ImageIndex")));
			this.label_LiveView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_LiveView.ImeMode")));
			this.label_LiveView.Location = ((System.Drawing.Point)(resources.GetObject("label_LiveView.Location")));
			this.label_LiveView.Name = "label_LiveView";
			this.label_LiveView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_LiveView.RightToLeft")));
			this.label_LiveView.Size = ((System.Drawing.Size)(resources.GetObject("label_LiveView.Size")));
			this.label_LiveView.TabIndex = ((int)(resources.GetObject("label_LiveView.TabIndex")));
			this.label_LiveView.Text = resources.GetString("label_LiveView.Text");
			this.label_LiveView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_LiveView.TextAlign")));
			this.label_LiveView.Visible = ((bool)(resources.GetObject("label_LiveView.Visible")));
			// 
			// label_Playback
			// 
			this.label_Playback.AccessibleDescription = resources.GetString("label_Playback.AccessibleDescription");
			this.label_Playback.AccessibleName = resources.GetString("label_Playback.AccessibleName");
			this.label_Playback.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Playback.Anchor")));
			this.label_Playback.AutoSize = ((bool)(resources.GetObject("label_Playback.AutoSize")));
			this.label_Playback.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Playback.Dock")));
			this.label_Playback.Enabled = ((bool)(resources.GetObject("label_Playback.Enabled")));
			this.label_Playback.Font = ((System.Drawing.Font)(resources.GetObject("label_Playback.Font")));
			this.label_Playback.Image = ((System.Drawing.Image)(resources.GetObject("label_Playback.Image")));
			this.label_Playback.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Playback.ImageAlign")));
			this.label_Playback.ImageIndex = ((int)(resources.GetObject("label_Playback.ImageIndex")));
			this.label_Playback.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Playback.ImeMode")));
			this.label_Playback.Location = ((System.Drawing.Point)(resources.GetObject("label_Playback.Location")));
			this.label_Playback.Name = "label_Playback";
			this.label_Playback.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Playback.RightToLeft")));
			this.label_Playback.Size = ((System.Drawing.Size)(resources.GetObject("label_Playback.Size")));
			this.label_Playback.TabIndex = ((int)(resources.GetObject("label_Playback.TabIndex")));
			this.label_Playback.Text = resources.GetString("label_Playback.Text");
			this.label_Playback.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Playback.TextAlign")));
			this.label_Playback.Visible = ((bool)(resources.GetObject("label_Playback.Visible")));
			// 
			// label_Record
			// 
			this.label_Record.AccessibleDescription = resources.GetString("label_Record.AccessibleDescription");
			this.label_Record.AccessibleName = resources.GetString("label_Record.AccessibleName");
			this.label_Record.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Record.Anchor")));
			this.label_Record.AutoSize = ((bool)(resources.GetObject("label_Record.AutoSize")));
			this.label_Record.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Record.Dock")));
			this.label_Record.Enabled = ((bool)(resources.GetObject("label_Record.Enabled")));
			this.label_Record.Font = ((System.Drawing.Font)(resources.GetObject("label_Record.Font")));
			this.label_Record.Image = ((System.Drawing.Image)(resources.GetObject("label_Record.Image")));
			this.label_Record.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Record.ImageAlign")));
			this.label_Record.ImageIndex = ((int)(resources.GetObject("label_Record.ImageIndex")));
			this.label_Record.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Record.ImeMode")));
			this.label_Record.Location = ((System.Drawing.Point)(resources.GetObject("label_Record.Location")));
			this.label_Record.Name = "label_Record";
			this.label_Record.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Record.RightToLeft")));
			this.label_Record.Size = ((System.Drawing.Size)(resources.GetObject("label_Record.Size")));
			this.label_Record.TabIndex = ((int)(resources.GetObject("label_Record.TabIndex")));
			this.label_Record.Text = resources.GetString("label_Record.Text");
			this.label_Record.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Record.TextAlign")));
			this.label_Record.Visible = ((bool)(resources.GetObject("label_Record.Visible")));
			// 
			// label_CameraPTZ
			// 
			this.label_CameraPTZ.AccessibleDescription = resources.GetString("label_CameraPTZ.AccessibleDescription");
			this.label_CameraPTZ.AccessibleName = resources.GetString("label_CameraPTZ.AccessibleName");
			this.label_CameraPTZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_CameraPTZ.Anchor")));
			this.label_CameraPTZ.AutoSize = ((bool)(resources.GetObject("label_CameraPTZ.AutoSize")));
			this.label_CameraPTZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_CameraPTZ.Dock")));
			this.label_CameraPTZ.Enabled = ((bool)(resources.GetObject("label_CameraPTZ.Enabled")));
			this.label_CameraPTZ.Font = ((System.Drawing.Font)(resources.GetObject("label_CameraPTZ.Font")));
			this.label_CameraPTZ.Image = ((System.Drawing.Image)(resources.GetObject("label_CameraPTZ.Image")));
			this.label_CameraPTZ.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_CameraPTZ.ImageAlign")));
			this.label_CameraPTZ.ImageIndex = ((int)(resources.GetObject("label_CameraPTZ.ImageIndex")));
			this.label_CameraPTZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_CameraPTZ.ImeMode")));
			this.label_CameraPTZ.Location = ((System.Drawing.Point)(resources.GetObject("label_CameraPTZ.Location")));
			this.label_CameraPTZ.Name = "label_CameraPTZ";
			this.label_CameraPTZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_CameraPTZ.RightToLeft")));
			this.label_CameraPTZ.Size = ((System.Drawing.Size)(resources.GetObject("label_CameraPTZ.Size")));
			this.label_CameraPTZ.TabIndex = ((int)(resources.GetObject("label_CameraPTZ.TabIndex")));
			this.label_CameraPTZ.Text = resources.GetString("label_CameraPTZ.Text");
			this.label_CameraPTZ.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_CameraPTZ.TextAlign")));
			this.label_CameraPTZ.Visible = ((bool)(resources.GetObject("label_CameraPTZ.Visible")));
			// 
			// label_CameraMenu
			// 
			this.label_CameraMenu.AccessibleDescription = resources.GetString("label_CameraMenu.AccessibleDescription");
			this.label_CameraMenu.AccessibleName = resources.GetString("label_CameraMenu.AccessibleName");
			this.label_CameraMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_CameraMenu.Anchor")));
			this.label_CameraMenu.AutoSize = ((bool)(resources.GetObject("label_CameraMenu.AutoSize")));
			this.label_CameraMenu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_CameraMenu.Dock")));
			this.label_CameraMenu.Enabled = ((bool)(resources.GetObject("label_CameraMenu.Enabled")));
			this.label_CameraMenu.Font = ((System.Drawing.Font)(resources.GetObject("label_CameraMenu.Font")));
			this.label_CameraMenu.Image = ((System.Drawing.Image)(resources.GetObject("label_CameraMenu.Image")));
			this.label_CameraMenu.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_CameraMenu.ImageAlign")));
			this.label_CameraMenu.ImageIndex = ((int)(resources.GetObject("label_CameraMenu.ImageIndex")));
			this.label_CameraMenu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_CameraMenu.ImeMode")));
			this.label_CameraMenu.Location = ((System.Drawing.Point)(resources.GetObject("label_CameraMenu.Location")));
			this.label_CameraMenu.Name = "label_CameraMenu";
			this.label_CameraMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_CameraMenu.RightToLeft")));
			this.label_CameraMenu.Size = ((System.Drawing.Size)(resources.GetObject("label_CameraMenu.Size")));
			this.label_CameraMenu.TabIndex = ((int)(resources.GetObject("label_CameraMenu.TabIndex")));
			this.label_CameraMenu.Text = resources.GetString("label_CameraMenu.Text");
			this.label_CameraMenu.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_CameraMenu.TextAlign")));
			this.label_CameraMenu.Visible = ((bool)(resources.GetObject("label_CameraMenu.Visible")));
			// 
			// btn_SelectAll_Live
			// 
			this.btn_SelectAll_Live.AccessibleDescription = resources.GetString("btn_SelectAll_Live.AccessibleDescription");
			this.btn_SelectAll_Live.AccessibleName = resources.GetString("btn_SelectAll_Live.AccessibleName");
			this.btn_SelectAll_Live.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_Live.Anchor")));
			this.btn_SelectAll_Live.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Live.BackgroundImage")));
			this.btn_SelectAll_Live.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_Live.Dock")));
			this.btn_SelectAll_Live.Enabled = ((bool)(resources.GetObject("btn_SelectAll_Live.Enabled")));
			this.btn_SelectAll_Live.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_Live.FlatStyle")));
			this.btn_SelectAll_Live.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_Live.Font")));
			this.btn_SelectAll_Live.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Live.Image")));
			this.btn_SelectAll_Live.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Live.ImageAlign")));
			this.btn_SelectAll_Live.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_Live.ImageIndex")));
			this.btn_SelectAll_Live.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_Live.ImeMode")));
			this.btn_SelectAll_Live.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_Live.Location")));
			this.btn_SelectAll_Live.Name = "btn_SelectAll_Live";
			this.btn_SelectAll_Live.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_Live.RightToLeft")));
			this.btn_SelectAll_Live.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_Live.Size")));
			this.btn_SelectAll_Live.TabIndex = ((int)(resources.GetObject("btn_SelectAll_Live.TabIndex")));
			this.btn_SelectAll_Live.Text = resources.GetString("btn_SelectAll_Live.Text");
			this.btn_SelectAll_Live.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Live.TextAlign")));
			this.btn_SelectAll_Live.Visible = ((bool)(resources.GetObject("btn_SelectAll_Live.Visible")));
			this.btn_SelectAll_Live.Click += new System.EventHandler(this.btn_SelectAll_Live_Click);
			// 
			// btn_SelectAll_Playback
			// 
			this.btn_SelectAll_Playback.AccessibleDescription = resources.GetString("btn_SelectAll_Playback.AccessibleDescription");
			this.btn_SelectAll_Playback.AccessibleName = resources.GetString("btn_SelectAll_Playback.AccessibleName");
			this.btn_SelectAll_Playback.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_Playback.Anchor")));
			this.btn_SelectAll_Playback.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Playback.BackgroundImage")));
			this.btn_SelectAll_Playback.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_Playback.Dock")));
			this.btn_SelectAll_Playback.Enabled = ((bool)(resources.GetObject("btn_SelectAll_Playback.Enabled")));
			this.btn_SelectAll_Playback.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_Playback.FlatStyle")));
			this.btn_SelectAll_Playback.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_Playback.Font")));
			this.btn_SelectAll_Playback.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Playback.Image")));
			this.btn_SelectAll_Playback.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Playback.ImageAlign")));
			this.btn_SelectAll_Playback.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_Playback.ImageIndex")));
			this.btn_SelectAll_Playback.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_Playback.ImeMode")));
			this.btn_SelectAll_Playback.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_Playback.Location")));
			this.btn_SelectAll_Playback.Name = "btn_SelectAll_Playback";
			this.btn_SelectAll_Playback.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_Playback.RightToLeft")));
			this.btn_SelectAll_Playback.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_Playback.Size")));
			this.btn_SelectAll_Playback.TabIndex = ((int)(resources.GetObject("btn_SelectAll_Playback.TabIndex")));
			this.btn_SelectAll_Playback.Text = resources.GetString("btn_SelectAll_Playback.Text");
			this.btn_SelectAll_Playback.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Playback.TextAlign")));
			this.btn_SelectAll_Playback.Visible = ((bool)(resources.GetObject("btn_SelectAll_Playback.Visible")));
			this.btn_SelectAll_Playback.Click += new System.EventHandler(this.btn_SelectAll_Playback_Click);
			// 
			// btn_SelectAll_Record
			// 
			this.btn_SelectAll_Record.AccessibleDescription = resources.GetString("btn_SelectAll_Record.AccessibleDescription");
			this.btn_SelectAll_Record.AccessibleName = resources.GetString("btn_SelectAll_Record.AccessibleName");
			this.btn_SelectAll_Record.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_Record.Anchor")));
			this.btn_SelectAll_Record.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Record.BackgroundImage")));
			this.btn_SelectAll_Record.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_Record.Dock")));
			this.btn_SelectAll_Record.Enabled = ((bool)(resources.GetObject("btn_SelectAll_Record.Enabled")));
			this.btn_SelectAll_Record.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_Record.FlatStyle")));
			this.btn_SelectAll_Record.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_Record.Font")));
			this.btn_SelectAll_Record.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Record.Image")));
			this.btn_SelectAll_Record.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Record.ImageAlign")));
			this.btn_SelectAll_Record.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_Record.ImageIndex")));
			this.btn_SelectAll_Record.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_Record.ImeMode")));
			this.btn_SelectAll_Record.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_Record.Location")));
			this.btn_SelectAll_Record.Name = "btn_SelectAll_Record";
			this.btn_SelectAll_Record.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_Record.RightToLeft")));
			this.btn_SelectAll_Record.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_Record.Size")));
			this.btn_SelectAll_Record.TabIndex = ((int)(resources.GetObject("btn_SelectAll_Record.TabIndex")));
			this.btn_SelectAll_Record.Text = resources.GetString("btn_SelectAll_Record.Text");
			this.btn_SelectAll_Record.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Record.TextAlign")));
			this.btn_SelectAll_Record.Visible = ((bool)(resources.GetObject("btn_SelectAll_Record.Visible")));
			this.btn_SelectAll_Record.Click += new System.EventHandler(this.btn_SelectAll_Record_Click);
			// 
			// btn_SelectAll_PTZ
			// 
			this.btn_SelectAll_PTZ.AccessibleDescription = resources.GetString("btn_SelectAll_PTZ.AccessibleDescription");
			this.btn_SelectAll_PTZ.AccessibleName = resources.GetString("btn_SelectAll_PTZ.AccessibleName");
			this.btn_SelectAll_PTZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_PTZ.Anchor")));
			this.btn_SelectAll_PTZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_PTZ.BackgroundImage")));
			this.btn_SelectAll_PTZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_PTZ.Dock")));
			this.btn_SelectAll_PTZ.Enabled = ((bool)(resources.GetObject("btn_SelectAll_PTZ.Enabled")));
			this.btn_SelectAll_PTZ.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_PTZ.FlatStyle")));
			this.btn_SelectAll_PTZ.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_PTZ.Font")));
			this.btn_SelectAll_PTZ.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_PTZ.Image")));
			this.btn_SelectAll_PTZ.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_PTZ.ImageAlign")));
			this.btn_SelectAll_PTZ.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_PTZ.ImageIndex")));
			this.btn_SelectAll_PTZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_PTZ.ImeMode")));
			this.btn_SelectAll_PTZ.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_PTZ.Location")));
			this.btn_SelectAll_PTZ.Name = "btn_SelectAll_PTZ";
			this.btn_SelectAll_PTZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_PTZ.RightToLeft")));
			this.btn_SelectAll_PTZ.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_PTZ.Size")));
			this.btn_SelectAll_PTZ.TabIndex = ((int)(resources.GetObject("btn_SelectAll_PTZ.TabIndex")));
			this.btn_SelectAll_PTZ.Text = resources.GetString("btn_SelectAll_PTZ.Text");
			this.btn_SelectAll_PTZ.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_PTZ.TextAlign")));
			this.btn_SelectAll_PTZ.Visible = ((bool)(resources.GetObject("btn_SelectAll_PTZ.Visible")));
			this.btn_SelectAll_PTZ.Click += new System.EventHandler(this.btn_SelectAll_PTZ_Click);
			// 
			// btn_SelectAll_Menu
			// 
			this.btn_SelectAll_Menu.AccessibleDescription = resources.GetString("btn_SelectAll_Menu.AccessibleDescription");
			this.btn_SelectAll_Menu.AccessibleName = resources.GetString("btn_SelectAll_Menu.AccessibleName");
			this.btn_SelectAll_Menu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_Menu.Anchor")));
			this.btn_SelectAll_Menu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Menu.BackgroundImage")));
			this.btn_SelectAll_Menu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_Menu.Dock")));
			this.btn_SelectAll_Menu.Enabled = ((bool)(resources.GetObject("btn_SelectAll_Menu.Enabled")));
			this.btn_SelectAll_Menu.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_Menu.FlatStyle")));
			this.btn_SelectAll_Menu.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_Menu.Font")));
			this.btn_SelectAll_Menu.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Menu.Image")));
			this.btn_SelectAll_Menu.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Menu.ImageAlign")));
			this.btn_SelectAll_Menu.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_Menu.ImageIndex")));
			this.btn_SelectAll_Menu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_Menu.ImeMode")));
			this.btn_SelectAll_Menu.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_Menu.Location")));
			this.btn_SelectAll_Menu.Name = "btn_SelectAll_Menu";
			this.btn_SelectAll_Menu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_Menu.RightToLeft")));
			this.btn_SelectAll_Menu.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_Menu.Size")));
			this.btn_SelectAll_Menu.TabIndex = ((int)(resources.GetObject("btn_SelectAll_Menu.TabIndex")));
			this.btn_SelectAll_Menu.Text = resources.GetString("btn_SelectAll_Menu.Text");
			this.btn_SelectAll_Menu.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Menu.TextAlign")));
			this.btn_SelectAll_Menu.Visible = ((bool)(resources.GetObject("btn_SelectAll_Menu.Visible")));
			this.btn_SelectAll_Menu.Click += new System.EventHandler(this.btn_SelectAll_Menu_Click);
			// 
			// btn_ClearAll_Menu
			// 
			this.btn_ClearAll_Menu.AccessibleDescription = resources.GetString("btn_ClearAll_Menu.AccessibleDescription");
			this.btn_ClearAll_Menu.AccessibleName = resources.GetString("btn_ClearAll_Menu.AccessibleName");
			this.btn_ClearAll_Menu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_Menu.Anchor")));
			this.btn_ClearAll_Menu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Menu.BackgroundImage")));
			this.btn_ClearAll_Menu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_Menu.Dock")));
			this.btn_ClearAll_Menu.Enabled = ((bool)(resources.GetObject("btn_ClearAll_Menu.Enabled")));
			this.btn_ClearAll_Menu.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_Menu.FlatStyle")));
			this.btn_ClearAll_Menu.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_Menu.Font")));
			this.btn_ClearAll_Menu.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Menu.Image")));
			this.btn_ClearAll_Menu.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Menu.ImageAlign")));
			this.btn_ClearAll_Menu.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_Menu.ImageIndex")));
			this.btn_ClearAll_Menu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_Menu.ImeMode")));
			this.btn_ClearAll_Menu.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_Menu.Location")));
			this.btn_ClearAll_Menu.Name = "btn_ClearAll_Menu";
			this.btn_ClearAll_Menu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_Menu.RightToLeft")));
			this.btn_ClearAll_Menu.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_Menu.Size")));
			this.btn_ClearAll_Menu.TabIndex = ((int)(resources.GetObject("btn_ClearAll_Menu.TabIndex")));
			this.btn_ClearAll_Menu.Text = resources.GetString("btn_ClearAll_Menu.Text");
			this.btn_ClearAll_Menu.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Menu.TextAlign")));
			this.btn_ClearAll_Menu.Visible = ((bool)(resources.GetObject("btn_ClearAll_Menu.Visible")));
			this.btn_ClearAll_Menu.Click += new System.EventHandler(this.btn_ClearAll_Menu_Click);
			// 
			// btn_ClearAll_PTZ
			// 
			this.btn_ClearAll_PTZ.AccessibleDescription = resources.GetString("btn_ClearAll_PTZ.AccessibleDescription");
			this.btn_ClearAll_PTZ.AccessibleName = resources.GetString("btn_ClearAll_PTZ.AccessibleName");
			this.btn_ClearAll_PTZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_PTZ.Anchor")));
			this.btn_ClearAll_PTZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_PTZ.BackgroundImage")));
			this.btn_ClearAll_PTZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_PTZ.Dock")));
			this.btn_ClearAll_PTZ.Enabled = ((bool)(resources.GetObject("btn_ClearAll_PTZ.Enabled")));
			this.btn_ClearAll_PTZ.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_PTZ.FlatStyle")));
			this.btn_ClearAll_PTZ.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_PTZ.Font")));
			this.btn_ClearAll_PTZ.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_PTZ.Image")));
			this.btn_ClearAll_PTZ.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_PTZ.ImageAlign")));
			this.btn_ClearAll_PTZ.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_PTZ.ImageIndex")));
			this.btn_ClearAll_PTZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_PTZ.ImeMode")));
			this.btn_ClearAll_PTZ.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_PTZ.Location")));
			this.btn_ClearAll_PTZ.Name = "btn_ClearAll_PTZ";
			this.btn_ClearAll_PTZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_PTZ.RightToLeft")));
			this.btn_ClearAll_PTZ.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_PTZ.Size")));
			this.btn_ClearAll_PTZ.TabIndex = ((int)(resources.GetObject("btn_ClearAll_PTZ.TabIndex")));
			this.btn_ClearAll_PTZ.Text = resources.GetString("btn_ClearAll_PTZ.Text");
			this.btn_ClearAll_PTZ.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_PTZ.TextAlign")));
			this.btn_ClearAll_PTZ.Visible = ((bool)(resources.GetObject("btn_ClearAll_PTZ.Visible")));
			this.btn_ClearAll_PTZ.Click += new System.EventHandler(this.btn_ClearAll_PTZ_Click);
			// 
			// btn_ClearAll_Record
			// 
			this.btn_ClearAll_Record.AccessibleDescription = resources.GetString("btn_ClearAll_Record.AccessibleDescription");
			this.btn_ClearAll_Record.AccessibleName = resources.GetString("btn_ClearAll_Record.AccessibleName");
			this.btn_ClearAll_Record.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_Record.Anchor")));
			this.btn_ClearAll_Record.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Record.BackgroundImage")));
			this.btn_ClearAll_Record.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_Record.Dock")));
			this.btn_ClearAll_Record.Enabled = ((bool)(resources.GetObject("btn_ClearAll_Record.Enabled")));
			this.btn_ClearAll_Record.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_Record.FlatStyle")));
			this.btn_ClearAll_Record.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_Record.Font")));
			this.btn_ClearAll_Record.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Record.Image")));
			this.btn_ClearAll_Record.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Record.ImageAlign")));
			this.btn_ClearAll_Record.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_Record.ImageIndex")));
			this.btn_ClearAll_Record.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_Record.ImeMode")));
			this.btn_ClearAll_Record.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_Record.Location")));
			this.btn_ClearAll_Record.Name = "btn_ClearAll_Record";
			this.btn_ClearAll_Record.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_Record.RightToLeft")));
			this.btn_ClearAll_Record.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_Record.Size")));
			this.btn_ClearAll_Record.TabIndex = ((int)(resources.GetObject("btn_ClearAll_Record.TabIndex")));
			this.btn_ClearAll_Record.Text = resources.GetString("btn_ClearAll_Record.Text");
			this.btn_ClearAll_Record.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Record.TextAlign")));
			this.btn_ClearAll_Record.Visible = ((bool)(resources.GetObject("btn_ClearAll_Record.Visible")));
			this.btn_ClearAll_Record.Click += new System.EventHandler(this.btn_ClearAll_Record_Click);
			// 
			// btn_ClearAll_Playback
			// 
			this.btn_ClearAll_Playback.AccessibleDescription = resources.GetString("btn_ClearAll_Playback.AccessibleDescription");
			this.btn_ClearAll_Playback.AccessibleName = resources.GetString("btn_ClearAll_Playback.AccessibleName");
			this.btn_ClearAll_Playback.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_Playback.Anchor")));
			this.btn_ClearAll_Playback.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Playback.BackgroundImage")));
			this.btn_ClearAll_Playback.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_Playback.Dock")));
			this.btn_ClearAll_Playback.Enabled = ((bool)(resources.GetObject("btn_ClearAll_Playback.Enabled")));
			this.btn_ClearAll_Playback.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_Playback.FlatStyle")));
			this.btn_ClearAll_Playback.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_Playback.Font")));
			this.btn_ClearAll_Playback.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Playback.Image")));
			this.btn_ClearAll_Playback.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Playback.ImageAlign")));
			this.btn_ClearAll_Playback.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_Playback.ImageIndex")));
			this.btn_ClearAll_Playback.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_Playback.ImeMode")));
			this.btn_ClearAll_Playback.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_Playback.Location")));
			this.btn_ClearAll_Playback.Name = "btn_ClearAll_Playback";
			this.btn_ClearAll_Playback.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_Playback.RightToLeft")));
			this.btn_ClearAll_Playback.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_Playback.Size")));
			this.btn_ClearAll_Playback.TabIndex = ((int)(resources.GetObject("btn_ClearAll_Playback.TabIndex")));
			this.btn_ClearAll_Playback.Text = resources.GetString("btn_ClearAll_Playback.Text");
			this.btn_ClearAll_Playback.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Playback.TextAlign")));
			this.btn_ClearAll_Playback.Visible = ((bool)(resources.GetObject("btn_ClearAll_Playback.Visible")));
			this.btn_ClearAll_Playback.Click += new System.EventHandler(this.btn_ClearAll_Playback_Click);
			// 
			// btn_ClearAll_Live
			// 
			this.btn_ClearAll_Live.AccessibleDescription = resources.GetString("btn_ClearAll_Live.AccessibleDescription");
			this.btn_ClearAll_Live.AccessibleName = resources.GetString("btn_ClearAll_Live.AccessibleName");
			this.btn_ClearAll_Live.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_Live.Anchor")));
			this.btn_ClearAll_Live.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Live.BackgroundImage")));
			this.btn_ClearAll_Live.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_Live.Dock")));
			this.btn_ClearAll_Live.Enabled = ((bool)(resources.GetObject("btn_ClearAll_Live.Enabled")));
			this.btn_ClearAll_Live.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_Live.FlatStyle")));
			this.btn_ClearAll_Live.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_Live.Font")));
			this.btn_ClearAll_Live.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Live.Image")));
			this.btn_ClearAll_Live.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Live.ImageAlign")));
			this.btn_ClearAll_Live.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_Live.ImageIndex")));
			this.btn_ClearAll_Live.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_Live.ImeMode")));
			this.btn_ClearAll_Live.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_Live.Location")));
			this.btn_ClearAll_Live.Name = "btn_ClearAll_Live";
			this.btn_ClearAll_Live.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_Live.RightToLeft")));
			this.btn_ClearAll_Live.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_Live.Size")));
			this.btn_ClearAll_Live.TabIndex = ((int)(resources.GetObject("btn_ClearAll_Live.TabIndex")));
			this.btn_ClearAll_Live.Text = resources.GetString("btn_ClearAll_Live.Text");
			this.btn_ClearAll_Live.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Live.TextAlign")));
			this.btn_ClearAll_Live.Visible = ((bool)(resources.GetObject("btn_ClearAll_Live.Visible")));
			this.btn_ClearAll_Live.Click += new System.EventHandler(this.btn_ClearAll_Live_Click);
			// 
			// cb_MenuSetup
			// 
			this.cb_MenuSetup.AccessibleDescription = resources.GetString("cb_MenuSetup.AccessibleDescription");
			this.cb_MenuSetup.AccessibleName = resources.GetString("cb_MenuSetup.AccessibleName");
			this.cb_MenuSetup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cb_MenuSetup.Anchor")));
			this.cb_MenuSetup.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cb_MenuSetup.Appearance")));
			this.cb_MenuSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cb_MenuSetup.BackgroundImage")));
			this.cb_MenuSetup.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_MenuSetup.CheckAlign")));
			this.cb_MenuSetup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cb_MenuSetup.Dock")));
			this.cb_MenuSetup.Enabled = ((bool)(resources.GetObject("cb_MenuSetup.Enabled")));
			this.cb_MenuSetup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cb_MenuSetup.FlatStyle")));
			this.cb_MenuSetup.Font = ((System.Drawing.Font)(resources.GetObject("cb_MenuSetup.Font")));
			this.cb_MenuSetup.Image = ((System.Drawing.Image)(resources.GetObject("cb_MenuSetup.Image")));
			this.cb_MenuSetup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_MenuSetup.ImageAlign")));
			this.cb_MenuSetup.ImageIndex = ((int)(resources.GetObject("cb_MenuSetup.ImageIndex")));
			this.cb_MenuSetup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cb_MenuSetup.ImeMode")));
			this.cb_MenuSetup.Location = ((System.Drawing.Point)(resources.GetObject("cb_MenuSetup.Location")));
			this.cb_MenuSetup.Name = "cb_MenuSetup";
			this.cb_MenuSetup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cb_MenuSetup.RightToLeft")));
			this.cb_MenuSetup.Size = ((System.Drawing.Size)(resources.GetObject("cb_MenuSetup.Size")));
			this.cb_MenuSetup.TabIndex = ((int)(resources.GetObject("cb_MenuSetup.TabIndex")));
			this.cb_MenuSetup.Text = resources.GetString("cb_MenuSetup.Text");
			this.cb_MenuSetup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_MenuSetup.TextAlign")));
			this.cb_MenuSetup.Visible = ((bool)(resources.GetObject("cb_MenuSetup.Visible")));
			// 
			// btn_OK
			// 
			this.btn_OK.AccessibleDescription = resources.GetString("btn_OK.AccessibleDescription");
			this.btn_OK.AccessibleName = resources.GetString("btn_OK.AccessibleName");
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_OK.Anchor")));
			this.btn_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImage")));
			this.btn_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_OK.Dock")));
			this.btn_OK.Enabled = ((bool)(resources.GetObject("btn_OK.Enabled")));
			this.btn_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_OK.FlatStyle")));
			this.btn_OK.Font = ((System.Drawing.Font)(resources.GetObject("btn_OK.Font")));
			this.btn_OK.Image = ((System.Drawing.Image)(resources.GetObject("btn_OK.Image")));
			this.btn_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_OK.ImageAlign")));
			this.btn_OK.ImageIndex = ((int)(resources.GetObject("btn_OK.ImageIndex")));
			this.btn_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_OK.ImeMode")));
			this.btn_OK.Location = ((System.Drawing.Point)(resources.GetObject("btn_OK.Location")));
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_OK.RightToLeft")));
			this.btn_OK.Size = ((System.Drawing.Size)(resources.GetObject("btn_OK.Size")));
			this.btn_OK.TabIndex = ((int)(resources.GetObject("btn_OK.TabIndex")));
			this.btn_OK.Text = resources.GetString("btn_OK.Text");
			this.btn_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_OK.TextAlign")));
			this.btn_OK.Visible = ((bool)(resources.GetObject("btn_OK.Visible")));
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.AccessibleDescription = resources.GetString("btn_Cancel.AccessibleDescription");
			this.btn_Cancel.AccessibleName = resources.GetString("btn_Cancel.AccessibleName");
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Cancel.Anchor")));
			this.btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
			this.btn_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Cancel.Dock")));
			this.btn_Cancel.Enabled = ((bool)(resources.GetObject("btn_Cancel.Enabled")));
			this.btn_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Cancel.FlatStyle")));
			this.btn_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("btn_Cancel.Font")));
			this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
			this.btn_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.ImageAlign")));
			this.btn_Cancel.ImageIndex = ((int)(resources.GetObject("btn_Cancel.ImageIndex")));
			this.btn_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Cancel.ImeMode")));
			this.btn_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("btn_Cancel.Location")));
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Cancel.RightToLeft")));
			this.btn_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("btn_Cancel.Size")));
			this.btn_Cancel.TabIndex = ((int)(resources.GetObject("btn_Cancel.TabIndex")));
			this.btn_Cancel.Text = resources.GetString("btn_Cancel.Text");
			this.btn_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.TextAlign")));
			this.btn_Cancel.Visible = ((bool)(resources.GetObject("btn_Cancel.Visible")));
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_Apply
			// 
			this.btn_Apply.AccessibleDescription = resources.GetString("btn_Apply.AccessibleDescription");
			this.btn_Apply.AccessibleName = resources.GetString("btn_Apply.AccessibleName");
			this.btn_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Apply.Anchor")));
			this.btn_Apply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Apply.BackgroundImage")));
			this.btn_Apply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Apply.Dock")));
			this.btn_Apply.Enabled = ((bool)(resources.GetObject("btn_Apply.Enabled")));
			this.btn_Apply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Apply.FlatStyle")));
			this.btn_Apply.Font = ((System.Drawing.Font)(resources.GetObject("btn_Apply.Font")));
			this.btn_Apply.Image = ((System.Drawing.Image)(resources.GetObject("btn_Apply.Image")));
			this.btn_Apply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Apply.ImageAlign")));
			this.btn_Apply.ImageIndex = ((int)(resources.GetObject("btn_Apply.ImageIndex")));
			this.btn_Apply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Apply.ImeMode")));
			this.btn_Apply.Location = ((System.Drawing.Point)(resources.GetObject("btn_Apply.Location")));
			this.btn_Apply.Name = "btn_Apply";
			this.btn_Apply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Apply.RightToLeft")));
			this.btn_Apply.Size = ((System.Drawing.Size)(resources.GetObject("btn_Apply.Size")));
			this.btn_Apply.TabIndex = ((int)(resources.GetObject("btn_Apply.TabIndex")));
			this.btn_Apply.Text = resources.GetString("btn_Apply.Text");
			this.btn_Apply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Apply.TextAlign")));
			this.btn_Apply.Visible = ((bool)(resources.GetObject("btn_Apply.Visible")));
			this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
			// 
			// btn_SelectAll_Talk
			// 
			this.btn_SelectAll_Talk.AccessibleDescription = resources.GetString("btn_SelectAll_Talk.AccessibleDescription");
			this.btn_SelectAll_Talk.AccessibleName = resources.GetString("btn_SelectAll_Talk.AccessibleName");
			this.btn_SelectAll_Talk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_SelectAll_Talk.Anchor")));
			this.btn_SelectAll_Talk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Talk.BackgroundImage")));
			this.btn_SelectAll_Talk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_SelectAll_Talk.Dock")));
			this.btn_SelectAll_Talk.Enabled = ((bool)(resources.GetObject("btn_SelectAll_Talk.Enabled")));
			this.btn_SelectAll_Talk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_SelectAll_Talk.FlatStyle")));
			this.btn_SelectAll_Talk.Font = ((System.Drawing.Font)(resources.GetObject("btn_SelectAll_Talk.Font")));
			this.btn_SelectAll_Talk.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelectAll_Talk.Image")));
			this.btn_SelectAll_Talk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Talk.ImageAlign")));
			this.btn_SelectAll_Talk.ImageIndex = ((int)(resources.GetObject("btn_SelectAll_Talk.ImageIndex")));
			this.btn_SelectAll_Talk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_SelectAll_Talk.ImeMode")));
			this.btn_SelectAll_Talk.Location = ((System.Drawing.Point)(resources.GetObject("btn_SelectAll_Talk.Location")));
			this.btn_SelectAll_Talk.Name = "btn_SelectAll_Talk";
			this.btn_SelectAll_Talk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_SelectAll_Talk.RightToLeft")));
			this.btn_SelectAll_Talk.Size = ((System.Drawing.Size)(resources.GetObject("btn_SelectAll_Talk.Size")));
			this.btn_SelectAll_Talk.TabIndex = ((int)(resources.GetObject("btn_SelectAll_Talk.TabIndex")));
			this.btn_SelectAll_Talk.Text = resources.GetString("btn_SelectAll_Talk.Text");
			this.btn_SelectAll_Talk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_SelectAll_Talk.TextAlign")));
			this.btn_SelectAll_Talk.Visible = ((bool)(resources.GetObject("btn_SelectAll_Talk.Visible")));
			this.btn_SelectAll_Talk.Click += new System.EventHandler(this.btn_SelectAll_Talk_Click);
			// 
			// btn_ClearAll_Talk
			// 
			this.btn_ClearAll_Talk.AccessibleDescription = resources.GetString("btn_ClearAll_Talk.AccessibleDescription");
			this.btn_ClearAll_Talk.AccessibleName = resources.GetString("btn_ClearAll_Talk.AccessibleName");
			this.btn_ClearAll_Talk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_ClearAll_Talk.Anchor")));
			this.btn_ClearAll_Talk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Talk.BackgroundImage")));
			this.btn_ClearAll_Talk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_ClearAll_Talk.Dock")));
			this.btn_ClearAll_Talk.Enabled = ((bool)(resources.GetObject("btn_ClearAll_Talk.Enabled")));
			this.btn_ClearAll_Talk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_ClearAll_Talk.FlatStyle")));
			this.btn_ClearAll_Talk.Font = ((System.Drawing.Font)(resources.GetObject("btn_ClearAll_Talk.Font")));
			this.btn_ClearAll_Talk.Image = ((System.Drawing.Image)(resources.GetObject("btn_ClearAll_Talk.Image")));
			this.btn_ClearAll_Talk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Talk.ImageAlign")));
			this.btn_ClearAll_Talk.ImageIndex = ((int)(resources.GetObject("btn_ClearAll_Talk.ImageIndex")));
			this.btn_ClearAll_Talk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_ClearAll_Talk.ImeMode")));
			this.btn_ClearAll_Talk.Location = ((System.Drawing.Point)(resources.GetObject("btn_ClearAll_Talk.Location")));
			this.btn_ClearAll_Talk.Name = "btn_ClearAll_Talk";
			this.btn_ClearAll_Talk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_ClearAll_Talk.RightToLeft")));
			this.btn_ClearAll_Talk.Size = ((System.Drawing.Size)(resources.GetObject("btn_ClearAll_Talk.Size")));
			this.btn_ClearAll_Talk.TabIndex = ((int)(resources.GetObject("btn_ClearAll_Talk.TabIndex")));
			this.btn_ClearAll_Talk.Text = resources.GetString("btn_ClearAll_Talk.Text");
			this.btn_ClearAll_Talk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_ClearAll_Talk.TextAlign")));
			this.btn_ClearAll_Talk.Visible = ((bool)(resources.GetObject("btn_ClearAll_Talk.Visible")));
			this.btn_ClearAll_Talk.Click += new System.EventHandler(this.btn_ClearAll_Talk_Click);
			// 
			// label_Talk
			// 
			this.label_Talk.AccessibleDescription = resources.GetString("label_Talk.AccessibleDescription");
			this.label_Talk.AccessibleName = resources.GetString("label_Talk.AccessibleName");
			this.label_Talk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Talk.Anchor")));
			this.label_Talk.AutoSize = ((bool)(resources.GetObject("label_Talk.AutoSize")));
			this.label_Talk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Talk.Dock")));
			this.label_Talk.Enabled = ((bool)(resources.GetObject("label_Talk.Enabled")));
			this.label_Talk.Font = ((System.Drawing.Font)(resources.GetObject("label_Talk.Font")));
			this.label_Talk.Image = ((System.Drawing.Image)(resources.GetObject("label_Talk.Image")));
			this.label_Talk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Talk.ImageAlign")));
			this.label_Talk.ImageIndex = ((int)(resources.GetObject("label_Talk.ImageIndex")));
			this.label_Talk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Talk.ImeMode")));
			this.label_Talk.Location = ((System.Drawing.Point)(resources.GetObject("label_Talk.Location")));
			this.label_Talk.Name = "label_Talk";
			this.label_Talk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Talk.RightToLeft")));
			this.label_Talk.Size = ((System.Drawing.Size)(resources.GetObject("label_Talk.Size")));
			this.label_Talk.TabIndex = ((int)(resources.GetObject("label_Talk.TabIndex")));
			this.label_Talk.Text = resources.GetString("label_Talk.Text");
			this.label_Talk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Talk.TextAlign")));
			this.label_Talk.Visible = ((bool)(resources.GetObject("label_Talk.Visible")));
			// 
			// EditAuthentication
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.label_Talk);
			this.Controls.Add(this.btn_ClearAll_Talk);
			this.Controls.Add(this.btn_SelectAll_Talk);
			this.Controls.Add(this.btn_Apply);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.cb_MenuSetup);
			this.Controls.Add(this.btn_ClearAll_Menu);
			this.Controls.Add(this.btn_ClearAll_PTZ);
			this.Controls.Add(this.btn_ClearAll_Record);
			this.Controls.Add(this.btn_ClearAll_Playback);
			this.Controls.Add(this.btn_ClearAll_Live);
			this.Controls.Add(this.btn_SelectAll_Menu);
			this.Controls.Add(this.btn_SelectAll_PTZ);
			this.Controls.Add(this.btn_SelectAll_Record);
			this.Controls.Add(this.btn_SelectAll_Playback);
			this.Controls.Add(this.btn_SelectAll_Live);
			this.Controls.Add(this.label_CameraMenu);
			this.Controls.Add(this.label_CameraPTZ);
			this.Controls.Add(this.label_Record);
			this.Controls.Add(this.label_Playback);
			this.Controls.Add(this.label_LiveView);
			this.Controls.Add(this.label_User);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGrid1);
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
			this.Name = "EditAuthentication";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.EditAuthentication_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once when the form first loads. It builds the table, styles and rows, and only then
		/// wires the rule handlers.
		/// </summary>
		private void EditAuthentication_Load(object sender, System.EventArgs e)
		{
			DataSet ds = new DataSet("カメラアクセス権設定");
			DataTable table = ds.Tables.Add("カメラアクセス権設定");
			// The columns are added in Edit order, so ItemArray positions 0 to 7 are camera
			// number, name, LiveView, Talk, Playback, Record, PTZ and menu setup. Camera No is a
			// string so that its zero-padded form is kept.
			DataColumn CameraNo = table.Columns.Add("Camera No", typeof(string));
			DataColumn CameraTitle = table.Columns.Add("Camera Name", typeof(string));
			DataColumn LiveView = table.Columns.Add("Live view", typeof(bool));
			DataColumn Talk = table.Columns.Add("Talk", typeof(bool));
			DataColumn Playback = table.Columns.Add("Playback", typeof(bool));
			DataColumn Record = table.Columns.Add("Record", typeof(bool));
			DataColumn Control = table.Columns.Add("Camera PTZ Control", typeof(bool));          
			DataColumn CameraSetup = table.Columns.Add("Camera Menu Setup", typeof(bool));          
            
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// The style applies only while its MappingName equals the bound table's name.
			tableStyle.MappingName = table.TableName;
			this.dataGrid1.TableStyles.Add(tableStyle);

			// The camera number and name are plain text columns. They are made read-only below, so
			// only the six bool columns can be edited.
			DataGridTextBoxColumn dgColumnStyle0 = new DataGridTextBoxColumn();
			DataGridTextBoxColumn dgColumnStyle1 = new DataGridTextBoxColumn();
			// New instances are created so that the style objects in the table style are the ones
			// the fields refer to and the handlers are attached to.
			dgColumnStyle2 = new DataGridBoolColumnEX();
			dgColumnStyle3 = new DataGridBoolColumnEX();
			dgColumnStyle4 = new DataGridBoolColumnEX();
			dgColumnStyle5 = new DataGridBoolColumnEX();
			dgColumnStyle6 = new DataGridBoolColumnEX();
			dgColumnStyle7 = new DataGridBoolColumnEX();
			
			dgColumnStyle0.ReadOnly = true;
			dgColumnStyle1.ReadOnly = true;

			dgColumnStyle0.MappingName = CameraNo.ColumnName;
			dgColumnStyle1.MappingName = CameraTitle.ColumnName;
			dgColumnStyle2.MappingName = LiveView.ColumnName;
			dgColumnStyle3.MappingName = Playback.ColumnName;
			dgColumnStyle4.MappingName = Record.ColumnName;
			dgColumnStyle5.MappingName = Control.ColumnName;
			dgColumnStyle6.MappingName = CameraSetup.ColumnName;
			dgColumnStyle7.MappingName = Talk.ColumnName;
			
			// With nulls disallowed, a cell only cycles between true and false, so the (bool)
			// casts never see DBNull.
			dgColumnStyle2.AllowNull =
			dgColumnStyle3.AllowNull =
			dgColumnStyle4.AllowNull =
			dgColumnStyle5.AllowNull =
			dgColumnStyle6.AllowNull = 
			dgColumnStyle7.AllowNull = false;
			
			// Widths are in pixels: 30 + 120 + 85 + 90 × 4 + 85 gives 680 for the whole row.
			dgColumnStyle0.Width = 30;
			dgColumnStyle1.Width = 120;
			dgColumnStyle2.Width = 85;
			dgColumnStyle3.Width = 90;
			dgColumnStyle4.Width = 90;
			dgColumnStyle5.Width = 90;
			dgColumnStyle6.Width = 90;
			dgColumnStyle7.Width = 85;

			tableStyle.GridColumnStyles.Add(dgColumnStyle0);
			tableStyle.GridColumnStyles.Add(dgColumnStyle1);
			tableStyle.GridColumnStyles.Add(dgColumnStyle2);
			// Talk is added right after LiveView, so grid column 3 is Talk, as Edit.Talk says.
			// Putting it last, where its style number suggests, would shift Playback through
			// CameraMenuSetup by one.
			tableStyle.GridColumnStyles.Add(dgColumnStyle7);
			tableStyle.GridColumnStyles.Add(dgColumnStyle3);
			tableStyle.GridColumnStyles.Add(dgColumnStyle4);
			tableStyle.GridColumnStyles.Add(dgColumnStyle5);
			tableStyle.GridColumnStyles.Add(dgColumnStyle6);
			tableStyle.GridLineStyle = DataGridLineStyle.None;
			tableStyle.RowHeadersVisible = false;
			tableStyle.ColumnHeadersVisible = false;
			// With sorting off, grid row i stays table row i. The handlers and setAllSelectBox use
			// grid rows, while setAccessLevel uses table rows, so both must mean camera i.
			tableStyle.AllowSorting = false;

			// テーブルにデータを追加
			table.Rows.Clear();
			// The camera count is fixed at 128. CameraManager and every authority array are
			// indexed 0 to 127.
			for (int i=0; i < 128; i++)
			{
				// The values go into the list in DataTable column order, because Rows.Add fills
				// columns by position from the array.
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				// For example, i = 0 gives "001:" and i = 127 gives "128:".
				list.Add((i+1).ToString("D3") + ":");
				// CameraManager and every authority array must have at least 128 entries, or this
				// indexing throws.
				list.Add(ApplicationData.ApplicationData.CameraManager[i].Title);
				list.Add(currentUser.APUserAuthority.LiveView[i]);
				list.Add(currentUser.APUserAuthority.Talk[i]);
				list.Add(currentUser.APUserAuthority.Playback[i]);
				list.Add(currentUser.APUserAuthority.Record[i]);
				list.Add(currentUser.APUserAuthority.PTZControl[i]);
				list.Add(currentUser.APUserAuthority.CameraMenuSetup[i]);
				// Rows are added straight to the DataTable, not through the column styles, so
				// loaded values are shown as stored, without the dependency rules.
				table.Rows.Add(list.ToArray());
			}
			// With no new-row line the grid shows exactly the 128 camera rows. A blank row would
			// hold DBNull and break the (bool) casts.
			table.DefaultView.AllowNew = false;

			// The DataView, not the table, is bound, so AllowNew = false takes effect in the grid.
			this.dataGrid1.SetDataBinding(table.DefaultView, "");
			// Mono's bool columns start as if row 0 were being edited with no value, and paint it
			// unchecked: that edit is ended, so camera 001 shows its rights.
			foreach (DataGridColumnStyle style in tableStyle.GridColumnStyles)
			{
				// Only the bool columns need this. The text columns are read-only and have no
				// check state of their own.
				if (style is DataGridBoolColumnEX)
				{
					this.dataGrid1.EndEdit(style, 0, true);
				}
			}

			// Set before the handlers are attached; the check box has no rule handler, so the
			// order does not matter for it.
			this.cb_MenuSetup.Checked = currentUser.APUserAuthority.MainMenuSetup;

			label_User.Text = currentUser.Name;

			//イベントハンドラの追加
			dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle2_ValueChanging);
			// The handlers are attached only here, after all rows are loaded and the EndEdit calls
			// are made. Until now ValueChanging had no handlers, so any write during Load bypassed
			// the rules.
			dgColumnStyle3.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle3_ValueChanging);
			dgColumnStyle4.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle4_ValueChanging);
			dgColumnStyle5.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle5_ValueChanging);
			dgColumnStyle6.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle6_ValueChanging);
			dgColumnStyle7.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
				this.dgColumnStyle7_ValueChanging);
		}

		/// <summary>
		/// Each Select all and Clear all button passes its column's Edit value, which is also its
		/// grid column index, together with the target state.
		/// </summary>
		private void btn_SelectAll_Live_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.LiveView, true);
		}

		private void btn_SelectAll_Playback_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Playback, true);
		}

		private void btn_SelectAll_Record_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Record, true);
		}

		private void btn_SelectAll_PTZ_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.PTZControl, true);
		}

		private void btn_SelectAll_Menu_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.CameraMenuSetup, true);
		}

		private void btn_ClearAll_Live_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.LiveView, false);
		}

		private void btn_ClearAll_Playback_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Playback, false);
		}

		private void btn_ClearAll_Record_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Record, false);
		}

		private void btn_ClearAll_PTZ_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.PTZControl, false);
		}

		private void btn_ClearAll_Menu_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.CameraMenuSetup, false);
		}
        
		/// <summary>
		/// Talk's buttons work the same way, with grid column 3.
		/// </summary>
		private void btn_SelectAll_Talk_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Talk, true);
		}

		private void btn_ClearAll_Talk_Click(object sender, System.EventArgs e)
		{
			setAllSelectBox((int)Edit.Talk, false);
		}

		/// <summary>
		/// index must be one of the bool columns 2 to 7, because the bool column style casts both
		/// the old and the new value to bool. Each row is a separate write, so a refused row keeps
		/// its value while the others change. For example, Clear all Playback leaves Playback on in
		/// every row whose Record is on.
		/// </summary>
		public void setAllSelectBox( int index, bool isSelect )
		{
			// This assumes the DataView bound in EditAuthentication_Load, so it can only run after
			// Load.
			DataView dv = (DataView)this.dataGrid1.DataSource;
			DataTable dt = dv.Table;

			// dt.Rows.Count is 128 here, because the table holds exactly the rows added in Load.
			for(int i=0; i < dt.Rows.Count; i++)
			{
				// The DataGrid indexer writes through the column style's SetColumnValueAtRow, so
				// the dependency handlers run for every row. Selecting all Record also turns on
				// LiveView and Playback. Clearing all LiveView leaves on every row that still has
				// a dependent right.
				this.dataGrid1[i, index] = isSelect;
			}

			// Row 0 is written a second time. If the first write succeeded, the values now match,
			// so no event fires; only the base write and a repaint happen. If it was refused, the
			// same rule refuses it again.
			this.dataGrid1[0, index] = isSelect;
		}

		/// <summary>
		/// Nothing is read from the grid here, so edits made since the last Apply or OK are not
		/// written into any user.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			//キャンセルされた場合はデータを破棄する
			currentUser = workUser;
			// Hide leaves the form undisposed, so it can be shown again. Under Mono Hide alone does
			// not end ShowDialog; the dialog result does.
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		/// <summary>
		/// Writes the grid into currentUser but leaves the form open, so it can be pressed any
		/// number of times.
		/// </summary>
		private void btn_Apply_Click(object sender, System.EventArgs e)
		{
			setAccessLevel();
		}

		/// <summary>
		/// setAccessLevel runs before the dialog result is set. If it throws, the form stays open
		/// with no result.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			setAccessLevel();
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		/// <summary>
		/// Copies every grid row into currentUser's authority arrays, with row i going to camera i.
		/// </summary>
		private void setAccessLevel()
		{
			// Like setAllSelectBox, this depends on the DataView bound in Load.
			DataView dv = (DataView)this.dataGrid1.DataSource;
			DataTable dt = dv.Table;

			// Row i becomes index i of each array. For example, the row shown as "001:" writes
			// index 0.
			for(int i=0; i < dt.Rows.Count; i++)
			{
				// The ItemArray order is the DataTable column order, which the Edit values match.
				object[] rowItems = dt.Rows[i].ItemArray;
				currentUser.APUserAuthority.LiveView[i]         = (bool)rowItems[(int)Edit.LiveView];
				currentUser.APUserAuthority.Talk[i]             = (bool)rowItems[(int)Edit.Talk];
				currentUser.APUserAuthority.Playback[i]         = (bool)rowItems[(int)Edit.Playback];
				currentUser.APUserAuthority.Record[i]           = (bool)rowItems[(int)Edit.Record];
				currentUser.APUserAuthority.PTZControl[i]       = (bool)rowItems[(int)Edit.PTZControl];
				currentUser.APUserAuthority.CameraMenuSetup[i]  = (bool)rowItems[(int)Edit.CameraMenuSetup];
			}

			// The main menu right is read from the check box only here, on Apply or OK. The grid
			// rules do not involve it.
			currentUser.APUserAuthority.MainMenuSetup = cb_MenuSetup.Checked;
		}

		/// <summary>
		/// CurrentCellValue carries the requested new value, not the stored one. So a true value
		/// means LiveView is being turned on, which is always allowed. Turning it off is refused
		/// while any right that needs it is on.
		/// </summary>
		private void dgColumnStyle2_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//LiveView に対するイベント設定
			if((bool)e.CurrentCellValue) return;

			// Talk counts as a dependent right too. For example, a row with only Talk and LiveView
			// on cannot have LiveView cleared until Talk is cleared first.
			if((bool)this.dataGrid1[e.RowIndex, (int)Edit.Record] ||
				(bool)this.dataGrid1[e.RowIndex, (int)Edit.Playback] ||
				(bool)this.dataGrid1[e.RowIndex, (int)Edit.Talk] ||
				(bool)this.dataGrid1[e.RowIndex, (int)Edit.PTZControl] ||
				(bool)this.dataGrid1[e.RowIndex, (int)Edit.CameraMenuSetup])
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Turning Playback on forces LiveView on first. Turning it off is refused while Record is
		/// on in the same row. Turning it off otherwise leaves LiveView as it is.
		/// </summary>
		private void dgColumnStyle3_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//Playback に対するイベント処理
			if((bool)e.CurrentCellValue)
			{
				//Playback が On なら LiveView を On にする
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.LiveView])
				{
					// The LiveView handler is detached around this forced write so the LiveView
					// rule is not run again for a change made by this handler.
					dgColumnStyle2.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);

					// With the LiveView handler detached, ValueChanging on that column has no
					// handler, so SetColumnValueAtRow writes the value directly.
					this.dataGrid1[e.RowIndex, (int)Edit.LiveView] = true;

					dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);
				}
			}
			else
			{
				//Record が On なら Playback OFF は設定できない。
				if((bool)this.dataGrid1[e.RowIndex, (int)Edit.Record])
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Turning Record on forces both LiveView and Playback on before Record itself is written.
		/// Turning Record off is always allowed and leaves LiveView and Playback on.
		/// </summary>
		private void dgColumnStyle4_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//Record に対するイベント処理
			if((bool)e.CurrentCellValue)
			{
				//Record が On なら LiveView と Playback を On にする
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.LiveView])
				{
					dgColumnStyle2.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.LiveView] = true;

					dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);
				}
				// LiveView is already on by this point. Detaching the Playback handler keeps its
				// rule from running again for this forced write.
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.Playback])
				{
					dgColumnStyle3.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle3_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.Playback] = true;

					dgColumnStyle3.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle3_ValueChanging);
				}
			}
		}

		/// <summary>
		/// Turning PTZ control on forces LiveView on. Turning it off is refused while camera menu
		/// setup is on in the same row.
		/// </summary>
		private void dgColumnStyle5_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//PTZControl に対するイベント設定
			if((bool)e.CurrentCellValue)
			{
				//PTZControl が On なら LiveView を On にする
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.LiveView])
				{
					dgColumnStyle2.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.LiveView] = true;

					dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);
				}
			}
			else
			{
				//CameraMenuSetup が On なら PTZControl OFF は設定できない。
				if((bool)this.dataGrid1[e.RowIndex, (int)Edit.CameraMenuSetup])
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Turning camera menu setup on forces LiveView and then PTZ control on. Turning it off is
		/// always allowed and leaves both of them on.
		/// </summary>
		private void dgColumnStyle6_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//CameraMenuSetup に対するイベント処理
			if((bool)e.CurrentCellValue)
			{
				//CameraMenuSetup が On なら LiveView と PTZControl を On にする
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.LiveView])
				{
					dgColumnStyle2.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.LiveView] = true;

					dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);
				}
				// The PTZ handler is detached so that its own rule does not run again; LiveView is
				// already on at this point.
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.PTZControl])
				{
					dgColumnStyle5.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle5_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.PTZControl] = true;

					dgColumnStyle5.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle5_ValueChanging);
				}
			}
		}

		/// <summary>
		/// Turning Talk on forces LiveView on. No other right depends on Talk, so turning it off is
		/// never refused.
		/// </summary>
		private void dgColumnStyle7_ValueChanging(object sender, DataGridBoolColumnEX.DataGridValueChangingEventArgs e)
		{
			//Talk に対するイベント処理
			if((bool)e.CurrentCellValue)
			{
				//Talk が On なら LiveView を On にする
				if(!(bool)this.dataGrid1[e.RowIndex, (int)Edit.LiveView])
				{
					dgColumnStyle2.ValueChanging -= new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);

					this.dataGrid1[e.RowIndex, (int)Edit.LiveView] = true;

					dgColumnStyle2.ValueChanging += new DataGridBoolColumnEX.ValueChangingEventHandler(
						this.dgColumnStyle2_ValueChanging);
				}
			}
		}
        
		#region	変更イベント処理	
		/// <summary> ///
		/// DataGridBoolColumn クラスの機能拡張。
		/// </summary>
		private class DataGridBoolColumnEX : DataGridBoolColumn
		{
			#region プロパティ
			#region ReadOnlyRowNo
			/// <summary>
			/// ReadOnlyを設定するRowNoを確認
			/// </summary>
			/// <param name="rowNo">RowNo</param>
			/// <returns>ReadOnlyを設定するRowNoの場合はtrue</returns>
			public bool CheckReadOnlyRowNo(int rowNo)
			{
				// With no list, no row is read-only.
				if(this.readOnlyRowNoList == null)
				{
					return false;
				}

				// ArrayList.Contains compares the boxed ints by value, so any row number equal to
				// a stored one matches.
				if( this.readOnlyRowNoList.Contains(rowNo))
				{
					return true;
				}

				return false;
			}

			/// <summary>
			/// ReadOnlyを設定するRowNoを追加
			/// </summary>
			/// <param name="rowNo">RowNo</param>
			public void SetReadOnlyRowNo(int rowNo)
			{
				// The list is created on first use. A row number is added only once.
				if(this.readOnlyRowNoList == null)
				{
					this.readOnlyRowNoList = new System.Collections.ArrayList();
					this.readOnlyRowNoList.Add(rowNo);
				}
				else
				{
					if (!this.readOnlyRowNoList.Contains(rowNo))
					{
						this.readOnlyRowNoList.Add(rowNo);
					}
				}
			}

			/// <summary>
			/// ReadOnlyを設定するRowNoを削除
			/// </summary>
			/// <param name="rowNo">RowNo</param>
			public void DeleteReadOnlyRowNo(int rowNo)
			{
				// Deleting from a column that has never had a read-only row does nothing.
				if(this.readOnlyRowNoList == null)
				{
					return;
				}

				if( this.readOnlyRowNoList.Contains(rowNo))
				{
					// Remove takes out the first match. SetReadOnlyRowNo never adds a duplicate,
					// so that match is the only one.
					this.readOnlyRowNoList.Remove(rowNo);
				}
			}
			#endregion
			#endregion

			#region フィールド
			/// <summary>セルの値を変更する時に発生。</summary>
			/// <value>セルの値変更イベント</value>
			public event ValueChangingEventHandler ValueChanging;
			/// <summary>ReadOnlyを設定するRowNoのリスト</summary>
			private System.Collections.ArrayList readOnlyRowNoList;
			#endregion

			#region テーブルのセルの値を変更した時に発生するイベント。
			/// <summary>
			/// テーブルのセルの値を変更した時に発生するイベント。
			/// </summary>
			/// <param name="e">DataGridValueChangingEventArgs クラスのインスタンス。</param>
			public class DataGridValueChangingEventArgs : EventArgs
			{
				/// <summary>
				/// Filled from the row argument of the constructor. SetColumnValueAtRow passes the
				/// new value there.
				/// </summary>
				private object m_Row;
				private int m_RowIndex;
				private string m_ColumnName;
				private object m_CellValue;
				/// <summary>
				/// A handler that leaves this false lets the write go through.
				/// </summary>
				private bool m_Cancel = false;

				/// <summary>
				/// rowNum is the row position in the grid's CurrencyManager, which is the handlers'
				/// RowIndex and matches the table row because sorting is off.
				/// </summary>
				public DataGridValueChangingEventArgs(object row, int rowNum, string col, object cellValue)
				{
					this.m_Row = row;
					this.m_RowIndex = rowNum;
					this.m_ColumnName = col;
					this.m_CellValue = cellValue;
				}

				public object Row
				{
					get{ return this.m_Row; }
				}
				public object CurrentCellValue
				{
					get{ return this.m_CellValue; }
				}
				public int RowIndex
				{
					get{ return this.m_RowIndex; }
				}
				public string ColumnName
				{
					get{ return this.m_ColumnName; }
				}
				/// <summary>値の変更を、True でキャンセルできる。</summary>
				public bool Cancel
				{
					get{ return this.m_Cancel; }
					set{ this.m_Cancel = value; }
				}
			}
			#endregion

			#region ValueChangingEventHandler (delegate の宣言)
			/// <summary>
			/// ValueChangingEventArgs イベントを処理するメソッドを表す委譲。
			/// </summary>
			/// <param name="sender">イベントを発生させたオブジェクト。</param>
			/// <param name="e">イベント データを格納している ValueChangingEventArgs</param>
			public delegate void ValueChangingEventHandler(object sender, DataGridValueChangingEventArgs e);
			#endregion

			// CheckBox の描画メソッドをオーバーライド。
			protected override void Paint( System.Drawing.Graphics g,
				System.Drawing.Rectangle bounds,
				System.Windows.Forms.CurrencyManager source,
				int rowNum,
				System.Drawing.Brush backBrush,
				System.Drawing.Brush foreBrush,
				bool alignToRight)
			{
				CheckReadOnlyRowNo(rowNum);
				base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
			}

			// テーブルセルの値を変更する時に呼ばれるメソッドをオーバーライド
			protected override void SetColumnValueAtRow( CurrencyManager source, int rowNum, object value)
			{
				// The event fires only when the value really changes. A cancelled change returns
				// before base.SetColumnValueAtRow, so the cell keeps its old value.
				if (this.ValueChanging != null)
				{
					//現在のセルの値
					object CurrentCellValue = GetColumnValueAtRow(source,rowNum);

					//値の変更がある場合だけイベント処理を行う
					if ((bool)CurrentCellValue != (bool)value)
					{
						// The new value is passed as both the row argument and the cell value, so
						// Row and CurrentCellValue both hold the requested value.
						DataGridValueChangingEventArgs e1 = new DataGridValueChangingEventArgs(value,
							rowNum,
							this.MappingName,
							(bool)value);

						// The handlers run synchronously before this cell is written. They may
						// write other cells of the same row through the grid, which re-enters
						// SetColumnValueAtRow on other column styles. So forced rights are stored
						// before the cell that caused them.
						this.ValueChanging(this, e1);

						// Each column here has one handler, so Cancel holds that handler's
						// decision.
						if (e1.Cancel)
						{
							//値の変更をキャンセル
							return;
						}
					}
				}

				//値を更新させる
				base.SetColumnValueAtRow(source, rowNum, value);
				// Mono's DataGrid repaints no cell written through its indexer (the rules, Select all).
				this.Invalidate();
			}

			/// <summary>
			/// Belongs to each column instance. It is set when a click toggles the cell and cleared
			/// by the callback posted to the grid's message queue.
			/// </summary>
			private bool m_bClickToggled = false;

			// クリック位置を特定するメソッドを宣言
			private bool IsClickInCell() 
			{
				DataGrid dataGrid = this.DataGridTableStyle.DataGrid;
				// The mouse position is converted from screen to grid coordinates so it can be
				// compared with the current cell's bounds.
				Point mousePoint = this.DataGridTableStyle.DataGrid.PointToClient(Control.MousePosition);

				// This needs the grid to have focus, and the mouse position is read at call time,
				// not at the click.
				bool result = dataGrid.Focused && dataGrid.GetCellBounds(dataGrid.CurrentCell).Contains(mousePoint);

				return result;
			}

			protected override void Edit(
				CurrencyManager source,
				int rowNum,
				Rectangle bounds,
				bool readOnly,
				string instantText,
				bool cellIsVisible)
			{
				// ReadOnly is a property of the whole column. It is set for listed rows and reset
				// at 1322 for all others on each edit.
				if(CheckReadOnlyRowNo(rowNum))
				{
					// A listed row is opened read-only with no toggle and no EndEdit, so its value
					// never changes by click.
					this.ReadOnly = true;
					base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
					return;
				}

				this.ReadOnly = false;

				// セル内をクリックしていて、かつマウスボタンが押されている場合
				// Mono's DataGrid calls Edit twice on one click (setting CurrentCell, then in
				// OnMouseDown): the click toggles once, and the next click again once its message
				// has been handled.
				if (IsClickInCell() && System.Windows.Forms.Control.MouseButtons!=0 && !m_bClickToggled)
				{
					// Moving into a cell with the keyboard leaves MouseButtons at zero, so the
					// cell is entered without being toggled.
					m_bClickToggled = true;
					this.DataGridTableStyle.DataGrid.BeginInvoke((MethodInvoker)delegate { m_bClickToggled = false; });

					// 現在のセルの値を取得する
					object CurrentCellValue = GetColumnValueAtRow(source, rowNum);
					// For example, clicking a checked LiveView cell asks for false. If Record is
					// on in that row, the LiveView handler cancels, and the cell stays checked.
					bool NewValue = !(bool)CurrentCellValue;

					// The toggle goes through the overridden SetColumnValueAtRow, so the
					// dependency rules apply to clicks as well.
					this.SetColumnValueAtRow(source, rowNum, NewValue);

					this.Invalidate();
				}

				// Mono's DataGridBoolColumn keeps an edited row and check state of its own, paints
				// that row from them and writes them back on Commit. The cell is handed to it with
				// its value and the edit is ended at once: the value stays, and the next click, on
				// this cell too, comes back to Edit.
				base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
				this.DataGridTableStyle.DataGrid.EndEdit(this, rowNum, false);
			}
		}
		#endregion

		/// <summary>
		/// These values are used both as DataGrid column indexes and as ItemArray indexes. They
		/// must match the order in which the DataTable columns are added and the order in which the
		/// column styles are added to the table style.
		/// </summary>
		private enum Edit : int
		{
			/// <summary>
			/// 0 and 1 are the read-only text columns. No button or handler passes them.
			/// </summary>
			CameraNo = 0,
			CameraTitle = 1,
			LiveView = 2,
			Talk = 3,
			Playback = 4,
			Record = 5,
			PTZControl = 6,
			CameraMenuSetup = 7,
		}
	}
}
