using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
    /// <summary>
    /// This class is intended to manage mixer volume/mute.
    /// </summary>
    public class SoundManager : IDisposable, IMessageFilter
    {
        #region Lib function declaration & definition

#pragma warning disable 1591   //Disable warning when public element does not comment on


        // Settings for some objects
        private const uint
            MMSYSERR_NOERROR = 0,
            MMSYSERR_BADDEVICEID = 2,
            MMSYSERR_INVALHANDLE = 5,
            MMSYSERR_INVALPARAM = 11,
            MIXER_OBJECTF_HANDLE = 0x80000000,
            CALLBACK_WINDOW = 0x10000,
            MIXER_OBJECTF_AUX = 0x50000000,
            MIXER_OBJECTF_HMIDIIN = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIDIIN,
            MIXER_OBJECTF_HMIDIOUT = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIDIOUT,
            MIXER_OBJECTF_MIDIIN = 0x40000000,
            MIXER_OBJECTF_MIDIOUT = 0x30000000,
            MIXER_OBJECTF_MIXER = 0x00000000,
            MIXER_OBJECTF_HMIXER = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIXER,
            MIXER_OBJECTF_WAVEIN = 0x20000000,
            MIXER_OBJECTF_HWAVEIN = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_WAVEIN,
            MIXER_OBJECTF_WAVEOUT = 0x10000000,
            MIXER_OBJECTF_HWAVEOUT = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_WAVEOUT;

        // Error codes of the mixer API (In addition to above value)
        private const uint
            MMSYSERR_ALLOCATED = 4,
            MMSYSERR_INVALFLAG = 10,
            MMSYSERR_NODRIVER = 6,
            MMSYSERR_NOMEM = 7;

        // Flags for mixerGetControlDetails()
        private const uint
            MIXER_GETCONTROLDETAILSF_VALUE = 0x00000000;

        // Flags for mixerGetLineInfo()
        private const uint
            MIXER_GETLINEINFOF_DESTINATION = 0x00000000,
            MIXER_GETLINEINFOF_SOURCE = 0x00000001,
            MIXER_GETLINEINFOF_LINEID = 0x00000002,
            MIXER_GETLINEINFOF_COMPONENTTYPE = 0x00000003,
            MIXER_GETLINEINFOF_TARGETTYPE = 0x00000004,
            MIXER_SHORT_NAME_CHARS = 16,
            MIXER_LONG_NAME_CHARS = 64;

        // Flags for MIXERLINE.fdwLine
        private const uint
            MIXERLINE_LINEF_ACTIVE = 0x00000001,
            MIXERLINE_LINEF_DISCONNECTED = 0x00008000,
            MIXERLINE_LINEF_SOURCE = 0x80000000;

        // Common types for MIXERLINE.dwComponentType
        private const uint
            MIXERLINE_COMPONENTTYPE_DST_UNDEFINED = 0,
            MIXERLINE_COMPONENTTYPE_DST_DIGITAL = 1,
            MIXERLINE_COMPONENTTYPE_DST_LINE = 2,
            MIXERLINE_COMPONENTTYPE_DST_MONITOR = 3,
            MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = 4,
            MIXERLINE_COMPONENTTYPE_DST_HEADPHONES = 5,
            MIXERLINE_COMPONENTTYPE_DST_TELEPHONE = 6,
            MIXERLINE_COMPONENTTYPE_DST_WAVEIN = 7,
            MIXERLINE_COMPONENTTYPE_DST_VOICEIN = 8,
            MIXERLINE_COMPONENTTYPE_DST_LAST = 8;

        // Types for MIXERLINE.Target.dwType
        private const uint
            MIXERLINE_TARGETTYPE_UNDEFINED = 0,
            MIXERLINE_TARGETTYPE_WAVEOUT = 1,
            MIXERLINE_TARGETTYPE_WAVEIN = 2,
            MIXERLINE_TARGETTYPE_MIDIOUT = 3,
            MIXERLINE_TARGETTYPE_MIDIIN = 4,
            MIXERLINE_TARGETTYPE_AUX = 5;

        // Message definition
        private const int   // values are copied from mmsystem.h and the msdn website
            MAXPNAMELEN = 32,
            MM_MIXM_LINE_CHANGE = 0x3D0,
            MM_MIXM_CONTROL_CHANGE = 0x3D1;

        //
        // Settings for mute/volume control
        //

        // MIXER_GETLINECONTROLSF_ONEBYTYPE used in mixerGetLineControls()
        private const uint MIXER_GETLINECONTROLSF_ONEBYTYPE = 0x00000002;

        // Flags for MIXERCONTROLDETAILS.fdwDetails
        private const uint
            MIXER_SETCONTROLDETAILSF_VALUE = 0x00000000;

        // Flags for MIXERCONTROL.fdwControl
        private const uint
            MIXERCONTROL_CONTROLF_UNIFORM = 0x00000001,
            MIXERCONTROL_CONTROLF_MULTIPLE = 0x00000002;

        // Class for MIXERCONTROL.dwControlType
        private const uint
            MIXERCONTROL_CT_CLASS_FADER = 0x50000000,
            MIXERCONTROL_CT_CLASS_SWITCH = 0x20000000;

        // Data types for MIXERCONTROL.dwControlType
        private const uint
            MIXERCONTROL_CT_SC_SWITCH_BOOLEAN = 0x00000000;

        // Unit for MIXERCONTROL.dwControlType
        private const uint
            MIXERCONTROL_CT_UNITS_BOOLEAN = 0x00010000,
            MIXERCONTROL_CT_UNITS_UNSIGNED = 0x00030000;

        // Mixer control type for MIXERCONTROL.dwControlType
        private const uint
            MIXERCONTROL_CONTROLTYPE_BOOLEAN =
                (MIXERCONTROL_CT_CLASS_SWITCH |
                MIXERCONTROL_CT_SC_SWITCH_BOOLEAN |
                MIXERCONTROL_CT_UNITS_BOOLEAN),
            MIXERCONTROL_CONTROLTYPE_FADER =
                (MIXERCONTROL_CT_CLASS_FADER |
                MIXERCONTROL_CT_UNITS_UNSIGNED),
            MIXERCONTROL_CONTROLTYPE_MUTE =
                (MIXERCONTROL_CONTROLTYPE_BOOLEAN + 2),
            MIXERCONTROL_CONTROLTYPE_VOLUME =
                (MIXERCONTROL_CONTROLTYPE_FADER + 1);


        /// <summary>
        /// Struct for getting sound mixer capabilities
        /// </summary>
        public struct MIXERCAPS
        {
            ///<summary>Manufacturer ID</summary>
            public ushort wMid;       
            ///<summary>Product ID</summary>
            public ushort wPid;       
            ///<summary>Version of the driver</summary>
            public uint vDriverVersion;
            ///<summary>Product name</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAXPNAMELEN))] 
            public string szPname;
            ///<summary>Miscellaneous support of the device</summary>
            public uint fdwSupport; 
            ///<summary>Count of destinations on the mixer device</summary>
            public uint cDestinations;
        }

        /// <summary>
        /// Struct for getting mixer line target information
        /// </summary>
        public struct MIXERCAPS_TARGET
        {
            ///<summary>Target media type</summary>
            public uint dwType;       
            ///<summary>Device Id of the driver</summary>
            public uint dwDeviceID;
            ///<summary>Manufacturer ID</summary>
            public ushort wMid;       
            ///<summary>Product ID</summary>
            public ushort wPid;       
            ///<summary>Version of the driver</summary>
            public uint vDriverVersion;
            ///<summary>Product name</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAXPNAMELEN))] 
            public string szPname;
        }

        /// <summary>
        /// Struct for controlling mixer value of the mute and the volume
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 148)]
        unsafe struct MIXERCONTROL
        {
            ///<summary>Count of bytes of the struct. If this value is not correct, some functions returns an error.</summary>
            [FieldOffset(0)]
            public uint cbStruct;
            ///<summary>Control id</summary>
            [FieldOffset(4)]
            public uint dwControlID;
            ///<summary>Types of control(such as sound quality and volume). This is available to judge a type of value returned.</summary>
            [FieldOffset(8)]
            public uint dwControlType; 
            ///<summary>Information about control. Uniform or flexible</summary>
            [FieldOffset(12)]
            public uint fdwControl;    

            // Count for flattened array. This is in use when you get value of the mute and the volume for each channel.
            [FieldOffset(16)]
            public uint cMultipleItems;
            /// <summary>
            /// Short name of the control
            /// </summary>
            // Fixed ANSI byte buffers: Mono refuses a string field at an offset that is not
            // pointer-aligned (20, 36) in an explicit layout.
            [FieldOffset(20)]
            public fixed byte szShortName[16];
            /// <summary>
            /// Full name of the control
            /// </summary>
            [FieldOffset(36)]
            public fixed byte szName[64];

            // Maximum value and the minimum value.
            [FieldOffset(100)]
            public int Bounds_lMinimum;
            /// <summary>
            /// Bounds is a native union of six DWORDs at offsets 100 to 123, so the signed and
            /// unsigned fields overlay the same bytes. Metrics is another 24-byte union at 124,
            /// giving 124 + 24 = 148, the declared Size.
            /// </summary>
            [FieldOffset(104)]
            public int Bounds_lMaximum;
            /// <summary>
            /// Same four bytes as Bounds_lMinimum. The unsigned view applies to fader controls like
            /// the volume control here.
            /// </summary>
            [FieldOffset(100)]
            public uint Bounds_dwMinimum;
            /// <summary>
            /// Same four bytes as Bounds_lMaximum.
            /// </summary>
            [FieldOffset(104)]
            public uint Bounds_dwMaximum;

            // Valid settings value
            [FieldOffset(124)]
            public uint Metrics_cSteps;
            /// <summary>
            /// Overlays Metrics_cSteps. Only one of the two is meaningful for a given control type.
            /// </summary>
            [FieldOffset(124)]
            public uint Metrics_cbCustomData;
        }

        /// <summary>
        /// Struct for any of the mixer controls.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        struct MIXERCONTROLDETAILS
        {
            /// <summary>
            /// Count of bytes of the struct. If this value is not correct, some functions returns an error.
            /// </summary>
            [FieldOffset(0)]
            public uint cbStruct;
            /// <summary>ID of the control whose data is being retrieved or set.</summary>
            [FieldOffset(4)]
            public uint dwControlID;
            /// <summary>Count of channels when you get or set the values.</summary>
            [FieldOffset(8)]
            public uint cChannels;
            /// <summary>Hwnd when you need the notifications</summary>
            [FieldOffset(12)]
            public IntPtr hwndOwner;
            // When you got text of the control, the count of items which received is shown by this value.
            [FieldOffset(12)]
            public uint cMultipleItems;
            /// <summary>Count of bytes of next detail struct</summary>
            [FieldOffset(16)]
            public uint cbDetails;
            /// <summary>Pointer of the details. detail information is in the following struct:
            /// If the mixer control is BOOLEAN type, -> MIXERCONTROLDETAILS_BOOLEAN
            /// If the mixer control is any other type -> MIXERCONTROLDETAILS_UNSIGNED will be used.
            /// </summary>
            [FieldOffset(20)]
            public IntPtr paDetails;
        }
        /// <summary>
        /// One item per channel. Callers here allocate room for one item only, 4 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct MIXERCONTROLDETAILS_BOOLEAN
        {
            public uint fValue;
        }
        /// <summary>
        /// One item per channel. Each fader value is a single DWORD.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct MIXERCONTROLDETAILS_UNSIGNED
        {
            public uint dwValue;
        }

        /// <summary>
        /// Struct for getting mixer line information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MIXERLINE
        {
            public uint cbStruct;               // Size of the structure 
            public uint dwDestination;          // Zero based number of the destination
            public uint dwSource;               // Zero based number of the source if this structure represents a source
            public uint dwLineID;               // Unique line ID
            public uint fdwLine;                // State and information about the line had flags iike LINEF_INACTIVE
            public uint dwUser;                 // User defined field set by the device driver
            public uint dwComponentType;        // Type of the line
            public uint cChannels;              // Count of the channels
            public uint cConnections;           // Count of the connections[= count of the sources when the structure represents a source]
            public uint cControls;              // Count of the controls
            /// <summary>
            /// ByValTStr follows the struct's CharSet, which is Ansi by default, so this takes 16
            /// bytes inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)(MIXER_SHORT_NAME_CHARS))]
            public string szShortName;          // Short name of the line
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)(MIXER_LONG_NAME_CHARS))]
            public string szName;               // Full name of the line
            /// <summary>
            /// Never read, but it must stay so that Marshal.SizeOf(MIXERLINE) includes the target
            /// block. That size is written to cbStruct, and the mixer rejects a wrong cbStruct.
            /// </summary>
            private MIXERCAPS_TARGET Target;    // Target media information of the line
        }

        /// <summary>
        /// Struct for getting and controlling mixer controls for each mixer lines.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        struct MIXERLINECONTROLS
        {
            /// <summary>Size of the structure</summary>
            [FieldOffset(0)]
            public uint cbStruct;
            /// <summary>Unique Id of the line.</summary>
            [FieldOffset(4)]
            public uint dwLineID;
            /// <summary>Id of the requesting control.</summary>
            [FieldOffset(8)]
            public uint dwControlID;
            /// <summary>componet[See definition of the componentType] of control of which you will get(By mixerGetLineControls) or set.</summary>
            [FieldOffset(8)]
            public uint dwControlType;
            /// <summary>Count of controls associated.</summary>
            [FieldOffset(12)]
            public uint cControls;
            /// <summary>Size of each MIXERCONTROL struct.</summary>
            [FieldOffset(16)]
            public uint cbmxctrl;
            /// <summary>Pointer of the MIXERCONTROL struct for retrieved controls' information.</summary>
            [FieldOffset(20)]
            public IntPtr pamxctrl;
        }

        // Declaration of the type of the callback function
        public delegate void StateChangedEventHandler(SoundManager soundManager);


        [DllImport("winmm.dll")]
        static extern public uint mixerGetNumDevs();
        /// <summary>
        /// Declared without a CharSet, so the Ansi entry point binds and szPname marshals as
        /// one-byte characters.
        /// </summary>
        [DllImport("winmm.dll")]
        static extern public uint mixerGetDevCaps(uint uMxID, ref MIXERCAPS pmxcaps, uint cbmxcaps);
        [DllImport("winmm.dll")]
        static extern private int mixerOpen(ref IntPtr phmx, uint pMxId, IntPtr dwCallback, IntPtr dwInstance, uint fdwOpen);
        [DllImport("winmm.dll")]
        static extern private uint mixerGetLineInfo(IntPtr hmxobj, ref MIXERLINE mline, uint flags);
        [DllImport("winmm.dll")]
        static extern private uint mixerGetLineControls(IntPtr hmxobj, ref MIXERLINECONTROLS mls, uint flags);
        [DllImport("winmm.dll")]
        static extern private uint mixerSetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS mcd, uint flags);
        [DllImport("winmm.dll")]
        static extern private uint mixerGetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS mcd, uint flags);
        [DllImport("winmm.dll")]
        static extern private uint mixerClose(IntPtr hmxobj);

