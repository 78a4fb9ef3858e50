namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// CameraModelCodec
	/// </summary>
	public enum CameraModelCodec
	{
        Jpeg = 0,
        JpegAndH264 = 1,
        H264 = 2
	}
}
