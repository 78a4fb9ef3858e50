namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AutoAction
	/// </summary>
	public enum AutoAction
	{
		OFF,
		PAN,
		SEQUENCE,
		TOUR
	}
}
