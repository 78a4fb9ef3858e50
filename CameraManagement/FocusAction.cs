/*
 * Lists focus actions 0 to 3; AutoFocus and FocusFar alias Auto and Far.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// FocusAction
	/// </summary>
	public enum FocusAction
	{
		Near = 0,
		Far = 1,
		OnePushAF = 2,
		Auto = 3,
		AutoFocus = Auto,
		FocusFar = Far
	}
}
