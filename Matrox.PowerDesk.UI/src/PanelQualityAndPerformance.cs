/*
 * A control panel page that shows links to the desktop and Games/3D sub-pages, plus checkboxes for
 * OpenGL stereo output and a double-buffered desktop, hiding whatever the selected adapter does
 * not support. The device arrives through the InitialDevice setter, which rebuilds the adapter
 * settings object when the adapter or its safe display changes and moves the settings-changed
 * subscription over to it. Whenever the page becomes visible or the settings change from another
 * source, InitAllControls decides what is shown and UpdateAllControls reads the checkbox states
 * from the settings. A user click writes one setting, asks the user through
 * Applier.PromptAndApply, and then reads the values back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using SolleNix;
using Matrox.ResourceManagement;

using Matrox.PowerDesk;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.OverlayWnd;
using Matrox.PowerDesk.UI;

namespace Matrox.PowerDesk.UI
{
	internal class PanelQualityAndPerformance : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
#region Class Member Declarations
		private SolleNix.ImageLink ImageLinkBack;
        private System.Windows.Forms.Panel PanelTasks;
		private SolleNix.ImageLink ImageLinkDesktop;
		private SolleNix.ImageLink ImageLinkGamesAnd3D;
		private System.Windows.Forms.Panel PanelStereo;
		private System.Windows.Forms.CheckBox CheckBoxStereo;
		private System.Windows.Forms.Panel PanelEnableDoubleBufferedDesktop;
		private System.Windows.Forms.CheckBox CheckBoxEnableDoubleBufferedDesktop;

		private System.ComponentModel.Container components = null;
		
		//
		// UserControl variables
		//
		private IPowerDeskCompatibleAdapter mAdapter = null;
		private IPowerDeskCompatibleDisplay mSafeDisplay = null;
		private IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;

		/// <summary>
		/// True while the page itself is setting control values, so the CheckedChanged handlers
		/// ignore those programmatic changes instead of writing and applying settings.
		/// </summary>
		private bool mInternalUpdate = false;
		/// <summary>
		/// Keeps the AdapterSettingsChanged handler subscribed at most once and unsubscribed only
		/// when it is subscribed; it becomes true even when mAdapterSettings is null and nothing
		/// was attached.
		/// </summary>
		private bool mEventsRegistred = false;
        private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// These support flags are recomputed on every InitAllControls call and decide which links
		/// and checkbox panels are visible.
		/// </summary>
		private bool mDesktopOptionsSupported = false;
		private bool m3DOptionsSupported = false;
		private bool mStereoOutputSupported = false;
		private bool mDoubleBufferingSupported = false;

		/// <summary>
		/// Loaded on the first DefaultImage read and reused after that.
		/// </summary>
		private Image mDefaultImage = null;
#endregion // Class Member Declarations

        public PanelQualityAndPerformance()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }
            base.Dispose(disposing);
        }


		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelQualityAndPerformance));
			this.ImageLinkBack = new SolleNix.ImageLink();
            this.PanelTasks = new System.Windows.Forms.Panel();
			this.PanelEnableDoubleBufferedDesktop = new System.Windows.Forms.Panel();
			this.CheckBoxEnableDoubleBufferedDesktop = new System.Windows.Forms.CheckBox();
			this.PanelStereo = new System.Windows.Forms.Panel();
			this.CheckBoxStereo = new System.Windows.Forms.CheckBox();
			this.ImageLinkGamesAnd3D = new SolleNix.ImageLink();
			this.ImageLinkDesktop = new SolleNix.ImageLink();
			this.PanelTasks.SuspendLayout();
			this.PanelEnableDoubleBufferedDesktop.SuspendLayout();
			this.PanelStereo.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.AccessibleDescription = ((string)(resources.GetObject("ImageLinkBack.AccessibleDescription")));
			this.ImageLinkBack.AccessibleName = ((string)(resources.GetObject("ImageLinkBack.AccessibleName")));
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBack.Anchor")));
			this.ImageLinkBack.AutoScroll = ((bool)(resources.GetObject("ImageLinkBack.AutoScroll")));
			this.ImageLinkBack.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMargin")));
			this.ImageLinkBack.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMinSize")));
			this.ImageLinkBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.BackgroundImage")));
			this.ImageLinkBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBack.Dock")));
			this.ImageLinkBack.Enabled = ((bool)(resources.GetObject("ImageLinkBack.Enabled")));
			this.ImageLinkBack.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBack.Font")));
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBack.ImeMode")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBack.Location")));
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBack.RightToLeft")));
			this.ImageLinkBack.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.Size")));
			this.ImageLinkBack.TabIndex = ((int)(resources.GetObject("ImageLinkBack.TabIndex")));
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Text = resources.GetString("ImageLinkBack.Text");
			this.ImageLinkBack.Visible = ((bool)(resources.GetObject("ImageLinkBack.Visible")));
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// PanelTasks
			// 
			this.PanelTasks.AccessibleDescription = ((string)(resources.GetObject("PanelTasks.AccessibleDescription")));
			this.PanelTasks.AccessibleName = ((string)(resources.GetObject("PanelTasks.AccessibleName")));
			this.PanelTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTasks.Anchor")));
			this.PanelTasks.AutoScroll = ((bool)(resources.GetObject("PanelTasks.AutoScroll")));
			this.PanelTasks.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTasks.AutoScrollMargin")));
			this.PanelTasks.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTasks.AutoScrollMinSize")));
			this.PanelTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTasks.BackgroundImage")));
			this.PanelTasks.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.PanelEnableDoubleBufferedDesktop,
																					 this.PanelStereo,
																					 this.ImageLinkGamesAnd3D,
																					 this.ImageLinkDesktop});
			this.PanelTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTasks.Dock")));
			this.PanelTasks.Enabled = ((bool)(resources.GetObject("PanelTasks.Enabled")));
			this.PanelTasks.Font = ((System.Drawing.Font)(resources.GetObject("PanelTasks.Font")));
			this.PanelTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTasks.ImeMode")));
			this.PanelTasks.Location = ((System.Drawing.Point)(resources.GetObject("PanelTasks.Location")));
			this.PanelTasks.Name = "PanelTasks";
			this.PanelTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTasks.RightToLeft")));
			this.PanelTasks.Size = ((System.Drawing.Size)(resources.GetObject("PanelTasks.Size")));
			this.PanelTasks.TabIndex = ((int)(resources.GetObject("PanelTasks.TabIndex")));
			this.PanelTasks.TabStop = true;
			this.PanelTasks.Text = resources.GetString("PanelTasks.Text");
			this.PanelTasks.Visible = ((bool)(resources.GetObject("PanelTasks.Visible")));
			// 
			// PanelEnableDoubleBufferedDesktop
			// 
			this.PanelEnableDoubleBufferedDesktop.AccessibleDescription = ((string)(resources.GetObject("PanelEnableDoubleBufferedDesktop.AccessibleDescription")));
			this.PanelEnableDoubleBufferedDesktop.AccessibleName = ((string)(resources.GetObject("PanelEnableDoubleBufferedDesktop.AccessibleName")));
			this.PanelEnableDoubleBufferedDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Anchor")));
			this.PanelEnableDoubleBufferedDesktop.AutoScroll = ((bool)(resources.GetObject("PanelEnableDoubleBufferedDesktop.AutoScroll")));
			this.PanelEnableDoubleBufferedDesktop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelEnableDoubleBufferedDesktop.AutoScrollMargin")));
			this.PanelEnableDoubleBufferedDesktop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelEnableDoubleBufferedDesktop.AutoScrollMinSize")));
			this.PanelEnableDoubleBufferedDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelEnableDoubleBufferedDesktop.BackgroundImage")));
			this.PanelEnableDoubleBufferedDesktop.Controls.AddRange(new System.Windows.Forms.Control[] {
																											this.CheckBoxEnableDoubleBufferedDesktop});
			this.PanelEnableDoubleBufferedDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Dock")));
			this.PanelEnableDoubleBufferedDesktop.Enabled = ((bool)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Enabled")));
			this.PanelEnableDoubleBufferedDesktop.Font = ((System.Drawing.Font)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Font")));
			this.PanelEnableDoubleBufferedDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelEnableDoubleBufferedDesktop.ImeMode")));
			this.PanelEnableDoubleBufferedDesktop.Location = ((System.Drawing.Point)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Location")));
			this.PanelEnableDoubleBufferedDesktop.Name = "PanelEnableDoubleBufferedDesktop";
			this.PanelEnableDoubleBufferedDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelEnableDoubleBufferedDesktop.RightToLeft")));
			this.PanelEnableDoubleBufferedDesktop.Size = ((System.Drawing.Size)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Size")));
			this.PanelEnableDoubleBufferedDesktop.TabIndex = ((int)(resources.GetObject("PanelEnableDoubleBufferedDesktop.TabIndex")));
			this.PanelEnableDoubleBufferedDesktop.TabStop = true;
			this.PanelEnableDoubleBufferedDesktop.Text = resources.GetString("PanelEnableDoubleBufferedDesktop.Text");
			this.PanelEnableDoubleBufferedDesktop.Visible = ((bool)(resources.GetObject("PanelEnableDoubleBufferedDesktop.Visible")));
			// 
			// CheckBoxEnableDoubleBufferedDesktop
			// 
			this.CheckBoxEnableDoubleBufferedDesktop.AccessibleDescription = ((string)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.AccessibleDescription")));
			this.CheckBoxEnableDoubleBufferedDesktop.AccessibleName = ((string)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.AccessibleName")));
			this.CheckBoxEnableDoubleBufferedDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Anchor")));
			this.CheckBoxEnableDoubleBufferedDesktop.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Appearance")));
			this.CheckBoxEnableDoubleBufferedDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.BackgroundImage")));
			this.CheckBoxEnableDoubleBufferedDesktop.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.CheckAlign")));
			this.CheckBoxEnableDoubleBufferedDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Dock")));
			this.CheckBoxEnableDoubleBufferedDesktop.Enabled = ((bool)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Enabled")));
			this.CheckBoxEnableDoubleBufferedDesktop.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.FlatStyle")));
			this.CheckBoxEnableDoubleBufferedDesktop.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Font")));
			this.CheckBoxEnableDoubleBufferedDesktop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxEnableDoubleBufferedDesktop.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Image")));
			this.CheckBoxEnableDoubleBufferedDesktop.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.ImageAlign")));
			this.CheckBoxEnableDoubleBufferedDesktop.ImageIndex = ((int)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.ImageIndex")));
			this.CheckBoxEnableDoubleBufferedDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.ImeMode")));
			this.CheckBoxEnableDoubleBufferedDesktop.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Location")));
			this.CheckBoxEnableDoubleBufferedDesktop.Name = "CheckBoxEnableDoubleBufferedDesktop";
			this.CheckBoxEnableDoubleBufferedDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.RightToLeft")));
			this.CheckBoxEnableDoubleBufferedDesktop.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Size")));
			this.CheckBoxEnableDoubleBufferedDesktop.TabIndex = ((int)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.TabIndex")));
			this.CheckBoxEnableDoubleBufferedDesktop.Text = resources.GetString("CheckBoxEnableDoubleBufferedDesktop.Text");
			this.CheckBoxEnableDoubleBufferedDesktop.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.TextAlign")));
			this.CheckBoxEnableDoubleBufferedDesktop.Visible = ((bool)(resources.GetObject("CheckBoxEnableDoubleBufferedDesktop.Visible")));
			this.CheckBoxEnableDoubleBufferedDesktop.CheckedChanged += new System.EventHandler(this.CheckBoxEnableDoubleBufferedDesktop_CheckedChanged);
			// 
			// PanelStereo
			// 
			this.PanelStereo.AccessibleDescription = ((string)(resources.GetObject("PanelStereo.AccessibleDescription")));
			this.PanelStereo.AccessibleName = ((string)(resources.GetObject("PanelStereo.AccessibleName")));
			this.PanelStereo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelStereo.Anchor")));
			this.PanelStereo.AutoScroll = ((bool)(resources.GetObject("PanelStereo.AutoScroll")));
			this.PanelStereo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelStereo.AutoScrollMargin")));
			this.PanelStereo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelStereo.AutoScrollMinSize")));
			this.PanelStereo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelStereo.BackgroundImage")));
			this.PanelStereo.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.CheckBoxStereo});
			this.PanelStereo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelStereo.Dock")));
			this.PanelStereo.Enabled = ((bool)(resources.GetObject("PanelStereo.Enabled")));
			this.PanelStereo.Font = ((System.Drawing.Font)(resources.GetObject("PanelStereo.Font")));
			this.PanelStereo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelStereo.ImeMode")));
			this.PanelStereo.Location = ((System.Drawing.Point)(resources.GetObject("PanelStereo.Location")));
			this.PanelStereo.Name = "PanelStereo";
			this.PanelStereo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelStereo.RightToLeft")));
			this.PanelStereo.Size = ((System.Drawing.Size)(resources.GetObject("PanelStereo.Size")));
			this.PanelStereo.TabIndex = ((int)(resources.GetObject("PanelStereo.TabIndex")));
			this.PanelStereo.TabStop = true;
			this.PanelStereo.Text = resources.GetString("PanelStereo.Text");
			this.PanelStereo.Visible = ((bool)(resources.GetObject("PanelStereo.Visible")));
			// 
			// CheckBoxStereo
			// 
			this.CheckBoxStereo.AccessibleDescription = ((string)(resources.GetObject("CheckBoxStereo.AccessibleDescription")));
			this.CheckBoxStereo.AccessibleName = ((string)(resources.GetObject("CheckBoxStereo.AccessibleName")));
			this.CheckBoxStereo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxStereo.Anchor")));
			this.CheckBoxStereo.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxStereo.Appearance")));
			this.CheckBoxStereo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxStereo.BackgroundImage")));
			this.CheckBoxStereo.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxStereo.CheckAlign")));
			this.CheckBoxStereo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxStereo.Dock")));
			this.CheckBoxStereo.Enabled = ((bool)(resources.GetObject("CheckBoxStereo.Enabled")));
			this.CheckBoxStereo.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxStereo.FlatStyle")));
			this.CheckBoxStereo.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxStereo.Font")));
			this.CheckBoxStereo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxStereo.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxStereo.Image")));
			this.CheckBoxStereo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxStereo.ImageAlign")));
			this.CheckBoxStereo.ImageIndex = ((int)(resources.GetObject("CheckBoxStereo.ImageIndex")));
			this.CheckBoxStereo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxStereo.ImeMode")));
			this.CheckBoxStereo.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxStereo.Location")));
			this.CheckBoxStereo.Name = "CheckBoxStereo";
			this.CheckBoxStereo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxStereo.RightToLeft")));
			this.CheckBoxStereo.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxStereo.Size")));
			this.CheckBoxStereo.TabIndex = ((int)(resources.GetObject("CheckBoxStereo.TabIndex")));
			this.CheckBoxStereo.Text = resources.GetString("CheckBoxStereo.Text");
			this.CheckBoxStereo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxStereo.TextAlign")));
			this.CheckBoxStereo.Visible = ((bool)(resources.GetObject("CheckBoxStereo.Visible")));
			this.CheckBoxStereo.CheckedChanged += new System.EventHandler(this.CheckBoxStereo_CheckedChanged);
			// 
			// ImageLinkGamesAnd3D
			// 
			this.ImageLinkGamesAnd3D.AccessibleDescription = ((string)(resources.GetObject("ImageLinkGamesAnd3D.AccessibleDescription")));
			this.ImageLinkGamesAnd3D.AccessibleName = ((string)(resources.GetObject("ImageLinkGamesAnd3D.AccessibleName")));
			this.ImageLinkGamesAnd3D.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGamesAnd3D.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkGamesAnd3D.Anchor")));
			this.ImageLinkGamesAnd3D.AutoScroll = ((bool)(resources.GetObject("ImageLinkGamesAnd3D.AutoScroll")));
			this.ImageLinkGamesAnd3D.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkGamesAnd3D.AutoScrollMargin")));
			this.ImageLinkGamesAnd3D.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkGamesAnd3D.AutoScrollMinSize")));
			this.ImageLinkGamesAnd3D.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGamesAnd3D.BackgroundImage")));
			this.ImageLinkGamesAnd3D.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkGamesAnd3D.Dock")));
			this.ImageLinkGamesAnd3D.Enabled = ((bool)(resources.GetObject("ImageLinkGamesAnd3D.Enabled")));
			this.ImageLinkGamesAnd3D.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkGamesAnd3D.Font")));
			this.ImageLinkGamesAnd3D.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGamesAnd3D.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGamesAnd3D.HoveringImage")));
			this.ImageLinkGamesAnd3D.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkGamesAnd3D.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkGamesAnd3D.Image")));
			this.ImageLinkGamesAnd3D.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkGamesAnd3D.ImeMode")));
			this.ImageLinkGamesAnd3D.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGamesAnd3D.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkGamesAnd3D.Location")));
			this.ImageLinkGamesAnd3D.Name = "ImageLinkGamesAnd3D";
			this.ImageLinkGamesAnd3D.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkGamesAnd3D.RightToLeft")));
			this.ImageLinkGamesAnd3D.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkGamesAnd3D.Size")));
			this.ImageLinkGamesAnd3D.TabIndex = ((int)(resources.GetObject("ImageLinkGamesAnd3D.TabIndex")));
			this.ImageLinkGamesAnd3D.TabStop = true;
			this.ImageLinkGamesAnd3D.Text = resources.GetString("ImageLinkGamesAnd3D.Text");
			this.ImageLinkGamesAnd3D.Visible = ((bool)(resources.GetObject("ImageLinkGamesAnd3D.Visible")));
			this.ImageLinkGamesAnd3D.Click += new System.EventHandler(this.ImageLinkD3D_Click);
			// 
			// ImageLinkDesktop
			// 
			this.ImageLinkDesktop.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDesktop.AccessibleDescription")));
			this.ImageLinkDesktop.AccessibleName = ((string)(resources.GetObject("ImageLinkDesktop.AccessibleName")));
			this.ImageLinkDesktop.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDesktop.Anchor")));
			this.ImageLinkDesktop.AutoScroll = ((bool)(resources.GetObject("ImageLinkDesktop.AutoScroll")));
			this.ImageLinkDesktop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktop.AutoScrollMargin")));
			this.ImageLinkDesktop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktop.AutoScrollMinSize")));
			this.ImageLinkDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDesktop.BackgroundImage")));
			this.ImageLinkDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDesktop.Dock")));
			this.ImageLinkDesktop.Enabled = ((bool)(resources.GetObject("ImageLinkDesktop.Enabled")));
			this.ImageLinkDesktop.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDesktop.Font")));
			this.ImageLinkDesktop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDesktop.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDesktop.HoveringImage")));
			this.ImageLinkDesktop.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDesktop.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDesktop.Image")));
			this.ImageLinkDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDesktop.ImeMode")));
			this.ImageLinkDesktop.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDesktop.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDesktop.Location")));
			this.ImageLinkDesktop.Name = "ImageLinkDesktop";
			this.ImageLinkDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDesktop.RightToLeft")));
			this.ImageLinkDesktop.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktop.Size")));
			this.ImageLinkDesktop.TabIndex = ((int)(resources.GetObject("ImageLinkDesktop.TabIndex")));
			this.ImageLinkDesktop.TabStop = true;
			this.ImageLinkDesktop.Text = resources.GetString("ImageLinkDesktop.Text");
			this.ImageLinkDesktop.Visible = ((bool)(resources.GetObject("ImageLinkDesktop.Visible")));
			this.ImageLinkDesktop.Click += new System.EventHandler(this.ImageLinkDesktop_Click);
			// 
			// PanelQualityAndPerformance
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PanelTasks,
																		  this.ImageLinkBack});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelQualityAndPerformance";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelQualityAndPerformance_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelQualityAndPerformance_Load);
			this.PanelTasks.ResumeLayout(false);
			this.PanelEnableDoubleBufferedDesktop.ResumeLayout(false);
			this.PanelStereo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// Property TitleText implementation 
		string IPowerDeskPage.TitleText  
		{
			get 
			{
				return StaticManagers.StringManager.GetString("PanelTitle.QualityAndPerformance");
			}
		}

		Image IPowerDeskPage.DefaultImage  
		{
			get 
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Performance.png");
				}
				return mDefaultImage;
			}
		}

		// Property DefaultDescriptionText implementation 
		string IPowerDeskPage.DefaultDescriptionText  
		{
			get 
			{
				return StaticManagers.StringManager.GetString("PanelQualityAndPerformance.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if (!mEventsRegistred)
			{
				if (mAdapterSettings != null)
				{
					mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler(AdapterSettingsChanged);
				}
				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				if (mAdapterSettings != null)
				{
					// Removing a new delegate instance works because delegates compare equal when
					// their target and method match.
					mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler(AdapterSettingsChanged);
				}
				mEventsRegistred = false;
			}
		}

		// IPageDeviceSpecific implementation 
		object IPageDeviceSpecific.InitialDevice  
		{
			set 
			{
				IAdapter deviceAsAdapter;

				// A value that is not an IAdapter becomes null here before the compatibility
				// check.
				deviceAsAdapter = value as IAdapter;
				if (!PowerDeskCompatibleAdapter.IsCompatible(deviceAsAdapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}

				// The previous adapter and display are captured before mAdapter is overwritten, so
				// the new pair can be compared with the old one.
				IAdapter previousAdapter = mAdapter;
				IPowerDeskCompatibleDisplay previousDisplay = null;
				if (mAdapter != null)
				{
					previousDisplay = mSafeDisplay;
				}

				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(deviceAsAdapter);
				mSafeDisplay = mAdapter.SafeDisplay;

				// Adapter settings are reloaded only when mAdapter or mSafeDisplay changes
				bool eventsMustBeResyncAfter = false;
				// The comparison decides whether a new settings object is needed; when the adapter
				// and safe display are unchanged, the existing mAdapterSettings is kept.
				if (!mAdapter.Equals(previousAdapter) || !mSafeDisplay.Equals(previousDisplay))
				{
					eventsMustBeResyncAfter = true;
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

				if (eventsMustBeResyncAfter)
				{
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
				}

				((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

				// A hidden page is not refreshed here; VisibleChanged runs the same two calls when
				// it is shown.
				if (base.Visible)
				{
					// Initial control setting and display
					InitAllControls();
					UpdateAllControls();
				}
			}
			get 
			{
				return mAdapter;
			}
		}

		/// <summary>
		/// Reassigning the current device through the setter re-reads the safe display and
		/// refreshes the controls; nothing happens if no device has been set yet.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
			object deviceAsObject = ((IPageDeviceSpecific)this).InitialDevice;
			if (deviceAsObject != null)
			{
				((IPageDeviceSpecific)this).InitialDevice = deviceAsObject;
			}
		}

		/// <summary>
		/// If the adapter is invalid, details holds the formatted page template, a newline and the
		/// device-invalid text. If the adapter is valid but nothing can be shown, the second line
		/// is the nothing-available text instead.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool isPageValid = true;
			bool isDeviceValid = true;
			bool isAtLeastOneControlVisible = true;
			
			details = "";

			if (!mAdapter.Valid)
			{
				isPageValid = false;
				isDeviceValid = false;
			}
			if (mAdapter.Valid && ! PanelShouldBeDisplayed(mAdapter))
			{
				isPageValid = false;
				isAtLeastOneControlVisible = false;
			}

			if (!isPageValid)
			{
				string PanelSpecificDetailsTemplate = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(PanelSpecificDetailsTemplate, ((IPowerDeskPage)this).TitleText);
			}
			if (!isDeviceValid)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			if (!isAtLeastOneControlVisible)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
			}

			return isPageValid;
		}

		// Member that should be called before adding the PanelQualityAndPerformance to the PanelManager
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			// The same support rules as InitAllControls are applied to fresh wrappers. Double
			// buffering is always false here, so the result is true exactly when the UI style is
			// neither MGADDC nor LabPowerDesk. For example, MGADDC gives false.
			bool panelShouldBeDisplayed = false;
			try
			{
				if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					IPowerDeskCompatibleAdapter compatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
					IPowerDeskCompatibleAdapterSettings compatibleAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(compatibleAdapter);
			
					bool desktopOptionsSupported = (compatibleAdapter.UIStyle != UIStyle.MGADDC) && (compatibleAdapter.UIStyle != UIStyle.LabPowerDesk);
					bool m3DOptionsSupported = (compatibleAdapter.UIStyle != UIStyle.MGADDC) && (compatibleAdapter.UIStyle != UIStyle.LabPowerDesk);
					bool stereoOutputSupported = (compatibleAdapter.UIStyle != UIStyle.MGADDC) && (compatibleAdapter.UIStyle != UIStyle.LabPowerDesk) && 
						compatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.OpenGLStereo);
					bool doubleBufferingSupported = false;
					if (desktopOptionsSupported || m3DOptionsSupported || stereoOutputSupported || doubleBufferingSupported)
					{
						panelShouldBeDisplayed = true;
					}
				}
			}
			catch (Exception excep)
			{
				// Any failure is logged and leaves the result false, so the page is not added.
				Matrox.PowerDesk.Log.WriteException(excep);
			}

			return panelShouldBeDisplayed;
		}
		/// <summary>
		/// The top-level control is assumed to be a FormControlPanel; the cast throws otherwise.
		/// </summary>
		private void ClosePanel()
		{
			// closing the panel - executed when back button is pressed
			FormControlPanel OwnerForm = (FormControlPanel)TopLevelControl;

			// Returns to whichever sub-panel was shown before this one.
			OwnerForm.ShowPreviousSubPanel();
		}

		// page initialization
		private void PanelQualityAndPerformance_Load(object sender, System.EventArgs e)
		{
			// find out the owning top level control: the main FormControlPanel.
			FormControlPanel OwnerForm = (FormControlPanel)TopLevelControl;

			// initialize the descriptions
			mDescManager = OwnerForm.ControlDescriptionManager;

			// Tasks
			String DesktopOptionDescription = StaticManagers.StringManager.GetString("PanelQualityAndPerformance.Description.Desktop");
			String D3DOptionDescription = StaticManagers.StringManager.GetString("PanelQualityAndPerformance.Description.GamesAnd3D");
			String OpenGLStereographicOutputDescription = StaticManagers.StringManager.GetString("PanelQualityAndPerformance.Description.OpenGLStereo");
			String DoubleBufferedDesktopDescription = StaticManagers.StringManager.GetString("PanelQualityAndPerformance.Description.DoubleBufferedDesktop");

			// Back Button
			String BackDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");

			// registering control descriptions
			mDescManager.AddControl(ImageLinkDesktop           , DesktopOptionDescription);
			mDescManager.AddControl(ImageLinkGamesAnd3D        , D3DOptionDescription);
			mDescManager.AddControl(PanelStereo, OpenGLStereographicOutputDescription);
			mDescManager.AddControl(CheckBoxStereo, OpenGLStereographicOutputDescription);
			mDescManager.AddControl(PanelEnableDoubleBufferedDesktop, DoubleBufferedDesktopDescription);
			mDescManager.AddControl(CheckBoxEnableDoubleBufferedDesktop, DoubleBufferedDesktopDescription);
			mDescManager.AddControl(ImageLinkBack, BackDescription);		
		}

		private void PanelQualityAndPerformance_VisibleChanged(object sender, System.EventArgs e)
		{
			// Both control visibility and checkbox states are rebuilt each time the page is shown.
			if (Visible == true)
			{
				InitAllControls();
				UpdateAllControls();
			}
		}

		private void InitAllControls()
		{
			// Set before any control changes and cleared after the catch blocks, so it is reset
			// after success and after a handled error alike.
			mInternalUpdate = true;
			try
			{
				// default UI style
				mDesktopOptionsSupported = (mAdapter.UIStyle != UIStyle.MGADDC) && (mAdapter.UIStyle != UIStyle.LabPowerDesk);
				m3DOptionsSupported = (mAdapter.UIStyle != UIStyle.MGADDC) && (mAdapter.UIStyle != UIStyle.LabPowerDesk);
				mStereoOutputSupported = (mAdapter.UIStyle != UIStyle.MGADDC) && (mAdapter.UIStyle != UIStyle.LabPowerDesk) && 
					mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.OpenGLStereo);

				// Double buffering is never offered, so its panel always stays hidden and its
				// setting is never read.
				mDoubleBufferingSupported = false;

				// display or not the buttons
				ImageLinkDesktop.Visible = ImageLinkDesktop.Enabled = mDesktopOptionsSupported;
				ImageLinkGamesAnd3D.Visible = ImageLinkGamesAnd3D.Enabled = m3DOptionsSupported;
				PanelStereo.Visible = PanelStereo.Enabled = mStereoOutputSupported;
				PanelEnableDoubleBufferedDesktop.Visible = PanelEnableDoubleBufferedDesktop.Enabled = mDoubleBufferingSupported;

			}
			catch (DriverStateInvalidException excep)
			{
				// log the exception and do nothing
				Log.WriteException(excep);
			}
			catch (Exception excep)
			{
				Log.WriteException(excep);

				// Unexpected errors are shown to the user with the exception message as details,
				// while DriverStateInvalidException is only logged.
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
			mInternalUpdate = false;
		}

		private void UpdateAllControls()
		{
			mInternalUpdate = true;
			try
			{
				// checkbox updates
				if (PanelStereo.Visible)
				{
					CheckBoxStereo.Checked = (mAdapterSettings.OpenGLStereo == OpenGLStereo.Enable);
				}
				if (PanelEnableDoubleBufferedDesktop.Visible)
				{
					CheckBoxEnableDoubleBufferedDesktop.Checked = (mAdapterSettings.DoubleBufferedDesktop == DoubleBufferedDesktop.Enable);
				}
			}
			catch (DriverStateInvalidException excep)
			{
				// log the exception and do nothing
				Log.WriteException(excep);
			}
			catch (Exception excep)
			{
				Log.WriteException(excep);
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
			mInternalUpdate = false;
		}

		private void AdapterSettingsChanged(Object sender)
		{
			// An event raised with this page as its sender is skipped; a null sender or any other
			// sender triggers a full rebuild of the controls.
			if ((sender == null) || ((sender != this)))
			{
				InitAllControls();
				UpdateAllControls();
			}
		}

        /// <summary>
        /// Runs only for user clicks, because mInternalUpdate filters out the changes made by
        /// UpdateAllControls.
        /// </summary>
        private void CheckBoxStereo_CheckedChanged(object sender, System.EventArgs e)
        {
			if (!mInternalUpdate)
			{
				try
				{
					// start by modifying the adapter settings with the new values 
					if (CheckBoxStereo.Checked)
					{
						mAdapterSettings.OpenGLStereo = OpenGLStereo.Enable;
					}
					else
					{
						mAdapterSettings.OpenGLStereo = OpenGLStereo.Disable;
					}
			
					// apply any modifications
					Applier.PromptAndApply(this, mAdapterSettings);

					// update the display to obtain real values.
					UpdateAllControls();
				}
				catch (DriverStateInvalidException excep)
				{
					// log the exception and do nothing
					Log.WriteException(excep);
				}
				catch (Exception excep)
				{
					Log.WriteException(excep);
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
						excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
				}
			}
        }

		private void CheckBoxEnableDoubleBufferedDesktop_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!mInternalUpdate)
			{
				try
				{
					// start by modifying the adapter settings with the new values 
					if (CheckBoxEnableDoubleBufferedDesktop.Checked)
					{
						// Mirrors the stereo handler, except that this panel is never visible
						// while mDoubleBufferingSupported stays false.
						mAdapterSettings.DoubleBufferedDesktop = DoubleBufferedDesktop.Enable;
					}
					else
					{
						mAdapterSettings.DoubleBufferedDesktop = DoubleBufferedDesktop.Disable;
					}
			
					// apply any modifications
					Applier.PromptAndApply(this, mAdapterSettings);

					// update the display to obtain real values.
					UpdateAllControls();
				}
				catch (DriverStateInvalidException excep)
				{
					// log the exception and do nothing
					Log.WriteException(excep);
				}
				catch (Exception excep)
				{
					Log.WriteException(excep);
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
						excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Opens the desktop quality sub-panel by type through the owner form.
		/// </summary>
		private void ImageLinkDesktop_Click(object sender, System.EventArgs e)
		{
			// find out the owning top level control: the main FormControlPanel.
			FormControlPanel OwnerForm = (FormControlPanel)TopLevelControl;

			// ask the owner form to open the sub panel
			OwnerForm.ShowSubPanel(typeof(PanelQualityAndPerformanceForDesktop));
		}
	
		/// <summary>
		/// The Games and 3D link opens the PanelAppHints sub-panel.
		/// </summary>
		private void ImageLinkD3D_Click(object sender, System.EventArgs e)
		{
			// find out the owning top level control: the main FormControlPanel.
			FormControlPanel OwnerForm = (FormControlPanel)TopLevelControl;

			// ask the owner form to open the sub panel
			OwnerForm.ShowSubPanel(typeof(PanelAppHints));
		}
    
		/// <summary>
		/// The back link leaves this page through ClosePanel.
		/// </summary>
		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			// revert to previous panel
			ClosePanel();
		}
	}
}
