/*
 * Lays out and gates the form's camera controls, and turns button clicks into camera operations.
 * setNoPTZ_CameraController moves controls into a compact layout, and setPresetItems fills the
 * preset list so each list index equals its preset number. The enable and disable methods switch
 * which controls can be used, with setControlEnable choosing them by CameraModel. The
 * direction-button handlers only store an OpeCmd in opecmd, and only for four models. The other
 * handlers start a named background thread whose worker finds the camera through getCameraID,
 * calls one CameraManager operation and swallows any exception; every handler does nothing while
 * LiveDisplay2's viewport grid has no selection.
 */
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using System;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
    public sealed partial class CameraController : Form
    {
        /// <summary>
        /// Moves controls into a layout where the zoom slider replaces the zoom label and the aux
        /// controls are hidden. It only sets Location and Visible, so whether a control is enabled
        /// is left to the enable and disable methods.
        /// </summary>
        private void setNoPTZ_CameraController()
        {
            // Vertical offset added to the preset, focus and iris rows, so they sit 45 pixels
            // below their base values. For example, btnGo lands at (56, 293) and the iris row at y
            // = 355; changing this value moves all nine of those controls together.
            int num = 45;
            this.zoomSlidebar.Visible = true;
            this.picZoomLabel.Visible = false;
            // The zoom buttons keep an unshifted y of 138, so the offset above does not apply to
            // them.
            this.btnZoomUp.Location = new Point(18, 138);
            this.btnZoomIn.Location = new Point(132, 138);
            this.btnGo.Location = new Point(56, 248 + num);
            this.btnMemory.Location = new Point(96, 248 + num);
            this.cmbPreset.Location = new Point(18, 216 + num);
            this.picFocusLabel.Location = new Point(94, 280 + num);
            this.btnFocusNear.Location = new Point(56, 280 + num);
            this.btnFocusFar.Location = new Point(132, 280 + num);
            this.picIrisLabel.Location = new Point(94, 310 + num);
            this.btnIrisMinus.Location = new Point(56, 310 + num);
            this.btnIrisPlus.Location = new Point(132, 310 + num);
            // Aux controls are hidden only here; the enable methods later set their Enabled flag
            // but never make them visible again.
            this.cmbAux.Visible = false;
            this.btnAuxOn.Visible = false;
            this.btnAuxOff.Visible = false;
            // Each On/Off pair (wheel zoom, remote alarm, clipping view) is placed at the same
            // point, so both controls of a pair share one slot and overlap.
            this.btnWheelZoom_On.Location = new Point(96, 174);
            this.btnWheelZoom_Off.Location = new Point(96, 174);
            this.btnRemoteAlarmGray.Location = new Point(18, 174);
            this.btnRemoteAlarmRed.Location = new Point(18, 174);
            this.btnClippingView_On.Location = new Point(96, 212);
            this.btnClippingView_Off.Location = new Point(96, 212);
            // The clipping zoom label and its progress bar sit at the left of the clipping row,
            // with the bar 16 pixels below the label.
            this.picClippingZoomLabel.Location = new Point(15, 212);
            this.prgClippingZoom.Location = new Point(22, 228);
        }
        /// <summary>
        /// Rebuilds the preset combo box with a localized first entry, then "1" up to number, so
        /// SelectedIndex equals the preset number. With number = 3 the items are [entry, "1", "2",
        /// "3"], and picking "2" gives index 2. A number of 0 or less leaves only the first entry.
        /// Index 0 is the value that btnGo_Click and btnMemory_Click refuse.
        /// </summary>
        private void setPresetItems(int number)
        {
            ResourceManager resourceManager = new ResourceManager(typeof(CameraController));

            // Clear runs before BeginUpdate, so only the adds are batched into one repaint, not
            // the clear.
            this.cmbPreset.Items.Clear();
            this.cmbPreset.BeginUpdate();
            // Reads the "cmbPreset.Items" string from the CameraController resources;
            // ResourceManager resolves it for the current UI culture.
            this.cmbPreset.Items.Add(resourceManager.GetString("cmbPreset.Items"));
            for (int i = 1; i <= number; i++)
            {
                this.cmbPreset.Items.Add(i.ToString());
            }
            // Selecting index 0 resets the choice to the non-preset first entry, so Go and Memory
            // do nothing until the user picks a number.
            this.cmbPreset.SelectedIndex = 0;
            this.cmbPreset.EndUpdate();
        }
        /// <summary>
        /// Turns on every control that setAllControlDisable turns off, except the two clipping view
        /// buttons. It also shows the three labels and picDirectPosi, whatever the camera model.
        /// </summary>
        public void setAllControlEnable()
        {
            this.btnZoomIn.Enabled = true;
            this.btnFocusNear.Enabled = true;
            this.btnIrisPlus.Enabled = true;
            this.btnZoomUp.Enabled = true;
            this.btnFocusAuto.Enabled = true;
            this.btnGo.Enabled = true;
            this.btnMemory.Enabled = true;
            this.btnMenu.Enabled = true;
            this.btnLeftUp.Enabled = true;
            this.btnLeft.Enabled = true;
            this.btnLeftDown.Enabled = true;
            this.btnUp.Enabled = true;
            this.btnRightUp.Enabled = true;
            this.btnRight.Enabled = true;
            this.btnDown.Enabled = true;
            this.btnRightDown.Enabled = true;
            this.btnSet.Enabled = true;
            this.btnPan.Enabled = true;
            this.btnSequence.Enabled = true;
            this.picZoomLabel.Visible = true;
            this.picFocusLabel.Visible = true;
            this.picIrisLabel.Visible = true;
            this.cmbPreset.Enabled = true;
            this.cmbAux.Enabled = true;
            this.btnFocusFar.Enabled = true;
            this.btnIrisMinus.Enabled = true;
            this.btnLeftRight.Enabled = true;
            this.btnUpDown.Enabled = true;
            this.btnAuxOn.Enabled = true;
            this.btnAuxOff.Enabled = true;
            this.btnTour.Enabled = true;
            this.zoomSlidebar.Enabled = true;
            this.btnWheelZoom_On.Enabled = true;
            this.btnWheelZoom_Off.Enabled = true;
            this.btnRemoteAlarmRed.Enabled = true;
            this.btnRemoteAlarmGray.Enabled = true;
            this.picPanorama.Enabled = true;
            this.picDirectPosi.Enabled = true;
            this.picDirectPosi.Visible = true;
        }
        /// <summary>
        /// Only enables controls for the model and never disables any, so it expects
        /// setAllControlDisable to have run first; otherwise controls from the previous camera
        /// stay enabled.
        /// </summary>
        public void setControlEnable(CameraModel model)
        {
            // The zoom buttons are enabled for every model.
            this.btnZoomIn.Enabled = true;
            this.btnZoomUp.Enabled = true;
            // These six models get the zoom slider and all others get the zoom label. Neither
            // branch hides the other control, so its visibility stays as setNoPTZ_CameraController
            // or the last disable left it.
            if (model == CameraModel.TPA_BD500E || model == CameraModel.TPD_110V || model == CameraModel.HD1200 || model == CameraModel.CL500 || model == CameraModel.TCB_S300 || model == CameraModel.DN1000)
            {
                this.zoomSlidebar.Enabled = true;
            }
            else
            {
                this.picZoomLabel.Visible = true;
            }
            // Diagonal moves, the two flip buttons and the pan, sequence and tour actions are
            // offered only to TCB_H3, TPA_BD500E and TPD_110V.
            if (model == CameraModel.TCB_H3 || model == CameraModel.TPA_BD500E || model == CameraModel.TPD_110V)
            {
                this.btnRightUp.Enabled = true;
                this.btnRightDown.Enabled = true;
                this.btnLeftUp.Enabled = true;
                this.btnLeftDown.Enabled = true;
                this.btnSequence.Enabled = true;
                this.btnPan.Enabled = true;
                this.btnLeftRight.Enabled = true;
                this.btnUpDown.Enabled = true;
                this.btnTour.Enabled = true;
            }
            // TPD_110V is the only model left without focus controls.
            if (model != CameraModel.TPD_110V)
            {
                this.btnFocusAuto.Enabled = true;
                this.picFocusLabel.Visible = true;
                this.btnFocusNear.Enabled = true;
                this.btnFocusFar.Enabled = true;
            }
            // Presets are withheld from TPD_110V alone; every other model gets the combo box and
            // the Go and Memory buttons.
            if (model != CameraModel.TPD_110V)
            {
                this.cmbPreset.Enabled = true;
                this.btnGo.Enabled = true;
                this.btnMemory.Enabled = true;
            }
            // Iris and aux controls are enabled for all models.
            this.picIrisLabel.Visible = true;
            this.btnIrisPlus.Enabled = true;
            this.btnIrisMinus.Enabled = true;
            this.cmbAux.Enabled = true;
            this.btnAuxOn.Enabled = true;
            this.btnAuxOff.Enabled = true;
            // TCB_S300 and DN1000 skip the menu, set and four straight direction buttons; every
            // other model gets them. This method never enables wheel zoom, remote alarm, panorama,
            // direct positioning or clipping view, so those keep the state that a prior disable
            // gave them.
            switch (model)
            {
                case CameraModel.TCB_S300:
                case CameraModel.DN1000:
                    break;
                default:
                    this.btnMenu.Enabled = true;
                    this.btnLeft.Enabled = true;
                    this.btnUp.Enabled = true;
                    this.btnRight.Enabled = true;
                    this.btnDown.Enabled = true;
                    this.btnSet.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// Counterpart of setAllControlEnable. It also disables both clipping view buttons and
        /// hides picDirectPosi and the three labels, which gives setControlEnable a fully off
        /// starting point.
        /// </summary>
        public void setAllControlDisable()
        {
            this.btnZoomIn.Enabled = false;
            this.btnFocusNear.Enabled = false;
            this.btnIrisPlus.Enabled = false;
            this.btnZoomUp.Enabled = false;
            this.btnFocusAuto.Enabled = false;
            this.btnGo.Enabled = false;
            this.btnMemory.Enabled = false;
            this.btnMenu.Enabled = false;
            this.btnLeftUp.Enabled = false;
            this.btnLeft.Enabled = false;
            this.btnLeftDown.Enabled = false;
            this.btnUp.Enabled = false;
            this.btnRightUp.Enabled = false;
            this.btnRight.Enabled = false;
            this.btnDown.Enabled = false;
            this.btnRightDown.Enabled = false;
            this.btnSet.Enabled = false;
            this.btnPan.Enabled = false;
            this.btnSequence.Enabled = false;
            this.picZoomLabel.Visible = false;
            this.picFocusLabel.Visible = false;
            this.picIrisLabel.Visible = false;
            this.cmbPreset.Enabled = false;
            this.cmbAux.Enabled = false;
            this.btnFocusFar.Enabled = false;
            this.btnIrisMinus.Enabled = false;
            this.btnLeftRight.Enabled = false;
            this.btnUpDown.Enabled = false;
            this.btnAuxOn.Enabled = false;
            this.btnAuxOff.Enabled = false;
            this.btnTour.Enabled = false;
            this.zoomSlidebar.Enabled = false;
            this.btnWheelZoom_On.Enabled = false;
            this.btnWheelZoom_Off.Enabled = false;
            this.btnRemoteAlarmRed.Enabled = false;
            this.btnRemoteAlarmGray.Enabled = false;
            this.picPanorama.Enabled = false;
            this.picDirectPosi.Enabled = false;
            this.picDirectPosi.Visible = false;
            this.btnClippingView_Off.Enabled = false;
            this.btnClippingView_On.Enabled = false;
        }
        /// <summary>
        /// Disables everything, then, when bAlarm is true, re-enables only the clipping view pair.
        /// Those two stay usable while every other control is off.
        /// </summary>
        public void setAllControlDisable(bool bAlarm)
        {
            // The full disable must run first; in the other order it would switch the clipping
            // buttons back off.
            this.setAllControlDisable();
            if (bAlarm)
            {
                this.btnClippingView_Off.Enabled = true;
                this.btnClippingView_On.Enabled = true;
            }
        }
        /// <summary>
        /// The handler ends by assigning opecmd and makes no camera call of its own.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // The camera model is looked up through getCameraID only once a viewport is selected;
            // with no selection the click does nothing.
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                // Only TPD_110V, HD1200, CL500 and TCB_H3 set a command; for any other model, such
                // as TPA_BD500E, opecmd is left unchanged. Each comparison indexes CameraManager
                // again with the same cameraID.
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.Up;
                }
            }
        }
        /// <summary>
        /// Same selection check and model list as btnUp_Click, storing OpeCmd.Down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.Down;
                }
            }
        }
        /// <summary>
        /// Same selection check and model list, storing OpeCmd.Left.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.Left;
                }
            }
        }
        /// <summary>
        /// Same selection check and model list, storing OpeCmd.Right.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if(ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.Right;
                }
            }
        }
        /// <summary>
        /// The diagonal handlers use the same four-model list as the straight ones.
        /// setControlEnable, however, enables the diagonal buttons for TCB_H3, TPA_BD500E and
        /// TPD_110V. So HD1200 and CL500 are accepted here while their buttons stay disabled, and
        /// TPA_BD500E gets enabled buttons whose clicks store nothing.
        /// </summary>
        private void btnLeftUp_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.LeftUp;
                }
            }
        }
        private void btnRightUp_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.RightUp;
                }
            }
        }
        private void btnLeftDown_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.LeftDown;
                }
            }
        }
        private void btnRightDown_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                if (ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TPD_110V ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.HD1200 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.CL500 ||
                    ApplicationData.ApplicationData.CameraManager[cameraID].CameraModel == CameraModel.TCB_H3)
                {
                    opecmd = CameraController.OpeCmd.RightDown;
                }
            }
        }
        /// <summary>
        /// Runs the camera call on a background worker instead of the UI thread. The thread name
        /// joins "BtnLeftRight" with the camera ID, so camera 7 gives "BtnLeftRight7". An exception
        /// while getting the ID or starting the thread is swallowed, and the click then has no
        /// effect.
        /// </summary>
        private void btnLeftRight_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    // IsBackground lets the process exit without waiting for this worker to
                    // finish.
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnLeftRight))
                    {
                        Name = ("BtnLeftRight" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Calls getCameraID again when the thread runs instead of using the ID from the click. If
        /// the selection changes in between, the flip goes to the newly selected camera. Any
        /// exception, including one from the CameraManager lookup, is dropped silently.
        /// </summary>
        private void ControllerBtnLeftRight()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].PanFlip();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same thread pattern as btnLeftRight_Click, with TiltFlip as the operation.
        /// </summary>
        private void btnUpDown_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnUpDown))
                    {
                        Name = ("BtnUpDown" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnUpDown()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].TiltFlip();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Pan, Sequence and Tour all go through ExecuteAutoAction and differ only in the
        /// AutoAction value passed and the thread name.
        /// </summary>
        private void btnPan_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnPan))
                    {
                        Name = ("BtnPan" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnPan()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].ExecuteAutoAction(AutoAction.Pan);
            }
            catch (Exception)
            {
            }
        }
        private void btnSequence_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnSequence))
                    {
                        Name = ("BtnSequence" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnSequence()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].ExecuteAutoAction(AutoAction.Sequence);
            }
            catch (Exception)
            {
            }
        }
        private void btnTour_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnTour))
                    {
                        Name = ("BtnTour" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnTour()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].ExecuteAutoAction(AutoAction.Tour);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Menu and Set send OSD commands through the same worker pattern; setControlEnable leaves
        /// both buttons disabled for TCB_S300 and DN1000.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnMenu))
                    {
                        Name = ("BtnMenu" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnMenu()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].SendOSDMenuCommand();
            }
            catch (Exception)
            {
            }
        }
        private void btnSet_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnSet))
                    {
                        Name = ("BtnSet" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnSet()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].SendOSDSetCommand();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Acts only when a numbered preset is chosen; at index 0 (the first list entry) nothing is
        /// sent and focus is not moved.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                int selectedIndex = this.cmbPreset.SelectedIndex;
                if (selectedIndex != 0)
                {
                    try
                    {
                        Thread thread = new Thread(new ThreadStart(this.ControllerBtnGo))
                        {
                            Name = ("BtnGo" + cameraID),
                            IsBackground = true
                        };
                        thread.Start();
                    }
                    catch (Exception)
                    {
                    }
                    // Focus moves to the zoom slider once a thread start has been tried, even if
                    // the start threw.
                    this.zoomSlidebar.Focus();
                }
            }
        }
        /// <summary>
        /// Reads cmbPreset.SelectedIndex when the thread runs, not at click time. Because of the
        /// list that setPresetItems builds, index 3 recalls preset 3. This read is not checked
        /// against 0, so if the selection changes between click and run, the current index is
        /// passed instead.
        /// </summary>
        private void ControllerBtnGo()
        {
            try
            {
                int cameraID = this.getCameraID();
                int selectedIndex = this.cmbPreset.SelectedIndex;
                ApplicationData.ApplicationData.CameraManager[cameraID].ExecutePresetPosition(selectedIndex);
            }
            catch (Exception)
            {
            }
        }
        private void btnMemory_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                int cameraID = this.getCameraID();
                int selectedIndex = this.cmbPreset.SelectedIndex;
                if (selectedIndex != 0)
                {
                    try
                    {
                        Thread thread = new Thread(new ThreadStart(this.ControllerBtnMemory))
                        {
                            Name = ("BtnMemory" + cameraID),
                            IsBackground = true
                        };
                        thread.Start();
                    }
                    catch (Exception)
                    {
                    }
                    this.zoomSlidebar.Focus();
                }
            }
        }
        /// <summary>
        /// Stores the camera's position under the selected index, using the same index rule as
        /// ControllerBtnGo; picking "5" and pressing Memory registers preset 5.
        /// </summary>
        private void ControllerBtnMemory()
        {
            try
            {
                int cameraID = this.getCameraID();
                int selectedIndex = this.cmbPreset.SelectedIndex;
                ApplicationData.ApplicationData.CameraManager[cameraID].RegisterPresetPosition(selectedIndex);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Each click asks for a single zoom step through ZoomIn_OneStep.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            this.ZoomIn_OneStep();
        }
        private void ZoomIn_OneStep()
        {
            // Needs both a selected viewport and a cleared continue_flg; while continue_flg is
            // set, a click starts no thread.
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null && !continue_flg)
            {
                int cameraID = this.getCameraID();
                try
                {
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnZoomIn))
                    {
                        Name = ("BtnZoomIn" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnZoomIn()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].ZoomIn();
            }
            catch (Exception)
            {
            }
            // takein_counter is reset to 0 after the zoom call whether it succeeded or threw,
            // because the assignment sits outside the try.
            takein_counter = 0;
        }
        /// <summary>
        /// btnZoomUp calls ZoomOut_OneStep, whose worker calls ZoomOut on the camera.
        /// </summary>
        private void btnZoomUp_Click(object sender, EventArgs e)
        {
            this.ZoomOut_OneStep();
        }
        /// <summary>
        /// Mirrors ZoomIn_OneStep, with the same selection and continue_flg guard.
        /// </summary>
        private void ZoomOut_OneStep()
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null && !continue_flg)
            {
                int cameraID = this.getCameraID();
                try
                {
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnZoomUp))
                    {
                        Name = ("BtnZoomUp" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnZoomUp()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].ZoomOut();
            }
            catch (Exception)
            {
            }
            // Same reset as in ControllerBtnZoomIn, run after ZoomOut.
            takein_counter = 0;
        }
        /// <summary>
        /// Follows the same thread pattern and passes FocusAction.Near to FocusControl.
        /// </summary>
        private void btnFocusNear_Click(object sender, EventArgs e)
        {
            if (LiveDisplay2.Instance.ViewportGrid.Selection != null)
            {
                try
                {
                    int cameraID = this.getCameraID();
                    Thread thread = new Thread(new ThreadStart(this.ControllerBtnFocusNear))
                    {
                        Name = ("BtnFocusNear" + cameraID),
                        IsBackground = true
                    };
                    thread.Start();
                }
                catch (Exception)
                {
                }
            }
        }
        private void ControllerBtnFocusNear()
        {
            try
            {
                int cameraID = this.getCameraID();
                ApplicationData.ApplicationData.CameraManager[cameraID].FocusControl(FocusAction.Near);
            }
            catch (Exception)
            {
            }
        }
    }
}
