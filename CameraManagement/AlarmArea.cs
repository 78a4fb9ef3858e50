/*
 * Lists alarm area choices, counted up from PC at 0, with Off at -1.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D; 
using System.Security.Cryptography;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// AlarmArea 的摘要说明。
	/// </summary>
	public enum AlarmArea
	{
		PC,
		HalfMB,
		OneMB,
		TwoMB,
		FourMB,
		SixMB,
        /// <summary>
        /// Max and EightMB both equal 6, so SixteenMB is 7 and SD_Memory is 10.
        /// </summary>
        Max = 6,
		EightMB = 6,
		SixteenMB,
		TwentyFourMB,
		ThirtyTwoMB,
        SD_Memory,
		Overall = PC,
		ShootingArea = PC,
		Off = -1
	}
}
