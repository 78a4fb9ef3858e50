/*
 * Lists PAL live resolutions 0 to 6, each index matching the NTSC enum's slot; the DFFC entries
 * reuse the sizes at 3 and 4.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// LiveResolutionPAL
	/// </summary>
	public enum LiveResolutionPAL
	{
		Resolution_180x143      = 0,
		Resolution_360x286      = 1,
		Resolution_720x286      = 2,
		Resolution_640x480      = 3,
		Resolution_720x572      = 4,
		Resolution_640x480DFFC = 5,
		Resolution_720x572DFFC = 6
    }
}
