/*
 * Lists PC alarm duration choices; PC_Default is -1, so PC_5s is 0 and the last member, PC_CC, is
 * 11.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// PC
	public enum AlarmDurationPC
	{
		PC_Default = -1,
		PC_5s,
		PC_10s,
		PC_20s,
		PC_40s,
		PC_1m,
		PC_2m,
		PC_3m,
		PC_4m,
		PC_5m,
		PC_10m,
		PC_15m,
		PC_CC
	}

}
