/*
 * Lists H.264 protocol types: old protocol 0, RTP protocol 1 aliased RTP, Multicast 2.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RtpProtocolType
	/// </summary>
	public enum RtpProtocolType
	{
		H264_OldProtocol	= 0,
		H264_RtpProtocol	= 1,
		RTP = H264_RtpProtocol,
		Multicast = 2
	}
}
