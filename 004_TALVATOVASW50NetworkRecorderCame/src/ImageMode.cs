namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public enum ImageMode
    {
        NTSC,
        PAL
    }
}
