/*
 * Lists automatic camera actions; the mixed-case names alias the uppercase values 1 to 3.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AutoAction
	/// </summary>
	public enum AutoAction
	{
		OFF,
		PAN,
		SEQUENCE,
		TOUR,
		Pan = PAN,
		Sequence = SEQUENCE,
		Tour = TOUR
	}
}
