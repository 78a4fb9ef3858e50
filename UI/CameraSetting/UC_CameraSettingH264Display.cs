/*
 * Hosts an H.264 camera settings panel below a 30-pixel-high base menu bar and exposes both child
 * controls to callers. Building the control lays out the children and then runs an alarm check.
 * When the control's parent changes after settings were applied, live view goes back to its first
 * page. Text and display refresh calls are passed on to both children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	public class UC_CameraSettingH264Display : System.Windows.Forms.UserControl
	{
		private TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu uC_BaseMenu1;
		private CameraSettingH264 cameraSetting1;

		private System.ComponentModel.Container components = null;

		#region Constructor
		public UC_CameraSettingH264Display()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// アラームチェック
			Alarm.Instance.AlarmCheck();
		}

		/// <summary>
		/// Returns the close button that belongs to the settings panel.
		/// </summary>
		public Button ButtonClose{
			get { return this.cameraSetting1.ButtonClose;}
		}
		#endregion

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			// SetState is checked on every parent change, including removal from a parent, and
			// live view jumps back to its first page only when it is true.
			if(this.cameraSetting1.SetState == true) {
				//ライブの１画面に戻る
				LiveDisplay2.Instance.SetFirstPage();
			}
		}

		// 使用されているすべてのリソースをクリーンアップします。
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

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.uC_BaseMenu1 = new TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu();
			this.cameraSetting1 = new CameraSettingH264();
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
			this.cameraSetting1.CameraDFFCSet = true;
			this.cameraSetting1.CameraEnableAudioH264 = false;
			this.cameraSetting1.CameraMulticast = false;
			this.cameraSetting1.CameraResolutionH264 = 2;
			this.cameraSetting1.CameraTitle = "";
			this.cameraSetting1.Location = new System.Drawing.Point(0, 30);
			this.cameraSetting1.Name = "cameraSetting1";
			this.cameraSetting1.SetState = false;
			this.cameraSetting1.Size = new System.Drawing.Size(1024, 684);
			this.cameraSetting1.TabIndex = 5;
			// 
			// UC_CameraSettingH264Display
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.cameraSetting1);
			this.Controls.Add(this.uC_BaseMenu1);
			this.Name = "UC_CameraSettingH264Display";
			this.Size = new System.Drawing.Size(1024, 718);
			this.ResumeLayout(false);

		}
		#endregion

		#region メニューの文字再取得
		public void ReloadText()
		{
			this.uC_BaseMenu1.InitializeComponentSecond();
			this.cameraSetting1.ReloadText();
		}
		#endregion

		#region 再描画
		/// <summary>
		/// Does the same as ReloadText, then also calls Reload on the settings panel once its text
		/// has been reloaded.
		/// </summary>
		public void ReloadDisplay()
		{
			this.uC_BaseMenu1.InitializeComponentSecond();
			this.cameraSetting1.ReloadText();
			this.cameraSetting1.Reload();
		}

		#endregion

		#region 型違い(希望のカメラ)コントロール宣言
		public CameraSettingH264 CtrCameraSetting
		{
			get { return this.cameraSetting1; }
		}
		public TALVATO.VASW50.NetworkRecorder.UI.BaseMenu.UC_BaseMenu CtrBaseMenu
		{
			get { return this.uC_BaseMenu1; }
		}
		#endregion
	}
}
