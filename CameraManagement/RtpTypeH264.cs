/*
 * Lists two H.264 RTP types: old protocol at 0 and over HTTP at 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RtpTypeH264
	/// </summary>
	public enum RtpTypeH264
	{
		RtpTypeH264_OldProtocol	= 0,
		RtpTypeH264_OverHTTP	= 1
	}
}
