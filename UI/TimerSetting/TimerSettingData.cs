/*
 * Holds timer settings in two forms. TimerSettingData keeps references to one set of form
 * controls: a day combo box, four DomainUpDown boxes for start and end hour and minute, and an
 * on/off pair of radio buttons. TimerSettingWorkData keeps the same kinds of values as plain ints
 * and bools in eight-slot parallel arrays. The two classes share no state in this code. In the
 * work data, Enabled reads only the per-slot checked flags and the Over24Checked switch, which
 * drops slot 6 from the test.
 */
using System.Windows.Forms; // ComboBox, DomainUpDown, RadioButton

namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
    /// <summary>
    /// 議ｭ・ｮ喟ｲ・ｨ蜿夜・喧ｲ・ｬ繝ｻﾂ隲繝ｻ繝ｻ魹ｽY蜉ｱ・ｽ魹ｽﾂ
    /// </summary>
    public class TimerSettingData
    {
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｽｨ蜿呵ｬ暦｣ｰ髢ｾ・ｴ驍擾ｿｽ
        /// </summary>
        public System.Windows.Forms.ComboBox comboDay = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｨ蜿夜ｫ｢・ｩ驕呈棔・ｼ繝ｻﾂ莠･窶ｳ隶細・ｮ蜉ｱ窶ｲ蛟･闌ｺ陷牙微蟾ｻ隲繝ｻ窶ｳ
        /// </summary>
        public System.Windows.Forms.DomainUpDown startHour = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｨ蜿夜ｫ｢・ｩ驕呈棔・ｼ繝ｻﾂ闌ｺ隨倥・隴幢ｽ｡陷謳ｾ・ｼ莠･窶ｳ隶槫・闢ﾑ邵ｺ谷邵ｺ雋觝ｹ邵ｺ・ｽ隨倥・髯樣亂
        /// </summary>
        public System.Windows.Forms.DomainUpDown startMinute = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｨ蜿夜ｫ｢・ｩ驕呈棔・ｼ繝ｻﾂ闍ｴ髮画ｺｽ・ｻ讎雁ｲｼ闌ｺ陷牙微蟾ｻ隲繝ｻ窶ｳ
        /// </summary>
        public System.Windows.Forms.DomainUpDown endHour = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｨ蜿夜ｫ｢・ｩ驕呈棔・ｼ繝ｻﾂ闍ｴ髮画ｺｽ・ｻ讎雁ｲｼ闌ｺ隨倥・隴幢ｽ｡陷謳ｾ・ｼ莠･窶ｳ隶槫・闢ﾑ邵ｺ谷邵ｺ雋觝ｹ邵ｺ・ｽ隨倥・髯樣亂
        /// </summary>
        public System.Windows.Forms.DomainUpDown endMinute = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｼ取亢・ｨ蜿夜ｫ｢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ
        /// </summary>
        public System.Windows.Forms.RadioButton radioOn = null;
        /// <summary>
        /// 隴丞ｽ・ｽ蜴・ｼ取亢・ｼ取亢・ｨ蜿夜ｫ｢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ
        /// </summary>
        public System.Windows.Forms.RadioButton radioOff = null;
        /// <summary>
        /// 闔牙・ｸ・ｻ隲繝ｻ窶ｳ陞｢蜻亥遜陞ｳ・ｯ・ｮ蜉ｱ窶ｦ闔牙・ｸ・ｻ陞ｳ・ｽ郢ｧ蟲ｨ蛟倡ｸｺ霈費ｽｸ闌ｨp
        /// </summary>
        /// <param name="cmb">隰・ｽ・ｨ髯具ｽ｡陷企亂閭ｴ邵ｺ荳翫・闔牙・ｸ・ｻID</param>
        /// <param name="dmUpDown1">髢ｧ蟯ｩ窶ｳ隶古ｹｧ蟶呻ｼ取亢・ｨ蜿夜ｫ｢・ｩijGH驕呈ｺｽ窶ｲ</param>
        /// <param name="dmUpDown2">髢ｧ蟯ｩ窶ｳ隶古ｹｧ蜿・ｸ･闌ｺ</param>
        /// <param name="dmUpDown3">隶槫・荳環・ｼ取亢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ</param>
        /// <param name="dmUpDown4">髯取ｻゑｽｹ蜿・ｸ･闌ｺ</param>
        public TimerSettingData(System.Windows.Forms.ComboBox cmb,
            System.Windows.Forms.DomainUpDown dmUpDown1,
            System.Windows.Forms.DomainUpDown dmUpDown2,
            System.Windows.Forms.DomainUpDown dmUpDown3,
            System.Windows.Forms.DomainUpDown dmUpDown4,
            System.Windows.Forms.RadioButton  radioButton1,
            System.Windows.Forms.RadioButton  radioButton2)
        {
            // Only stores the references it is given, in parameter order; nothing is checked for
            // null or read from the controls, so a null argument leaves its field null.
            comboDay = cmb;
            startHour = dmUpDown1;
            startMinute = dmUpDown2;
            endHour = dmUpDown3;
            endMinute = dmUpDown4;

            // The first radio button becomes radioOn and the second radioOff, so passing them in
            // the other order swaps their meaning.
            radioOn = radioButton1;
            radioOff = radioButton2;
        }
    }

    /// <summary>
    /// 髯ｷ・ｯ隰卍蜚・ｽｹ譎・ｱｮ閻ｿ遉ｼ謔・ｸｲ・ｦ髢ｭ・｢邵ｺ蜉ｱ窶ｲ髯懷､懊・邵ｺ蜉ｱ窶ｳ鬮ｯ・･陞ｳ蟲ｨ繝ｻ陋・ｹ晢ｽｽ諤懶ｼ隴い讎・ｹｧ譏ｴ竏ｪ邵ｺ蜉ｱ窶ｲ隨倥・縺・ｹ晢ｽｻ邵ｲ繝ｻ
    /// </summary>
    public class TimerSettingWorkData
    {
        /// <summary>
        /// 髯懷ｩ包ｽｯ蟲ｨ竏ｩ邵ｺ・ｰ閧ｲ・ｦ・ｧ俛髯ｷ・ｰ隲幄肩・ｸ・ｺ譎・ｽ墓鱒・ｺ隴趣ｽｺ
        /// </summary>
        private bool m_bOver24Checked = false;
        /// <summary>
        /// 髯懷ｩ包ｽｯ蟲ｨ竏ｩ邵ｺ・ｰ閧ｲ片邵ｺ・ｽ隨倥・
        /// 闍ｴ・ｯ隰・［・・ｩ隲繝ｻ蜃ｽ
        /// </summary>
        const int TIME24_DEFAULT_INDEX = 8;
        /// <summary>
        /// 鬮ｻ譎・ｽ・ｷ・ｺ隰卍蜚・ｼ取亢・ｶ蜻亥・醍ｸｺ蜷悟囓邵ｲ蟲ｨ蠢梧馨陷・捌・邵ｺ蜉ｱ竏ｪ邵ｺ・ｽ隨倥・ - 2 邵ｺ阮呻ｼ鍋ｸｺ・ｫ髫募膝・ｽ・ｽ隴取得蜻ｻ邵ｺ・ｽ隴弱ｋ・ｽ
        /// 24:00-戳24:00邵ｺ・ｮ闔牙・ｸ・ｻ隴丞ｽ・ｽ蜴・ｨ蜿夜・篁九・y1髫急Φ・ｨ蛹・ｽ・ｽ隴弱ｋ・ｽ
        /// </summary>
        const int TIME24_DECIDE_INDEX = TIME24_DEFAULT_INDEX - 2;
        /// <summary>
        /// 24闍ｴ蜿玲・隰ｨ・ｩ髯ｷ閧ｴ繝ｻ邵ｺ迹夲ｽ致ｰ閧ｲ・ｧ・ｧ俾髯ｷ・ｰ邵ｺ荵晢ｽ狗ｸｺ・ｪ邵ｺ蜷ｶ繝ｻ邵ｺ貅假ｽｽ郢ｧ隤趣ｽ｣莠･郢晢ｽｻ邵ｲ繝ｻ
        /// </summary>
        public bool Over24Checked
        {
            // Only Enabled reads this flag here; while it is true, Enabled ignores slot 6 of
            // SetChecked.
            get { return m_bOver24Checked; }
            set { m_bOver24Checked = value; }
        }
        /// <summary>
        /// 髢ｾ・ｴ驍擾ｼ窶ｲ隴丞ｽ・ｽ蜴・ｽｨ蜿現rray隨倥・邵ｺ蜉ｱ竏ｪ邵ｺ・ｽ隨倥・
        /// </summary>
        private int[] m_iStartHour = new int[TIME24_DEFAULT_INDEX];
        /// <summary>
        /// The getter hands out the live array, so element writes through it change this object,
        /// and the setter swaps in any array without checking its length.
        /// </summary>
        public int[] StartHour
        {
            get { return m_iStartHour; }
            set { m_iStartHour = value; }
        }

        /// <summary>
        /// 鬮ｯ・･陞ｳ蟶呻ｼ取亢・ｨ蜿夜ｫ｢・ｩ腸荵晉ｾｩ驕呈ｺｽ窶ｲ・ｬ繝ｻ繝ｻ・ｷ荳翫・髢ｾ・ｴ驍擾ｼ窶ｲ隴丞ｽ・ｽ蜴・ｽｨ蜿現rray隨倥・邵ｺ蜉ｱ竏ｪ邵ｺ・ｽ隨倥・
        /// </summary>
        private int[] m_iStartMinute = new int[TIME24_DEFAULT_INDEX];
        public int[] StartMinute
        {
            get { return m_iStartMinute; }
            set { m_iStartMinute = value; }
        }

        /// <summary>
        /// 鬮ｯ・･陞ｳ蟶呻ｼ取亢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ闌ｺ邵ｺ・ｮ闔牙・ｸ・ｻ隴丞ｽ・ｽ蜴・ｽｨ蜿現rray隨倥・邵ｺ蜉ｱ竏ｪ邵ｺ・ｽ隨倥・
        /// </summary>
        private int[] m_iEndHour = new int[TIME24_DEFAULT_INDEX];
        public int[] EndHour
        {
            get { return m_iEndHour; }
            set { m_iEndHour = value; }
        }
        /// <summary>
        /// 鬮ｯ・･陞ｳ蟶呻ｼ取亢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ陋ｻ貊廣ｴｸ・ｺ陝・ｽ｡陷謳ｾ・ｽ蜴・ｽｨ蜿岩科Array隨倥・邵ｺ蜉ｱ竏ｪ邵ｺ・ｽ隨倥・
        /// </summary>
        private int[] m_iEndMinute = new int[TIME24_DEFAULT_INDEX];

        public int[] EndMinute
        {
            get { return m_iEndMinute; }
            set { m_iEndMinute = value; }
        }

        /// <summary>
        /// 閧ｲ竏郁｣夲ｿ･邵ｺ・ｮ闔牙・ｸ・ｻ隲繝ｻ窶ｳ陝・ｽ｣隰ｨ・ｩ髯ｷ閧ｴ繝ｻ譎・ｽ・ｯ隰卍蜚・ｼ取亢・ｩ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ陷亥干・ｽ・ｽ閧ｲ・ｻ莠･窶ｳ
        /// 邵ｲ蟲ｨ縲・
        ///   true: 隴丞ｽ・ｽ蜴・ｼ
        ///   false:  闔牙・ｸ・ｻ隴趣ｽｺ
        /// </summary>
        private bool[] m_bSetChecked = new bool[TIME24_DEFAULT_INDEX];

        /// <summary>
        /// Any replacement must hold at least eight elements, because Enabled reads indexes 0
        /// through 7 and would throw IndexOutOfRangeException on a shorter array.
        /// </summary>
        public bool[] SetChecked
        {
            get { return m_bSetChecked; }
            set { m_bSetChecked = value; }
        }

        /// <summary>
        /// Combo Box邵ｺ・ｮ鬮ｱ諛・・髫比ｼ夲ｼ隰ｨ・ｩ髯ｷ閧ｴ繝ｻ譎・ｽ晢ｽｲ讎貞｣ｹ陞ｳ螢ｹ繝ｻ
        /// </summary>
        private int[] m_iDay = new int[TIME24_DEFAULT_INDEX];

        /// <summary>
        /// Like the other arrays, each slot starts at 0 until a caller writes it.
        /// </summary>
        public int[] Day
        {
            get { return m_iDay; }
            set { m_iDay = value; }
        }

        /// <summary>
        /// A new instance reports false, since every SetChecked slot starts false.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Scans slots 0 to 7 and returns true at the first checked slot that is counted;
                // with Over24Checked set and slots 2 and 6 checked it returns true at slot 2, but
                // with only slot 6 checked it returns false.
                for (int i = 0; i < TIME24_DEFAULT_INDEX; i++)
                {
                    // TIME24_DECIDE_INDEX is 8 - 2 = 6, so this skip applies to the seventh slot
                    // only, and only while Over24Checked is true.
                    if (m_bOver24Checked)
                    {
                        // 24:00-戳24:00
                        if (i == TIME24_DECIDE_INDEX)
                        {
                            continue;
                        }
                    }

                    if (m_bSetChecked[i])
                    {
                        return true;   // 隴丞ｽ・ｽ蜴・ｼ取亢・ｲ繝ｻ蜍ｺ陞ｳ繝ｻ
                    }
                }
                // Reached when no counted slot is checked, including when all eight flags are
                // false.
                return false;       // 闔牙・ｸ・ｻ隴趣ｽｺ
            }
        }
    }
}
