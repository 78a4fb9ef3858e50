using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// ViewportのPTZカメラを操作するためのコントローラ
	/// </summary>
	public sealed partial class CameraController : System.Windows.Forms.Form
	{
		#region-- コンポーネント（フォーム）の初期化 --
		/// <summary>
		/// フォーム コンポーネントの初期化
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CameraController));
			this.cmbPreset = new ComboBox();
			this.cmbAux = new ComboBox();
			this.btnLeftUp = new PictureBoxEX();
			this.btnLeft = new PictureBoxEX();
			this.btnLeftDown = new PictureBoxEX();
			this.btnUp = new PictureBoxEX();
			this.btnRightUp = new PictureBoxEX();
			this.btnRight = new PictureBoxEX();
			this.btnDown = new PictureBoxEX();
			this.btnRightDown = new PictureBoxEX();
			this.btnZoomIn = new PictureBoxEX();
			this.btnFocusNear = new PictureBoxEX();
			this.btnIrisPlus = new PictureBoxEX();
			this.btnZoomUp = new PictureBoxEX();
			this.btnFocusFar = new PictureBoxEX();
			this.btnIrisMinus = new PictureBoxEX();
			this.btnFocusAuto = new PictureBoxEX();
			this.btnLeftRight = new PictureBoxEX();
			this.btnGo = new PictureBoxEX();
			this.btnMemory = new PictureBoxEX();
			this.btnUpDown = new PictureBoxEX();
			this.btnAuxOn = new PictureBoxEX();
			this.btnAuxOff = new PictureBoxEX();
			this.btnMenu = new PictureBoxEX();
			this.btnTour = new PictureBoxEX();
			this.btnSet = new PictureBoxEX();
			this.btnPan = new PictureBoxEX();
			this.btnSequence = new PictureBoxEX();
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.btnRemoteAlarmRed = new PictureBoxEX();
			this.btnRemoteAlarmGray = new PictureBoxEX();
			this.picPanorama = new PictureBoxEX();
			this.picDirectPosi = new PictureBox();
			this.btnWheelZoom_Off = new PictureBoxEX();
			this.btnWheelZoom_On = new PictureBoxEX();
			this.zoomSlidebar = new TrackBarEX();
			this.picFocusLabel = new PictureBoxEX();
			this.picIrisLabel = new PictureBoxEX();
			this.picZoomLabel = new PictureBoxEX();
			this.picClippingZoomLabel = new PictureBoxEX();
			this.btnClippingView_On = new PictureBoxEX();
			this.btnClippingView_Off = new PictureBoxEX();
			this.prgClippingZoom = new ProgressBar();
			((ISupportInitialize)this.zoomSlidebar).BeginInit();
			this.SuspendLayout();

			// プリセット選択ドロップダウンリストの初期化
			this.cmbPreset.AccessibleDescription = resources.GetString("cmbPreset.AccessibleDescription");
			this.cmbPreset.AccessibleName = resources.GetString("cmbPreset.AccessibleName");
			this.cmbPreset.Anchor = (AnchorStyles)resources.GetObject("cmbPreset.Anchor");
			this.cmbPreset.BackgroundImage = (Image)resources.GetObject("cmbPreset.BackgroundImage");
			this.cmbPreset.Dock = (DockStyle)resources.GetObject("cmbPreset.Dock");
			this.cmbPreset.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPreset.Enabled = (bool)resources.GetObject("cmbPreset.Enabled");
			this.cmbPreset.Font = (Font)resources.GetObject("cmbPreset.Font");
			this.cmbPreset.ImeMode = (ImeMode)resources.GetObject("cmbPreset.ImeMode");
			this.cmbPreset.IntegralHeight = (bool)resources.GetObject("cmbPreset.IntegralHeight");
			this.cmbPreset.ItemHeight = (int)resources.GetObject("cmbPreset.ItemHeight");
			this.cmbPreset.Items.AddRange(new object[] {
				resources.GetString("cmbPreset.Items")});
			this.cmbPreset.Location = (Point)resources.GetObject("cmbPreset.Location");
			this.cmbPreset.MaxDropDownItems = (int)resources.GetObject("cmbPreset.MaxDropDownItems");
			this.cmbPreset.MaxLength = (int)resources.GetObject("cmbPreset.MaxLength");
			this.cmbPreset.Name = "cmbPreset";
			this.cmbPreset.RightToLeft = (RightToLeft)resources.GetObject("cmbPreset.RightToLeft");
			this.cmbPreset.Size = (Size)resources.GetObject("cmbPreset.Size");
			this.cmbPreset.TabIndex = (int)resources.GetObject("cmbPreset.TabIndex");
			this.cmbPreset.Text = resources.GetString("cmbPreset.Text");
			this.cmbPreset.Visible = (bool)resources.GetObject("cmbPreset.Visible");

			// AUX 操作コントロールの初期化
			this.cmbAux.AccessibleDescription = resources.GetString("cmbAux.AccessibleDescription");
			this.cmbAux.AccessibleName = resources.GetString("cmbAux.AccessibleName");
			this.cmbAux.Anchor = (AnchorStyles)resources.GetObject("cmbAux.Anchor");
			this.cmbAux.BackgroundImage = (Image)resources.GetObject("cmbAux.BackgroundImage");
			this.cmbAux.Dock = (DockStyle)resources.GetObject("cmbAux.Dock");
			this.cmbAux.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAux.Enabled = (bool)resources.GetObject("cmbAux.Enabled");
			this.cmbAux.Font = (Font)resources.GetObject("cmbAux.Font");
			this.cmbAux.ImeMode = (ImeMode)resources.GetObject("cmbAux.ImeMode");
			this.cmbAux.IntegralHeight = (bool)resources.GetObject("cmbAux.IntegralHeight");
			this.cmbAux.ItemHeight = (int)resources.GetObject("cmbAux.ItemHeight");
			this.cmbAux.Items.AddRange(new object[] {
				resources.GetString("cmbAux.Items"),
				resources.GetString("cmbAux.Items1"),
				resources.GetString("cmbAux.Items2"),
				resources.GetString("cmbAux.Items3"),
				resources.GetString("cmbAux.Items4"),
				resources.GetString("cmbAux.Items5"),
				resources.GetString("cmbAux.Items6"),
				resources.GetString("cmbAux.Items7"),
				resources.GetString("cmbAux.Items8"),
				resources.GetString("cmbAux.Items9"),
				resources.GetString("cmbAux.Items10"),
				resources.GetString("cmbAux.Items11"),
				resources.GetString("cmbAux.Items12"),
				resources.GetString("cmbAux.Items13"),
				resources.GetString("cmbAux.Items14"),
				resources.GetString("cmbAux.Items15")});
			this.cmbAux.Location = (Point)resources.GetObject("cmbAux.Location");
			this.cmbAux.MaxDropDownItems = (int)resources.GetObject("cmbAux.MaxDropDownItems");
			this.cmbAux.MaxLength = (int)resources.GetObject("cmbAux.MaxLength");
			this.cmbAux.Name = "cmbAux";
			this.cmbAux.RightToLeft = (RightToLeft)resources.GetObject("cmbAux.RightToLeft");
			this.cmbAux.Size = (Size)resources.GetObject("cmbAux.Size");
			this.cmbAux.TabIndex = (int)resources.GetObject("cmbAux.TabIndex");
			this.cmbAux.Text = resources.GetString("cmbAux.Text");
			this.cmbAux.Visible = (bool)resources.GetObject("cmbAux.Visible");

			//パン操作ボタンの初期化
			this.btnLeftUp.AccessibleDescription = resources.GetString("btnLeftUp.AccessibleDescription");
			this.btnLeftUp.AccessibleName = resources.GetString("btnLeftUp.AccessibleName");
			this.btnLeftUp.Anchor = (AnchorStyles)resources.GetObject("btnLeftUp.Anchor");
			this.btnLeftUp.DisableImage = (Image)resources.GetObject("btnLeftUp.DisableImage");
			this.btnLeftUp.Dock = (DockStyle)resources.GetObject("btnLeftUp.Dock");
			this.btnLeftUp.Enabled = (bool)resources.GetObject("btnLeftUp.Enabled");
			this.btnLeftUp.Font = (Font)resources.GetObject("btnLeftUp.Font");
			this.btnLeftUp.ImeMode = (ImeMode)resources.GetObject("btnLeftUp.ImeMode");
			this.btnLeftUp.Location = (Point)resources.GetObject("btnLeftUp.Location");
			this.btnLeftUp.Name = "btnLeftUp";
			this.btnLeftUp.NormalImage = (Image)resources.GetObject("btnLeftUp.NormalImage");
			this.btnLeftUp.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnLeftUp.PressedFlg = false;
			this.btnLeftUp.PressedImage = (Image)resources.GetObject("btnLeftUp.PressedImage");
			this.btnLeftUp.RightToLeft = (RightToLeft)resources.GetObject("btnLeftUp.RightToLeft");
			this.btnLeftUp.Size = (Size)resources.GetObject("btnLeftUp.Size");
			this.btnLeftUp.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnLeftUp.SizeMode");
			this.btnLeftUp.TabIndex = (int)resources.GetObject("btnLeftUp.TabIndex");
			this.btnLeftUp.TabStop = false;
			this.btnLeftUp.Text = resources.GetString("btnLeftUp.Text");
			this.btnLeftUp.Visible = (bool)resources.GetObject("btnLeftUp.Visible");
			this.btnLeftUp.Click += new System.EventHandler(this.btnLeftUp_Click);
			this.btnLeftUp.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnLeftUp.MouseDown += new MouseEventHandler(this.btnLeftUp_MouseDown);

			this.btnLeft.AccessibleDescription = resources.GetString("btnLeft.AccessibleDescription");
			this.btnLeft.AccessibleName = resources.GetString("btnLeft.AccessibleName");
			this.btnLeft.Anchor = (AnchorStyles)resources.GetObject("btnLeft.Anchor");
			this.btnLeft.DisableImage = (Image)resources.GetObject("btnLeft.DisableImage");
			this.btnLeft.Dock = (DockStyle)resources.GetObject("btnLeft.Dock");
			this.btnLeft.Enabled = (bool)resources.GetObject("btnLeft.Enabled");
			this.btnLeft.Font = (Font)resources.GetObject("btnLeft.Font");
			this.btnLeft.ImeMode = (ImeMode)resources.GetObject("btnLeft.ImeMode");
			this.btnLeft.Location = (Point)resources.GetObject("btnLeft.Location");
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.NormalImage = (Image)resources.GetObject("btnLeft.NormalImage");
			this.btnLeft.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnLeft.PressedFlg = false;
			this.btnLeft.PressedImage = (Image)resources.GetObject("btnLeft.PressedImage");
			this.btnLeft.RightToLeft = (RightToLeft)resources.GetObject("btnLeft.RightToLeft");
			this.btnLeft.Size = (Size)resources.GetObject("btnLeft.Size");
			this.btnLeft.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnLeft.SizeMode");
			this.btnLeft.TabIndex = (int)resources.GetObject("btnLeft.TabIndex");
			this.btnLeft.TabStop = false;
			this.btnLeft.Text = resources.GetString("btnLeft.Text");
			this.btnLeft.Visible = (bool)resources.GetObject("btnLeft.Visible");
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			this.btnLeft.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnLeft.MouseDown += new MouseEventHandler(this.btnLeft_MouseDown);

			this.btnLeftDown.AccessibleDescription = resources.GetString("btnLeftDown.AccessibleDescription");
			this.btnLeftDown.AccessibleName = resources.GetString("btnLeftDown.AccessibleName");
			this.btnLeftDown.Anchor = (AnchorStyles)resources.GetObject("btnLeftDown.Anchor");
			this.btnLeftDown.DisableImage = (Image)resources.GetObject("btnLeftDown.DisableImage");
			this.btnLeftDown.Dock = (DockStyle)resources.GetObject("btnLeftDown.Dock");
			this.btnLeftDown.Enabled = (bool)resources.GetObject("btnLeftDown.Enabled");
			this.btnLeftDown.Font = (Font)resources.GetObject("btnLeftDown.Font");
			this.btnLeftDown.ImeMode = (ImeMode)resources.GetObject("btnLeftDown.ImeMode");
			this.btnLeftDown.Location = (Point)resources.GetObject("btnLeftDown.Location");
			this.btnLeftDown.Name = "btnLeftDown";
			this.btnLeftDown.NormalImage = (Image)resources.GetObject("btnLeftDown.NormalImage");
			this.btnLeftDown.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnLeftDown.PressedFlg = false;
			this.btnLeftDown.PressedImage = (Image)resources.GetObject("btnLeftDown.PressedImage");
			this.btnLeftDown.RightToLeft = (RightToLeft)resources.GetObject("btnLeftDown.RightToLeft");
			this.btnLeftDown.Size = (Size)resources.GetObject("btnLeftDown.Size");
			this.btnLeftDown.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnLeftDown.SizeMode");
			this.btnLeftDown.TabIndex = (int)resources.GetObject("btnLeftDown.TabIndex");
			this.btnLeftDown.TabStop = false;
			this.btnLeftDown.Text = resources.GetString("btnLeftDown.Text");
			this.btnLeftDown.Visible = (bool)resources.GetObject("btnLeftDown.Visible");
			this.btnLeftDown.Click += new System.EventHandler(this.btnLeftDown_Click);
			this.btnLeftDown.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnLeftDown.MouseDown += new MouseEventHandler(this.btnLeftDown_MouseDown);

			this.btnUp.AccessibleDescription = resources.GetString("btnUp.AccessibleDescription");
			this.btnUp.AccessibleName = resources.GetString("btnUp.AccessibleName");
			this.btnUp.Anchor = (AnchorStyles)resources.GetObject("btnUp.Anchor");
			this.btnUp.DisableImage = (Image)resources.GetObject("btnUp.DisableImage");
			this.btnUp.Dock = (DockStyle)resources.GetObject("btnUp.Dock");
			this.btnUp.Enabled = (bool)resources.GetObject("btnUp.Enabled");
			this.btnUp.Font = (Font)resources.GetObject("btnUp.Font");
			this.btnUp.ImeMode = (ImeMode)resources.GetObject("btnUp.ImeMode");
			this.btnUp.Location = (Point)resources.GetObject("btnUp.Location");
			this.btnUp.Name = "btnUp";
			this.btnUp.NormalImage = (Image)resources.GetObject("btnUp.NormalImage");
			this.btnUp.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnUp.PressedFlg = false;
			this.btnUp.PressedImage = (Image)resources.GetObject("btnUp.PressedImage");
			this.btnUp.RightToLeft = (RightToLeft)resources.GetObject("btnUp.RightToLeft");
			this.btnUp.Size = (Size)resources.GetObject("btnUp.Size");
			this.btnUp.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnUp.SizeMode");
			this.btnUp.TabIndex = (int)resources.GetObject("btnUp.TabIndex");
			this.btnUp.TabStop = false;
			this.btnUp.Text = resources.GetString("btnUp.Text");
			this.btnUp.Visible = (bool)resources.GetObject("btnUp.Visible");
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			this.btnUp.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnUp.MouseDown += new MouseEventHandler(this.btnUp_MouseDown);

			this.btnRightUp.AccessibleDescription = resources.GetString("btnRightUp.AccessibleDescription");
			this.btnRightUp.AccessibleName = resources.GetString("btnRightUp.AccessibleName");
			this.btnRightUp.Anchor = (AnchorStyles)resources.GetObject("btnRightUp.Anchor");
			this.btnRightUp.DisableImage = (Image)resources.GetObject("btnRightUp.DisableImage");
			this.btnRightUp.Dock = (DockStyle)resources.GetObject("btnRightUp.Dock");
			this.btnRightUp.Enabled = (bool)resources.GetObject("btnRightUp.Enabled");
			this.btnRightUp.Font = (Font)resources.GetObject("btnRightUp.Font");
			this.btnRightUp.ImeMode = (ImeMode)resources.GetObject("btnRightUp.ImeMode");
			this.btnRightUp.Location = (Point)resources.GetObject("btnRightUp.Location");
			this.btnRightUp.Name = "btnRightUp";
			this.btnRightUp.NormalImage = (Image)resources.GetObject("btnRightUp.NormalImage");
			this.btnRightUp.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnRightUp.PressedFlg = false;
			this.btnRightUp.PressedImage = (Image)resources.GetObject("btnRightUp.PressedImage");
			this.btnRightUp.RightToLeft = (RightToLeft)resources.GetObject("btnRightUp.RightToLeft");
			this.btnRightUp.Size = (Size)resources.GetObject("btnRightUp.Size");
			this.btnRightUp.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnRightUp.SizeMode");
			this.btnRightUp.TabIndex = (int)resources.GetObject("btnRightUp.TabIndex");
			this.btnRightUp.TabStop = false;
			this.btnRightUp.Text = resources.GetString("btnRightUp.Text");
			this.btnRightUp.Visible = (bool)resources.GetObject("btnRightUp.Visible");
			this.btnRightUp.Click += new System.EventHandler(this.btnRightUp_Click);
			this.btnRightUp.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnRightUp.MouseDown += new MouseEventHandler(this.btnRightUp_MouseDown);

			this.btnRight.AccessibleDescription = resources.GetString("btnRight.AccessibleDescription");
			this.btnRight.AccessibleName = resources.GetString("btnRight.AccessibleName");
			this.btnRight.Anchor = (AnchorStyles)resources.GetObject("btnRight.Anchor");
			this.btnRight.DisableImage = (Image)resources.GetObject("btnRight.DisableImage");
			this.btnRight.Dock = (DockStyle)resources.GetObject("btnRight.Dock");
			this.btnRight.Enabled = (bool)resources.GetObject("btnRight.Enabled");
			this.btnRight.Font = (Font)resources.GetObject("btnRight.Font");
			this.btnRight.ImeMode = (ImeMode)resources.GetObject("btnRight.ImeMode");
			this.btnRight.Location = (Point)resources.GetObject("btnRight.Location");
			this.btnRight.Name = "btnRight";
			this.btnRight.NormalImage = (Image)resources.GetObject("btnRight.NormalImage");
			this.btnRight.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnRight.PressedFlg = false;
			this.btnRight.PressedImage = (Image)resources.GetObject("btnRight.PressedImage");
			this.btnRight.RightToLeft = (RightToLeft)resources.GetObject("btnRight.RightToLeft");
			this.btnRight.Size = (Size)resources.GetObject("btnRight.Size");
			this.btnRight.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnRight.SizeMode");
			this.btnRight.TabIndex = (int)resources.GetObject("btnRight.TabIndex");
			this.btnRight.TabStop = false;
			this.btnRight.Text = resources.GetString("btnRight.Text");
			this.btnRight.Visible = (bool)resources.GetObject("btnRight.Visible");
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			this.btnRight.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnRight.MouseDown += new MouseEventHandler(this.btnRight_MouseDown);

			this.btnDown.AccessibleDescription = resources.GetString("btnDown.AccessibleDescription");
			this.btnDown.AccessibleName = resources.GetString("btnDown.AccessibleName");
			this.btnDown.Anchor = (AnchorStyles)resources.GetObject("btnDown.Anchor");
			this.btnDown.DisableImage = (Image)resources.GetObject("btnDown.DisableImage");
			this.btnDown.Dock = (DockStyle)resources.GetObject("btnDown.Dock");
			this.btnDown.Enabled = (bool)resources.GetObject("btnDown.Enabled");
			this.btnDown.Font = (Font)resources.GetObject("btnDown.Font");
			this.btnDown.ImeMode = (ImeMode)resources.GetObject("btnDown.ImeMode");
			this.btnDown.Location = (Point)resources.GetObject("btnDown.Location");
			this.btnDown.Name = "btnDown";
			this.btnDown.NormalImage = (Image)resources.GetObject("btnDown.NormalImage");
			this.btnDown.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnDown.PressedFlg = false;
			this.btnDown.PressedImage = (Image)resources.GetObject("btnDown.PressedImage");
			this.btnDown.RightToLeft = (RightToLeft)resources.GetObject("btnDown.RightToLeft");
			this.btnDown.Size = (Size)resources.GetObject("btnDown.Size");
			this.btnDown.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnDown.SizeMode");
			this.btnDown.TabIndex = (int)resources.GetObject("btnDown.TabIndex");
			this.btnDown.TabStop = false;
			this.btnDown.Text = resources.GetString("btnDown.Text");
			this.btnDown.Visible = (bool)resources.GetObject("btnDown.Visible");
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			this.btnDown.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnDown.MouseDown += new MouseEventHandler(this.btnDown_MouseDown);

			this.btnRightDown.AccessibleDescription = resources.GetString("btnRightDown.AccessibleDescription");
			this.btnRightDown.AccessibleName = resources.GetString("btnRightDown.AccessibleName");
			this.btnRightDown.Anchor = (AnchorStyles)resources.GetObject("btnRightDown.Anchor");
			this.btnRightDown.DisableImage = (Image)resources.GetObject("btnRightDown.DisableImage");
			this.btnRightDown.Dock = (DockStyle)resources.GetObject("btnRightDown.Dock");
			this.btnRightDown.Enabled = (bool)resources.GetObject("btnRightDown.Enabled");
			this.btnRightDown.Font = (Font)resources.GetObject("btnRightDown.Font");
			this.btnRightDown.ImeMode = (ImeMode)resources.GetObject("btnRightDown.ImeMode");
			this.btnRightDown.Location = (Point)resources.GetObject("btnRightDown.Location");
			this.btnRightDown.Name = "btnRightDown";
			this.btnRightDown.NormalImage = (Image)resources.GetObject("btnRightDown.NormalImage");
			this.btnRightDown.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnRightDown.PressedFlg = false;
			this.btnRightDown.PressedImage = (Image)resources.GetObject("btnRightDown.PressedImage");
			this.btnRightDown.RightToLeft = (RightToLeft)resources.GetObject("btnRightDown.RightToLeft");
			this.btnRightDown.Size = (Size)resources.GetObject("btnRightDown.Size");
			this.btnRightDown.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnRightDown.SizeMode");
			this.btnRightDown.TabIndex = (int)resources.GetObject("btnRightDown.TabIndex");
			this.btnRightDown.TabStop = false;
			this.btnRightDown.Text = resources.GetString("btnRightDown.Text");
			this.btnRightDown.Visible = (bool)resources.GetObject("btnRightDown.Visible");
			this.btnRightDown.Click += new System.EventHandler(this.btnRightDown_Click);
			this.btnRightDown.MouseUp += new MouseEventHandler(this.btnPanTilt_MouseUp);
			this.btnRightDown.MouseDown += new MouseEventHandler(this.btnRightDown_MouseDown);

			//ズーム／フォーカス／アイリスボタンの初期化
			this.btnZoomIn.AccessibleDescription = resources.GetString("btnZoomIn.AccessibleDescription");
			this.btnZoomIn.AccessibleName = resources.GetString("btnZoomIn.AccessibleName");
			this.btnZoomIn.Anchor = (AnchorStyles)resources.GetObject("btnZoomIn.Anchor");
			this.btnZoomIn.DisableImage = (Image)resources.GetObject("btnZoomIn.DisableImage");
			this.btnZoomIn.Dock = (DockStyle)resources.GetObject("btnZoomIn.Dock");
			this.btnZoomIn.Enabled = (bool)resources.GetObject("btnZoomIn.Enabled");
			this.btnZoomIn.Font = (Font)resources.GetObject("btnZoomIn.Font");
			this.btnZoomIn.ImeMode = (ImeMode)resources.GetObject("btnZoomIn.ImeMode");
			this.btnZoomIn.Location = (Point)resources.GetObject("btnZoomIn.Location");
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.NormalImage = (Image)resources.GetObject("btnZoomIn.NormalImage");
			this.btnZoomIn.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnZoomIn.PressedFlg = false;
			this.btnZoomIn.PressedImage = (Image)resources.GetObject("btnZoomIn.PressedImage");
			this.btnZoomIn.RightToLeft = (RightToLeft)resources.GetObject("btnZoomIn.RightToLeft");
			this.btnZoomIn.Size = (Size)resources.GetObject("btnZoomIn.Size");
			this.btnZoomIn.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnZoomIn.SizeMode");
			this.btnZoomIn.TabIndex = (int)resources.GetObject("btnZoomIn.TabIndex");
			this.btnZoomIn.TabStop = false;
			this.btnZoomIn.Text = resources.GetString("btnZoomIn.Text");
			this.btnZoomIn.Visible = (bool)resources.GetObject("btnZoomIn.Visible");
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			this.btnZoomIn.MouseUp += new MouseEventHandler(this.btnZoomInOut_MouseUp);
			this.btnZoomIn.MouseDown += new MouseEventHandler(this.btnZoomIn_MouseDown);

			this.btnFocusNear.AccessibleDescription = resources.GetString("btnFocusNear.AccessibleDescription");
			this.btnFocusNear.AccessibleName = resources.GetString("btnFocusNear.AccessibleName");
			this.btnFocusNear.Anchor = (AnchorStyles)resources.GetObject("btnFocusNear.Anchor");
			this.btnFocusNear.DisableImage = (Image)resources.GetObject("btnFocusNear.DisableImage");
			this.btnFocusNear.Dock = (DockStyle)resources.GetObject("btnFocusNear.Dock");
			this.btnFocusNear.Enabled = (bool)resources.GetObject("btnFocusNear.Enabled");
			this.btnFocusNear.Font = (Font)resources.GetObject("btnFocusNear.Font");
			this.btnFocusNear.ImeMode = (ImeMode)resources.GetObject("btnFocusNear.ImeMode");
			this.btnFocusNear.Location = (Point)resources.GetObject("btnFocusNear.Location");
			this.btnFocusNear.Name = "btnFocusNear";
			this.btnFocusNear.NormalImage = (Image)resources.GetObject("btnFocusNear.NormalImage");
			this.btnFocusNear.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnFocusNear.PressedFlg = false;
			this.btnFocusNear.PressedImage = (Image)resources.GetObject("btnFocusNear.PressedImage");
			this.btnFocusNear.RightToLeft = (RightToLeft)resources.GetObject("btnFocusNear.RightToLeft");
			this.btnFocusNear.Size = (Size)resources.GetObject("btnFocusNear.Size");
			this.btnFocusNear.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnFocusNear.SizeMode");
			this.btnFocusNear.TabIndex = (int)resources.GetObject("btnFocusNear.TabIndex");
			this.btnFocusNear.TabStop = false;
			this.btnFocusNear.Text = resources.GetString("btnFocusNear.Text");
			this.btnFocusNear.Visible = (bool)resources.GetObject("btnFocusNear.Visible");
			this.btnFocusNear.Click += new System.EventHandler(this.btnFocusNear_Click);

			this.btnIrisPlus.AccessibleDescription = resources.GetString("btnIrisPlus.AccessibleDescription");
			this.btnIrisPlus.AccessibleName = resources.GetString("btnIrisPlus.AccessibleName");
			this.btnIrisPlus.Anchor = (AnchorStyles)resources.GetObject("btnIrisPlus.Anchor");
			this.btnIrisPlus.DisableImage = (Image)resources.GetObject("btnIrisPlus.DisableImage");
			this.btnIrisPlus.Dock = (DockStyle)resources.GetObject("btnIrisPlus.Dock");
			this.btnIrisPlus.Enabled = (bool)resources.GetObject("btnIrisPlus.Enabled");
			this.btnIrisPlus.Font = (Font)resources.GetObject("btnIrisPlus.Font");
			this.btnIrisPlus.ImeMode = (ImeMode)resources.GetObject("btnIrisPlus.ImeMode");
			this.btnIrisPlus.Location = (Point)resources.GetObject("btnIrisPlus.Location");
			this.btnIrisPlus.Name = "btnIrisPlus";
			this.btnIrisPlus.NormalImage = (Image)resources.GetObject("btnIrisPlus.NormalImage");
			this.btnIrisPlus.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnIrisPlus.PressedFlg = false;
			this.btnIrisPlus.PressedImage = (Image)resources.GetObject("btnIrisPlus.PressedImage");
			this.btnIrisPlus.RightToLeft = (RightToLeft)resources.GetObject("btnIrisPlus.RightToLeft");
			this.btnIrisPlus.Size = (Size)resources.GetObject("btnIrisPlus.Size");
			this.btnIrisPlus.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnIrisPlus.SizeMode");
			this.btnIrisPlus.TabIndex = (int)resources.GetObject("btnIrisPlus.TabIndex");
			this.btnIrisPlus.TabStop = false;
			this.btnIrisPlus.Text = resources.GetString("btnIrisPlus.Text");
			this.btnIrisPlus.Visible = (bool)resources.GetObject("btnIrisPlus.Visible");
			this.btnIrisPlus.Click += new System.EventHandler(this.btnIrisPlus_Click);

			this.btnZoomUp.AccessibleDescription = resources.GetString("btnZoomUp.AccessibleDescription");
			this.btnZoomUp.AccessibleName = resources.GetString("btnZoomUp.AccessibleName");
			this.btnZoomUp.Anchor = (AnchorStyles)resources.GetObject("btnZoomUp.Anchor");
			this.btnZoomUp.DisableImage = (Image)resources.GetObject("btnZoomUp.DisableImage");
			this.btnZoomUp.Dock = (DockStyle)resources.GetObject("btnZoomUp.Dock");
			this.btnZoomUp.Enabled = (bool)resources.GetObject("btnZoomUp.Enabled");
			this.btnZoomUp.Font = (Font)resources.GetObject("btnZoomUp.Font");
			this.btnZoomUp.ImeMode = (ImeMode)resources.GetObject("btnZoomUp.ImeMode");
			this.btnZoomUp.Location = (Point)resources.GetObject("btnZoomUp.Location");
			this.btnZoomUp.Name = "btnZoomUp";
			this.btnZoomUp.NormalImage = (Image)resources.GetObject("btnZoomUp.NormalImage");
			this.btnZoomUp.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnZoomUp.PressedFlg = false;
			this.btnZoomUp.PressedImage = (Image)resources.GetObject("btnZoomUp.PressedImage");
			this.btnZoomUp.RightToLeft = (RightToLeft)resources.GetObject("btnZoomUp.RightToLeft");
			this.btnZoomUp.Size = (Size)resources.GetObject("btnZoomUp.Size");
			this.btnZoomUp.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnZoomUp.SizeMode");
			this.btnZoomUp.TabIndex = (int)resources.GetObject("btnZoomUp.TabIndex");
			this.btnZoomUp.TabStop = false;
			this.btnZoomUp.Text = resources.GetString("btnZoomUp.Text");
			this.btnZoomUp.Visible = (bool)resources.GetObject("btnZoomUp.Visible");
			this.btnZoomUp.Click += new System.EventHandler(this.btnZoomUp_Click);
			this.btnZoomUp.MouseUp += new MouseEventHandler(this.btnZoomInOut_MouseUp);
			this.btnZoomUp.MouseDown += new MouseEventHandler(this.btnZoomUp_MouseDown);

			this.btnFocusFar.AccessibleDescription = resources.GetString("btnFocusFar.AccessibleDescription");
			this.btnFocusFar.AccessibleName = resources.GetString("btnFocusFar.AccessibleName");
			this.btnFocusFar.Anchor = (AnchorStyles)resources.GetObject("btnFocusFar.Anchor");
			this.btnFocusFar.DisableImage = (Image)resources.GetObject("btnFocusFar.DisableImage");
			this.btnFocusFar.Dock = (DockStyle)resources.GetObject("btnFocusFar.Dock");
			this.btnFocusFar.Enabled = (bool)resources.GetObject("btnFocusFar.Enabled");
			this.btnFocusFar.Font = (Font)resources.GetObject("btnFocusFar.Font");
			this.btnFocusFar.ImeMode = (ImeMode)resources.GetObject("btnFocusFar.ImeMode");
			this.btnFocusFar.Location = (Point)resources.GetObject("btnFocusFar.Location");
			this.btnFocusFar.Name = "btnFocusFar";
			this.btnFocusFar.NormalImage = (Image)resources.GetObject("btnFocusFar.NormalImage");
			this.btnFocusFar.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnFocusFar.PressedFlg = false;
			this.btnFocusFar.PressedImage = (Image)resources.GetObject("btnFocusFar.PressedImage");
			this.btnFocusFar.RightToLeft = (RightToLeft)resources.GetObject("btnFocusFar.RightToLeft");
			this.btnFocusFar.Size = (Size)resources.GetObject("btnFocusFar.Size");
			this.btnFocusFar.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnFocusFar.SizeMode");
			this.btnFocusFar.TabIndex = (int)resources.GetObject("btnFocusFar.TabIndex");
			this.btnFocusFar.TabStop = false;
			this.btnFocusFar.Text = resources.GetString("btnFocusFar.Text");
			this.btnFocusFar.Visible = (bool)resources.GetObject("btnFocusFar.Visible");
			this.btnFocusFar.Click += new System.EventHandler(this.btnFocusFar_Click);

			this.btnIrisMinus.AccessibleDescription = resources.GetString("btnIrisMinus.AccessibleDescription");
			this.btnIrisMinus.AccessibleName = resources.GetString("btnIrisMinus.AccessibleName");
			this.btnIrisMinus.Anchor = (AnchorStyles)resources.GetObject("btnIrisMinus.Anchor");
			this.btnIrisMinus.DisableImage = (Image)resources.GetObject("btnIrisMinus.DisableImage");
			this.btnIrisMinus.Dock = (DockStyle)resources.GetObject("btnIrisMinus.Dock");
			this.btnIrisMinus.Enabled = (bool)resources.GetObject("btnIrisMinus.Enabled");
			this.btnIrisMinus.Font = (Font)resources.GetObject("btnIrisMinus.Font");
			this.btnIrisMinus.ImeMode = (ImeMode)resources.GetObject("btnIrisMinus.ImeMode");
			this.btnIrisMinus.Location = (Point)resources.GetObject("btnIrisMinus.Location");
			this.btnIrisMinus.Name = "btnIrisMinus";
			this.btnIrisMinus.NormalImage = (Image)resources.GetObject("btnIrisMinus.NormalImage");
			this.btnIrisMinus.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnIrisMinus.PressedFlg = false;
			this.btnIrisMinus.PressedImage = (Image)resources.GetObject("btnIrisMinus.PressedImage");
			this.btnIrisMinus.RightToLeft = (RightToLeft)resources.GetObject("btnIrisMinus.RightToLeft");
			this.btnIrisMinus.Size = (Size)resources.GetObject("btnIrisMinus.Size");
			this.btnIrisMinus.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnIrisMinus.SizeMode");
			this.btnIrisMinus.TabIndex = (int)resources.GetObject("btnIrisMinus.TabIndex");
			this.btnIrisMinus.TabStop = false;
			this.btnIrisMinus.Text = resources.GetString("btnIrisMinus.Text");
			this.btnIrisMinus.Visible = (bool)resources.GetObject("btnIrisMinus.Visible");
			this.btnIrisMinus.Click += new System.EventHandler(this.btnIrisMinus_Click);

			this.btnFocusAuto.AccessibleDescription = resources.GetString("btnFocusAuto.AccessibleDescription");
			this.btnFocusAuto.AccessibleName = resources.GetString("btnFocusAuto.AccessibleName");
			this.btnFocusAuto.Anchor = (AnchorStyles)resources.GetObject("btnFocusAuto.Anchor");
			this.btnFocusAuto.DisableImage = (Image)resources.GetObject("btnFocusAuto.DisableImage");
			this.btnFocusAuto.Dock = (DockStyle)resources.GetObject("btnFocusAuto.Dock");
			this.btnFocusAuto.Enabled = (bool)resources.GetObject("btnFocusAuto.Enabled");
			this.btnFocusAuto.Font = (Font)resources.GetObject("btnFocusAuto.Font");
			this.btnFocusAuto.ImeMode = (ImeMode)resources.GetObject("btnFocusAuto.ImeMode");
			this.btnFocusAuto.Location = (Point)resources.GetObject("btnFocusAuto.Location");
			this.btnFocusAuto.Name = "btnFocusAuto";
			this.btnFocusAuto.NormalImage = (Image)resources.GetObject("btnFocusAuto.NormalImage");
			this.btnFocusAuto.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnFocusAuto.PressedFlg = false;
			this.btnFocusAuto.PressedImage = (Image)resources.GetObject("btnFocusAuto.PressedImage");
			this.btnFocusAuto.RightToLeft = (RightToLeft)resources.GetObject("btnFocusAuto.RightToLeft");
			this.btnFocusAuto.Size = (Size)resources.GetObject("btnFocusAuto.Size");
			this.btnFocusAuto.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnFocusAuto.SizeMode");
			this.btnFocusAuto.TabIndex = (int)resources.GetObject("btnFocusAuto.TabIndex");
			this.btnFocusAuto.TabStop = false;
			this.btnFocusAuto.Text = resources.GetString("btnFocusAuto.Text");
			this.btnFocusAuto.Visible = (bool)resources.GetObject("btnFocusAuto.Visible");
			this.btnFocusAuto.Click += new System.EventHandler(this.btnFocusAuto_Click);

			this.btnLeftRight.AccessibleDescription = resources.GetString("btnLeftRight.AccessibleDescription");
			this.btnLeftRight.AccessibleName = resources.GetString("btnLeftRight.AccessibleName");
			this.btnLeftRight.Anchor = (AnchorStyles)resources.GetObject("btnLeftRight.Anchor");
			this.btnLeftRight.DisableImage = (Image)resources.GetObject("btnLeftRight.DisableImage");
			this.btnLeftRight.Dock = (DockStyle)resources.GetObject("btnLeftRight.Dock");
			this.btnLeftRight.Enabled = (bool)resources.GetObject("btnLeftRight.Enabled");
			this.btnLeftRight.Font = (Font)resources.GetObject("btnLeftRight.Font");
			this.btnLeftRight.ImeMode = (ImeMode)resources.GetObject("btnLeftRight.ImeMode");
			this.btnLeftRight.Location = (Point)resources.GetObject("btnLeftRight.Location");
			this.btnLeftRight.Name = "btnLeftRight";
			this.btnLeftRight.NormalImage = (Image)resources.GetObject("btnLeftRight.NormalImage");
			this.btnLeftRight.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnLeftRight.PressedFlg = false;
			this.btnLeftRight.PressedImage = (Image)resources.GetObject("btnLeftRight.PressedImage");
			this.btnLeftRight.RightToLeft = (RightToLeft)resources.GetObject("btnLeftRight.RightToLeft");
			this.btnLeftRight.Size = (Size)resources.GetObject("btnLeftRight.Size");
			this.btnLeftRight.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnLeftRight.SizeMode");
			this.btnLeftRight.TabIndex = (int)resources.GetObject("btnLeftRight.TabIndex");
			this.btnLeftRight.TabStop = false;
			this.btnLeftRight.Text = resources.GetString("btnLeftRight.Text");
			this.btnLeftRight.Visible = (bool)resources.GetObject("btnLeftRight.Visible");
			this.btnLeftRight.Click += new System.EventHandler(this.btnLeftRight_Click);

			// GO ボタンの初期化
			this.btnGo.AccessibleDescription = resources.GetString("btnGo.AccessibleDescription");
			this.btnGo.AccessibleName = resources.GetString("btnGo.AccessibleName");
			this.btnGo.Anchor = (AnchorStyles)resources.GetObject("btnGo.Anchor");
			this.btnGo.DisableImage = (Image)resources.GetObject("btnGo.DisableImage");
			this.btnGo.Dock = (DockStyle)resources.GetObject("btnGo.Dock");
			this.btnGo.Enabled = (bool)resources.GetObject("btnGo.Enabled");
			this.btnGo.Font = (Font)resources.GetObject("btnGo.Font");
			this.btnGo.ImeMode = (ImeMode)resources.GetObject("btnGo.ImeMode");
			this.btnGo.Location = (Point)resources.GetObject("btnGo.Location");
			this.btnGo.Name = "btnGo";
			this.btnGo.NormalImage = (Image)resources.GetObject("btnGo.NormalImage");
			this.btnGo.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnGo.PressedFlg = false;
			this.btnGo.PressedImage = (Image)resources.GetObject("btnGo.PressedImage");
			this.btnGo.RightToLeft = (RightToLeft)resources.GetObject("btnGo.RightToLeft");
			this.btnGo.Size = (Size)resources.GetObject("btnGo.Size");
			this.btnGo.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnGo.SizeMode");
			this.btnGo.TabIndex = (int)resources.GetObject("btnGo.TabIndex");
			this.btnGo.TabStop = false;
			this.btnGo.Text = resources.GetString("btnGo.Text");
			this.btnGo.Visible = (bool)resources.GetObject("btnGo.Visible");
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);

			// MM ボタンの初期化
			this.btnMemory.AccessibleDescription = resources.GetString("btnMemory.AccessibleDescription");
			this.btnMemory.AccessibleName = resources.GetString("btnMemory.AccessibleName");
			this.btnMemory.Anchor = (AnchorStyles)resources.GetObject("btnMemory.Anchor");
			this.btnMemory.DisableImage = (Image)resources.GetObject("btnMemory.DisableImage");
			this.btnMemory.Dock = (DockStyle)resources.GetObject("btnMemory.Dock");
			this.btnMemory.Enabled = (bool)resources.GetObject("btnMemory.Enabled");
			this.btnMemory.Font = (Font)resources.GetObject("btnMemory.Font");
			this.btnMemory.ImeMode = (ImeMode)resources.GetObject("btnMemory.ImeMode");
			this.btnMemory.Location = (Point)resources.GetObject("btnMemory.Location");
			this.btnMemory.Name = "btnMemory";
			this.btnMemory.NormalImage = (Image)resources.GetObject("btnMemory.NormalImage");
			this.btnMemory.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnMemory.PressedFlg = false;
			this.btnMemory.PressedImage = (Image)resources.GetObject("btnMemory.PressedImage");
			this.btnMemory.RightToLeft = (RightToLeft)resources.GetObject("btnMemory.RightToLeft");
			this.btnMemory.Size = (Size)resources.GetObject("btnMemory.Size");
			this.btnMemory.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnMemory.SizeMode");
			this.btnMemory.TabIndex = (int)resources.GetObject("btnMemory.TabIndex");
			this.btnMemory.TabStop = false;
			this.btnMemory.Text = resources.GetString("btnMemory.Text");
			this.btnMemory.Visible = (bool)resources.GetObject("btnMemory.Visible");
			this.btnMemory.Click += new System.EventHandler(this.btnMemory_Click);

			this.btnUpDown.AccessibleDescription = resources.GetString("btnUpDown.AccessibleDescription");
			this.btnUpDown.AccessibleName = resources.GetString("btnUpDown.AccessibleName");
			this.btnUpDown.Anchor = (AnchorStyles)resources.GetObject("btnUpDown.Anchor");
			this.btnUpDown.DisableImage = (Image)resources.GetObject("btnUpDown.DisableImage");
			this.btnUpDown.Dock = (DockStyle)resources.GetObject("btnUpDown.Dock");
			this.btnUpDown.Enabled = (bool)resources.GetObject("btnUpDown.Enabled");
			this.btnUpDown.Font = (Font)resources.GetObject("btnUpDown.Font");
			this.btnUpDown.ImeMode = (ImeMode)resources.GetObject("btnUpDown.ImeMode");
			this.btnUpDown.Location = (Point)resources.GetObject("btnUpDown.Location");
			this.btnUpDown.Name = "btnUpDown";
			this.btnUpDown.NormalImage = (Image)resources.GetObject("btnUpDown.NormalImage");
			this.btnUpDown.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnUpDown.PressedFlg = false;
			this.btnUpDown.PressedImage = (Image)resources.GetObject("btnUpDown.PressedImage");
			this.btnUpDown.RightToLeft = (RightToLeft)resources.GetObject("btnUpDown.RightToLeft");
			this.btnUpDown.Size = (Size)resources.GetObject("btnUpDown.Size");
			this.btnUpDown.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnUpDown.SizeMode");
			this.btnUpDown.TabIndex = (int)resources.GetObject("btnUpDown.TabIndex");
			this.btnUpDown.TabStop = false;
			this.btnUpDown.Text = resources.GetString("btnUpDown.Text");
			this.btnUpDown.Visible = (bool)resources.GetObject("btnUpDown.Visible");
			this.btnUpDown.Click += new System.EventHandler(this.btnUpDown_Click);

			// AUX-ONボタンの初期化
			this.btnAuxOn.AccessibleDescription = resources.GetString("btnAuxOn.AccessibleDescription");
			this.btnAuxOn.AccessibleName = resources.GetString("btnAuxOn.AccessibleName");
			this.btnAuxOn.Anchor = (AnchorStyles)resources.GetObject("btnAuxOn.Anchor");
			this.btnAuxOn.DisableImage = (Image)resources.GetObject("btnAuxOn.DisableImage");
			this.btnAuxOn.Dock = (DockStyle)resources.GetObject("btnAuxOn.Dock");
			this.btnAuxOn.Enabled = (bool)resources.GetObject("btnAuxOn.Enabled");
			this.btnAuxOn.Font = (Font)resources.GetObject("btnAuxOn.Font");
			this.btnAuxOn.ImeMode = (ImeMode)resources.GetObject("btnAuxOn.ImeMode");
			this.btnAuxOn.Location = (Point)resources.GetObject("btnAuxOn.Location");
			this.btnAuxOn.Name = "btnAuxOn";
			this.btnAuxOn.NormalImage = (Image)resources.GetObject("btnAuxOn.NormalImage");
			this.btnAuxOn.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnAuxOn.PressedFlg = false;
			this.btnAuxOn.PressedImage = (Image)resources.GetObject("btnAuxOn.PressedImage");
			this.btnAuxOn.RightToLeft = (RightToLeft)resources.GetObject("btnAuxOn.RightToLeft");
			this.btnAuxOn.Size = (Size)resources.GetObject("btnAuxOn.Size");
			this.btnAuxOn.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnAuxOn.SizeMode");
			this.btnAuxOn.TabIndex = (int)resources.GetObject("btnAuxOn.TabIndex");
			this.btnAuxOn.TabStop = false;
			this.btnAuxOn.Text = resources.GetString("btnAuxOn.Text");
			this.btnAuxOn.Visible = (bool)resources.GetObject("btnAuxOn.Visible");
			this.btnAuxOn.Click += new System.EventHandler(this.btnAuxOn_Click);

			// AUX-OFFボタンの初期化
			this.btnAuxOff.AccessibleDescription = resources.GetString("btnAuxOff.AccessibleDescription");
			this.btnAuxOff.AccessibleName = resources.GetString("btnAuxOff.AccessibleName");
			this.btnAuxOff.Anchor = (AnchorStyles)resources.GetObject("btnAuxOff.Anchor");
			this.btnAuxOff.DisableImage = (Image)resources.GetObject("btnAuxOff.DisableImage");
			this.btnAuxOff.Dock = (DockStyle)resources.GetObject("btnAuxOff.Dock");
			this.btnAuxOff.Enabled = (bool)resources.GetObject("btnAuxOff.Enabled");
			this.btnAuxOff.Font = (Font)resources.GetObject("btnAuxOff.Font");
			this.btnAuxOff.ImeMode = (ImeMode)resources.GetObject("btnAuxOff.ImeMode");
			this.btnAuxOff.Location = (Point)resources.GetObject("btnAuxOff.Location");
			this.btnAuxOff.Name = "btnAuxOff";
			this.btnAuxOff.NormalImage = (Image)resources.GetObject("btnAuxOff.NormalImage");
			this.btnAuxOff.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnAuxOff.PressedFlg = false;
			this.btnAuxOff.PressedImage = (Image)resources.GetObject("btnAuxOff.PressedImage");
			this.btnAuxOff.RightToLeft = (RightToLeft)resources.GetObject("btnAuxOff.RightToLeft");
			this.btnAuxOff.Size = (Size)resources.GetObject("btnAuxOff.Size");
			this.btnAuxOff.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnAuxOff.SizeMode");
			this.btnAuxOff.TabIndex = (int)resources.GetObject("btnAuxOff.TabIndex");
			this.btnAuxOff.TabStop = false;
			this.btnAuxOff.Text = resources.GetString("btnAuxOff.Text");
			this.btnAuxOff.Visible = (bool)resources.GetObject("btnAuxOff.Visible");
			this.btnAuxOff.Click += new System.EventHandler(this.btnAuxOff_Click);

			// MENU ボタンの初期化
			this.btnMenu.AccessibleDescription = resources.GetString("btnMenu.AccessibleDescription");
			this.btnMenu.AccessibleName = resources.GetString("btnMenu.AccessibleName");
			this.btnMenu.Anchor = (AnchorStyles)resources.GetObject("btnMenu.Anchor");
			this.btnMenu.DisableImage = (Image)resources.GetObject("btnMenu.DisableImage");
			this.btnMenu.Dock = (DockStyle)resources.GetObject("btnMenu.Dock");
			this.btnMenu.Enabled = (bool)resources.GetObject("btnMenu.Enabled");
			this.btnMenu.Font = (Font)resources.GetObject("btnMenu.Font");
			this.btnMenu.ImeMode = (ImeMode)resources.GetObject("btnMenu.ImeMode");
			this.btnMenu.Location = (Point)resources.GetObject("btnMenu.Location");
			this.btnMenu.Name = "btnMenu";
			this.btnMenu.NormalImage = (Image)resources.GetObject("btnMenu.NormalImage");
			this.btnMenu.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnMenu.PressedFlg = false;
			this.btnMenu.PressedImage = (Image)resources.GetObject("btnMenu.PressedImage");
			this.btnMenu.RightToLeft = (RightToLeft)resources.GetObject("btnMenu.RightToLeft");
			this.btnMenu.Size = (Size)resources.GetObject("btnMenu.Size");
			this.btnMenu.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnMenu.SizeMode");
			this.btnMenu.TabIndex = (int)resources.GetObject("btnMenu.TabIndex");
			this.btnMenu.TabStop = false;
			this.btnMenu.Text = resources.GetString("btnMenu.Text");
			this.btnMenu.Visible = (bool)resources.GetObject("btnMenu.Visible");
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);

			// TOUR ボタンの初期化
			this.btnTour.AccessibleDescription = resources.GetString("btnTour.AccessibleDescription");
			this.btnTour.AccessibleName = resources.GetString("btnTour.AccessibleName");
			this.btnTour.Anchor = (AnchorStyles)resources.GetObject("btnTour.Anchor");
			this.btnTour.DisableImage = (Image)resources.GetObject("btnTour.DisableImage");
			this.btnTour.Dock = (DockStyle)resources.GetObject("btnTour.Dock");
			this.btnTour.Enabled = (bool)resources.GetObject("btnTour.Enabled");
			this.btnTour.Font = (Font)resources.GetObject("btnTour.Font");
			this.btnTour.ImeMode = (ImeMode)resources.GetObject("btnTour.ImeMode");
			this.btnTour.Location = (Point)resources.GetObject("btnTour.Location");
			this.btnTour.Name = "btnTour";
			this.btnTour.NormalImage = (Image)resources.GetObject("btnTour.NormalImage");
			this.btnTour.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnTour.PressedFlg = false;
			this.btnTour.PressedImage = (Image)resources.GetObject("btnTour.PressedImage");
			this.btnTour.RightToLeft = (RightToLeft)resources.GetObject("btnTour.RightToLeft");
			this.btnTour.Size = (Size)resources.GetObject("btnTour.Size");
			this.btnTour.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnTour.SizeMode");
			this.btnTour.TabIndex = (int)resources.GetObject("btnTour.TabIndex");
			this.btnTour.TabStop = false;
			this.btnTour.Text = resources.GetString("btnTour.Text");
			this.btnTour.Visible = (bool)resources.GetObject("btnTour.Visible");
			this.btnTour.Click += new System.EventHandler(this.btnTour_Click);

			// SET ボタンの初期化
			this.btnSet.AccessibleDescription = resources.GetString("btnSet.AccessibleDescription");
			this.btnSet.AccessibleName = resources.GetString("btnSet.AccessibleName");
			this.btnSet.Anchor = (AnchorStyles)resources.GetObject("btnSet.Anchor");
			this.btnSet.DisableImage = (Image)resources.GetObject("btnSet.DisableImage");
			this.btnSet.Dock = (DockStyle)resources.GetObject("btnSet.Dock");
			this.btnSet.Enabled = (bool)resources.GetObject("btnSet.Enabled");
			this.btnSet.Font = (Font)resources.GetObject("btnSet.Font");
			this.btnSet.ImeMode = (ImeMode)resources.GetObject("btnSet.ImeMode");
			this.btnSet.Location = (Point)resources.GetObject("btnSet.Location");
			this.btnSet.Name = "btnSet";
			this.btnSet.NormalImage = (Image)resources.GetObject("btnSet.NormalImage");
			this.btnSet.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnSet.PressedFlg = false;
			this.btnSet.PressedImage = (Image)resources.GetObject("btnSet.PressedImage");
			this.btnSet.RightToLeft = (RightToLeft)resources.GetObject("btnSet.RightToLeft");
			this.btnSet.Size = (Size)resources.GetObject("btnSet.Size");
			this.btnSet.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnSet.SizeMode");
			this.btnSet.TabIndex = (int)resources.GetObject("btnSet.TabIndex");
			this.btnSet.TabStop = false;
			this.btnSet.Text = resources.GetString("btnSet.Text");
			this.btnSet.Visible = (bool)resources.GetObject("btnSet.Visible");
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);

			// PAN ボタンの初期化
			this.btnPan.AccessibleDescription = resources.GetString("btnPan.AccessibleDescription");
			this.btnPan.AccessibleName = resources.GetString("btnPan.AccessibleName");
			this.btnPan.Anchor = (AnchorStyles)resources.GetObject("btnPan.Anchor");
			this.btnPan.DisableImage = (Image)resources.GetObject("btnPan.DisableImage");
			this.btnPan.Dock = (DockStyle)resources.GetObject("btnPan.Dock");
			this.btnPan.Enabled = (bool)resources.GetObject("btnPan.Enabled");
			this.btnPan.Font = (Font)resources.GetObject("btnPan.Font");
			this.btnPan.ImeMode = (ImeMode)resources.GetObject("btnPan.ImeMode");
			this.btnPan.Location = (Point)resources.GetObject("btnPan.Location");
			this.btnPan.Name = "btnPan";
			this.btnPan.NormalImage = (Image)resources.GetObject("btnPan.NormalImage");
			this.btnPan.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnPan.PressedFlg = false;
			this.btnPan.PressedImage = (Image)resources.GetObject("btnPan.PressedImage");
			this.btnPan.RightToLeft = (RightToLeft)resources.GetObject("btnPan.RightToLeft");
			this.btnPan.Size = (Size)resources.GetObject("btnPan.Size");
			this.btnPan.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnPan.SizeMode");
			this.btnPan.TabIndex = (int)resources.GetObject("btnPan.TabIndex");
			this.btnPan.TabStop = false;
			this.btnPan.Text = resources.GetString("btnPan.Text");
			this.btnPan.Visible = (bool)resources.GetObject("btnPan.Visible");
			this.btnPan.Click += new System.EventHandler(this.btnPan_Click);

			// SEQUENCE ボタンの初期化
			this.btnSequence.AccessibleDescription = resources.GetString("btnSequence.AccessibleDescription");
			this.btnSequence.AccessibleName = resources.GetString("btnSequence.AccessibleName");
			this.btnSequence.Anchor = (AnchorStyles)resources.GetObject("btnSequence.Anchor");
			this.btnSequence.DisableImage = (Image)resources.GetObject("btnSequence.DisableImage");
			this.btnSequence.Dock = (DockStyle)resources.GetObject("btnSequence.Dock");
			this.btnSequence.Enabled = (bool)resources.GetObject("btnSequence.Enabled");
			this.btnSequence.Font = (Font)resources.GetObject("btnSequence.Font");
			this.btnSequence.ImeMode = (ImeMode)resources.GetObject("btnSequence.ImeMode");
			this.btnSequence.Location = (Point)resources.GetObject("btnSequence.Location");
			this.btnSequence.Name = "btnSequence";
			this.btnSequence.NormalImage = (Image)resources.GetObject("btnSequence.NormalImage");
			this.btnSequence.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnSequence.PressedFlg = false;
			this.btnSequence.PressedImage = (Image)resources.GetObject("btnSequence.PressedImage");
			this.btnSequence.RightToLeft = (RightToLeft)resources.GetObject("btnSequence.RightToLeft");
			this.btnSequence.Size = (Size)resources.GetObject("btnSequence.Size");
			this.btnSequence.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnSequence.SizeMode");
			this.btnSequence.TabIndex = (int)resources.GetObject("btnSequence.TabIndex");
			this.btnSequence.TabStop = false;
			this.btnSequence.Text = resources.GetString("btnSequence.Text");
			this.btnSequence.Visible = (bool)resources.GetObject("btnSequence.Visible");
			this.btnSequence.Click += new System.EventHandler(this.btnSequence_Click);

			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = (AnchorStyles)resources.GetObject("pictureBox1.Anchor");
			this.pictureBox1.BackgroundImage = (Image)resources.GetObject("pictureBox1.BackgroundImage");
			this.pictureBox1.Dock = (DockStyle)resources.GetObject("pictureBox1.Dock");
			this.pictureBox1.Enabled = (bool)resources.GetObject("pictureBox1.Enabled");
			this.pictureBox1.Font = (Font)resources.GetObject("pictureBox1.Font");
			this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
			this.pictureBox1.ImeMode = (ImeMode)resources.GetObject("pictureBox1.ImeMode");
			this.pictureBox1.Location = (Point)resources.GetObject("pictureBox1.Location");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = (RightToLeft)resources.GetObject("pictureBox1.RightToLeft");
			this.pictureBox1.Size = (Size)resources.GetObject("pictureBox1.Size");
			this.pictureBox1.SizeMode = (PictureBoxSizeMode)resources.GetObject("pictureBox1.SizeMode");
			this.pictureBox1.TabIndex = (int)resources.GetObject("pictureBox1.TabIndex");
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = (bool)resources.GetObject("pictureBox1.Visible");

			this.pictureBox2.AccessibleDescription = resources.GetString("pictureBox2.AccessibleDescription");
			this.pictureBox2.AccessibleName = resources.GetString("pictureBox2.AccessibleName");
			this.pictureBox2.Anchor = (AnchorStyles)resources.GetObject("pictureBox2.Anchor");
			this.pictureBox2.BackgroundImage = (Image)resources.GetObject("pictureBox2.BackgroundImage");
			this.pictureBox2.Dock = (DockStyle)resources.GetObject("pictureBox2.Dock");
			this.pictureBox2.Enabled = (bool)resources.GetObject("pictureBox2.Enabled");
			this.pictureBox2.Font = (Font)resources.GetObject("pictureBox2.Font");
			this.pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
			this.pictureBox2.ImeMode = (ImeMode)resources.GetObject("pictureBox2.ImeMode");
			this.pictureBox2.Location = (Point)resources.GetObject("pictureBox2.Location");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.RightToLeft = (RightToLeft)resources.GetObject("pictureBox2.RightToLeft");
			this.pictureBox2.Size = (Size)resources.GetObject("pictureBox2.Size");
			this.pictureBox2.SizeMode = (PictureBoxSizeMode)resources.GetObject("pictureBox2.SizeMode");
			this.pictureBox2.TabIndex = (int)resources.GetObject("pictureBox2.TabIndex");
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Text = resources.GetString("pictureBox2.Text");
			this.pictureBox2.Visible = (bool)resources.GetObject("pictureBox2.Visible");

			this.btnRemoteAlarmRed.AccessibleDescription = resources.GetString("btnRemoteAlarmRed.AccessibleDescription");
			this.btnRemoteAlarmRed.AccessibleName = resources.GetString("btnRemoteAlarmRed.AccessibleName");
			this.btnRemoteAlarmRed.Anchor = (AnchorStyles)resources.GetObject("btnRemoteAlarmRed.Anchor");
			this.btnRemoteAlarmRed.DisableImage = (Image)resources.GetObject("btnRemoteAlarmRed.DisableImage");
			this.btnRemoteAlarmRed.Dock = (DockStyle)resources.GetObject("btnRemoteAlarmRed.Dock");
			this.btnRemoteAlarmRed.Enabled = (bool)resources.GetObject("btnRemoteAlarmRed.Enabled");
			this.btnRemoteAlarmRed.Font = (Font)resources.GetObject("btnRemoteAlarmRed.Font");
			this.btnRemoteAlarmRed.ImeMode = (ImeMode)resources.GetObject("btnRemoteAlarmRed.ImeMode");
			this.btnRemoteAlarmRed.Location = (Point)resources.GetObject("btnRemoteAlarmRed.Location");
			this.btnRemoteAlarmRed.Name = "btnRemoteAlarmRed";
			this.btnRemoteAlarmRed.NormalImage = (Image)resources.GetObject("btnRemoteAlarmRed.NormalImage");
			this.btnRemoteAlarmRed.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnRemoteAlarmRed.PressedFlg = false;
			this.btnRemoteAlarmRed.PressedImage = (Image)resources.GetObject("btnRemoteAlarmRed.PressedImage");
			this.btnRemoteAlarmRed.RightToLeft = (RightToLeft)resources.GetObject("btnRemoteAlarmRed.RightToLeft");
			this.btnRemoteAlarmRed.Size = (Size)resources.GetObject("btnRemoteAlarmRed.Size");
			this.btnRemoteAlarmRed.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnRemoteAlarmRed.SizeMode");
			this.btnRemoteAlarmRed.TabIndex = (int)resources.GetObject("btnRemoteAlarmRed.TabIndex");
			this.btnRemoteAlarmRed.TabStop = false;
			this.btnRemoteAlarmRed.Text = resources.GetString("btnRemoteAlarmRed.Text");
			this.btnRemoteAlarmRed.Visible = (bool)resources.GetObject("btnRemoteAlarmRed.Visible");
			this.btnRemoteAlarmRed.Click += new System.EventHandler(this.btnRemoteAlarmRed_Click);

			this.btnRemoteAlarmGray.AccessibleDescription = resources.GetString("btnRemoteAlarmGray.AccessibleDescription");
			this.btnRemoteAlarmGray.AccessibleName = resources.GetString("btnRemoteAlarmGray.AccessibleName");
			this.btnRemoteAlarmGray.Anchor = (AnchorStyles)resources.GetObject("btnRemoteAlarmGray.Anchor");
			this.btnRemoteAlarmGray.DisableImage = (Image)resources.GetObject("btnRemoteAlarmGray.DisableImage");
			this.btnRemoteAlarmGray.Dock = (DockStyle)resources.GetObject("btnRemoteAlarmGray.Dock");
			this.btnRemoteAlarmGray.Enabled = (bool)resources.GetObject("btnRemoteAlarmGray.Enabled");
			this.btnRemoteAlarmGray.Font = (Font)resources.GetObject("btnRemoteAlarmGray.Font");
			this.btnRemoteAlarmGray.ImeMode = (ImeMode)resources.GetObject("btnRemoteAlarmGray.ImeMode");
			this.btnRemoteAlarmGray.Location = (Point)resources.GetObject("btnRemoteAlarmGray.Location");
			this.btnRemoteAlarmGray.Name = "btnRemoteAlarmGray";
			this.btnRemoteAlarmGray.NormalImage = (Image)resources.GetObject("btnRemoteAlarmGray.NormalImage");
			this.btnRemoteAlarmGray.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnRemoteAlarmGray.PressedFlg = false;
			this.btnRemoteAlarmGray.PressedImage = (Image)resources.GetObject("btnRemoteAlarmGray.PressedImage");
			this.btnRemoteAlarmGray.RightToLeft = (RightToLeft)resources.GetObject("btnRemoteAlarmGray.RightToLeft");
			this.btnRemoteAlarmGray.Size = (Size)resources.GetObject("btnRemoteAlarmGray.Size");
			this.btnRemoteAlarmGray.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnRemoteAlarmGray.SizeMode");
			this.btnRemoteAlarmGray.TabIndex = (int)resources.GetObject("btnRemoteAlarmGray.TabIndex");
			this.btnRemoteAlarmGray.TabStop = false;
			this.btnRemoteAlarmGray.Text = resources.GetString("btnRemoteAlarmGray.Text");
			this.btnRemoteAlarmGray.Visible = (bool)resources.GetObject("btnRemoteAlarmGray.Visible");
			this.btnRemoteAlarmGray.Click += new System.EventHandler(this.btnRemoteAlarmGray_Click);

			this.picPanorama.AccessibleDescription = resources.GetString("picPanorama.AccessibleDescription");
			this.picPanorama.AccessibleName = resources.GetString("picPanorama.AccessibleName");
			this.picPanorama.Anchor = (AnchorStyles)resources.GetObject("picPanorama.Anchor");
			this.picPanorama.DisableImage = (Image)resources.GetObject("picPanorama.DisableImage");
			this.picPanorama.Dock = (DockStyle)resources.GetObject("picPanorama.Dock");
			this.picPanorama.Enabled = (bool)resources.GetObject("picPanorama.Enabled");
			this.picPanorama.Font = (Font)resources.GetObject("picPanorama.Font");
			this.picPanorama.ImeMode = (ImeMode)resources.GetObject("picPanorama.ImeMode");
			this.picPanorama.Location = (Point)resources.GetObject("picPanorama.Location");
			this.picPanorama.Name = "picPanorama";
			this.picPanorama.NormalImage = (Image)resources.GetObject("picPanorama.NormalImage");
			this.picPanorama.Penetration = false;
			this.picPanorama.PressedFlg = false;
			this.picPanorama.PressedImage = (Image)resources.GetObject("picPanorama.PressedImage");
			this.picPanorama.RightToLeft = (RightToLeft)resources.GetObject("picPanorama.RightToLeft");
			this.picPanorama.Size = (Size)resources.GetObject("picPanorama.Size");
			this.picPanorama.SizeMode = (PictureBoxSizeMode)resources.GetObject("picPanorama.SizeMode");
			this.picPanorama.TabIndex = (int)resources.GetObject("picPanorama.TabIndex");
			this.picPanorama.TabStop = false;
			this.picPanorama.Text = resources.GetString("picPanorama.Text");
			this.picPanorama.Visible = (bool)resources.GetObject("picPanorama.Visible");
			this.picPanorama.MouseDown += new MouseEventHandler(this.picPanorama_MouseDown);

			this.picDirectPosi.AccessibleDescription = resources.GetString("picDirectPosi.AccessibleDescription");
			this.picDirectPosi.AccessibleName = resources.GetString("picDirectPosi.AccessibleName");
			this.picDirectPosi.Anchor = (AnchorStyles)resources.GetObject("picDirectPosi.Anchor");
			this.picDirectPosi.BackColor = System.Drawing.Color.Lime;
			this.picDirectPosi.BackgroundImage = (Image)resources.GetObject("picDirectPosi.BackgroundImage");
			this.picDirectPosi.Dock = (DockStyle)resources.GetObject("picDirectPosi.Dock");
			this.picDirectPosi.Enabled = (bool)resources.GetObject("picDirectPosi.Enabled");
			this.picDirectPosi.Font = (Font)resources.GetObject("picDirectPosi.Font");
			this.picDirectPosi.Image = (Image)resources.GetObject("picDirectPosi.Image");
			this.picDirectPosi.ImeMode = (ImeMode)resources.GetObject("picDirectPosi.ImeMode");
			this.picDirectPosi.Location = (Point)resources.GetObject("picDirectPosi.Location");
			this.picDirectPosi.Name = "picDirectPosi";
			this.picDirectPosi.RightToLeft = (RightToLeft)resources.GetObject("picDirectPosi.RightToLeft");
			this.picDirectPosi.Size = (Size)resources.GetObject("picDirectPosi.Size");
			this.picDirectPosi.SizeMode = (PictureBoxSizeMode)resources.GetObject("picDirectPosi.SizeMode");
			this.picDirectPosi.TabIndex = (int)resources.GetObject("picDirectPosi.TabIndex");
			this.picDirectPosi.TabStop = false;
			this.picDirectPosi.Text = resources.GetString("picDirectPosi.Text");
			this.picDirectPosi.Visible = (bool)resources.GetObject("picDirectPosi.Visible");

			this.btnWheelZoom_Off.AccessibleDescription = resources.GetString("btnWheelZoom_Off.AccessibleDescription");
			this.btnWheelZoom_Off.AccessibleName = resources.GetString("btnWheelZoom_Off.AccessibleName");
			this.btnWheelZoom_Off.Anchor = (AnchorStyles)resources.GetObject("btnWheelZoom_Off.Anchor");
			this.btnWheelZoom_Off.DisableImage = (Image)resources.GetObject("btnWheelZoom_Off.DisableImage");
			this.btnWheelZoom_Off.Dock = (DockStyle)resources.GetObject("btnWheelZoom_Off.Dock");
			this.btnWheelZoom_Off.Enabled = (bool)resources.GetObject("btnWheelZoom_Off.Enabled");
			this.btnWheelZoom_Off.Font = (Font)resources.GetObject("btnWheelZoom_Off.Font");
			this.btnWheelZoom_Off.ImeMode = (ImeMode)resources.GetObject("btnWheelZoom_Off.ImeMode");
			this.btnWheelZoom_Off.Location = (Point)resources.GetObject("btnWheelZoom_Off.Location");
			this.btnWheelZoom_Off.Name = "btnWheelZoom_Off";
			this.btnWheelZoom_Off.NormalImage = (Image)resources.GetObject("btnWheelZoom_Off.NormalImage");
			this.btnWheelZoom_Off.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnWheelZoom_Off.PressedFlg = false;
			this.btnWheelZoom_Off.PressedImage = (Image)resources.GetObject("btnWheelZoom_Off.PressedImage");
			this.btnWheelZoom_Off.RightToLeft = (RightToLeft)resources.GetObject("btnWheelZoom_Off.RightToLeft");
			this.btnWheelZoom_Off.Size = (Size)resources.GetObject("btnWheelZoom_Off.Size");
			this.btnWheelZoom_Off.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnWheelZoom_Off.SizeMode");
			this.btnWheelZoom_Off.TabIndex = (int)resources.GetObject("btnWheelZoom_Off.TabIndex");
			this.btnWheelZoom_Off.TabStop = false;
			this.btnWheelZoom_Off.Text = resources.GetString("btnWheelZoom_Off.Text");
			this.btnWheelZoom_Off.Visible = (bool)resources.GetObject("btnWheelZoom_Off.Visible");
			this.btnWheelZoom_Off.Click += new System.EventHandler(this.btnWheelZoom_Off_Click);

			this.btnWheelZoom_On.AccessibleDescription = resources.GetString("btnWheelZoom_On.AccessibleDescription");
			this.btnWheelZoom_On.AccessibleName = resources.GetString("btnWheelZoom_On.AccessibleName");
			this.btnWheelZoom_On.Anchor = (AnchorStyles)resources.GetObject("btnWheelZoom_On.Anchor");
			this.btnWheelZoom_On.DisableImage = (Image)resources.GetObject("btnWheelZoom_On.DisableImage");
			this.btnWheelZoom_On.Dock = (DockStyle)resources.GetObject("btnWheelZoom_On.Dock");
			this.btnWheelZoom_On.Enabled = (bool)resources.GetObject("btnWheelZoom_On.Enabled");
			this.btnWheelZoom_On.Font = (Font)resources.GetObject("btnWheelZoom_On.Font");
			this.btnWheelZoom_On.ImeMode = (ImeMode)resources.GetObject("btnWheelZoom_On.ImeMode");
			this.btnWheelZoom_On.Location = (Point)resources.GetObject("btnWheelZoom_On.Location");
			this.btnWheelZoom_On.Name = "btnWheelZoom_On";
			this.btnWheelZoom_On.NormalImage = (Image)resources.GetObject("btnWheelZoom_On.NormalImage");
			this.btnWheelZoom_On.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnWheelZoom_On.PressedFlg = false;
			this.btnWheelZoom_On.PressedImage = (Image)resources.GetObject("btnWheelZoom_On.PressedImage");
			this.btnWheelZoom_On.RightToLeft = (RightToLeft)resources.GetObject("btnWheelZoom_On.RightToLeft");
			this.btnWheelZoom_On.Size = (Size)resources.GetObject("btnWheelZoom_On.Size");
			this.btnWheelZoom_On.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnWheelZoom_On.SizeMode");
			this.btnWheelZoom_On.TabIndex = (int)resources.GetObject("btnWheelZoom_On.TabIndex");
			this.btnWheelZoom_On.TabStop = false;
			this.btnWheelZoom_On.Text = resources.GetString("btnWheelZoom_On.Text");
			this.btnWheelZoom_On.Visible = (bool)resources.GetObject("btnWheelZoom_On.Visible");
			this.btnWheelZoom_On.Click += new System.EventHandler(this.btnWheelZoom_On_Click);

			this.zoomSlidebar.AccessibleDescription = resources.GetString("zoomSlidebar.AccessibleDescription");
			this.zoomSlidebar.AccessibleName = resources.GetString("zoomSlidebar.AccessibleName");
			this.zoomSlidebar.Anchor = (AnchorStyles)resources.GetObject("zoomSlidebar.Anchor");
			this.zoomSlidebar.BackgroundImage = (Image)resources.GetObject("zoomSlidebar.BackgroundImage");
			this.zoomSlidebar.Dock = (DockStyle)resources.GetObject("zoomSlidebar.Dock");
			this.zoomSlidebar.Enabled = (bool)resources.GetObject("zoomSlidebar.Enabled");
			this.zoomSlidebar.Font = (Font)resources.GetObject("zoomSlidebar.Font");
			this.zoomSlidebar.ImeMode = (ImeMode)resources.GetObject("zoomSlidebar.ImeMode");
			this.zoomSlidebar.Location = (Point)resources.GetObject("zoomSlidebar.Location");
			this.zoomSlidebar.Maximum = 30;
			this.zoomSlidebar.Minimum = 1;
			this.zoomSlidebar.Name = "zoomSlidebar";
			this.zoomSlidebar.Orientation = (Orientation)resources.GetObject("zoomSlidebar.Orientation");
			this.zoomSlidebar.RightToLeft = (RightToLeft)resources.GetObject("zoomSlidebar.RightToLeft");
			this.zoomSlidebar.Size = (Size)resources.GetObject("zoomSlidebar.Size");
			this.zoomSlidebar.TabIndex = (int)resources.GetObject("zoomSlidebar.TabIndex");
			this.zoomSlidebar.Text = resources.GetString("zoomSlidebar.Text");
			this.zoomSlidebar.TickFrequency = 0;
			this.zoomSlidebar.TickStyle = TickStyle.Both;
			this.zoomSlidebar.Value = 1;
			this.zoomSlidebar.Visible = (bool)resources.GetObject("zoomSlidebar.Visible");
			this.zoomSlidebar.MouseUp += new MouseEventHandler(this.zoomSlidebar_MouseUp);
			this.zoomSlidebar.MouseDown += new MouseEventHandler(this.zoomSlidebar_MouseDown);

			//ズーム／フォーカス／アイリスのサムネイル表示用ラベル
			this.picFocusLabel.AccessibleDescription = resources.GetString("picFocusLabel.AccessibleDescription");
			this.picFocusLabel.AccessibleName = resources.GetString("picFocusLabel.AccessibleName");
			this.picFocusLabel.Anchor = (AnchorStyles)resources.GetObject("picFocusLabel.Anchor");
			this.picFocusLabel.DisableImage = (Image)resources.GetObject("picFocusLabel.DisableImage");
			this.picFocusLabel.Dock = (DockStyle)resources.GetObject("picFocusLabel.Dock");
			this.picFocusLabel.Enabled = (bool)resources.GetObject("picFocusLabel.Enabled");
			this.picFocusLabel.Font = (Font)resources.GetObject("picFocusLabel.Font");
			this.picFocusLabel.ImeMode = (ImeMode)resources.GetObject("picFocusLabel.ImeMode");
			this.picFocusLabel.Location = (Point)resources.GetObject("picFocusLabel.Location");
			this.picFocusLabel.Name = "picFocusLabel";
			this.picFocusLabel.NormalImage = (Image)resources.GetObject("picFocusLabel.NormalImage");
			this.picFocusLabel.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.picFocusLabel.PressedFlg = false;
			this.picFocusLabel.PressedImage = (Image)resources.GetObject("picFocusLabel.PressedImage");
			this.picFocusLabel.RightToLeft = (RightToLeft)resources.GetObject("picFocusLabel.RightToLeft");
			this.picFocusLabel.Size = (Size)resources.GetObject("picFocusLabel.Size");
			this.picFocusLabel.SizeMode = (PictureBoxSizeMode)resources.GetObject("picFocusLabel.SizeMode");
			this.picFocusLabel.TabIndex = (int)resources.GetObject("picFocusLabel.TabIndex");
			this.picFocusLabel.TabStop = false;
			this.picFocusLabel.Text = resources.GetString("picFocusLabel.Text");
			this.picFocusLabel.Visible = (bool)resources.GetObject("picFocusLabel.Visible");

			this.picIrisLabel.AccessibleDescription = resources.GetString("picIrisLabel.AccessibleDescription");
			this.picIrisLabel.AccessibleName = resources.GetString("picIrisLabel.AccessibleName");
			this.picIrisLabel.Anchor = (AnchorStyles)resources.GetObject("picIrisLabel.Anchor");
			this.picIrisLabel.DisableImage = (Image)resources.GetObject("picIrisLabel.DisableImage");
			this.picIrisLabel.Dock = (DockStyle)resources.GetObject("picIrisLabel.Dock");
			this.picIrisLabel.Enabled = (bool)resources.GetObject("picIrisLabel.Enabled");
			this.picIrisLabel.Font = (Font)resources.GetObject("picIrisLabel.Font");
			this.picIrisLabel.ImeMode = (ImeMode)resources.GetObject("picIrisLabel.ImeMode");
			this.picIrisLabel.Location = (Point)resources.GetObject("picIrisLabel.Location");
			this.picIrisLabel.Name = "picIrisLabel";
			this.picIrisLabel.NormalImage = (Image)resources.GetObject("picIrisLabel.NormalImage");
			this.picIrisLabel.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.picIrisLabel.PressedFlg = false;
			this.picIrisLabel.PressedImage = (Image)resources.GetObject("picIrisLabel.PressedImage");
			this.picIrisLabel.RightToLeft = (RightToLeft)resources.GetObject("picIrisLabel.RightToLeft");
			this.picIrisLabel.Size = (Size)resources.GetObject("picIrisLabel.Size");
			this.picIrisLabel.SizeMode = (PictureBoxSizeMode)resources.GetObject("picIrisLabel.SizeMode");
			this.picIrisLabel.TabIndex = (int)resources.GetObject("picIrisLabel.TabIndex");
			this.picIrisLabel.TabStop = false;
			this.picIrisLabel.Text = resources.GetString("picIrisLabel.Text");
			this.picIrisLabel.Visible = (bool)resources.GetObject("picIrisLabel.Visible");

			this.picZoomLabel.AccessibleDescription = resources.GetString("picZoomLabel.AccessibleDescription");
			this.picZoomLabel.AccessibleName = resources.GetString("picZoomLabel.AccessibleName");
			this.picZoomLabel.Anchor = (AnchorStyles)resources.GetObject("picZoomLabel.Anchor");
			this.picZoomLabel.DisableImage = (Image)resources.GetObject("picZoomLabel.DisableImage");
			this.picZoomLabel.Dock = (DockStyle)resources.GetObject("picZoomLabel.Dock");
			this.picZoomLabel.Enabled = (bool)resources.GetObject("picZoomLabel.Enabled");
			this.picZoomLabel.Font = (Font)resources.GetObject("picZoomLabel.Font");
			this.picZoomLabel.ImeMode = (ImeMode)resources.GetObject("picZoomLabel.ImeMode");
			this.picZoomLabel.Location = (Point)resources.GetObject("picZoomLabel.Location");
			this.picZoomLabel.Name = "picZoomLabel";
			this.picZoomLabel.NormalImage = (Image)resources.GetObject("picZoomLabel.NormalImage");
			this.picZoomLabel.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.picZoomLabel.PressedFlg = false;
			this.picZoomLabel.PressedImage = (Image)resources.GetObject("picZoomLabel.PressedImage");
			this.picZoomLabel.RightToLeft = (RightToLeft)resources.GetObject("picZoomLabel.RightToLeft");
			this.picZoomLabel.Size = (Size)resources.GetObject("picZoomLabel.Size");
			this.picZoomLabel.SizeMode = (PictureBoxSizeMode)resources.GetObject("picZoomLabel.SizeMode");
			this.picZoomLabel.TabIndex = (int)resources.GetObject("picZoomLabel.TabIndex");
			this.picZoomLabel.TabStop = false;
			this.picZoomLabel.Text = resources.GetString("picZoomLabel.Text");
			this.picZoomLabel.Visible = (bool)resources.GetObject("picZoomLabel.Visible");

			this.picClippingZoomLabel.AccessibleDescription = resources.GetString("picClippingZoomLabel.AccessibleDescription");
			this.picClippingZoomLabel.AccessibleName = resources.GetString("picClippingZoomLabel.AccessibleName");
			this.picClippingZoomLabel.Anchor = (AnchorStyles)resources.GetObject("picClippingZoomLabel.Anchor");
			this.picClippingZoomLabel.DisableImage = (Image)resources.GetObject("picClippingZoomLabel.DisableImage");
			this.picClippingZoomLabel.Dock = (DockStyle)resources.GetObject("picClippingZoomLabel.Dock");
			this.picClippingZoomLabel.Enabled = (bool)resources.GetObject("picClippingZoomLabel.Enabled");
			this.picClippingZoomLabel.Font = (Font)resources.GetObject("picClippingZoomLabel.Font");
			this.picClippingZoomLabel.ImeMode = (ImeMode)resources.GetObject("picClippingZoomLabel.ImeMode");
			this.picClippingZoomLabel.Location = (Point)resources.GetObject("picClippingZoomLabel.Location");
			this.picClippingZoomLabel.Name = "picClippingZoomLabel";
			this.picClippingZoomLabel.NormalImage = (Image)resources.GetObject("picClippingZoomLabel.NormalImage");
			this.picClippingZoomLabel.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.picClippingZoomLabel.PressedFlg = false;
			this.picClippingZoomLabel.PressedImage = (Image)resources.GetObject("picClippingZoomLabel.PressedImage");
			this.picClippingZoomLabel.RightToLeft = (RightToLeft)resources.GetObject("picClippingZoomLabel.RightToLeft");
			this.picClippingZoomLabel.Size = (Size)resources.GetObject("picClippingZoomLabel.Size");
			this.picClippingZoomLabel.SizeMode = (PictureBoxSizeMode)resources.GetObject("picClippingZoomLabel.SizeMode");
			this.picClippingZoomLabel.TabIndex = (int)resources.GetObject("picClippingZoomLabel.TabIndex");
			this.picClippingZoomLabel.TabStop = false;
			this.picClippingZoomLabel.Text = resources.GetString("picClippingZoomLabel.Text");
			this.picClippingZoomLabel.Visible = (bool)resources.GetObject("picClippingZoomLabel.Visible");

			this.btnClippingView_On.AccessibleDescription = resources.GetString("btnClippingView_On.AccessibleDescription");
			this.btnClippingView_On.AccessibleName = resources.GetString("btnClippingView_On.AccessibleName");
			this.btnClippingView_On.Anchor = (AnchorStyles)resources.GetObject("btnClippingView_On.Anchor");
			this.btnClippingView_On.DisableImage = (Image)resources.GetObject("btnClippingView_On.DisableImage");
			this.btnClippingView_On.Dock = (DockStyle)resources.GetObject("btnClippingView_On.Dock");
			this.btnClippingView_On.Enabled = (bool)resources.GetObject("btnClippingView_On.Enabled");
			this.btnClippingView_On.Font = (Font)resources.GetObject("btnClippingView_On.Font");
			this.btnClippingView_On.ImeMode = (ImeMode)resources.GetObject("btnClippingView_On.ImeMode");
			this.btnClippingView_On.Location = (Point)resources.GetObject("btnClippingView_On.Location");
			this.btnClippingView_On.Name = "btnClippingView_On";
			this.btnClippingView_On.NormalImage = (Image)resources.GetObject("btnClippingView_On.NormalImage");
			this.btnClippingView_On.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnClippingView_On.PressedFlg = false;
			this.btnClippingView_On.PressedImage = (Image)resources.GetObject("btnClippingView_On.PressedImage");
			this.btnClippingView_On.RightToLeft = (RightToLeft)resources.GetObject("btnClippingView_On.RightToLeft");
			this.btnClippingView_On.Size = (Size)resources.GetObject("btnClippingView_On.Size");
			this.btnClippingView_On.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnClippingView_On.SizeMode");
			this.btnClippingView_On.TabIndex = (int)resources.GetObject("btnClippingView_On.TabIndex");
			this.btnClippingView_On.TabStop = false;
			this.btnClippingView_On.Text = resources.GetString("btnClippingView_On.Text");
			this.btnClippingView_On.Visible = (bool)resources.GetObject("btnClippingView_On.Visible");
			this.btnClippingView_On.Click += new System.EventHandler(this.btnClippingView_On_Click);

			this.btnClippingView_Off.AccessibleDescription = resources.GetString("btnClippingView_Off.AccessibleDescription");
			this.btnClippingView_Off.AccessibleName = resources.GetString("btnClippingView_Off.AccessibleName");
			this.btnClippingView_Off.Anchor = (AnchorStyles)resources.GetObject("btnClippingView_Off.Anchor");
			this.btnClippingView_Off.DisableImage = (Image)resources.GetObject("btnClippingView_Off.DisableImage");
			this.btnClippingView_Off.Dock = (DockStyle)resources.GetObject("btnClippingView_Off.Dock");
			this.btnClippingView_Off.Enabled = (bool)resources.GetObject("btnClippingView_Off.Enabled");
			this.btnClippingView_Off.Font = (Font)resources.GetObject("btnClippingView_Off.Font");
			this.btnClippingView_Off.ImeMode = (ImeMode)resources.GetObject("btnClippingView_Off.ImeMode");
			this.btnClippingView_Off.Location = (Point)resources.GetObject("btnClippingView_Off.Location");
			this.btnClippingView_Off.Name = "btnClippingView_Off";
			this.btnClippingView_Off.NormalImage = (Image)resources.GetObject("btnClippingView_Off.NormalImage");
			this.btnClippingView_Off.Penetration = true;                      // 影になる部分をクリックで擦り抜けるかどうか
			this.btnClippingView_Off.PressedFlg = false;
			this.btnClippingView_Off.PressedImage = (Image)resources.GetObject("btnClippingView_Off.PressedImage");
			this.btnClippingView_Off.RightToLeft = (RightToLeft)resources.GetObject("btnClippingView_Off.RightToLeft");
			this.btnClippingView_Off.Size = (Size)resources.GetObject("btnClippingView_Off.Size");
			this.btnClippingView_Off.SizeMode = (PictureBoxSizeMode)resources.GetObject("btnClippingView_Off.SizeMode");
			this.btnClippingView_Off.TabIndex = (int)resources.GetObject("btnClippingView_Off.TabIndex");
			this.btnClippingView_Off.TabStop = false;
			this.btnClippingView_Off.Text = resources.GetString("btnClippingView_Off.Text");
			this.btnClippingView_Off.Visible = (bool)resources.GetObject("btnClippingView_Off.Visible");
			this.btnClippingView_Off.Click += new System.EventHandler(this.btnClippingView_Off_Click);

			this.prgClippingZoom.AccessibleDescription = resources.GetString("prgClippingZoom.AccessibleDescription");
			this.prgClippingZoom.AccessibleName = resources.GetString("prgClippingZoom.AccessibleName");
			this.prgClippingZoom.Anchor = (AnchorStyles)resources.GetObject("prgClippingZoom.Anchor");
			this.prgClippingZoom.BackgroundImage = (Image)resources.GetObject("prgClippingZoom.BackgroundImage");
			this.prgClippingZoom.Dock = (DockStyle)resources.GetObject("prgClippingZoom.Dock");
			this.prgClippingZoom.Enabled = (bool)resources.GetObject("prgClippingZoom.Enabled");
			this.prgClippingZoom.Font = (Font)resources.GetObject("prgClippingZoom.Font");
			this.prgClippingZoom.ImeMode = (ImeMode)resources.GetObject("prgClippingZoom.ImeMode");
			this.prgClippingZoom.Location = (Point)resources.GetObject("prgClippingZoom.Location");
			this.prgClippingZoom.Name = "prgClippingZoom";
			this.prgClippingZoom.RightToLeft = (RightToLeft)resources.GetObject("prgClippingZoom.RightToLeft");
			this.prgClippingZoom.Size = (Size)resources.GetObject("prgClippingZoom.Size");
			this.prgClippingZoom.TabIndex = (int)resources.GetObject("prgClippingZoom.TabIndex");
			this.prgClippingZoom.Text = resources.GetString("prgClippingZoom.Text");
			this.prgClippingZoom.Visible = (bool)resources.GetObject("prgClippingZoom.Visible");

			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
			this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
			this.AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
			this.AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
			this.BackColor = System.Drawing.Color.FromArgb(180,180,180);
			this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
			this.Controls.Add(this.prgClippingZoom);
			this.Controls.Add(this.btnClippingView_On);
			this.Controls.Add(this.btnClippingView_Off);
			this.Controls.Add(this.btnWheelZoom_On);
			this.Controls.Add(this.btnWheelZoom_Off);
			this.Controls.Add(this.picClippingZoomLabel);
			this.Controls.Add(this.picZoomLabel);
			this.Controls.Add(this.picIrisLabel);
			this.Controls.Add(this.picFocusLabel);
			this.Controls.Add(this.cmbPreset);
			this.Controls.Add(this.btnUpDown);
			this.Controls.Add(this.btnFocusAuto);
			this.Controls.Add(this.picDirectPosi);
			this.Controls.Add(this.picPanorama);
			this.Controls.Add(this.btnRemoteAlarmGray);
			this.Controls.Add(this.btnRemoteAlarmRed);
			this.Controls.Add(this.btnZoomUp);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.btnSequence);
			this.Controls.Add(this.btnPan);
			this.Controls.Add(this.btnSet);
			this.Controls.Add(this.btnTour);
			this.Controls.Add(this.btnMenu);
			this.Controls.Add(this.btnAuxOff);
			this.Controls.Add(this.btnAuxOn);
			this.Controls.Add(this.btnMemory);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.btnLeftRight);
			this.Controls.Add(this.btnIrisMinus);
			this.Controls.Add(this.btnFocusFar);
			this.Controls.Add(this.btnIrisPlus);
			this.Controls.Add(this.btnFocusNear);
			this.Controls.Add(this.btnRightDown);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnRightUp);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnLeftDown);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.cmbAux);
			this.Controls.Add(this.btnLeftUp);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.zoomSlidebar);
			this.Enabled = (bool)resources.GetObject("$this.Enabled");
			this.Font = (Font)resources.GetObject("$this.Font");
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
			this.Location = (Point)resources.GetObject("$this.Location");
			this.MaximizeBox = false;
			this.MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
			this.MinimizeBox = false;
			this.MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
			this.Name = "CameraController";
			this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
			this.ShowInTaskbar = false;
			this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
			this.Text = resources.GetString("$this.Text");
			this.Click           += new System.EventHandler(this.CameraController_Click);
			this.Load            += new System.EventHandler(this.CameraController_Load);
			this.Paint           += new System.Windows.Forms.PaintEventHandler(this.CameraController_Paint);
			((ISupportInitialize)this.zoomSlidebar).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
