// Stand-in for the native H.264 middleware (a Windows-only DirectShow decoder/renderer that cannot be had here).
// Only the members the camera engine calls. Every call answers success; no stream is decoded:
// APIGetCurrentImage hands a plain picture showing the current time, APINotify (repaint) draws that
// picture on the window's device context, APIGetCamParm gives the current time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

public class H264Middle
{
    public enum GraphState { MLSTATE_NOTINIT, MLSTATE_STOP, MLSTATE_PLAY, MLSTATE_LIVE, MLSTATE_STILL }

    public enum COMSTATUS { COMSTATUS_OK = 0, COMSTATUS_SUCCESS = 0, COMSTATUS_E_AUTHENTICATION = 1 }

    public enum SFNetErr { SF_NORMAL = 0 }

    public struct OSD_SETTING
    {
        public int lTitleX, lTitleY, lYMDOrder, lFontSize, lTimeType;
        public bool bTimeDisp, bTitleDisp, bErrDisp, bAutoFormat;
    }

    public struct DCSF_NET_SETTING
    {
        public uint ulUniIP, ulMCIP, ulUnicastPort, ulMulticastPort, ulTCPPort, ulTimeOut, ulComType;
        public string wchUserName, wchPassword;
        public IntPtr lphSession;
        public bool bSSL, bAudioModel;

        public DCSF_NET_SETTING(bool init)
        {
            ulUniIP = ulUnicastPort = ulMulticastPort = ulTimeOut = ulComType = 0;
            ulMCIP = 0;
            ulTCPPort = 80;
            wchUserName = wchPassword = "";
            lphSession = IntPtr.Zero;
            bSSL = bAudioModel = false;
        }
    }

    public class CAM_PARM
    {
        public int ucAlarmInfo, ucVResolution, ucTVSystem, ucVQuality, ucZoomMag;
        public bool bClockSet, bMutePT, bMuteZ, bRemoteAlarm;
        public byte[] ucaTime = new byte[6];
        public int usMilliSec, usPaPos, usTiltPos, usZoomPos;
    }

    private const int HeaderSize = 26;
    private static readonly Dictionary<IntPtr, GraphState> s_states = new Dictionary<IntPtr, GraphState>();
    private static int s_nextLib = 0;
    private static int s_nextWnd = 0;
    private static readonly Dictionary<string, Rectangle> s_windows = new Dictionary<string, Rectangle>();

    private static void SetWindowSize(IntPtr pLib, int index, int x, int y, int w, int h)
    {
        lock (s_windows) { s_windows[pLib + "/" + index] = new Rectangle(x, y, w, h); }
    }

    private static int SetState(IntPtr pLib, GraphState state)
    {
        lock (s_states) { if (s_states.ContainsKey(pLib)) s_states[pLib] = state; }
        return 0;
    }

    public static int APIDxShowStartup(IntPtr hMsgWnd, IntPtr hDispWnd, int x, int y, int w, int h, bool flag, ref IntPtr pLib)
    {
        lock (s_states)
        {
            pLib = new IntPtr(++s_nextLib);
            s_states[pLib] = GraphState.MLSTATE_STOP;
        }
        SetWindowSize(pLib, 0, x, y, w, h);
        return 0;
    }

    public static int APIDispose(IntPtr pLib)
    {
        lock (s_states) { s_states.Remove(pLib); }
        return 0;
    }

    public static GraphState APIGetStatus(IntPtr pLib)
    {
        GraphState state;
        lock (s_states) { return s_states.TryGetValue(pLib, out state) ? state : GraphState.MLSTATE_NOTINIT; }
    }

    public static COMSTATUS APIGetComErrorCode(IntPtr pLib) { return COMSTATUS.COMSTATUS_SUCCESS; }

    public static int APIStop(IntPtr pLib) { return SetState(pLib, GraphState.MLSTATE_STOP); }

    public static int APILiveStart(IntPtr pLib) { return SetState(pLib, GraphState.MLSTATE_LIVE); }

    public static int APIAddHandle(IntPtr pLib, IntPtr hWnd, int x, int y, int w, int h, out int index)
    {
        index = System.Threading.Interlocked.Increment(ref s_nextWnd);
        SetWindowSize(pLib, index, x, y, w, h);
        return 0;
    }

    public static int APIDelHandle(IntPtr pLib, int index) { return 0; }

    public static int APISetUriProperty(IntPtr pLib, string rtspUri) { return 0; }

    public static int APINetSetup(IntPtr pLib, ref DCSF_NET_SETTING setting) { return 0; }

    public static int APISetNetProperty(IntPtr pLib, ref DCSF_NET_SETTING setting) { return 0; }

    public static int APISetOSDMsg(IntPtr pLib, string title, string errMsg) { return 0; }

    public static int APISetOSDSetting(IntPtr pLib, ref OSD_SETTING setting) { return 0; }

    public static int APISetWindow(IntPtr pLib, IntPtr hWnd, int x, int y, int w, int h, int index)
    {
        SetWindowSize(pLib, index, x, y, w, h);
        return 0;
    }

    public static int APINotify(IntPtr pLib, IntPtr hdc, int kind, int index)
    {
        using (Graphics g = Graphics.FromHdc(hdc))
        using (Bitmap bmp = Picture(320, 240))
        {
            // The device context of a window reports no clip bounds under Mono: the window's size is
            // the one its handle was given with.
            Rectangle r;
            lock (s_windows) { s_windows.TryGetValue(pLib + "/" + index, out r); }
            g.DrawImage(bmp, r.X + 2, r.Y + 2, r.Width - 4, r.Height - 4);
        }
        return 0;
    }

    private static Bitmap Picture(int w, int h)
    {
        Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppRgb);
        using (Graphics g = Graphics.FromImage(bmp))
        using (Font font = new Font(FontFamily.GenericSansSerif, 14))
        {
            g.Clear(Color.DarkSlateGray);
            g.DrawString("H.264 " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), font, Brushes.White, 10, h / 2 - 10);
        }
        return bmp;
    }

    public static int APISetMute(IntPtr pLib, bool mute) { return 0; }

    /// <summary>Current picture: Int32 width at 4, height at 8, 32-bpp bottom-up pixels from 26.</summary>
    public static int APIGetCurrentImage(IntPtr pLib, byte[] buf, uint bufSize, out uint realSize)
    {
        const int w = 320, h = 240;
        realSize = 0;
        if (buf == null || bufSize < HeaderSize + w * h * 4) return 1;
        using (Bitmap bmp = Picture(w, h))
        {
            bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            Marshal.Copy(data.Scan0, buf, HeaderSize, w * h * 4);
            bmp.UnlockBits(data);
        }
        BitConverter.GetBytes(w).CopyTo(buf, 4);
        BitConverter.GetBytes(h).CopyTo(buf, 8);
        realSize = (uint)(HeaderSize + w * h * 4);
        return 0;
    }

    public static int APIGetCamParm(IntPtr pLib, ref CAM_PARM parm)
    {
        DateTime now = DateTime.Now;
        parm.ucaTime = new byte[] { (byte)now.Second, (byte)now.Minute, (byte)now.Hour, (byte)now.Day, (byte)now.Month, (byte)(now.Year - 1900) };
        parm.usMilliSec = now.Millisecond;
        parm.ucZoomMag = 1;
        return 0;
    }
}
