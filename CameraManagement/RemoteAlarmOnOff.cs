/*
 * Lists remote alarm states: OFF is 0 and ON is 1, with mixed-case aliases.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// RemoteAlarmOnOff
	/// </summary>
	public enum RemoteAlarmOnOff
	{
		OFF = 0,
		ON = 1,
		Off = OFF,
		On = ON
	}
}
