using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// 選択ビューポートの変更通知
	/// </summary>
	public delegate void SelectedViewportChangeEventHandler(object sender, SelectedViewportChangeEventArgs e);

	/// <summary>
	/// 表示時刻の更新通知（UI スレッドで通知される）
	/// </summary>
	public delegate void PlaybackTimeUpdateEventHandler(Viewport viewport, PlaybackTimeUpdateEventArgs e);

	/// <summary>
	/// ビューポートのメニューからカメラコントローラを開く要求
	/// </summary>
	public delegate void OpenCameraControllerEventHandler(object sender, EventArgs e);

	/// <summary>
	/// ビューポートのメニューから再生／録画コントローラを開く要求
	/// </summary>
	public delegate void OpenPlayRecControllerEventHandler(object sender, EventArgs e);
}
