namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// EventType
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// The only member is 1, so default(EventType) is 0, a value with no name.
		/// </summary>
		Wm_Paint= 1
	}
}
