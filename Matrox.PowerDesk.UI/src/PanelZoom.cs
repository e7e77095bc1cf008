/*
 * Drives a control-panel page that shows and edits zoom settings for one attached output, through
 * a zoom object obtained for that output's adapter. The host sets InitialDevice, which picks the
 * adapter, tests zoom support, fetches the zoom object and subscribes to its change event.
 * Becoming visible runs InitAllControls, which reads what the driver supports and allows, then
 * calls UpdateAllControls to copy the current values into the controls. User edits write the new
 * value into the zoom object, apply it through Applier.PromptAndApply and refresh the controls,
 * while the mInternalUpdate flag keeps those refreshes from being read back as edits. Zoom changes
 * made elsewhere either refresh the page or send the host back to the previous sub-panel.
 */
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Zoom display settings
	/// </summary>
	internal class PanelZoom : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Declarations

		// Zoom DualHead instance
		private Matrox.PowerDesk.Features.IZoomDualHead mZoomDH = null;

		private System.Windows.Forms.GroupBox GroupBoxSettings;
		private System.Windows.Forms.Label LabelPanning;
		private System.Windows.Forms.ComboBox ComboBoxPanning;
		private System.Windows.Forms.CheckBox CheckBoxFiltering;

		/// <summary>
		/// Set only through InitialDevice. Its Area is the region offered for selection and also
		/// the offset added when the cursor is centred on a chosen area.
		/// </summary>
		private Matrox.PowerDesk.Devices.IAttachedOutput mSourceOutput = null;
		/// <summary>
		/// Taken from mSourceOutput when the device changes. It is the adapter tested for zoom
		/// support here, in Validate and in every error handler.
		/// </summary>
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapter = null;

		/// <summary>
		/// Used to indicate if events have been registered to windows events.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// Used to indicate that the current value change of a control comes from an update or from a UI interaction.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Indicates if the 'Zoom' feature is supported on the current device.
		/// </summary>
		private bool mZoomSupported = false;
		/// <summary>
		/// Indicates if the 'Filtering' feature is supported on the current device.
		/// </summary>
		private bool mFilteringSupported = false;
		/// <summary>
		/// Indicates if the 'Panning' feature is supported on the current device.
		/// </summary>
		private bool mPanningSupported = false;
		/// <summary>
		/// Indicates if the 'Source rectangle' feature is supported on the current device.
		/// </summary>
		private bool mSourceRectangleSupported = false;
		/// <summary>
		/// Indicates if the 'Filtering' feature is adjustable on the current device.
		/// </summary>
		private bool mFilteringAdjustable = false;
		/// <summary>
		/// Indicates if the 'Panning' feature is adjustable on the current device.
		/// </summary>
		private bool mPanningAdjustable = false;
		/// <summary>
		/// Indicates if the 'Source rectangle' feature is adjustable on the current device.
		/// </summary>
		private bool mSourceRectangleAdjustable = false;

		// Recuperate the default image from resource
		private Image mDefaultImage = null;

		// Control description manager of the control panel
		private ControlDescriptionManager mDescManager = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion Declarations

		#region Construction / Destruction

		public PanelZoom()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The zoom object is obtained outside this page, so the ZoomChanged subscription is
			// removed on disposal; without that, the zoom object would keep a handler that calls
			// into a disposed control.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose( disposing );
		}

		#endregion Construction / Destruction

		#region Windows Forms Designer Generated Code
		private SolleNix.ImageLink ImageLinkSelectRegion;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkDisableZoom;
		private SolleNix.ImageLink ImageLinkHotKeys;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelZoom));
			this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
			this.LabelPanning = new System.Windows.Forms.Label();
			this.ComboBoxPanning = new System.Windows.Forms.ComboBox();
			this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
			this.ImageLinkSelectRegion = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisableZoom = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.GroupBoxSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxSettings
			// 
			this.GroupBoxSettings.AccessibleDescription = ((string)(resources.GetObject("GroupBoxSettings.AccessibleDescription")));
			this.GroupBoxSettings.AccessibleName = ((string)(resources.GetObject("GroupBoxSettings.AccessibleName")));
			this.GroupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxSettings.Anchor")));
			this.GroupBoxSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxSettings.BackgroundImage")));
			this.GroupBoxSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																										   this.LabelPanning,
																										   this.ComboBoxPanning,
																										   this.CheckBoxFiltering});
			this.GroupBoxSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxSettings.Dock")));
			this.GroupBoxSettings.Enabled = ((bool)(resources.GetObject("GroupBoxSettings.Enabled")));
			this.GroupBoxSettings.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxSettings.Font")));
			this.GroupBoxSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxSettings.ImeMode")));
			this.GroupBoxSettings.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxSettings.Location")));
			this.GroupBoxSettings.Name = "GroupBoxSettings";
			this.GroupBoxSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxSettings.RightToLeft")));
			this.GroupBoxSettings.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxSettings.Size")));
			this.GroupBoxSettings.TabIndex = ((int)(resources.GetObject("GroupBoxSettings.TabIndex")));
			this.GroupBoxSettings.TabStop = false;
			this.GroupBoxSettings.Text = resources.GetString("GroupBoxSettings.Text");
			this.GroupBoxSettings.Visible = ((bool)(resources.GetObject("GroupBoxSettings.Visible")));
			// 
			// LabelPanning
			// 
			this.LabelPanning.AccessibleDescription = ((string)(resources.GetObject("LabelPanning.AccessibleDescription")));
			this.LabelPanning.AccessibleName = ((string)(resources.GetObject("LabelPanning.AccessibleName")));
			this.LabelPanning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPanning.Anchor")));
			this.LabelPanning.AutoSize = ((bool)(resources.GetObject("LabelPanning.AutoSize")));
			this.LabelPanning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPanning.Dock")));
			this.LabelPanning.Enabled = ((bool)(resources.GetObject("LabelPanning.Enabled")));
			this.LabelPanning.Font = ((System.Drawing.Font)(resources.GetObject("LabelPanning.Font")));
			this.LabelPanning.Image = ((System.Drawing.Image)(resources.GetObject("LabelPanning.Image")));
			this.LabelPanning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPanning.ImageAlign")));
			this.LabelPanning.ImageIndex = ((int)(resources.GetObject("LabelPanning.ImageIndex")));
			this.LabelPanning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPanning.ImeMode")));
			this.LabelPanning.Location = ((System.Drawing.Point)(resources.GetObject("LabelPanning.Location")));
			this.LabelPanning.Name = "LabelPanning";
			this.LabelPanning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPanning.RightToLeft")));
			this.LabelPanning.Size = ((System.Drawing.Size)(resources.GetObject("LabelPanning.Size")));
			this.LabelPanning.TabIndex = ((int)(resources.GetObject("LabelPanning.TabIndex")));
			this.LabelPanning.Text = resources.GetString("LabelPanning.Text");
			this.LabelPanning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPanning.TextAlign")));
			this.LabelPanning.Visible = ((bool)(resources.GetObject("LabelPanning.Visible")));
			// 
			// ComboBoxPanning
			// 
			this.ComboBoxPanning.AccessibleDescription = ((string)(resources.GetObject("ComboBoxPanning.AccessibleDescription")));
			this.ComboBoxPanning.AccessibleName = ((string)(resources.GetObject("ComboBoxPanning.AccessibleName")));
			this.ComboBoxPanning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxPanning.Anchor")));
			this.ComboBoxPanning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxPanning.BackgroundImage")));
			this.ComboBoxPanning.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxPanning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxPanning.Dock")));
			this.ComboBoxPanning.Enabled = ((bool)(resources.GetObject("ComboBoxPanning.Enabled")));
			this.ComboBoxPanning.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxPanning.Font")));
			this.ComboBoxPanning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxPanning.ImeMode")));
			this.ComboBoxPanning.IntegralHeight = ((bool)(resources.GetObject("ComboBoxPanning.IntegralHeight")));
			this.ComboBoxPanning.ItemHeight = ((int)(resources.GetObject("ComboBoxPanning.ItemHeight")));
			this.ComboBoxPanning.Items.AddRange(new object[] {
																 resources.GetString("ComboBoxPanning.Items.Items"),
																 resources.GetString("ComboBoxPanning.Items.Items1"),
																 resources.GetString("ComboBoxPanning.Items.Items2")});
			this.ComboBoxPanning.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxPanning.Location")));
			this.ComboBoxPanning.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxPanning.MaxDropDownItems")));
			this.ComboBoxPanning.MaxLength = ((int)(resources.GetObject("ComboBoxPanning.MaxLength")));
			this.ComboBoxPanning.Name = "ComboBoxPanning";
			this.ComboBoxPanning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxPanning.RightToLeft")));
			this.ComboBoxPanning.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxPanning.Size")));
			this.ComboBoxPanning.TabIndex = ((int)(resources.GetObject("ComboBoxPanning.TabIndex")));
			this.ComboBoxPanning.Text = resources.GetString("ComboBoxPanning.Text");
			this.ComboBoxPanning.Visible = ((bool)(resources.GetObject("ComboBoxPanning.Visible")));
			this.ComboBoxPanning.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPanning_SelectedIndexChanged);
			// 
			// CheckBoxFiltering
			// 
			this.CheckBoxFiltering.AccessibleDescription = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleDescription")));
			this.CheckBoxFiltering.AccessibleName = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleName")));
			this.CheckBoxFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxFiltering.Anchor")));
			this.CheckBoxFiltering.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxFiltering.Appearance")));
			this.CheckBoxFiltering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.BackgroundImage")));
			this.CheckBoxFiltering.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.CheckAlign")));
			this.CheckBoxFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxFiltering.Dock")));
			this.CheckBoxFiltering.Enabled = ((bool)(resources.GetObject("CheckBoxFiltering.Enabled")));
			this.CheckBoxFiltering.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxFiltering.FlatStyle")));
			this.CheckBoxFiltering.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxFiltering.Font")));
			this.CheckBoxFiltering.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.Image")));
			this.CheckBoxFiltering.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.ImageAlign")));
			this.CheckBoxFiltering.ImageIndex = ((int)(resources.GetObject("CheckBoxFiltering.ImageIndex")));
			this.CheckBoxFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxFiltering.ImeMode")));
			this.CheckBoxFiltering.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxFiltering.Location")));
			this.CheckBoxFiltering.Name = "CheckBoxFiltering";
			this.CheckBoxFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxFiltering.RightToLeft")));
			this.CheckBoxFiltering.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxFiltering.Size")));
			this.CheckBoxFiltering.TabIndex = ((int)(resources.GetObject("CheckBoxFiltering.TabIndex")));
			this.CheckBoxFiltering.Text = resources.GetString("CheckBoxFiltering.Text");
			this.CheckBoxFiltering.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.TextAlign")));
			this.CheckBoxFiltering.Visible = ((bool)(resources.GetObject("CheckBoxFiltering.Visible")));
			this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
			// 
			// ImageLinkSelectRegion
			// 
			this.ImageLinkSelectRegion.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleDescription")));
			this.ImageLinkSelectRegion.AccessibleName = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleName")));
			this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSelectRegion.Anchor")));
			this.ImageLinkSelectRegion.AutoScroll = ((bool)(resources.GetObject("ImageLinkSelectRegion.AutoScroll")));
			this.ImageLinkSelectRegion.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMargin")));
			this.ImageLinkSelectRegion.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMinSize")));
			this.ImageLinkSelectRegion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.BackgroundImage")));
			this.ImageLinkSelectRegion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSelectRegion.Dock")));
			this.ImageLinkSelectRegion.Enabled = ((bool)(resources.GetObject("ImageLinkSelectRegion.Enabled")));
			this.ImageLinkSelectRegion.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSelectRegion.Font")));
			this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.HoveringImage")));
			this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSelectRegion.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.Image")));
			this.ImageLinkSelectRegion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSelectRegion.ImeMode")));
			this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSelectRegion.Location")));
			this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
			this.ImageLinkSelectRegion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSelectRegion.RightToLeft")));
			this.ImageLinkSelectRegion.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.Size")));
			this.ImageLinkSelectRegion.TabIndex = ((int)(resources.GetObject("ImageLinkSelectRegion.TabIndex")));
			this.ImageLinkSelectRegion.TabStop = true;
			this.ImageLinkSelectRegion.Text = resources.GetString("ImageLinkSelectRegion.Text");
			this.ImageLinkSelectRegion.Visible = ((bool)(resources.GetObject("ImageLinkSelectRegion.Visible")));
			this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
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
			// ImageLinkDisableZoom
			// 
			this.ImageLinkDisableZoom.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDisableZoom.AccessibleDescription")));
			this.ImageLinkDisableZoom.AccessibleName = ((string)(resources.GetObject("ImageLinkDisableZoom.AccessibleName")));
			this.ImageLinkDisableZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDisableZoom.Anchor")));
			this.ImageLinkDisableZoom.AutoScroll = ((bool)(resources.GetObject("ImageLinkDisableZoom.AutoScroll")));
			this.ImageLinkDisableZoom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableZoom.AutoScrollMargin")));
			this.ImageLinkDisableZoom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableZoom.AutoScrollMinSize")));
			this.ImageLinkDisableZoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableZoom.BackgroundImage")));
			this.ImageLinkDisableZoom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDisableZoom.Dock")));
			this.ImageLinkDisableZoom.Enabled = ((bool)(resources.GetObject("ImageLinkDisableZoom.Enabled")));
			this.ImageLinkDisableZoom.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDisableZoom.Font")));
			this.ImageLinkDisableZoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableZoom.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableZoom.HoveringImage")));
			this.ImageLinkDisableZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisableZoom.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableZoom.Image")));
			this.ImageLinkDisableZoom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDisableZoom.ImeMode")));
			this.ImageLinkDisableZoom.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableZoom.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDisableZoom.Location")));
			this.ImageLinkDisableZoom.Name = "ImageLinkDisableZoom";
			this.ImageLinkDisableZoom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDisableZoom.RightToLeft")));
			this.ImageLinkDisableZoom.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableZoom.Size")));
			this.ImageLinkDisableZoom.TabIndex = ((int)(resources.GetObject("ImageLinkDisableZoom.TabIndex")));
			this.ImageLinkDisableZoom.TabStop = true;
			this.ImageLinkDisableZoom.Text = resources.GetString("ImageLinkDisableZoom.Text");
			this.ImageLinkDisableZoom.Visible = ((bool)(resources.GetObject("ImageLinkDisableZoom.Visible")));
			this.ImageLinkDisableZoom.Click += new System.EventHandler(this.ImageLinkDisableZoom_Click);
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleDescription")));
			this.ImageLinkHotKeys.AccessibleName = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleName")));
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHotKeys.Anchor")));
			this.ImageLinkHotKeys.AutoScroll = ((bool)(resources.GetObject("ImageLinkHotKeys.AutoScroll")));
			this.ImageLinkHotKeys.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMargin")));
			this.ImageLinkHotKeys.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMinSize")));
			this.ImageLinkHotKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.BackgroundImage")));
			this.ImageLinkHotKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHotKeys.Dock")));
			this.ImageLinkHotKeys.Enabled = ((bool)(resources.GetObject("ImageLinkHotKeys.Enabled")));
			this.ImageLinkHotKeys.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHotKeys.Font")));
			this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.HoveringImage")));
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.Image")));
			this.ImageLinkHotKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHotKeys.ImeMode")));
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHotKeys.Location")));
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHotKeys.RightToLeft")));
			this.ImageLinkHotKeys.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.Size")));
			this.ImageLinkHotKeys.TabIndex = ((int)(resources.GetObject("ImageLinkHotKeys.TabIndex")));
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Text = resources.GetString("ImageLinkHotKeys.Text");
			this.ImageLinkHotKeys.Visible = ((bool)(resources.GetObject("ImageLinkHotKeys.Visible")));
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// PanelZoom
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ImageLinkHotKeys,
																		  this.ImageLinkDisableZoom,
																		  this.ImageLinkSelectRegion,
																		  this.ImageLinkBack,
																		  this.GroupBoxSettings});
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelZoom";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelZoom_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelZoom_Load);
			this.GroupBoxSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

        #region IPowerDeskPage Members

        /// <summary>
        /// Gets the title of the page.
        /// </summary>
        /// <value>The title of the page.</value>
        string IPowerDeskPage.TitleText
        {
            // This title is also formatted into the message that Validate builds when the page is
            // invalid.
            get { return StaticManagers.StringManager.GetString("PanelTitle.Zoom.DH"); }
        }

        /// <summary>
        /// Gets the default image of the page.
        /// </summary>
        /// <value>The default image of the page.</value>
        System.Drawing.Image IPowerDeskPage.DefaultImage
        {
            get 
            { 
                // The image is read from the assembly resources on first use only; later calls
                // return the cached instance.
                if (mDefaultImage == null)
                    mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Zoom Settings.png");
                return mDefaultImage; 
            }
        }

        /// <summary>
        /// Shown when no control-specific description applies; the per-control texts are registered
        /// in PanelZoom_Load.
        /// </summary>
        string IPowerDeskPage.DefaultDescriptionText
        {
            get { return StaticManagers.StringManager.GetString("PanelZoomDH.Description.Default"); }
        }

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// The flag stops a second subscription, which would run ZoomChanged twice for each
			// change; without a zoom object there is nothing to subscribe to.
			if( (false == mEventsRegistred)&& (null != mZoomDH) )
			{
				mZoomDH.ZoomChanged += new FeatureChangeHandler(ZoomChanged);
				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if( (true == mEventsRegistred)&& (null != mZoomDH) )
			{
				// Removing a newly built delegate works because C# delegates compare equal when
				// they share the same target and method.
				mZoomDH.ZoomChanged -= new FeatureChangeHandler(ZoomChanged);
				mEventsRegistred = false;
			}
		}

		#endregion

		#region IPageDeviceSpecific Members

		object IPageDeviceSpecific.InitialDevice
		{
			set
			{
				// The previous output is kept so that work is done only when a different output is
				// assigned; assigning the same output again changes nothing.
				Matrox.PowerDesk.Devices.IAttachedOutput previousOutput = mSourceOutput;
				mSourceOutput = value as Matrox.PowerDesk.Devices.IAttachedOutput;
				bool bDeviceChange = false;
				// Device change (new output)
				if( false == object.Equals( mSourceOutput, previousOutput ) )
				{
					bDeviceChange = true;
				}

				// The order below matters: the handler is detached while mZoomDH still refers to
				// the old zoom object, and is attached again only after the new one has been
				// fetched.
				if( true == bDeviceChange )
				{
					// Get adapter from output
					if( mSourceOutput != null )
						mAdapter = mSourceOutput.PowerDeskCompatibleAdapter;

					// Unregister to visible event
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					// Test zoom support
					mZoomSupported = Matrox.PowerDesk.Features.Zoom.IsSupported( mAdapter );
					// When zoom is unsupported, mZoomDH is not replaced and no handler is
					// registered, so later code checks mZoomSupported before touching it.
					if( mZoomSupported )
					{
						// Create a zoom DH wrapper
						mZoomDH = Matrox.PowerDesk.Features.ZoomDualHeadSingleton.GetInstance( mAdapter );

						// Register to visible event
						((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
					}

					// If the page is visible, update all controls
					if( true == this.Visible )
						InitAllControls();
				
				}
			} // Endof set
			get{ return mSourceOutput; }
		} // Endof InitialDevice

		/// <summary>
		/// Left empty; the controls are refreshed through visibility changes and ZoomChanged
		/// instead.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// Returns false when the page cannot be used. Example: with a valid adapter that lacks
		/// zoom, details becomes the formatted invalid-page text followed by "\r\n" and the
		/// feature-invalid text; with an invalid adapter, the device-invalid text is appended
		/// instead.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// If initial values are true, this page should be deleted
			bool pageValid = true;
			bool validComponent = true;
			bool validFeature = true;
			details = "";

			if( false == mAdapter.Valid )
			{
				pageValid = validComponent = false;
			}

			// Support is only tested on a valid adapter, so at most one of the two reasons is ever
			// added to details.
			if( (true == mAdapter.Valid) && (false == Zoom.IsSupported( mAdapter )) )
			{
				pageValid = validFeature = false;
			}

			// If the page is invalid, we could display some details like:
			//          "Zoom page not valid because of ....."
			//          concatenate 'details' with the corresponding string
			if( false == pageValid )
			{
				string pageError = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format( pageError, ((IPowerDeskPage)this).TitleText );
			}

			if( false == validComponent )
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if( false == validFeature )
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}

			return pageValid;
		}

		#endregion

		#region Events

		private void PanelZoom_Load(object sender, System.EventArgs e)
		{
            // Retrieve the control description manager
            FormControlPanel panel = (FormControlPanel)this.TopLevelControl;
            mDescManager = panel.ControlDescriptionManager;

            // We want to add the description only on some control
            string panningDesc      = StaticManagers.StringManager.GetString("ZoomPanel.Description.Panning");
            string filteringDesc    = StaticManagers.StringManager.GetString("ZoomPanel.Description.Filtering");
            string selectRegionDesc = StaticManagers.StringManager.GetString("ZoomPanel.Description.SelectRegion");
            string disableZoomDesc  = StaticManagers.StringManager.GetString("ZoomPanel.Description.DisableZoom");
            string backDesc         = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            string hotkeysDesc      = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");

            // Registers the controls into the description manager
            mDescManager.AddControl(LabelPanning, panningDesc);
            // The label and the combo box share one description, so hovering either one shows the
            // same panning help.
            mDescManager.AddControl(ComboBoxPanning, panningDesc);
            mDescManager.AddControl(CheckBoxFiltering, filteringDesc);
            mDescManager.AddControl(ImageLinkSelectRegion, selectRegionDesc);
            mDescManager.AddControl(ImageLinkDisableZoom, disableZoomDesc);
            mDescManager.AddControl(ImageLinkBack, backDesc);
            mDescManager.AddControl(ImageLinkHotKeys, hotkeysDesc);
        }

		private void PanelZoom_VisibleChanged(object sender, System.EventArgs e)
		{
			// If the page become visible, update all controls
			if( this.Visible )
				InitAllControls();
		}

		#endregion

		#region Feature Events

		/// <summary>
		/// Updates all controls.
		/// </summary>
		private void InitAllControls()
		{
			// Every programmatic change to Checked or SelectedIndex below raises the change
			// handlers; this flag makes them return instead of writing the value back and applying
			// it.
			mInternalUpdate = true;

			try 
			{
                // Retrieve hotkeys plugin
                System.Type[] classes = Plugins.PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof( Hotkeys.IHotkeysManager ) );
                // The hotkeys link is shown only when at least one plugin type implements the
                // hotkeys manager interface.
                ImageLinkHotKeys.Visible = ( classes.Length != 0 );

                // Get feature supports
				mFilteringSupported    = mZoomDH.DestinationAttributes.IsSupported( ZoomDestinationAttribute.Filtering );
				mPanningSupported      = mZoomDH.SourceAttributes.IsSupported( ZoomSourceAttribute.Panning );
				mSourceRectangleSupported = mZoomDH.SourceAttributes.IsSupported( ZoomSourceAttribute.SourceRectangle );

				// Get adjustable feature states
				mFilteringAdjustable    = mZoomDH.DestinationAttributes.IsAdjustable( ZoomDestinationAttribute.Filtering );
				mPanningAdjustable      = mZoomDH.SourceAttributes.IsAdjustable( ZoomSourceAttribute.Panning );
				mSourceRectangleAdjustable = mZoomDH.SourceAttributes.IsAdjustable( ZoomSourceAttribute.SourceRectangle );

				// Show zoom features that we supports, indicate that we supports no feature if zoom is not supported
                ImageLinkDisableZoom.Visible = mZoomSupported && mSourceRectangleSupported;
                ImageLinkSelectRegion.Visible    = mZoomSupported && mSourceRectangleSupported;

                CheckBoxFiltering.Visible = mZoomSupported && mFilteringSupported;
                ComboBoxPanning.Visible = mZoomSupported && mPanningSupported;

                ImageLinkSelectRegion.Enabled   = mSourceRectangleAdjustable;
                CheckBoxFiltering.Enabled   = mFilteringAdjustable;
                ComboBoxPanning.Enabled = mPanningAdjustable;

				// Capabilities are set first and current values second; UpdateAllControls uses the
				// support flags just read to decide which values to load.
				UpdateAllControls();
			}
			catch(DriverStateInvalidException e)
			{
				Matrox.PowerDesk.Log.WriteException(e);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				// If the adapter no longer reports zoom support, the failure is shown as a warning
				// and the page returns to the previous sub-panel; otherwise a plain error box is
				// shown and the page stays open.
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
                else
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
			
			mInternalUpdate = false;
		}

		/// <summary>
		/// Updates all controls.
		/// </summary>
		private void UpdateAllControls()
		{

			// Ensure nothing happens if nothing was initialized
			if( false == mZoomSupported )
				return;
			
			mInternalUpdate = true;

			try 
			{
                // Disabling zoom only makes sense while zoom is active, so the link is greyed out
                // otherwise.
                ImageLinkDisableZoom.Enabled = ( mZoomSupported && mZoomDH.Active );

				if( mFilteringSupported )
				{
					// Any filtering type other than None counts as checked; unchecking later
					// writes None, and checking writes Advanced.
					CheckBoxFiltering.Checked  = ZoomFilteringType.None != mZoomDH.DestinationAttributes.FilteringType;
				}

				if( mPanningSupported )
				{
					// The combo box entries map by position: SlideToCursor to 0,
					// SmoothSlideToCursor to 1, SlideToClosestEdge to 2. This mapping must match
					// the one in ComboBoxPanning_SelectedIndexChanged and the order of the
					// resource items.
					switch( mZoomDH.SourceAttributes.PanningStyle )
					{
						// Very fast
						case ZoomPanningStyle.SlideToCursor:
							ComboBoxPanning.SelectedIndex = 0;
							break;

						// Evolutive
						case ZoomPanningStyle.SmoothSlideToCursor:
							ComboBoxPanning.SelectedIndex = 1;
							break;
				
						// Only if mouse cursor move
						case ZoomPanningStyle.SlideToClosestEdge:
							ComboBoxPanning.SelectedIndex = 2;
							break;

						// Any other style is shown as entry 0.
						default:
							ComboBoxPanning.SelectedIndex = 0;
							break;
					}
				}
			}
			catch(DriverStateInvalidException e)
			{
				Matrox.PowerDesk.Log.WriteException(e);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
			
			// When this runs inside InitAllControls, the flag is cleared here and then cleared
			// again by the caller; no control is changed in between.
			mInternalUpdate = false;
		}

		/// <summary>
		/// Closes the panel.
		/// </summary>
		private void ClosePanel()
		{
			// Navigation is handled by the hosting FormControlPanel, which shows whichever
			// sub-panel came before this one.
			FormControlPanel panel = (FormControlPanel)this.TopLevelControl;
			panel.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Occurs when the zoom state is changed.
		/// </summary>
		/// <param name="sender">Sender of change.</param>
		/// <param name="changes">Changes occurred.</param>
		private void ZoomChanged(object sender, FeatureChanges changes)
		{
			try 
			{
				// Notifications whose sender is this page are skipped, so only changes from
				// elsewhere refresh or close it.
				if( sender != this )
				{
					// Each flag is tested by masking. Example: if changes carries SourceRectangle
					// together with any other bits, the AND still equals SourceRectangle, so the
					// panel closes; if changes carries only other flags, the controls are reloaded
					// instead.
					if( (((int)changes) & ((int)FeatureChanges.DestinationWindow)) ==  ((int)FeatureChanges.DestinationWindow) ||
						(((int)changes) & ((int)FeatureChanges.SourceRectangle)) ==  ((int)FeatureChanges.SourceRectangle) )
					{
						ClosePanel();
					}
					else
					{
						InitAllControls();
					}
				}
			}
			catch(DriverStateInvalidException e)
			{
				Matrox.PowerDesk.Log.WriteException(e);
				// Do nothing
			}
		}

		#endregion

		#region UI Events

		/// <summary>
		/// Select region button event
		/// </summary>
		private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e)
		{
			Matrox.PowerDesk.FormDesktopAreaSelection desktopAreaSelection = null;
			try 
			{
				// If no zoom feature supported, leaves
				if( false == mZoomSupported || false == mSourceRectangleSupported )
					return;

				// The selection dialog covers the output's area and is constrained to the zoom
				// destination's aspect ratio; the ratio is cast to float for the constructor.
				desktopAreaSelection = new Matrox.PowerDesk.FormDesktopAreaSelection( mSourceOutput.Area, (float)mZoomDH.DestinationAspectRatio, false );
				desktopAreaSelection.ShowDialog(((FormControlPanel)this.TopLevelControl));
				Rectangle selectedArea = desktopAreaSelection.SelectedArea;
				// An empty rectangle means no area was chosen, so nothing is changed or applied;
				// the dialog is still disposed and the controls refreshed.
				if( false == selectedArea.IsEmpty )
				{
					// Zoom is switched on after the source rectangle is set, so the region that
					// becomes active is the newly chosen one.
					mZoomDH.SourceAttributes.SourceRect = selectedArea;
					
					// Activate if not the case
					if( false == mZoomDH.Active )
						mZoomDH.Active = true;

					// Force the mouse cursor in this area if single position panning
					if( ZoomPanningStyle.SlideToClosestEdge == mZoomDH.SourceAttributes.PanningStyle )
					{
						// The selected area is relative to the output, so the output origin is
						// added to get screen coordinates. Example: area Left 100, Width 400 on an
						// output whose Left is 1280 gives x = 100 + 200 + 1280 = 1580.
						int x = selectedArea.Left  + (selectedArea.Width  / 2)  + mSourceOutput.Area.Left;
						int y = selectedArea.Top + (selectedArea.Height / 2) + mSourceOutput.Area.Top;
                        System.Drawing.Point cursorPosition = new System.Drawing.Point(x, y);
						// Moving the cursor puts it inside the new region, so
						// slide-to-closest-edge panning starts from the chosen area.
						System.Windows.Forms.Cursor.Position = cursorPosition;
					}

					// Apply feature
                    if (false == Applier.PromptAndApply(this, mZoomDH))
                    {
                        string messageText = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
                        string messageCaption = StaticManagers.StringManager.GetString("Application.Title.Generic");
                        MessageBoxEx.ShowOwned(this, messageText, messageCaption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    }
				}

				UpdateAllControls();
			}
			catch(DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				if( null != desktopAreaSelection )
					desktopAreaSelection.Dispose();
			}
		}

		/// <summary>
		/// Disables zoom button event
		/// </summary>
		private void ImageLinkDisableZoom_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// mZoomDH may be unset when zoom is unsupported, so the handler leaves before
				// using it.
				if( false == mZoomSupported )
					return;

				// Check if it is already disabled
				if( true == mZoomDH.Active )
				{
					mZoomDH.Active = false;
					// Apply the feature
                    Applier.PromptAndApply(this, mZoomDH);
				}

				UpdateAllControls();
			}
			catch(DriverStateInvalidException exception)
			{
				Matrox.PowerDesk.Log.WriteException(exception);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Panning type ComboBox event
		/// </summary>
		private void ComboBoxPanning_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ensure no feature set should be done if in internal update
			if( (true == mInternalUpdate) || (!mZoomSupported) )
				return;

			try 
			{
				// This is the reverse of the mapping in UpdateAllControls; the three indices must
				// stay in the same order as the resource items.
				switch( this.ComboBoxPanning.SelectedIndex )
				{
						// Very fast
					case 0:
						mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.SlideToCursor;
						break;
						
						// Evolutive
					case 1:
						mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.SmoothSlideToCursor;
						break;
						
						// Only if mouse cursor move
					case 2:
						mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.SlideToClosestEdge;
						break;
				}

                // Apply the feature
                if (false == Applier.PromptAndApply(this, mZoomDH))
                {
                    string messageText = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
                    string messageCaption = StaticManagers.StringManager.GetString("Application.Title.Generic");
                    MessageBoxEx.ShowOwned(this, messageText, messageCaption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                }

				// The controls are reloaded from the zoom object after applying, so they show the
				// state the driver ended up with.
				UpdateAllControls();
			}
			catch(DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Filtering checkbox event
		/// </summary>
		private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ensure no feature set should be done if in internal update
			if( (true == mInternalUpdate) || (!mZoomSupported) )
				return;

			try 
			{
				if( CheckBoxFiltering.Checked )
				{
					// Checking always selects Advanced filtering; no other non-None type can be
					// chosen from this page.
					mZoomDH.DestinationAttributes.FilteringType = ZoomFilteringType.Advanced;
				}
				else
				{
					mZoomDH.DestinationAttributes.FilteringType = ZoomFilteringType.None;
				}

				// Apply the feature
                if (false == Applier.PromptAndApply(this, mZoomDH))
                {
                    string messageText = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
                    string messageCaption = StaticManagers.StringManager.GetString("Application.Title.Generic");
                    MessageBoxEx.ShowOwned(this, messageText, messageCaption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                }

				// Reloading after applying brings the checkbox back into line with the driver's
				// actual filtering type.
				UpdateAllControls();
			}
			catch(DriverStateInvalidException exception)
			{
				Matrox.PowerDesk.Log.WriteException(exception);
				// Do nothing
			}
			catch (System.Exception exception) 
			{	
				Matrox.PowerDesk.Log.WriteException(exception);
				if( (null != mAdapter)&&(false == Zoom.IsSupported(mAdapter)) )
				{
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
					MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString ("Message.Text.Error"), exception.Message, StaticManagers.StringManager.GetString ("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
		}

        /// <summary>
        /// Back button click event
        /// </summary>
        private void ImageLinkBack_Click(object sender, System.EventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Hotkeys button event
        /// </summary>
        private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
        {
            // Retrieve zoom hotkeys plugin
            Hotkeys.IHotkeysPlugIn zoomPlugin = null;
            // Finds the first hotkeys plugin type that comes from the zoom assembly, identified by
            // its assembly full name prefix; its caption is used as the title of the hotkeys
            // dialog.
            Type[] zoomClasses = Plugins.PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(Hotkeys.IHotkeysPlugIn));
            foreach (Type classType in zoomClasses)
            {
                if (classType.Assembly.FullName.StartsWith("Matrox.PowerDesk.Zoom,"))
                {
                    zoomPlugin = (Hotkeys.IHotkeysPlugIn)Plugins.PluginInstances.GetPlugin(classType);
                    break;
                }
            }

            // Retrieve manager and assigner
            Type[] classesManager = Plugins.PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(Hotkeys.IHotkeysManager));
            Type[] classesAssigner = Plugins.PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(Hotkeys.IHotkeysAssigner));
            // The dialog needs both a manager and an assigner; if either is missing, clicking the
            // link does nothing. When several types are found, the first of each is used.
            if (classesAssigner.Length != 0 && classesManager.Length != 0)
            {
                // Ctreat them
                Hotkeys.IHotkeysManager hotkeysManager = (Hotkeys.IHotkeysManager)Plugins.PluginInstances.GetPlugin(classesManager[0]);
                Hotkeys.IHotkeysAssigner hotkeyAssigner = (Hotkeys.IHotkeysAssigner)Plugins.PluginInstances.GetPlugin(classesAssigner[0]);

                //Display them
                FormHotkeys formHotkeys;
                // Without the zoom plugin, the dialog is opened with no caption.
                if (zoomPlugin != null)
                {
                    formHotkeys = new FormHotkeys(hotkeysManager, hotkeyAssigner, zoomPlugin.Caption);
                }
                else
                {
                    formHotkeys = new FormHotkeys(hotkeysManager, hotkeyAssigner);
                }
                // The dialog is modal and owned by the hosting control panel, and it is disposed
                // as soon as it closes.
                formHotkeys.ShowDialog(((FormControlPanel)this.TopLevelControl));
                formHotkeys.Dispose();
            }
        }
		#endregion

	}
}
