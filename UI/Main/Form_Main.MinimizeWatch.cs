/*
 * A watcher loop runs every two seconds. It pauses the form's viewport once a minimize has been
 * flagged and resumes it once a restore has been flagged. On OS major version 6 or later it also
 * repaints the viewport, both on request and periodically. The static flags are set outside this
 * loop and carry the requests and the stop signal.
 */
using System;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    public partial class Form_Main : System.Windows.Forms.Form
    {

        #region static変数定義
        // スクリーンセーバ稼動状態継続フィールド
        private static bool m_pScreenSaveActiveBefore = false;
        // 例外ハンドラー用フィールド
        private static bool EnableUnhandledExceptionDialog = false;
        //PerformTask監視用スレッド処理完了フラグ
        private static bool perform_chk_fin = false;
        //Minimize監視用スレッド処理完了フラグ
        private static bool minimize_chk_fin = false;
        //Minimize Viewport停止完了確認用
        private static bool minimize_exe_minimize = false;
        //Minimize Viewport再開完了確認用
        private static bool minimize_exe_restore = false;
        // Minimize/Maximize状態フラグ
        private static bool minimize_flg = false;
        // Repaint必要フラグ
        private static bool Repaint_flg = false;

        private delegate void PopupDelegate(int camNo);
        #endregion

        #region Minimize監視時間排他スレッド
        /// <summary>
        /// thisform is cast to Form_Main on each use. Any exception from the cast or the viewport
        /// calls is swallowed, so the loop keeps running until minimize_chk_fin is set.
        /// </summary>
        private static void Minimize_Watch_Thread(object thisform)
        {
            bool message_flg = false;

            DateTime start = DateTime.UtcNow;
            int re_count = 0;

            // The stop flag is checked only after a full pass with its 2 s sleep, so stopping can
            // take about 2 s.
            do
            {
                System.Threading.Thread.Sleep(2000);
                try
                {
                    // Minimize、Maximize移行確認完了フラグがTrueの場合
                    if (minimize_exe_minimize && minimize_flg)
                    {
                        // The request is cleared before pausing, so a throwing ViewportPauseStart
                        // is not retried on every pass.
                        minimize_exe_minimize = false;
                        ((UI.Main.Form_Main)thisform).ViewportPauseStart();
                    }
                    else if (Environment.OSVersion.Version.Major >= 6)
                    {
                        // 再表示フラグがTrueかつ、メッセージ表示を行っていない場合
                        if (Repaint_flg && !message_flg)
                        {
                            // 表示更新リトライ回数
                            if (re_count < 5)
                            {
                                ((UI.Main.Form_Main)thisform).ViewportRepaint();
                                re_count++;
                            }
                            else
                            {
                                Repaint_flg = false;
                                re_count = 0;
                                start = DateTime.UtcNow;
                            }
                        }
                        else if ((DateTime.UtcNow - start).TotalMilliseconds > 30000.0)
                        {
                            message_flg = true;
                            ((UI.Main.Form_Main)thisform).ViewportRepaint();
                            start = DateTime.UtcNow;
                        }
                        else
                        {
                            message_flg = false;
                        }
                    }
                    // 表示再開完了確認完了フラグがTrueの場合
                    if (minimize_exe_restore && !minimize_flg)
                    {
                        minimize_exe_restore = false;
                        ((UI.Main.Form_Main)thisform).ViewportPauseEnd();
                    }
                }
                catch (Exception)
                {
                }
            } while (!minimize_chk_fin);
        }
        #endregion
    }
}
