/*
 * Holds the fields, construction, close handling and disposal of a Windows Forms window for
 * driving a camera's pan, tilt, zoom, focus, iris, presets and aux outputs. The private
 * constructor first builds the designer controls and then applies the starting values: the first
 * preset and aux entries, a fixed height, and a mouse-wheel handler on the zoom slider. Closing
 * the window only hides it, so the same instance and most of its control state survive until it is
 * shown again. Resources are released only through Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.Remoting;

using System.Runtime.Serialization.Formatters.Soap;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
    /// <summary>
    /// CameraController の概要の説明です。
    /// </summary>
    public sealed partial class  CameraController : System.Windows.Forms.Form
    {
        #region フィールド変数
        
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnZoomIn;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnFocusNear;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnIrisPlus;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnZoomUp;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnFocusAuto;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnGo;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnMemory;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnMenu;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnLeftUp;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnLeft;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnLeftDown;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnUp;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnRightUp;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnRight;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnDown;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnRightDown;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnSet;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnPan;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnSequence;
        private System.Windows.Forms.ComboBox cmbPreset;
        private System.Windows.Forms.ComboBox cmbAux;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnFocusFar;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnIrisMinus;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnLeftRight;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnUpDown;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnAuxOn;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnAuxOff;
        private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnTour;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private CustomControlBase.PictureBoxEX btnRemoteAlarmRed;
        private CustomControlBase.PictureBoxEX btnRemoteAlarmGray;
        private int m_clipping_zoom = 0;

        /// <summary>
        /// This is the class's only static field. Because the constructor is private, new instances
        /// can be created only by code inside this class, and this field is where such a shared
        /// instance would be kept.
        /// </summary>
        private static CameraController _instance;

        private CustomControlBase.PictureBoxEX picPanorama;
        private System.Windows.Forms.PictureBox picDirectPosi;
        private CustomControlBase.PictureBoxEX btnWheelZoom_Off;
        private CustomControlBase.PictureBoxEX btnWheelZoom_On;
        private CustomControlBase.TrackBarEX zoomSlidebar;
        private PictureBoxEX picFocusLabel;
        private PictureBoxEX picIrisLabel;
        private PictureBoxEX picZoomLabel;
        private PictureBoxEX picClippingZoomLabel;

        #endregion

        #region 定数定義
        private const int OPECMD_TIME = 50;
        #endregion

        private PictureBoxEX btnClippingView_On;
        private PictureBoxEX btnClippingView_Off;
        private System.ComponentModel.IContainer components = null;

        private bool m_pCameraPTZend = false;
        /// <summary>
        /// The wheel state starts as Stop, so no wheel-driven operation is treated as active when
        /// the window first opens.
        /// </summary>
        private WheelFlag wheel_flg = WheelFlag.Stop;
		private ProgressBar prgClippingZoom;
        private bool m_bClippingView = false;  // Clipping View

        private bool m_nWheelZoom = false;
        private bool zoomEventexec_flg = false;

        #region コンストラクタ
        /// <summary>
        /// The order of calls matters. InitializeComponent creates the controls, and
        /// InitializeValue then uses cmbAux, cmbPreset and zoomSlidebar. Swapping the two calls
        /// would leave those fields null.
        /// </summary>
        private  CameraController()
        {
            InitializeComponent();
            InitializeValue();
        }
        #endregion

        #region 初期処理
        private void InitializeValue()
        {
            // Setting SelectedIndex to 0 requires each combo box to already hold at least one
            // item; on an empty list the setter throws ArgumentOutOfRangeException.
            this.cmbAux.SelectedIndex = 0;
            this.cmbPreset.SelectedIndex = 0;
            this.Height = 430; // PTZ部とPanorama部
            setAllControlEnable();
            setPanFocus_CameraController();
            // The wheel handler is attached in code rather than by the designer. Because the
            // constructor runs once per instance, it is subscribed only once.
            this.zoomSlidebar.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zoomSlidebar_MouseWheel);
        }
        #endregion

        #region Closing EventHandler
        /// <summary>
        /// Cancelling the close keeps the form and its handle alive and hides it instead. A user
        /// closing the window therefore never reaches Dispose, and a later Show reuses the existing
        /// instance.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();

            // Aux Menu を初期化
            this.cmbAux.SelectedIndex = 0;

        }
        #endregion

        /// <summary>
        /// When disposing is true, the designer's component container is released if it was
        /// created. The base Dispose is called in every case so the form's own resources are freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        } 
    }
}
