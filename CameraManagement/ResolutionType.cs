/*
 * Lists resolution types: the 720p and 1080p entries at 0 and 1, _16_9type at 2, EXTERNAL at 3.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// ResolutionType
	/// </summary>
	public enum ResolutionType
	{
		H264Jpeg_1280_720p,
		H264Jpeg_1920_1080p,
		_16_9type = 2,
		EXTERNAL = 3
	}
}
