/*
 * Has only two distinct values: NormalOnly is 0, and AddPTZStatus, also named Enabled, On or
 * HasAttached, is 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// CameraJpegFooterStatus
	/// </summary>
	public enum CameraJpegFooterStatus
	{
		NormalOnly,
		AddPTZStatus,
		UNDEFINED = NormalOnly,
		Enabled = AddPTZStatus,
		On = AddPTZStatus,
		HasAttached = AddPTZStatus
	}
}
