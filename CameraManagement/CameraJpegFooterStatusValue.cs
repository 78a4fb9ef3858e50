/*
 * Maps a CameraJpegFooterStatus to its RAW format value (16 or 32), using the enum's integer value
 * as the array index.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    //--------------------------------------------------------------------------------
    //  RAWフォーマットの割り当て値クラス
    //--------------------------------------------------------------------------------
    public class CameraJpegFooterStatusValue
    {

        #region リソース
        private static readonly int[]	anValue =
		{		
			16,
			32
		};
        #endregion

        //ステータスから割り当て値を取得
        public static int GetValue(CameraJpegFooterStatus param)
        {
			// Only enum values 0 and 1 are valid. Any other value throws IndexOutOfRangeException.
			return anValue[((int)param)];
        }
    }
}
