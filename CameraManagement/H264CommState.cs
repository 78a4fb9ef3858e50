/*
 * Lists H.264 link states from NotInitialize at 0 to StopUdpMulticast at 8; Archive aliases Live,
 * and None is -1.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// H264CommState
	/// </summary>
	public enum H264CommState
	{
		NotInitialize, 
		StartUp, 
		SetUp, 
		Live, 
		Still, 
		Disable,
        StopUdpUnicast,
        StopHTTP,
        StopUdpMulticast,
		Archive = Live,
		None = -1
	}
}
