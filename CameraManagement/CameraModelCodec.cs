/*
 * Lists codec capabilities; JPEGONLY and UNDEFINED both alias Jpeg at 0, so a zero value reads as
 * Jpeg.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// CameraModelCodec
	/// </summary>
	public enum CameraModelCodec
	{
        Jpeg = 0,
        JpegAndH264 = 1,
        H264 = 2,
        JPEGONLY = Jpeg,
        UNDEFINED = Jpeg,
        MPEG4 = 3,
        JPEG2000 = 4,
        CODEC = 5,
        OVERSEAS_CODEC = 6
	}
}
