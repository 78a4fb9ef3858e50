/*
 * Maps a ProtocolH264 enum value to the text "UDP" or "HTTP", indexed by the enum's integer value.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    //--------------------------------------------------------------------------------
    /// <summary>
    ///  H.264プロトコル割り当て値クラス
    /// </summary>
    //--------------------------------------------------------------------------------
    public class ProtocolH264Value
    {
        #region リソース
        private static readonly string[] astrValue ={
                "UDP",
                "HTTP"
        };
        #endregion

        /// <summary>
        /// indexから文字列値を取得
        /// </summary>
        /// <param name="protocol">配列インデックス値</param>
        /// <returns></returns>
        public static string GetString(ProtocolH264 protocol)
        {
            // Only enum values 0 and 1 have entries; any other value throws
            // IndexOutOfRangeException, so the array order must follow the enum.
            return astrValue[((int)protocol)];
        }
    }
}
