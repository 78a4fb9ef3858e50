/*
 * Lists PC NTSC rates from 0fps at -1 to NTSC_Max at 3, aliased _30.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RatePC_NTSC
	/// </summary>
	public enum RatePC_NTSC
	{
		NTSC_0fps	= -1,
		NTSC_1fps	= 0,
		NTSC_2fps	= 1,
		NTSC_3fps	= 2,
		NTSC_Max	= 3,
		_30 = NTSC_Max
	}
}
