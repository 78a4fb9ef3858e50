/*
 * Lists NTSC live resolutions 0 to 6; the DFFC entries at 5 and 6 repeat the sizes at 3 and 4.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// LiveResolutionNTSC
	/// </summary>
	public enum LiveResolutionNTSC
	{
		Resolution_180x120   = 0,
		Resolution_360x240   = 1,
		Resolution_720x240   = 2,
		Resolution_640x480   = 3,
		Resolution_720x480   = 4,
		Resolution_640x480DFFC = 5,
		Resolution_720x480DFFC = 6
	}
}
