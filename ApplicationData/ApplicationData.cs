/*
 * Holds the program's settings managers as static fields and drives their loading and saving. The
 * managers are built once, when the class is first used, and later ones receive earlier ones
 * through their constructors, so all code shares one camera manager, one storage, one layout and
 * so on. Load reads user, general and layout settings and configures the disk-capacity watcher.
 * LoadCamera then reads recorder and camera settings and depends on the OtherSettings values that
 * Load brings in. Save writes every manager back, and Copy_ServerSetting copies the camera
 * settings file next to the recorded data in the Server model only.
 */
using System;
using System.Text;

using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.UserManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

using System.IO;

using System.Reflection;
using System.Resources;
using System.Globalization;

using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.Recording;

namespace TALVATO.VASW50.NetworkRecorder.ApplicationData
{
    /// <summary>
    /// Event data naming a target by id together with a play flag; both values are fixed at
    /// construction and exposed read-only.
    /// </summary>
    public class DisplayRequestEventArgs : EventArgs
    {
        private  int m_nID;
        private  bool m_bPlay;

        public DisplayRequestEventArgs(int id, bool play)
        {
            m_nID = id;
            m_bPlay = play;
        }

        public int id
        {
            get { return m_nID; }
        }

        public bool play
        {
            get { return m_bPlay; }
        }
    }

    public class ApplicationData
    {
        /// <summary>
        /// Static initializers run in textual order, so every manager passed to a constructor below
        /// is already built; moving a line above one it depends on would hand that constructor a
        /// null.
        /// </summary>
        public static readonly CameraManager CameraManager = new CameraManager();
        public static readonly UserManager UserManager = new UserManager();
        public static readonly VideoStorage VideoStorage = new VideoStorage();
        public static readonly PlayerManager PlayerManager = new PlayerManager(VideoStorage, CameraManager);
        public static readonly LayoutManager LayoutManager = new LayoutManager(CameraManager, PlayerManager);
        public static readonly AlarmRecorderManager AlarmRecorderManager = new AlarmRecorderManager(CameraManager, LayoutManager, VideoStorage);
        public static readonly TimerRecorderManager TimerRecorderManager = new TimerRecorderManager(LayoutManager, CameraManager, VideoStorage);
        public static readonly LiveRecorderManager LiveRecorderManager = new LiveRecorderManager(LayoutManager, CameraManager, VideoStorage);
        public static readonly OtherSettings OtherSettings = new OtherSettings();
        public static readonly BuzzerManager BuzzerManager = new BuzzerManager();

        /// <summary>
        /// Starts as the two-letter ISO code of the current culture; only the instance constructor
        /// narrows it to a supported language.
        /// </summary>
        public static string DefaultLanguage = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

