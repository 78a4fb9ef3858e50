/*
 * Integer codes for two events: tab change is 0, OK click is 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.UI.TimerSetting
{
    public enum Timer24Set : int
    {
        TabChange = 0,
        OkClick = 1,
    }
}
