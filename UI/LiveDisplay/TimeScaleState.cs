/*
 * Defines a two-valued state with Open as 0, the default, and Close as 1.
 */
namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
    public enum TimeScaleState
    {
        Open,
        Close,
    };
}
