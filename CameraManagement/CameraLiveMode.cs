/*
 * Lists live stream modes; Live and HTTP alias Jpeg at 0, and OFF is 3.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// CameraLiveMode
	/// </summary>
	public enum CameraLiveMode
	{
        Jpeg=0,
        H264Unicast=1,
        H264Multicast=2,
        Live = Jpeg,
        HTTP = Jpeg,
        OFF = 3
	}
}
