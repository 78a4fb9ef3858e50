/*
 * Groups alarm-setting state into one value type: live Windows Forms check box and combo box
 * references, selected indices for combo boxes not held here, and camera model, codec, definition
 * and display-mode values; a separate Frame enum gives fixed ascending integers.
 */
using System.Windows.Forms;


using TALVATO.VASW50.NetworkRecorder.UI;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using System.Drawing.Text;


namespace TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting
{
    /// <summary>
    /// アラーム設定用構造体
    /// </summary>
    public struct AlarmSettingBuffer
    {
        /// <summary>
        /// Copying this struct copies the control references, so both copies point at the same
        /// controls, while the int index fields are copied by value and change independently.
        /// </summary>
        public CheckBox             m_checkBox1;    //(ｶﾒﾗ結合)チェックボックス
        public ComboBox             m_comboBox1;     //(ｶﾒﾗ結合)CAMERA ｺﾝﾎﾞﾎﾞｯｸｽ
        public int                  m_nComboBox1Index;          //(ｶﾒﾗ結合)CAMERA ｺﾝﾎﾞﾎﾞｯｸｽINDEX       
        public int                  m_nComboBox2Index;          //(ｶﾒﾗ結合)ﾎﾟｼﾞｼｮﾝ ｺﾝﾎﾞﾎﾞｯｸｽINDEX      
        public int                  m_nComboBox3Index;          //(ｶﾒﾗ結合)画像ｻｲｽﾞｺﾝﾎﾞﾎﾞｯｸｽINDEX       

        public ComboBox             m_comboBox4;   //(ｶﾒﾗ結合)アラーム設定
        public int                  m_nComboBox5Index;          //(ｶﾒﾗ結合)ﾎﾟｼﾞｼｮﾝ ｺﾝﾎﾞﾎﾞｯｸｽINDEX      

        public CheckBox             m_checkBox2;     //(ｶﾒﾗ結合)強制同報

        public CameraModel          m_cameramodel;          // カメラ型式
        public CameraModelCodec     m_CameraModelCodec;     // カメラ符号

        public Definition           m_Definition;           // 定義
        public DisplayModeSw        m_DispModeSw;           // スイッチによる表示モードの設定
    }


    /// <summary>
    /// Each member has an explicit int value, so casting to int gives exactly these numbers, which
    /// ascend from Line01 up to LineMax.
    /// </summary>
    public enum Frame : int
    {
        Line01 = 68,
        Line02 = 104,
        Line03 = 308,
        Line04 = 404,
        Line05 = 532,
        Line06 = 644,
        Line07 = 758,
        Line08 = 862,
        Line09 = 898,
        LineMax = 1003,
    }
}
