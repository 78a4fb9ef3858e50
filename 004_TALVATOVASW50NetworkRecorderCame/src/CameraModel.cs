using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// CameraModel
	/// </summary>
	public enum CameraModel
	{
		NonLoad		= 0,
		PanFocus	= 1,
		PTZ			= 2,
        PTZx30      = 3,
        PTZx36      = 4,
        ZOOMx30     = 5,
        ZOOMx36     = 6,
        VCC_HD4000  = 7,
        NoPTZ       = 8,
        VCC_HD2500  = 9
	}
}
