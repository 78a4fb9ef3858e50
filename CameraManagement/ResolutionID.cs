namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// JPEG ライブ解像度の番号（ResolutionValue の並び：NTSC=Panorama, PAL=CIF）
	/// </summary>
	public enum ResolutionID
	{
		Panorama_QVGA = 0,			// 180 x 120
		Panorama_VGA = 1,			// 360 x 240
		Panorama_MEGA_H = 2,		// 720 x 240
		Panorama_MEGA_CIF = 3,		// 640 x 480
		Panorama_MEGA_V = 4,		// 720 x 480
		Panorama_MEGA_428x240 = 5,	// 640 x 480DFFC
		Panorama_MEGA_T = 6,		// 720 x 480DFFC
		CIF_QVGA = 0,				// 180 x 143
		CIF_VGA = 1,				// 360 x 286
		CIF_MEGA_H = 2,				// 720 x 286
		CIF_MEGA_CIF = 3,			// 640 x 480
		CIF_MEGA_V = 4,				// 720 x 572
		CIF_MEGA_428x240 = 5,		// 640 x 480DFFC
		CIF_MEGA_T = 6				// 720 x 572DFFC
	}

	/// <summary>
	/// H.264 ライブ解像度の番号（ResolutionH264Value の並び）
	/// </summary>
	public enum ResolutionH264ID
	{
		H264_QVGA = 0,				// 176 x 144 (NTSC)
		H264_CIF = 0,				// 176 x 144 (PAL)
		H264_VGA = 1,				// 352 x 240 / 352 x 288
		H264_HD = 2					// 720 x 480 / 720 x 576
	}

	/// <summary>
	/// 画像モード（ImageMode と同じ値：Panorama = NTSC）
	/// </summary>
	public enum ImageTypeHTTP
	{
		Panorama = ImageMode.NTSC
	}
}
