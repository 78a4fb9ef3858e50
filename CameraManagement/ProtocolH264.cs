/*
 * Lists H.264 transports: UdpUnicast is 0 and Http is 1, with extra names for 0.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// ProtocolH264
	/// </summary>
	public enum ProtocolH264
	{
		UdpUnicast = 0, 
		Http = 1,
		Udp = UdpUnicast,
		Tcp = UdpUnicast
	}
}
