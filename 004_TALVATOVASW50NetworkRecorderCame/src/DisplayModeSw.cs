namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	public enum DisplayModeSw
	{
		HD,
		Standard,
        JpegOnly,
        H264Only
	}
}
