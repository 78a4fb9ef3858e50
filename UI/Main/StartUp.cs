/*
 * Shows a dialog that adds or removes a "Network Recorder" shortcut in the all-users startup
 * folder. The constructor sets the checkbox from the saved StartupEnabled setting and copies that
 * value into StartupFlag. Apply and OK both call RegistStartup. It acts only when the checkbox
 * differs from StartupFlag: it saves the setting, then saves or deletes the shortcut. OK closes
 * the dialog afterwards. Cancel closes it without calling RegistStartup. If access to the folder
 * is denied, the checkbox and the saved setting are rolled back to StartupFlag.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	/// <summary>
	/// Summary description for StartUp.
	/// </summary>
	public class StartUp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Under HKLM this names the all-users startup folder, so writing there can need rights the
		/// user lacks.
		/// </summary>
		private const string STARTUP_REGKEY_NAME = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders";
		/// <summary>
		/// Value name under STARTUP_REGKEY_NAME whose data is the folder path that the shortcut
		/// file name is joined to.
		/// </summary>
		private const string STARTUP_REGVALUE_NAME = "Common Startup";

		private System.Windows.Forms.Button btn_Apply;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkBox_Enable;
		private System.Windows.Forms.Label lbl_Title;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Last state applied to the startup folder; RegistStartup acts only when the checkbox
		/// differs from it, so pressing Apply or OK without a change does nothing.
		/// </summary>
		private bool StartupFlag = false;

		public StartUp()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
			//スタートアップフォルダのパス
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(STARTUP_REGKEY_NAME);
			string Path = (string)rk.GetValue(STARTUP_REGVALUE_NAME);
			rk.Close();
			string LnkPath = System.IO.Path.Combine( Path, "Network Recorder.lnk");	//ショートカットのパス

			// The initial state comes from the saved setting, not from whether the shortcut file
			// actually exists.
			StartupFlag = ApplicationData.ApplicationData.OtherSettings.StartupEnabled;

			chkBox_Enable.Checked = StartupFlag;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartUp));
			this.btn_Apply = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_OK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkBox_Enable = new System.Windows.Forms.CheckBox();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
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
			this.btn_Apply.ForeColor = System.Drawing.SystemColors.ControlText;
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
			this.btn_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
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
			this.btn_OK.ForeColor = System.Drawing.SystemColors.ControlText;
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
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.chkBox_Enable);
			this.panel1.Controls.Add(this.lbl_Title);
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
			// chkBox_Enable
			// 
			this.chkBox_Enable.AccessibleDescription = resources.GetString("chkBox_Enable.AccessibleDescription");
			this.chkBox_Enable.AccessibleName = resources.GetString("chkBox_Enable.AccessibleName");
			this.chkBox_Enable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBox_Enable.Anchor")));
			this.chkBox_Enable.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBox_Enable.Appearance")));
			this.chkBox_Enable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBox_Enable.BackgroundImage")));
			this.chkBox_Enable.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.CheckAlign")));
			this.chkBox_Enable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBox_Enable.Dock")));
			this.chkBox_Enable.Enabled = ((bool)(resources.GetObject("chkBox_Enable.Enabled")));
			this.chkBox_Enable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBox_Enable.FlatStyle")));
			this.chkBox_Enable.Font = ((System.Drawing.Font)(resources.GetObject("chkBox_Enable.Font")));
			this.chkBox_Enable.Image = ((System.Drawing.Image)(resources.GetObject("chkBox_Enable.Image")));
			this.chkBox_Enable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.ImageAlign")));
			this.chkBox_Enable.ImageIndex = ((int)(resources.GetObject("chkBox_Enable.ImageIndex")));
			this.chkBox_Enable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBox_Enable.ImeMode")));
			this.chkBox_Enable.Location = ((System.Drawing.Point)(resources.GetObject("chkBox_Enable.Location")));
			this.chkBox_Enable.Name = "chkBox_Enable";
			this.chkBox_Enable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBox_Enable.RightToLeft")));
			this.chkBox_Enable.Size = ((System.Drawing.Size)(resources.GetObject("chkBox_Enable.Size")));
			this.chkBox_Enable.TabIndex = ((int)(resources.GetObject("chkBox_Enable.TabIndex")));
			this.chkBox_Enable.Text = resources.GetString("chkBox_Enable.Text");
			this.chkBox_Enable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBox_Enable.TextAlign")));
			this.chkBox_Enable.Visible = ((bool)(resources.GetObject("chkBox_Enable.Visible")));
			// 
			// lbl_Title
			// 
			this.lbl_Title.AccessibleDescription = resources.GetString("lbl_Title.AccessibleDescription");
			this.lbl_Title.AccessibleName = resources.GetString("lbl_Title.AccessibleName");
			this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Title.Anchor")));
			this.lbl_Title.AutoSize = ((bool)(resources.GetObject("lbl_Title.AutoSize")));
			this.lbl_Title.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Title.Dock")));
			this.lbl_Title.Enabled = ((bool)(resources.GetObject("lbl_Title.Enabled")));
			this.lbl_Title.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Title.Font")));
			this.lbl_Title.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Title.Image")));
			this.lbl_Title.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Title.ImageAlign")));
			this.lbl_Title.ImageIndex = ((int)(resources.GetObject("lbl_Title.ImageIndex")));
			this.lbl_Title.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Title.ImeMode")));
			this.lbl_Title.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Title.Location")));
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Title.RightToLeft")));
			this.lbl_Title.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Title.Size")));
			this.lbl_Title.TabIndex = ((int)(resources.GetObject("lbl_Title.TabIndex")));
			this.lbl_Title.Text = resources.GetString("lbl_Title.Text");
			this.lbl_Title.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Title.TextAlign")));
			this.lbl_Title.Visible = ((bool)(resources.GetObject("lbl_Title.Visible")));
			// 
			// StartUp
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btn_Apply);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.panel1);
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
			this.Name = "StartUp";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			RegistStartup();
			// The dialog closes even when RegistStartup showed the access warning and rolled back.
			this.Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Changes already applied with Apply are kept, because Cancel does not undo them.
			this.Close();
		}


		/// <summary>
		/// 適用ボタン押下イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btn_Apply_Click(object sender, System.EventArgs e)
		{
			RegistStartup();
		}


		/// <summary>
		/// スタートアップに登録するメソッド
		/// </summary>
		private bool RegistStartup()
		{
			//スタートアップフォルダに登録する
			if( StartupFlag != chkBox_Enable.Checked )
			{
				//コンフィグの変更
				ApplicationData.ApplicationData.OtherSettings.StartupEnabled = chkBox_Enable.Checked;
				// The new setting is saved before the shortcut is touched. On access denial, the
				// catch below saves the old value again.
				ApplicationData.ApplicationData.OtherSettings.Save();	//保存
				//レジストリからスタートアップフォルダのパスを取得し、ショートカットを登録
				try
				{
					RegistryKey rk = Registry.LocalMachine.OpenSubKey(STARTUP_REGKEY_NAME);
					string Path = (string)rk.GetValue(STARTUP_REGVALUE_NAME);
					rk.Close();
					// Builds the same path as the constructor, so adding and removing always
					// target one file name.
					string LnkPath = System.IO.Path.Combine( Path, "Network Recorder.lnk");	//ショートカットのパス

					ShellLink Lnk = new ShellLink();		//ショートカットファイルの設定
					Lnk.Description		= "Network Recorder";
					// Quoted so an install path with spaces stays one target; the shortcut starts
					// Splash.exe from the application folder.
					Lnk.TargetPath		= "\"" + System.Windows.Forms.Application.StartupPath + "\\Splash.exe\"";
					Lnk.DisplayMode		= ShellLink.ShellLinkDisplayMode.Normal;	//表示形式
					Lnk.WorkingDirectory	= System.Windows.Forms.Application.StartupPath;

					//チェックボックスの状態により、登録／削除を分岐
					if( chkBox_Enable.Checked )
						Lnk.Save(LnkPath);
					else
					{
						FileInfo Fi = new FileInfo(LnkPath);
						// FileInfo.Delete does not throw when the shortcut is already absent.
						Fi.Delete();
					}
					Lnk.Dispose();	//後始末
					Lnk = null;
					// Set only after the shortcut is saved or deleted, so an access failure leaves
					// it at the prior state.
					StartupFlag = chkBox_Enable.Checked;
				}
				catch( UnauthorizedAccessException )
				{
					// The warning text is looked up by resource key, so it follows the localized
					// resources.
					MessageBox.Show( this, ApplicationData.ApplicationData.LocRM.GetString("Startup.RegistError"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					// Put the checkbox back to the last applied state so it matches StartupFlag
					// again.
					chkBox_Enable.Checked = StartupFlag;
					ApplicationData.ApplicationData.OtherSettings.StartupEnabled = StartupFlag;
					ApplicationData.ApplicationData.OtherSettings.Save();	//保存
				}
			}
			// Returns true on every path, including a rolled-back denial, so the result cannot
			// tell success from failure.
			return true;
		}
	}
}
