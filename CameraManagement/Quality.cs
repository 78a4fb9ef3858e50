/*
 * Lists quality levels 0 to 5; Middle aliases Enhanced and BitrateCBR aliases Bitrate.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Quality
	/// </summary>
	public enum Quality
	{
		Basic			= 0,
		Normal			= 1,
		Enhanced		= 2,
		Fine			= 3,
		SuperFine		= 4,
		Bitrate			= 5,
		Middle = Enhanced,
		BitrateCBR = Bitrate
	}
}
