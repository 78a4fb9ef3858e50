/*
 * Lists delete choices as explicit ints: no deletion, delete everything, or delete by a chosen
 * date and time.
 */
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;

namespace TALVATO.VASW50.NetworkRecorder.UI.DeleteData
{
    public enum DeleteType : int
    {
        NotDelete = 0,
        DeleteAll = 1,
        SelectDateAndTime = 2,
    }
}
