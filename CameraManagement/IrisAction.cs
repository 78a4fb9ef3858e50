/*
 * Lists iris actions; IrisPlus equals Open at 0 and IrisMinus equals Close at 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// IrisAction
	/// </summary>
	public enum IrisAction
	{
		Open = 0,
		Close = 1,
		IrisPlus = Open,
		IrisMinus = Close
	}
}
