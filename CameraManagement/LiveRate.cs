/*
 * Defines two rate enums: LiveRate steps from LiveRate_MAX at 0 to LiveRate_1h at 18, and
 * LiveRateH264 has four entries indexed from 0.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// LiveRate
	/// </summary>
	public enum LiveRate
	{
		LiveRate_MAX		= 0,
		LiveRate_point5s	= 1,
		LiveRate_1s			= 2,
		LiveRate_2s			= 3,
		LiveRate_3s			= 4,
		LiveRate_5s			= 5,
		LiveRate_10s		= 6,
		LiveRate_15s		= 7,
		LiveRate_20s		= 8,
		LiveRate_30s		= 9,
		LiveRate_1m			= 10,
		LiveRate_2m			= 11,
		LiveRate_3m			= 12,
		LiveRate_5m			= 13,
		LiveRate_10m		= 14,
		LiveRate_15m		= 15,
		LiveRate_20m		= 16,
		LiveRate_30m		= 17,
		LiveRate_1h			= 18,
		/// <summary>
		/// Rate00 and Rate10fps both alias LiveRate_MAX at 0, Rate1_2 aliases LiveRate_point5s at
		/// 1, and Rate10 aliases LiveRate_10s at 6.
		/// </summary>
		Rate00 = LiveRate_MAX,
		Rate10fps = LiveRate_MAX,
		Rate1_2 = LiveRate_point5s,
		LiveRate_4s = LiveRate_3s,
		Rate10 = LiveRate_10s
	}

	/// <summary>
	/// LiveRateH264
	/// </summary>
	public enum LiveRateH264
	{
		LiveRateH264_N5ips_P5ips	= 0,
		LiveRateH264_N10ips_P10ips	= 1,
		LiveRateH264_N15ips_P15ips	= 2,
		LiveRateH264_N30ips_P25ips	= 3,
		/// <summary>
		/// Rate10fpsH264 aliases the 10 ips entry, value 1.
		/// </summary>
		Rate10fpsH264 = LiveRateH264_N10ips_P10ips
	}
}
