using System;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AlarmSetting の変化を外部に伝えるためのイベントを提供するデリゲート
	/// </summary>
	public delegate void AlarmSettingUpdateEventHandler(Int32 cameraID);
}
