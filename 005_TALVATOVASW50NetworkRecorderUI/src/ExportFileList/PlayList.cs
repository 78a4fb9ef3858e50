using System.Windows.Forms;
using WebControls;
using TALVATO.VASW50.NetworkRecorder.Management;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.Player;
using TALVATO.VASW50.NetworkRecorder.UI.BaseMenu;
using TALVATO.VASW50.NetworkRecorder.UI.Playback;
using TALVATO.VASW50.NetworkRecorder.UI.CameraSetting;
using TALVATO.VASW50.NetworkRecorder.UI.CameraRegistration;
using TALVATO.VASW50.NetworkRecorder.UI.SearchList;
using TALVATO.VASW50.NetworkRecorder.UI.StorageSetting;
using TALVATO.VASW50.NetworkRecorder.UI.UserSetting;
using TALVATO.VASW50.NetworkRecorder.UI.RecordSetting;
using TALVATO.VASW50.NetworkRecorder.UI.AlarmSetting;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.DateTimeSetting;
using TALVATO.VASW50.NetworkRecorder.UI.ExportFileList;
using TALVATO.VASW50.NetworkRecorder.UI.ProviderSelector;
using TALVATO.VASW50.NetworkRecorder.UI.Simulation;
using TALVATO.VASW50.NetworkRecorder.UI.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.UI.ExportFileList
{
}