        /// <summary>
        /// Relative to the process working directory, not to the executable's folder.
        /// </summary>
        const string SettingFileFolder = ".\\SettingFiles\\";
        const string ServerFolder = @"\ServerSetting\";
        /// <summary>
        /// Both server paths are appended to OtherSettings.DataStoragePath in Copy_ServerSetting,
        /// so the copy lands under the data storage folder.
        /// </summary>
        const string ServerSettingFile = ServerFolder + @"\CameraSettingFiles.config";
        //SERVER
        private static readonly Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        /// <summary>
        /// Looks up localized strings from the "ProtoTypeMain.Lang" resources embedded in this
        /// assembly, chosen by the current UI culture.
        /// </summary>
        public static System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("ProtoTypeMain.Lang", asm);
        public ApplicationData()
        {
            // A culture outside the five listed falls back to "en"; for example "it" becomes "en".
            // Because the field is static, this check takes effect only once an instance is
            // created.
            switch (DefaultLanguage)
            {
                case "ja":
                case "en":
                case "fr":
                case "de":
                case "es":
                    break;
                default:
                    DefaultLanguage = "en";
                    break;
            }
        }
        /// <summary>
        /// 設定ファイルの読み込み
        /// </summary>
        public static void Load()
        {
            // Created first so that the setting files read and written below have their folder.
            MakeSettingFolder();
            UserManager.Load();
            OtherSettings.Load();
            // The product, model and serial checks come before the branches below, since
            // ProductFlag and SoftwareModel decide which settings get written.
            OtherSettings.CheckProduct();           //Modify2016.5.11
            OtherSettings.CheckSoftwareModel();     //SERVERMODELTYPE 20160512
            OtherSettings.CheckSerialKey();         //V2014 20130617
            if (OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Server)
            {
                // The Server model is fixed to one screen, and this value is saved ahead of the
                // LayoutManager.Load call further down.
                LayoutManager.DisplayMode = LayoutManagement.DisplayMode.One_Screen;
                LayoutManager.Save();                           //１画面固定設定ファイルの書き込み(特に意味なし)
                OtherSettings.PopupEnabled = false;             //20160617
            }
            else
            {
                // Without a product flag, or on a client, the alarm and schedule recorder settings
                // are saved here before LoadCamera later loads them.
                if (!OtherSettings.ProductFlag || OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Client)   //2016.5.11
                {
                    AlarmRecorderManager.Save();                    //アラーム撮像設定ファイルの書き込み(一部消去)
                    TimerRecorderManager.Save();                    //スケジュール撮像設定ファイルの書き込み(一部消去)
                }
            }
            if (OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Client)
            {
                // Set after OtherSettings.Load, so it overrides whatever the load left in this
                // setting.
                OtherSettings.ClockCameraAdjust = false;        //時刻修正はしない
            }
            LayoutManager.Load();
            VideoStorage.StorageFolder = OtherSettings.DataStoragePath;              //データ格納先
            WatchDriveCapacity.Instance.LockSpace = OtherSettings.DataStorageCapacity; //ドライブ空き容量
            // IsRecStop is true only for the RecStop choice; every other FullyRecord value clears
            // it.
            if (OtherSettings.DataStorageFullyRecord == OtherSettings.FullyRecord.RecStop)
            {
                WatchDriveCapacity.Instance.IsRecStop = true;
            }
            else
            {
                WatchDriveCapacity.Instance.IsRecStop = false;
            }
            // Each tick also deletes recordings older than the kept days (0: auto delete off).
            WatchDriveCapacity.Instance.DeleteDay = OtherSettings.DataStorageAutoDelete ? OtherSettings.DataStorageDeleteDay : 0;
            // The watcher checks the volume holding the storage folder now and then every tick.
            WatchDriveCapacity.Instance.Drive = OtherSettings.DataStoragePath;    //ドライブ空き容量監視
            // Enabled last, after folder, space limit, stop rule, delete days and drive are all
            // set, so the first tick sees a complete configuration.
            WatchDriveCapacity.Instance.TimerEnabled = true;
        }
        /// <summary>
        /// 設定ファイルの読み込み(カメラ関係)
        /// </summary>
        public static void LoadCamera()
        {
            // Alarm settings are loaded only for a product build outside the Client model;
            // otherwise AlarmRecorderManager keeps whatever state it already has when
            // SetBufferRate reads it.
            if (OtherSettings.ProductFlag)
            {
                if (OtherSettings.SoftwareModel != OtherSettings.SoftModel_enum.Client)
                {
                    AlarmRecorderManager.Load();                    //アラーム撮像動作設定、アラーム信号
                }
            }
            // Must follow the alarm load, because buffer rates are taken from each camera's alarm
            // settings.
            SetBufferRate();

            TimerRecorderManager.Load();                    //スケジュール撮像設定
            CameraManager.Load();                           //ライブ表示動作設定
            if (OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Server)
            {
                // Both loops assume 128 camera slots in CameraManager, indexed 0 to 127; on a
                // server the stored live modes are overridden at every start.
                for (int i = 0; i < 128; i++)
                {
                    CameraManager[i].CameraLiveMode = CameraLiveMode.OFF;       //SERVERでは全カメラ無接続状態で起動
                }
            }
            for (int i = 0; i < 128; i++)
            {
                // Every camera gets the same single proxy setting, whatever the model.
                CameraManager[i].Proxy = OtherSettings.Proxy;   //プロキシ設定内容書き込み
            }
        }

