using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.ExportFileList;

namespace TALVATO.VASW50.NetworkRecorder.UI.ExportFileList
{
}
