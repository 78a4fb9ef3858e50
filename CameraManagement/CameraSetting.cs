/*
 * Keeps settings for 128 camera slots (0x80) as parallel arrays that share a slot index, exposes
 * each array through a property, and persists them all to one SOAP settings file. One shared
 * object sits behind the static Instance property; Load replaces it with the object read from the
 * file, and Save writes it back. The file is a run of SOAP envelopes: first the object itself,
 * which carries only the fields without [NonSerialized], then each [NonSerialized] array in a
 * fixed order. Reading follows the same order and stops quietly at an XmlException. Afterwards
 * every array that is still null gets a default for all slots, so a file with fewer trailing
 * envelopes still loads.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    using TALVATO.VASW50.NetworkRecorder.CameraManagement;
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Soap;

    // WJHB対応.
    [Serializable]
    public class CameraSetting
    {
        /// <summary>
        /// This is a relative path, so File.Exists, File.Create and FileStream resolve it against
        /// the process's current directory. The SettingFiles folder must already exist there, or
        /// creating or opening the file throws.
        /// </summary>
        private const string SettingFileName = @".\SettingFiles\CameraSetting.config";
        /// <summary>
        /// Every envelope the SoapFormatter writes ends with this closing tag. doDeserialize splits
        /// the file text on it and puts it back on each piece, so it must match the formatter's
        /// output exactly.
        /// </summary>
        private const string SoapEnvelopeEnd = "</SOAP-ENV:Envelope>";
        /// <summary>
        /// Fields marked [NonSerialized] are left out of the object's own envelope, and doSerialize
        /// writes each of them as a separate envelope. The formatter builds the object without
        /// running field initializers or the constructor, so these arrays are null after
        /// deserialization until doDeserialize reads them or gives them defaults.
        /// </summary>
        [NonSerialized]
        private bool[] m_bEnableAudio = new bool[0x80];
        [NonSerialized]
        private bool[] m_bEnableAudioH264 = new bool[0x80];
        [NonSerialized]
        private bool[] m_bEnableAudioLiveRec = new bool[0x80];
        [NonSerialized]
        private bool[] m_bMultiSetH264 = new bool[0x80];
        [NonSerialized]
        private bool[] m_bStreamDefault = new bool[0x80];
        [NonSerialized]
        private int[] m_Audioport = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioFilter = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioInput = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioMicSense = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioMutePanTilt = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioMuteZoom = new int[0x80];
        [NonSerialized]
        private int[] m_CameraAudioOutputLevel = new int[0x80];
        [NonSerialized]
        private int[] m_JpegFooterSize = new int[0x80];
        [NonSerialized]
        private int[] m_MultiPortH264 = new int[0x80];
        [NonSerialized]
        private int[] m_ResolutionH264 = new int[0x80];
        [NonSerialized]
        private int[] m_RtspPort = new int[0x80];
        [NonSerialized]
        private int[] m_UniPortH264 = new int[0x80];
        // RTP対応.
        [NonSerialized]
        private LiveRateH264[] m_liveRateH264 = new LiveRateH264[0x80];
        /// <summary>
        /// The fields without [NonSerialized] travel inside the first envelope together with the
        /// object: this one, m_host, m_password, m_title, m_ImageMode, m_liveRate, m_quality,
        /// m_Resolution, m_port, m_proxy and m_useSsl. After Load they hold exactly what the file
        /// held, and no defaulting pass touches them.
        /// </summary>
        private bool[] m_enabled = new bool[0x80];
        private string[] m_host = new string[0x80];
        private string[] m_password = new string[0x80];
        [NonSerialized]
        private string[] m_RtspAddUri = new string[0x80];
        [NonSerialized]
        private string[] m_MultiAddressH264 = new string[0x80];
        /// <summary>
        /// The constructor does not fill this array, so in a fresh instance every title, like every
        /// host and password, is null until a caller sets it.
        /// </summary>
        private string[] m_title = new string[0x80];
        [NonSerialized]
        private Quality[] m_qualityH264 = new Quality[0x80];
        [NonSerialized]
        private bool[] m_bAudioSupported = new bool[0x80];
        [NonSerialized]
        private bool[] m_DFFCSet = new bool[0x80];
        [NonSerialized]
        private bool[] m_CameraAudioOutputSet = new bool[0x80];
        /// <summary>
        /// The formatter never writes static fields, with or without the attribute. This field only
        /// holds the shared object that the Instance property hands out and that Load replaces.
        /// </summary>
        [NonSerialized]
        private static CameraSetting _instance;

        // WJHB対応.
        [NonSerialized]
        private AudioBitNum[] m_PC2CameraAudioBitNum = new AudioBitNum[0x80];
        [NonSerialized]
        private AudioSamplingHz[] m_PC2CameraAudioHz = new AudioSamplingHz[0x80];

        // AAC対応.
        [NonSerialized]
        private AudioCodecMode[] m_PC2CameraAudioCodecMode = new AudioCodecMode[0x80];

        /// <summary>
        /// From here on, each array holds one enum value per slot. The constructor and the
        /// defaulting pass in doDeserialize give every slot a starting member.
        /// </summary>
        [NonSerialized]
        private CameraJpegFooterStatus[] m_CameraJpegFooterStatus = new CameraJpegFooterStatus[0x80];
        [NonSerialized]
        private CameraLiveMode[] m_CameraLiveMode = new CameraLiveMode[0x80];
        [NonSerialized]
        private CameraModel[] m_CameraModel = new CameraModel[0x80];
        [NonSerialized]
        private CameraModelCodec[] m_CameraModelCodec = new CameraModelCodec[0x80];
        [NonSerialized]
        private Definition[] m_Definition = new Definition[0x80];
        [NonSerialized]
        private DisplayModeSw[] m_DispModeSw = new DisplayModeSw[0x80];
        [NonSerialized]
        private MainBodySw[] m_MainBodySw = new MainBodySw[0x80];
        [NonSerialized]
        private ModelAudioProtocol[] m_AudioProtocol = new ModelAudioProtocol[0x80];
        [NonSerialized]
        private ProtocolH264[] m_ProtocolH264 = new ProtocolH264[0x80];

        [NonSerialized]
        private ResolutionType[] m_ResolutionType = new ResolutionType[0x80];
        [NonSerialized]
        private RtpProtocolType[] m_RtpProtocol = new RtpProtocolType[0x80];
        /// <summary>
        /// The image modes, like the enabled, port, proxy and SSL flags below, get no value from
        /// the constructor. A fresh instance therefore starts with every slot at the type's zero
        /// value.
        /// </summary>
        private ImageMode[] m_ImageMode = new ImageMode[0x80];
        private LiveRate[] m_liveRate = new LiveRate[0x80];
        private Quality[] m_quality = new Quality[0x80];
        private int[] m_Resolution = new int[0x80];
        private int[] m_port = new int[0x80];
        private bool[] m_proxy = new bool[0x80];
        private bool[] m_useSsl = new bool[0x80];

        /// <summary>
        /// Each array property returns the live array, not a copy. A caller changes one slot by
        /// indexing into it, for example Enabled[3] = true, and the next Save writes that change. A
        /// setter swaps the whole array; nothing checks that the new array has 128 slots.
        /// </summary>
        public bool[] Enabled
        {
            get
            {
                return this.m_enabled;
            }
            set
            {
                this.m_enabled = value;
            }
        }

        public string[] Title
        {
            get
            {
                return this.m_title;
            }
            set
            {
                this.m_title = value;
            }
        }

        public string[] Host
        {
            get
            {
                return this.m_host;
            }
            set
            {
                this.m_host = value;
            }
        }

        /// <summary>
        /// Port is part of the object envelope. Unlike the audio and H.264 ports, it has no default
        /// in the constructor, so a new slot's port is 0.
        /// </summary>
        public int[] Port
        {
            get
            {
                return this.m_port;
            }
            set
            {
                this.m_port = value;
            }
        }

        public bool[] Proxy
        {
            get
            {
                return this.m_proxy;
            }
            set
            {
                this.m_proxy = value;
            }
        }

        public bool[] UseSsl
        {
            get
            {
                return this.m_useSsl;
            }
            set
            {
                this.m_useSsl = value;
            }
        }

        public string[] Password
        {
            get
            {
                return this.m_password;
            }
            set
            {
                this.m_password = value;
            }
        }

        /// <summary>
        /// pLiveRate and pQuality back serialized arrays whose defaults come from the constructor:
        /// LiveRate_point5s and Quality.Enhanced for every slot.
        /// </summary>
        public LiveRate[] pLiveRate
        {
            get
            {
                return this.m_liveRate;
            }
            set
            {
                this.m_liveRate = value;
            }
        }

        public Quality[] pQuality
        {
            get
            {
                return this.m_quality;
            }
            set
            {
                this.m_quality = value;
            }
        }

        /// <summary>
        /// LiveResolution exposes m_Resolution, which the constructor sets to 2 for every slot.
        /// </summary>
        public int[] LiveResolution
        {
            get
            {
                return this.m_Resolution;
            }
            set
            {
                this.m_Resolution = value;
            }
        }

        public ImageMode[] ImageMode
        {
            get
            {
                return this.m_ImageMode;
            }
            set
            {
                this.m_ImageMode = value;
            }
        }

        // WJHB対応.
        public bool[] EnableAudio
        {
            // From here on, the properties back [NonSerialized] arrays. A value set through them
            // reaches the file only through doSerialize's separate envelopes, and it survives a
            // Load only if the matching envelope is present.
            get
            {
                return this.m_bEnableAudio;
            }
            set
            {
                this.m_bEnableAudio = value;
            }
        }

        public bool[] EnableAudioLiveRec
        {
            get
            {
                return this.m_bEnableAudioLiveRec;
            }
            set
            {
                this.m_bEnableAudioLiveRec = value;
            }
        }

        /// <summary>
        /// AudioPort starts at 0x8625 (34341) for every slot, both in the constructor and when
        /// doDeserialize finds no envelope for it.
        /// </summary>
        public int[] AudioPort
        {
            get
            {
                return this.m_Audioport;
            }
            set
            {
                this.m_Audioport = value;
            }
        }

        /// <summary>
        /// This property is read-only, but callers can still change single slots through the
        /// returned array. Of the shown code, only doDeserialize replaces the array itself.
        /// </summary>
        public bool[] AudioSupported
        {
            get
            {
                return this.m_bAudioSupported;
            }
        }

        /// <summary>
        /// This property has the same name as its enum type. Inside the class, code therefore
        /// writes CameraManagement.CameraModel to reach the type rather than this property, as the
        /// constructor does.
        /// </summary>
        public CameraModel[] CameraModel
        {
            get
            {
                return this.m_CameraModel;
            }
        }

        public CameraModelCodec[] CameraModelCodec
        {
            get
            {
                return this.m_CameraModelCodec;
            }
        }

        public CameraJpegFooterStatus[] CameraJpegFooterStatus
        {
            get
            {
                return this.m_CameraJpegFooterStatus;
            }
        }

        /// <summary>
        /// PC2CameraAudioHz and PC2CameraAudioBitNum start at Hz12000 and Bit16 for every slot.
        /// </summary>
        public AudioSamplingHz[] PC2CameraAudioHz
        {
            get
            {
                return this.m_PC2CameraAudioHz;
            }
        }

        public AudioBitNum[] PC2CameraAudioBitNum
        {
            get
            {
                return this.m_PC2CameraAudioBitNum;
            }
        }

        /// <summary>
        /// The H.264 live settings sit in their own [NonSerialized] arrays next to the JPEG ones
        /// (pLiveRate, pQuality, LiveResolution). Changing one set does not touch the other.
        /// </summary>
        public LiveRateH264[] pLiveRateH264
        {
            get
            {
                return this.m_liveRateH264;
            }
            set
            {
                this.m_liveRateH264 = value;
            }
        }

        public Quality[] pQualityH264
        {
            get
            {
                return this.m_qualityH264;
            }
            set
            {
                this.m_qualityH264 = value;
            }
        }

        public int[] LiveResolutionH264
        {
            get
            {
                return this.m_ResolutionH264;
            }
            set
            {
                this.m_ResolutionH264 = value;
            }
        }

        public bool[] EnableAudioH264
        {
            get
            {
                return this.m_bEnableAudioH264;
            }
            set
            {
                this.m_bEnableAudioH264 = value;
            }
        }

        public ProtocolH264[] ProtocolH264
        {
            get
            {
                return this.m_ProtocolH264;
            }
            set
            {
                this.m_ProtocolH264 = value;
            }
        }

        /// <summary>
        /// UniPortH264 is read-only, with a default of 0xf63 (3939) for every slot. Set individual
        /// slots through the returned array.
        /// </summary>
        public int[] UniPortH264
        {
            get
            {
                return this.m_UniPortH264;
            }
        }

        public bool[] MultiSetH264
        {
            get
            {
                return this.m_bMultiSetH264;
            }
        }

        /// <summary>
        /// The multicast addresses default to an empty string, never null, both in the constructor
        /// and in the defaulting pass of doDeserialize.
        /// </summary>
        public string[] MultiAddressH264
        {
            get
            {
                return this.m_MultiAddressH264;
            }
        }

        /// <summary>
        /// MultiPortH264 defaults to 0x8628 (34344) per slot, three above the audio port default of
        /// 34341.
        /// </summary>
        public int[] MultiPortH264
        {
            get
            {
                return this.m_MultiPortH264;
            }
        }

        /// <summary>
        /// DFFCSet is the only flag array here whose default is true for every slot;
        /// AudioSupported, further up, also defaults to true.
        /// </summary>
        public bool[] DFFCSet
        {
            get
            {
                return this.m_DFFCSet;
            }
        }

        public CameraLiveMode[] CameraLiveMode
        {
            get
            {
                return this.m_CameraLiveMode;
            }
            set
            {
                this.m_CameraLiveMode = value;
            }
        }

        /// <summary>
        /// The audio "...Set" properties from here down return int arrays and a bool array. Their
        /// starting values come from the constructor.
        /// </summary>
        public int[] CameraAudioInputSet
        {
            get
            {
                return this.m_CameraAudioInput;
            }
        }

        public int[] CameraAudioMicSenseSet
        {
            get
            {
                return this.m_CameraAudioMicSense;
            }
        }

        public int[] CameraAudioFilterSet
        {
            get
            {
                return this.m_CameraAudioFilter;
            }
        }

        public int[] CameraAudioOutputLevelSet
        {
            get
            {
                return this.m_CameraAudioOutputLevel;
            }
        }

        public int[] CameraAudioMutePanTiltSet
        {
            get
            {
                return this.m_CameraAudioMutePanTilt;
            }
        }

        public int[] CameraAudioMuteZoomSet
        {
            get
            {
                return this.m_CameraAudioMuteZoom;
            }
        }

        public bool[] CameraAudioOutputSet
        {
            get
            {
                return this.m_CameraAudioOutputSet;
            }
        }

        // AAC対応.
        public AudioCodecMode[] PC2CameraAudioCodecMode
        {
            get
            {
                return this.m_PC2CameraAudioCodecMode;
            }
        }

        /// <summary>
        /// Definition and DispModeSw have setters and start at SD and Standard for every slot.
        /// </summary>
        public Definition[] Definition
        {
            get
            {
                return this.m_Definition;
            }
            set
            {
                this.m_Definition = value;
            }
        }

        public DisplayModeSw[] DispModeSw
        {
            get
            {
                return this.m_DispModeSw;
            }
            set
            {
                this.m_DispModeSw = value;
            }
        }

        public MainBodySw[] MainBodySw
        {
            get
            {
                return this.m_MainBodySw;
            }
        }

        /// <summary>
        /// The property name matches the enum RtpProtocolType. That is why the constructor and
        /// doDeserialize qualify the enum with the namespace.
        /// </summary>
        public RtpProtocolType[] RtpProtocolType
        {
            get
            {
                return this.m_RtpProtocol;
            }
            set
            {
                this.m_RtpProtocol = value;
            }
        }

        /// <summary>
        /// Every slot starts as an empty string, so after the constructor or a Load this array
        /// holds no null entries unless a caller puts one in.
        /// </summary>
        public string[] RtspAddUri
        {
            get
            {
                return this.m_RtspAddUri;
            }
            set
            {
                this.m_RtspAddUri = value;
            }
        }

        /// <summary>
        /// RtspPort starts at 0 for every slot. Other fields in this class that default to 0 also
        /// receive 0 from the defaulting pass in doDeserialize.
        /// </summary>
        public int[] RtspPort
        {
            get
            {
                return this.m_RtspPort;
            }
            set
            {
                this.m_RtspPort = value;
            }
        }

        public ResolutionType[] ResolutionType
        {
            get
            {
                return this.m_ResolutionType;
            }
            set
            {
                this.m_ResolutionType = value;
            }
        }

        public ModelAudioProtocol[] ModelAudioProtocol
        {
            get
            {
                return this.m_AudioProtocol;
            }
            set
            {
                this.m_AudioProtocol = value;
            }
        }

        /// <summary>
        /// JpegFooterSize defaults to 0 per slot. It is the second-to-last array written to the
        /// file.
        /// </summary>
        public int[] JpegFooterSize
        {
            get
            {
                return this.m_JpegFooterSize;
            }
            set
            {
                this.m_JpegFooterSize = value;
            }
        }

        /// <summary>
        /// StreamDefault is the last array written to and read from the file. It is therefore null
        /// after reading whenever reading stopped before the end.
        /// </summary>
        public bool[] StreamDefault
        {
            get
            {
                return this.m_bStreamDefault;
            }
            set
            {
                this.m_bStreamDefault = value;
            }
        }

        /// <summary>
        /// The constructor loops over slots 0 through 127 and gives every slot the same defaults.
        /// The fields it leaves out (enabled, host, password, title, image mode, port, proxy, SSL)
        /// keep their zero values: false, null or 0.
        /// </summary>
        public CameraSetting()
        {
            for (int i = 0; i < 0x80; i++)
            {
                // These three serialized arrays get their defaults only here. A loaded file
                // overwrites them completely.
                this.m_liveRate[i] = LiveRate.LiveRate_point5s;
                this.m_quality[i] = Quality.Enhanced;
                this.m_Resolution[i] = 2;

                // WJHB対応.
                this.m_bAudioSupported[i] = true;
                this.m_bEnableAudio[i] = false;
                // 0x8625 is 34341; the defaulting pass in doDeserialize uses the same value.
                this.m_Audioport[i] = 0x8625;

                this.m_bEnableAudioLiveRec[i] = false;
                // The enum is qualified with the namespace because the class has a property named
                // CameraModel that would otherwise be found first.
                this.m_CameraModel[i] = CameraManagement.CameraModel.NonLoad;
                this.m_CameraModelCodec[i] = CameraManagement.CameraModelCodec.Jpeg;
                this.m_CameraJpegFooterStatus[i] = CameraManagement.CameraJpegFooterStatus.NormalOnly;
                this.m_PC2CameraAudioHz[i] = AudioSamplingHz.Hz12000;
                this.m_PC2CameraAudioBitNum[i] = AudioBitNum.Bit16;

                // RTP対応.
                this.m_liveRateH264[i] = LiveRateH264.LiveRateH264_N5ips_P5ips;
                this.m_qualityH264[i] = Quality.Enhanced;
                this.m_ResolutionH264[i] = 2;
                this.m_bEnableAudioH264[i] = false;
                this.m_ProtocolH264[i] = CameraManagement.ProtocolH264.UdpUnicast;
                // 0xf63 is 3939.
                this.m_UniPortH264[i] = 0xf63;
                this.m_bMultiSetH264[i] = false;
                // An empty string rather than null, so readers of MultiAddressH264 get a string
                // for every slot.
                this.m_MultiAddressH264[i] = "";
                // 0x8628 is 34344.
                this.m_MultiPortH264[i] = 0x8628;
                this.m_DFFCSet[i] = true;
                this.m_CameraLiveMode[i] = CameraManagement.CameraLiveMode.Jpeg;
                this.m_CameraAudioInput[i] = 0;
                this.m_CameraAudioOutputSet[i] = false;
                this.m_CameraAudioMicSense[i] = 3;
                this.m_CameraAudioFilter[i] = 0;
                this.m_CameraAudioOutputLevel[i] = 1;
                this.m_CameraAudioMutePanTilt[i] = 0;
                this.m_CameraAudioMuteZoom[i] = 0;

                // AAC対応.
                this.m_PC2CameraAudioCodecMode[i] = AudioCodecMode.LPCM;

                // The remaining defaults match, value for value, the fallbacks that doDeserialize
                // uses when a file has no envelope for these arrays.
                this.m_Definition[i] = CameraManagement.Definition.SD;
                this.m_DispModeSw[i] = DisplayModeSw.Standard;
                this.m_MainBodySw[i] = CameraManagement.MainBodySw.NoUse;
                this.m_RtpProtocol[i] = CameraManagement.RtpProtocolType.H264_OldProtocol;
                this.m_RtspAddUri[i] = "";
                this.m_RtspPort[i] = 0;
                this.m_ResolutionType[i] = CameraManagement.ResolutionType.H264Jpeg_1280_720p;
                this.m_AudioProtocol[i] = CameraManagement.ModelAudioProtocol.ModelAudio_UDP;
                this.m_JpegFooterSize[i] = 0;
                this.m_bStreamDefault[i] = false;
            }
        }
        
        /// <summary>
        /// Instance creates a default-filled object the first time it is read. The setter is how
        /// doDeserialize installs the object read from the file. Any reference obtained before a
        /// Load keeps pointing at the replaced object.
        /// </summary>
        public static CameraSetting Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CameraSetting();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Save turns any exception from doSerialize, such as a missing settings folder, into a
        /// false result instead of throwing. doSerialize always writes CameraSetting.Instance, so
        /// calling Save on any CameraSetting object writes the current shared one.
        /// </summary>
        public bool Save()
        {
            bool flag = true;
            try
            {
                // The lock is taken on this object. It holds only against other code that locks
                // the same object.
                lock (this)
                {
                    this.doSerialize();
                }
            }
            catch (Exception)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Load returns true when the file is missing or reads cleanly, and false when reading
        /// throws. Example: on a first run with no file, fileExistCheck creates an empty file and
        /// returns false, then Save fills it with the current Instance, and Load returns true.
        /// </summary>
        public bool Load()
        {
            bool result = true;
            // fileExistCheck is called outside the try. An exception it raises, for example from
            // File.Create when the folder is missing, propagates to Load's caller.
            if (fileExistCheck() == true)
            {
                try
                {
                    lock (this)
                    {
                        // On success, Instance is now a new object built from the file, not this
                        // one.
                        this.doDeserialize();
                    }
                }
                catch (Exception)
                {
                    // Reached by any exception except an XmlException inside the array reads,
                    // which doDeserialize swallows. Examples are a bad first envelope or a cast to
                    // the wrong array type.
                    result = false;
                    // This rewrites the file from whatever Instance holds at this point. If the
                    // first envelope was already read, that is the new object; Save's own result
                    // is ignored.
                    this.Save();
                }
            }
            else
            {             
                // The file did not exist and fileExistCheck just created it empty. Writing now
                // gives the next Load a full file of defaults.
                this.Save();
            }
            return result;
        }

        /// <summary>
        /// fileExistCheck returns true only if the file already exists. Otherwise it creates a
        /// zero-length file and returns false, so a missing file is never handed to doDeserialize.
        /// </summary>
        private bool fileExistCheck()
        {
            bool ret = false;

            if(File.Exists(SettingFileName))
            {
                ret = true;
            }
            else
            {
                // The handle is closed at once so that the FileStream opened later by Save can
                // open and truncate the file.
                FileStream tFile = File.Create(SettingFileName);
                tFile.Close();
            }

            return ret;
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so each save writes 39 envelopes from
        /// scratch: the object, then 38 arrays. The order of these calls is the file format.
        /// doDeserialize reads by position, so a new array must be appended at the end of both
        /// lists; an array inserted in the middle would shift every later envelope into the wrong
        /// field.
        /// </summary>
        private void doSerialize()
        {
            SoapFormatter formatter = new SoapFormatter();
            using (Stream stream = new FileStream(SettingFileName, FileMode.Create))
            {
                // Serializing the object writes only its fields that lack [NonSerialized]. Every
                // other array needs its own call below.
                formatter.Serialize(stream, CameraSetting.Instance);
                formatter.Serialize(stream, CameraSetting.Instance.m_bEnableAudio);
                formatter.Serialize(stream, CameraSetting.Instance.m_bEnableAudioLiveRec);
                formatter.Serialize(stream, CameraSetting.Instance.m_Audioport);
                formatter.Serialize(stream, CameraSetting.Instance.m_bAudioSupported);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraModel);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraModelCodec);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraJpegFooterStatus);
                formatter.Serialize(stream, CameraSetting.Instance.m_PC2CameraAudioHz);
                formatter.Serialize(stream, CameraSetting.Instance.m_PC2CameraAudioBitNum);

                // The H.264 stream arrays follow the nine audio and model arrays, so they are
                // envelopes 11 to 16.
                formatter.Serialize(stream, CameraSetting.Instance.m_liveRateH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_qualityH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_ResolutionH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_bEnableAudioH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_ProtocolH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_UniPortH264);

                formatter.Serialize(stream, CameraSetting.Instance.m_bMultiSetH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_MultiAddressH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_MultiPortH264);
                formatter.Serialize(stream, CameraSetting.Instance.m_DFFCSet);

                formatter.Serialize(stream, CameraSetting.Instance.m_CameraLiveMode);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioInput);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioOutputSet);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioMicSense);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioFilter);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioOutputLevel);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioMutePanTilt);
                formatter.Serialize(stream, CameraSetting.Instance.m_CameraAudioMuteZoom);
                formatter.Serialize(stream, CameraSetting.Instance.m_PC2CameraAudioCodecMode);

                // The final ten arrays, from m_Definition through m_bStreamDefault, are envelopes
                // 30 to 39 and are the first to be missing from a file with fewer envelopes.
                formatter.Serialize(stream, CameraSetting.Instance.m_Definition);
                formatter.Serialize(stream, CameraSetting.Instance.m_DispModeSw);
                formatter.Serialize(stream, CameraSetting.Instance.m_MainBodySw);
                formatter.Serialize(stream, CameraSetting.Instance.m_RtpProtocol);
                formatter.Serialize(stream, CameraSetting.Instance.m_RtspAddUri);
                formatter.Serialize(stream, CameraSetting.Instance.m_RtspPort);
                formatter.Serialize(stream, CameraSetting.Instance.m_ResolutionType);
                formatter.Serialize(stream, CameraSetting.Instance.m_AudioProtocol);
                formatter.Serialize(stream, CameraSetting.Instance.m_JpegFooterSize);
                formatter.Serialize(stream, CameraSetting.Instance.m_bStreamDefault);

            }
        }

        /// <summary>
        /// doDeserialize replaces Instance with the first envelope's object. It then fills that
        /// object's [NonSerialized] arrays from the following envelopes in doSerialize's order, and
        /// finally gives defaults to any array left null.
        /// </summary>
        private void doDeserialize()
        {
            SoapFormatter formatter = new SoapFormatter();
            // The file holds several SOAP envelopes; Mono's SoapFormatter reads a stream as one XML
            // document, so each envelope is read from a stream of its own.
            string[] envelopes = File.ReadAllText(SettingFileName).Split(new string[] { SoapEnvelopeEnd }, StringSplitOptions.None);
            // Worked split: a file of 39 envelopes yields 40 pieces. Pieces 0 to 38 each hold one
            // envelope without its closing tag, and piece 39 is whatever text follows the last
            // tag.
            int next = 0;
            // Each call takes the next piece and puts the closing tag back on it. Once every piece
            // has been handed out, it returns an empty stream. Every Deserialize call below uses
            // exactly one piece, so the calls must keep doSerialize's order.
            Stream NextEnvelope() => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(next < envelopes.Length ? envelopes[next++] + SoapEnvelopeEnd : ""));
            {
                // WJHB対応.
                CameraSetting.Instance = (CameraSetting)formatter.Deserialize(NextEnvelope());

                // An XmlException here ends reading silently. Arrays already assigned keep the
                // file's values, and those not reached stay null for the defaulting pass below.
                // Other exceptions, such as a failed cast when an envelope holds a different array
                // type, are not caught and reach Load.
                try
                {
                    // The nine audio and model arrays are read in the same order doSerialize wrote
                    // them, which makes them envelopes 2 to 10.
                    CameraSetting.Instance.m_bEnableAudio = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_bEnableAudioLiveRec = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_Audioport = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_bAudioSupported = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraModel = (CameraModel[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraModelCodec = (CameraModelCodec[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraJpegFooterStatus = (CameraJpegFooterStatus[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_PC2CameraAudioHz = (AudioSamplingHz[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_PC2CameraAudioBitNum = (AudioBitNum[])formatter.Deserialize(NextEnvelope());

                    // These calls are the H.264 stream settings, envelopes 11 to 16.
                    CameraSetting.Instance.m_liveRateH264 = (LiveRateH264[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_qualityH264 = (Quality[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_ResolutionH264 = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_bEnableAudioH264 = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_ProtocolH264 = (ProtocolH264[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_UniPortH264 = (int[])formatter.Deserialize(NextEnvelope());

                    // These calls are the multicast settings and DFFCSet, envelopes 17 to 20.
                    CameraSetting.Instance.m_bMultiSetH264 = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_MultiAddressH264 = (string[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_MultiPortH264 = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_DFFCSet = (bool[])formatter.Deserialize(NextEnvelope());

                    // These calls are the live mode and camera audio arrays, ending with the codec
                    // mode, envelopes 21 to 29.
                    CameraSetting.Instance.m_CameraLiveMode = (CameraLiveMode[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioInput = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioOutputSet = (bool[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioMicSense = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioFilter = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioOutputLevel = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioMutePanTilt = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_CameraAudioMuteZoom = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_PC2CameraAudioCodecMode = (AudioCodecMode[])formatter.Deserialize(NextEnvelope());

                    // These calls are the last ten envelopes, 30 to 39. Any new array must be read
                    // after m_bStreamDefault, in the same position where doSerialize writes it.
                    CameraSetting.Instance.m_Definition = (Definition[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_DispModeSw = (DisplayModeSw[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_MainBodySw = (MainBodySw[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_RtpProtocol = (RtpProtocolType[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_RtspAddUri = (string[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_RtspPort = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_ResolutionType = (ResolutionType[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_AudioProtocol = (ModelAudioProtocol[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_JpegFooterSize = (int[])formatter.Deserialize(NextEnvelope());
                    CameraSetting.Instance.m_bStreamDefault = (bool[])formatter.Deserialize(NextEnvelope());

                }
                catch (System.Xml.XmlException)
                {
                }
               
                #region 互換性追加分

                // WJHB対応.

                // 音声に関する変数
                // ライブ映像取得中に音声取得
                if (CameraSetting.Instance.m_bEnableAudio == null)
                {
                    // Each block from here on runs only for an array that is still null, meaning
                    // the file had no envelope for it or reading stopped earlier. It fills all 128
                    // slots with a default. An array that came from the file is kept as it is,
                    // whatever its length.
                    CameraSetting.Instance.m_bEnableAudio = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bEnableAudio[n] = false;
                    }
                }

                // ライブ映像記録中に音声記録
                if (CameraSetting.Instance.m_bEnableAudioLiveRec == null)
                {
                    CameraSetting.Instance.m_bEnableAudioLiveRec = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bEnableAudioLiveRec[n] = false;
                    }
                }

                // 音声通信用ポート
                if (CameraSetting.Instance.m_Audioport == null)
                {
                    // The audio port falls back to 34341, the same value the constructor uses.
                    CameraSetting.Instance.m_Audioport = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_Audioport[n] = 0x8625;
                    }
                }

                // 音声対応のカメラか
                if (CameraSetting.Instance.m_bAudioSupported == null)
                {
                    // The fallback marks every slot as audio-capable, as a fresh instance does.
                    CameraSetting.Instance.m_bAudioSupported = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bAudioSupported[n] = true;
                    }
                }

                // カメラ機種
                if (CameraSetting.Instance.m_CameraModel == null)
                {
                    // A camera model that is not yet known falls back to NonLoad, and the codec in
                    // the next block falls back to Jpeg.
                    CameraSetting.Instance.m_CameraModel = new CameraModel[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraModel[n] = CameraManagement.CameraModel.NonLoad;
                    }
                }

                // JPEGのみ対応か、Jpeg/H264対応機か
                if (CameraSetting.Instance.m_CameraModelCodec == null)
                {
                    CameraSetting.Instance.m_CameraModelCodec = new CameraModelCodec[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraModelCodec[n] = CameraManagement.CameraModelCodec.Jpeg;
                    }
                }

                // Jpeg Footerの状態
                if (CameraSetting.Instance.m_CameraJpegFooterStatus == null)
                {
                    CameraSetting.Instance.m_CameraJpegFooterStatus = new CameraJpegFooterStatus[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraJpegFooterStatus[n] = CameraManagement.CameraJpegFooterStatus.NormalOnly;
                    }
                }

                // 音声取得時のサンプリングレート
                if (CameraSetting.Instance.m_PC2CameraAudioHz == null)
                {
                    CameraSetting.Instance.m_PC2CameraAudioHz = new AudioSamplingHz[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_PC2CameraAudioHz[n] = AudioSamplingHz.Hz12000;
                    }
                }

                // 音声取得時の量子化ビット数
                if (CameraSetting.Instance.m_PC2CameraAudioBitNum == null)
                {
                    CameraSetting.Instance.m_PC2CameraAudioBitNum = new AudioBitNum[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_PC2CameraAudioBitNum[n] = AudioBitNum.Bit16;
                    }
                }

                // プロトコル追加
                if (CameraSetting.Instance.m_liveRateH264 == null)
                {
                    // The H.264 fallbacks in the blocks from here on use the same values as the
                    // constructor: N5ips_P5ips, Enhanced, resolution 2, audio off, UdpUnicast.
                    CameraSetting.Instance.m_liveRateH264 = new LiveRateH264[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_liveRateH264[n] = LiveRateH264.LiveRateH264_N5ips_P5ips;
                    }
                }

                if (CameraSetting.Instance.m_qualityH264 == null)
                {
                    CameraSetting.Instance.m_qualityH264 = new Quality[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_qualityH264[n] = Quality.Enhanced;
                    }
                }

                if (CameraSetting.Instance.m_ResolutionH264 == null)
                {
                    CameraSetting.Instance.m_ResolutionH264 = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_ResolutionH264[n] = 2;
                    }
                }

                if (CameraSetting.Instance.m_bEnableAudioH264 == null)
                {
                    CameraSetting.Instance.m_bEnableAudioH264 = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bEnableAudioH264[n] = false;
                    }
                }

                if (CameraSetting.Instance.m_ProtocolH264 == null)
                {
                    CameraSetting.Instance.m_ProtocolH264 = new ProtocolH264[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_ProtocolH264[n] = CameraManagement.ProtocolH264.UdpUnicast;
                    }
                }

                if (CameraSetting.Instance.m_UniPortH264 == null)
                {
                    CameraSetting.Instance.m_UniPortH264 = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // 0xf63, which is 3939, as in the constructor.
                        CameraSetting.Instance.m_UniPortH264[n] = 0xf63;
                    }
                }

                if (CameraSetting.Instance.m_bMultiSetH264 == null)
                {
                    CameraSetting.Instance.m_bMultiSetH264 = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bMultiSetH264[n] = false;
                    }
                }

                if (CameraSetting.Instance.m_MultiAddressH264 == null)
                {
                    CameraSetting.Instance.m_MultiAddressH264 = new string[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // The multicast address falls back to empty strings rather than nulls.
                        CameraSetting.Instance.m_MultiAddressH264[n] = "";
                    }
                }

                if (CameraSetting.Instance.m_MultiPortH264 == null)
                {
                    CameraSetting.Instance.m_MultiPortH264 = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // 0x8628, which is 34344, as in the constructor.
                        CameraSetting.Instance.m_MultiPortH264[n] = 0x8628;
                    }
                }

                if (CameraSetting.Instance.m_DFFCSet == null)
                {
                    CameraSetting.Instance.m_DFFCSet = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // DFFCSet falls back to true for every slot.
                        CameraSetting.Instance.m_DFFCSet[n] = true;
                    }
                }

                if (CameraSetting.Instance.m_CameraLiveMode == null)
                {
                    CameraSetting.Instance.m_CameraLiveMode = new CameraLiveMode[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // The live mode falls back to Jpeg, matching the codec fallback
                        // CameraModelCodec.Jpeg above.
                        CameraSetting.Instance.m_CameraLiveMode[n] = CameraManagement.CameraLiveMode.Jpeg;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioInput == null)
                {
                    CameraSetting.Instance.m_CameraAudioInput = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioInput[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioOutputSet == null)
                {
                    CameraSetting.Instance.m_CameraAudioOutputSet = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioOutputSet[n] = false;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioMicSense == null)
                {
                    CameraSetting.Instance.m_CameraAudioMicSense = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioMicSense[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioFilter == null)
                {
                    CameraSetting.Instance.m_CameraAudioFilter = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioFilter[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioOutputLevel == null)
                {
                    CameraSetting.Instance.m_CameraAudioOutputLevel = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioOutputLevel[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioMutePanTilt == null)
                {
                    CameraSetting.Instance.m_CameraAudioMutePanTilt = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioMutePanTilt[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_CameraAudioMuteZoom == null)
                {
                    CameraSetting.Instance.m_CameraAudioMuteZoom = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_CameraAudioMuteZoom[n] = 0;
                    }
                }

                // AAC対応.
                if (CameraSetting.Instance.m_PC2CameraAudioCodecMode == null)
                {
                    // The codec mode falls back to LPCM for every slot.
                    CameraSetting.Instance.m_PC2CameraAudioCodecMode = new AudioCodecMode[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_PC2CameraAudioCodecMode[n] = AudioCodecMode.LPCM;
                    }
                }

                if (CameraSetting.Instance.m_Definition == null)
                {
                    CameraSetting.Instance.m_Definition = new Definition[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_Definition[n] = CameraManagement.Definition.SD;
                    }
                }

                if (CameraSetting.Instance.m_DispModeSw == null)
                {
                    CameraSetting.Instance.m_DispModeSw = new DisplayModeSw[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_DispModeSw[n] = DisplayModeSw.Standard;
                    }
                }

                if (CameraSetting.Instance.m_MainBodySw == null)
                {
                    CameraSetting.Instance.m_MainBodySw = new MainBodySw[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_MainBodySw[n] = CameraManagement.MainBodySw.NoUse;
                    }
                }

                if (CameraSetting.Instance.m_RtpProtocol == null)
                {
                    CameraSetting.Instance.m_RtpProtocol = new RtpProtocolType[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // The RTP protocol falls back to H264_OldProtocol, as in the constructor.
                        CameraSetting.Instance.m_RtpProtocol[n] = CameraManagement.RtpProtocolType.H264_OldProtocol;
                    }
                }

                if (CameraSetting.Instance.m_RtspAddUri == null)
                {
                    CameraSetting.Instance.m_RtspAddUri = new string[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // RTSP URIs fall back to empty strings, so readers never meet a null array
                        // here.
                        CameraSetting.Instance.m_RtspAddUri[n] = "";
                    }
                }

                if (CameraSetting.Instance.m_RtspPort == null)
                {
                    CameraSetting.Instance.m_RtspPort = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_RtspPort[n] = 0;
                    }
                }

                if (CameraSetting.Instance.m_ResolutionType == null)
                {
                    CameraSetting.Instance.m_ResolutionType = new ResolutionType[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        // The resolution type falls back to H264Jpeg_1280_720p for every slot.
                        CameraSetting.Instance.m_ResolutionType[n] = CameraManagement.ResolutionType.H264Jpeg_1280_720p;
                    }
                }

                if (CameraSetting.Instance.m_AudioProtocol == null)
                {
                    CameraSetting.Instance.m_AudioProtocol = new ModelAudioProtocol[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_AudioProtocol[n] = CameraManagement.ModelAudioProtocol.ModelAudio_UDP;
                    }
                }

                if (CameraSetting.Instance.m_JpegFooterSize == null)
                {
                    CameraSetting.Instance.m_JpegFooterSize = new int[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_JpegFooterSize[n] = 0;
                    }
                }

                // m_bStreamDefault is the last envelope, so this block runs whenever reading
                // stopped before the end of the list.
                if (CameraSetting.Instance.m_bStreamDefault == null)
                {
                    CameraSetting.Instance.m_bStreamDefault = new bool[0x80];

                    for (int n = 0; n < 0x80; n++)
                    {
                        CameraSetting.Instance.m_bStreamDefault[n] = false;
                    }
                }

                #endregion                
            }
        }
    }
}
