/*
 * Lists the results a connection check can report.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// ConnectionCheck の結果の enum です。
	/// </summary>
	public enum ConnectionStatus
	{
		CONNECTION_OK=0,
		PASSWORD_ERROR=1,
		CONNECTION_ERROR=2,
		/// <summary>
		/// Success, NoError, OK, Connected, CONNECTION_SUCCEESS and Normal all equal 0, so each
		/// compares equal to CONNECTION_OK.
		/// </summary>
		Success = CONNECTION_OK,
		NoError = CONNECTION_OK,
		OK = CONNECTION_OK,
		Connected = CONNECTION_OK,
		CONNECTION_SUCCEESS = CONNECTION_OK,
		Normal = CONNECTION_OK,
		NotConnected = CONNECTION_OK,
		/// <summary>
		/// NONE and Disconnected take 3 and 4, beyond the three check results.
		/// </summary>
		NONE = 3,
		Disconnected = 4
	}
}
