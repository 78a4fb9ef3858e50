/*
 * Lists audio codec modes with fixed values from 0 to 7, one per codec.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AudioCodecMode
	/// </summary>
	public enum AudioCodecMode
	{
		LPCM = 0,
		MP3 = 1,
		AAC_CBR = 2,
		AAC_VBR = 3,
		WMA = 4,
		MPEG4 = 5,
		G711 = 6,
		G726 = 7
	}
}
