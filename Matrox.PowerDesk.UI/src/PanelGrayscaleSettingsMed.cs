/*
 * Lets the user pick, for each display of the current adapter, between color output, an 8-bit gray
 * palette with one of three palette modes, or 10-bit gray, and writes those choices to the display
 * settings. Two hashtables keyed by display each hold a snapshot of the four control values: the
 * cache holds what the user has set, and the last-applied table holds the baseline it is compared
 * against. Each control change rewrites the selected display's cache entry and rechecks whether
 * any selectable display differs from its baseline, which turns Apply on or off. Showing the page
 * reloads the controls from the display settings, and hiding it empties both tables. ApplySettings
 * writes only the newly chosen options and passes every settings object it touched to a single
 * confirmation prompt.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Settings page hosted by FormControlPanel, which it reaches through TopLevelControl to get
    /// descriptions and to close. The host first sets InitialDevice, then calls
    /// ConfigureDeviceView, then sets SelectedDevice; the refresh logic depends on mAdapter,
    /// mSelectableItems and mSelectedDisplay being set in that order.
    /// </summary>
    public class PanelGrayscaleSettingsMed: UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
    {
        /// <summary>
        /// Snapshot of the page's four inputs for one display. The same type is used both for the
        /// pending edit and for the last-applied baseline, so the two can be compared field by
        /// field.
        /// </summary>
        private class ControlStateByDevice
        {
            public bool radioButtonColorsChecked;
            public bool radioButton8BitsChecked;
            public bool radioButton10BitsChecked;
            /// <summary>
            /// Index into the three palette mode items: 0 Image, 1 FlickerFilterAverage, 2
            /// FlickerFilterMax. It may be -1 if nothing was selected when the snapshot was taken.
            /// </summary>
            public int comboBoxGrayPaletteModesIndex;
        }
		private Panel PanelTasks;
		private ImageLink ImageLinkOK;
		private ImageLink ImageLinkCancel;
		private ImageLink ImageLinkApply;
		private Panel PanelAvailableModes;
		private RadioButton RadioButton10Bits;
		private ComboBox ComboBoxGrayPaletteModes;
		private RadioButton RadioButton8Bits;
		private RadioButton RadioButtonColors;
		private Panel PanelPaletteModes;

		/// <summary>
		/// Wrapped adapter set through InitialDevice. Its displays are the only ones the page lets
		/// the user select.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// Display whose settings the controls show right now. It is the key used for every cache
		/// and baseline read or write done from the controls.
		/// </summary>
		private IPowerDeskCompatibleDisplay mSelectedDisplay = null;
		/// <summary>
		/// Copy of the selectable displays from the last ConfigureDeviceView call.
		/// UpdateApplyButton and ApplySettings walk it to compare or apply every display, not only
		/// the one selected.
		/// </summary>
		private ArrayList mSelectableItems = null;

        /// <summary>
        /// Per-display pending state, keyed by IPowerDeskCompatibleDisplay and holding
        /// ControlStateByDevice values. An entry exists once a display has been shown while the
        /// page was visible.
        /// </summary>
        private Hashtable mCachedControlsStatus       = new Hashtable();
        /// <summary>
        /// Per-display baseline that the cache is compared against. An entry is added only when
        /// missing, so revisiting a display keeps its earlier baseline.
        /// </summary>
        private Hashtable mLastAppliedControlsStatus  = new Hashtable();
        /// <summary>
        /// Set while the code itself changes control values, so that the CheckedChanged and
        /// SelectedIndexChanged handlers do not treat those changes as user edits and overwrite the
        /// cache in the middle of a reload.
        /// </summary>
        private bool      mInternalUpdate             = false;
        /// <summary>
        /// Loaded lazily by DefaultImage and then reused.
        /// </summary>
        private Image     mDefaultImage               = null;
        /// <summary>
        /// Taken from the host form in UpdateItemsTextAndDescriptions. Maps each control to the
        /// sidebar text shown for it.
        /// </summary>
        private ControlDescriptionManager mDescManager = null;

        public PanelGrayscaleSettingsMed()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Besides the usual component cleanup, calls the page's own unregister hook so that
        /// disposal and hiding release the same things.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
				{
                    components.Dispose();
                }
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private Container components = null;

        /// <summary>
        /// Designer layout, with most properties read from the class's resources. It also wires the
        /// three radio buttons to one shared CheckedChanged handler, the combo box and the three
        /// links to their handlers, and VisibleChanged to the reload logic.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelGrayscaleSettingsMed));
            this.PanelTasks = new System.Windows.Forms.Panel();
            this.PanelAvailableModes = new System.Windows.Forms.Panel();
            this.PanelPaletteModes = new System.Windows.Forms.Panel();
            this.ComboBoxGrayPaletteModes = new System.Windows.Forms.ComboBox();
            this.RadioButton8Bits = new System.Windows.Forms.RadioButton();
            this.RadioButton10Bits = new System.Windows.Forms.RadioButton();
            this.RadioButtonColors = new System.Windows.Forms.RadioButton();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkApply = new SolleNix.ImageLink();
            this.PanelTasks.SuspendLayout();
            this.PanelAvailableModes.SuspendLayout();
            this.PanelPaletteModes.SuspendLayout();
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
                                                                                     this.PanelAvailableModes});
            this.PanelTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTasks.Dock")));
            this.PanelTasks.Enabled = ((bool)(resources.GetObject("PanelTasks.Enabled")));
            this.PanelTasks.Font = ((System.Drawing.Font)(resources.GetObject("PanelTasks.Font")));
            this.PanelTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTasks.ImeMode")));
            this.PanelTasks.Location = ((System.Drawing.Point)(resources.GetObject("PanelTasks.Location")));
            this.PanelTasks.Name = "PanelTasks";
            this.PanelTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTasks.RightToLeft")));
            this.PanelTasks.Size = ((System.Drawing.Size)(resources.GetObject("PanelTasks.Size")));
            this.PanelTasks.TabIndex = ((int)(resources.GetObject("PanelTasks.TabIndex")));
            this.PanelTasks.Text = resources.GetString("PanelTasks.Text");
            this.PanelTasks.Visible = ((bool)(resources.GetObject("PanelTasks.Visible")));
            // 
            // PanelAvailableModes
            // 
            this.PanelAvailableModes.AccessibleDescription = ((string)(resources.GetObject("PanelAvailableModes.AccessibleDescription")));
            this.PanelAvailableModes.AccessibleName = ((string)(resources.GetObject("PanelAvailableModes.AccessibleName")));
            this.PanelAvailableModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAvailableModes.Anchor")));
            this.PanelAvailableModes.AutoScroll = ((bool)(resources.GetObject("PanelAvailableModes.AutoScroll")));
            this.PanelAvailableModes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAvailableModes.AutoScrollMargin")));
            this.PanelAvailableModes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAvailableModes.AutoScrollMinSize")));
            this.PanelAvailableModes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.PanelAvailableModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAvailableModes.BackgroundImage")));
            this.PanelAvailableModes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.PanelPaletteModes,
                                                                                              this.RadioButton8Bits,
                                                                                              this.RadioButton10Bits,
                                                                                              this.RadioButtonColors});
            this.PanelAvailableModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAvailableModes.Dock")));
            this.PanelAvailableModes.Enabled = ((bool)(resources.GetObject("PanelAvailableModes.Enabled")));
            this.PanelAvailableModes.Font = ((System.Drawing.Font)(resources.GetObject("PanelAvailableModes.Font")));
            this.PanelAvailableModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAvailableModes.ImeMode")));
            this.PanelAvailableModes.Location = ((System.Drawing.Point)(resources.GetObject("PanelAvailableModes.Location")));
            this.PanelAvailableModes.Name = "PanelAvailableModes";
            this.PanelAvailableModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAvailableModes.RightToLeft")));
            this.PanelAvailableModes.Size = ((System.Drawing.Size)(resources.GetObject("PanelAvailableModes.Size")));
            this.PanelAvailableModes.TabIndex = ((int)(resources.GetObject("PanelAvailableModes.TabIndex")));
            this.PanelAvailableModes.Text = resources.GetString("PanelAvailableModes.Text");
            this.PanelAvailableModes.Visible = ((bool)(resources.GetObject("PanelAvailableModes.Visible")));
            // 
            // PanelPaletteModes
            // 
            this.PanelPaletteModes.AccessibleDescription = ((string)(resources.GetObject("PanelPaletteModes.AccessibleDescription")));
            this.PanelPaletteModes.AccessibleName = ((string)(resources.GetObject("PanelPaletteModes.AccessibleName")));
            this.PanelPaletteModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelPaletteModes.Anchor")));
            this.PanelPaletteModes.AutoScroll = ((bool)(resources.GetObject("PanelPaletteModes.AutoScroll")));
            this.PanelPaletteModes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelPaletteModes.AutoScrollMargin")));
            this.PanelPaletteModes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelPaletteModes.AutoScrollMinSize")));
            this.PanelPaletteModes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.PanelPaletteModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelPaletteModes.BackgroundImage")));
            this.PanelPaletteModes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.ComboBoxGrayPaletteModes});
            this.PanelPaletteModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelPaletteModes.Dock")));
            this.PanelPaletteModes.Enabled = ((bool)(resources.GetObject("PanelPaletteModes.Enabled")));
            this.PanelPaletteModes.Font = ((System.Drawing.Font)(resources.GetObject("PanelPaletteModes.Font")));
            this.PanelPaletteModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelPaletteModes.ImeMode")));
            this.PanelPaletteModes.Location = ((System.Drawing.Point)(resources.GetObject("PanelPaletteModes.Location")));
            this.PanelPaletteModes.Name = "PanelPaletteModes";
            this.PanelPaletteModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelPaletteModes.RightToLeft")));
            this.PanelPaletteModes.Size = ((System.Drawing.Size)(resources.GetObject("PanelPaletteModes.Size")));
            this.PanelPaletteModes.TabIndex = ((int)(resources.GetObject("PanelPaletteModes.TabIndex")));
            this.PanelPaletteModes.TabStop = true;
            this.PanelPaletteModes.Text = resources.GetString("PanelPaletteModes.Text");
            this.PanelPaletteModes.Visible = ((bool)(resources.GetObject("PanelPaletteModes.Visible")));
            // 
            // ComboBoxGrayPaletteModes
            // 
            this.ComboBoxGrayPaletteModes.AccessibleDescription = ((string)(resources.GetObject("ComboBoxGrayPaletteModes.AccessibleDescription")));
            this.ComboBoxGrayPaletteModes.AccessibleName = ((string)(resources.GetObject("ComboBoxGrayPaletteModes.AccessibleName")));
            this.ComboBoxGrayPaletteModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxGrayPaletteModes.Anchor")));
            this.ComboBoxGrayPaletteModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxGrayPaletteModes.BackgroundImage")));
            this.ComboBoxGrayPaletteModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxGrayPaletteModes.Dock")));
            this.ComboBoxGrayPaletteModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxGrayPaletteModes.Enabled = ((bool)(resources.GetObject("ComboBoxGrayPaletteModes.Enabled")));
            this.ComboBoxGrayPaletteModes.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxGrayPaletteModes.Font")));
            this.ComboBoxGrayPaletteModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxGrayPaletteModes.ImeMode")));
            this.ComboBoxGrayPaletteModes.IntegralHeight = ((bool)(resources.GetObject("ComboBoxGrayPaletteModes.IntegralHeight")));
            this.ComboBoxGrayPaletteModes.ItemHeight = ((int)(resources.GetObject("ComboBoxGrayPaletteModes.ItemHeight")));
            this.ComboBoxGrayPaletteModes.Items.AddRange(new object[] {
                                                                          resources.GetString("ComboBoxGrayPaletteModes.Items.Items"),
                                                                          resources.GetString("ComboBoxGrayPaletteModes.Items.Items1"),
                                                                          resources.GetString("ComboBoxGrayPaletteModes.Items.Items2")});
            this.ComboBoxGrayPaletteModes.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxGrayPaletteModes.Location")));
            this.ComboBoxGrayPaletteModes.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxGrayPaletteModes.MaxDropDownItems")));
            this.ComboBoxGrayPaletteModes.MaxLength = ((int)(resources.GetObject("ComboBoxGrayPaletteModes.MaxLength")));
            this.ComboBoxGrayPaletteModes.Name = "ComboBoxGrayPaletteModes";
            this.ComboBoxGrayPaletteModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxGrayPaletteModes.RightToLeft")));
            this.ComboBoxGrayPaletteModes.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxGrayPaletteModes.Size")));
            this.ComboBoxGrayPaletteModes.TabIndex = ((int)(resources.GetObject("ComboBoxGrayPaletteModes.TabIndex")));
            this.ComboBoxGrayPaletteModes.Text = resources.GetString("ComboBoxGrayPaletteModes.Text");
            this.ComboBoxGrayPaletteModes.Visible = ((bool)(resources.GetObject("ComboBoxGrayPaletteModes.Visible")));
            this.ComboBoxGrayPaletteModes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxGrayPaletteModes_SelectedIndexChanged);
            // 
            // RadioButton8Bits
            // 
            this.RadioButton8Bits.AccessibleDescription = ((string)(resources.GetObject("RadioButton8Bits.AccessibleDescription")));
            this.RadioButton8Bits.AccessibleName = ((string)(resources.GetObject("RadioButton8Bits.AccessibleName")));
            this.RadioButton8Bits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButton8Bits.Anchor")));
            this.RadioButton8Bits.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButton8Bits.Appearance")));
            this.RadioButton8Bits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButton8Bits.BackgroundImage")));
            this.RadioButton8Bits.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton8Bits.CheckAlign")));
            this.RadioButton8Bits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButton8Bits.Dock")));
            this.RadioButton8Bits.Enabled = ((bool)(resources.GetObject("RadioButton8Bits.Enabled")));
            this.RadioButton8Bits.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButton8Bits.FlatStyle")));
            this.RadioButton8Bits.Font = ((System.Drawing.Font)(resources.GetObject("RadioButton8Bits.Font")));
            this.RadioButton8Bits.Image = ((System.Drawing.Image)(resources.GetObject("RadioButton8Bits.Image")));
            this.RadioButton8Bits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton8Bits.ImageAlign")));
            this.RadioButton8Bits.ImageIndex = ((int)(resources.GetObject("RadioButton8Bits.ImageIndex")));
            this.RadioButton8Bits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButton8Bits.ImeMode")));
            this.RadioButton8Bits.Location = ((System.Drawing.Point)(resources.GetObject("RadioButton8Bits.Location")));
            this.RadioButton8Bits.Name = "RadioButton8Bits";
            this.RadioButton8Bits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButton8Bits.RightToLeft")));
            this.RadioButton8Bits.Size = ((System.Drawing.Size)(resources.GetObject("RadioButton8Bits.Size")));
            this.RadioButton8Bits.TabIndex = ((int)(resources.GetObject("RadioButton8Bits.TabIndex")));
            this.RadioButton8Bits.Text = resources.GetString("RadioButton8Bits.Text");
            this.RadioButton8Bits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton8Bits.TextAlign")));
            this.RadioButton8Bits.Visible = ((bool)(resources.GetObject("RadioButton8Bits.Visible")));
            this.RadioButton8Bits.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // RadioButton10Bits
            // 
            this.RadioButton10Bits.AccessibleDescription = ((string)(resources.GetObject("RadioButton10Bits.AccessibleDescription")));
            this.RadioButton10Bits.AccessibleName = ((string)(resources.GetObject("RadioButton10Bits.AccessibleName")));
            this.RadioButton10Bits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButton10Bits.Anchor")));
            this.RadioButton10Bits.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButton10Bits.Appearance")));
            this.RadioButton10Bits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButton10Bits.BackgroundImage")));
            this.RadioButton10Bits.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton10Bits.CheckAlign")));
            this.RadioButton10Bits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButton10Bits.Dock")));
            this.RadioButton10Bits.Enabled = ((bool)(resources.GetObject("RadioButton10Bits.Enabled")));
            this.RadioButton10Bits.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButton10Bits.FlatStyle")));
            this.RadioButton10Bits.Font = ((System.Drawing.Font)(resources.GetObject("RadioButton10Bits.Font")));
            this.RadioButton10Bits.Image = ((System.Drawing.Image)(resources.GetObject("RadioButton10Bits.Image")));
            this.RadioButton10Bits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton10Bits.ImageAlign")));
            this.RadioButton10Bits.ImageIndex = ((int)(resources.GetObject("RadioButton10Bits.ImageIndex")));
            this.RadioButton10Bits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButton10Bits.ImeMode")));
            this.RadioButton10Bits.Location = ((System.Drawing.Point)(resources.GetObject("RadioButton10Bits.Location")));
            this.RadioButton10Bits.Name = "RadioButton10Bits";
            this.RadioButton10Bits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButton10Bits.RightToLeft")));
            this.RadioButton10Bits.Size = ((System.Drawing.Size)(resources.GetObject("RadioButton10Bits.Size")));
            this.RadioButton10Bits.TabIndex = ((int)(resources.GetObject("RadioButton10Bits.TabIndex")));
            this.RadioButton10Bits.Text = resources.GetString("RadioButton10Bits.Text");
            this.RadioButton10Bits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButton10Bits.TextAlign")));
            this.RadioButton10Bits.Visible = ((bool)(resources.GetObject("RadioButton10Bits.Visible")));
            this.RadioButton10Bits.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // RadioButtonColors
            // 
            this.RadioButtonColors.AccessibleDescription = ((string)(resources.GetObject("RadioButtonColors.AccessibleDescription")));
            this.RadioButtonColors.AccessibleName = ((string)(resources.GetObject("RadioButtonColors.AccessibleName")));
            this.RadioButtonColors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonColors.Anchor")));
            this.RadioButtonColors.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonColors.Appearance")));
            this.RadioButtonColors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonColors.BackgroundImage")));
            this.RadioButtonColors.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonColors.CheckAlign")));
            this.RadioButtonColors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonColors.Dock")));
            this.RadioButtonColors.Enabled = ((bool)(resources.GetObject("RadioButtonColors.Enabled")));
            this.RadioButtonColors.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonColors.FlatStyle")));
            this.RadioButtonColors.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonColors.Font")));
            this.RadioButtonColors.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonColors.Image")));
            this.RadioButtonColors.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonColors.ImageAlign")));
            this.RadioButtonColors.ImageIndex = ((int)(resources.GetObject("RadioButtonColors.ImageIndex")));
            this.RadioButtonColors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonColors.ImeMode")));
            this.RadioButtonColors.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonColors.Location")));
            this.RadioButtonColors.Name = "RadioButtonColors";
            this.RadioButtonColors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonColors.RightToLeft")));
            this.RadioButtonColors.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonColors.Size")));
            this.RadioButtonColors.TabIndex = ((int)(resources.GetObject("RadioButtonColors.TabIndex")));
            this.RadioButtonColors.Text = resources.GetString("RadioButtonColors.Text");
            this.RadioButtonColors.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonColors.TextAlign")));
            this.RadioButtonColors.Visible = ((bool)(resources.GetObject("RadioButtonColors.Visible")));
            this.RadioButtonColors.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
            this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
            this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
            this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
            this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
            this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
            this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
            this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
            this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
            this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
            this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
            this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
            this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
            this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
            this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
            this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
            this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
            this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
            this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
            this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
            this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
            this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
            this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
            this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
            this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkApply
            // 
            this.ImageLinkApply.AccessibleDescription = ((string)(resources.GetObject("ImageLinkApply.AccessibleDescription")));
            this.ImageLinkApply.AccessibleName = ((string)(resources.GetObject("ImageLinkApply.AccessibleName")));
            this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkApply.Anchor")));
            this.ImageLinkApply.AutoScroll = ((bool)(resources.GetObject("ImageLinkApply.AutoScroll")));
            this.ImageLinkApply.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMargin")));
            this.ImageLinkApply.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMinSize")));
            this.ImageLinkApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.BackgroundImage")));
            this.ImageLinkApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkApply.Dock")));
            this.ImageLinkApply.Enabled = ((bool)(resources.GetObject("ImageLinkApply.Enabled")));
            this.ImageLinkApply.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkApply.Font")));
            this.ImageLinkApply.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.HoveringImage")));
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.Image")));
            this.ImageLinkApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkApply.ImeMode")));
            this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkApply.Location")));
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkApply.RightToLeft")));
            this.ImageLinkApply.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.Size")));
            this.ImageLinkApply.TabIndex = ((int)(resources.GetObject("ImageLinkApply.TabIndex")));
            this.ImageLinkApply.TabStop = true;
            this.ImageLinkApply.Text = resources.GetString("ImageLinkApply.Text");
            this.ImageLinkApply.Visible = ((bool)(resources.GetObject("ImageLinkApply.Visible")));
            this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
            // 
            // PanelGrayscaleSettingsMed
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
                                                                          this.ImageLinkOK,
                                                                          this.ImageLinkCancel,
                                                                          this.ImageLinkApply,
                                                                          this.PanelTasks});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelGrayscaleSettingsMed";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelGrayscaleSettings_VisibleChanged);
            this.PanelTasks.ResumeLayout(false);
            this.PanelAvailableModes.ResumeLayout(false);
            this.PanelPaletteModes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region IPowerDeskPage Members

        /// <summary>
        /// Localized page title. Validate also puts it into the invalid-page message.
        /// </summary>
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.GrayscaleSettings");
            }
        }

        /// <summary>
        /// Reads the embedded image on first access and returns the same instance after that.
        /// </summary>
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if(mDefaultImage == null) 
                {
                    mDefaultImage = SolvitraResourceReader.ReadImage(
                        Assembly.GetExecutingAssembly(), 
                        "Grayscale Settings.png"
                        );
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.Default");
            }
        }

        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            // Empty implementation
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            // Empty implementation
        }

        #endregion

        #region IPageDeviceSpecific Members

        /// <summary>
        /// The getter returns the wrapped adapter. The setter rejects anything that
        /// PowerDeskCompatibleAdapter.IsCompatible refuses, then wraps the adapter and rebuilds
        /// labels and sidebar descriptions only when the adapter differs from the previous one,
        /// because the RAD style uses different texts.
        /// </summary>
        object IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapter;
            }

            set
            {
                IAdapter adapter = value as IAdapter;

                if(!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                    throw new ArgumentException(
                        "InitialDevice", 
                        "The type of the device is not compatible with the type intended"
                        );

                IAdapter old = mAdapter;
                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                bool fullRefreshNeeded = false;
                if(!mAdapter.Equals(old))
                    fullRefreshNeeded = true;

                if(fullRefreshNeeded)
                {
                    UpdateItemsTextAndDescriptions();
                }
            }
        }

        void IPageDeviceSpecific.Refresh()
        {
            // Empty implementation
        }
        
        /// <summary>
        /// Reports whether the page can be shown for mAdapter. An invalid adapter produces the
        /// formatted page message plus the device-invalid line. A valid adapter that fails
        /// PanelShouldBeDisplayed produces the page message plus the nothing-available line. The
        /// return value follows validAdapter only, and details stays empty when it is true.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool validAdapter = true;
            bool validDevice = true;
            bool validAvailability = true;
            details = "";

            if (!mAdapter.Valid)
            {
                validAdapter = validDevice = false;
            }

            // The Valid check keeps an invalid adapter from being counted twice, so it never gets
            // both extra lines.
            if (mAdapter.Valid && !PanelShouldBeDisplayed(mAdapter))
            {
                validAdapter = validAvailability = false;
            }

            if (!validAdapter)
            {
                string fmt = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = string.Format(fmt, ((IPowerDeskPage)this).TitleText);
            }

            if (!validDevice)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            if (!validAvailability)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }

            return validAdapter;
        }

        #endregion

        #region IPageDeviceViewManager Members

        /// <summary>
        /// Every compatible adapter and display is visible, but only displays belonging to mAdapter
        /// are selectable. The earlier selection is kept if it is still selectable; otherwise the
        /// first selectable display is chosen, and none is chosen if the list is empty. Any
        /// exception returns false.
        /// </summary>
        bool IPageDeviceViewManager.ConfigureDeviceView(  
            out ArrayList visibleDeviceItems, 
            out ArrayList selectableDeviceItems, 
            out ArrayList selectedDeviceItems
            )
        {
            visibleDeviceItems = new ArrayList();
            selectableDeviceItems = new ArrayList();
            selectedDeviceItems = new ArrayList();

            try
            {
                visibleDeviceItems.AddRange(PowerDeskCompatibleAdapter.All);
                visibleDeviceItems.AddRange(PowerDeskCompatibleDisplay.All);

                foreach(IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
                {
                    if(PowerDeskCompatibleDisplay.FromDisplay(display).PowerDeskCompatibleAdapter.Equals(mAdapter))
                        selectableDeviceItems.Add(display);
                }

                if(mSelectedDisplay != null && selectableDeviceItems.Contains(mSelectedDisplay))
                {
                    selectedDeviceItems.Add(mSelectedDisplay);
                }
                else if(selectableDeviceItems.Count != 0)
                {
                    selectedDeviceItems.Add(selectableDeviceItems[0]);
                }

                // A separate copy is kept so that later changes to the list given to the caller do
                // not affect the displays this page compares and applies.
                mSelectableItems = new ArrayList(selectableDeviceItems);

                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                return false;
            }
        }

        bool IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Accepts only a compatible IAttachedDisplay and throws ArgumentException for anything
        /// else, including null. When the selection changes while the page is visible, the controls
        /// are loaded for the new display, its cache entry is written, and a baseline is added only
        /// if it has none. Existing entries for other displays are kept, so their pending edits
        /// still count toward Apply.
        /// </summary>
        object IPageDeviceViewManager.SelectedDevice
        {
            set
            {
                IAttachedDisplay display = value as IAttachedDisplay;

                if(display == null ||
                    !PowerDeskCompatibleDisplay.IsCompatible(display))
                    throw new ArgumentException(
                        "SelectedDevice",
                        "The type of the device is not compatible with the type intended"
                        );
                
                IPowerDeskCompatibleDisplay old = mSelectedDisplay;
                mSelectedDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);

                bool settingsRefreshNeeded = false;

                if(!mSelectedDisplay.Equals(old))
                    settingsRefreshNeeded = true;

                // When the page is hidden, the reload is left to the VisibleChanged handler, which
                // performs the same steps once the page is shown.
                if(settingsRefreshNeeded && base.Visible)
                {
                    UpdateAvailableOptions();
                    UpdateCacheByDevice();
                    UpdateLastAppliedSettingsByDevice(false);
                    UpdateApplyButton();
                }
            }
        }

        #endregion

        /// <summary>
        /// Decides whether the page is worth showing for an adapter. The adapter must be compatible
        /// and use the DualView or RAD UI style. At least one of its displays must then either
        /// allow the gray palette mode to be adjusted, or allow two or more of colors, 8-bit gray
        /// and 10-bit gray. For example, a display where only UseColors and UseKiloGray are
        /// adjustable reaches a count of 2 and shows the page; a display where only one of the
        /// three is adjustable does not.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            bool panelShouldBeDisplayed = false;
            IPowerDeskCompatibleAdapter compatibleAdapter = null;

            if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
            {
                compatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                if ((compatibleAdapter.UIStyle != UIStyle.DualView) && ((compatibleAdapter.UIStyle != UIStyle.RAD)))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            foreach (IPowerDeskCompatibleDisplay display in compatibleAdapter.PowerDeskCompatibleDisplays)
            {
                // The count starts at zero for each display, so options are never added up across
                // different displays.
                int adjustableSettingsCounter = 0;
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(display);
                
                // A display whose palette mode can be adjusted is enough on its own, so the other
                // checks are skipped for it.
                if (displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode))
                {
                    adjustableSettingsCounter++;
                    panelShouldBeDisplayed = true;
                    // no need to test further, break from the 'foreach' and continue;
                    break;
                }

                if (displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors))
                {
                    adjustableSettingsCounter++;
                }

                if (displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette))
                {
                    adjustableSettingsCounter++;
                }

                if (displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseKiloGray))
                {
                    adjustableSettingsCounter++;
                }

                if (adjustableSettingsCounter > 1)
                {
                    panelShouldBeDisplayed = true;
                    // no need to test further, break from the 'foreach' and continue;
                    break;
                }
            }

            return panelShouldBeDisplayed;
        }

        #region Controls update functions

        /// <summary>
        /// Requires TopLevelControl to be a FormControlPanel, because the cast would fail
        /// otherwise. With the RAD style, both gray radio labels and the 10-bit description come
        /// from the string manager. With other styles, the labels are read again from the designer
        /// resources, which puts back the designer text if a RAD adapter had replaced it earlier.
        /// </summary>
        private void UpdateItemsTextAndDescriptions()
        {
            FormControlPanel parent = ((FormControlPanel)(base.TopLevelControl));
            mDescManager = parent.ControlDescriptionManager;

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelGrayscaleSettingsMed));

            string sidebarDesc8bits;
            string sidebarDesc10bits;
            if (mAdapter.UIStyle == UIStyle.RAD)
            {
                sidebarDesc10bits = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.RADDescription.UseKiloGray");
                sidebarDesc8bits = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.UseGrayPalette");
                RadioButton10Bits.Text = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.RADTitle.UseKiloGray");
                RadioButton8Bits.Text = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.RADTitle.UseGrayPalette");
            }
            else
            {
                sidebarDesc10bits = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.UseKiloGray");
                sidebarDesc8bits = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.UseGrayPalette");
                RadioButton10Bits.Text = resources.GetString("RadioButton10Bits.Text");
                RadioButton8Bits.Text = resources.GetString("RadioButton8Bits.Text");
            }

            string sidebarDescGrayPaletteModes  = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.GrayPaletteModes");
            string sidebarDescRadioColors  = StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.UseColors");

            string sidebarDescOK     = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
            string sidebarDescCancel = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
            string sidebarDescApply  = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");

            mDescManager.AddControl(RadioButtonColors,               sidebarDescRadioColors);
            mDescManager.AddControl(RadioButton8Bits,                     sidebarDesc8bits);
            mDescManager.AddControl(ComboBoxGrayPaletteModes,   sidebarDescGrayPaletteModes);
            mDescManager.AddControl(RadioButton10Bits,                    sidebarDesc10bits);

            mDescManager.AddControl(ImageLinkOK,     sidebarDescOK);
            mDescManager.AddControl(ImageLinkCancel, sidebarDescCancel);
            mDescManager.AddControl(ImageLinkApply,  sidebarDescApply);
        }

        /// <summary>
        /// When the page is shown, the cache is cleared first so UpdateAvailableOptions reads the
        /// actual display settings instead of old edits. The new state is then both cached and used
        /// as a fresh baseline through reset=true, so Apply starts disabled. When the page is
        /// hidden, both tables are emptied and nothing pending survives.
        /// </summary>
        private void PanelGrayscaleSettings_VisibleChanged(object sender, EventArgs e)
        {
            if(this.Visible)
            {
                mCachedControlsStatus.Clear();

                UpdateAvailableOptions();
                UpdateCacheByDevice();
                UpdateLastAppliedSettingsByDevice(true);
                UpdateApplyButton();
            }
            else
            {
                mLastAppliedControlsStatus.Clear();
                mCachedControlsStatus.Clear();
            }
        }

        /// <summary>
        /// Sets each option's visibility from whether the display can adjust it, then loads the
        /// checks either from the display settings or from the display's cache entry if it has one.
        /// mInternalUpdate stays true for the whole method, including the error path, so none of
        /// these changes reach the cache. DriverStateInvalidException is only logged, while any
        /// other exception is logged and shown in a message box.
        /// </summary>
        private void UpdateAvailableOptions()
        {
            mInternalUpdate = true;
            
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = 
                    PowerDeskCompatibleDisplaySettings.FromDisplay(mSelectedDisplay);

                // Control.Visible reads back true only when every parent is visible as well, so
                // the Visible checks below are meaningful because the callers run only while the
                // page is shown.
                RadioButtonColors.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors);
                RadioButton8Bits.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette);
                PanelPaletteModes.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode);
                RadioButton10Bits.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseKiloGray);

                if (mCachedControlsStatus[mSelectedDisplay] == null)
                {
                    // There is no cache, initialize everything by reading the settings.

                    if (!RadioButtonColors.Visible && RadioButtonColors.Checked) 
                        RadioButtonColors.Checked = false;
                    if (!RadioButton8Bits.Visible && RadioButton8Bits.Checked) 
                        RadioButton8Bits.Checked = false;
                    if (!RadioButton10Bits.Visible && RadioButton10Bits.Checked) 
                        RadioButton10Bits.Checked = false;

                    if (RadioButton8Bits.Visible) 
                        RadioButton8Bits.Checked = (displaySettings.UseGrayPalette == UseGrayPalette.On);

                    if (ComboBoxGrayPaletteModes.Visible) 
                    {
                        // Maps the driver mode to the combo index: Image to 0,
                        // FlickerFilterAverage to 1, FlickerFilterMax to 2. Any other mode falls
                        // back to 0.
                        switch (displaySettings.GrayPaletteMode)
                        {
                            case GrayPaletteMode.Image:
                                ComboBoxGrayPaletteModes.SelectedIndex = 0;
                                break;
                           case GrayPaletteMode.FlickerFilterAverage:
                                ComboBoxGrayPaletteModes.SelectedIndex = 1;
                                break;
                            case GrayPaletteMode.FlickerFilterMax:
                                ComboBoxGrayPaletteModes.SelectedIndex = 2;
                                break;
                            default:
                                ComboBoxGrayPaletteModes.SelectedIndex = 0;
                                break;
                        }
                    }

                    // The three radio buttons share PanelAvailableModes, and checking one unchecks
                    // the others, so if both gray settings report On, the 10-bit button checked
                    // here wins over the 8-bit button.
                    if (RadioButton10Bits.Visible) 
                        RadioButton10Bits.Checked = (displaySettings.UseKiloGray == UseKiloGray.On);

                    // Colors is chosen only as the default when neither gray mode is on, so a
                    // display reporting no gray mode still ends up with one option checked.
                    if (RadioButtonColors.Visible && !RadioButton8Bits.Checked && !RadioButton10Bits.Checked)
                        RadioButtonColors.Checked = true;

                }
                else
                {
                    // There is a cache for this device, initialize the current state with it.
                    ControlStateByDevice cache = (ControlStateByDevice)mCachedControlsStatus[mSelectedDisplay];
                    RadioButtonColors.Checked = cache.radioButtonColorsChecked;
                    RadioButton8Bits.Checked = cache.radioButton8BitsChecked;
                    RadioButton10Bits.Checked = cache.radioButton10BitsChecked;
                    // Cached values are restored as they are, including a -1 combo index, so
                    // switching back to a display brings back its unapplied edits.
                    ComboBoxGrayPaletteModes.SelectedIndex = cache.comboBoxGrayPaletteModesIndex;
                }

                UpdatePanelPaletteModes();
            }
            #region catch
            catch(DriverStateInvalidException dsiex) 
            {
                Log.WriteException(dsiex);
            }
            catch(Exception ex) 
            {
                Log.WriteException(ex);

                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            #endregion

            mInternalUpdate = false;
        }

        /// <summary>
        /// The palette mode combo can be used only when 8-bit gray is shown, enabled and checked.
        /// For example, choosing Colors disables the combo but keeps its index.
        /// </summary>
        private void UpdatePanelPaletteModes()
        {
            PanelPaletteModes.Enabled = (RadioButton8Bits.Visible && RadioButton8Bits.Enabled && RadioButton8Bits.Checked);
        }

        /// <summary>
        /// Turns Apply on if any selectable display that has both a baseline and a cache entry
        /// differs in any of its checks. Displays without both entries are ignored. A change of
        /// palette mode counts only when 8-bit is checked in that display's cache and the 8-bit
        /// button is currently visible; for example, index 0 changed to 2 while Colors is checked
        /// leaves Apply off.
        /// </summary>
        private void UpdateApplyButton()
        {
            try
            {
                bool enableApplyButton = false;

                // Every iteration ends at the first difference found, since one difference is
                // enough to enable Apply.
                foreach (IDisplay selectableItem in mSelectableItems)
                {
                    if (PowerDeskCompatibleDisplay.IsCompatible(selectableItem))
                    {
                        IPowerDeskCompatibleDisplay display = 
                            PowerDeskCompatibleDisplay.FromDisplay(selectableItem);

                        if( (mLastAppliedControlsStatus[display] != null) 
                            && (mCachedControlsStatus[display] != null) )
                        {
                            bool lastAppliedRadioButtonColorsChecked = 
                                ((ControlStateByDevice)mLastAppliedControlsStatus[display]).radioButtonColorsChecked;
                            bool cacheRadioButtonColorsChecked = 
                                ((ControlStateByDevice)mCachedControlsStatus[display]).radioButtonColorsChecked; 

                            if (lastAppliedRadioButtonColorsChecked != cacheRadioButtonColorsChecked)
                            {
                                enableApplyButton = true;
                                break;
                            }

                            bool lastAppliedRadioButton8BitsChecked = 
                                ((ControlStateByDevice)mLastAppliedControlsStatus[display]).radioButton8BitsChecked;
                            bool cacheRadioButton8BitsChecked = 
                                ((ControlStateByDevice)mCachedControlsStatus[display]).radioButton8BitsChecked;
                            
                            if (lastAppliedRadioButton8BitsChecked != cacheRadioButton8BitsChecked)
                            {
                                enableApplyButton = true;
                                break;
                            }

                            int lastAppliedComboBoxGrayPaletteModesIndex = 
                                ((ControlStateByDevice)mLastAppliedControlsStatus[display]).comboBoxGrayPaletteModesIndex;
                            int cacheComboBoxGrayPaletteModesIndex = 
                                ((ControlStateByDevice)mCachedControlsStatus[display]).comboBoxGrayPaletteModesIndex; 
                            
                            if (lastAppliedComboBoxGrayPaletteModesIndex != cacheComboBoxGrayPaletteModesIndex 
                                && RadioButton8Bits.Visible)
                            {
                                if (cacheRadioButton8BitsChecked)
                                {
                                    enableApplyButton = true;
                                    break;
                                }
                            }

                            bool lastAppliedRadioButton10BitsChecked = 
                                ((ControlStateByDevice)mLastAppliedControlsStatus[display]).radioButton10BitsChecked;
                            bool cacheRadioButton10BitsChecked = 
                                ((ControlStateByDevice)mCachedControlsStatus[display]).radioButton10BitsChecked; 
                            
                            if (lastAppliedRadioButton10BitsChecked != cacheRadioButton10BitsChecked)
                            {
                                enableApplyButton = true;
                                break;
                            }
                        }
                    }
                }

                ImageLinkApply.Enabled = enableApplyButton;
            }
            #region catch
            catch(DriverStateInvalidException dsiex) 
            {
                Log.WriteException(dsiex);
            }
            catch(Exception ex) 
            {
                Log.WriteException(ex);

                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            #endregion        
        }

        #endregion

        #region Helpers

        /// <summary>
        /// With reset=true the table is emptied first, so only the selected display gets a new
        /// baseline and the other displays drop out of the Apply check until they are shown again.
        /// The current controls are recorded only when the display has no entry yet, so an existing
        /// baseline is never overwritten.
        /// </summary>
        private void UpdateLastAppliedSettingsByDevice(bool reset)
        {
            try
            {
                if(reset) 
                {
                    mLastAppliedControlsStatus.Clear();
                }

                if (mLastAppliedControlsStatus[mSelectedDisplay] == null)
                {
                    ControlStateByDevice controlState = new ControlStateByDevice();                    
                    controlState.radioButtonColorsChecked = RadioButtonColors.Checked;
                    controlState.radioButton8BitsChecked = RadioButton8Bits.Checked;
                    controlState.comboBoxGrayPaletteModesIndex = ComboBoxGrayPaletteModes.SelectedIndex;
                    controlState.radioButton10BitsChecked = RadioButton10Bits.Checked;

                    mLastAppliedControlsStatus[mSelectedDisplay] = controlState;
                }
            }
            #region catch
            catch(DriverStateInvalidException dsiex) 
            {
                Log.WriteException(dsiex);
            }
            catch(Exception ex) 
            {
                Log.WriteException(ex);

                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            #endregion
        }
        
        /// <summary>
        /// Builds one settings object for each selectable display that has both a baseline and a
        /// cache entry, even when nothing changed, and sets only the option that became checked to
        /// On. For example, moving a display from Colors to 10-bit sets UseKiloGray to On and
        /// leaves UseColors alone. The palette mode is written only when 8-bit is checked in the
        /// cache, its index changed, and the display can adjust it. The result is whatever the
        /// confirmation prompt returns, and false after any caught exception.
        /// </summary>
        private bool ApplySettings()
        {
            try
            {
                ArrayList settingsToApply = new ArrayList();
                foreach (IDisplay selectableItem in mSelectableItems)
                {
                    if (PowerDeskCompatibleDisplay.IsCompatible(selectableItem))
                    {
                        ControlStateByDevice lastApplied, cache;
                        bool lastAppliedRadioButtonColorsChecked, cacheRadioButtonColorsChecked;
                        bool lastAppliedRadioButton8BitsChecked, cacheRadioButton8BitsChecked;
                        int lastAppliedComboBoxGrayPaletteModesIndex, cacheComboBoxGrayPaletteModesIndex;
                        bool lastAppliedRadioButton10BitsChecked, cacheRadioButton10BitsChecked;

                        IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay(selectableItem);
                        if( (mLastAppliedControlsStatus[display] != null)
                            && (mCachedControlsStatus[display] != null) )
                        {
                            IPowerDeskCompatibleDisplaySettings displaySettings = 
                                PowerDeskCompatibleDisplaySettings.FromDisplay(display);
                            settingsToApply.Add(displaySettings);

                            lastApplied = (ControlStateByDevice)mLastAppliedControlsStatus[display];
                            cache = (ControlStateByDevice)mCachedControlsStatus[display];

                            lastAppliedRadioButtonColorsChecked = lastApplied.radioButtonColorsChecked;
                            cacheRadioButtonColorsChecked = cache.radioButtonColorsChecked;
                            // Colors and 8-bit are written only when the display reports them as
                            // adjustable, while the 10-bit branch below has no such check.
                            if (lastAppliedRadioButtonColorsChecked != cacheRadioButtonColorsChecked
                                && displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors))
                            {
                                if (cacheRadioButtonColorsChecked)
                                {
                                    displaySettings.UseColors = UseColors.On;
                                }
                            }

                            lastAppliedRadioButton8BitsChecked = lastApplied.radioButton8BitsChecked;
                            cacheRadioButton8BitsChecked = cache.radioButton8BitsChecked;
                            
                            if (lastAppliedRadioButton8BitsChecked != cacheRadioButton8BitsChecked
                                && displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette))
                            {
                                if (cacheRadioButton8BitsChecked)
                                {
                                    displaySettings.UseGrayPalette = UseGrayPalette.On;
                                }
                            }

                            if (cacheRadioButton8BitsChecked)
                            {
                                lastAppliedComboBoxGrayPaletteModesIndex = lastApplied.comboBoxGrayPaletteModesIndex;
                                cacheComboBoxGrayPaletteModesIndex = cache.comboBoxGrayPaletteModesIndex; 
                            
                                if (lastAppliedComboBoxGrayPaletteModesIndex != cacheComboBoxGrayPaletteModesIndex 
                                    && displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode))
                                {
                                    // Reverses the load-time mapping: 0 to Image, 1 to
                                    // FlickerFilterAverage, 2 to FlickerFilterMax, and anything
                                    // else, including -1, to Image.
                                    switch (cacheComboBoxGrayPaletteModesIndex)
                                    {
                                        case 0:
                                            displaySettings.GrayPaletteMode = GrayPaletteMode.Image;
                                            break;
                                        case 1:
                                            displaySettings.GrayPaletteMode = GrayPaletteMode.FlickerFilterAverage;
                                            break;
                                        case 2:
                                            displaySettings.GrayPaletteMode = GrayPaletteMode.FlickerFilterMax;
                                            break;
                                        default:
                                            displaySettings.GrayPaletteMode = GrayPaletteMode.Image;
                                            break;
                                    }
                                }
                            }
                            
                            lastAppliedRadioButton10BitsChecked = lastApplied.radioButton10BitsChecked;
                            cacheRadioButton10BitsChecked = cache.radioButton10BitsChecked; 
                            
                            if (lastAppliedRadioButton10BitsChecked != cacheRadioButton10BitsChecked)
                            {
                                if (cacheRadioButton10BitsChecked)
                                {
                                    displaySettings.UseKiloGray = UseKiloGray.On;
                                }
                            }
                        }
                    }
                }

                // All changed displays go through a single prompt. The array is typed explicitly
                // because ArrayList.ToArray would otherwise return object[].
                return Applier.PromptAndApply(
                    this, 
                    (IPowerDeskCompatibleDisplaySettings[])settingsToApply.ToArray(typeof(IPowerDeskCompatibleDisplaySettings))
                    );
            }
            #region catch
            catch(DriverStateInvalidException dsiex) 
            {
                Log.WriteException(dsiex);
            }
            catch(Exception ex) 
            {
                Log.WriteException(ex);

                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Always overwrites the selected display's entry with the current control values. It is
        /// called after every user edit and after every reload, so the cache always matches what is
        /// on screen for that display.
        /// </summary>
        private void UpdateCacheByDevice()
        {
            try
            {
                ControlStateByDevice controlState = new ControlStateByDevice();                    
                controlState.radioButtonColorsChecked = RadioButtonColors.Checked;
                controlState.radioButton8BitsChecked = RadioButton8Bits.Checked;
                controlState.comboBoxGrayPaletteModesIndex = ComboBoxGrayPaletteModes.SelectedIndex;
                controlState.radioButton10BitsChecked = RadioButton10Bits.Checked;

                mCachedControlsStatus[mSelectedDisplay] = controlState;
            }
            #region catch
            catch(DriverStateInvalidException dsiex) 
            {
                Log.WriteException(dsiex);
            }
            catch(Exception ex) 
            {
                Log.WriteException(ex);

                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            #endregion
        }

        /// <summary>
        /// Returns the host form to the sub-panel shown before this one. Assumes TopLevelControl is
        /// a FormControlPanel.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel parent = (FormControlPanel)base.TopLevelControl;
            parent.ShowPreviousSubPanel();
        }

        #endregion

        #region Events Handlers

        #region Property Change Events

        private void CheckBoxUseGrayPalette_CheckedChanged(object sender, EventArgs e)
        {
            if(!mInternalUpdate) 
            {
                UpdateCacheByDevice();
                UpdatePanelPaletteModes();
                UpdateApplyButton();
            }
        }

        /// <summary>
        /// Shared by all three radio buttons. A single click raises this event for the button being
        /// unchecked and again for the one being checked, so the cache is rewritten twice and the
        /// final write holds the finished state.
        /// </summary>
        private void RadioButtons_CheckedChanged(object sender, EventArgs e)
        {
            if(!mInternalUpdate) 
            {
                UpdateCacheByDevice();
                UpdatePanelPaletteModes();
                UpdateApplyButton();
            }
        }

        /// <summary>
        /// The palette panel's enabled state depends only on the 8-bit button, so a mode change
        /// just updates the cache and the Apply state.
        /// </summary>
        private void ComboBoxGrayPaletteModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mInternalUpdate) 
            {
                UpdateCacheByDevice();
                UpdateApplyButton();
            }
        }

        #endregion

        #region UI Events

        /// <summary>
        /// After applying, the controls are reloaded, and because the selected display already has
        /// a cache entry, they show the cached choices. On success the baseline is reset to that
        /// state, so Apply turns off. On failure or cancel the old baselines stay, so Apply stays
        /// on while the differences remain.
        /// </summary>
        private void ImageLinkApply_Click(object sender, EventArgs e)
        {
            bool succeeded = ApplySettings();
            UpdateAvailableOptions();
            UpdateCacheByDevice();
            UpdateLastAppliedSettingsByDevice(succeeded);
            UpdateApplyButton();
        }

        /// <summary>
        /// Closes the page whatever ApplySettings returns, so edits that were refused at the prompt
        /// are not kept.
        /// </summary>
        private void ImageLinkOK_Click(object sender, EventArgs e)
        {
            ApplySettings();
            ClosePanel();
        }

        /// <summary>
        /// Closes without applying. Pending edits are discarded when the page is hidden and both
        /// tables are emptied.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            ClosePanel();
        }

        #endregion

        #endregion
    }
}
