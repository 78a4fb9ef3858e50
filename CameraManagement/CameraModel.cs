/*
 * Lists camera models with explicit values, so reordering entries does not change the number each
 * model maps to.
 */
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
		/// <summary>
		/// 0 means NonLoad, which is also what an unassigned enum field holds, since C#
		/// zero-initializes enums.
		/// </summary>
		NonLoad		= 0,
		PanFocus	= 1,
		PTZ			= 2,
        PTZx30      = 3,
        PTZx36      = 4,
        ZOOMx30     = 5,
        ZOOMx36     = 6,
        VCC_HD4000  = 7,
        NoPTZ       = 8,
        VCC_HD2500  = 9,
		/// <summary>
		/// UNDEFINED aliases NonLoad at 0, while Unknown at 10 is a separate value.
		/// </summary>
		UNDEFINED = NonLoad,
		Unknown = 10,
		ADMRE1 = 11,
		ADMRE2 = 12,
		TZORE10 = 13,
		TZORE11 = 14,
		TZORD10 = 15,
		TZORD11 = 16,
		TZORD20 = 17,
		TZOR20 = 18,
		TZOR11 = 19,
		TPA_BD500E = 20,
		HD1200 = 21,
		CL500 = 22,
		TCB_S300 = 23,
		DN1000 = 24,
		TCB_H3 = 25,
		TPD_110V = 26,
		Sharp_PT211 = 27,
		Sharp_PT311 = 28,
		Panasonic_326S = 29,
		Panasonic_638 = 30,
		Panasonic_xNVA1 = 31,
		Panasonic_326 = 32,
		/// <summary>
		/// Other is 33 and sits among the model entries; values continue up to CI131C at 54.
		/// </summary>
		Other = 33,
		sncrz30n = 34,
		scbgm42n = 35,
		kmdh10c = 36,
		kmdh10c1 = 37,
		sncd6 = 38,
		sncyr600 = 39,
		VCC4586P2 = 40,
		VCCM4586P2 = 41,
		VCC4897 = 42,
		VCC4897P2 = 43,
		VCCM4897 = 44,
		VCCM4897P2 = 45,
		VCC60ADR = 46,
		VMC6300R = 47,
		HSN_WX = 48,
		HSN_WXF = 49,
		NSC_D100L = 50,
		NSC_EPTZ25N = 51,
		SNC_RZ25N = 52,
		SNC_CH120 = 53,
		CI131C = 54
	}
}
