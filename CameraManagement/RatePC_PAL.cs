/*
 * Lists PC PAL rates from 0fps at -1 to PAL_Max at 3, aliased _25.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RatePC_PAL
	/// </summary>
	public enum RatePC_PAL
	{
		PAL_0fps	= -1,
		PAL_1fps	= 0,
		PAL_2fps	= 1,
		PAL_3fps	= 2,
		PAL_Max	= 3,
		_25 = PAL_Max
	}
}
