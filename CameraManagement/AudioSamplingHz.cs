/*
 * Lists sampling rates indexed 0 to 6; Hz8K, F16K and AUDIO_SAMPLING_16K alias existing entries.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AudioSamplingHz
	/// </summary>
	public enum AudioSamplingHz
	{
		Hz8000,
		Hz12000,
		Hz16000,
		Hz24000,
		Hz32000,
		Hz44100,
		Hz48000,
		Hz8K = Hz8000,
		F16K = Hz16000,
		AUDIO_SAMPLING_16K = Hz16000
	}
}
