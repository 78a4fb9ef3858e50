/*
 * Lists audio sample bit depths; B16 and AUDIO_BITNUM_16BIT are aliases of Bit16, value 1.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	public enum AudioBitNum
	{
		Bit8=0,
		Bit16=1,
		B16 = Bit16,
		AUDIO_BITNUM_16BIT = Bit16
	}
}
