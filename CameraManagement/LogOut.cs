/*
 * Routes all Console output into a size-limited log file that rotates per day, but only when the
 * application settings contain a "LogOut" key. LogOut_Start picks or creates the file, installs a
 * synchronized writer as Console.Out, and removes at most one old file per call. Write and
 * WriteLine go through LogWrite, which checks the file size on every call and restarts logging
 * when the file grows too large or goes missing. Every method swallows its exceptions, so a
 * logging failure never reaches the caller.
 */
using System;
using System.IO;
using System.Configuration;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement {
    /// <summary>
    /// このクラスを使って ログ出力をしてください
    ///    起動：LogOut.LogOut_Start(DefaultSetting.WorkSettingPath + "\\LogOut");
    ///    停止：LogOut.LogOut_End();
    /// 
    ///    ログ出力：LogOut.WriteLine("xxxxxxxx");   // 改行付きで出力
    ///              LogOut.Write("xxxxxxxx");        // 改行無しで出力
    /// 
    /// 
    ///    ※ 起動,停止 はメインで一回だけすればOK -->対象：NetworkRecorder.cs
    ///　　　 "LogOut"キーの追加もNW-Rの場合は不要（編集内容への追加作業も不要です）
    ///    　　（ConfigurationSettingsにてDefaultにあるキー）
    /// </summary>
    public class LogOut {
        /// <summary>
        /// 1024*1024-512 = 1048064 bytes. At start a file up to this size is appended to; LogWrite
        /// rotates once a file is larger than this.
        /// </summary>
        private const int LOGFILESIZE = 1024 * 1024 - 512;    // 1MB-512Byte
        /// <summary>
        /// When this many matching files are found at start, one of them is deleted.
        /// </summary>
        private const int LOGFILENUM = 100;     // 100ファイル
        /// <summary>
        /// sw is the file writer; tw wraps it for thread-safe use and is what Console.Out points
        /// to.
        /// </summary>
        private static StreamWriter sw;
        private static TextWriter tw;

        /// <summary>
        /// Set only when LogOut_Start finds the key. Every write checks it, so nothing is logged
        /// before a successful start.
        /// </summary>
        private static bool m_bLogOut = false;
        private static bool enable {
            get { return m_bLogOut; }
            set { m_bLogOut = value; }
        }

        /// <summary>
        /// Kept so that rotation and restart in LogWrite reopen logs in the same directory.
        /// </summary>
        private static String logdir = "";
        private static String logfile = "";

        #region LogOut_Start ログの出力開始処理
        /// <summary>
        /// ログの出力開始処理
        /// </summary>
        /// <param name="path"></param>
        public static void LogOut_Start(String path) {
            // Any failure here, for example in config access or file I/O, is swallowed and leaves
            // logging in whatever state it reached.
            try {
                //  KEY存在チェック
                String[] asKeys = System.Configuration.ConfigurationSettings.AppSettings.AllKeys;
                foreach (String key in asKeys) {
                    // Only the key's presence matters; its value is never read. The comparison is
                    // case-sensitive.
                    if (key.Equals("LogOut")) {
                        enable = true;
                        if (!Directory.Exists(path)) {
                            Directory.CreateDirectory(path);
                        }
                        break;
                    }
                }

                if (m_bLogOut) {
                    DateTime now = DateTime.Now;
                    // Two-digit file counter for the day. Example: if 00 is over the limit and 01
                    // does not exist, the loop settles on 01.
                    int cnt = 0;

                    // Ten slots larger than needed, because the deletion loop stops at LOGFILENUM
                    // entries.
                    String[] s = new String[LOGFILENUM + 10];
                    int sIndex = 0;

                    logdir = path;

                    logfile = logdir + "\\" + now.ToString("yyMMdd-") + cnt.ToString("00") + "log.txt";
                    if (File.Exists(logfile)) {
                        // Stops at the first name whose file is within the size limit (it is
                        // appended to) or does not exist (it is created).
                        while (true) {
                            FileInfo fi = new FileInfo(logfile);
                            if (fi.Length <= LOGFILESIZE) {
                                break;
                            }
                            cnt++;
                            logfile = logdir + "\\" + now.ToString("yyMMdd-") + cnt.ToString("00") + "log.txt";
                            if (!File.Exists(logfile)) {
                                break;
                            }
                        }
                    }

                    sw = File.AppendText(logfile);
                    // Flushing each write keeps the file length on disk current, which the size
                    // check in LogWrite relies on.
                    sw.AutoFlush = true;

                    tw = TextWriter.Synchronized(sw);
                    // From here on, every Console.Write in the process goes to the file, not only
                    // calls made through this class.
                    Console.SetOut(tw);
                    String timestr = now.ToString("yyyy/MM/dd HH:mm:ss.") + now.Millisecond;
                    Console.WriteLine("▼▼▼  Log Start  --->  [" + timestr.PadRight(24) + "]  ▼▼▼");

                    //  Log削除
                    String[] fname = Directory.GetFiles(logdir, "*log.txt");
                    // Takes the first name listed as the oldest. If that is the current log file,
                    // the second name is deleted instead; the loop then stops.
                    foreach (String file in fname) {
                        s[sIndex++] = file;
                        if (sIndex >= LOGFILENUM) {
                            String fn = s[0];   // 最古
                            if (logfile == s[0]) {
                                fn = s[1];  // 最新 & 最古 の場合は削除しない。
                            }
                            File.Delete(fn);
                            break;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }
        #endregion

        #region LogOut_End ログの出力終了処理
        /// <summary>
        /// ログの出力終了処理
        /// </summary>
        public static void LogOut_End() {
            // If logging never started, sw is null and the exception thrown is swallowed; the end
            // marker then goes to whatever Console.Out is.
            try {
                DateTime now2 = DateTime.Now;
                String timestr2 = now2.ToString("yyyy/MM/dd HH:mm:ss.") + now2.Millisecond;
                Console.WriteLine("▲▲▲  Log End  --->  [" + timestr2.PadRight(24) + "]  ▲▲▲");
                Console.WriteLine("");
				sw.AutoFlush = false;
                sw.Close();
                tw.Close();
            }
            catch (Exception) {
            }
        }
        #endregion

        #region Write ログの出力 (Write)
        /// <summary>
        /// ログの出力処理
        /// </summary>
        /// <param name="output"></param>
        public static void Write(String output) {
            // Mode 0 writes the text as is, with no timestamp or newline.
            LogWrite(output, 0);
        }
        /// <summary>
        /// ログの出力処理
        /// </summary>
        /// <param name="output"></param>
        public static void Write(String output, bool time) {
            // Mode 2 adds the timestamp prefix but no newline, so more Write calls can continue
            // the same line.
            if (time) {
                LogWrite(output, 2);
            }
            else {
                LogWrite(output, 0);
            }
        }
        #endregion

        #region WriteLine ログの出力 (WriteLine)
        /// <summary>
        /// ログの出力処理
        /// </summary>
        /// <param name="output"></param>
        public static void WriteLine(String output) {
            // Mode 1 writes the timestamp prefix, then the text and a newline.
            LogWrite(output, 1);
        }
        #endregion

        #region LogWrite ログの出力処理（mode= 0:Write , mode= 1:WriteLine , mode= 2: WriteLineの時間のみ） ★
        /// <summary>
        /// ログの出力処理（mode= 0:Write , mode= 1:WriteLine , mode= 2: WriteLineの時間のみ）
        /// </summary>
        /// <param name="output"></param>
        /// <param name="sw"></param>
        private static void LogWrite(String output, int sw) {
            // Inside this method the parameter sw is the mode number and hides the static writer
            // field of the same name.
            try {
                if (m_bLogOut) {
                    // If the file has gone, for example after being deleted, logging restarts
                    // instead and this call's text is not written.
                    if (File.Exists(logfile)) {
                        FileInfo fi = new FileInfo(logfile);
                        // Rotation: the end marker goes to the full file, then LogOut_Start moves
                        // on to the next counter, or to a new date's name.
                        if (fi.Length > LOGFILESIZE) {
                            LogOut_End();
                            LogOut_Start(logdir);
                        }
                        DateTime now = DateTime.Now;
                        // Milliseconds are not zero-padded, so 5 ms shows as ".5". PadRight(24)
                        // keeps the brackets aligned.
                        String timestr = now.ToString("yyyy/MM/dd HH:mm:ss.") + now.Millisecond;
                        if (sw == 0) {
                            Console.Write(output);
                        }
                        else if (sw == 1) {
                            Console.Write("[" + timestr.PadRight(24) + "]   ");
                            Console.WriteLine(output);
                        }
                        else if (sw == 2) {
                            Console.Write("[" + timestr.PadRight(24) + "]   ");
                            Console.Write(output);
                        }
                    }
                    else {
                        // ログ削除した場合 (LogOut_Startす)
                        LogOut_Start(logdir);
                    }
                }
            }
            catch (Exception) {
            }
        }
        #endregion
    }
}
