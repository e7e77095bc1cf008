/*
 * Shows a task page whose links depend on the adapter or output picked in the device view. The
 * host hands over the starting adapter through InitialDevice and the current pick through
 * SelectedDevice. Each setter, and the page becoming visible, runs UpdateAllControls: it first
 * sets each link's visible and enabled state from the device's capabilities, then picks the title
 * from those states. ConfigureDeviceView tells the device view which adapters and outputs to show
 * and which may be picked, and keeps the previous pick while it still qualifies. A link click
 * either shows a sub-page on the hosting control panel form, opens a modal dialog or starts an
 * external program.
 */
namespace Matrox.PowerDesk.UI
{
#region Using references

using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.IO;
using System.Windows.Forms;
using SolleNix;
using Matrox.SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Utilities;
#endregion

	/// <summary>
	/// Summary description for PanelMonitorAndTVAdjust.
	/// </summary>
	internal class PanelMonitorAndTVAdjust : UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// Holds the eight task links; the back and display properties links are added to the page
		/// itself, outside this panel.
		/// </summary>
		private System.Windows.Forms.Panel PanelTasks;
		private ImageLink ImageLinkBack;
		private ImageLink ImageLinkCalibrateColors;
		private ImageLink ImageLinkTVImage;
		private ImageLink ImageLinkVisibleArea;
		private ImageLink ImageLinkVisibleAreaAndRefresh;
		private ImageLink ImageLinkTVStandards;
		private ImageLink ImageLinkDisplayProperties;
		private Label LabelTitle;
		private ImageLink ImageLinkEdgeOverlap;
		private ImageLink ImageLinkAdjustOrientation;
		private ImageLink ImageLinkFeatureDisplaySettings;
		
		/// <summary>
		/// Path read from the registry by the last capability check; the calibrate click starts
		/// whatever path it holds.
		/// </summary>
		private string mColorCalibrationExecutable = null;

