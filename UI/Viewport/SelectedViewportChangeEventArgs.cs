/*
 * Event data naming the viewport that became selected; the reference given to the constructor is
 * kept as is and exposed read-only through Target.
 */
using System;
namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
    //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
    public class SelectedViewportChangeEventArgs : EventArgs
    {
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        //フィールド
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        private Viewport m_pViewport = null;
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        //コンストラクタ
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        /// <param name="viewport">ビューポート</param>
        public SelectedViewportChangeEventArgs(Viewport viewport)
        {
            // There is no null check, so a null viewport is stored and later returned by Target
            // unchanged.
            this.m_pViewport = viewport;
        }
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        //プロパティ
        //-------+-----1---------2---------3---------4---------5---------6---------7---------8--
        public Viewport Target
        {
            // There is no setter, so the target cannot change once the arguments are created.
            get{ return this.m_pViewport;}
        }
    }
}
