using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UI.FileSelect;
using TALVATO.VASW50.NetworkRecorder.Util;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using TALVATO.VASW50.NetworkRecorder.Recording.Store;

namespace TALVATO.VASW50.NetworkRecorder.UI.DeleteData
{
    public enum DeleteType : int
    {
        NotDelete = 0,
        DeleteAll = 1,
        SelectDateAndTime = 2,
    }
}
