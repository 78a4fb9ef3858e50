/*
 * Lists NotPC PAL frame rates; 0fps is -1, so 1fps is 0 and 25fps is 6.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RateNotPC_PAL
	/// </summary>
	public enum RateNotPC_PAL
	{
		PAL_0fps	= -1,
		PAL_1fps	= 0,
		PAL_2fps	= 1,
		PAL_3fps	= 2,
		PAL_5fps	= 3,
		PAL_8fps	= 4,
		PAL_12_5fps	= 5,
		PAL_25fps	= 6,
	}
}
