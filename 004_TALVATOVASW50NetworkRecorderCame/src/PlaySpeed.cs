namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	public enum PlaySpeed
	{
		x1p20,
		x1p10,
		x1p5,
		x1p2,
		x1,
		x2,
		x5,
		x10,
		x20,
		x50,
		x100,
		x05s
	}
}
