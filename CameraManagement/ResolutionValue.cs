/*
 * Turns a resolution combo box index r into a display string, a width or a height. The table is
 * chosen by definition (HD or not), display mode, codec and signal format. The string, width and
 * height tables of one family are parallel, so the same r must be passed to all three lookups with
 * the same arguments. The families differ in length (4, 5 or 7 entries), and nothing checks r, so
 * an index valid in one family can throw IndexOutOfRangeException in another. Every non-NTSC
 * signal mode is treated as PAL.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    //--------------------------------------------------------------------------------
    //  画像解像度クラス
    //--------------------------------------------------------------------------------
    public class ResolutionValue
    {

        #region 解像度の選択リストで使用するリソース
        /// <summary>
        ///解像度の選択リストに表示する文字列値(NTSC)
        /// </summary>
        static readonly string[] astrNTSCValue ={
			"180 x 120",				// Low
			"360 x 240",				// StandardH
			"720 x 240",				// StandardD
			"640 x 480",				// WideH
			"720 x 480",				// WideD
			"640 x 480DFFC",			// Dual
			"720 x 480DFFC"				// Triple
		}; 
        /// <summary>
        ///解像度の選択リストに表示する文字列値(PAL)
        /// </summary>
        static readonly string[] astrPALValue ={
			"180 x 143",				// Low
			"360 x 286",				// StandardH
			"720 x 286",				// StandardD
			"640 x 480",				// WideH
			"720 x 572",				// WideD
			"640 x 480DFFC",			// Dual
			"720 x 572DFFC"				// Triple
		}; 
        /// <summary>
        ///解像度の選択リストに表示する文字列値(NTSC JPEG&H264)
        /// </summary>
        static readonly string[] astrNTSCValueJpegAndH264 ={
			"176 x 120",				// Low
			"360 x 240",				// StandardH
			"720 x 240",				// StandardD
			"640 x 480",				// WideH
			"720 x 480"					// WideD
		}; 

        /// <summary>
        ///解像度の選択リストに表示する文字列値(PAL JPEG&H264)
        /// </summary>
        static readonly string[] astrPALValueJpegAndH264 ={
			"176 x 144",				// Low
			"360 x 288",				// StandardH
			"720 x 288",				// StandardD
			"640 x 480",				// WideH
			"720 x 576"					// WideD
		}; 

        /// <summary>
        ///解像度の選択リストに表示する文字列値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly string[] astrValueHDJpeg ={
			"640 x 360",
			"1024 x 576",
			"1280 x 720",
			"1920 x 1080"
		};

        /// <summary>
        ///解像度の選択リストに表示する文字列値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly string[] astrValueStandardJpeg ={
			"320 x 240",
			"640 x 480",
			"800 x 600",
			"1024 x 768"
		};

        /// <summary>
        ///解像度の選択リストに表示する文字列値（Jpegのみ対応カメラ）
        /// </summary>
        static readonly string[] astrValueJpegOnly ={
			"320 x 240",
			"640 x 480",
			"800 x 600",
			"1024 x 768",
			"1280 x 960",
			"1600 x 1200",
			"2288 x 1712"
		};

        /// <summary>
        ///解像度の選択リストの横画素数値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueWidthHDJpegEx =
		{
			640,
			1024,
			1280,
			1920
		};

        /// <summary>
        ///解像度の選択リストの横画素数値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly int[] anValueWidthStandardJpegEx =
		{
			320,
			640,
			800,
			1024,
			1280,
			1600,
			2288
		};

        #region 解像度の選択リストで使用するリソース(HD対応カメラ用-需要があるのか不明)
        /// <summary>
        ///解像度の選択リストの横画素数値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueWidthHDJpeg =
		{
			640,
			1024,
			1280,
			1920
		};

        /// <summary>
        ///解像度の選択リストの横画素数値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly int[] anValueWidthStandardJpeg =
		{
			320,
			640,
			800,
			1024
		};

        /// <summary>
        ///解像度の選択リストの横画素数値(Jpegのみ対応カメラ)
        /// </summary>
        static readonly int[] anValueWidthJpegOnly =
		{
			320,
			640,
			800,
			1024,
			1280,
			1600,
			2288
		};
        #endregion

        /// <summary>
        ///解像度の選択リストの横画素数値(NTSC)
        /// </summary>
        static readonly int[] anValueWidthNTSC =
		{
			180,
			360,
			720,
			640,
			720,
			640,
			720
		};

        /// <summary>
        ///解像度の選択リストの横画素数値(PAL)
        /// </summary>
        static readonly int[] anValueWidthPAL =
		{
			180,
			360,
			720,
			640,
			720,
			640,
			720
		};

        /// <summary>
        ///解像度の選択リストの横画素数値(NTSC JPEG&H264)
        /// </summary>
        static readonly int[] anValueWidthNTSCJpegAndH264 =
		{
			176,
			360,
			720,
			640,
			720
		};

        /// <summary>
        ///解像度の選択リストの横画素数値(PAL JPEG&H264)
        /// </summary>
        static readonly int[] anValueWidthPALJpegAndH264 =
		{
			176,
			360,
			720,
			640,
			720
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightHDJpegEx =
		{
			360,
			576,
			720,
			1080
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly int[] anValueHeightStandardJpegEx =
		{
			240,
			480,
			600,
			768,
			960,
			1200,
			1712
		};

        #region 解像度の選択リストで使用するリソース(HD対応カメラ用-需要があるのか不明)
        /// <summary>
        ///解像度の選択リストの縦画素数値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightHDJpeg =
		{
			360,
			576,
			720,
			1080
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly int[] anValueHeightStandardJpeg =
		{
			240,
			480,
			600,
			768
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値（Jpegのみ対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightJpegOnly =
		{
			240,
			480,
			600,
			768,
			960,
			1200,
			1712
		};
        #endregion

        /// <summary>
        ///解像度の選択リストの縦画素数値(NTSC)
        /// </summary>
        static readonly int[] anValueHeightNTSC =
		{
			120,
			240,
			240,
			480,
			480,
			480,
			480
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値(PAL)
        /// </summary>
        static readonly int[] anValueHeightPAL =
		{
			143,
			286,
			286,
			480,
			572,
			480,
			572
		};
        /// <summary>
        ///解像度の選択リストの縦画素数値(NTSC JPEG&H264)
        /// </summary>
        static readonly int[] anValueHeightNTSCJpegAndH264 =
		{
			120,
			240,
			240,
			480,
			480
		};
        /// <summary>
        ///解像度の選択リストの縦画素数値(PAL JPEG&H264)
        /// </summary>
        static readonly int[] anValueHeightPALJpegAndH264 =
		{
			144,
			288,
			288,
			480,
			576
		};

        #endregion

        #region HD対応カメラ用（consider VCC-HD2000in1280）
        /// <summary>
        ///解像度の選択リストに表示する文字列値（Jpegハイビジョン対応カメラ）
        /// </summary>
        static readonly string[] astrValueHDJpegEx ={
			"640 x 360",
			"1024 x 576",
			"1280 x 720",
			"1920 x 1080"
		};

        /// <summary>
        ///解像度の選択リストに表示する文字列値（標準解像度Jpegカメラ）
        /// </summary>
        static readonly string[] astrValueStandardJpegEx ={
			"320 x 240",
			"640 x 480",
			"800 x 600",
			"1024 x 768",
			"1280 x 960",
			"1600 x 1200",
			"2288 x 1712"
		};
        #endregion

        /// <summary>
        /// 解像度の値から文字列値を取得（ハイビジョン対応の為カメラを選択する。）
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param name="def">カメラタイプ</param>
        /// <param name="dispmodesw">カメラタイプ</param>
        /// <returns></returns>
        public static string GetString(int r, Definition def, DisplayModeSw dispmodesw)
        {
            // Only HD definition together with the HD display mode gives the 4-entry HD list.
            // Every other combination, including non-HD definitions, falls through to the 7-entry
            // standard list.
            if(def==Definition.HD)
            {
                // Example: r = 2 gives "1280 x 720" here, but "800 x 600" from the fallback below.
                if(dispmodesw==DisplayModeSw.HD)
                    return astrValueHDJpegEx[r];
            }
            // These strings line up with the width and height tables used when m is 9 and the
            // definition is HD.
            return astrValueStandardJpegEx[r];        
        }
        /// <summary>
        ///解像度の値から文字列値を取得（Jpegのみ対応５．０相当対応カメラ為トライブル５．０のみ対応カメラとの互換性はない。）
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">カメラ画像モード</param>
        /// <param name="codec">コーデック</param>
        /// <param name="def">解像度定義</param>
        /// <param name="dispmodesw">解像度モ―ド</param>
        /// <returns></returns>
        public static string GetString(int r,ImageMode im,CameraModelCodec codec, Definition def, DisplayModeSw dispmodesw)
        {
            // In the HD branch only JpegOnly mode has 7 entries, so r from 4 to 6 works there but
            // throws in the HD and standard modes, which have 4 entries each.
            if (def == Definition.HD)
            {
                // These HD strings pair with the width and height tables used when m is not 9.
                if (dispmodesw == DisplayModeSw.HD)
                    return astrValueHDJpeg[r];
                else if (dispmodesw == DisplayModeSw.JpegOnly)
                    return astrValueJpegOnly[r];
                else 
                    return astrValueStandardJpeg[r];
            }
            else if (codec == CameraModelCodec.JpegAndH264)
            {
                // A JpegAndH264 codec uses the 5-entry lists, whose smallest sizes are "176 x 120"
                // for NTSC and "176 x 144" for PAL, not 180 wide.
                if (im == ImageMode.NTSC)
                    return astrNTSCValueJpegAndH264[r];
                else
                    return astrPALValueJpegAndH264[r];
            }
            else
            {
                // The 7-entry lists add two DFFC entries at indexes 5 and 6. Their width and
                // height tables hold only the plain numbers, such as 640 and 480.
                if (im == ImageMode.NTSC)
                    return astrNTSCValue[r];
                else
                    return astrPALValue[r];
            }
        }
        /// <summary>
        /// 解像度の値から文字列値を取得
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param alname="im">カメラ画像モード</param>
        /// <returns></returns>
        public static string GetString(int r,ImageMode im,CameraModelCodec codec)
        {
            // Same choice as the non-HD part of the five-argument overload. Definition and display
            // mode are not checked, so an HD camera also gets these lists.
            if (codec == CameraModelCodec.JpegAndH264)
            {
                // Example: r = 2 for PAL gives "720 x 288", and the matching height table gives
                // 288.
                if (im == ImageMode.NTSC)
                    return astrNTSCValueJpegAndH264[r];
                else
                    return astrPALValueJpegAndH264[r];
            }
            else
            {
                // Entries 0 to 4 differ from the JpegAndH264 lists only at index 0 (and at index 2
                // and 4 for PAL).
                if (im == ImageMode.NTSC)
                    return astrNTSCValue[r];
                else
                    return astrPALValue[r];
            }
        }
        /// <summary>
        /// 解像度の値から文字列値を取得
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param alname="im">カメラ画像モード</param>
        /// <returns></returns>
        public static string GetString(int r, ImageMode im)
        {
            // Ignores the codec and always uses the 7-entry lists; r = 0 gives "180 x 120" for
            // NTSC even on a JpegAndH264 camera.
            if (im == ImageMode.NTSC)
                return astrNTSCValue[r];
            else
                return astrPALValue[r];  
        }
        /// <summary>
        /// 解像度の値から横画素数を取得
        /// </summary>
        /// <param name="m">サービススタンダート</param>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">画像信号方式</param>
        /// <param name="codec">カメラ形式（SD-JpegのみorSD-Jpeg&H.264）</param>
        /// <param name="def">カメラ形式（SD or HD）</param>
        /// <param name="dispmodesw">画角モード（Standard or HD or JpegOnly）</param>
        /// <returns></returns>
        public static int GetValueWidth(int m, int r, ImageMode im, CameraModelCodec codec, Definition def, DisplayModeSw dispmodesw)
        {
            // The branch order matches the height lookup, so calling both with the same arguments
            // gives one width/height pair from the same family.
            if (def == Definition.HD)
            { 
                // When m is 9 the extended tables are used, and they mirror the three-argument
                // GetString; any other m uses the tables behind the five-argument GetString.
                if (m == 9)
                {
                    // When m is 9, JpegOnly and standard modes both use the 7-entry extended
                    // table, so r = 6 gives 2288 here.
                    if (dispmodesw == DisplayModeSw.HD)
                        return anValueWidthHDJpegEx[r];
                    else
                        return anValueWidthStandardJpegEx[r];
                }
                else
                {
                    // When m is not 9, the HD and standard modes have only 4 entries, so r = 4
                    // throws unless the mode is JpegOnly.
                    if (dispmodesw == DisplayModeSw.HD)
                        return anValueWidthHDJpeg[r];
                    else if (dispmodesw == DisplayModeSw.JpegOnly)
                        return anValueWidthJpegOnly[r];
                    else
                        return anValueWidthStandardJpeg[r];
                }
            }
            else if (codec == CameraModelCodec.JpegAndH264)
            {
                // NTSC and PAL widths are identical here (176, 360, 720, 640, 720); only the
                // heights differ.
                if (im == ImageMode.NTSC)
                    return anValueWidthNTSCJpegAndH264[r];
                else
                    return anValueWidthPALJpegAndH264[r];

            }
            else
            {
                // The DFFC entries at indexes 5 and 6 give 640 and 720, the same as indexes 3 and
                // 4.
                if (im == ImageMode.NTSC)
                    return anValueWidthNTSC[r];
                else
                    return anValueWidthPAL[r]; 
            }
        }
        /// <summary>
        /// 解像度の値から縦画素数を取得
        /// </summary>
        /// <param name="m">サービススタンダート</param>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">画像信号方式</param>
        /// <param name="codec">カメラ形式（SD-JpegのみorSD-Jpeg&H.264）</param>
        /// <param name="def">カメラ形式（SD or HD）</param>
        /// <param name="dispmodesw">画角モード（Standard or HD or JpegOnly）</param>
        /// <returns></returns>
        public static int GetValueHeight(int m, int r, ImageMode im, CameraModelCodec codec, Definition def, DisplayModeSw dispmodesw)
        {
            // Mirrors GetValueWidth branch for branch; any change to one lookup needs the same
            // change in the other to keep the pairs matched.
            if (def == Definition.HD)
            {
                // Example: m = 9, HD definition, HD mode and r = 3 give 1080, paired with width
                // 1920.
                if (m == 9)
                {
                    // The standard extended heights go up to 1712 at index 6, paired with width
                    // 2288.
                    if (dispmodesw == DisplayModeSw.HD)
                        return anValueHeightHDJpegEx[r];
                    else
                        return anValueHeightStandardJpegEx[r];
                }
				else
                {
                    // Example: JpegOnly mode with r = 5 gives 1200, paired with width 1600 and the
                    // string "1600 x 1200".
                    if (dispmodesw == DisplayModeSw.HD)
                        return anValueHeightHDJpeg[r];
                    else if (dispmodesw == DisplayModeSw.JpegOnly)
                        return anValueHeightJpegOnly[r];
                    else
                        return anValueHeightStandardJpeg[r];
                }
            }
            else if (codec == CameraModelCodec.JpegAndH264)
            {
                // NTSC heights 120, 240, 240, 480, 480 match the strings, so index 0 is 176 x 120
                // and index 2 is 720 x 240.
                if (im == ImageMode.NTSC)
                    return anValueHeightNTSCJpegAndH264[r];
                else
                    return anValueHeightPALJpegAndH264[r];
            }
            else
            {
                // PAL heights 143 and 286 here differ from the 144 and 288 used for JpegAndH264,
                // following the two string lists.
                if (im == ImageMode.NTSC)
                    return anValueHeightNTSC[r];
                else
                    return anValueHeightPAL[r];
            }
        }
    }
}
