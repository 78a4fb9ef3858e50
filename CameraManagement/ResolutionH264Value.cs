namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// H.264解像度クラス
    /// </summary>
    public class ResolutionH264Value
    {

        #region 解像度の選択リストで使用するリソース
        /// <summary>
        ///解像度の選択リストに表示する文字列値(NTSC H264)
        /// </summary>
        static readonly string[] astrNTSCValue ={
			"176 x 144",				// Low
			"352 x 240",				// Standard
			"720 x 480"				// Wide
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値(PAL H264)
        /// </summary>
        static readonly string[] astrPALValue ={
			"176 x 144",				// Low
			"352 x 288",				// Standard
			"720 x 576"				// Wide
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値（H264ハイビジョン対応カメラ）
        /// </summary>
        static readonly string[] astrValueHDH264 ={
			"320 x 180",
			"640 x 360",
            "960 x 540",
			"1280 x 720"
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値(NTSC/標準解像度H264カメラ）
        /// </summary>
        static readonly string[] astrValueNTSCStandardH264 ={
			"360 x 240",
            "720 x 480",
            "1080 x 720"
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値(PAL/標準解像度H264カメラ）
        /// </summary>
        static readonly string[] astrValuePALStandardH264 ={
			"360 x 288",
            "720 x 576",
            "1080 x 864"
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値（H264のみ対応カメラ）
        /// </summary>
        static readonly string[] astrValueH264Only ={
			"320 x 180",
			"640 x 360",
            "960 x 540",
			"1280 x 720",
			"1920 x 1080"
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値(ハイビジョンモード/H.264)
        /// </summary>
        static readonly string[] astrHDmodeH264 ={
			"320 x 180",				
			"640 x 360",				
			"1280 x 720",				
			"1920 x 1080"			
		};
        /// <summary>
        ///解像度の選択リストに表示する文字列値(標準モード/H.264)
        /// </summary>
        static readonly string[] astrSDmodeH264 ={
			"320 x 240",				
			"640 x 480",				
			"1024 x 762",				
			"1280 x 960",			
			"1600 x 1200"			
		};

        /// <summary>
        ///解像度の選択リストの横画素数値（H264ハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueWidthHDH264 =
		{
			320,
			640,
            960,
			1280,
            1920
		};
        /// <summary>
        ///解像度の選択リストの横画素数値（標準/H264対応カメラ）
        /// </summary>
        static readonly int[] anValueWidthStandardH264 =
		{
			320,
			640,
            960
        };
        /// <summary>
        ///解像度の選択リストの横画素数値（H264のみ対応カメラ）
        /// </summary>
        static readonly int[] anValueWidthH264Only =
		{
			320,
			640,
            960,
			1280,
			1920
		};
        /// <summary>
        ///解像度の選択リストの横画素数値(NTSC NTSC H264)
        /// </summary>
        static readonly int[] anValueWidthNTSC =
		{
			176,
			352,
			720
		};
        /// <summary>
        ///解像度の選択リストの横画素数値(PAL PAL H264)
        /// </summary>
        static readonly int[] anValueWidthPAL =
		{
			176,
			352,
			720
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値（H264ハイビジョン対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightHDH264 =
		{
			180,
			360,
            540,
			720,
            1080
		};
        /// <summary>
        ///解像度の選択リストの縦画素数値（標準/H264対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightStandardH264 =
		{
			240,
			480,
            720
        };

        /// <summary>
        ///解像度の選択リストの縦画素数値（H264のみ対応カメラ）
        /// </summary>
        static readonly int[] anValueHeightH264Only =
		{
			180,
			360,
            540,
			720,
            1080
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値(NTSC H264)
        /// </summary>
        static readonly int[] anValueHeightNTSC =
		{
			144,
			240,
			480
		};

        /// <summary>
        ///解像度の選択リストの縦画素数値(PAL H264)
        /// </summary>
        static readonly int[] anValueHeightPAL =
		{
			144,
			288,
			576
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
            // Only HD definition with HD display mode picks the four-entry HD list; everything
            // else uses the five-entry SD mode list, so r from 0 to 3 is valid for both.
            if (def == Definition.HD)
            {
                if (dispmodesw == DisplayModeSw.HD)
                    return astrHDmodeH264[r];
            }
            // Index 4 exists only in this list.
            return astrSDmodeH264[r];
        }
       /// <summary>
        ///解像度の値から文字列値を取得（H264のみ対応カメラなので、トライブル互換性はない。）
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">カメラ画像信号方式</param>
        /// <param name="def">カメラ解像度タイプ</param>
        /// <param name="dispmodesw">画角モードタイプ</param>
        /// <returns>文字列（解像度表現）</returns>
        public static string GetString(int r, ImageMode im,  Definition def, DisplayModeSw dispmodesw)
        {
            // For HD cameras the standard branch still splits by NTSC and PAL, unlike the JPEG
            // class.
            if (def == Definition.HD)
            {
                // The HD list has four entries and the H264Only list five, so r must come from the
                // list of the active display mode.
                if (dispmodesw == DisplayModeSw.HD)
                    return astrValueHDH264[r];
                else if (dispmodesw == DisplayModeSw.H264Only)
                    return astrValueH264Only[r];
                else if (im == ImageMode.NTSC)
                    return astrValueNTSCStandardH264[r];
                else
                    return astrValuePALStandardH264[r];
            }
            else if (im == ImageMode.NTSC)
                return astrNTSCValue[r];
            else
                return astrPALValue[r];
        }
        /// <summary>
        /// 解像度の値から文字列値を取得(互換性のため)
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param alname="im">カメラ画像モード</param>
        /// <returns></returns>
        public static string GetString(int r, ImageMode im)
        {
            // Kept for compatibility; three entries, so r ranges 0 to 2.
            if (im == ImageMode.NTSC)
                return astrNTSCValue[r];
            else
                return astrPALValue[r];
        }
        /// <summary>
        /// 解像度の値から横画素数を取得
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">画像信号方式</param>
        /// <param name="def">カメラ形式（SD or HD）</param>
        /// <param name="dispmodesw">カメラ画角（Standard or HD or JpegOnly）</param>
        /// <returns>横画素</returns>
        public static int GetValueWidth(int r, ImageMode im,Definition def, DisplayModeSw dispmodesw)
        {
            // This width and height branch tests H264Only as the string lookup does, so the
            // H264Only mode here reads the five-entry H264Only table.
            if (def == Definition.HD)
            {                
                // The HD width table has five entries while the HD string list has four, so width
                // and string rows only line up for indices 0 and 1.
                if (dispmodesw == DisplayModeSw.HD)
                    return anValueWidthHDH264[r];
                else if (dispmodesw == DisplayModeSw.H264Only)
                    return anValueWidthH264Only[r];
                else
                    return anValueWidthStandardH264[r];
            }
            else if (im == ImageMode.NTSC)
                return anValueWidthNTSC[r];
            else
                return anValueWidthPAL[r];            
        }
        /// <summary>
        /// 解像度の値から縦画素数を取得
        /// </summary>
        /// <param name="r">配列インデックス値</param>
        /// <param name="im">画像信号方式</param>
        /// <param name="def">カメラ形式（SD or HD）</param>
        /// <param name="dispmodesw">動画対応範囲（Standard or HD or JpegOnly）</param>
        /// <returns></returns>
        public static int GetValueHeight(int r, ImageMode im,Definition def, DisplayModeSw dispmodesw)
        {
            // Must stay in step with GetValueWidth so each index yields a matching width and
            // height pair.
            if (def == Definition.HD)
            {               
                // Index 4 gives 1080, paired with width 1920.
                if (dispmodesw == DisplayModeSw.HD)
                    return anValueHeightHDH264[r];
                else if (dispmodesw == DisplayModeSw.H264Only)
                    return anValueHeightH264Only[r];
                else
                    return anValueHeightStandardH264[r];		
            }
            else if (im == ImageMode.NTSC)
                return anValueHeightNTSC[r];
            else
                return anValueHeightPAL[r];
        }
    }
}
