/*
 * Tags each uploaded image in one byte; Normal, PreAlarm, PostAlarm and StackAlarm take 0, 1, 2
 * and 4, and the other states take 100 to 108, with 102 unassigned.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// カメラが画像をアップロードする際に付加される識別情報です。
	/// </summary>
	public enum ImageType : byte
	{
		Normal = 0x00,
		PreAlarm = 0x01,
		PostAlarm = 0x02,
		StackAlarm = 0x04,
		Disabled = 100,
		CommunicationError = 101,
		NoDATA = 103,
		Paused = 104,
		TimeUpdate = 105,
		BlueScreen = 106,
		Polling = 107,
		/// <summary>
		/// Many aliases share values; Video through AlarmJpegList all equal PostAlarm, so a stored
		/// byte cannot tell them apart.
		/// </summary>
		Jpeg = Normal,
		Live = Normal,
		Video = PostAlarm,
		Avi = PostAlarm,
		Alarm = PostAlarm,
		ALARM = PostAlarm,
		AlarmJpeg = PostAlarm,
		AlarmJpegList = PostAlarm,
		REC = PreAlarm,
		CommErr = CommunicationError,
		PC2_VIDEO_ONLY = Polling,
		NoSignal = NoDATA,
		MP3 = 108
	}
}
