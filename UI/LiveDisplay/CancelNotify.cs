namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay {
    /// <summary>
    /// Notification of the cancel button
    /// </summary>
    internal delegate void CancelNotify();
}
