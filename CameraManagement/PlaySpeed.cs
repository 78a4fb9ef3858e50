/*
 * Lists playback speeds from x1p20 at 0 up to x100 at 10, with x05s at 11; the Multiple_ names and
 * the others alias these values.
 */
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
		x05s,
		Multiple_1_20 = x1p20,
		Multiple_1_10 = x1p10,
		Multiple_1_5 = x1p5,
		Multiple_1_2 = x1p2,
		Normal = x1,
		Multiple_2 = x2,
		Multiple_5 = x5,
		Multiple_10 = x10,
		Multiple_20 = x20,
		Multiple_50 = x50,
		Multiple_100 = x100,
		Half_Sec = x05s,
		X1 = x1,
		X3 = x2
	}
}
