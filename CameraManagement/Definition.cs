/*
 * Lists definitions: SD is 0, HD 1, then D1, D2 and VGA at 2 to 4.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Definitionの概要説明です。
	/// </summary>
	public enum Definition
	{
		SD,
		HD,
		D1 = 2,
		D2 = 3,
		VGA = 4
	}
}