#pragma warning restore 1591

        #endregion

        #region   Internal Data

        /// <summary>
        /// Its window handle is given to mixerOpen, so mixer change messages are posted to this
        /// control's thread.
        /// </summary>
        private readonly UserControl m_pOwnerControl = null;            // Owner window

        /// <summary>
        /// Cached values. They are refreshed only when the matching changed flag is set.
        /// </summary>
        private int m_nVolume = 0;
        private bool m_bMute = false;

        private IntPtr hMixer;
        /// <summary>
        /// These start true so the first read always queries the mixer. PreFilterMessage sets them
        /// again on every control change.
        /// </summary>
        private bool m_bVolumeChanged = true;
        private bool m_bMuteChanged = true;
        /// <summary>
        /// Set once under lock(this). After that, every public member returns a default instead of
        /// calling the mixer.
        /// </summary>
        private bool m_bDisposed = false;


        /// <summary>
        /// Also used as input for later lookups. cbStruct and dwComponentType (speakers) must stay
        /// set, because each Init*Control call passes this same struct back to mixerGetLineInfo.
        /// </summary>
        private MIXERLINE mixerLine = new MIXERLINE();
        private MIXERLINECONTROLS mixerLineControlsVolume = new MIXERLINECONTROLS();
        /// <summary>
        /// Only dwControlID and fdwControl are read afterwards, by the get/set helpers.
        /// </summary>
        private MIXERCONTROL mixerControlVolume = new MIXERCONTROL();
        private MIXERLINECONTROLS mixerLineControlsMute = new MIXERLINECONTROLS();
        private MIXERCONTROL mixerControlMute = new MIXERCONTROL();
        #endregion
        #region   Constructor & Destructor Methods

        /// <summary>
        /// Create a new instance of the SoundManager class 
        /// </summary>
        /// <param name="ownerControl">owner window</param>
        public SoundManager(UserControl ownerControl)
        {
            // Must be assigned before InitMixer, which uses the owner's Handle as the callback
            // window.
            m_pOwnerControl = ownerControl;
            hMixer = IntPtr.Zero;
            // Each step runs only if the previous one succeeded.
            bool initMixerRet = InitMixer();
            if (initMixerRet)
            {
                initMixerRet = InitMasterVolumeControl();
            }
            if (initMixerRet)
            {
                initMixerRet = InitMasterMuteControl();
            }
            // On failure the constructor does not throw. It disposes instead, so callers see
            // IsDisposed true, Volume 0 and Mute false.
            if (!initMixerRet)
            {
                // Closes any mixer handle that InitMixer left open before a later step failed.
                Dispose();
            }
        }

        /// <summary>
        /// Runs on the finalizer thread. It closes the mixer handle but leaves the message filter
        /// alone.
        /// </summary>
        ~SoundManager()
        {
            Dispose(false);
        }
       
        #endregion

        #region   Finalize Methods
        /// <summary>
        /// Cancel use of the SoundManager methods
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The mixer handle is already closed, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>Destructor</summary>
        /// <param name="disposing">Shows whether these connections are a destructor or not</param>
        protected void Dispose(bool disposing)
        {
            // Makes disposal happen once even if Dispose and the finalizer race on different
            // threads.
            lock (this)
            {
                if (m_bDisposed)
                {
                    return;
                }
                m_bDisposed = true;
            }

            // Dispose managed object
            if (disposing)
            {
                // Message filters are kept per UI thread, so removal has to happen on a thread
                // that called AddMessageFilter. This is why the finalizer path skips it.
                Application.RemoveMessageFilter(this);
            }
            // Runs on both paths so the native mixer handle is always closed.
            ReleaseMixer();

        }
        #endregion

        #region   Public Methods


        /// <summary>
        /// Gets or sets the master volume
        /// </summary>
        public int Volume
        {
            get
            {
                if (this.IsDisposed)
                {
                    return 0;
                }
                // A pending change notification forces a fresh read, and so does a null owner.
                // Otherwise the cached value is returned without a mixer call.
                if (m_pOwnerControl == null || m_bVolumeChanged)
                {
                    this.m_nVolume = GetMasterVolume();
                    m_bVolumeChanged = false;
                }
                return m_nVolume;
            }
            set
            {
                if (this.IsDisposed)
                {
                    return;
                }
                // Only 0 to 0xffff is accepted. For example, 65535 is set, while 65536 or -1 is
                // ignored silently and leaves the cache as it was.
                if (value < 0 || 0xffff < value)
                    return;
                SetMasterVolume(value);
                // SetMasterVolume reports no result, so the cache takes the requested value
                // whether or not the mixer accepted it.
                m_nVolume = value;
            }
        }
        /// <summary>
        /// Gets or sets the master mute state
        /// </summary>
        public bool Mute
        {
            get
            {
                if (this.IsDisposed)
                {
                    return false;
                }
                if (m_pOwnerControl == null || m_bMuteChanged)
                {
                    this.m_bMute = GetMasterMute();
                    m_bMuteChanged = false;
                }
                return m_bMute;
            }
            set
            {
                if (this.IsDisposed)
                {
                    return;
                }
                SetMasterMute(value);
                // As with Volume, the cache is updated regardless of the outcome of SetMasterMute.
                m_bMute = value;
            }
        }
        /// <summary>
        /// Shows whether these class is "disposed" or not
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return m_bDisposed;
            }
        }

        #endregion

        #region

        /// <summary>
        /// Backing delegate for StateChanged. It is read without a lock in PreFilterMessage.
        /// </summary>
        private StateChangedEventHandler m_pStateChanged;

        /// <summary>Event raised when the master volume or the mute state is changed</summary>
        public event StateChangedEventHandler StateChanged
        {
            // Synchronized locks on this, the same monitor that Dispose uses.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_pStateChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_pStateChanged -= value;
            }
        }

        /// <summary>
        /// Sees every message posted to this UI thread's queue. The target window is not checked,
        /// so a mixer change message posted to any window on the thread counts.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case MM_MIXM_CONTROL_CHANGE:
                    // The control ID in the message is not examined, so both caches go stale on
                    // any mixer control change.
                    m_bVolumeChanged = true;
                    m_bMuteChanged = true;
                    // Handlers run on the UI thread that pumps the owner's messages.
                    if (m_pStateChanged != null)
                        m_pStateChanged(this);
                    break;
                case MM_MIXM_LINE_CHANGE:
                    // You will not be able to get this. If some sound device is switched, this function will be called.
                    break;
                default:
                    break;
            }
            // Returning false lets the message continue on to its window.
            return false;
        }

        #endregion

        #region   Private

        /// <summary>
        /// Initialize the mixer.
        /// </summary>
        /// <returns>whether the process is succeeded or not</returns>
        private bool InitMixer()
        {
            // Each Init*Control call starts with InitMixer, so once the handle is open this path
            // returns at once.
            if (hMixer != IntPtr.Zero)  //Remained open settings
                return true;            //Finish processing

            // The count is unsigned, so this is true only when there are no mixer devices.
            if (mixerGetNumDevs() <= 0)
                return false;

            // Opens device 0 with CALLBACK_WINDOW, so change notifications are posted to the
            // owner's window.
            if (mixerOpen(ref this.hMixer, 0, m_pOwnerControl.Handle, IntPtr.Zero, CALLBACK_WINDOW) !=
                MMSYSERR_NOERROR)
            {
                return false;
            }
            MIXERCAPS mxcaps = new MIXERCAPS();
            if (mixerGetDevCaps((uint)((IntPtr)hMixer).ToInt32(), ref mxcaps, (uint)Marshal.SizeOf(typeof(MIXERCAPS))) !=
                MMSYSERR_NOERROR)
            {
                // On this and the later failure returns, hMixer stays open. The constructor's
                // Dispose closes it.
                return false;
            }
            // A mixer with no destinations has no speaker line to look up.
            if (mxcaps.cDestinations == 0)
            {
                return false;
            }
            // Looks up the speaker destination by component type. The call fails if the device has
            // no speaker line.
            this.mixerLine = new MIXERLINE();
            this.mixerLine.cbStruct = (uint)Marshal.SizeOf(typeof(MIXERLINE));
            this.mixerLine.dwComponentType = MIXERLINE_COMPONENTTYPE_DST_SPEAKERS;
            if (mixerGetLineInfo(this.hMixer, ref this.mixerLine, MIXER_OBJECTF_HANDLE | MIXER_GETLINEINFOF_COMPONENTTYPE) != MMSYSERR_NOERROR)
            {
                return false;
            }
            // Register filter, so that notifications can be caught up
            Application.AddMessageFilter(this);

            return true;
        }

        /// <summary>
        /// Release the mixer handle.
        /// </summary>
        private void ReleaseMixer()
        {
            // Zeroing the handle makes a second release skip mixerClose.
            if (this.hMixer != IntPtr.Zero)
            {
                mixerClose(this.hMixer);
                this.hMixer = IntPtr.Zero;
            }
        }


        /// <summary>
        /// Initialize the volume control.
        /// </summary>
        /// <returns>whether the process is succeeded or not</returns>
        private bool InitMasterVolumeControl()
        {
            // This is cheap after construction, because InitMixer returns at once once the handle
            // is open.
            if (!InitMixer())
                return false;

            IntPtr pMixerControl = IntPtr.Zero;
            try
            {
                // The line is queried again on every call, which refreshes dwLineID before the
                // control lookup.
                if (mixerGetLineInfo(this.hMixer, ref this.mixerLine, MIXER_OBJECTF_HANDLE | MIXER_GETLINEINFOF_COMPONENTTYPE) != MMSYSERR_NOERROR)
                {   // Lineの取得
                    return false;
                }
                // Room for exactly one MIXERCONTROL (148 bytes). The finally block frees it on
                // every path, including early returns.
                pMixerControl = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROL)));

                // get info for the volume
                mixerLineControlsVolume = new MIXERLINECONTROLS();
                mixerLineControlsVolume.cbStruct = (uint)Marshal.SizeOf(typeof(MIXERLINECONTROLS));
                mixerLineControlsVolume.dwLineID = mixerLine.dwLineID;
                mixerLineControlsVolume.dwControlType = MIXERCONTROL_CONTROLTYPE_VOLUME;
                // With ONEBYTYPE the mixer returns the single control of dwControlType on this
                // line.
                mixerLineControlsVolume.cControls = 1;
                mixerLineControlsVolume.cbmxctrl = (uint)Marshal.SizeOf(typeof(MIXERCONTROL));
                mixerLineControlsVolume.pamxctrl = pMixerControl;
                if (mixerGetLineControls(hMixer, ref mixerLineControlsVolume, MIXER_OBJECTF_HANDLE | MIXER_GETLINECONTROLSF_ONEBYTYPE) != MMSYSERR_NOERROR)
                {
                    return false;
                }
                // Copied out before the finally block frees the buffer.
                mixerControlVolume = (MIXERCONTROL)Marshal.PtrToStructure(pMixerControl, typeof(MIXERCONTROL));
            }
            catch (Exception)
            {
                // Any marshalling exception is reported as failure, like a mixer error.
                return false;
            }
            finally
            {
                if (pMixerControl != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pMixerControl);
                }
            }
            return true;
        }



        /// <summary>
        /// Get the value of the master volume.
        /// </summary>
        /// <returns>the value of the master volume</returns>
        private int GetMasterVolume()
        {
            // Every read looks up the line and the control again, then reads the value. That is
            // three mixer calls per uncached read.
            if (!InitMasterVolumeControl())
                return 0;

            IntPtr pDetails = IntPtr.Zero;

            int vol = 0;
            try
            {
                // Room for one DWORD, matching the single item described in cbDetails.
                pDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED)));
                MIXERCONTROLDETAILS mxcdesc = new MIXERCONTROLDETAILS();
                mxcdesc.cbStruct = (uint)Marshal.SizeOf(mxcdesc);
                mxcdesc.dwControlID = mixerControlVolume.dwControlID;
                mxcdesc.cChannels = (((this.mixerControlVolume.fdwControl | MIXERCONTROL_CONTROLF_UNIFORM) != 0) ? 1 : this.mixerLine.cChannels);
                // cMultipleItems is passed only for multiple-item controls. Otherwise it stays
                // zero.
                if ((mixerControlVolume.fdwControl & MIXERCONTROL_CONTROLF_MULTIPLE) != 0)
                {
                    mxcdesc.cMultipleItems = mixerControlVolume.cMultipleItems;
                }
                mxcdesc.cbDetails = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED));
                mxcdesc.paDetails = pDetails;

                if (mixerGetControlDetails(hMixer, ref mxcdesc, MIXER_OBJECTF_HANDLE | MIXER_GETCONTROLDETAILSF_VALUE) != MMSYSERR_NOERROR)
                {
                    // A failed read returns 0, which callers cannot tell apart from a real zero
                    // volume.
                    return 0;
                }

                // Get VOLUME
                MIXERCONTROLDETAILS_UNSIGNED v = new MIXERCONTROLDETAILS_UNSIGNED();
                // Read from the buffer the mixer filled in before the finally block frees it.
                v = (MIXERCONTROLDETAILS_UNSIGNED)Marshal.PtrToStructure(mxcdesc.paDetails, typeof(MIXERCONTROLDETAILS_UNSIGNED));
                vol = (int)v.dwValue;
            }
            catch (Exception)
            {
                vol = 0;
            }
            finally
            {
                if (pDetails != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pDetails);
                }
            }

            return vol;
        }

        /// <summary>
        /// Change the value of the master volume.
        /// </summary>
        /// <param name="volume">the value which master volume is set</param>
        private void SetMasterVolume(int volume)
        {
            if (!InitMasterVolumeControl())
                return;

            IntPtr pDetails = IntPtr.Zero;

            try
            {
                pDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED)));
                MIXERCONTROLDETAILS_UNSIGNED v = new MIXERCONTROLDETAILS_UNSIGNED();
                // The Volume setter restricts values to 0 to 0xffff, so the cast to uint never
                // wraps.
                v.dwValue = (uint)volume;
                MIXERCONTROLDETAILS mxcdesc = new MIXERCONTROLDETAILS();
                mxcdesc.cbStruct = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS));
                mxcdesc.dwControlID = mixerControlVolume.dwControlID;
                mxcdesc.cChannels = (((this.mixerControlVolume.fdwControl | MIXERCONTROL_CONTROLF_UNIFORM) != 0) ? 1 : this.mixerLine.cChannels);
                // The setter always sends zero multiple items.
                mxcdesc.cMultipleItems = 0;
                mxcdesc.cbDetails = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED));
                mxcdesc.paDetails = pDetails;

                // fDeleteOld is false because the buffer is freshly allocated and the struct holds
                // no references.
                Marshal.StructureToPtr(v, mxcdesc.paDetails, false);

                if (mixerSetControlDetails(hMixer, ref mxcdesc, MIXER_OBJECTF_HANDLE | MIXER_GETCONTROLDETAILSF_VALUE) != MMSYSERR_NOERROR)
                {
                    // Failures are silent. The caller's cache is still updated.
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (pDetails != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pDetails);
                }
            }
        }



        /// <summary>
        /// Initialize the mute control.
        /// </summary>
        /// <returns>whether the process is succeeded or not</returns>
        private bool InitMasterMuteControl()
        {
            if (!InitMixer())
                return false;

            IntPtr pMixerControl = IntPtr.Zero;
            try
            {
                if (mixerGetLineInfo(this.hMixer, ref this.mixerLine, MIXER_OBJECTF_HANDLE | MIXER_GETLINEINFOF_COMPONENTTYPE) != MMSYSERR_NOERROR)
                {   // Lineの取得
                    return false;
                }
                // Same single-MIXERCONTROL buffer as the volume lookup, freed on every path.
                pMixerControl = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROL)));

                // get info for the mute
                this.mixerLineControlsMute = new MIXERLINECONTROLS();
                this.mixerLineControlsMute.cbStruct = (uint)Marshal.SizeOf(typeof(MIXERLINECONTROLS));
                this.mixerLineControlsMute.dwLineID = this.mixerLine.dwLineID;
                this.mixerLineControlsMute.dwControlType = MIXERCONTROL_CONTROLTYPE_MUTE;
                this.mixerLineControlsMute.cControls = 1;
                this.mixerLineControlsMute.cbmxctrl = (uint)Marshal.SizeOf(typeof(MIXERCONTROL));
                this.mixerLineControlsMute.pamxctrl = pMixerControl;
                if (mixerGetLineControls(this.hMixer, ref this.mixerLineControlsMute, MIXER_OBJECTF_HANDLE | MIXER_GETLINECONTROLSF_ONEBYTYPE) != MMSYSERR_NOERROR)
                {
                    return false;
                }
                // Copied out before the finally block frees the buffer.
                this.mixerControlMute = (MIXERCONTROL)Marshal.PtrToStructure(pMixerControl, typeof(MIXERCONTROL));
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (pMixerControl != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pMixerControl);
                }
            }
            return true;
        }

        /// <summary>
        /// Retrieve whether master sound is muted or not
        /// </summary>
        /// <returns>whether the master sound is muted or not</returns>
        private bool GetMasterMute()
        {
            // A failed lookup reports not muted.
            if (!InitMasterMuteControl())
                return false;

            bool bMute = false;
            IntPtr pDetails = IntPtr.Zero;
            try
            {

                // Room for one BOOLEAN item, 4 bytes.
                pDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN)));
                MIXERCONTROLDETAILS mxcdesc = new MIXERCONTROLDETAILS();
                mxcdesc.cbStruct = (uint)Marshal.SizeOf(mxcdesc);
                mxcdesc.dwControlID = mixerControlMute.dwControlID;
                mxcdesc.cChannels = (((this.mixerControlMute.fdwControl | MIXERCONTROL_CONTROLF_UNIFORM) != 0) ? 1 : this.mixerLine.cChannels);
                if ((this.mixerControlMute.fdwControl & MIXERCONTROL_CONTROLF_MULTIPLE) != 0)
                {
                    mxcdesc.cMultipleItems = this.mixerControlMute.cMultipleItems;
                }
                mxcdesc.cbDetails = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
                mxcdesc.paDetails = pDetails;

                if (mixerGetControlDetails(hMixer, ref mxcdesc, MIXER_OBJECTF_HANDLE | MIXER_GETCONTROLDETAILSF_VALUE) != MMSYSERR_NOERROR)
                {   // Get whether the device mute or not
                    // A failed read reports not muted, which looks the same as a real unmuted
                    // state.
                    return false;
                }

                // Get MUTE information
                MIXERCONTROLDETAILS_BOOLEAN v = new MIXERCONTROLDETAILS_BOOLEAN();
                v = (MIXERCONTROLDETAILS_BOOLEAN)Marshal.PtrToStructure(mxcdesc.paDetails, typeof(MIXERCONTROLDETAILS_BOOLEAN));
                // Only the value 1 counts as muted. Any other value reads as not muted.
                bMute = v.fValue == 1;
            }
            catch (Exception)
            {
                bMute = false;
            }
            finally
            {
                if (pDetails != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pDetails);
                }
            }
            return bMute;
        }

        /// <summary>
        /// Change whether master sound is muted or not.
        /// </summary>
        /// <param name="val">whether the master sound is muted or not</param>
        private void SetMasterMute(bool val)
        {
            if (!InitMasterMuteControl())
                return;

            IntPtr pDetails = IntPtr.Zero;

            try
            {
                pDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN)));
                MIXERCONTROLDETAILS_BOOLEAN v = new MIXERCONTROLDETAILS_BOOLEAN();
                // The mixer receives 1 for muted and 0 for not muted.
                v.fValue = (uint)(val ? 1 : 0);
                MIXERCONTROLDETAILS mxcdesc = new MIXERCONTROLDETAILS();
                mxcdesc.cbStruct = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS));
                mxcdesc.dwControlID = mixerControlMute.dwControlID;
                mxcdesc.cChannels = (((this.mixerControlMute.fdwControl | MIXERCONTROL_CONTROLF_UNIFORM) != 0) ? 1 : this.mixerLine.cChannels);
                mxcdesc.cMultipleItems = 0;
                mxcdesc.cbDetails = (uint)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
                mxcdesc.paDetails = pDetails;

                Marshal.StructureToPtr(v, mxcdesc.paDetails, false);

                if (mixerSetControlDetails(hMixer, ref mxcdesc, MIXER_OBJECTF_HANDLE | MIXER_GETCONTROLDETAILSF_VALUE) != MMSYSERR_NOERROR)
                {   // Set whether the device mute or not
                    // Failures are silent. The Mute setter still caches the requested value.
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (pDetails != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pDetails);
                }
            }
        }
        #endregion
    }
}
