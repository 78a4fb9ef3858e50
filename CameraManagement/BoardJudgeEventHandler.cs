using System;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AudioSetting の変化を外部に伝えるためのイベントを提供するデリゲート
	/// </summary>
	public delegate void BoardJudgeEventHandler(bool bAudio,Int32 cameraID);
}
