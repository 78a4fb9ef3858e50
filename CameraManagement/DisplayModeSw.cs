/*
 * Lists display mode switches; DisplayMode_1_1Only is pinned at 4, so the later members run 5
 * through 10.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	public enum DisplayModeSw
	{
		HD,
		Standard,
        JpegOnly,
        H264Only,
		DisplayMode_1_1Only = 4,
		DisplayMode_16_9Only,
		DisplayMode_4_3Only,
		DisplayModeNULL,
		QVGA,
		QVGA_TITLE,
		SQVGA_TITLE
	}
}
