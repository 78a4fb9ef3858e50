/*
 * Lists NTSC H.264 live resolutions by index 0 to 4; the Ex3 and Ex4 names carry no size.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// LiveResolutionH264NTSC
	/// </summary>
	public enum LiveResolutionH264NTSC
	{
		ResolutionH264_176x144	= 0,
		ResolutionH264_352x240	= 1,
		ResolutionH264_720x480	= 2,
		ResolutionH264_Ex3		= 3,
		ResolutionH264_Ex4		= 4
	}
}
