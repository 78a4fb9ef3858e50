/*
 * Read-only dialog that shows one camera's settings as text. The parameterless constructor calls
 * InitializeComponent. The cameraId constructor chains to it and then fills every lbl_v* label
 * from ApplicationData.CameraManager. SetCameraInformation is public, so it can also refill an
 * open form for another camera. Booleans are shown as ON or OFF, and enumerated settings are
 * turned into text by the matching *Value.GetString helpers.
 */
using System;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// カメラ情報の表示画面（lbl_v* に選択カメラの設定値を表示する）
	/// </summary>
	public partial class InformationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbl_vDisplayMode;
		private System.Windows.Forms.Label lbl_DisplayMode;
		private System.Windows.Forms.Label lbl_vDFFC;
		private System.Windows.Forms.Label lbl_DFFC;
		private System.Windows.Forms.Label lbl_vH264MultiPort;
		private System.Windows.Forms.Label lbl_H264MultiPort;
		private System.Windows.Forms.Label lbl_vH264MultiAddress;
		private System.Windows.Forms.Label lbl_H264MultiAddress;
		private System.Windows.Forms.Label lbl_vH264Multi;
		private System.Windows.Forms.Label lbl_H264Multi;
		private System.Windows.Forms.Label lbl_vH264UniPort;
		private System.Windows.Forms.Label lbl_H264UniPort;
		private System.Windows.Forms.Label lbl_vH264UniProtocol;
		private System.Windows.Forms.Label lbl_H264UniProtocol;
		private System.Windows.Forms.Label lbl_vH264Rate;
		private System.Windows.Forms.Label lbl_H264Rate;
		private System.Windows.Forms.Label lbl_vH264Quality;
		private System.Windows.Forms.Label lbl_H264Quality;
		private System.Windows.Forms.Label lbl_vH264Resolution;
		private System.Windows.Forms.Label lbl_H264Resolution;
		private System.Windows.Forms.Label lbl_LiveH264;
		private System.Windows.Forms.Label lbl_vNmlAudioPort;
		private System.Windows.Forms.Label lbl_NmlAudioPort;
		private System.Windows.Forms.Label lbl_vAlmResolution;
		private System.Windows.Forms.Label lbl_vAlmQuality;
		private System.Windows.Forms.Label lbl_vAlmRate;
		private System.Windows.Forms.Label lbl_vAlmDuration;
		private System.Windows.Forms.Label lbl_vAlmRecArea;
		private System.Windows.Forms.Label lbl_vNmlResolution;
		private System.Windows.Forms.Label lbl_vNmlQuality;
		private System.Windows.Forms.Label lbl_vNmlRate;
		private System.Windows.Forms.Label lbl_vMacAddress;
		private System.Windows.Forms.Label lbl_vSsl;
		private System.Windows.Forms.Label lbl_vProxy;
		private System.Windows.Forms.Label lbl_vPort;
		private System.Windows.Forms.Label lbl_vIpAddress;
		private System.Windows.Forms.Label lbl_vCamTitle;
		private System.Windows.Forms.Label lbl_vCamNo;
		private System.Windows.Forms.Label lbl_AlmResolution;
		private System.Windows.Forms.Label lbl_AlmQuality;
		private System.Windows.Forms.Label lbl_AlmRate;
		private System.Windows.Forms.Label lbl_AlmDuration;
		private System.Windows.Forms.Label lbl_AlmRecArea;
		private System.Windows.Forms.Label lbl_AlarmRecording;
		private System.Windows.Forms.Label lbl_NmlResolution;
		private System.Windows.Forms.Label lbl_NmlQuality;
		private System.Windows.Forms.Label lbl_NmlRate;
		private System.Windows.Forms.Label lbl_NormalRec;
		private System.Windows.Forms.Label lbl_MacAddress;
		private System.Windows.Forms.Label lbl_Ssl;
		private System.Windows.Forms.Label lbl_Proxy;
		private System.Windows.Forms.Label lbl_Port;
		private System.Windows.Forms.Label lbl_IpAddress;
		private System.Windows.Forms.Label lbl_CamTitle;
		private System.Windows.Forms.Label lbl_CamNo;

		public InformationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// カメラ cameraId（0 始まり）の設定値を表示する
		/// </summary>
		public InformationForm(int cameraId) : this()
		{
			// Runs after this(), so the labels already exist when they are filled.
			SetCameraInformation(cameraId);
		}

		public void SetCameraInformation(int cameraId)
		{
			// The caller must pass an index the manager accepts; nothing here checks the range.
			Camera camera = ApplicationData.ApplicationData.CameraManager[cameraId];
			// The number is shown 1-based with three digits: cameraId 0 shows "001" and 41 shows
			// "042".
			lbl_vCamNo.Text = (cameraId + 1).ToString("000");
			lbl_vCamTitle.Text = camera.Title;
			lbl_vIpAddress.Text = camera.Host;
			lbl_vPort.Text = camera.Port.ToString();
			lbl_vProxy.Text = OnOff(camera.ProxyEnabled);
			lbl_vSsl.Text = OnOff(camera.UseSSL);
			lbl_vMacAddress.Text = camera.PhysicalAddress;
			// The resolution text depends on the image mode as well as on the resolution value.
			lbl_vNmlResolution.Text = ResolutionValue.GetString(camera.RecordResolution, camera.ImageMode);
			lbl_vNmlQuality.Text = QualityValue.GetString(camera.RecordQuality);
			lbl_vNmlRate.Text = LiveRateValue.GetString(camera.Rate);
			lbl_vNmlAudioPort.Text = camera.AudioPort.ToString();
			lbl_vAlmResolution.Text = ResolutionValue.GetString(camera.RecordResolution, camera.ImageMode);
			// Alarm quality comes from the camera's AlarmSetting, while the alarm rate is the
			// camera's BufferRate printed as a plain number rather than through a rate helper.
			lbl_vAlmQuality.Text = QualityValue.GetString(camera.AlarmSetting.Quality);
			lbl_vAlmRate.Text = camera.BufferRate.ToString();
			lbl_vAlmDuration.Text = camera.AlarmSetting.AlarmDurationPC.ToString();
			lbl_vAlmRecArea.Text = AlarmAreaValue.GetString(camera.AlarmSetting.AlarmArea);
			// The H.264 resolution and rate texts also depend on ImageMode, while the quality uses
			// the same helper as normal recording.
			lbl_vH264Resolution.Text = ResolutionH264Value.GetString(camera.LiveResolutionH264, camera.ImageMode);
			lbl_vH264Quality.Text = QualityValue.GetString(camera.QualityH264);
			lbl_vH264Rate.Text = LiveRateH264Value.GetString(camera.RateH264, camera.ImageMode);
			// The unicast protocol is printed with its own ToString, not through a text helper.
			lbl_vH264UniProtocol.Text = camera.RtpSetH264.ToString();
			lbl_vH264UniPort.Text = camera.UniPortH264.ToString();
			lbl_vH264Multi.Text = OnOff(camera.MultiSetH264);
			lbl_vH264MultiAddress.Text = camera.MultiAddressH264;
			lbl_vH264MultiPort.Text = camera.MultiPortH264.ToString();
			lbl_vDFFC.Text = OnOff(camera.DFFCSet);
			lbl_vDisplayMode.Text = DisplayModeSwValue.GetString(camera.DispModeSw);
		}

		private static string OnOff(bool value)
		{
			// These are fixed English strings, not texts from the resources.
			return value ? "ON" : "OFF";
		}

		private void btn_Close_Click(object sender, EventArgs e)
		{
			// Only closes the form; this form changes no settings.
			this.Close();
		}
	}
}
