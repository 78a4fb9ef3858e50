/*
 * Lists main body switch values: NoUse is 0 and Use is 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// MainBodySw
	/// </summary>
	public enum MainBodySw
	{
        NoUse = 0,
		Use = 1,
        Malfunction = NoUse
	}
}
