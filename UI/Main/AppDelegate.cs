namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    /// <summary>
    /// 陷會ｼ懶ｽ｡・｡隴丞､・・隰ｨ・ｩ髯ｷ閧ｴ繝ｻ
    /// </summary>
    internal delegate void CancelNotify();

    /// <summary>
    /// 陷顔､懶ｽ｡・｡隴丞､・・隰ｨ・ｩ髯ｷ閧ｴ繝ｻ
    /// </summary>
    public delegate void ModalPopUpDispEventHandler(string DispStr);
}
