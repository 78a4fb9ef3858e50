/*
 * Lists video modes; VGA aliases NTSC at 0, PAL is 1 and Color_Model is 2.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public enum ImageMode
    {
        NTSC,
        PAL,
        VGA = NTSC,
        Color_Model = 2
    }
}
