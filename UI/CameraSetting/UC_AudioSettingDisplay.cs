/*
 * Places an audio settings panel under a base menu bar and forwards text and display reloads to
 * both. Whenever the control's parent changes, a set SetState flag on the panel sends the live
 * display back to its first page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	public class UC_AudioSettingDisplay : UserControl
	{
		private TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu uC_BaseMenu1;
		private AudioSetting cameraSetting1;
		private System.ComponentModel.Container components = null;

		public UC_AudioSettingDisplay()
		{
			InitializeComponent();
			// Runs once per instance, after InitializeComponent has created the child controls.
			ApplicationData.Alarm.Instance.AlarmCheck();

		}
		public System.Windows.Forms.Button ButtonClose{
			get { return this.cameraSetting1.ButtonClose; }
		}

		protected override void OnParentChanged(EventArgs e){
			base.OnParentChanged(e);			
			
			// OnParentChanged also fires when the control is removed from its parent, so this
			// check runs then too.
			if(this.cameraSetting1.SetState){
				LiveDisplay.LiveDisplay2.Instance.SetFirstPage();
			}
		}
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

		#region 
		private void InitializeComponent()
		{
			this.uC_BaseMenu1 = new TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu();
			this.cameraSetting1 = new AudioSetting();
			this.SuspendLayout();
			// 
			// uC_BaseMenu1
			// 
			this.uC_BaseMenu1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.uC_BaseMenu1.Location = new System.Drawing.Point(0, 0);
			this.uC_BaseMenu1.Name = "uC_BaseMenu1";
			this.uC_BaseMenu1.Size = new System.Drawing.Size(1016, 30);
			this.uC_BaseMenu1.TabIndex = 4;
			// 
			// cameraSetting1
			// 
			this.cameraSetting1.BackColor = System.Drawing.SystemColors.ControlText;
			this.cameraSetting1.CameraAudioFilter = -1;
			this.cameraSetting1.CameraAudioInput = -1;
			this.cameraSetting1.CameraAudioMutePanTilt = -1;
			this.cameraSetting1.CameraAudioMuteZoom = -1;
			this.cameraSetting1.CameraAudioOutputLevel = -1;
			this.cameraSetting1.CameraAudioOutputSet = true;
			this.cameraSetting1.CameraMicSense = -1;
			this.cameraSetting1.CameraTitle = "";
			this.cameraSetting1.Location = new System.Drawing.Point(0, 30);
			this.cameraSetting1.Name = "cameraSetting1";
			this.cameraSetting1.SetState = false;
			this.cameraSetting1.Size = new System.Drawing.Size(1024, 684);
			this.cameraSetting1.TabIndex = 5;
			// 
			// UC_AudioSettingDisplay
			// 
			this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.cameraSetting1);
			this.Controls.Add(this.uC_BaseMenu1);
			this.Name = "UC_AudioSettingDisplay";
			this.Size = new System.Drawing.Size(1024, 718);
			this.ResumeLayout(false);

		}
		#endregion

		#region 
		public void ReloadText(){
            uC_BaseMenu1.InitializeComponentSecond();
			this.cameraSetting1.ReloadText();
		}
		/// <summary>
		/// Unlike ReloadText, this also reloads the panel's settings after refreshing its text.
		/// </summary>
		public void ReloadDisplay(){
            uC_BaseMenu1.InitializeComponentSecond();
			this.cameraSetting1.ReloadText();
			this.cameraSetting1.Reload();
        }
		#endregion

		#region 
		public AudioSetting CtrCameraSetting {
			get { return this.cameraSetting1; }
		}
		public UI.BaseMenu.UC_BaseMenu CtrBaseMenu {
			get { return this.uC_BaseMenu1; }
		}
		#endregion

	}
}
