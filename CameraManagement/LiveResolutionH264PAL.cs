/*
 * Lists PAL H.264 live resolutions by the same indexes as the NTSC enum, with sizes 352x288 and
 * 720x576.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// LiveResolutionH264PAL
	/// </summary>
	public enum LiveResolutionH264PAL
	{
		ResolutionH264_176x144	= 0,
		ResolutionH264_352x288	= 1,
		ResolutionH264_720x576	= 2,
		ResolutionH264_Ex3		= 3,
		ResolutionH264_Ex4		= 4
	}
}
