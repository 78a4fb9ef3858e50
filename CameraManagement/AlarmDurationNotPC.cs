/*
 * Lists NotPC alarm duration choices; NotPC_Default is -1, so NotPC_0_100 is 0 and NotPC_50_50 is
 * 5.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// NotPC
	public enum AlarmDurationNotPC
	{
		NotPC_Default = -1,
		NotPC_0_100,
		NotPC_10_90,
		NotPC_20_80,
		NotPC_30_70,
		NotPC_40_60,
		NotPC_50_50

	}
}