        /// <summary>
        /// SERVERのみ カメラ設定をデータ格納先に書き込む
        /// </summary>
        public static void Copy_ServerSetting()
        {
            // Other models return without touching any file.
            if(OtherSettings.SoftwareModel == OtherSettings.SoftModel_enum.Server)
            {
                try
                {
                    string CameraversionSettingFile = ".\\SettingFiles\\CameraSetting.config";
                    string CameraversionSettingFolder = OtherSettings.DataStoragePath + ServerFolder;

                    string destSettingFile = OtherSettings.DataStoragePath + ServerSettingFile;

                    // The destination folder is created when missing so the copy has a directory
                    // to write into; File.Copy overwrites an earlier copy.
                    if (!Directory.Exists(CameraversionSettingFolder))
                    {
                        Directory.CreateDirectory(CameraversionSettingFolder);
                    }
                    File.Copy(CameraversionSettingFile, destSettingFile, true);
                }
                catch (Exception e)
                {
                    // Any failure in the folder check, folder creation or copy ends up here; it is
                    // logged with its stack trace and reported in a localized error box, and the
                    // caller carries on.
                    string message = LocRM.GetString("WarningDataStoragePath");
                    message += "\n";
                    message += LocRM.GetString("ConfirmDataStoragePath");
                    LogOut.WriteLine(e.ToString());
                    MessageBox.Show(message, LocRM.GetString("WindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// 設定ファイルの書き込み
        /// </summary>
        public static void Save()
        {
            // No exception is caught here, so a failure in one manager skips the saves after it.
            UserManager.Save();
            CameraManager.Save();
            LayoutManager.Save();
            OtherSettings.Save();
            AlarmRecorderManager.Save();
            TimerRecorderManager.Save();
        }
        /// <summary>
        /// 設定ファイル格納Folder作成
        /// </summary>
        private static void MakeSettingFolder()
        {
            if (!Directory.Exists(SettingFileFolder))
            {
                Directory.CreateDirectory(SettingFileFolder);
            }
        }
        /// <summary>
        /// バッファレートの設定
        /// </summary>
        private static void SetBufferRate()
        {
            // Image mode is read first because it selects between the PAL and NTSC rates below.
            CameraManager.LoadImageMode();              //カメラ接続時の映像方式
            for (int i = 0; i < 128; i++)
            {
                // Only cameras whose alarm is enabled get a rate; for the others BufferRate stays
                // as it was.
                if (AlarmRecorderManager[i].AlarmSetting.Enabled == true)
                {
                    // Example: camera 3 with its alarm enabled, an area other than ShootingArea
                    // and NTSC video gets BufferRate = (int)RateNotPC_NTSC; with ShootingArea and
                    // PAL it would get (int)RatePC_PAL.
                    if (AlarmRecorderManager[i].AlarmSetting.AlarmArea == AlarmArea.ShootingArea)
                    {
                        // An image mode that is neither PAL nor NTSC leaves BufferRate unchanged.
                        if (CameraManager[i].ImageMode == ImageMode.PAL)
                        {
                            CameraManager[i].BufferRate = (int)AlarmRecorderManager[i].AlarmSetting.RatePC_PAL;
                        }
                        else if (CameraManager[i].ImageMode == ImageMode.NTSC)
                        {
                            CameraManager[i].BufferRate = (int)AlarmRecorderManager[i].AlarmSetting.RatePC_NTSC;
                        }
                    }
                    else
                    {
                        if (CameraManager[i].ImageMode == ImageMode.PAL)
                        {
                            CameraManager[i].BufferRate = (int)AlarmRecorderManager[i].AlarmSetting.RateNotPC_PAL;
                        }
                        else if (CameraManager[i].ImageMode == ImageMode.NTSC)
                        {
                            CameraManager[i].BufferRate = (int)AlarmRecorderManager[i].AlarmSetting.RateNotPC_NTSC;
                        }
                    }
                }
            }
        }
    }
}
