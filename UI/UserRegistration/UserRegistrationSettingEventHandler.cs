using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.UserRegistration
{
    /// <summary>
    /// EventHandler for UserRegistrationSetting
    /// </summary>
    public delegate void UserRegistrationSettingEventHandler();
}
