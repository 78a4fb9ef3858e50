/*
 * Lists audio transport choices; UNDEFINED aliases ModelAudio_UDP, so zero reads as UDP.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// ModelAudioProtocol
	/// </summary>
	public enum ModelAudioProtocol
	{
		ModelAudio_UDP			= 0,
		ModelAudio_HTTP			= 1,
		UNDEFINED = ModelAudio_UDP
	}
}
