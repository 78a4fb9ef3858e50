/*
 * Returns the label for a DisplayModeSw value from four fixed strings, using the enum's integer
 * value as the index.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public class DisplayModeSwValue
    {
        #region リソース
        /// <summary>
        ///解像度の選択リストに表示する文字列値
        /// </summary>
        static readonly string[] astrDisplayModeSwValue = {
			"HD",
            "Standard",
            "JpegOnly",
            "H264Only"
		};
        #endregion

        //画角モードの値から文字列値を取得
        public static string GetString(DisplayModeSw dispmode)
        {
            // Values outside 0 to 3 throw, so the array order must match the enum order.
            return astrDisplayModeSwValue[((int)dispmode)];
        }
    }
}
