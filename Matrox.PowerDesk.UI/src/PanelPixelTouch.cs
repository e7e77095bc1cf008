/*
 * Shows and changes the zoom factor and panning style of one attached output through an
 * IPixelTouch feature object. Assigning InitialDevice checks the output, fetches that output's
 * feature instance and subscribes to its change event. Each time the page becomes visible,
 * InitAllControls sets visibility and enabled state from the feature's capabilities, then
 * UpdateAllControls loads the current values into the controls. When the user changes a radio
 * button or the combo box, the new value is written to the feature, PromptAndApply is called, and
 * the controls are re-read. The mInternalUpdate flag is raised while code fills the controls, so
 * the change handlers do not write those values back. Change notifications from elsewhere either
 * refresh the page or send the user back to the previous sub-panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using Matrox;
using Matrox.Threading;
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Until InitialDevice is assigned, mPixelTouchSupported stays false, so InitAllControls hides
	/// the zoom and panning controls and the change handlers return early.
	/// </summary>
	internal class PanelPixelTouch : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		private System.Windows.Forms.GroupBox GroupBoxZoomFactors;
		private System.Windows.Forms.RadioButton RadioButtonZoomX2;
		private System.Windows.Forms.RadioButton RadioButtonZoomX4;
		private System.Windows.Forms.RadioButton RadioButtonZoomX1;
		private System.Windows.Forms.Label LabelMoveRegion;
		private System.Windows.Forms.ComboBox ComboBoxPanningStyle;

		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkHotKeys;

		/// <summary>
		/// Feature instance for the current output. It stays null until InitialDevice accepts an
		/// output, and every read and write of zoom and panning goes through it.
		/// </summary>
		private IPixelTouch mPixelTouch = null;
		/// <summary>
		/// True while PixelTouchChanged is subscribed on mPixelTouch. It makes register and
		/// unregister idempotent, so the handler is never added twice or removed when absent.
		/// </summary>
		private bool mEventsRegistred = false;
		private IAttachedOutput mSourceOutput = null;

		/// <summary>
		/// Raised while code sets Checked or SelectedIndex. Those assignments raise the same events
		/// as user clicks, and the handlers check this flag to skip writing and applying.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Capability flags. InitAllControls refreshes them, and the handlers read them to decide
		/// whether to act.
		/// </summary>
		private bool mPixelTouchSupported = false;
		private bool mPanningSupported = false;
		private bool mZoomFactorSupported = false;
		private bool mPanningAdjustable = false;
		private bool mZoomFactorAdjustable = false;
		
		/// <summary>
		/// Loaded lazily by DefaultImage and reused on later calls.
		/// </summary>
		private Image mDefaultImage = null;

		/// <summary>
		/// Taken from the hosting form on Load and used to attach description texts to controls.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;

		private System.ComponentModel.Container components = null;

		public PanelPixelTouch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The feature's event holds a delegate to this page, so unsubscribing here stops a
		/// disposed page from staying reachable and receiving changes.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer code. Most properties come from the resource file, RadioButtonZoomX1 starts
		/// checked, and all three radio buttons share one CheckedChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelPixelTouch));
			this.GroupBoxZoomFactors = new System.Windows.Forms.GroupBox();
			this.RadioButtonZoomX2 = new System.Windows.Forms.RadioButton();
			this.RadioButtonZoomX4 = new System.Windows.Forms.RadioButton();
			this.RadioButtonZoomX1 = new System.Windows.Forms.RadioButton();
			this.LabelMoveRegion = new System.Windows.Forms.Label();
			this.ComboBoxPanningStyle = new System.Windows.Forms.ComboBox();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.GroupBoxZoomFactors.SuspendLayout();
			this.SuspendLayout();
			//
			//GroupBoxZoomFactors
			//
			this.GroupBoxZoomFactors.AccessibleDescription = ((string)(resources.GetObject("GroupBoxZoomFactors.AccessibleDescription")));
			this.GroupBoxZoomFactors.AccessibleName = ((string)(resources.GetObject("GroupBoxZoomFactors.AccessibleName")));
			this.GroupBoxZoomFactors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxZoomFactors.Anchor")));
			this.GroupBoxZoomFactors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxZoomFactors.BackgroundImage")));
			this.GroupBoxZoomFactors.Controls.AddRange(new System.Windows.Forms.Control[] {
          this.RadioButtonZoomX2,
          this.RadioButtonZoomX4,
          this.RadioButtonZoomX1});
			this.GroupBoxZoomFactors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxZoomFactors.Dock")));
			this.GroupBoxZoomFactors.Enabled = ((bool)(resources.GetObject("GroupBoxZoomFactors.Enabled")));
			this.GroupBoxZoomFactors.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxZoomFactors.Font")));
			this.GroupBoxZoomFactors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxZoomFactors.ImeMode")));
			this.GroupBoxZoomFactors.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxZoomFactors.Location")));
			this.GroupBoxZoomFactors.Name = "GroupBoxZoomFactors";
			this.GroupBoxZoomFactors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxZoomFactors.RightToLeft")));
			this.GroupBoxZoomFactors.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxZoomFactors.Size")));
			this.GroupBoxZoomFactors.TabIndex = ((int)(resources.GetObject("GroupBoxZoomFactors.TabIndex")));
			this.GroupBoxZoomFactors.TabStop = false;
			this.GroupBoxZoomFactors.Text = resources.GetString("GroupBoxZoomFactors.Text");
			this.GroupBoxZoomFactors.Visible = ((bool)(resources.GetObject("GroupBoxZoomFactors.Visible")));
			//
			//RadioButtonZoomX2
			//
			this.RadioButtonZoomX2.AccessibleDescription = ((string)(resources.GetObject("RadioButtonZoomX2.AccessibleDescription")));
			this.RadioButtonZoomX2.AccessibleName = ((string)(resources.GetObject("RadioButtonZoomX2.AccessibleName")));
			this.RadioButtonZoomX2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonZoomX2.Anchor")));
			this.RadioButtonZoomX2.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonZoomX2.Appearance")));
			this.RadioButtonZoomX2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX2.BackgroundImage")));
			this.RadioButtonZoomX2.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX2.CheckAlign")));
			this.RadioButtonZoomX2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonZoomX2.Dock")));
			this.RadioButtonZoomX2.Enabled = ((bool)(resources.GetObject("RadioButtonZoomX2.Enabled")));
			this.RadioButtonZoomX2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonZoomX2.FlatStyle")));
			this.RadioButtonZoomX2.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonZoomX2.Font")));
			this.RadioButtonZoomX2.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX2.Image")));
			this.RadioButtonZoomX2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX2.ImageAlign")));
			this.RadioButtonZoomX2.ImageIndex = ((int)(resources.GetObject("RadioButtonZoomX2.ImageIndex")));
			this.RadioButtonZoomX2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonZoomX2.ImeMode")));
			this.RadioButtonZoomX2.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonZoomX2.Location")));
			this.RadioButtonZoomX2.Name = "RadioButtonZoomX2";
			this.RadioButtonZoomX2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonZoomX2.RightToLeft")));
			this.RadioButtonZoomX2.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonZoomX2.Size")));
			this.RadioButtonZoomX2.TabIndex = ((int)(resources.GetObject("RadioButtonZoomX2.TabIndex")));
			this.RadioButtonZoomX2.TabStop = true;
			this.RadioButtonZoomX2.Text = resources.GetString("RadioButtonZoomX2.Text");
			this.RadioButtonZoomX2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX2.TextAlign")));
			this.RadioButtonZoomX2.Visible = ((bool)(resources.GetObject("RadioButtonZoomX2.Visible")));
			this.RadioButtonZoomX2.CheckedChanged += new System.EventHandler(this.RadioButtonZoom_CheckedChanged);
			//
			//RadioButtonZoomX4
			//
			this.RadioButtonZoomX4.AccessibleDescription = ((string)(resources.GetObject("RadioButtonZoomX4.AccessibleDescription")));
			this.RadioButtonZoomX4.AccessibleName = ((string)(resources.GetObject("RadioButtonZoomX4.AccessibleName")));
			this.RadioButtonZoomX4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonZoomX4.Anchor")));
			this.RadioButtonZoomX4.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonZoomX4.Appearance")));
			this.RadioButtonZoomX4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX4.BackgroundImage")));
			this.RadioButtonZoomX4.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX4.CheckAlign")));
			this.RadioButtonZoomX4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonZoomX4.Dock")));
			this.RadioButtonZoomX4.Enabled = ((bool)(resources.GetObject("RadioButtonZoomX4.Enabled")));
			this.RadioButtonZoomX4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonZoomX4.FlatStyle")));
			this.RadioButtonZoomX4.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonZoomX4.Font")));
			this.RadioButtonZoomX4.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX4.Image")));
			this.RadioButtonZoomX4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX4.ImageAlign")));
			this.RadioButtonZoomX4.ImageIndex = ((int)(resources.GetObject("RadioButtonZoomX4.ImageIndex")));
			this.RadioButtonZoomX4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonZoomX4.ImeMode")));
			this.RadioButtonZoomX4.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonZoomX4.Location")));
			this.RadioButtonZoomX4.Name = "RadioButtonZoomX4";
			this.RadioButtonZoomX4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonZoomX4.RightToLeft")));
			this.RadioButtonZoomX4.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonZoomX4.Size")));
			this.RadioButtonZoomX4.TabIndex = ((int)(resources.GetObject("RadioButtonZoomX4.TabIndex")));
			this.RadioButtonZoomX4.TabStop = true;
			this.RadioButtonZoomX4.Text = resources.GetString("RadioButtonZoomX4.Text");
			this.RadioButtonZoomX4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX4.TextAlign")));
			this.RadioButtonZoomX4.Visible = ((bool)(resources.GetObject("RadioButtonZoomX4.Visible")));
			this.RadioButtonZoomX4.CheckedChanged += new System.EventHandler(this.RadioButtonZoom_CheckedChanged);
			//
			//RadioButtonZoomX1
			//
			this.RadioButtonZoomX1.AccessibleDescription = ((string)(resources.GetObject("RadioButtonZoomX1.AccessibleDescription")));
			this.RadioButtonZoomX1.AccessibleName = ((string)(resources.GetObject("RadioButtonZoomX1.AccessibleName")));
			this.RadioButtonZoomX1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonZoomX1.Anchor")));
			this.RadioButtonZoomX1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonZoomX1.Appearance")));
			this.RadioButtonZoomX1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX1.BackgroundImage")));
			this.RadioButtonZoomX1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX1.CheckAlign")));
			this.RadioButtonZoomX1.Checked = true;
			this.RadioButtonZoomX1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonZoomX1.Dock")));
			this.RadioButtonZoomX1.Enabled = ((bool)(resources.GetObject("RadioButtonZoomX1.Enabled")));
			this.RadioButtonZoomX1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonZoomX1.FlatStyle")));
			this.RadioButtonZoomX1.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonZoomX1.Font")));
			this.RadioButtonZoomX1.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonZoomX1.Image")));
			this.RadioButtonZoomX1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX1.ImageAlign")));
			this.RadioButtonZoomX1.ImageIndex = ((int)(resources.GetObject("RadioButtonZoomX1.ImageIndex")));
			this.RadioButtonZoomX1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonZoomX1.ImeMode")));
			this.RadioButtonZoomX1.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonZoomX1.Location")));
			this.RadioButtonZoomX1.Name = "RadioButtonZoomX1";
			this.RadioButtonZoomX1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonZoomX1.RightToLeft")));
			this.RadioButtonZoomX1.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonZoomX1.Size")));
			this.RadioButtonZoomX1.TabIndex = ((int)(resources.GetObject("RadioButtonZoomX1.TabIndex")));
			this.RadioButtonZoomX1.TabStop = true;
			this.RadioButtonZoomX1.Text = resources.GetString("RadioButtonZoomX1.Text");
			this.RadioButtonZoomX1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonZoomX1.TextAlign")));
			this.RadioButtonZoomX1.Visible = ((bool)(resources.GetObject("RadioButtonZoomX1.Visible")));
			this.RadioButtonZoomX1.CheckedChanged += new System.EventHandler(this.RadioButtonZoom_CheckedChanged);
			//
			//LabelMoveRegion
			//
			this.LabelMoveRegion.AccessibleDescription = ((string)(resources.GetObject("LabelMoveRegion.AccessibleDescription")));
			this.LabelMoveRegion.AccessibleName = ((string)(resources.GetObject("LabelMoveRegion.AccessibleName")));
			this.LabelMoveRegion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelMoveRegion.Anchor")));
			this.LabelMoveRegion.AutoSize = ((bool)(resources.GetObject("LabelMoveRegion.AutoSize")));
			this.LabelMoveRegion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelMoveRegion.Dock")));
			this.LabelMoveRegion.Enabled = ((bool)(resources.GetObject("LabelMoveRegion.Enabled")));
			this.LabelMoveRegion.Font = ((System.Drawing.Font)(resources.GetObject("LabelMoveRegion.Font")));
			this.LabelMoveRegion.Image = ((System.Drawing.Image)(resources.GetObject("LabelMoveRegion.Image")));
			this.LabelMoveRegion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMoveRegion.ImageAlign")));
			this.LabelMoveRegion.ImageIndex = ((int)(resources.GetObject("LabelMoveRegion.ImageIndex")));
			this.LabelMoveRegion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelMoveRegion.ImeMode")));
			this.LabelMoveRegion.Location = ((System.Drawing.Point)(resources.GetObject("LabelMoveRegion.Location")));
			this.LabelMoveRegion.Name = "LabelMoveRegion";
			this.LabelMoveRegion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelMoveRegion.RightToLeft")));
			this.LabelMoveRegion.Size = ((System.Drawing.Size)(resources.GetObject("LabelMoveRegion.Size")));
			this.LabelMoveRegion.TabIndex = ((int)(resources.GetObject("LabelMoveRegion.TabIndex")));
			this.LabelMoveRegion.Text = resources.GetString("LabelMoveRegion.Text");
			this.LabelMoveRegion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMoveRegion.TextAlign")));
			this.LabelMoveRegion.Visible = ((bool)(resources.GetObject("LabelMoveRegion.Visible")));
			//
			//ComboBoxPanningStyle
			//
			this.ComboBoxPanningStyle.AccessibleDescription = ((string)(resources.GetObject("ComboBoxPanningStyle.AccessibleDescription")));
			this.ComboBoxPanningStyle.AccessibleName = ((string)(resources.GetObject("ComboBoxPanningStyle.AccessibleName")));
			this.ComboBoxPanningStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxPanningStyle.Anchor")));
			this.ComboBoxPanningStyle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxPanningStyle.BackgroundImage")));
			this.ComboBoxPanningStyle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxPanningStyle.Dock")));
			this.ComboBoxPanningStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxPanningStyle.Enabled = ((bool)(resources.GetObject("ComboBoxPanningStyle.Enabled")));
			this.ComboBoxPanningStyle.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxPanningStyle.Font")));
			this.ComboBoxPanningStyle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxPanningStyle.ImeMode")));
			this.ComboBoxPanningStyle.IntegralHeight = ((bool)(resources.GetObject("ComboBoxPanningStyle.IntegralHeight")));
			this.ComboBoxPanningStyle.ItemHeight = ((int)(resources.GetObject("ComboBoxPanningStyle.ItemHeight")));
			this.ComboBoxPanningStyle.Items.AddRange(new object[] {
          resources.GetString("ComboBoxPanningStyle.Items.Items"),
          resources.GetString("ComboBoxPanningStyle.Items.Items1")});
			this.ComboBoxPanningStyle.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxPanningStyle.Location")));
			this.ComboBoxPanningStyle.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxPanningStyle.MaxDropDownItems")));
			this.ComboBoxPanningStyle.MaxLength = ((int)(resources.GetObject("ComboBoxPanningStyle.MaxLength")));
			this.ComboBoxPanningStyle.Name = "ComboBoxPanningStyle";
			this.ComboBoxPanningStyle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxPanningStyle.RightToLeft")));
			this.ComboBoxPanningStyle.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxPanningStyle.Size")));
			this.ComboBoxPanningStyle.TabIndex = ((int)(resources.GetObject("ComboBoxPanningStyle.TabIndex")));
			this.ComboBoxPanningStyle.Text = resources.GetString("ComboBoxPanningStyle.Text");
			this.ComboBoxPanningStyle.Visible = ((bool)(resources.GetObject("ComboBoxPanningStyle.Visible")));
			this.ComboBoxPanningStyle.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPanningStyle_SelectedIndexChanged);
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
			//this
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
          this.ImageLinkHotKeys,
          this.ImageLinkBack,
          this.GroupBoxZoomFactors,
          this.LabelMoveRegion,
          this.ComboBoxPanningStyle});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelPixelTouch";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelPixelTouch_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelPixelTouch_Load);
			this.GroupBoxZoomFactors.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IPowerDeskPage Members
		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.Zoom.PixelTouch");
			}
		}

		/// <summary>
		/// The first call reads the image from the executing assembly's resources. Later calls
		/// return the same instance.
		/// </summary>
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(
						Assembly.GetExecutingAssembly(), "Zoom Settings.png");
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelPixelTouch.Description.Default");
			}
		}


		/// <summary>
		/// Subscribes only when a feature object exists and no subscription is active. This page
		/// also calls it from InitialDevice after fetching a new feature object.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if (!mEventsRegistred && mPixelTouch != null)
			{
				mPixelTouch.PixelTouchChanged += new FeatureChangeHandler(PixelTouchChanged);
				mEventsRegistred = true;
			}
		}

		/// <summary>
		/// Removing with a fresh delegate works because delegate equality compares target and
		/// method, so the one added in RegisterEventsWhenBecomeVisible is found.
		/// </summary>
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred && mPixelTouch != null)
			{
				mPixelTouch.PixelTouchChanged -= new FeatureChangeHandler(PixelTouchChanged);
				mEventsRegistred = false;
			}
		}
		#endregion

		#region IPageDeviceSpecific Members

		// PROPERTIES IPageDeviceSpecific.InitialDevice
		/// <summary>Sets or returns the initial <see cref="IAttachedOutput"/> that
		/// the <see cref="PanelPixelTouch"/> will get its informations from.</summary>
		object IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mSourceOutput;
			}
			set
			{
				// Keeps the previous output so a change of output can be detected below.
				IAttachedOutput mOldSourceOutput = mSourceOutput;
				mSourceOutput = value as IAttachedOutput;
				// A null value, a non-IAttachedOutput value or an output rejected by IsOutputValid
				// throws ArgumentException before any subscription changes.
				if (mSourceOutput == null || !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput))
				{
					throw (new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice"));
				}
				bool mChange = false;
				// On the first assignment the old value is null, and Equals treats that as
				// unequal, so the first output always counts as a change. Assigning the same
				// output again does nothing.
				if (!(mSourceOutput.Equals(mOldSourceOutput)))
				{
					mChange = true;
				}

				if (mChange)
				{
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					mPixelTouchSupported = Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput);
					if (mPixelTouchSupported)
					{
						// Fetches the feature instance for the new output and subscribes to its
						// changes.
						mPixelTouch = Matrox.PowerDesk.Features.PixelTouchSingleton.GetInstance(mSourceOutput);
						((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
					}

					// A hidden page is filled later by PanelPixelTouch_VisibleChanged instead.
					if (this.Visible)
					{
						InitAllControls();
						UpdateAllControls();
					}
				}
			}
		}

		// METHODS IPageDeviceSpecific.Refresh
		/// <summary>Ask the user control to refresh its information.</summary>
		void IPageDeviceSpecific.Refresh()
		{
			//Nothing in the moment
		}


		// METHODS IPageDeviceSpecific.Validate
		/// <summary>Ask the user control to validate its information.</summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Builds details as a header formatted with the page title, plus one line per failing
			// cause. The feature is checked only when the device is valid. For example, a valid
			// device with an unsupported feature gives the header, then "\r\n", then the
			// feature-invalid text, and returns false.
			bool supportValid = true;
			bool deviceValid = true;
			bool featureValid = true;
			details = "";

			//valid device
			if (!mSourceOutput.Valid)
			{
				supportValid = deviceValid = false;
			}
			//valid feature
			if (mSourceOutput.Valid && !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput))
			{
				supportValid = featureValid = false;
			}


			if (!supportValid)
			{
				string SourceDetails = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(SourceDetails, ((IPowerDeskPage)this).TitleText);
			}
			if (!deviceValid)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			if (!featureValid)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}

			return supportValid;
		}
		#endregion

		#region Private void PanelPixelTouch_Load(object sender, System.EventArgs e)
		/// <summary>Add this control to the <see cref="ControlDescriptionManager"/>.</summary>
		private void PanelPixelTouch_Load(object sender, System.EventArgs e)
		{
			// DESCRIPTION MANAGER
			// Get the description manager of the FormControlPanel
			FormControlPanel panel = (FormControlPanel)this.TopLevelControl;
			// The cast requires the page to be hosted in a FormControlPanel; any other top-level
			// control throws InvalidCastException.
			mDescManager = panel.ControlDescriptionManager;

			//Strings
			string mzoomX2Description = StaticManagers.StringManager.GetString("PixelTouchPanel.Description.ZoomX2");
			string mzoomX4Description = StaticManagers.StringManager.GetString("PixelTouchPanel.Description.ZoomX4");
			string mzoomX1Description = StaticManagers.StringManager.GetString("PixelTouchPanel.Description.ZoomX1");
			string mpanningStyleDescription = StaticManagers.StringManager.GetString("PixelTouchPanel.Description.PanningStyle");
			string mcustomBackDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			string mhotkeysDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");

			//Add in the manager
			mDescManager.AddControl(RadioButtonZoomX2, mzoomX2Description);
			mDescManager.AddControl(RadioButtonZoomX4, mzoomX4Description);
			mDescManager.AddControl(RadioButtonZoomX1, mzoomX1Description);

			// The label and the combo box share one description, so hovering either one shows the
			// panning text.
			mDescManager.AddControl(LabelMoveRegion, mpanningStyleDescription);
			mDescManager.AddControl(ComboBoxPanningStyle, mpanningStyleDescription);

			mDescManager.AddControl(ImageLinkBack, mcustomBackDescription);
			mDescManager.AddControl(ImageLinkHotKeys, mhotkeysDescription);
		}
		#endregion

		#region Initialize and update of the controls

		#region Private void PanelPixelTouch_VisibleChanged(object sender, System.EventArgs e)
		/// <summary>
		/// Capabilities, then values, are re-read every time the page is shown, because they may
		/// have changed while it was hidden. Hiding the page does nothing here.
		/// </summary>
		private void PanelPixelTouch_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				InitAllControls();
				UpdateAllControls();
			}
		}
		#endregion

		#region Private void InitAllControls()
		/// <summary>
		/// Must run before UpdateAllControls, which relies on mPanningSupported being set here.
		/// Zoom capability is queried through the ZoomOut attribute.
		/// </summary>
		private void InitAllControls()
		{
			mInternalUpdate = true;

			try
			{
				//Check if a hotkeys manager exists
				Type[] mTypes = PluginFinder.GetTypesByInterface(
					PowerDeskPlugins.Plugins, typeof(IHotkeysManager));
				// The hotkeys link appears only if some loaded plugin implements IHotkeysManager.
				ImageLinkHotKeys.Visible = (mTypes.Length != 0);


				if (mPixelTouchSupported)
				{
					mPanningSupported = mPixelTouch.IsSupported(PixelTouchAttribute.Panning);
					mZoomFactorSupported = mPixelTouch.IsSupported(PixelTouchAttribute.ZoomOut);
					mPanningAdjustable = mPixelTouch.IsAdjustable(PixelTouchAttribute.Panning);
					mZoomFactorAdjustable = mPixelTouch.IsAdjustable(PixelTouchAttribute.ZoomOut);
				}

				// Visibility requires both feature support and attribute support. Enabled state,
				// set below, depends only on adjustability.
				RadioButtonZoomX1.Visible = mPixelTouchSupported && mZoomFactorSupported;
				RadioButtonZoomX2.Visible = mPixelTouchSupported && mZoomFactorSupported;
				RadioButtonZoomX4.Visible = mPixelTouchSupported && mZoomFactorSupported;
				GroupBoxZoomFactors.Visible = mPixelTouchSupported && mZoomFactorSupported;
				ComboBoxPanningStyle.Visible = mPixelTouchSupported && mPanningSupported;
				LabelMoveRegion.Visible = mPixelTouchSupported && mPanningSupported;


				RadioButtonZoomX1.Enabled = mZoomFactorAdjustable;
				RadioButtonZoomX2.Enabled = mZoomFactorAdjustable;
				RadioButtonZoomX4.Enabled = mZoomFactorAdjustable;
				GroupBoxZoomFactors.Enabled = mZoomFactorAdjustable;
				ComboBoxPanningStyle.Enabled = mPanningAdjustable;
				LabelMoveRegion.Enabled = mPanningAdjustable;

			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);

				if (mSourceOutput != null && !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput))
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			mInternalUpdate = false;
		}
		#endregion

		#region Private void UpdateAllControls()
		/// <summary>
		/// An inactive feature is shown as X1, and so is any zoom value other than x2 or x4. Focus
		/// moves to the radio button that ends up checked.
		/// </summary>
		private void UpdateAllControls()
		{
			mInternalUpdate = true;

			try
			{
				if (mPixelTouchSupported)
				{
					// ZOOM FACTOR
					if (mPixelTouch.Active)
					{
						switch (mPixelTouch.CurrentZoom)
						{
							case PixelTouchZoomFactor.x2:
								RadioButtonZoomX2.Checked = true;
								RadioButtonZoomX2.Focus();
								break;
							case PixelTouchZoomFactor.x4:
								RadioButtonZoomX4.Checked = true;
								RadioButtonZoomX4.Focus();
								break;
							case PixelTouchZoomFactor.x1:
							default:
								RadioButtonZoomX1.Checked = true;
								RadioButtonZoomX1.Focus();
								break;
						}
					}
					else
					{
						RadioButtonZoomX1.Checked = true;
						RadioButtonZoomX1.Focus();
					}

					// PANNING
					if (mPanningSupported)
					{
						// Index 0 means Linear and index 1 means Normal, matching the order of the
						// two items added in InitializeComponent. Any other style clears the
						// selection with -1.
						switch(mPixelTouch.PanningStyle)
						{
							case PixelTouchPanningStyle.Linear:
								ComboBoxPanningStyle.SelectedIndex = 0;
								break;
							case PixelTouchPanningStyle.Normal:
								ComboBoxPanningStyle.SelectedIndex = 1;
								break;
							default:
								ComboBoxPanningStyle.SelectedIndex = -1;
								break;
						}
					}
				}
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);

				if (mSourceOutput != null && !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput))
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			mInternalUpdate = false;
		}

		#endregion

		/// <summary>
		/// Asks the hosting FormControlPanel to show the previous sub-panel. Both the Back link and
		/// the error paths leave the page this way.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel panel = (FormControlPanel)this.TopLevelControl;
			panel.ShowPreviousSubPanel();
		}

		#endregion

		#region Events

		/// <summary>
		/// Notifications whose sender is this page are ignored. Changes are tested as bit flags, so
		/// a mask containing Adjustability or Supported alongside other bits still closes the page;
		/// any other change only re-reads the controls.
		/// </summary>
		private void PixelTouchChanged(object sender, FeatureChanges changes)
		{
			try
			{
				if (sender != this)
				{
					if ((changes & FeatureChanges.Adjustability) == FeatureChanges.Adjustability ||
						(changes & FeatureChanges.Supported) == FeatureChanges.Supported)
					{
						ClosePanel();
					}
					else
					{
						InitAllControls();
						UpdateAllControls();
					}
				}
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
			}
		}

		#region Private void RadioButtonZoom_CheckedChanged(object sender, EventArgs e)
		/// <summary>
		/// Unchecking a radio button also raises CheckedChanged, so the button that loses its check
		/// returns early. Only the newly checked one applies. For example, going from X2 to X4
		/// first reaches X2 with Checked false, which returns, then X4 with Checked true, which
		/// sets CurrentZoom to x4.
		/// </summary>
		private void RadioButtonZoom_CheckedChanged(object sender, System.EventArgs e)
		{
			//Avoid problem with the designer
			if (mInternalUpdate || !mPixelTouchSupported)
				return;

			//Apply only with check..
			if (sender is RadioButton)
			{
				RadioButton rbutton = (RadioButton)sender;
				if (rbutton.Checked == false)
					return;
			}

			try
			{
				// X1 is applied by deactivating the feature, not by setting a zoom factor. X2 and
				// X4 set the factor first and then activate the feature if it is inactive.
				if (RadioButtonZoomX1.Checked)
				{
					if (mPixelTouch.Active)
						mPixelTouch.Active = false;
				}
				else if (RadioButtonZoomX2.Checked)
				{
					mPixelTouch.CurrentZoom = PixelTouchZoomFactor.x2;
					if (!mPixelTouch.Active)
						mPixelTouch.Active = true;
				}
				else if (RadioButtonZoomX4.Checked)
				{
					mPixelTouch.CurrentZoom = PixelTouchZoomFactor.x4;
					if (!mPixelTouch.Active)
						mPixelTouch.Active = true;
				}

				// When PromptAndApply returns false, adjustability is queried again. If zoom can
				// no longer be adjusted, the user is warned and taken back to the previous
				// sub-panel.
				if (!Matrox.PowerDesk.Applier.PromptAndApply(this, (IApplicable)mPixelTouch))
				{
					mZoomFactorAdjustable = mPixelTouch.IsAdjustable(PixelTouchAttribute.ZoomOut);
					if (!(mZoomFactorAdjustable))
					{
						MessageBoxEx.ShowOwned(
							this,
							StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
							StaticManagers.StringManager.GetString("Message.Caption.Warning"),
							MessageBoxExButtons.OK,
							MessageBoxIcon.Warning);

						ClosePanel();
					}
				}

				// Re-reads the feature so the controls show the state that actually resulted from
				// the apply.
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);

				// Adjustability is re-queried here so that a feature which stopped being
				// adjustable also gets the warning and leaves the page.
				mZoomFactorAdjustable = mPixelTouch.IsAdjustable(PixelTouchAttribute.ZoomOut);

				if (!mZoomFactorAdjustable ||
					(mSourceOutput != null && !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput)))
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region Private void ComboBoxPanningStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		private void ComboBoxPanningStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Avoid problem with the designer
			if (mInternalUpdate || !mPanningSupported)
				return;

			try
			{
				// Index 0 selects Linear. Index 1 and any other index, including -1, select
				// Normal.
				switch (ComboBoxPanningStyle.SelectedIndex)
				{
					case 0:
						mPixelTouch.PanningStyle = PixelTouchPanningStyle.Linear;
						break;
					case 1:
					default:
						mPixelTouch.PanningStyle = PixelTouchPanningStyle.Normal;
						break;
				}
				// The apply result is not inspected here. UpdateAllControls re-reads the style
				// that is actually set.
				Matrox.PowerDesk.Applier.PromptAndApply(this, (IApplicable)mPixelTouch);
				
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				Matrox.PowerDesk.Log.WriteException(ex);

				if (mSourceOutput != null && !Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSourceOutput))
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region Private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		/// <summary>Launch the hotkeys panel.</summary>
		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			IHotkeysPlugIn pixelTouchHotkeys = null;
			// Picks the hotkeys plugin from the assembly whose full name starts with the literal.
			// The trailing comma limits the match to that exact simple name, so an assembly whose
			// simple name only begins with the same text is not picked.
			Type[] pixelTouchPlugInTypes = PluginFinder.GetTypesByInterface(
				PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
			foreach (Type t in pixelTouchPlugInTypes)
			{
				if (t.Assembly.FullName.StartsWith("Matrox.PowerDesk.PixelTouch,"))
				{
					pixelTouchHotkeys = (IHotkeysPlugIn)PluginInstances.GetPlugin(t);
					break;
				}
			}

			Type[] mHotkeysManager = PluginFinder.GetTypesByInterface(
				PowerDeskPlugins.Plugins, typeof(IHotkeysManager));
			// Without both a manager and an assigner plugin the click does nothing. When several
			// exist, the first of each is used.
			if (mHotkeysManager.Length == 0)
				return;

			IHotkeysManager manager = (IHotkeysManager)PluginInstances.GetPlugin(mHotkeysManager[0]);

			Type[] typesAssigner = PluginFinder.GetTypesByInterface(
				PowerDeskPlugins.Plugins, typeof(IHotkeysAssigner));
			if (typesAssigner.Length == 0)
				return;

			IHotkeysAssigner assigner = (IHotkeysAssigner)PluginInstances.GetPlugin(typesAssigner[0]);
			FormHotkeys hotkeysPanel;

			// When the matching plugin is found, its caption is passed to the form; otherwise the
			// two-argument constructor is used.
			if (pixelTouchHotkeys != null)
				hotkeysPanel = new FormHotkeys(manager, assigner, pixelTouchHotkeys.Caption);
			else
				hotkeysPanel = new FormHotkeys(manager, assigner);

			// Shown modally, owned by the hosting form. ShowDialog does not dispose the form, so
			// it is disposed explicitly afterwards.
			hotkeysPanel.ShowDialog((Form)this.TopLevelControl);
			hotkeysPanel.Dispose();
		}
		#endregion

		#region Private void ImageLinkBack_Click(object sender, System.EventArgs e)
		/// <summary>Return to the previous panel.</summary>
		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}
		#endregion

		#endregion

	}
}
