/*
 * Turns rate and quality enum values into table entries by using the enum's integer value directly
 * as an array index. LiveRateValue holds two parallel 19-entry tables: a period in milliseconds
 * and its display label. LiveRateH264Value chooses one of six frame-rate label tables by
 * resolution, definition and video mode. QualityValue chooses between two quality label tables by
 * resolution. Any enum value past the end of the chosen table throws IndexOutOfRangeException.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// 更新テーブル
    /// </summary>
    public class LiveRateValue
    {

        /// <summary>
        /// Values are in milliseconds and line up by index with astrValue. For example, index 1 is
        /// 500, shown as "0.5s", and index 10 is 60000, shown as "1m". Index 0 holds 1, shown as
        /// "MAX".
        /// </summary>
        static readonly int[] anValue = 
        { 
            1, 
            500, 
            1000, 
            2000,
            3000,
            5000, 
            10000,
            15000,
            20000, 
            30000,  
            60000,
            120000,
            180000,
            300000,
            600000,
            900000, 
            1200000,
            1800000,
            3600000
        };

        static readonly string[] astrValue = 
        {
            "MAX", 
            "0.5s", 
            "1s", 
            "2s",
            "3s",
            "5s", 
            "10s",
            "15s",
            "20s", 
            "30s",  
            "1m",
            "2m",
            "3m",
            "5m",
            "10m",
            "15m",  
            "20m",
            "30m",
            "1h"
        };
        
        #region 情報取得
        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <param name="r">ID</param>
        /// <returns>値</returns>
        public static int GetValue(LiveRate r)
        {
            // Uses the enum value directly as an index into the millisecond table.
            return anValue[(int)r];
        }


        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <param name="r">ID</param>
        /// <returns>値</returns>
        public static string GetString(LiveRate r)
        {
            // Same index as GetValue, so both methods describe the same rate.
            return astrValue[(int)r];
        }

        #endregion 情報取得
    }

    /// <summary>
    /// 更新テーブル
    /// </summary>
    public class LiveRateH264Value
    {
        /// <summary>
        /// 値NTSC
        /// </summary>
        static readonly string[] astrNTSCValue =
        {
            "5ips",
            "10ips",
            "15ips",
            "30ips"
        };

        /// <summary>
        /// 値PAL
        /// </summary>
        static readonly string[] astrPALValue =
        {
            "5ips",
            "10ips",
            "15ips",
            "25ips"
        };

        /// <summary>
        /// ＨＤ値NTSC
        /// </summary>
        static readonly string[] astrNTSCValueHD =
        {
            "7.5ips",
            "15ips",
            "30ips"
        };

        /// <summary>
        /// ＨＤ値PAL
        /// </summary>
        static readonly string[] astrPALValueHD =
        {
            "6.25ips",
            "12.5ips",
            "25ips"
        };

        /// <summary>
        /// 拡張ＨＤ値NTSC
        /// </summary>
        static readonly string[] astrNTSCValueExHD =
        {
            "5ips",
            "10ips",
            "15ips",
            "30ips"
        };

        /// <summary>
        /// 拡張ＨＤ値PAL
        /// </summary>
        static readonly string[] astrPALValueExHD =
        {
            "5ips",
            "8ips",
            "12.5ips",
            "25ips"
        };



        #region 情報取得
        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <returns>値</returns>
        public static string GetString(ResolutionType rtype, LiveRateH264 rate, ImageMode im, Definition def)
        {
            // The 1920x1080p resolution takes precedence over def. Otherwise HD definition selects
            // the HD tables, and every other case uses the standard tables. Any mode other than
            // NTSC uses the PAL table.
            if (rtype == ResolutionType.H264Jpeg_1920_1080p)
            {
                if (im == ImageMode.NTSC)
                {
                    // The extended HD tables have four entries, so only rate indexes 0 to 3 are
                    // valid here.
                    return astrNTSCValueExHD[(int)rate];
                }
                else
                {
                    return astrPALValueExHD[(int)rate];
                }

            }
            else if (def == Definition.HD) 
            {
                if (im == ImageMode.NTSC)
                {
                    // The HD tables hold only three entries, so rate index 3 is out of range here,
                    // unlike in the four-entry tables.
                    return astrNTSCValueHD[(int)rate];
                }
                else
                {
                    return astrPALValueHD[(int)rate];
                }            
            }
            else
            {
                if (im == ImageMode.NTSC)
                {
                    return astrNTSCValue[(int)rate];
                }
                else
                {
                    return astrPALValue[(int)rate];
                }  
            }

        }

        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <returns>値</returns>
        public static string GetString(LiveRateH264 rate, ImageMode im, Definition def)
        {
            // Same selection as the overload above, but without the resolution check, so
            // 1920x1080p is treated like any other HD or standard resolution.
            if (def == Definition.HD)
            {
                if (im == ImageMode.NTSC)
                {
                    return astrNTSCValueHD[(int)rate];
                }
                else
                {
                    return astrPALValueHD[(int)rate];
                }
            }
            else
            {
                if (im == ImageMode.NTSC)
                {
                    return astrNTSCValue[(int)rate];
                }
                else
                {
                    return astrPALValue[(int)rate];
                }
            }

        }

        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <returns>値</returns>
        public static string GetString(LiveRateH264 rate, ImageMode im)
        {
            // Always uses the standard four-entry tables, choosing NTSC or PAL labels.
            if (im == ImageMode.NTSC)
            {
                return astrNTSCValue[(int)rate];
            }
            else
            {
                return astrPALValue[(int)rate];
            }
        }

        #endregion 情報取得
    }

    /// <summary>
    /// 更新テーブル
    /// </summary>
    public class QualityValue
    {
        /// <summary>
        /// 値
        /// </summary>
        static readonly string[] astrValue = 
        {
            "Basic",
            "Normal",
            "Enhanced",
            "Fine",
            "SuperFine"
        };

        /// <summary>
        /// 値
        /// </summary>
        static readonly string[] astrHDJpegValue = 
        {
            "Basic",
            "Normal",
            "Enhanced",
            "Fine",
            "SuperFine",
            "BitRate"
        };

        #region 情報取得
        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <returns>値</returns>
        public static string GetString(Quality q)
        {
            // Indexes the five-entry table, so only quality values 0 to 4 are valid.
            return astrValue[(int)q];
        }

        /// <summary>
        /// 一覧を取得
        /// </summary>
        /// <param name="r">ID</param>
        /// <returns>値</returns>
        public static string GetString(ResolutionType r, Quality q)
        {
            // Only the 1920x1080p resolution uses the six-entry table, which adds "BitRate" at
            // index 5. Every other resolution uses the five-entry table.
            if (r == ResolutionType.H264Jpeg_1920_1080p)
            {
                return astrHDJpegValue[(int)q];
            }
            return astrValue[(int)q];
        }


        #endregion 情報取得
    }
}
