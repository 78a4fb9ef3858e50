/*
 * Hosts a camera viewport grid, built from a layout array passed in by the caller, beside a menu
 * panel holding a logo, a label and a return picture-button. The designer code builds the menu and
 * an empty view panel. The constructor then creates the grid and docks it to fill that panel. On
 * Load the grid is asked to show its merged viewport image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraLayout
{
	/// <summary>
	/// Summary description for CheckCameraLayout.
	/// </summary>
	public class CheckCameraLayout : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.Panel panelView;
		private TALVATO.VASW50.NetworkRecorder.UI.Viewport.ViewportGrid viewportGrid1;
		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX pctEx_Logo;
		private TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX btnReturn;
		private System.ComponentModel.Container components = null;

		public CheckCameraLayout(int[] anTestLayout)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The grid is created after InitializeComponent because panelView must already exist
			// to host it.
			viewportGrid1 = new ViewportGrid(anTestLayout);
			this.viewportGrid1.SuspendLayout();
            this.viewportGrid1.BackColor = Color.Black;
			this.viewportGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewportGrid1.Location = new System.Drawing.Point(0, 0);
			this.viewportGrid1.Name = "viewportGrid1";
			this.viewportGrid1.TabIndex = 0;
			
			this.panelView.Controls.Add(this.viewportGrid1);
			this.viewportGrid1.ResumeLayout();
		}


		/// <summary>
		/// Exposes the return picture-button so the hosting code can reach it.
		/// </summary>
		public PictureBoxEX BtmReturn
		{
			get
			{
				return this.btnReturn;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
					
				}
			
			}
			base.Dispose( disposing );


		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckCameraLayout));
			this.panelMenu = new System.Windows.Forms.Panel();
			this.btnReturn = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX();
			this.pctEx_Logo = new TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase.PictureBoxEX();
			this.label1 = new System.Windows.Forms.Label();
			this.panelView = new System.Windows.Forms.Panel();
			this.panelMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMenu
			// 
			this.panelMenu.AccessibleDescription = resources.GetString("panelMenu.AccessibleDescription");
			this.panelMenu.AccessibleName = resources.GetString("panelMenu.AccessibleName");
			this.panelMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelMenu.Anchor")));
			this.panelMenu.AutoScroll = ((bool)(resources.GetObject("panelMenu.AutoScroll")));
			this.panelMenu.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelMenu.AutoScrollMargin")));
			this.panelMenu.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelMenu.AutoScrollMinSize")));
			this.panelMenu.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(180)), ((System.Byte)(180)));
			this.panelMenu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelMenu.BackgroundImage")));
			this.panelMenu.Controls.Add(this.btnReturn);
			this.panelMenu.Controls.Add(this.pctEx_Logo);
			this.panelMenu.Controls.Add(this.label1);
			this.panelMenu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelMenu.Dock")));
			this.panelMenu.Enabled = ((bool)(resources.GetObject("panelMenu.Enabled")));
			this.panelMenu.Font = ((System.Drawing.Font)(resources.GetObject("panelMenu.Font")));
			this.panelMenu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelMenu.ImeMode")));
			this.panelMenu.Location = ((System.Drawing.Point)(resources.GetObject("panelMenu.Location")));
			this.panelMenu.Name = "panelMenu";
			this.panelMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelMenu.RightToLeft")));
			this.panelMenu.Size = ((System.Drawing.Size)(resources.GetObject("panelMenu.Size")));
			this.panelMenu.TabIndex = ((int)(resources.GetObject("panelMenu.TabIndex")));
			this.panelMenu.Text = resources.GetString("panelMenu.Text");
			this.panelMenu.Visible = ((bool)(resources.GetObject("panelMenu.Visible")));
			// 
			// btnReturn
			// 
			this.btnReturn.AccessibleDescription = resources.GetString("btnReturn.AccessibleDescription");
			this.btnReturn.AccessibleName = resources.GetString("btnReturn.AccessibleName");
			this.btnReturn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnReturn.Anchor")));
			this.btnReturn.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnReturn.DisableImage")));
			this.btnReturn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnReturn.Dock")));
			this.btnReturn.Enabled = ((bool)(resources.GetObject("btnReturn.Enabled")));
			this.btnReturn.Font = ((System.Drawing.Font)(resources.GetObject("btnReturn.Font")));
			this.btnReturn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnReturn.ImeMode")));
			this.btnReturn.Location = ((System.Drawing.Point)(resources.GetObject("btnReturn.Location")));
			this.btnReturn.Name = "btnReturn";
			this.btnReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnReturn.NormalImage")));
			this.btnReturn.Penetration = true;
			this.btnReturn.PressedFlg = false;
			this.btnReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnReturn.PressedImage")));
			this.btnReturn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnReturn.RightToLeft")));
			this.btnReturn.Size = ((System.Drawing.Size)(resources.GetObject("btnReturn.Size")));
			this.btnReturn.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("btnReturn.SizeMode")));
			this.btnReturn.TabIndex = ((int)(resources.GetObject("btnReturn.TabIndex")));
			this.btnReturn.TabStop = false;
			this.btnReturn.Text = resources.GetString("btnReturn.Text");
			this.btnReturn.Visible = ((bool)(resources.GetObject("btnReturn.Visible")));
			// 
			// pctEx_Logo
			// 
			this.pctEx_Logo.AccessibleDescription = resources.GetString("pctEx_Logo.AccessibleDescription");
			this.pctEx_Logo.AccessibleName = resources.GetString("pctEx_Logo.AccessibleName");
			this.pctEx_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pctEx_Logo.Anchor")));
			this.pctEx_Logo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pctEx_Logo.Dock")));
			this.pctEx_Logo.Enabled = ((bool)(resources.GetObject("pctEx_Logo.Enabled")));
			this.pctEx_Logo.Font = ((System.Drawing.Font)(resources.GetObject("pctEx_Logo.Font")));
			this.pctEx_Logo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pctEx_Logo.ImeMode")));
			this.pctEx_Logo.Location = ((System.Drawing.Point)(resources.GetObject("pctEx_Logo.Location")));
			this.pctEx_Logo.Name = "pctEx_Logo";
			this.pctEx_Logo.NormalImage = ((System.Drawing.Image)(resources.GetObject("pctEx_Logo.NormalImage")));
			this.pctEx_Logo.Penetration = true;
			this.pctEx_Logo.PressedFlg = false;
			this.pctEx_Logo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pctEx_Logo.RightToLeft")));
			this.pctEx_Logo.Size = ((System.Drawing.Size)(resources.GetObject("pctEx_Logo.Size")));
			this.pctEx_Logo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pctEx_Logo.SizeMode")));
			this.pctEx_Logo.TabIndex = ((int)(resources.GetObject("pctEx_Logo.TabIndex")));
			this.pctEx_Logo.TabStop = false;
			this.pctEx_Logo.Text = resources.GetString("pctEx_Logo.Text");
			this.pctEx_Logo.Visible = ((bool)(resources.GetObject("pctEx_Logo.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// panelView
			// 
			this.panelView.AccessibleDescription = resources.GetString("panelView.AccessibleDescription");
			this.panelView.AccessibleName = resources.GetString("panelView.AccessibleName");
			this.panelView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelView.Anchor")));
			this.panelView.AutoScroll = ((bool)(resources.GetObject("panelView.AutoScroll")));
			this.panelView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelView.AutoScrollMargin")));
			this.panelView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelView.AutoScrollMinSize")));
			this.panelView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelView.BackgroundImage")));
			this.panelView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelView.Dock")));
			this.panelView.Enabled = ((bool)(resources.GetObject("panelView.Enabled")));
			this.panelView.Font = ((System.Drawing.Font)(resources.GetObject("panelView.Font")));
			this.panelView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelView.ImeMode")));
			this.panelView.Location = ((System.Drawing.Point)(resources.GetObject("panelView.Location")));
			this.panelView.Name = "panelView";
			this.panelView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelView.RightToLeft")));
			this.panelView.Size = ((System.Drawing.Size)(resources.GetObject("panelView.Size")));
			this.panelView.TabIndex = ((int)(resources.GetObject("panelView.TabIndex")));
			this.panelView.Text = resources.GetString("panelView.Text");
			this.panelView.Visible = ((bool)(resources.GetObject("panelView.Visible")));
			// 
			// CheckCameraLayout
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelView);
			this.Controls.Add(this.panelMenu);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CheckCameraLayout";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.CheckCameraLayout_Load);
			this.panelMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		private void btnReturn_Click(object sender, System.EventArgs e)
		{
            
		}

		private void CheckCameraLayout_Load(object sender, System.EventArgs e)
		{
			// Runs on Load, once the grid is parented inside panelView.
			this.viewportGrid1.VisibleViewportMergeImage();
		}
	}
}