		/// <summary>
		/// Starting adapter, already converted to its compatible form; Validate and
		/// ConfigureDeviceView read it, so InitialDevice must be set before either runs.
		/// </summary>
		private IAdapter mAdapterFromThePreviousPage = null;
		/// <summary>
		/// Adapter or output picked in the device view; UpdateOptionLinks decides every link from
		/// its type and capabilities.
		/// </summary>
		private object mSelectedDevice = null;
		/// <summary>
		/// Cache for the default image, loaded on first read.
		/// </summary>
		private Image mDefaultImage = null;
		/// <summary>
		/// Description manager taken from the hosting form on Load.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		//=====================================================================================================
		public PanelMonitorAndTVAdjust()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		// Destructor.
		/// </summary>
		//=====================================================================================================
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true.
			if( disposing )
			{
				// Dispose of the control's resources if needed.
				if( components != null )
				{
					components.Dispose();
				}

				// Unregister all the events in case the user has missed them.
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelMonitorAndTVAdjust));
			this.PanelTasks = new System.Windows.Forms.Panel();
			this.ImageLinkFeatureDisplaySettings = new SolleNix.ImageLink();
			this.ImageLinkAdjustOrientation = new SolleNix.ImageLink();
			this.ImageLinkEdgeOverlap = new SolleNix.ImageLink();
			this.ImageLinkCalibrateColors = new SolleNix.ImageLink();
			this.ImageLinkTVStandards = new SolleNix.ImageLink();
			this.ImageLinkTVImage = new SolleNix.ImageLink();
			this.ImageLinkVisibleAreaAndRefresh = new SolleNix.ImageLink();
			this.ImageLinkVisibleArea = new SolleNix.ImageLink();
			this.LabelTitle = new System.Windows.Forms.Label();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
			this.PanelTasks.SuspendLayout();
			this.SuspendLayout();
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
																					 this.ImageLinkFeatureDisplaySettings,
																					 this.ImageLinkAdjustOrientation,
																					 this.ImageLinkEdgeOverlap,
																					 this.ImageLinkCalibrateColors,
																					 this.ImageLinkTVStandards,
																					 this.ImageLinkTVImage,
																					 this.ImageLinkVisibleAreaAndRefresh,
																					 this.ImageLinkVisibleArea});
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
			// ImageLinkFeatureDisplaySettings
			// 
			this.ImageLinkFeatureDisplaySettings.AccessibleDescription = ((string)(resources.GetObject("ImageLinkFeatureDisplaySettings.AccessibleDescription")));
			this.ImageLinkFeatureDisplaySettings.AccessibleName = ((string)(resources.GetObject("ImageLinkFeatureDisplaySettings.AccessibleName")));
			this.ImageLinkFeatureDisplaySettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkFeatureDisplaySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkFeatureDisplaySettings.Anchor")));
			this.ImageLinkFeatureDisplaySettings.AutoScroll = ((bool)(resources.GetObject("ImageLinkFeatureDisplaySettings.AutoScroll")));
			this.ImageLinkFeatureDisplaySettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkFeatureDisplaySettings.AutoScrollMargin")));
			this.ImageLinkFeatureDisplaySettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkFeatureDisplaySettings.AutoScrollMinSize")));
			this.ImageLinkFeatureDisplaySettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkFeatureDisplaySettings.BackgroundImage")));
			this.ImageLinkFeatureDisplaySettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkFeatureDisplaySettings.Dock")));
			this.ImageLinkFeatureDisplaySettings.Enabled = ((bool)(resources.GetObject("ImageLinkFeatureDisplaySettings.Enabled")));
			this.ImageLinkFeatureDisplaySettings.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkFeatureDisplaySettings.Font")));
			this.ImageLinkFeatureDisplaySettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkFeatureDisplaySettings.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkFeatureDisplaySettings.HoveringImage")));
			this.ImageLinkFeatureDisplaySettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkFeatureDisplaySettings.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkFeatureDisplaySettings.Image")));
			this.ImageLinkFeatureDisplaySettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkFeatureDisplaySettings.ImeMode")));
			this.ImageLinkFeatureDisplaySettings.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkFeatureDisplaySettings.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkFeatureDisplaySettings.Location")));
			this.ImageLinkFeatureDisplaySettings.Name = "ImageLinkFeatureDisplaySettings";
			this.ImageLinkFeatureDisplaySettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkFeatureDisplaySettings.RightToLeft")));
			this.ImageLinkFeatureDisplaySettings.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkFeatureDisplaySettings.Size")));
			this.ImageLinkFeatureDisplaySettings.TabIndex = ((int)(resources.GetObject("ImageLinkFeatureDisplaySettings.TabIndex")));
			this.ImageLinkFeatureDisplaySettings.TabStop = true;
			this.ImageLinkFeatureDisplaySettings.Text = resources.GetString("ImageLinkFeatureDisplaySettings.Text");
			this.ImageLinkFeatureDisplaySettings.Visible = ((bool)(resources.GetObject("ImageLinkFeatureDisplaySettings.Visible")));
			this.ImageLinkFeatureDisplaySettings.Click += new System.EventHandler(this.ImageLinkFeatureDisplaySettings_Click);
			// 
			// ImageLinkAdjustOrientation
			// 
			this.ImageLinkAdjustOrientation.AccessibleDescription = ((string)(resources.GetObject("ImageLinkAdjustOrientation.AccessibleDescription")));
			this.ImageLinkAdjustOrientation.AccessibleName = ((string)(resources.GetObject("ImageLinkAdjustOrientation.AccessibleName")));
			this.ImageLinkAdjustOrientation.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdjustOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkAdjustOrientation.Anchor")));
			this.ImageLinkAdjustOrientation.AutoScroll = ((bool)(resources.GetObject("ImageLinkAdjustOrientation.AutoScroll")));
			this.ImageLinkAdjustOrientation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdjustOrientation.AutoScrollMargin")));
			this.ImageLinkAdjustOrientation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdjustOrientation.AutoScrollMinSize")));
			this.ImageLinkAdjustOrientation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkAdjustOrientation.BackgroundImage")));
			this.ImageLinkAdjustOrientation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkAdjustOrientation.Dock")));
			this.ImageLinkAdjustOrientation.Enabled = ((bool)(resources.GetObject("ImageLinkAdjustOrientation.Enabled")));
			this.ImageLinkAdjustOrientation.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkAdjustOrientation.Font")));
			this.ImageLinkAdjustOrientation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdjustOrientation.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkAdjustOrientation.HoveringImage")));
			this.ImageLinkAdjustOrientation.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkAdjustOrientation.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkAdjustOrientation.Image")));
			this.ImageLinkAdjustOrientation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkAdjustOrientation.ImeMode")));
			this.ImageLinkAdjustOrientation.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdjustOrientation.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkAdjustOrientation.Location")));
			this.ImageLinkAdjustOrientation.Name = "ImageLinkAdjustOrientation";
			this.ImageLinkAdjustOrientation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkAdjustOrientation.RightToLeft")));
			this.ImageLinkAdjustOrientation.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdjustOrientation.Size")));
			this.ImageLinkAdjustOrientation.TabIndex = ((int)(resources.GetObject("ImageLinkAdjustOrientation.TabIndex")));
			this.ImageLinkAdjustOrientation.TabStop = true;
			this.ImageLinkAdjustOrientation.Text = resources.GetString("ImageLinkAdjustOrientation.Text");
			this.ImageLinkAdjustOrientation.Visible = ((bool)(resources.GetObject("ImageLinkAdjustOrientation.Visible")));
			this.ImageLinkAdjustOrientation.Click += new System.EventHandler(this.ImageLinkAdjustOrientation_Click);
			// 
			// ImageLinkEdgeOverlap
			// 
			this.ImageLinkEdgeOverlap.AccessibleDescription = ((string)(resources.GetObject("ImageLinkEdgeOverlap.AccessibleDescription")));
			this.ImageLinkEdgeOverlap.AccessibleName = ((string)(resources.GetObject("ImageLinkEdgeOverlap.AccessibleName")));
			this.ImageLinkEdgeOverlap.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkEdgeOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkEdgeOverlap.Anchor")));
			this.ImageLinkEdgeOverlap.AutoScroll = ((bool)(resources.GetObject("ImageLinkEdgeOverlap.AutoScroll")));
			this.ImageLinkEdgeOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkEdgeOverlap.AutoScrollMargin")));
			this.ImageLinkEdgeOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkEdgeOverlap.AutoScrollMinSize")));
			this.ImageLinkEdgeOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkEdgeOverlap.BackgroundImage")));
			this.ImageLinkEdgeOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkEdgeOverlap.Dock")));
			this.ImageLinkEdgeOverlap.Enabled = ((bool)(resources.GetObject("ImageLinkEdgeOverlap.Enabled")));
			this.ImageLinkEdgeOverlap.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkEdgeOverlap.Font")));
			this.ImageLinkEdgeOverlap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkEdgeOverlap.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkEdgeOverlap.HoveringImage")));
			this.ImageLinkEdgeOverlap.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkEdgeOverlap.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkEdgeOverlap.Image")));
			this.ImageLinkEdgeOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkEdgeOverlap.ImeMode")));
			this.ImageLinkEdgeOverlap.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkEdgeOverlap.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkEdgeOverlap.Location")));
			this.ImageLinkEdgeOverlap.Name = "ImageLinkEdgeOverlap";
			this.ImageLinkEdgeOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkEdgeOverlap.RightToLeft")));
			this.ImageLinkEdgeOverlap.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkEdgeOverlap.Size")));
			this.ImageLinkEdgeOverlap.TabIndex = ((int)(resources.GetObject("ImageLinkEdgeOverlap.TabIndex")));
			this.ImageLinkEdgeOverlap.TabStop = true;
			this.ImageLinkEdgeOverlap.Text = resources.GetString("ImageLinkEdgeOverlap.Text");
			this.ImageLinkEdgeOverlap.Visible = ((bool)(resources.GetObject("ImageLinkEdgeOverlap.Visible")));
			this.ImageLinkEdgeOverlap.Click += new System.EventHandler(this.ImageLinkEdgeOverlap_Click);
			// 
			// ImageLinkCalibrateColors
			// 
			this.ImageLinkCalibrateColors.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCalibrateColors.AccessibleDescription")));
			this.ImageLinkCalibrateColors.AccessibleName = ((string)(resources.GetObject("ImageLinkCalibrateColors.AccessibleName")));
			this.ImageLinkCalibrateColors.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCalibrateColors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCalibrateColors.Anchor")));
			this.ImageLinkCalibrateColors.AutoScroll = ((bool)(resources.GetObject("ImageLinkCalibrateColors.AutoScroll")));
			this.ImageLinkCalibrateColors.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCalibrateColors.AutoScrollMargin")));
			this.ImageLinkCalibrateColors.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCalibrateColors.AutoScrollMinSize")));
			this.ImageLinkCalibrateColors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCalibrateColors.BackgroundImage")));
			this.ImageLinkCalibrateColors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCalibrateColors.Dock")));
			this.ImageLinkCalibrateColors.Enabled = ((bool)(resources.GetObject("ImageLinkCalibrateColors.Enabled")));
			this.ImageLinkCalibrateColors.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCalibrateColors.Font")));
			this.ImageLinkCalibrateColors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCalibrateColors.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCalibrateColors.HoveringImage")));
			this.ImageLinkCalibrateColors.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCalibrateColors.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCalibrateColors.Image")));
			this.ImageLinkCalibrateColors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCalibrateColors.ImeMode")));
			this.ImageLinkCalibrateColors.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCalibrateColors.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCalibrateColors.Location")));
			this.ImageLinkCalibrateColors.Name = "ImageLinkCalibrateColors";
			this.ImageLinkCalibrateColors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCalibrateColors.RightToLeft")));
			this.ImageLinkCalibrateColors.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCalibrateColors.Size")));
			this.ImageLinkCalibrateColors.TabIndex = ((int)(resources.GetObject("ImageLinkCalibrateColors.TabIndex")));
			this.ImageLinkCalibrateColors.TabStop = true;
			this.ImageLinkCalibrateColors.Text = resources.GetString("ImageLinkCalibrateColors.Text");
			this.ImageLinkCalibrateColors.Visible = ((bool)(resources.GetObject("ImageLinkCalibrateColors.Visible")));
			this.ImageLinkCalibrateColors.Click += new System.EventHandler(this.ImageLinkCalibrateColors_Click);
			// 
			// ImageLinkTVStandards
			// 
			this.ImageLinkTVStandards.AccessibleDescription = ((string)(resources.GetObject("ImageLinkTVStandards.AccessibleDescription")));
			this.ImageLinkTVStandards.AccessibleName = ((string)(resources.GetObject("ImageLinkTVStandards.AccessibleName")));
			this.ImageLinkTVStandards.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVStandards.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkTVStandards.Anchor")));
			this.ImageLinkTVStandards.AutoScroll = ((bool)(resources.GetObject("ImageLinkTVStandards.AutoScroll")));
			this.ImageLinkTVStandards.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVStandards.AutoScrollMargin")));
			this.ImageLinkTVStandards.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVStandards.AutoScrollMinSize")));
			this.ImageLinkTVStandards.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkTVStandards.BackgroundImage")));
			this.ImageLinkTVStandards.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkTVStandards.Dock")));
			this.ImageLinkTVStandards.Enabled = ((bool)(resources.GetObject("ImageLinkTVStandards.Enabled")));
			this.ImageLinkTVStandards.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkTVStandards.Font")));
			this.ImageLinkTVStandards.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVStandards.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTVStandards.HoveringImage")));
			this.ImageLinkTVStandards.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTVStandards.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTVStandards.Image")));
			this.ImageLinkTVStandards.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkTVStandards.ImeMode")));
			this.ImageLinkTVStandards.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVStandards.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkTVStandards.Location")));
			this.ImageLinkTVStandards.Name = "ImageLinkTVStandards";
			this.ImageLinkTVStandards.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkTVStandards.RightToLeft")));
			this.ImageLinkTVStandards.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVStandards.Size")));
			this.ImageLinkTVStandards.TabIndex = ((int)(resources.GetObject("ImageLinkTVStandards.TabIndex")));
			this.ImageLinkTVStandards.TabStop = true;
			this.ImageLinkTVStandards.Text = resources.GetString("ImageLinkTVStandards.Text");
			this.ImageLinkTVStandards.Visible = ((bool)(resources.GetObject("ImageLinkTVStandards.Visible")));
			this.ImageLinkTVStandards.Click += new System.EventHandler(this.ImageLinkTVStandards_Click);
			// 
			// ImageLinkTVImage
			// 
			this.ImageLinkTVImage.AccessibleDescription = ((string)(resources.GetObject("ImageLinkTVImage.AccessibleDescription")));
			this.ImageLinkTVImage.AccessibleName = ((string)(resources.GetObject("ImageLinkTVImage.AccessibleName")));
			this.ImageLinkTVImage.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkTVImage.Anchor")));
			this.ImageLinkTVImage.AutoScroll = ((bool)(resources.GetObject("ImageLinkTVImage.AutoScroll")));
			this.ImageLinkTVImage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVImage.AutoScrollMargin")));
			this.ImageLinkTVImage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVImage.AutoScrollMinSize")));
			this.ImageLinkTVImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkTVImage.BackgroundImage")));
			this.ImageLinkTVImage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkTVImage.Dock")));
			this.ImageLinkTVImage.Enabled = ((bool)(resources.GetObject("ImageLinkTVImage.Enabled")));
			this.ImageLinkTVImage.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkTVImage.Font")));
			this.ImageLinkTVImage.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTVImage.HoveringImage")));
			this.ImageLinkTVImage.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTVImage.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTVImage.Image")));
			this.ImageLinkTVImage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkTVImage.ImeMode")));
			this.ImageLinkTVImage.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVImage.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkTVImage.Location")));
			this.ImageLinkTVImage.Name = "ImageLinkTVImage";
			this.ImageLinkTVImage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkTVImage.RightToLeft")));
			this.ImageLinkTVImage.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkTVImage.Size")));
			this.ImageLinkTVImage.TabIndex = ((int)(resources.GetObject("ImageLinkTVImage.TabIndex")));
			this.ImageLinkTVImage.TabStop = true;
			this.ImageLinkTVImage.Text = resources.GetString("ImageLinkTVImage.Text");
			this.ImageLinkTVImage.Visible = ((bool)(resources.GetObject("ImageLinkTVImage.Visible")));
			this.ImageLinkTVImage.Click += new System.EventHandler(this.ImageLinkTVImage_Click);
			// 
			// ImageLinkVisibleAreaAndRefresh
			// 
			this.ImageLinkVisibleAreaAndRefresh.AccessibleDescription = ((string)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.AccessibleDescription")));
			this.ImageLinkVisibleAreaAndRefresh.AccessibleName = ((string)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.AccessibleName")));
			this.ImageLinkVisibleAreaAndRefresh.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleAreaAndRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Anchor")));
			this.ImageLinkVisibleAreaAndRefresh.AutoScroll = ((bool)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.AutoScroll")));
			this.ImageLinkVisibleAreaAndRefresh.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.AutoScrollMargin")));
			this.ImageLinkVisibleAreaAndRefresh.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.AutoScrollMinSize")));
			this.ImageLinkVisibleAreaAndRefresh.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.BackgroundImage")));
			this.ImageLinkVisibleAreaAndRefresh.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Dock")));
			this.ImageLinkVisibleAreaAndRefresh.Enabled = ((bool)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Enabled")));
			this.ImageLinkVisibleAreaAndRefresh.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Font")));
			this.ImageLinkVisibleAreaAndRefresh.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.HoveringImage")));
			this.ImageLinkVisibleAreaAndRefresh.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkVisibleAreaAndRefresh.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Image")));
			this.ImageLinkVisibleAreaAndRefresh.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.ImeMode")));
			this.ImageLinkVisibleAreaAndRefresh.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleAreaAndRefresh.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Location")));
			this.ImageLinkVisibleAreaAndRefresh.Name = "ImageLinkVisibleAreaAndRefresh";
			this.ImageLinkVisibleAreaAndRefresh.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.RightToLeft")));
			this.ImageLinkVisibleAreaAndRefresh.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Size")));
			this.ImageLinkVisibleAreaAndRefresh.TabIndex = ((int)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.TabIndex")));
			this.ImageLinkVisibleAreaAndRefresh.TabStop = true;
			this.ImageLinkVisibleAreaAndRefresh.Text = resources.GetString("ImageLinkVisibleAreaAndRefresh.Text");
			this.ImageLinkVisibleAreaAndRefresh.Visible = ((bool)(resources.GetObject("ImageLinkVisibleAreaAndRefresh.Visible")));
			this.ImageLinkVisibleAreaAndRefresh.Click += new System.EventHandler(this.ImageLinkVisibleAreaAndRefresh_Click);
			// 
			// ImageLinkVisibleArea
			// 
			this.ImageLinkVisibleArea.AccessibleDescription = ((string)(resources.GetObject("ImageLinkVisibleArea.AccessibleDescription")));
			this.ImageLinkVisibleArea.AccessibleName = ((string)(resources.GetObject("ImageLinkVisibleArea.AccessibleName")));
			this.ImageLinkVisibleArea.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleArea.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkVisibleArea.Anchor")));
			this.ImageLinkVisibleArea.AutoScroll = ((bool)(resources.GetObject("ImageLinkVisibleArea.AutoScroll")));
			this.ImageLinkVisibleArea.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleArea.AutoScrollMargin")));
			this.ImageLinkVisibleArea.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleArea.AutoScrollMinSize")));
			this.ImageLinkVisibleArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkVisibleArea.BackgroundImage")));
			this.ImageLinkVisibleArea.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkVisibleArea.Dock")));
			this.ImageLinkVisibleArea.Enabled = ((bool)(resources.GetObject("ImageLinkVisibleArea.Enabled")));
			this.ImageLinkVisibleArea.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkVisibleArea.Font")));
			this.ImageLinkVisibleArea.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVisibleArea.HoveringImage")));
			this.ImageLinkVisibleArea.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkVisibleArea.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVisibleArea.Image")));
			this.ImageLinkVisibleArea.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkVisibleArea.ImeMode")));
			this.ImageLinkVisibleArea.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleArea.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkVisibleArea.Location")));
			this.ImageLinkVisibleArea.Name = "ImageLinkVisibleArea";
			this.ImageLinkVisibleArea.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkVisibleArea.RightToLeft")));
			this.ImageLinkVisibleArea.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkVisibleArea.Size")));
			this.ImageLinkVisibleArea.TabIndex = ((int)(resources.GetObject("ImageLinkVisibleArea.TabIndex")));
			this.ImageLinkVisibleArea.TabStop = true;
			this.ImageLinkVisibleArea.Text = resources.GetString("ImageLinkVisibleArea.Text");
			this.ImageLinkVisibleArea.Visible = ((bool)(resources.GetObject("ImageLinkVisibleArea.Visible")));
			this.ImageLinkVisibleArea.Click += new System.EventHandler(this.ImageLinkVisibleArea_Click);
			// 
			// LabelTitle
			// 
			this.LabelTitle.AccessibleDescription = ((string)(resources.GetObject("LabelTitle.AccessibleDescription")));
			this.LabelTitle.AccessibleName = ((string)(resources.GetObject("LabelTitle.AccessibleName")));
			this.LabelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTitle.Anchor")));
			this.LabelTitle.AutoSize = ((bool)(resources.GetObject("LabelTitle.AutoSize")));
			this.LabelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTitle.Dock")));
			this.LabelTitle.Enabled = ((bool)(resources.GetObject("LabelTitle.Enabled")));
			this.LabelTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelTitle.Font")));
			this.LabelTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelTitle.Image")));
			this.LabelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.ImageAlign")));
			this.LabelTitle.ImageIndex = ((int)(resources.GetObject("LabelTitle.ImageIndex")));
			this.LabelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTitle.ImeMode")));
			this.LabelTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelTitle.Location")));
			this.LabelTitle.Name = "LabelTitle";
			this.LabelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTitle.RightToLeft")));
			this.LabelTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelTitle.Size")));
			this.LabelTitle.TabIndex = ((int)(resources.GetObject("LabelTitle.TabIndex")));
			this.LabelTitle.Text = resources.GetString("LabelTitle.Text");
			this.LabelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.TextAlign")));
			this.LabelTitle.Visible = ((bool)(resources.GetObject("LabelTitle.Visible")));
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
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.Image")));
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
			// ImageLinkDisplayProperties
			// 
			this.ImageLinkDisplayProperties.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDisplayProperties.AccessibleDescription")));
			this.ImageLinkDisplayProperties.AccessibleName = ((string)(resources.GetObject("ImageLinkDisplayProperties.AccessibleName")));
			this.ImageLinkDisplayProperties.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDisplayProperties.Anchor")));
			this.ImageLinkDisplayProperties.AutoScroll = ((bool)(resources.GetObject("ImageLinkDisplayProperties.AutoScroll")));
			this.ImageLinkDisplayProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.AutoScrollMargin")));
			this.ImageLinkDisplayProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.AutoScrollMinSize")));
			this.ImageLinkDisplayProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.BackgroundImage")));
			this.ImageLinkDisplayProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDisplayProperties.Dock")));
			this.ImageLinkDisplayProperties.Enabled = ((bool)(resources.GetObject("ImageLinkDisplayProperties.Enabled")));
			this.ImageLinkDisplayProperties.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDisplayProperties.Font")));
			this.ImageLinkDisplayProperties.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisplayProperties.HoveringImage")));
			this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisplayProperties.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisplayProperties.Image")));
			this.ImageLinkDisplayProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDisplayProperties.ImeMode")));
			this.ImageLinkDisplayProperties.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDisplayProperties.Location")));
			this.ImageLinkDisplayProperties.Name = "ImageLinkDisplayProperties";
			this.ImageLinkDisplayProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDisplayProperties.RightToLeft")));
			this.ImageLinkDisplayProperties.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.Size")));
			this.ImageLinkDisplayProperties.TabIndex = ((int)(resources.GetObject("ImageLinkDisplayProperties.TabIndex")));
			this.ImageLinkDisplayProperties.TabStop = true;
			this.ImageLinkDisplayProperties.Text = resources.GetString("ImageLinkDisplayProperties.Text");
			this.ImageLinkDisplayProperties.Visible = ((bool)(resources.GetObject("ImageLinkDisplayProperties.Visible")));
			this.ImageLinkDisplayProperties.Click += new System.EventHandler(this.ImageLinkDisplayProperties_Click);
			// 
			// PanelMonitorAndTVAdjust
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ImageLinkDisplayProperties,
																		  this.ImageLinkBack,
																		  this.PanelTasks,
																		  this.LabelTitle});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelMonitorAndTVAdjust";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelMonitorAndTVAdjust_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelMonitorAndTVAdjust_Load);
			this.PanelTasks.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IPowerDeskPage
		//=====================================================================================================
		//
		//
		//                       * * *   IPowerDeskPage INTERFACE  * * *
		//
		//
		//=====================================================================================================
		string IPowerDeskPage.TitleText
		{
			get
			{
				// Also used by Validate as the page name in its message.
				return StaticManagers.StringManager.GetString("PanelTitle.MonitorAndTVAdjust");
			}
		}

		Image IPowerDeskPage.DefaultImage 
		{
			get 
			{ 
				// The embedded image is read once; later reads return the cached instance.
				if (mDefaultImage == null)
				{
					mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Desktop Image.png");
				}

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText 
		{ 
			get
			{
				return StaticManagers.StringManager.GetString("PanelMonitorAndTVAdjust.Description.Default");
			}
		}

		/// <summary>
		/// Nothing is hooked here; the page refreshes itself from its VisibleChanged handler.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}
		#endregion

		#region IPageDeviceSpecific
		//=====================================================================================================
		//
		//
		//                    * * *   IPageDeviceSpecific INTERFACE  * * *
		//
		//
		//=====================================================================================================
		object IPageDeviceSpecific.InitialDevice
		{ 
			get
			{
				return mAdapterFromThePreviousPage;
			}
			
			set
			{
				// The as cast gives null for any value that is not an adapter, and the
				// compatibility check then decides.
				IAdapter destinationAdapter = value as IAdapter;
			
				if (!PowerDeskCompatibleAdapter.IsCompatible(destinationAdapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}

				// The converted adapter is stored, so every later read gets the compatible form.
				mAdapterFromThePreviousPage = PowerDeskCompatibleAdapter.FromAdapter(destinationAdapter);

				// A hidden page is not updated now; VisibleChanged updates it when it is shown.
				if (this.Visible)
				{
					UpdateAllControls();
				}
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Returns whether the page may be shown for the starting adapter and, when it may not,
			// fills details with a reason.
			bool mustBeDisplayed     = true;   // This is the value that will be returned by this method.

			// Those two flags are true by default. They will become false if one condition is not met.      
			bool adapterValid        = true;   // True if the adapter given by the previous flow is valid. 
			bool pageCanBeDisplayed  = true;   // True if there is something to see, something to configure, 
			                                   // in fact something to do in this page. 

			details = "";

			// Check if the adapter is valid.
			if (!mAdapterFromThePreviousPage.Valid)
			{
				mustBeDisplayed = adapterValid = false;
			}

			// Check if there is something to see or something to configure in this page.
			if (mAdapterFromThePreviousPage.Valid && !PanelShouldBeDisplayed(mAdapterFromThePreviousPage))
			{
				// This check runs only for a valid adapter, so the device-invalid and
				// nothing-available reasons never both appear.
				mustBeDisplayed = pageCanBeDisplayed = false;
			}

			if (!mustBeDisplayed)
			{
				string titleText = ((IPowerDeskPage)this).TitleText;
				// Example: for an invalid adapter, details is the general message formatted with
				// the page title, then a line break and the device-invalid message.
				string stringDetails = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = System.String.Format(stringDetails, titleText);
			}

			if (!adapterValid)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if (!pageCanBeDisplayed)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
			}

			return mustBeDisplayed;
		}
		#endregion

		#region IPageDeviceViewManager
		//=====================================================================================================
		//
		//
		//                   * * *   IPageDeviceViewManager INTERFACE  * * *
		//
		//
		//=====================================================================================================
		bool IPageDeviceViewManager.ConfigureDeviceView(out ArrayList visibleDeviceItems, out ArrayList selectableDeviceItems, out ArrayList selectedDeviceItems)
		{
			// The lists are created before the try block, so the caller gets non-null lists even
			// when false is returned.
			visibleDeviceItems = new ArrayList();
			selectableDeviceItems = new ArrayList();
			selectedDeviceItems = new ArrayList();

			try
			{	
				// Display all the Adapters, and all the Outputs 
				visibleDeviceItems.AddRange(PowerDeskCompatibleAdapter.All);
				// Every adapter and output is shown, but only the items added to the selectable
				// list below can be picked.
				visibleDeviceItems.AddRange(Output.All);

				// Here are the only things you could possibly select as you navigate from panel to panel. Either 
				// the adapter itself that is compatible with Power Desk and has at least one adjustable 
				// display, or one of the Output that either has a TV cable attached or an adjustable monitor. 
                foreach (IDisplay display in mAdapterFromThePreviousPage.Displays)
                {
                    // The adapter becomes selectable as soon as one compatible display allows
                    // HScale to be adjusted; the break keeps it from being added more than once.
                    if (PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IPowerDeskCompatibleDisplaySettings powerDeskCompatibleDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(powerDeskCompatibleDisplay);

                        if (powerDeskCompatibleDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.HScale))
						{
							selectableDeviceItems.Add(mAdapterFromThePreviousPage);
                            break;
						}
					}
				}

				IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(mAdapterFromThePreviousPage);

				// If we have a compatible adapter, we have outputs for sure.
				if (pdAdapter!=null)
				{
					// Attached outputs are always selectable.
					selectableDeviceItems.AddRange(pdAdapter.AttachedOutputs);

					foreach (IOutput output in pdAdapter.Outputs)
					{
						// Other outputs qualify when they are a TV that is on the desktop or
						// usable for features, or when their monitor's features are adjustable.
						if ( (output.PowerDeskCompatibleMonitor.Type == MonitorType.Tv && (output.AttachedToDesktop || output.UsableForFeatures)) ||
							 output.PowerDeskCompatibleMonitor.FeaturesAdjustable)
						{
							// Attached outputs were already added above, so this check keeps them
							// from appearing twice. Example: an attached TV output passes the
							// condition but is skipped here.
							if (!selectableDeviceItems.Contains(output))
							{
								selectableDeviceItems.Add(output);
							}
						}
					}
				}

				// The previous pick is kept while it is still selectable. Otherwise the first
				// selectable item is used, which is the adapter when it qualified, because it was
				// added first. With nothing selectable the selection stays empty.
				if (mSelectedDevice != null && selectableDeviceItems.Contains(mSelectedDevice))
				{
					selectedDeviceItems.Add(mSelectedDevice);
				}
				else if (selectableDeviceItems.Count != 0)
				{
					selectedDeviceItems.Add(selectableDeviceItems[0]);
				}

				return true;
			}
			catch (Exception error)
			{
				Matrox.PowerDesk.Log.WriteException(error);
			}

			// Any exception ends here with false, and the lists may hold items added before the
			// failure.
			return false;
		}

		bool IPageDeviceViewManager.ShowDeviceView
		{
			get
			{
				// The device view is shown on every call.
				return true;
			}
		}

		object IPageDeviceViewManager.SelectedDevice
		{
			set
			{
				// The value is stored before the null check runs.
				mSelectedDevice = value;

				if (mSelectedDevice == null)
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
				}

				// Only a shown page is updated here; a hidden one is updated by VisibleChanged
				// when shown.
				if (this.Visible)
				{
					UpdateAllControls();
				}
			}
		}
		#endregion

		/// <summary>
		/// This function check whether or not this panel should be displayed. If it should be displayed, the 
		/// function will return true, otherwise, it will return false.
		/// </summary>
		/// <param name="adapter">The adapter to check.</param>
		/// <returns>The result.</returns>
        //=====================================================================================================
		static public bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			// The result does not depend on the adapter: every call returns true.
			bool mustBeDisplayed = true;
			
			return mustBeDisplayed;
		}

		private void PanelMonitorAndTVAdjust_Load(object sender, System.EventArgs e)
		{		
			// The cast requires the page to be hosted in a FormControlPanel, reached through
			// TopLevelControl once the page is loaded.
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			mDescManager = formControlPanel.ControlDescriptionManager;
            // Links are registered with their description text so the form's description manager
            // can show the text for each link.
            mDescManager.AddControl(ImageLinkCalibrateColors, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.CalibrateColors"));
			mDescManager.AddControl(ImageLinkTVImage, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.TVImage"));
			mDescManager.AddControl(ImageLinkVisibleArea, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.Visible"));
			mDescManager.AddControl(ImageLinkVisibleAreaAndRefresh, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.VisibleAreaAndRefresh"));
			mDescManager.AddControl(ImageLinkTVStandards, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.TVStandards"));
			mDescManager.AddControl(ImageLinkEdgeOverlap, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.AdjustEdgeOverlap"));
			mDescManager.AddControl(ImageLinkAdjustOrientation, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.AdjustOrientation"));
			mDescManager.AddControl(ImageLinkFeatureDisplaySettings, StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Description.FeatureDisplaySettings"));
			mDescManager.AddControl(ImageLinkBack, StaticManagers.StringManager.GetString("ControlPanel.Description.Back"));
			mDescManager.AddControl(ImageLinkDisplayProperties, StaticManagers.StringManager.GetString("ControlPanel.Description.DisplayProperties"));
		}

		private void PanelMonitorAndTVAdjust_VisibleChanged(object sender, System.EventArgs e)
		{
			// Only the change to visible triggers an update; hiding the page changes nothing.
			if (this.Visible)
			{
				UpdateAllControls();
			}
		}

		private void UpdateAllControls()
		{
			// The order matters: UpdateLabelTitle reads the Visible and Enabled states that
			// UpdateOptionLinks has just set.
			UpdateOptionLinks();
			UpdateLabelTitle();
		}

		private void UpdateLabelTitle()
		{
			// The nothing-to-adjust title is used only when all eight task links are hidden or
			// disabled; one link that is both visible and enabled restores the default title.
			// Control.Visible also reads false while a parent is hidden, which is why this runs
			// only on a shown page.
			if (!ImageLinkVisibleAreaAndRefresh.Visible || !ImageLinkVisibleAreaAndRefresh.Enabled)
			{
				if (!ImageLinkVisibleArea.Visible || !ImageLinkVisibleArea.Enabled)
				{
					if (!ImageLinkTVImage.Visible || !ImageLinkTVImage.Enabled)
					{
						if (!ImageLinkCalibrateColors.Visible || !ImageLinkCalibrateColors.Enabled)
						{
							if (!ImageLinkTVStandards.Visible || !ImageLinkTVStandards.Enabled)
							{
								if (!ImageLinkEdgeOverlap.Visible || !ImageLinkEdgeOverlap.Enabled)
								{
									if (!ImageLinkFeatureDisplaySettings.Visible || !ImageLinkFeatureDisplaySettings.Enabled)
									{
										if (!ImageLinkAdjustOrientation.Visible || !ImageLinkAdjustOrientation.Enabled)
										{
											// Must be used when we are not allowed to adjust on the selected device.
											this.LabelTitle.Text = StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Title.NothingToAdjust");
											return;
										}
									}
								}
							}
						}
					}
				}
			}

			// Must be used when we have something to adjust on the selected device.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelMonitorAndTVAdjust));
			// The default title is read back from the page's resources, and ReleaseAllResources
			// frees the resource sets after this single lookup.
			this.LabelTitle.Text = resources.GetString("LabelTitle.Text");
			resources.ReleaseAllResources();
		}

		private void UpdateOptionLinks()
		{
			// Every flag starts false, so an unknown device or an early exception leaves the
			// affected links hidden and disabled.
			bool linkVisibleAreaAndRefreshVisible			= false;
			bool linkVisibleAreaVisible						= false;
			bool linkTVImageVisible							= false;
			bool linkCalibrateColorsVisible					= false;
			bool linkTVStandardsVisible						= false;
			bool linkAdjustOrientationVisible				= false;
			bool linkFeatureDisplaySettingsVisible			= false;
			bool linkEdgeOverlap							= false;
			bool linkVisibleAreaAndRefreshEnabled			= false;
			bool linkVisibleAreaEnabled						= false;
			bool linkTVImageEnabled							= false;
			bool linkCalibrateColorsEnabled					= false;
			bool linkTVStandardsEnabled						= false;
			bool linkAdjustOrientationEnabled				= false;
			bool linkFeatureDisplaySettingsEnabled			= false;
			bool linkEdgeOverlapEnabled						= false;

			try
			{
				// If the adapter is selected
				if (mSelectedDevice is IAdapter)
				{
					// An adapter pick only ever turns on the edge overlap link.
					IAdapter adapter						= (IAdapter)mSelectedDevice;

					if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
					{
						IPowerDeskCompatibleAdapter pdAdapter	= PowerDeskCompatibleAdapter.FromAdapter(adapter);
						// Only the first attached display decides whether HScale, and so edge
						// overlap, is adjustable.
						IDisplay attachedDisplay				= (IDisplay)pdAdapter.AttachedDisplays[0];
						IPowerDeskCompatibleDisplay pdDisplay	= PowerDeskCompatibleDisplay.FromDisplay(attachedDisplay);
						IPowerDeskCompatibleDisplaySettings ds 	= PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);

						linkEdgeOverlap							= linkEdgeOverlapEnabled = ds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.HScale);
					}
				}

				// The as cast gives null for a non-output pick, so this whole block is skipped for
				// an adapter.
				IOutput output = mSelectedDevice as IOutput;

				if (output != null)
				{
					IPowerDeskCompatibleMonitor pdMonitor	= output.PowerDeskCompatibleMonitor;

					// The feature settings link needs all three: feature support on the adapter,
					// an output usable for features, and adjustable monitor features.
					linkFeatureDisplaySettingsVisible = linkFeatureDisplaySettingsEnabled =
						Features.FeaturesAdjust.IsSupported(output.PowerDeskCompatibleAdapter) 
						&& pdMonitor.Output.UsableForFeatures 
						&& pdMonitor.FeaturesAdjustable;

					switch(pdMonitor.Type)
					{
						case MonitorType.Tv:
							IPowerDeskCompatibleAdapter pdAdapter = pdMonitor.Output.PowerDeskCompatibleAdapter;
							// The three TV links are always visible for a TV, but each is enabled
							// only when TV adjustment is supported and its own capability holds.
							// Example: supported, standard not adjustable, one adjustable TV
							// ProcAmp gives standards disabled, visible area enabled and picture
							// enabled.
							bool projmode = Features.TVAdjust.IsSupported(pdAdapter);
							IOutputSettings outputSettings = OutputSettings.FromOutput(pdMonitor.Output);
							bool tvstandardadjustable = outputSettings.IsAdjustable(OutputSettingsId.Standard);
							IProcAmp[] allAdjustableProcAmps = ProcAmp.GetAdjustable(pdAdapter, ProcAmpCategory.Tv);
							bool imageadjustable = allAdjustableProcAmps.Length > 0;

							linkTVStandardsVisible = true;
							linkTVStandardsEnabled = projmode ? tvstandardadjustable : false;
							linkVisibleAreaVisible = true;
							linkVisibleAreaEnabled = projmode;
							linkTVImageVisible = true;
							linkTVImageEnabled = projmode ? imageadjustable : false;
							break;

						default:
							// The && stops at a missing gamma ramp, so the registry is then not
							// read and the stored executable path keeps its earlier value.
							bool colorCalibrationAvailable = pdMonitor.Output.GammaRampPresent && GetColorCalibrationExecutablePath();
							linkCalibrateColorsEnabled = linkCalibrateColorsVisible = colorCalibrationAvailable;

							// The visible area and refresh link and the orientation link apply
							// only to outputs attached to the desktop.
							if (output.AttachedToDesktop)
							{
								linkVisibleAreaAndRefreshVisible = true;
								linkVisibleAreaAndRefreshEnabled = pdMonitor.Adjustable;

								IPowerDeskCompatibleDisplaySettings pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(AttachedOutput.FromOutput(output).PowerDeskCompatibleDisplay);

								bool rotable = pdDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.Orientation);
								linkAdjustOrientationVisible = rotable;
								// Orientation is shown when it is adjustable, but enabled only
								// with more than one supported pivot orientation. Example: a
								// length of 1 gives a visible but disabled link.
								linkAdjustOrientationEnabled = rotable && pdDisplaySettings.SupportedPivotOrientations.Length > 1;
							}
							break;
					}
				}
			}
			catch (Exception error)
			{
				// The exception is logged; flags set before the throw keep their values and the
				// rest stay false.
				Matrox.PowerDesk.Log.WriteException(error);
			}

			// The flags are applied after the try block, so the links are updated even after a
			// failure.
			this.ImageLinkVisibleAreaAndRefresh.Visible = linkVisibleAreaAndRefreshVisible;
			this.ImageLinkVisibleArea.Visible = linkVisibleAreaVisible;
			this.ImageLinkTVImage.Visible = linkTVImageVisible;
			this.ImageLinkCalibrateColors.Visible = linkCalibrateColorsVisible;
			this.ImageLinkTVStandards.Visible = linkTVStandardsVisible;
			this.ImageLinkAdjustOrientation.Visible = linkAdjustOrientationVisible;
			this.ImageLinkFeatureDisplaySettings.Visible = linkFeatureDisplaySettingsVisible;
			this.ImageLinkEdgeOverlap.Visible = linkEdgeOverlap;

			this.ImageLinkVisibleAreaAndRefresh.Enabled = linkVisibleAreaAndRefreshEnabled;
			this.ImageLinkVisibleArea.Enabled = linkVisibleAreaEnabled;
			this.ImageLinkTVImage.Enabled = linkTVImageEnabled;
			this.ImageLinkCalibrateColors.Enabled = linkCalibrateColorsEnabled;
			this.ImageLinkTVStandards.Enabled = linkTVStandardsEnabled;
			this.ImageLinkAdjustOrientation.Enabled = linkAdjustOrientationEnabled;
			this.ImageLinkFeatureDisplaySettings.Enabled = linkFeatureDisplaySettingsEnabled;
			this.ImageLinkEdgeOverlap.Enabled = linkEdgeOverlapEnabled;

		}

		private bool GetColorCalibrationExecutablePath()
		{
			bool pathIsValid = false;

			// Read the completed install path from the registry.
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\WayTech\\Coloreal Matrox");

			// A missing key leaves the stored path unchanged.
			if (key != null)
			{
				// The cast requires a string value; a missing value gives null.
				mColorCalibrationExecutable = (string) key.GetValue("exe");
				key.Close();
			}

			// If there is something in install_path then make sure the file actually exists.
			if (mColorCalibrationExecutable != null)
			{
				// File.Exists returns false for a missing file and also when the path cannot be
				// checked.
				pathIsValid = System.IO.File.Exists(mColorCalibrationExecutable);
			}

			return pathIsValid;
		}

		private void ClosePanel()
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			// Back navigation returns to the previous sub-panel on the hosting form.
			formControlPanel.ShowPreviousSubPanel();
		}

		private void ImageLinkVisibleAreaAndRefresh_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			// The panel type is registered on the form first, then shown; the other sub-page links
			// use the same two steps.
			formControlPanel.AddPanel(typeof(PanelMonitorAdjust));
			System.Type panelType = typeof(PanelMonitorAdjust);
			formControlPanel.ShowSubPanel(panelType);
		}

		private void ImageLinkVisibleArea_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			formControlPanel.AddPanel(typeof(PanelTVAdjust));
			System.Type panelType = typeof(PanelTVAdjust);
			formControlPanel.ShowSubPanel(panelType);
		}

		private void ImageLinkTVImage_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			formControlPanel.AddPanel(typeof(PanelTVImage));
			System.Type panelType = typeof(PanelTVImage);
			formControlPanel.ShowSubPanel(panelType);
		}

		private void ImageLinkCalibrateColors_Click(object sender, System.EventArgs e)
		{
			// The path from the last capability check is used as stored; it is not checked again
			// here.
			if (mColorCalibrationExecutable != null)
			{
				// The tool is started with a fixed command-line argument.
				ProcessStartInfo startInfo = new ProcessStartInfo(mColorCalibrationExecutable, "/ui2top");
				Process.Start(startInfo);
			}
		}

		private void ImageLinkTVStandards_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			formControlPanel.AddPanel(typeof(PanelTVStandards));
			System.Type panelType = typeof(PanelTVStandards);
			formControlPanel.ShowSubPanel(panelType);
		}

		private void ImageLinkEdgeOverlap_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel) this.TopLevelControl;
			
			// The cast relies on the edge overlap link being shown only while an adapter is
			// picked.
			IAdapter adapter = (IAdapter) mSelectedDevice;
			IPowerDeskCompatibleAdapter pdCompatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
			IDisplay attachedDisplay = (IDisplay) pdCompatibleAdapter.AttachedDisplays[0];
			IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(attachedDisplay);
			
			FormAdjustEdgePatterns formAdjustEdgePatterns = new FormAdjustEdgePatterns(pdDisplay);
			// The dialog is modal to the control panel form. A form shown with ShowDialog is not
			// disposed when it closes, hence the explicit Dispose.
			formAdjustEdgePatterns.ShowDialog(formControlPanel);
			formAdjustEdgePatterns.Dispose();
		}

		private void ImageLinkAdjustOrientation_Click(object sender, System.EventArgs e)
		{
			// The cast relies on the orientation link being shown only while an output is picked.
			IAttachedOutput attachedOutput = AttachedOutput.FromOutput((IOutput) mSelectedDevice);
			FormPivot formPivot = new FormPivot(attachedOutput.PowerDeskCompatibleDisplay);
			formPivot.ShowDialog((Form) this.TopLevelControl);
			formPivot.Dispose();
			// The links are updated after the dialog closes, because the change may alter what can
			// be adjusted.
			UpdateAllControls();
		}

		private void ImageLinkFeatureDisplaySettings_Click(object sender, System.EventArgs e)
		{
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			formControlPanel.AddPanel(typeof(PanelFeatureDisplaySettings));
			System.Type panelType = typeof(PanelFeatureDisplaySettings);
			formControlPanel.ShowSubPanel(panelType);
		}

		private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
		{
			// Open the Windows Control Panel.
			Process controlPanel = new Process();
			// rundll32 loads the display settings applet through shell32's Control_RunDLL entry
			// point.
			controlPanel.StartInfo.FileName = "rundll32.exe";
			controlPanel.StartInfo.Arguments = "shell32.dll,Control_RunDLL desk.cpl,,3";
			// UseShellExecute is true, so the shell resolves the program name.
			controlPanel.StartInfo.UseShellExecute = true;
			controlPanel.Start();
			controlPanel.Dispose();
		}
		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			// The back link only returns to the previous sub-panel.
			ClosePanel();
		}
	}
}
