/*
 * Lists NotPC NTSC frame rates; 0fps is -1, so 1fps is 0 and 30fps is 6.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RateNotPC_NTSC
	/// </summary>
	public enum RateNotPC_NTSC
	{
		NTSC_0fps	= -1,
		NTSC_1fps	= 0,
		NTSC_2fps	= 1,
		NTSC_3fps	= 2,
		NTSC_5fps	= 3,
		NTSC_10fps	= 4,
		NTSC_15fps	= 5,
		NTSC_30fps	= 6,
	}
}
