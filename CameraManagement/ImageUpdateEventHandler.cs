namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Camera の Live の変化を外部に伝えるためのイベントを提供するデリゲート
	/// </summary>
	public delegate void ImageUpdateEventHandler(Camera sender, ImageUpdateEventArgs e);
}
