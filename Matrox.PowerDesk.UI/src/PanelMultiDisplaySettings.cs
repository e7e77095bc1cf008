/*
 * Lets the user choose a desktop usage mode for one graphics adapter, on a page hosted in the
 * control panel form. Assigning InitialDevice binds the page to an adapter. It builds the mode
 * converter, clone and settings objects, subscribes to their change events, and tags every mode
 * link with a DesktopModeData holding its mode, monitor count, images and description. When the
 * page becomes visible or the hardware reports a change, InitRadioButtons checks the monitor-count
 * button that fits the current mode. UpdateAllControls then hides the current mode's link, copies
 * it into the current-selection area, and shows only the supported links whose monitor count
 * matches the checked button. Clicking a link writes its mode back to the converter and refreshes,
 * and mInternalUpdate stops radio-button changes made during a refresh from starting another one.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.PlugIns;
using Matrox.PowerDesk.Hotkeys.PlugIns;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Summary description for PanelMultiDisplaySettings.
    /// </summary>
    internal partial class PanelMultiDisplaySettings : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Holds every mode link. UpdateSelectionControls and UpdateControlsVisibility walk its
        /// Controls and act only on children whose Tag is a DesktopModeData, so a new mode link
        /// must be added here and tagged in UpdateImagesAndDescriptions.
        /// </summary>
        private System.Windows.Forms.Panel PanelTasks;
        /// <summary>
        /// Sits outside PanelTasks and carries no DesktopModeData tag, so the refresh passes leave
        /// it alone. Clicking it closes the page through ClosePanel.
        /// </summary>
        private SolleNix.ImageLink ImageLinkBack;
        /// <summary>
        /// Tagged with SingleNoFeature and a monitor count of 1, so it is the one mode link that
        /// can show while RadioButtonOne is checked.
        /// </summary>
        private SolleNix.ImageLink ImageLinkSingleNoFeature;
        /// <summary>
        /// Tagged with SingleFeaturesOnSecond and a monitor count of 2. Its caption changes when a
        /// transmitter and an HDTV are both attached.
        /// </summary>
        private SolleNix.ImageLink ImageLinkSingle;
        /// <summary>
        /// Tagged with MultiDisplay and a count of 2. Its image changes for a transmitter or a
        /// medical grayscale card, and its caption changes for the medical card.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMultiDisplays;
        /// <summary>
        /// Tagged with MultiDisplayFeaturesOnThird and a count of 3.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnThird;
        /// <summary>
        /// Tagged with the CloneTV mode and a count of 2, so it is offered next to the other
        /// two-monitor modes.
        /// </summary>
        private SolleNix.ImageLink ImageLinkClone;
        /// <summary>
        /// Tagged with Merge2 and a count of 2. The medical grayscale override replaces both its
        /// image and its caption.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMerge2;
        /// <summary>
        /// Tagged with Merge2FeaturesOnThird and a count of 3. Its caption changes when a
        /// transmitter and an HDTV are both attached.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMerge2FeaturesOnThird;
        /// <summary>
        /// Tagged with Merge3 and a count of 3. It switches to the no-features image and caption
        /// when FeaturesSupportedInMerge3 is false.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMerge3;
        /// <summary>
        /// Shown only while the converter reports more than one supported mode.
        /// </summary>
        private System.Windows.Forms.Label LabelAvailableConfigurations;
        /// <summary>
        /// Its Tag becomes the int 1 in UpdateImagesAndDescriptions. Checking it by hand reruns
        /// UpdateControlsVisibility.
        /// </summary>
        private System.Windows.Forms.RadioButton RadioButtonOne;
        private System.Windows.Forms.RadioButton RadioButtonTwo;
        private System.Windows.Forms.RadioButton RadioButtonThree;
        private System.Windows.Forms.RadioButton RadioButtonFour;
        /// <summary>
        /// Contains PanelRadioButtons, LabelDisplaysTitle and PanelTasks, so hiding it when there
        /// is one supported mode or none also hides every mode link.
        /// </summary>
        private System.Windows.Forms.GroupBox GroupBoxNumberOfMonitors;
        private System.Windows.Forms.Label LabelCurrentSelectionTitle;
        /// <summary>
        /// Receives the caption of the link for the current mode, so it shows whatever override
        /// that caption carries.
        /// </summary>
        private System.Windows.Forms.Label LabelCurrentSelection;
        /// <summary>
        /// Receives the icon of the current mode's link, and its description entry is updated with
        /// that mode's text and preview.
        /// </summary>
        private System.Windows.Forms.PictureBox PictureBoxCurrentSelection;
        /// <summary>
        /// On each visibility pass, its visibility follows mHelpTopicLauncher.IsValid for the
        /// multi-display topic.
        /// </summary>
        private SolleNix.ImageLink ImageLinkHelp;
        private System.Windows.Forms.Label LabelDisplaysTitle;
        /// <summary>
        /// Tagged with Merge4x1 and a count of 4. It and ImageLinkMerge2x2 are the links that can
        /// show while RadioButtonFour is checked.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMerge4x1;
        private SolleNix.ImageLink ImageLinkMerge2x2;
        /// <summary>
        /// SelectedRadioButtonMonitorCount scans only the buttons in this panel and reads each
        /// one's int Tag, so a button placed in another container is never counted.
        /// </summary>
        private System.Windows.Forms.Panel PanelRadioButtons;
        /// <summary>
        /// Tagged with SingleFeaturesOnThird and a count of 2. Its images are loaded only in the
        /// HDTV branch.
        /// </summary>
        private SolleNix.ImageLink ImageLinkSingleFeatureOnThirdOutput;
        /// <summary>
        /// Tagged with Merge2FeaturesOnFourth and a count of 3. Its images are loaded only in the
        /// HDTV branch.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMerge2FeaturesOnFourth;
        /// <summary>
        /// Tagged with MultiDisplayFeaturesOnFourth and a count of 3. Its images are loaded only in
        /// the HDTV branch.
        /// </summary>
        private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnFourth;
        /// <summary>
        /// When clicked, it launches desk.cpl through rundll32 and changes nothing on the adapter
        /// itself.
        /// </summary>
        private SolleNix.ImageLink ImageLinkDisplayProperties;
        /// <summary>
        /// Shown together with its spacer panel only when the safe display supports the
        /// FeatureAreas setting.
        /// </summary>
        private SolleNix.ImageLink ImageLinkSetMergeOutputsLayout;
        /// <summary>
        /// Holds the hotkeys, merge layout and display properties links with their spacer panels.
        /// None of them carry a mode tag.
        /// </summary>
        private System.Windows.Forms.Panel PanelAvailableAdvancedOptions;
        /// <summary>
        /// Visible only with a hotkeys manager plugin plus a transmitter and an HDTV attached. It
        /// is enabled only when a supported pair of feature-output modes exists.
        /// </summary>
        private SolleNix.ImageLink ImageLinkHotkeys;
        private System.Windows.Forms.Panel PanelDisplayPropertiesTopMargin;
        /// <summary>
        /// Its Visible is set in the same statement as ImageLinkSetMergeOutputsLayout.Visible, so
        /// the spacer and the link appear and vanish together.
        /// </summary>
        private System.Windows.Forms.Panel PanelSetMergeOutputsLayoutTopMargin;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelMultiDisplaySettings"/>
        /// class.
        /// </summary>
        public PanelMultiDisplaySettings()
        {
            // Only builds the controls. InitialDevice must be assigned before the page is shown,
            // because the VisibleChanged handler and the refresh methods dereference
            // mDesktopUsageModeConverter, mAdapter and mDescManager, which stay null until then.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Events are unsubscribed only on explicit disposal. The settings and clone objects
            // hold delegates to this page, so unsubscribing here stops them from calling into a
            // disposed control.
            if (disposing)
            {
                // The designer container starts as null and is disposed only when something was
                // placed in it.
                if (components != null)
                {
                    components.Dispose();
                }

                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }

            // Called on both the disposing and the finalizer path, after the page's own cleanup.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelMultiDisplaySettings));
            this.PanelTasks = new System.Windows.Forms.Panel();
            this.ImageLinkMerge2x2 = new SolleNix.ImageLink();
            this.ImageLinkMerge4x1 = new SolleNix.ImageLink();
            this.ImageLinkMerge3 = new SolleNix.ImageLink();
            this.ImageLinkMerge2FeaturesOnFourth = new SolleNix.ImageLink();
            this.ImageLinkMerge2FeaturesOnThird = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplaysFeaturesOnFourth = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplaysFeaturesOnThird = new SolleNix.ImageLink();
            this.ImageLinkClone = new SolleNix.ImageLink();
            this.ImageLinkMerge2 = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplays = new SolleNix.ImageLink();
            this.ImageLinkSingleFeatureOnThirdOutput = new SolleNix.ImageLink();
            this.ImageLinkSingle = new SolleNix.ImageLink();
            this.ImageLinkSingleNoFeature = new SolleNix.ImageLink();
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.LabelAvailableConfigurations = new System.Windows.Forms.Label();
            this.RadioButtonThree = new System.Windows.Forms.RadioButton();
            this.RadioButtonOne = new System.Windows.Forms.RadioButton();
            this.RadioButtonTwo = new System.Windows.Forms.RadioButton();
            this.GroupBoxNumberOfMonitors = new System.Windows.Forms.GroupBox();
            this.PanelRadioButtons = new System.Windows.Forms.Panel();
            this.RadioButtonFour = new System.Windows.Forms.RadioButton();
            this.LabelDisplaysTitle = new System.Windows.Forms.Label();
            this.ImageLinkHelp = new SolleNix.ImageLink();
            this.LabelCurrentSelectionTitle = new System.Windows.Forms.Label();
            this.LabelCurrentSelection = new System.Windows.Forms.Label();
            this.PictureBoxCurrentSelection = new System.Windows.Forms.PictureBox();
            this.PanelAvailableAdvancedOptions = new System.Windows.Forms.Panel();
            this.ImageLinkHotkeys = new SolleNix.ImageLink();
            this.PanelSetMergeOutputsLayoutTopMargin = new System.Windows.Forms.Panel();
            this.ImageLinkSetMergeOutputsLayout = new SolleNix.ImageLink();
            this.PanelDisplayPropertiesTopMargin = new System.Windows.Forms.Panel();
            this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
            this.PanelTasks.SuspendLayout();
            this.GroupBoxNumberOfMonitors.SuspendLayout();
            this.PanelRadioButtons.SuspendLayout();
            this.PanelAvailableAdvancedOptions.SuspendLayout();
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
            this.PanelTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelTasks.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.ImageLinkMerge2x2,
                                                                                     this.ImageLinkMerge4x1,
                                                                                     this.ImageLinkMerge3,
                                                                                     this.ImageLinkMerge2FeaturesOnFourth,
                                                                                     this.ImageLinkMerge2FeaturesOnThird,
                                                                                     this.ImageLinkMultiDisplaysFeaturesOnFourth,
                                                                                     this.ImageLinkMultiDisplaysFeaturesOnThird,
                                                                                     this.ImageLinkClone,
                                                                                     this.ImageLinkMerge2,
                                                                                     this.ImageLinkMultiDisplays,
                                                                                     this.ImageLinkSingleFeatureOnThirdOutput,
                                                                                     this.ImageLinkSingle,
                                                                                     this.ImageLinkSingleNoFeature});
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
            // ImageLinkMerge2x2
            // 
            this.ImageLinkMerge2x2.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge2x2.AccessibleDescription")));
            this.ImageLinkMerge2x2.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge2x2.AccessibleName")));
            this.ImageLinkMerge2x2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2x2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge2x2.Anchor")));
            this.ImageLinkMerge2x2.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge2x2.AutoScroll")));
            this.ImageLinkMerge2x2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2x2.AutoScrollMargin")));
            this.ImageLinkMerge2x2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2x2.AutoScrollMinSize")));
            this.ImageLinkMerge2x2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2x2.BackgroundImage")));
            this.ImageLinkMerge2x2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge2x2.Dock")));
            this.ImageLinkMerge2x2.Enabled = ((bool)(resources.GetObject("ImageLinkMerge2x2.Enabled")));
            this.ImageLinkMerge2x2.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge2x2.Font")));
            this.ImageLinkMerge2x2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2x2.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2x2.Image")));
            this.ImageLinkMerge2x2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge2x2.ImeMode")));
            this.ImageLinkMerge2x2.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2x2.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge2x2.Location")));
            this.ImageLinkMerge2x2.Name = "ImageLinkMerge2x2";
            this.ImageLinkMerge2x2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge2x2.RightToLeft")));
            this.ImageLinkMerge2x2.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2x2.Size")));
            this.ImageLinkMerge2x2.TabIndex = ((int)(resources.GetObject("ImageLinkMerge2x2.TabIndex")));
            this.ImageLinkMerge2x2.TabStop = true;
            this.ImageLinkMerge2x2.Text = resources.GetString("ImageLinkMerge2x2.Text");
            this.ImageLinkMerge2x2.Visible = ((bool)(resources.GetObject("ImageLinkMerge2x2.Visible")));
            this.ImageLinkMerge2x2.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMerge4x1
            // 
            this.ImageLinkMerge4x1.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge4x1.AccessibleDescription")));
            this.ImageLinkMerge4x1.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge4x1.AccessibleName")));
            this.ImageLinkMerge4x1.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge4x1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge4x1.Anchor")));
            this.ImageLinkMerge4x1.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge4x1.AutoScroll")));
            this.ImageLinkMerge4x1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge4x1.AutoScrollMargin")));
            this.ImageLinkMerge4x1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge4x1.AutoScrollMinSize")));
            this.ImageLinkMerge4x1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge4x1.BackgroundImage")));
            this.ImageLinkMerge4x1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge4x1.Dock")));
            this.ImageLinkMerge4x1.Enabled = ((bool)(resources.GetObject("ImageLinkMerge4x1.Enabled")));
            this.ImageLinkMerge4x1.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge4x1.Font")));
            this.ImageLinkMerge4x1.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge4x1.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge4x1.Image")));
            this.ImageLinkMerge4x1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge4x1.ImeMode")));
            this.ImageLinkMerge4x1.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge4x1.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge4x1.Location")));
            this.ImageLinkMerge4x1.Name = "ImageLinkMerge4x1";
            this.ImageLinkMerge4x1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge4x1.RightToLeft")));
            this.ImageLinkMerge4x1.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge4x1.Size")));
            this.ImageLinkMerge4x1.TabIndex = ((int)(resources.GetObject("ImageLinkMerge4x1.TabIndex")));
            this.ImageLinkMerge4x1.TabStop = true;
            this.ImageLinkMerge4x1.Text = resources.GetString("ImageLinkMerge4x1.Text");
            this.ImageLinkMerge4x1.Visible = ((bool)(resources.GetObject("ImageLinkMerge4x1.Visible")));
            this.ImageLinkMerge4x1.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMerge3
            // 
            this.ImageLinkMerge3.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge3.AccessibleDescription")));
            this.ImageLinkMerge3.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge3.AccessibleName")));
            this.ImageLinkMerge3.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge3.Anchor")));
            this.ImageLinkMerge3.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge3.AutoScroll")));
            this.ImageLinkMerge3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge3.AutoScrollMargin")));
            this.ImageLinkMerge3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge3.AutoScrollMinSize")));
            this.ImageLinkMerge3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge3.BackgroundImage")));
            this.ImageLinkMerge3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge3.Dock")));
            this.ImageLinkMerge3.Enabled = ((bool)(resources.GetObject("ImageLinkMerge3.Enabled")));
            this.ImageLinkMerge3.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge3.Font")));
            this.ImageLinkMerge3.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge3.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge3.Image")));
            this.ImageLinkMerge3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge3.ImeMode")));
            this.ImageLinkMerge3.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge3.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge3.Location")));
            this.ImageLinkMerge3.Name = "ImageLinkMerge3";
            this.ImageLinkMerge3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge3.RightToLeft")));
            this.ImageLinkMerge3.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge3.Size")));
            this.ImageLinkMerge3.TabIndex = ((int)(resources.GetObject("ImageLinkMerge3.TabIndex")));
            this.ImageLinkMerge3.TabStop = true;
            this.ImageLinkMerge3.Text = resources.GetString("ImageLinkMerge3.Text");
            this.ImageLinkMerge3.Visible = ((bool)(resources.GetObject("ImageLinkMerge3.Visible")));
            this.ImageLinkMerge3.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMerge2FeaturesOnFourth
            // 
            this.ImageLinkMerge2FeaturesOnFourth.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.AccessibleDescription")));
            this.ImageLinkMerge2FeaturesOnFourth.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.AccessibleName")));
            this.ImageLinkMerge2FeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnFourth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Anchor")));
            this.ImageLinkMerge2FeaturesOnFourth.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.AutoScroll")));
            this.ImageLinkMerge2FeaturesOnFourth.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.AutoScrollMargin")));
            this.ImageLinkMerge2FeaturesOnFourth.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.AutoScrollMinSize")));
            this.ImageLinkMerge2FeaturesOnFourth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.BackgroundImage")));
            this.ImageLinkMerge2FeaturesOnFourth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Dock")));
            this.ImageLinkMerge2FeaturesOnFourth.Enabled = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Enabled")));
            this.ImageLinkMerge2FeaturesOnFourth.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Font")));
            this.ImageLinkMerge2FeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2FeaturesOnFourth.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Image")));
            this.ImageLinkMerge2FeaturesOnFourth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.ImeMode")));
            this.ImageLinkMerge2FeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnFourth.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Location")));
            this.ImageLinkMerge2FeaturesOnFourth.Name = "ImageLinkMerge2FeaturesOnFourth";
            this.ImageLinkMerge2FeaturesOnFourth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.RightToLeft")));
            this.ImageLinkMerge2FeaturesOnFourth.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Size")));
            this.ImageLinkMerge2FeaturesOnFourth.TabIndex = ((int)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.TabIndex")));
            this.ImageLinkMerge2FeaturesOnFourth.TabStop = true;
            this.ImageLinkMerge2FeaturesOnFourth.Text = resources.GetString("ImageLinkMerge2FeaturesOnFourth.Text");
            this.ImageLinkMerge2FeaturesOnFourth.Visible = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Visible")));
            this.ImageLinkMerge2FeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMerge2FeaturesOnThird
            // 
            this.ImageLinkMerge2FeaturesOnThird.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.AccessibleDescription")));
            this.ImageLinkMerge2FeaturesOnThird.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.AccessibleName")));
            this.ImageLinkMerge2FeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnThird.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Anchor")));
            this.ImageLinkMerge2FeaturesOnThird.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.AutoScroll")));
            this.ImageLinkMerge2FeaturesOnThird.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.AutoScrollMargin")));
            this.ImageLinkMerge2FeaturesOnThird.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.AutoScrollMinSize")));
            this.ImageLinkMerge2FeaturesOnThird.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.BackgroundImage")));
            this.ImageLinkMerge2FeaturesOnThird.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Dock")));
            this.ImageLinkMerge2FeaturesOnThird.Enabled = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Enabled")));
            this.ImageLinkMerge2FeaturesOnThird.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Font")));
            this.ImageLinkMerge2FeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2FeaturesOnThird.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Image")));
            this.ImageLinkMerge2FeaturesOnThird.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.ImeMode")));
            this.ImageLinkMerge2FeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnThird.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Location")));
            this.ImageLinkMerge2FeaturesOnThird.Name = "ImageLinkMerge2FeaturesOnThird";
            this.ImageLinkMerge2FeaturesOnThird.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.RightToLeft")));
            this.ImageLinkMerge2FeaturesOnThird.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Size")));
            this.ImageLinkMerge2FeaturesOnThird.TabIndex = ((int)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.TabIndex")));
            this.ImageLinkMerge2FeaturesOnThird.TabStop = true;
            this.ImageLinkMerge2FeaturesOnThird.Text = resources.GetString("ImageLinkMerge2FeaturesOnThird.Text");
            this.ImageLinkMerge2FeaturesOnThird.Visible = ((bool)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Visible")));
            this.ImageLinkMerge2FeaturesOnThird.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMultiDisplaysFeaturesOnFourth
            // 
            this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleDescription")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleName = ((string)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleName")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Anchor")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.AutoScroll = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.AutoScroll")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.AutoScrollMargin")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.AutoScrollMinSize")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.BackgroundImage")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Dock")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Enabled = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Enabled")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Font")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Image")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.ImeMode")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Location")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Name = "ImageLinkMultiDisplaysFeaturesOnFourth";
            this.ImageLinkMultiDisplaysFeaturesOnFourth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.RightToLeft")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Size")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.TabIndex = ((int)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.TabIndex")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.TabStop = true;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Text = resources.GetString("ImageLinkMultiDisplaysFeaturesOnFourth.Text");
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Visible = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Visible")));
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMultiDisplaysFeaturesOnThird
            // 
            this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.AccessibleDescription")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleName = ((string)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.AccessibleName")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Anchor")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.AutoScroll = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.AutoScroll")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.AutoScrollMargin")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.AutoScrollMinSize")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.BackgroundImage")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Dock")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Enabled = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Enabled")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Font")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Image")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.ImeMode")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Location")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Name = "ImageLinkMultiDisplaysFeaturesOnThird";
            this.ImageLinkMultiDisplaysFeaturesOnThird.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.RightToLeft")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Size")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.TabIndex = ((int)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.TabIndex")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.TabStop = true;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Text = resources.GetString("ImageLinkMultiDisplaysFeaturesOnThird.Text");
            this.ImageLinkMultiDisplaysFeaturesOnThird.Visible = ((bool)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Visible")));
            this.ImageLinkMultiDisplaysFeaturesOnThird.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkClone
            // 
            this.ImageLinkClone.AccessibleDescription = ((string)(resources.GetObject("ImageLinkClone.AccessibleDescription")));
            this.ImageLinkClone.AccessibleName = ((string)(resources.GetObject("ImageLinkClone.AccessibleName")));
            this.ImageLinkClone.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkClone.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkClone.Anchor")));
            this.ImageLinkClone.AutoScroll = ((bool)(resources.GetObject("ImageLinkClone.AutoScroll")));
            this.ImageLinkClone.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkClone.AutoScrollMargin")));
            this.ImageLinkClone.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkClone.AutoScrollMinSize")));
            this.ImageLinkClone.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkClone.BackgroundImage")));
            this.ImageLinkClone.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkClone.Dock")));
            this.ImageLinkClone.Enabled = ((bool)(resources.GetObject("ImageLinkClone.Enabled")));
            this.ImageLinkClone.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkClone.Font")));
            this.ImageLinkClone.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkClone.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkClone.Image")));
            this.ImageLinkClone.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkClone.ImeMode")));
            this.ImageLinkClone.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkClone.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkClone.Location")));
            this.ImageLinkClone.Name = "ImageLinkClone";
            this.ImageLinkClone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkClone.RightToLeft")));
            this.ImageLinkClone.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkClone.Size")));
            this.ImageLinkClone.TabIndex = ((int)(resources.GetObject("ImageLinkClone.TabIndex")));
            this.ImageLinkClone.TabStop = true;
            this.ImageLinkClone.Text = resources.GetString("ImageLinkClone.Text");
            this.ImageLinkClone.Visible = ((bool)(resources.GetObject("ImageLinkClone.Visible")));
            this.ImageLinkClone.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMerge2
            // 
            this.ImageLinkMerge2.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMerge2.AccessibleDescription")));
            this.ImageLinkMerge2.AccessibleName = ((string)(resources.GetObject("ImageLinkMerge2.AccessibleName")));
            this.ImageLinkMerge2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMerge2.Anchor")));
            this.ImageLinkMerge2.AutoScroll = ((bool)(resources.GetObject("ImageLinkMerge2.AutoScroll")));
            this.ImageLinkMerge2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2.AutoScrollMargin")));
            this.ImageLinkMerge2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2.AutoScrollMinSize")));
            this.ImageLinkMerge2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2.BackgroundImage")));
            this.ImageLinkMerge2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMerge2.Dock")));
            this.ImageLinkMerge2.Enabled = ((bool)(resources.GetObject("ImageLinkMerge2.Enabled")));
            this.ImageLinkMerge2.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMerge2.Font")));
            this.ImageLinkMerge2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2.Image")));
            this.ImageLinkMerge2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMerge2.ImeMode")));
            this.ImageLinkMerge2.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMerge2.Location")));
            this.ImageLinkMerge2.Name = "ImageLinkMerge2";
            this.ImageLinkMerge2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMerge2.RightToLeft")));
            this.ImageLinkMerge2.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMerge2.Size")));
            this.ImageLinkMerge2.TabIndex = ((int)(resources.GetObject("ImageLinkMerge2.TabIndex")));
            this.ImageLinkMerge2.TabStop = true;
            this.ImageLinkMerge2.Text = resources.GetString("ImageLinkMerge2.Text");
            this.ImageLinkMerge2.Visible = ((bool)(resources.GetObject("ImageLinkMerge2.Visible")));
            this.ImageLinkMerge2.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkMultiDisplays
            // 
            this.ImageLinkMultiDisplays.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMultiDisplays.AccessibleDescription")));
            this.ImageLinkMultiDisplays.AccessibleName = ((string)(resources.GetObject("ImageLinkMultiDisplays.AccessibleName")));
            this.ImageLinkMultiDisplays.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplays.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMultiDisplays.Anchor")));
            this.ImageLinkMultiDisplays.AutoScroll = ((bool)(resources.GetObject("ImageLinkMultiDisplays.AutoScroll")));
            this.ImageLinkMultiDisplays.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplays.AutoScrollMargin")));
            this.ImageLinkMultiDisplays.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplays.AutoScrollMinSize")));
            this.ImageLinkMultiDisplays.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplays.BackgroundImage")));
            this.ImageLinkMultiDisplays.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMultiDisplays.Dock")));
            this.ImageLinkMultiDisplays.Enabled = ((bool)(resources.GetObject("ImageLinkMultiDisplays.Enabled")));
            this.ImageLinkMultiDisplays.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMultiDisplays.Font")));
            this.ImageLinkMultiDisplays.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplays.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplays.Image")));
            this.ImageLinkMultiDisplays.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMultiDisplays.ImeMode")));
            this.ImageLinkMultiDisplays.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplays.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMultiDisplays.Location")));
            this.ImageLinkMultiDisplays.Name = "ImageLinkMultiDisplays";
            this.ImageLinkMultiDisplays.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMultiDisplays.RightToLeft")));
            this.ImageLinkMultiDisplays.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplays.Size")));
            this.ImageLinkMultiDisplays.TabIndex = ((int)(resources.GetObject("ImageLinkMultiDisplays.TabIndex")));
            this.ImageLinkMultiDisplays.TabStop = true;
            this.ImageLinkMultiDisplays.Text = resources.GetString("ImageLinkMultiDisplays.Text");
            this.ImageLinkMultiDisplays.Visible = ((bool)(resources.GetObject("ImageLinkMultiDisplays.Visible")));
            this.ImageLinkMultiDisplays.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkSingleFeatureOnThirdOutput
            // 
            this.ImageLinkSingleFeatureOnThirdOutput.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.AccessibleDescription")));
            this.ImageLinkSingleFeatureOnThirdOutput.AccessibleName = ((string)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.AccessibleName")));
            this.ImageLinkSingleFeatureOnThirdOutput.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleFeatureOnThirdOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Anchor")));
            this.ImageLinkSingleFeatureOnThirdOutput.AutoScroll = ((bool)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.AutoScroll")));
            this.ImageLinkSingleFeatureOnThirdOutput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.AutoScrollMargin")));
            this.ImageLinkSingleFeatureOnThirdOutput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.AutoScrollMinSize")));
            this.ImageLinkSingleFeatureOnThirdOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.BackgroundImage")));
            this.ImageLinkSingleFeatureOnThirdOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Dock")));
            this.ImageLinkSingleFeatureOnThirdOutput.Enabled = ((bool)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Enabled")));
            this.ImageLinkSingleFeatureOnThirdOutput.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Font")));
            this.ImageLinkSingleFeatureOnThirdOutput.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingleFeatureOnThirdOutput.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Image")));
            this.ImageLinkSingleFeatureOnThirdOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.ImeMode")));
            this.ImageLinkSingleFeatureOnThirdOutput.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleFeatureOnThirdOutput.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Location")));
            this.ImageLinkSingleFeatureOnThirdOutput.Name = "ImageLinkSingleFeatureOnThirdOutput";
            this.ImageLinkSingleFeatureOnThirdOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.RightToLeft")));
            this.ImageLinkSingleFeatureOnThirdOutput.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Size")));
            this.ImageLinkSingleFeatureOnThirdOutput.TabIndex = ((int)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.TabIndex")));
            this.ImageLinkSingleFeatureOnThirdOutput.TabStop = true;
            this.ImageLinkSingleFeatureOnThirdOutput.Text = resources.GetString("ImageLinkSingleFeatureOnThirdOutput.Text");
            this.ImageLinkSingleFeatureOnThirdOutput.Visible = ((bool)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Visible")));
            this.ImageLinkSingleFeatureOnThirdOutput.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkSingle
            // 
            this.ImageLinkSingle.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSingle.AccessibleDescription")));
            this.ImageLinkSingle.AccessibleName = ((string)(resources.GetObject("ImageLinkSingle.AccessibleName")));
            this.ImageLinkSingle.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSingle.Anchor")));
            this.ImageLinkSingle.AutoScroll = ((bool)(resources.GetObject("ImageLinkSingle.AutoScroll")));
            this.ImageLinkSingle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingle.AutoScrollMargin")));
            this.ImageLinkSingle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingle.AutoScrollMinSize")));
            this.ImageLinkSingle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingle.BackgroundImage")));
            this.ImageLinkSingle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSingle.Dock")));
            this.ImageLinkSingle.Enabled = ((bool)(resources.GetObject("ImageLinkSingle.Enabled")));
            this.ImageLinkSingle.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSingle.Font")));
            this.ImageLinkSingle.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingle.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingle.Image")));
            this.ImageLinkSingle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSingle.ImeMode")));
            this.ImageLinkSingle.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingle.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSingle.Location")));
            this.ImageLinkSingle.Name = "ImageLinkSingle";
            this.ImageLinkSingle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSingle.RightToLeft")));
            this.ImageLinkSingle.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingle.Size")));
            this.ImageLinkSingle.TabIndex = ((int)(resources.GetObject("ImageLinkSingle.TabIndex")));
            this.ImageLinkSingle.TabStop = true;
            this.ImageLinkSingle.Text = resources.GetString("ImageLinkSingle.Text");
            this.ImageLinkSingle.Visible = ((bool)(resources.GetObject("ImageLinkSingle.Visible")));
            this.ImageLinkSingle.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
            // 
            // ImageLinkSingleNoFeature
            // 
            this.ImageLinkSingleNoFeature.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSingleNoFeature.AccessibleDescription")));
            this.ImageLinkSingleNoFeature.AccessibleName = ((string)(resources.GetObject("ImageLinkSingleNoFeature.AccessibleName")));
            this.ImageLinkSingleNoFeature.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleNoFeature.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSingleNoFeature.Anchor")));
            this.ImageLinkSingleNoFeature.AutoScroll = ((bool)(resources.GetObject("ImageLinkSingleNoFeature.AutoScroll")));
            this.ImageLinkSingleNoFeature.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleNoFeature.AutoScrollMargin")));
            this.ImageLinkSingleNoFeature.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleNoFeature.AutoScrollMinSize")));
            this.ImageLinkSingleNoFeature.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleNoFeature.BackgroundImage")));
            this.ImageLinkSingleNoFeature.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSingleNoFeature.Dock")));
            this.ImageLinkSingleNoFeature.Enabled = ((bool)(resources.GetObject("ImageLinkSingleNoFeature.Enabled")));
            this.ImageLinkSingleNoFeature.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSingleNoFeature.Font")));
            this.ImageLinkSingleNoFeature.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingleNoFeature.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleNoFeature.Image")));
            this.ImageLinkSingleNoFeature.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSingleNoFeature.ImeMode")));
            this.ImageLinkSingleNoFeature.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleNoFeature.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSingleNoFeature.Location")));
            this.ImageLinkSingleNoFeature.Name = "ImageLinkSingleNoFeature";
            this.ImageLinkSingleNoFeature.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSingleNoFeature.RightToLeft")));
            this.ImageLinkSingleNoFeature.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSingleNoFeature.Size")));
            this.ImageLinkSingleNoFeature.TabIndex = ((int)(resources.GetObject("ImageLinkSingleNoFeature.TabIndex")));
            this.ImageLinkSingleNoFeature.TabStop = true;
            this.ImageLinkSingleNoFeature.Text = resources.GetString("ImageLinkSingleNoFeature.Text");
            this.ImageLinkSingleNoFeature.Visible = ((bool)(resources.GetObject("ImageLinkSingleNoFeature.Visible")));
            this.ImageLinkSingleNoFeature.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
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
            // LabelAvailableConfigurations
            // 
            this.LabelAvailableConfigurations.AccessibleDescription = ((string)(resources.GetObject("LabelAvailableConfigurations.AccessibleDescription")));
            this.LabelAvailableConfigurations.AccessibleName = ((string)(resources.GetObject("LabelAvailableConfigurations.AccessibleName")));
            this.LabelAvailableConfigurations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAvailableConfigurations.Anchor")));
            this.LabelAvailableConfigurations.AutoSize = ((bool)(resources.GetObject("LabelAvailableConfigurations.AutoSize")));
            this.LabelAvailableConfigurations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAvailableConfigurations.Dock")));
            this.LabelAvailableConfigurations.Enabled = ((bool)(resources.GetObject("LabelAvailableConfigurations.Enabled")));
            this.LabelAvailableConfigurations.Font = ((System.Drawing.Font)(resources.GetObject("LabelAvailableConfigurations.Font")));
            this.LabelAvailableConfigurations.Image = ((System.Drawing.Image)(resources.GetObject("LabelAvailableConfigurations.Image")));
            this.LabelAvailableConfigurations.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAvailableConfigurations.ImageAlign")));
            this.LabelAvailableConfigurations.ImageIndex = ((int)(resources.GetObject("LabelAvailableConfigurations.ImageIndex")));
            this.LabelAvailableConfigurations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAvailableConfigurations.ImeMode")));
            this.LabelAvailableConfigurations.Location = ((System.Drawing.Point)(resources.GetObject("LabelAvailableConfigurations.Location")));
            this.LabelAvailableConfigurations.Name = "LabelAvailableConfigurations";
            this.LabelAvailableConfigurations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAvailableConfigurations.RightToLeft")));
            this.LabelAvailableConfigurations.Size = ((System.Drawing.Size)(resources.GetObject("LabelAvailableConfigurations.Size")));
            this.LabelAvailableConfigurations.TabIndex = ((int)(resources.GetObject("LabelAvailableConfigurations.TabIndex")));
            this.LabelAvailableConfigurations.Text = resources.GetString("LabelAvailableConfigurations.Text");
            this.LabelAvailableConfigurations.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAvailableConfigurations.TextAlign")));
            this.LabelAvailableConfigurations.Visible = ((bool)(resources.GetObject("LabelAvailableConfigurations.Visible")));
            // 
            // RadioButtonThree
            // 
            this.RadioButtonThree.AccessibleDescription = ((string)(resources.GetObject("RadioButtonThree.AccessibleDescription")));
            this.RadioButtonThree.AccessibleName = ((string)(resources.GetObject("RadioButtonThree.AccessibleName")));
            this.RadioButtonThree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonThree.Anchor")));
            this.RadioButtonThree.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonThree.Appearance")));
            this.RadioButtonThree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonThree.BackgroundImage")));
            this.RadioButtonThree.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonThree.CheckAlign")));
            this.RadioButtonThree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonThree.Dock")));
            this.RadioButtonThree.Enabled = ((bool)(resources.GetObject("RadioButtonThree.Enabled")));
            this.RadioButtonThree.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonThree.FlatStyle")));
            this.RadioButtonThree.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonThree.Font")));
            this.RadioButtonThree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RadioButtonThree.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonThree.Image")));
            this.RadioButtonThree.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonThree.ImageAlign")));
            this.RadioButtonThree.ImageIndex = ((int)(resources.GetObject("RadioButtonThree.ImageIndex")));
            this.RadioButtonThree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonThree.ImeMode")));
            this.RadioButtonThree.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonThree.Location")));
            this.RadioButtonThree.Name = "RadioButtonThree";
            this.RadioButtonThree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonThree.RightToLeft")));
            this.RadioButtonThree.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonThree.Size")));
            this.RadioButtonThree.TabIndex = ((int)(resources.GetObject("RadioButtonThree.TabIndex")));
            this.RadioButtonThree.TabStop = true;
            this.RadioButtonThree.Text = resources.GetString("RadioButtonThree.Text");
            this.RadioButtonThree.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonThree.TextAlign")));
            this.RadioButtonThree.Visible = ((bool)(resources.GetObject("RadioButtonThree.Visible")));
            this.RadioButtonThree.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // RadioButtonOne
            // 
            this.RadioButtonOne.AccessibleDescription = ((string)(resources.GetObject("RadioButtonOne.AccessibleDescription")));
            this.RadioButtonOne.AccessibleName = ((string)(resources.GetObject("RadioButtonOne.AccessibleName")));
            this.RadioButtonOne.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonOne.Anchor")));
            this.RadioButtonOne.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonOne.Appearance")));
            this.RadioButtonOne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonOne.BackgroundImage")));
            this.RadioButtonOne.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonOne.CheckAlign")));
            this.RadioButtonOne.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonOne.Dock")));
            this.RadioButtonOne.Enabled = ((bool)(resources.GetObject("RadioButtonOne.Enabled")));
            this.RadioButtonOne.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonOne.FlatStyle")));
            this.RadioButtonOne.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonOne.Font")));
            this.RadioButtonOne.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RadioButtonOne.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonOne.Image")));
            this.RadioButtonOne.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonOne.ImageAlign")));
            this.RadioButtonOne.ImageIndex = ((int)(resources.GetObject("RadioButtonOne.ImageIndex")));
            this.RadioButtonOne.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonOne.ImeMode")));
            this.RadioButtonOne.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonOne.Location")));
            this.RadioButtonOne.Name = "RadioButtonOne";
            this.RadioButtonOne.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonOne.RightToLeft")));
            this.RadioButtonOne.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonOne.Size")));
            this.RadioButtonOne.TabIndex = ((int)(resources.GetObject("RadioButtonOne.TabIndex")));
            this.RadioButtonOne.TabStop = true;
            this.RadioButtonOne.Text = resources.GetString("RadioButtonOne.Text");
            this.RadioButtonOne.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonOne.TextAlign")));
            this.RadioButtonOne.Visible = ((bool)(resources.GetObject("RadioButtonOne.Visible")));
            this.RadioButtonOne.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // RadioButtonTwo
            // 
            this.RadioButtonTwo.AccessibleDescription = ((string)(resources.GetObject("RadioButtonTwo.AccessibleDescription")));
            this.RadioButtonTwo.AccessibleName = ((string)(resources.GetObject("RadioButtonTwo.AccessibleName")));
            this.RadioButtonTwo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonTwo.Anchor")));
            this.RadioButtonTwo.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonTwo.Appearance")));
            this.RadioButtonTwo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonTwo.BackgroundImage")));
            this.RadioButtonTwo.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonTwo.CheckAlign")));
            this.RadioButtonTwo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonTwo.Dock")));
            this.RadioButtonTwo.Enabled = ((bool)(resources.GetObject("RadioButtonTwo.Enabled")));
            this.RadioButtonTwo.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonTwo.FlatStyle")));
            this.RadioButtonTwo.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonTwo.Font")));
            this.RadioButtonTwo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RadioButtonTwo.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonTwo.Image")));
            this.RadioButtonTwo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonTwo.ImageAlign")));
            this.RadioButtonTwo.ImageIndex = ((int)(resources.GetObject("RadioButtonTwo.ImageIndex")));
            this.RadioButtonTwo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonTwo.ImeMode")));
            this.RadioButtonTwo.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonTwo.Location")));
            this.RadioButtonTwo.Name = "RadioButtonTwo";
            this.RadioButtonTwo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonTwo.RightToLeft")));
            this.RadioButtonTwo.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonTwo.Size")));
            this.RadioButtonTwo.TabIndex = ((int)(resources.GetObject("RadioButtonTwo.TabIndex")));
            this.RadioButtonTwo.TabStop = true;
            this.RadioButtonTwo.Text = resources.GetString("RadioButtonTwo.Text");
            this.RadioButtonTwo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonTwo.TextAlign")));
            this.RadioButtonTwo.Visible = ((bool)(resources.GetObject("RadioButtonTwo.Visible")));
            this.RadioButtonTwo.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // GroupBoxNumberOfMonitors
            // 
            this.GroupBoxNumberOfMonitors.AccessibleDescription = ((string)(resources.GetObject("GroupBoxNumberOfMonitors.AccessibleDescription")));
            this.GroupBoxNumberOfMonitors.AccessibleName = ((string)(resources.GetObject("GroupBoxNumberOfMonitors.AccessibleName")));
            this.GroupBoxNumberOfMonitors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxNumberOfMonitors.Anchor")));
            this.GroupBoxNumberOfMonitors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxNumberOfMonitors.BackgroundImage")));
            this.GroupBoxNumberOfMonitors.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                   this.PanelRadioButtons,
                                                                                                   this.LabelDisplaysTitle,
                                                                                                   this.PanelTasks});
            this.GroupBoxNumberOfMonitors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxNumberOfMonitors.Dock")));
            this.GroupBoxNumberOfMonitors.Enabled = ((bool)(resources.GetObject("GroupBoxNumberOfMonitors.Enabled")));
            this.GroupBoxNumberOfMonitors.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxNumberOfMonitors.Font")));
            this.GroupBoxNumberOfMonitors.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GroupBoxNumberOfMonitors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxNumberOfMonitors.ImeMode")));
            this.GroupBoxNumberOfMonitors.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxNumberOfMonitors.Location")));
            this.GroupBoxNumberOfMonitors.Name = "GroupBoxNumberOfMonitors";
            this.GroupBoxNumberOfMonitors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxNumberOfMonitors.RightToLeft")));
            this.GroupBoxNumberOfMonitors.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxNumberOfMonitors.Size")));
            this.GroupBoxNumberOfMonitors.TabIndex = ((int)(resources.GetObject("GroupBoxNumberOfMonitors.TabIndex")));
            this.GroupBoxNumberOfMonitors.TabStop = false;
            this.GroupBoxNumberOfMonitors.Text = resources.GetString("GroupBoxNumberOfMonitors.Text");
            this.GroupBoxNumberOfMonitors.Visible = ((bool)(resources.GetObject("GroupBoxNumberOfMonitors.Visible")));
            // 
            // PanelRadioButtons
            // 
            this.PanelRadioButtons.AccessibleDescription = ((string)(resources.GetObject("PanelRadioButtons.AccessibleDescription")));
            this.PanelRadioButtons.AccessibleName = ((string)(resources.GetObject("PanelRadioButtons.AccessibleName")));
            this.PanelRadioButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelRadioButtons.Anchor")));
            this.PanelRadioButtons.AutoScroll = ((bool)(resources.GetObject("PanelRadioButtons.AutoScroll")));
            this.PanelRadioButtons.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelRadioButtons.AutoScrollMargin")));
            this.PanelRadioButtons.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelRadioButtons.AutoScrollMinSize")));
            this.PanelRadioButtons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelRadioButtons.BackgroundImage")));
            this.PanelRadioButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.RadioButtonFour,
                                                                                            this.RadioButtonThree,
                                                                                            this.RadioButtonTwo,
                                                                                            this.RadioButtonOne});
            this.PanelRadioButtons.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelRadioButtons.Dock")));
            this.PanelRadioButtons.Enabled = ((bool)(resources.GetObject("PanelRadioButtons.Enabled")));
            this.PanelRadioButtons.Font = ((System.Drawing.Font)(resources.GetObject("PanelRadioButtons.Font")));
            this.PanelRadioButtons.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelRadioButtons.ImeMode")));
            this.PanelRadioButtons.Location = ((System.Drawing.Point)(resources.GetObject("PanelRadioButtons.Location")));
            this.PanelRadioButtons.Name = "PanelRadioButtons";
            this.PanelRadioButtons.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelRadioButtons.RightToLeft")));
            this.PanelRadioButtons.Size = ((System.Drawing.Size)(resources.GetObject("PanelRadioButtons.Size")));
            this.PanelRadioButtons.TabIndex = ((int)(resources.GetObject("PanelRadioButtons.TabIndex")));
            this.PanelRadioButtons.Text = resources.GetString("PanelRadioButtons.Text");
            this.PanelRadioButtons.Visible = ((bool)(resources.GetObject("PanelRadioButtons.Visible")));
            // 
            // RadioButtonFour
            // 
            this.RadioButtonFour.AccessibleDescription = ((string)(resources.GetObject("RadioButtonFour.AccessibleDescription")));
            this.RadioButtonFour.AccessibleName = ((string)(resources.GetObject("RadioButtonFour.AccessibleName")));
            this.RadioButtonFour.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonFour.Anchor")));
            this.RadioButtonFour.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonFour.Appearance")));
            this.RadioButtonFour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonFour.BackgroundImage")));
            this.RadioButtonFour.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFour.CheckAlign")));
            this.RadioButtonFour.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonFour.Dock")));
            this.RadioButtonFour.Enabled = ((bool)(resources.GetObject("RadioButtonFour.Enabled")));
            this.RadioButtonFour.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonFour.FlatStyle")));
            this.RadioButtonFour.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonFour.Font")));
            this.RadioButtonFour.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RadioButtonFour.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonFour.Image")));
            this.RadioButtonFour.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFour.ImageAlign")));
            this.RadioButtonFour.ImageIndex = ((int)(resources.GetObject("RadioButtonFour.ImageIndex")));
            this.RadioButtonFour.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonFour.ImeMode")));
            this.RadioButtonFour.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonFour.Location")));
            this.RadioButtonFour.Name = "RadioButtonFour";
            this.RadioButtonFour.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonFour.RightToLeft")));
            this.RadioButtonFour.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonFour.Size")));
            this.RadioButtonFour.TabIndex = ((int)(resources.GetObject("RadioButtonFour.TabIndex")));
            this.RadioButtonFour.TabStop = true;
            this.RadioButtonFour.Text = resources.GetString("RadioButtonFour.Text");
            this.RadioButtonFour.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFour.TextAlign")));
            this.RadioButtonFour.Visible = ((bool)(resources.GetObject("RadioButtonFour.Visible")));
            this.RadioButtonFour.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // LabelDisplaysTitle
            // 
            this.LabelDisplaysTitle.AccessibleDescription = ((string)(resources.GetObject("LabelDisplaysTitle.AccessibleDescription")));
            this.LabelDisplaysTitle.AccessibleName = ((string)(resources.GetObject("LabelDisplaysTitle.AccessibleName")));
            this.LabelDisplaysTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDisplaysTitle.Anchor")));
            this.LabelDisplaysTitle.AutoSize = ((bool)(resources.GetObject("LabelDisplaysTitle.AutoSize")));
            this.LabelDisplaysTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDisplaysTitle.Dock")));
            this.LabelDisplaysTitle.Enabled = ((bool)(resources.GetObject("LabelDisplaysTitle.Enabled")));
            this.LabelDisplaysTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelDisplaysTitle.Font")));
            this.LabelDisplaysTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelDisplaysTitle.Image")));
            this.LabelDisplaysTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplaysTitle.ImageAlign")));
            this.LabelDisplaysTitle.ImageIndex = ((int)(resources.GetObject("LabelDisplaysTitle.ImageIndex")));
            this.LabelDisplaysTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDisplaysTitle.ImeMode")));
            this.LabelDisplaysTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelDisplaysTitle.Location")));
            this.LabelDisplaysTitle.Name = "LabelDisplaysTitle";
            this.LabelDisplaysTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDisplaysTitle.RightToLeft")));
            this.LabelDisplaysTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelDisplaysTitle.Size")));
            this.LabelDisplaysTitle.TabIndex = ((int)(resources.GetObject("LabelDisplaysTitle.TabIndex")));
            this.LabelDisplaysTitle.Text = resources.GetString("LabelDisplaysTitle.Text");
            this.LabelDisplaysTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplaysTitle.TextAlign")));
            this.LabelDisplaysTitle.Visible = ((bool)(resources.GetObject("LabelDisplaysTitle.Visible")));
            // 
            // ImageLinkHelp
            // 
            this.ImageLinkHelp.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHelp.AccessibleDescription")));
            this.ImageLinkHelp.AccessibleName = ((string)(resources.GetObject("ImageLinkHelp.AccessibleName")));
            this.ImageLinkHelp.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHelp.Anchor")));
            this.ImageLinkHelp.AutoScroll = ((bool)(resources.GetObject("ImageLinkHelp.AutoScroll")));
            this.ImageLinkHelp.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.AutoScrollMargin")));
            this.ImageLinkHelp.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.AutoScrollMinSize")));
            this.ImageLinkHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHelp.BackgroundImage")));
            this.ImageLinkHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHelp.Dock")));
            this.ImageLinkHelp.Enabled = ((bool)(resources.GetObject("ImageLinkHelp.Enabled")));
            this.ImageLinkHelp.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHelp.Font")));
            this.ImageLinkHelp.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHelp.HoveringImage")));
            this.ImageLinkHelp.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHelp.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkHelp.Image")));
            this.ImageLinkHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHelp.ImeMode")));
            this.ImageLinkHelp.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHelp.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHelp.Location")));
            this.ImageLinkHelp.Name = "ImageLinkHelp";
            this.ImageLinkHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHelp.RightToLeft")));
            this.ImageLinkHelp.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.Size")));
            this.ImageLinkHelp.TabIndex = ((int)(resources.GetObject("ImageLinkHelp.TabIndex")));
            this.ImageLinkHelp.Text = resources.GetString("ImageLinkHelp.Text");
            this.ImageLinkHelp.Visible = ((bool)(resources.GetObject("ImageLinkHelp.Visible")));
            this.ImageLinkHelp.Click += new System.EventHandler(this.ImageLinkHelp_Click);
            // 
            // LabelCurrentSelectionTitle
            // 
            this.LabelCurrentSelectionTitle.AccessibleDescription = ((string)(resources.GetObject("LabelCurrentSelectionTitle.AccessibleDescription")));
            this.LabelCurrentSelectionTitle.AccessibleName = ((string)(resources.GetObject("LabelCurrentSelectionTitle.AccessibleName")));
            this.LabelCurrentSelectionTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCurrentSelectionTitle.Anchor")));
            this.LabelCurrentSelectionTitle.AutoSize = ((bool)(resources.GetObject("LabelCurrentSelectionTitle.AutoSize")));
            this.LabelCurrentSelectionTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCurrentSelectionTitle.Dock")));
            this.LabelCurrentSelectionTitle.Enabled = ((bool)(resources.GetObject("LabelCurrentSelectionTitle.Enabled")));
            this.LabelCurrentSelectionTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelCurrentSelectionTitle.Font")));
            this.LabelCurrentSelectionTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelCurrentSelectionTitle.Image")));
            this.LabelCurrentSelectionTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCurrentSelectionTitle.ImageAlign")));
            this.LabelCurrentSelectionTitle.ImageIndex = ((int)(resources.GetObject("LabelCurrentSelectionTitle.ImageIndex")));
            this.LabelCurrentSelectionTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCurrentSelectionTitle.ImeMode")));
            this.LabelCurrentSelectionTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelCurrentSelectionTitle.Location")));
            this.LabelCurrentSelectionTitle.Name = "LabelCurrentSelectionTitle";
            this.LabelCurrentSelectionTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCurrentSelectionTitle.RightToLeft")));
            this.LabelCurrentSelectionTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelCurrentSelectionTitle.Size")));
            this.LabelCurrentSelectionTitle.TabIndex = ((int)(resources.GetObject("LabelCurrentSelectionTitle.TabIndex")));
            this.LabelCurrentSelectionTitle.Text = resources.GetString("LabelCurrentSelectionTitle.Text");
            this.LabelCurrentSelectionTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCurrentSelectionTitle.TextAlign")));
            this.LabelCurrentSelectionTitle.Visible = ((bool)(resources.GetObject("LabelCurrentSelectionTitle.Visible")));
            // 
            // LabelCurrentSelection
            // 
            this.LabelCurrentSelection.AccessibleDescription = ((string)(resources.GetObject("LabelCurrentSelection.AccessibleDescription")));
            this.LabelCurrentSelection.AccessibleName = ((string)(resources.GetObject("LabelCurrentSelection.AccessibleName")));
            this.LabelCurrentSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCurrentSelection.Anchor")));
            this.LabelCurrentSelection.AutoSize = ((bool)(resources.GetObject("LabelCurrentSelection.AutoSize")));
            this.LabelCurrentSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCurrentSelection.Dock")));
            this.LabelCurrentSelection.Enabled = ((bool)(resources.GetObject("LabelCurrentSelection.Enabled")));
            this.LabelCurrentSelection.Font = ((System.Drawing.Font)(resources.GetObject("LabelCurrentSelection.Font")));
            this.LabelCurrentSelection.Image = ((System.Drawing.Image)(resources.GetObject("LabelCurrentSelection.Image")));
            this.LabelCurrentSelection.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCurrentSelection.ImageAlign")));
            this.LabelCurrentSelection.ImageIndex = ((int)(resources.GetObject("LabelCurrentSelection.ImageIndex")));
            this.LabelCurrentSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCurrentSelection.ImeMode")));
            this.LabelCurrentSelection.Location = ((System.Drawing.Point)(resources.GetObject("LabelCurrentSelection.Location")));
            this.LabelCurrentSelection.Name = "LabelCurrentSelection";
            this.LabelCurrentSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCurrentSelection.RightToLeft")));
            this.LabelCurrentSelection.Size = ((System.Drawing.Size)(resources.GetObject("LabelCurrentSelection.Size")));
            this.LabelCurrentSelection.TabIndex = ((int)(resources.GetObject("LabelCurrentSelection.TabIndex")));
            this.LabelCurrentSelection.Text = resources.GetString("LabelCurrentSelection.Text");
            this.LabelCurrentSelection.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCurrentSelection.TextAlign")));
            this.LabelCurrentSelection.Visible = ((bool)(resources.GetObject("LabelCurrentSelection.Visible")));
            // 
            // PictureBoxCurrentSelection
            // 
            this.PictureBoxCurrentSelection.AccessibleDescription = ((string)(resources.GetObject("PictureBoxCurrentSelection.AccessibleDescription")));
            this.PictureBoxCurrentSelection.AccessibleName = ((string)(resources.GetObject("PictureBoxCurrentSelection.AccessibleName")));
            this.PictureBoxCurrentSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxCurrentSelection.Anchor")));
            this.PictureBoxCurrentSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxCurrentSelection.BackgroundImage")));
            this.PictureBoxCurrentSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxCurrentSelection.Dock")));
            this.PictureBoxCurrentSelection.Enabled = ((bool)(resources.GetObject("PictureBoxCurrentSelection.Enabled")));
            this.PictureBoxCurrentSelection.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxCurrentSelection.Font")));
            this.PictureBoxCurrentSelection.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxCurrentSelection.Image")));
            this.PictureBoxCurrentSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxCurrentSelection.ImeMode")));
            this.PictureBoxCurrentSelection.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxCurrentSelection.Location")));
            this.PictureBoxCurrentSelection.Name = "PictureBoxCurrentSelection";
            this.PictureBoxCurrentSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxCurrentSelection.RightToLeft")));
            this.PictureBoxCurrentSelection.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxCurrentSelection.Size")));
            this.PictureBoxCurrentSelection.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxCurrentSelection.SizeMode")));
            this.PictureBoxCurrentSelection.TabIndex = ((int)(resources.GetObject("PictureBoxCurrentSelection.TabIndex")));
            this.PictureBoxCurrentSelection.TabStop = false;
            this.PictureBoxCurrentSelection.Text = resources.GetString("PictureBoxCurrentSelection.Text");
            this.PictureBoxCurrentSelection.Visible = ((bool)(resources.GetObject("PictureBoxCurrentSelection.Visible")));
            // 
            // PanelAvailableAdvancedOptions
            // 
            this.PanelAvailableAdvancedOptions.AccessibleDescription = ((string)(resources.GetObject("PanelAvailableAdvancedOptions.AccessibleDescription")));
            this.PanelAvailableAdvancedOptions.AccessibleName = ((string)(resources.GetObject("PanelAvailableAdvancedOptions.AccessibleName")));
            this.PanelAvailableAdvancedOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAvailableAdvancedOptions.Anchor")));
            this.PanelAvailableAdvancedOptions.AutoScroll = ((bool)(resources.GetObject("PanelAvailableAdvancedOptions.AutoScroll")));
            this.PanelAvailableAdvancedOptions.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAvailableAdvancedOptions.AutoScrollMargin")));
            this.PanelAvailableAdvancedOptions.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAvailableAdvancedOptions.AutoScrollMinSize")));
            this.PanelAvailableAdvancedOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAvailableAdvancedOptions.BackgroundImage")));
            this.PanelAvailableAdvancedOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                        this.ImageLinkHotkeys,
                                                                                                        this.PanelSetMergeOutputsLayoutTopMargin,
                                                                                                        this.ImageLinkSetMergeOutputsLayout,
                                                                                                        this.PanelDisplayPropertiesTopMargin,
                                                                                                        this.ImageLinkDisplayProperties});
            this.PanelAvailableAdvancedOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAvailableAdvancedOptions.Dock")));
            this.PanelAvailableAdvancedOptions.Enabled = ((bool)(resources.GetObject("PanelAvailableAdvancedOptions.Enabled")));
            this.PanelAvailableAdvancedOptions.Font = ((System.Drawing.Font)(resources.GetObject("PanelAvailableAdvancedOptions.Font")));
            this.PanelAvailableAdvancedOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAvailableAdvancedOptions.ImeMode")));
            this.PanelAvailableAdvancedOptions.Location = ((System.Drawing.Point)(resources.GetObject("PanelAvailableAdvancedOptions.Location")));
            this.PanelAvailableAdvancedOptions.Name = "PanelAvailableAdvancedOptions";
            this.PanelAvailableAdvancedOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAvailableAdvancedOptions.RightToLeft")));
            this.PanelAvailableAdvancedOptions.Size = ((System.Drawing.Size)(resources.GetObject("PanelAvailableAdvancedOptions.Size")));
            this.PanelAvailableAdvancedOptions.TabIndex = ((int)(resources.GetObject("PanelAvailableAdvancedOptions.TabIndex")));
            this.PanelAvailableAdvancedOptions.Text = resources.GetString("PanelAvailableAdvancedOptions.Text");
            this.PanelAvailableAdvancedOptions.Visible = ((bool)(resources.GetObject("PanelAvailableAdvancedOptions.Visible")));
            // 
            // ImageLinkHotkeys
            // 
            this.ImageLinkHotkeys.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHotkeys.AccessibleDescription")));
            this.ImageLinkHotkeys.AccessibleName = ((string)(resources.GetObject("ImageLinkHotkeys.AccessibleName")));
            this.ImageLinkHotkeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotkeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHotkeys.Anchor")));
            this.ImageLinkHotkeys.AutoScroll = ((bool)(resources.GetObject("ImageLinkHotkeys.AutoScroll")));
            this.ImageLinkHotkeys.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotkeys.AutoScrollMargin")));
            this.ImageLinkHotkeys.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotkeys.AutoScrollMinSize")));
            this.ImageLinkHotkeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotkeys.BackgroundImage")));
            this.ImageLinkHotkeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHotkeys.Dock")));
            this.ImageLinkHotkeys.Enabled = ((bool)(resources.GetObject("ImageLinkHotkeys.Enabled")));
            this.ImageLinkHotkeys.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHotkeys.Font")));
            this.ImageLinkHotkeys.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotkeys.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotkeys.HoveringImage")));
            this.ImageLinkHotkeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHotkeys.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotkeys.Image")));
            this.ImageLinkHotkeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHotkeys.ImeMode")));
            this.ImageLinkHotkeys.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotkeys.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHotkeys.Location")));
            this.ImageLinkHotkeys.Name = "ImageLinkHotkeys";
            this.ImageLinkHotkeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHotkeys.RightToLeft")));
            this.ImageLinkHotkeys.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotkeys.Size")));
            this.ImageLinkHotkeys.TabIndex = ((int)(resources.GetObject("ImageLinkHotkeys.TabIndex")));
            this.ImageLinkHotkeys.TabStop = true;
            this.ImageLinkHotkeys.Text = resources.GetString("ImageLinkHotkeys.Text");
            this.ImageLinkHotkeys.Visible = ((bool)(resources.GetObject("ImageLinkHotkeys.Visible")));
            this.ImageLinkHotkeys.Click += new System.EventHandler(this.ImageLinkHotkeys_Click);
            // 
            // PanelSetMergeOutputsLayoutTopMargin
            // 
            this.PanelSetMergeOutputsLayoutTopMargin.AccessibleDescription = ((string)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.AccessibleDescription")));
            this.PanelSetMergeOutputsLayoutTopMargin.AccessibleName = ((string)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.AccessibleName")));
            this.PanelSetMergeOutputsLayoutTopMargin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Anchor")));
            this.PanelSetMergeOutputsLayoutTopMargin.AutoScroll = ((bool)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.AutoScroll")));
            this.PanelSetMergeOutputsLayoutTopMargin.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.AutoScrollMargin")));
            this.PanelSetMergeOutputsLayoutTopMargin.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.AutoScrollMinSize")));
            this.PanelSetMergeOutputsLayoutTopMargin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.BackgroundImage")));
            this.PanelSetMergeOutputsLayoutTopMargin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Dock")));
            this.PanelSetMergeOutputsLayoutTopMargin.Enabled = ((bool)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Enabled")));
            this.PanelSetMergeOutputsLayoutTopMargin.Font = ((System.Drawing.Font)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Font")));
            this.PanelSetMergeOutputsLayoutTopMargin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.ImeMode")));
            this.PanelSetMergeOutputsLayoutTopMargin.Location = ((System.Drawing.Point)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Location")));
            this.PanelSetMergeOutputsLayoutTopMargin.Name = "PanelSetMergeOutputsLayoutTopMargin";
            this.PanelSetMergeOutputsLayoutTopMargin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.RightToLeft")));
            this.PanelSetMergeOutputsLayoutTopMargin.Size = ((System.Drawing.Size)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Size")));
            this.PanelSetMergeOutputsLayoutTopMargin.TabIndex = ((int)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.TabIndex")));
            this.PanelSetMergeOutputsLayoutTopMargin.Text = resources.GetString("PanelSetMergeOutputsLayoutTopMargin.Text");
            this.PanelSetMergeOutputsLayoutTopMargin.Visible = ((bool)(resources.GetObject("PanelSetMergeOutputsLayoutTopMargin.Visible")));
            // 
            // ImageLinkSetMergeOutputsLayout
            // 
            this.ImageLinkSetMergeOutputsLayout.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSetMergeOutputsLayout.AccessibleDescription")));
            this.ImageLinkSetMergeOutputsLayout.AccessibleName = ((string)(resources.GetObject("ImageLinkSetMergeOutputsLayout.AccessibleName")));
            this.ImageLinkSetMergeOutputsLayout.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSetMergeOutputsLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Anchor")));
            this.ImageLinkSetMergeOutputsLayout.AutoScroll = ((bool)(resources.GetObject("ImageLinkSetMergeOutputsLayout.AutoScroll")));
            this.ImageLinkSetMergeOutputsLayout.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSetMergeOutputsLayout.AutoScrollMargin")));
            this.ImageLinkSetMergeOutputsLayout.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSetMergeOutputsLayout.AutoScrollMinSize")));
            this.ImageLinkSetMergeOutputsLayout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSetMergeOutputsLayout.BackgroundImage")));
            this.ImageLinkSetMergeOutputsLayout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Dock")));
            this.ImageLinkSetMergeOutputsLayout.Enabled = ((bool)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Enabled")));
            this.ImageLinkSetMergeOutputsLayout.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Font")));
            this.ImageLinkSetMergeOutputsLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSetMergeOutputsLayout.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSetMergeOutputsLayout.HoveringImage")));
            this.ImageLinkSetMergeOutputsLayout.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSetMergeOutputsLayout.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Image")));
            this.ImageLinkSetMergeOutputsLayout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSetMergeOutputsLayout.ImeMode")));
            this.ImageLinkSetMergeOutputsLayout.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSetMergeOutputsLayout.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Location")));
            this.ImageLinkSetMergeOutputsLayout.Name = "ImageLinkSetMergeOutputsLayout";
            this.ImageLinkSetMergeOutputsLayout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSetMergeOutputsLayout.RightToLeft")));
            this.ImageLinkSetMergeOutputsLayout.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Size")));
            this.ImageLinkSetMergeOutputsLayout.TabIndex = ((int)(resources.GetObject("ImageLinkSetMergeOutputsLayout.TabIndex")));
            this.ImageLinkSetMergeOutputsLayout.TabStop = true;
            this.ImageLinkSetMergeOutputsLayout.Text = resources.GetString("ImageLinkSetMergeOutputsLayout.Text");
            this.ImageLinkSetMergeOutputsLayout.Visible = ((bool)(resources.GetObject("ImageLinkSetMergeOutputsLayout.Visible")));
            this.ImageLinkSetMergeOutputsLayout.Click += new System.EventHandler(this.ImageLinkSetMergeOutputsLayout_Click);
            // 
            // PanelDisplayPropertiesTopMargin
            // 
            this.PanelDisplayPropertiesTopMargin.AccessibleDescription = ((string)(resources.GetObject("PanelDisplayPropertiesTopMargin.AccessibleDescription")));
            this.PanelDisplayPropertiesTopMargin.AccessibleName = ((string)(resources.GetObject("PanelDisplayPropertiesTopMargin.AccessibleName")));
            this.PanelDisplayPropertiesTopMargin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDisplayPropertiesTopMargin.Anchor")));
            this.PanelDisplayPropertiesTopMargin.AutoScroll = ((bool)(resources.GetObject("PanelDisplayPropertiesTopMargin.AutoScroll")));
            this.PanelDisplayPropertiesTopMargin.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDisplayPropertiesTopMargin.AutoScrollMargin")));
            this.PanelDisplayPropertiesTopMargin.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDisplayPropertiesTopMargin.AutoScrollMinSize")));
            this.PanelDisplayPropertiesTopMargin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDisplayPropertiesTopMargin.BackgroundImage")));
            this.PanelDisplayPropertiesTopMargin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDisplayPropertiesTopMargin.Dock")));
            this.PanelDisplayPropertiesTopMargin.Enabled = ((bool)(resources.GetObject("PanelDisplayPropertiesTopMargin.Enabled")));
            this.PanelDisplayPropertiesTopMargin.Font = ((System.Drawing.Font)(resources.GetObject("PanelDisplayPropertiesTopMargin.Font")));
            this.PanelDisplayPropertiesTopMargin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDisplayPropertiesTopMargin.ImeMode")));
            this.PanelDisplayPropertiesTopMargin.Location = ((System.Drawing.Point)(resources.GetObject("PanelDisplayPropertiesTopMargin.Location")));
            this.PanelDisplayPropertiesTopMargin.Name = "PanelDisplayPropertiesTopMargin";
            this.PanelDisplayPropertiesTopMargin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDisplayPropertiesTopMargin.RightToLeft")));
            this.PanelDisplayPropertiesTopMargin.Size = ((System.Drawing.Size)(resources.GetObject("PanelDisplayPropertiesTopMargin.Size")));
            this.PanelDisplayPropertiesTopMargin.TabIndex = ((int)(resources.GetObject("PanelDisplayPropertiesTopMargin.TabIndex")));
            this.PanelDisplayPropertiesTopMargin.Text = resources.GetString("PanelDisplayPropertiesTopMargin.Text");
            this.PanelDisplayPropertiesTopMargin.Visible = ((bool)(resources.GetObject("PanelDisplayPropertiesTopMargin.Visible")));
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
            this.ImageLinkDisplayProperties.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.HoveringImage")));
            this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDisplayProperties.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.Image")));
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
            // PanelMultiDisplaySettings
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
                                                                          this.PanelAvailableAdvancedOptions,
                                                                          this.PictureBoxCurrentSelection,
                                                                          this.LabelCurrentSelection,
                                                                          this.LabelCurrentSelectionTitle,
                                                                          this.ImageLinkHelp,
                                                                          this.GroupBoxNumberOfMonitors,
                                                                          this.LabelAvailableConfigurations,
                                                                          this.ImageLinkBack});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelMultiDisplaySettings";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelMultiDisplaySettings_VisibleChanged);
            this.PanelTasks.ResumeLayout(false);
            this.GroupBoxNumberOfMonitors.ResumeLayout(false);
            this.PanelRadioButtons.ResumeLayout(false);
            this.PanelAvailableAdvancedOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region PowerDesk panel private member datum

        /// <summary>
        /// Reads and writes the adapter's current desktop usage mode and lists the supported ones.
        /// Every refresh and every mode click goes through it, and a new one is created each time
        /// the device changes.
        /// </summary>
        private Matrox.PowerDesk.Devices.DesktopUsageModeConverter mDesktopUsageModeConverter = null;
        /// <summary>
        /// Source of the AdapterSettingsChanged notifications. The page is subscribed to it only
        /// while mEventsRegistred is true.
        /// </summary>
        private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;
        /// <summary>
        /// The adapter's SafeDisplay. InitialDevice compares it with the previous one to decide
        /// whether to reinitialize.
        /// </summary>
        private Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay mSafeDisplay = null;
        /// <summary>
        /// Obtained only when Clone.IsSupported is true for the adapter. Its CloneChanged event can
        /// close the page.
        /// </summary>
        private Matrox.PowerDesk.Features.ICloneDualHead mCloneDH = null;

        /// <summary>
        /// Makes subscription idempotent: both register and unregister check it, so handlers are
        /// never attached twice or removed when they were not attached.
        /// </summary>
        private bool mEventsRegistred = false;
        /// <summary>
        /// True while UpdateSelectionControls or UpdateControlsVisibility runs.
        /// RadioButton_CheckedChanged returns early while it is set, so checked-state changes the
        /// code makes itself do not trigger a nested refresh.
        /// </summary>
        private bool mInternalUpdate = false;
        /// <summary>
        /// Recomputed from Clone.IsSupported whenever InitialDevice reinitializes. It decides
        /// whether mCloneDH is fetched or set to null.
        /// </summary>
        private bool mCloneSupported = false;

        /// <summary>
        /// Null until InitialDevice is first assigned. The InitialDevice getter returns this field,
        /// which is how Refresh detects an unbound page.
        /// </summary>
        private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapter = null;
        /// <summary>
        /// Created per adapter. It decides whether the help link is shown and opens the help topic.
        /// </summary>
        private Matrox.PowerDesk.HelpTopicLauncher mHelpTopicLauncher = null;
        private Color mSelectedColor = Color.Silver;

        // splash images
        private Image mDefaultImage = null;
        /// <summary>
        /// Splash images are the large previews handed to the description manager. The icon images
        /// below are the small pictures shown on the links and in the current-selection box.
        /// UpdateImagesAndDescriptions reloads both sets.
        /// </summary>
        private Image mSingleNoFeatureSplash = null;
        /// <summary>
        /// Replaced by the TV variant when a transmitter is attached.
        /// </summary>
        private Image mSingleFeaturesOnSecondSplash = null;
        private Image mSingleFeaturesOnThirdSplash = null;
        private Image mCloneSplash = null;
        private Image mMerge2Splash = null;
        private Image mMerge2FeaturesOnThirdSplash = null;
        private Image mMerge2FeaturesOnFourthSplash = null;
        /// <summary>
        /// Replaced in one call by the TV image, then by the nf image on a medical grayscale card.
        /// The assignment that runs last decides which one is kept.
        /// </summary>
        private Image mMultiDisplaySplash = null;
        private Image mMultiDisplayFeaturesOnThirdSplash = null;
        private Image mMultiDisplayFeaturesOnFourthSplash = null;
        /// <summary>
        /// Swapped for the no-features image when DVDMax and Zoom are both unsupported in Merge3.
        /// </summary>
        private Image mMerge3Splash = null;
        /// <summary>
        /// Loaded from one fixed resource with no overrides. The same holds for the 2x2 preview
        /// below.
        /// </summary>
        private Image mMerge4x1Splash = null;
        private Image mMerge2x2Splash = null;

        // icon images
        private Image mSingleNoFeatureIcon = null;
        /// <summary>
        /// Each icon follows the same override branches as the preview of its mode, so a link's
        /// image and its preview stay in step.
        /// </summary>
        private Image mSingleFeaturesOnSecondIcon = null;
        private Image mSingleFeaturesOnThirdIcon = null;
        private Image mCloneIcon = null;
        private Image mMerge2Icon = null;
        private Image mMerge2FeaturesOnThirdIcon = null;
        private Image mMerge2FeaturesOnFourthIcon = null;
        private Image mMultiDisplayIcon = null;
        private Image mMultiDisplayFeaturesOnThirdIcon = null;
        private Image mMultiDisplayFeaturesOnFourthIcon = null;
        /// <summary>
        /// Swapped together with mMerge3Splash and the Merge3 caption by the
        /// FeaturesSupportedInMerge3 test.
        /// </summary>
        private Image mMerge3Icon = null;
        private Image mMerge4x1Icon = null;
        private Image mMerge2x2Icon = null;

        // other
        private ControlDescriptionManager mDescManager = null;
        #endregion

        #region IPowerDeskPage Members

        #region properties

        /// <summary>
        /// Explicit interface implementation, so the title is reachable only through an
        /// IPowerDeskPage reference, as Validate does with a cast.
        /// </summary>
        string IPowerDeskPage.TitleText
        {
            // Also formatted into the message that Validate builds for an invalid page.
            get { return StaticManagers.StringManager.GetString("PanelTitle.MultiDisplaySetup"); }
        }

        /// <summary>
        /// Explicit interface member. The page keeps one image instance across calls.
        /// </summary>
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // Loaded on first access and then cached for the life of the page.
                if (mDefaultImage == null)
                {
                    // The ReadImage helper loads the named resource from this code's own assembly.
                    mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(System.Reflection.Assembly.GetExecutingAssembly(), "Desktop Use.png");
                }
                return mDefaultImage;
            }
        }

        /// <summary>
        /// Fetched from the string manager on every read and not cached, unlike the default image.
        /// </summary>
        string IPowerDeskPage.DefaultDescriptionText
        {
            get { return StaticManagers.StringManager.GetString("PanelMultiDisplay.Description.Default"); }
        }

        #endregion
        #region functions


        /// <summary>
        /// Called from the InitialDevice setter once the new clone and settings objects are stored,
        /// so the handlers attach to the current adapter.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            // Subscribes to whichever sources exist, and skips a null mCloneDH when clone is
            // unsupported. The flag is set either way, so a later call does not subscribe twice.
            if (!mEventsRegistred)
            {
                // Null when Clone.IsSupported was false at the last reinitialization.
                if (mCloneDH != null)
                {
                    // Clone changes can close the page; see CloneChanged.
                    mCloneDH.CloneChanged += new FeatureChangeHandler(CloneChanged);
                }
                if (mAdapterSettings != null)
                {
                    // Change notifications from this settings object refresh the page through
                    // AdapterSettingsChanged.
                    mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler(AdapterSettingsChanged);
                }
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Called from Dispose and from the InitialDevice setter. In the setter it runs before the
        /// fields are pointed at a new adapter's objects.
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred)
            {
                // The handler is removed from the same object it was added to, because the setter
                // unregisters before it replaces mCloneDH.
                if (mCloneDH != null)
                {
                    // Removing a newly created delegate works because delegates to the same method
                    // on the same instance compare equal.
                    mCloneDH.CloneChanged -= new FeatureChangeHandler(CloneChanged);
                }
                if (mAdapterSettings != null)
                {
                    // Mirrors the subscription on the settings object.
                    mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler(AdapterSettingsChanged);
                }
                // Cleared so the next register call attaches handlers to whatever objects the
                // fields then hold.
                mEventsRegistred = false;
            }
        }

        #endregion
        #endregion

        #region IPageDeviceSpecific Members

        #region properties

        /// <summary>
        /// The page is bound here: an assignment may rebuild every adapter-specific object, and it
        /// redraws the page when the page is visible.
        /// </summary>
        object IPageDeviceSpecific.InitialDevice
        {
			// Typed as object for the interface, but it holds the converted compatible adapter
			// rather than the value that was assigned.
			get { return mAdapter; }
			set 
            {
                // A value that is not an IAdapter becomes null here and is passed to IsCompatible
                // like any other value.
                IAdapter newAdapter = value as IAdapter;
				
                // Incompatible devices are rejected before any field changes, so a failed
                // assignment leaves the page bound to its previous adapter.
                if (!PowerDeskCompatibleAdapter.IsCompatible(newAdapter))
                {
					// The exception names the property as its parameter, since a setter has no
					// named argument.
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}
                
                // guard the changes
                IAdapter oldAdapter = mAdapter;
                // The previous adapter and its safe display are captured before mAdapter is
                // overwritten, so the two can be compared afterwards.
                IPowerDeskCompatibleDisplay previousDisplay = null;
                // On the first assignment there is no previous adapter, so previousDisplay stays
                // null.
                if (mAdapter != null)
                {
                    previousDisplay = mSafeDisplay;
                }

                // convert the new value into an acceptable type
                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(newAdapter);
				// Read once per assignment and kept. UpdateControlsVisibility reads
				// mAdapter.SafeDisplay again instead of using this field.
				mSafeDisplay = mAdapter.SafeDisplay;

                // Starts false, so a page whose adapter and display compare equal keeps its
                // subscriptions, images and converter.
                bool needToInitialize = false;
                // The safe display is compared as well as the adapter, so a changed display on the
                // same adapter still reinitializes. Example: reassigning the same adapter with the
                // same display, as Refresh does, skips the block below and only redraws the GUI if
                // the page is visible.
                if (!mAdapter.Equals(oldAdapter) || !mSafeDisplay.Equals(previousDisplay))
                {
                    needToInitialize = true;
                }
                                
                // do the initialization if the values changed
                if (needToInitialize)
                {
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
					
					// The events were unregistered from the old objects just above. They must be
					// registered again only after mCloneDH and mAdapterSettings point at the new
					// adapter's objects.
					mCloneSupported = Matrox.PowerDesk.Features.Clone.IsSupported(mAdapter);
                    if (mCloneSupported)
                    {
                        mCloneDH = CloneDualHeadSingleton.GetInstance(mAdapter);
                    }
                    else
                    {
                        // Cleared so RegisterEventsWhenBecomeVisible skips the clone event and the
                        // previous adapter's object is not kept.
                        mCloneDH = null;
                    }
					
					// Settings object for this adapter; its change event refreshes the page.
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

                    // Rebuilt for the new adapter. UpdateControlsVisibility and the help link
                    // click both use it.
                    mHelpTopicLauncher = new HelpTopicLauncher(mAdapter);
				
					// Built before InitRadioButtons and UpdateAllControls, which read the current
					// and supported modes from it.
					mDesktopUsageModeConverter = new DesktopUsageModeConverter(mAdapter, true);

					((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

                    // Requires the page to be hosted in a FormControlPanel by now, because it
                    // takes the description manager from TopLevelControl.
                    UpdateImagesAndDescriptions();
                }

                // update the GUI if visible
                if (this.Visible)
                {
                    // The radio buttons are set from the current mode first, so
                    // SelectedRadioButtonMonitorCount has a value when UpdateAllControls filters
                    // the links. When the page is hidden, the VisibleChanged handler does this
                    // work later.
                    InitRadioButtons();
                    UpdateAllControls();
                }
			}
		}

        /// <summary>
        /// Explicit interface member that lets the host request a refresh without passing the
        /// adapter again.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
            // Reassigning the current device reruns the setter. Reinitialization happens only if
            // the adapter or safe display no longer compares equal, but a visible page always
            // redraws. A device that was never assigned is null and is skipped.
            object value = ((IPageDeviceSpecific)this).InitialDevice;
            if (value != null)
            {
                ((IPageDeviceSpecific)this).InitialDevice = value;
            }

        }

        /// <summary>
        /// Checks the bound adapter and whether the page applies to it, and builds user-facing
        /// details when it does not.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            // All three flags start true and are only switched to false below. details starts
            // empty, so a valid page returns an empty string.
            bool valid = true;
            bool invalidDevice = true;
            bool displaySupported = true;
            details = "";

            // Assumes InitialDevice was assigned, since mAdapter is dereferenced without a null
            // check.
            if (!mAdapter.Valid)
            {
                // The chained assignment clears both valid and invalidDevice, so invalidDevice
                // being false means the adapter is invalid.
                valid = invalidDevice = false;
            }
            // The display test runs only for a valid adapter, so at most one of the two detail
            // lines below is added.
            if (mAdapter.Valid && !PanelShouldBeDisplayed(mAdapter))
            {
                // PanelShouldBeDisplayed catches and logs its own exceptions, so a failure there
                // counts as an unsupported display here.
                valid = displaySupported = false;
            }

            if (!valid)
            {
                // The resource string is used as a format string with the page title as its single
                // argument.
                string details2 = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                // Example: a valid adapter whose monitor cache is not adjustable yields the
                // formatted page message, then CRLF, then the NothingAvailable text. An invalid
                // adapter yields the same first line followed by the DeviceInvalid text. A valid
                // page returns true with empty details.
                details = String.Format(details2, ((IPowerDeskPage)this).TitleText);
            }

            if (!invalidDevice)
            {
                // The lines are joined with CRLF.
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            if (!displaySupported)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }

            return valid;
        }

        #endregion
        #endregion

        #region static functions

        /// <summary>
        /// Decides whether the page applies to an adapter. It returns true only when the adapter is
        /// compatible and its MonitorCache setting is both supported and adjustable. Any exception
        /// is logged and gives false, so callers can use the method as a plain test.
        /// </summary>
        public static bool PanelShouldBeDisplayed(Matrox.PowerDesk.Devices.IAdapter adapter)
        {
            bool result = false;
            // The try covers the conversion and both settings queries.
            try
            {
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    // The conversion and the settings lookup run only after IsCompatible returns
                    // true.
                    IPowerDeskCompatibleAdapter compatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                    IPowerDeskCompatibleAdapterSettings compatibleAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(compatibleAdapter);

                    // The && short-circuits, so IsAdjustable is queried only when MonitorCache is
                    // supported.
                    result = (compatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.MonitorCache) &&
                        compatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.MonitorCache));
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the result stays false.
                Matrox.PowerDesk.Log.WriteException(ex);
            }

            // False for an incompatible adapter, for a MonitorCache setting that is unsupported or
            // not adjustable, and after any exception.
            return result;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Wired to VisibleChanged in InitializeComponent. When InitialDevice was set while the
        /// page was hidden, this handler brings the page up to date.
        /// </summary>
        private void PanelMultiDisplaySettings_VisibleChanged(object sender, System.EventArgs e)
        {
            // Refreshes only when the page becomes visible; hiding it does nothing here.
            if (this.Visible)
            {
                // Sets the monitor-count button from the current mode before the links are
                // filtered against it.
                InitRadioButtons();
                UpdateAllControls();
            }
        }

        #endregion

        #region graphical stuffs
        /// <summary>
        /// Checks the radio button whose monitor count fits the current mode. Checked is set
        /// without mInternalUpdate, so each change raises RadioButton_CheckedChanged and runs
        /// UpdateControlsVisibility before the caller's own UpdateAllControls. A mode not listed
        /// leaves the previous selection as it was. Example: MultiDisplayFeaturesOnFourth checks
        /// RadioButtonThree, which matches the 3 stored in that link's DesktopModeData.
        /// </summary>
        private void InitRadioButtons()
        {
            // Read from the converter, so the check follows the adapter's mode at this moment
            // rather than an earlier click.
            switch (mDesktopUsageModeConverter.CurrentDesktopUsageMode)
            {
                // One monitor, matching the count of 1 in the SingleNoFeature link's tag.
                case Matrox.PowerDesk.Devices.DesktopUsageMode.SingleNoFeature:
                    RadioButtonOne.Checked = true;
                    break;
                // These five modes all carry a monitor count of 2 in their link tags. CloneTV is
                // the Clone link's mode.
                case Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnSecond:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnThird:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplay:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.CloneTV:
                    RadioButtonTwo.Checked = true;
                    break;
                // These five modes carry a count of 3 in their link tags.
                case Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnThird:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnFourth:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnThird:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnFourth:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge3:
                    RadioButtonThree.Checked = true;
                    break;
                // The two four-output merges, both tagged with a count of 4.
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge4x1:
                case Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2x2:
                    RadioButtonFour.Checked = true;
                    break;
                // Any other mode leaves the checked button unchanged, so the links are filtered by
                // whichever count was checked before.
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads every preview, icon, link caption and description for the adapter. It registers
        /// them with the control panel's description manager, tags each mode link with a
        /// DesktopModeData and tags each radio button with an int monitor count. Defaults load
        /// first, then overrides apply in this order: transmitter, HDTV, medical grayscale, Merge3
        /// without features, so the later condition wins where two touch the same image. Example:
        /// with a transmitter and a medical grayscale card, mMerge2Splash ends up as the nf image,
        /// not the TV one.
        /// </summary>
        private void UpdateImagesAndDescriptions()
        {
            // Uses the same resource type as the designer, so the captions reset below get their
            // design-time text for the current UI culture.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelMultiDisplaySettings));
            // This assembly is passed to every ReadImage call below.
            Assembly assembly = Assembly.GetExecutingAssembly();

            // Attached monitors and UI style are read once here. Later changes show up only when
            // InitialDevice reinitializes.
            bool transmitterAttached = mAdapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.Transmitter);
            bool hdtvAttached = mAdapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.HDTV);
            // Either medical grayscale style counts as a medical card for the overrides below.
            bool medicalGrayscaleCard = (mAdapter.UIStyle == Matrox.PowerDesk.Devices.UIStyle.MedicalGrayscale || mAdapter.UIStyle == Matrox.PowerDesk.Devices.UIStyle.MedicalGrayscalePlus);

            // These three descriptions start empty, get their defaults below, and may be replaced
            // by the medical branch.
            string singleDescription = "";
            string merge2Description = "";
            string multiDisplayDescription = "";

            // default images for every panel
            mSingleNoFeatureSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1 splash.png");
            mSingleFeaturesOnSecondSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1 splash.png");
            mCloneSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_clone splash.png");
            // Default Merge2 preview. The TV and nf branches below can replace it, and the nf
            // branch runs last.
            mMerge2Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched splash.png");
            mMerge2FeaturesOnThirdSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched splash.png");
            mMultiDisplaySplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent splash.png");
            mMultiDisplayFeaturesOnThirdSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent splash.png");
            mMerge3Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "3_stretched splash.png");
            // The four-output previews have one variant each, and no branch below touches them.
            mMerge4x1Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "4x1_stretched_no_features splash.png");
            mMerge2x2Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2x2_stretched_no_features splash.png");

            // The default icons mirror the default previews one for one.
            mSingleNoFeatureIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1 icon.png");
            mSingleFeaturesOnSecondIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1 icon.png");
            mCloneIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_clone icon.png");
            mMerge2Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched icon.png");
            mMerge2FeaturesOnThirdIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched icon.png");
            mMultiDisplayIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent icon.png");
            mMultiDisplayFeaturesOnThirdIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent icon.png");
            mMerge3Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "3_stretched icon.png");
            mMerge4x1Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "4x1_stretched_no_features icon.png");
            mMerge2x2Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2x2_stretched_no_features icon.png");

            // Captions are reset from resources on every call, so overrides left from an earlier
            // adapter do not persist.
            ImageLinkSingleNoFeature.Text = resources.GetString("ImageLinkSingleNoFeature.Text");
            // Only captions that a branch below may change are reset. The other captions keep
            // their designer text.
            ImageLinkSingle.Text = resources.GetString("ImageLinkSingle.Text");
            ImageLinkMerge2.Text = resources.GetString("ImageLinkMerge2.Text");
            ImageLinkMultiDisplays.Text = resources.GetString("ImageLinkMultiDisplays.Text");
            ImageLinkMerge2FeaturesOnThird.Text = resources.GetString("ImageLinkMerge2FeaturesOnThird.Text");
            ImageLinkMultiDisplaysFeaturesOnThird.Text = resources.GetString("ImageLinkMultiDisplaysFeaturesOnThird.Text");
            ImageLinkMerge3.Text = resources.GetString("ImageLinkMerge3.Text");
            // Default descriptions for the three modes that the medical branch can reword.
            singleDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.SingleNoFeature");
            merge2Description = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2");
            multiDisplayDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplay");


            // change the active/inactive images depending on the adapter's settings
            if (transmitterAttached)
            {
                // With a transmitter, six two-output and feature-on-third modes get TV variants
                // for both preview and icon.
                mSingleFeaturesOnSecondSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_TV splash.png");
                mCloneSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_clone_TV splash.png");
                mMerge2Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched_TV splash.png");
                mMerge2FeaturesOnThirdSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched_TV splash.png");
                mMultiDisplaySplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent_TV splash.png");
                mMultiDisplayFeaturesOnThirdSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent_TV splash.png");

                mSingleFeaturesOnSecondIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_TV icon.png");
                mCloneIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_clone_TV icon.png");
                mMerge2Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched_TV icon.png");
                mMerge2FeaturesOnThirdIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched_TV icon.png");
                mMultiDisplayIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent_TV icon.png");
                mMultiDisplayFeaturesOnThirdIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent_TV icon.png");
            }
            if (hdtvAttached)
            {
                // The on-third and on-fourth previews and icons for these three modes are assigned
                // only in this branch. Without an HDTV they keep whatever they held before, which
                // is null on the first call.
                mSingleFeaturesOnThirdSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_HDTV splash.png");
                mMerge2FeaturesOnFourthSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched_HDTV splash.png");
                mMultiDisplayFeaturesOnFourthSplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent_HDTV splash.png");

                mSingleFeaturesOnThirdIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "1+1_HDTV icon.png");
                mMerge2FeaturesOnFourthIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_stretched_HDTV icon.png");
                mMultiDisplayFeaturesOnFourthIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2+1_independent_HDTV icon.png");

                // change the ImageLink.Text
                if (transmitterAttached)
                {
                    // These caption changes need both a transmitter and an HDTV attached.
                    ImageLinkSingle.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Single");
                    // These caption overrides replace the defaults reset above. The medical branch
                    // does not touch these three links.
                    ImageLinkMerge2FeaturesOnThird.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Merge2");
                    ImageLinkMultiDisplaysFeaturesOnThird.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Independent2");
                }
            }
            // Only the Merge2 and MultiDisplay images are replaced here. The other TV images
            // loaded above are kept on a medical card.
            if (medicalGrayscaleCard)
            {
                mMerge2Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched_nf splash.png");
                mMultiDisplaySplash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent_nf splash.png");

                mMerge2Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_stretched_nf icon.png");
                mMultiDisplayIcon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "2_independent_nf icon.png");

                // change the graphical feature depending on the UI Style
                ImageLinkSingleNoFeature.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Single");
                ImageLinkMerge2.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Merge2");
                ImageLinkMultiDisplays.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Independent2");
                // The medical descriptions replace the defaults and reach the tags and description
                // entries built below.
                singleDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.Single");
                merge2Description = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.Merge2");
                multiDisplayDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.MultiDisplay");
            }

            // Evaluated against the adapter just stored in mAdapter.
            if (!this.FeaturesSupportedInMerge3)
            {
                // No-features variants for Merge3. The caption swap below keeps the link text
                // consistent with the new images.
                mMerge3Splash = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "3_stretched_no_features splash.png");
                mMerge3Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "3_stretched_no_features icon.png");
                ImageLinkMerge3.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Mode.Merge3NoFeatures");
            }

            // The feature-on-second text serves both the SingleFeaturesOnSecond and
            // SingleFeaturesOnThird links.
            string singleFeaturesOnSecondDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Single");
            string cloneDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Clone");
            string merge2FeaturesOnThirdDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2FeaturesOnThird");
            string merge2FeaturesOnFourthDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2FeaturesOnFourth");
            string multiDisplayFeaturesOnThirdDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplayFeaturesOnThird");
            string multiDisplayFeaturesOnFourthDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplayFeaturesOnFourth");
            string merge3Description = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge3");
            string merge4x1Description = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge4x1");
            string merge2x2Description = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2x2");

            // Descriptions for the monitor-count buttons, which are registered without preview
            // images.
            string radioOneDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.OneMonitor");
            string radioTwoDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.TwoMonitors");
            string radioThreeDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.ThreeMonitors");
            string radioFourDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.FourMonitors");

            string backDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            string displayPropertiesDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.DisplayProperties");
            string layoutDescription = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MergeLayout");
            string hotkeyDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");
            string helpDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Help");

            // add controls with description info
            FormControlPanel controlPanel = (Matrox.PowerDesk.UI.FormControlPanel)this.TopLevelControl;
            // The manager belongs to the hosting form, so the entries added here live in the
            // form's manager. The cast assumes the top-level control is a FormControlPanel.
            mDescManager = controlPanel.ControlDescriptionManager;

            // The three-argument AddControl pairs a description with a preview. These entries use
            // the images chosen above.
            mDescManager.AddControl(ImageLinkSingle, singleFeaturesOnSecondDescription, mSingleFeaturesOnSecondSplash);
            // Shares the description string of the feature-on-second link; only the preview image
            // differs.
            mDescManager.AddControl(ImageLinkSingleFeatureOnThirdOutput, singleFeaturesOnSecondDescription, mSingleFeaturesOnThirdSplash);
            // Uses singleDescription, which the medical branch may have replaced.
            mDescManager.AddControl(ImageLinkSingleNoFeature, singleDescription, mSingleNoFeatureSplash);
            mDescManager.AddControl(ImageLinkClone, cloneDescription, mCloneSplash);
            mDescManager.AddControl(ImageLinkMerge2, merge2Description, mMerge2Splash);
            mDescManager.AddControl(ImageLinkMerge2FeaturesOnThird, merge2FeaturesOnThirdDescription, mMerge2FeaturesOnThirdSplash);
            mDescManager.AddControl(ImageLinkMerge2FeaturesOnFourth, merge2FeaturesOnFourthDescription, mMerge2FeaturesOnFourthSplash);
            mDescManager.AddControl(ImageLinkMultiDisplays, multiDisplayDescription, mMultiDisplaySplash);
            mDescManager.AddControl(ImageLinkMultiDisplaysFeaturesOnThird, multiDisplayFeaturesOnThirdDescription, mMultiDisplayFeaturesOnThirdSplash);
            mDescManager.AddControl(ImageLinkMultiDisplaysFeaturesOnFourth, multiDisplayFeaturesOnFourthDescription, mMultiDisplayFeaturesOnFourthSplash);
            mDescManager.AddControl(ImageLinkMerge3, merge3Description, mMerge3Splash);
            mDescManager.AddControl(ImageLinkMerge4x1, merge4x1Description, mMerge4x1Splash);
            mDescManager.AddControl(ImageLinkMerge2x2, merge2x2Description, mMerge2x2Splash);

            // The radio buttons are registered with text only, using the two-argument AddControl.
            mDescManager.AddControl(RadioButtonOne, radioOneDescription);
            mDescManager.AddControl(RadioButtonTwo, radioTwoDescription);
            mDescManager.AddControl(RadioButtonThree, radioThreeDescription);
            mDescManager.AddControl(RadioButtonFour, radioFourDescription);
            
            // The navigation and advanced-option links also get text-only entries.
            mDescManager.AddControl(ImageLinkBack, backDescription);
            mDescManager.AddControl(ImageLinkDisplayProperties, displayPropertiesDescription);
            mDescManager.AddControl(ImageLinkSetMergeOutputsLayout, layoutDescription);
            mDescManager.AddControl(ImageLinkHotkeys, hotkeyDescription);
            mDescManager.AddControl(ImageLinkHelp, helpDescription);

            // Registered with empty text. UpdateSelectionControls later fills in the selected
            // mode's description and preview.
            mDescManager.AddControl(PictureBoxCurrentSelection, "");
            mDescManager.AddControl(LabelCurrentSelection, "");

            // set tag for each image link
            ImageLinkSingle.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnSecond,
                2, mSingleFeaturesOnSecondSplash, mSingleFeaturesOnSecondIcon, singleFeaturesOnSecondDescription);
            // Each tag carries the monitor count that UpdateControlsVisibility compares with the
            // checked radio button. The link shows the same icon stored in the tag, so the
            // current-selection box can reuse it.
            ImageLinkSingle.Image = mSingleFeaturesOnSecondIcon;

            // Same monitor count as the feature-on-second link, so both can show under
            // RadioButtonTwo when supported.
            ImageLinkSingleFeatureOnThirdOutput.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnThird,
                2, mSingleFeaturesOnThirdSplash, mSingleFeaturesOnThirdIcon, singleFeaturesOnSecondDescription);
            ImageLinkSingleFeatureOnThirdOutput.Image = mSingleFeaturesOnThirdIcon;

            // This is the only tag with a count of 1.
            ImageLinkSingleNoFeature.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleNoFeature,
                1, mSingleNoFeatureSplash, mSingleNoFeatureIcon, singleDescription);
            ImageLinkSingleNoFeature.Image = mSingleNoFeatureIcon;

            // The tag's mode is CloneTV, and a click on this link writes that mode to the
            // converter.
            ImageLinkClone.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.CloneTV,
                2, mCloneSplash, mCloneIcon, cloneDescription);
            ImageLinkClone.Image = mCloneIcon;

            ImageLinkMultiDisplays.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplay,
                2, mMultiDisplaySplash, mMultiDisplayIcon, multiDisplayDescription);
            ImageLinkMultiDisplays.Image = mMultiDisplayIcon;

            // Three-monitor mode, shown only while RadioButtonThree is checked and the mode is
            // supported.
            ImageLinkMultiDisplaysFeaturesOnThird.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnThird,
                3, mMultiDisplayFeaturesOnThirdSplash, mMultiDisplayFeaturesOnThirdIcon, multiDisplayFeaturesOnThirdDescription);
            ImageLinkMultiDisplaysFeaturesOnThird.Image = mMultiDisplayFeaturesOnThirdIcon;

            ImageLinkMultiDisplaysFeaturesOnFourth.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnFourth,
                3, mMultiDisplayFeaturesOnFourthSplash, mMultiDisplayFeaturesOnFourthIcon, multiDisplayFeaturesOnFourthDescription);
            ImageLinkMultiDisplaysFeaturesOnFourth.Image = mMultiDisplayFeaturesOnFourthIcon;

            ImageLinkMerge2.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2,
                2, mMerge2Splash, mMerge2Icon, merge2Description);
            ImageLinkMerge2.Image = mMerge2Icon;

            ImageLinkMerge2FeaturesOnThird.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnThird,
                3, mMerge2FeaturesOnThirdSplash, mMerge2FeaturesOnThirdIcon, merge2FeaturesOnThirdDescription);
            ImageLinkMerge2FeaturesOnThird.Image = mMerge2FeaturesOnThirdIcon;

            ImageLinkMerge2FeaturesOnFourth.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnFourth,
                3, mMerge2FeaturesOnFourthSplash, mMerge2FeaturesOnFourthIcon, merge2FeaturesOnFourthDescription);
            ImageLinkMerge2FeaturesOnFourth.Image = mMerge2FeaturesOnFourthIcon;

            ImageLinkMerge3.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge3,
                3, mMerge3Splash, mMerge3Icon, merge3Description);
            ImageLinkMerge3.Image = mMerge3Icon;

            // Four-monitor modes, shown only under RadioButtonFour.
            ImageLinkMerge4x1.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge4x1,
                4, mMerge4x1Splash, mMerge4x1Icon, merge4x1Description);
            ImageLinkMerge4x1.Image = mMerge4x1Icon;

            ImageLinkMerge2x2.Tag = new DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2x2,
                4, mMerge2x2Splash, mMerge2x2Icon, merge2x2Description);
            ImageLinkMerge2x2.Image = mMerge2x2Icon;

            // Int tags read back by SelectedRadioButtonMonitorCount. Until they are set, that
            // property falls back to 1.
            RadioButtonOne.Tag = 1;
            RadioButtonTwo.Tag = 2;
            RadioButtonThree.Tag = 3;
            RadioButtonFour.Tag = 4;
        }

        /// <summary>
        /// Value stored in a mode link's Tag. As a struct it is boxed into Tag and copied out on
        /// each read, so changing a field of a read copy leaves the tag unchanged.
        /// </summary>
        private struct DesktopModeData
        {
            /// <summary>
            /// Compared with the converter's current mode and with each entry of the supported
            /// list.
            /// </summary>
            public Matrox.PowerDesk.Devices.DesktopUsageMode mode;
            /// <summary>
            /// Compared with SelectedRadioButtonMonitorCount to decide whether the link is visible.
            /// </summary>
            public int numberOfMonitorsUsed;
            /// <summary>
            /// Passed to the description manager for the current-selection controls.
            /// </summary>
            public Image splashImage;
            /// <summary>
            /// Shown in PictureBoxCurrentSelection when this mode is current.
            /// </summary>
            public Image iconImage;
            /// <summary>
            /// Given to the description manager for the current-selection controls.
            /// </summary>
            public string descriptionText;
            /// <summary>
            /// Every field is assigned, as a struct constructor must do before it returns.
            /// </summary>
            public DesktopModeData(Matrox.PowerDesk.Devices.DesktopUsageMode thisMode, int thisNumberOfMonitorsUsed, Image splash, Image icon, string description)
            {
                mode = thisMode;
                numberOfMonitorsUsed = thisNumberOfMonitorsUsed;
                splashImage = splash;
                iconImage = icon;
                descriptionText = description;
            }
        }

        #endregion

        #region on-demand update data

        /// <summary>
        /// Called from every refresh path: visibility change, InitialDevice, link clicks, and clone
        /// and adapter notifications.
        /// </summary>
        private void UpdateAllControls()
        {
            // Selection runs first, then visibility. The visibility pass skips the current mode,
            // so that mode's link stays hidden.
            UpdateSelectionControls();
            UpdateControlsVisibility();
        }

        /// <summary>
        /// Shows the current mode in the selection area. The link whose tag matches is hidden, and
        /// its icon, caption, description and preview are copied to PictureBoxCurrentSelection and
        /// LabelCurrentSelection; every other tagged link is enabled. If no link matches, the
        /// selection area keeps its previous contents.
        /// </summary>
        private void UpdateSelectionControls()
        {
            // Set for the whole pass so changes made here are not taken as user input.
            mInternalUpdate = true;

            // Read once, so every link in the loop is compared with the same mode.
            Matrox.PowerDesk.Devices.DesktopUsageMode mode = mDesktopUsageModeConverter.CurrentDesktopUsageMode;

            // Walks only the direct children of PanelTasks.
            foreach (Control control in PanelTasks.Controls)
            {
                // Skips children that are not image links or whose tag is not a DesktopModeData,
                // including links that are not yet tagged.
                if (control is SolleNix.ImageLink && control.Tag is DesktopModeData)
                {
                    // Unboxes a copy of the tag.
                    DesktopModeData data = (DesktopModeData)control.Tag;
                    if (data.mode == mode)
                    {
                        // Hidden because the selection area already shows this mode.
                        control.Visible = false;
                        // The icon in the tag is the one the link shows, so the selection box
                        // matches the hidden link.
                        PictureBoxCurrentSelection.Image = data.iconImage;
                        // The caption is taken from the link, so any caption override made in
                        // UpdateImagesAndDescriptions also appears here.
                        LabelCurrentSelection.Text = control.Text;

                        // Both selection controls get the same description and preview, so each
                        // carries the selected mode's information.
                        mDescManager.UpdateControl(PictureBoxCurrentSelection, data.descriptionText, data.splashImage);
                        mDescManager.UpdateControl(LabelCurrentSelection, data.descriptionText, data.splashImage);
                    }
                    else // enable this control
                    {
                        // Links are only ever enabled here, never disabled; visibility is what
                        // removes unsuitable modes.
                        control.Enabled = true;
                    }
                }
            }

            // Cleared once the loop ends, so user changes to the radio buttons are handled again.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Decides which links, labels and advanced options show for the current mode and the
        /// checked radio button. Any exception is logged and the rest of the pass is skipped.
        /// mInternalUpdate is still cleared because its reset follows the catch.
        /// </summary>
        private void UpdateControlsVisibility()
        {
            // Set so any CheckedChanged raised by UpdateRadioButtons is ignored.
            mInternalUpdate = true;

            try
            {
                // update the help visibility
                ImageLinkHelp.Visible = mHelpTopicLauncher.IsValid(FileHelpTopic.MultiDisplaySetup);

                // The current mode is read again rather than passed in, so it reflects a change
                // made just before the call.
                Matrox.PowerDesk.Devices.DesktopUsageMode mode = mDesktopUsageModeConverter.CurrentDesktopUsageMode;

                // update the radio buttons
                this.UpdateRadioButtons(mode);

                // update the visible control buttons
                Matrox.PowerDesk.Devices.DesktopUsageMode[] supportedModes = mDesktopUsageModeConverter.SupportedDesktopUsageMode;
                // Read after UpdateRadioButtons, so it reflects any checked state that call set.
                int numberDisplaysRequired = this.SelectedRadioButtonMonitorCount;

                // Same walk as in UpdateSelectionControls, over the direct children of PanelTasks.
                foreach (Control control in PanelTasks.Controls)
                {
                    if (control is SolleNix.ImageLink && control.Tag is DesktopModeData)
                    {
                        DesktopModeData data = (DesktopModeData)control.Tag;
                        // Stays false unless the match below succeeds.
                        bool found = false;
                        
                        // The current mode is never offered as a choice. For every other link, the
                        // first matching supported mode decides: the link shows only if its
                        // monitor count equals the checked button's. Example: current mode Merge2,
                        // RadioButtonTwo checked, MultiDisplay and CloneTV supported. The
                        // MultiDisplays and Clone links (2 monitors) show, Merge2's link stays
                        // hidden, and Merge3's (3) is hidden.
                        if (data.mode != mode)
                        {
                            // Linear scan of the supported list. Its order does not matter,
                            // because only the first equal entry is used.
                            foreach (Matrox.PowerDesk.Devices.DesktopUsageMode supportedMode in supportedModes)
                            {
                                if (data.mode == supportedMode)
                                {
                                    if (data.numberOfMonitorsUsed == numberDisplaysRequired)
                                    {
                                        found = true;
                                    }
                                    // Stops at the first equal entry whether or not the monitor
                                    // counts matched.
                                    break;
                                }
                            }
                        }
                        // False also for links whose mode is unsupported, or supported but tied to
                        // another monitor count.
                        control.Visible = found;
                    }
                }

                // update the available configurations label and group box
                LabelAvailableConfigurations.Visible = (supportedModes.Length > 1);
                // With one supported mode or none there is nothing to switch to, so the label and
                // the monitor-count group are both hidden.
                GroupBoxNumberOfMonitors.Visible = (supportedModes.Length > 1);

                bool merge3Supported = false;
                {
                    // update the Merge Layout information
                    IPowerDeskCompatibleDisplaySettings dispSettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mAdapter.SafeDisplay);
                    // Support for the FeatureAreas display setting drives the layout link and its
                    // spacer panel together.
                    merge3Supported = dispSettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.FeatureAreas);
                }
                // The chained assignment gives the layout link and its spacer the same Visible
                // value.
                ImageLinkSetMergeOutputsLayout.Visible = PanelSetMergeOutputsLayoutTopMargin.Visible = merge3Supported;

                // update the hotkeys
                Type[] hotkeysTypes = PluginFinder.GetTypesByInterface(Matrox.PowerDesk.PowerDeskPlugins.Plugins, typeof(Matrox.PowerDesk.Hotkeys.IHotkeysManager));
                // The hotkeys link needs at least one hotkeys manager plugin and both a
                // transmitter and an HDTV attached.
                ImageLinkHotkeys.Visible = (hotkeysTypes.Length > 0 
                        && mAdapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.Transmitter) 
                        && mAdapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.HDTV));
                // The enabled state is set only for a visible link. A hidden link keeps its
                // previous Enabled value.
                if (ImageLinkHotkeys.Visible)
                {
                    bool supported = false;
                    // Enabled only when a whole pair of modes is supported, where the two modes
                    // differ only in which output carries the features: second and third, Merge2
                    // on third and fourth, or MultiDisplay on third and fourth. Example: if only
                    // Merge2FeaturesOnThird is supported, the link stays visible but disabled.
                    if ((mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnSecond) 
                        && mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeaturesOnThird)) ||
                        (mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnThird) && 
                        mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeaturesOnFourth)) ||
                        (mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnThird) 
                        && mDesktopUsageModeConverter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeaturesOnFourth)))
                    {
                        supported = true;
                    }
                    ImageLinkHotkeys.Enabled = supported;
                }

            }
            catch (Exception ex)
            {
                // The exception goes to the log only, and nothing is shown to the user.
                Log.WriteException(ex);
            }

            mInternalUpdate = false;
        }

        /// <summary>
        /// Get the currently selected number of displays in the Number of Displays radio buttons
        /// If no button is selected, return 1
        /// </summary>
        private int SelectedRadioButtonMonitorCount
        {
            get
            {
                // Returns the tag of the first checked button. Within one container at most one
                // radio button is checked, so the order does not matter.
                foreach (Control control in PanelRadioButtons.Controls)
                {
                    // The as-cast gives null for a child that is not a radio button.
                    RadioButton rdoButton = (control as System.Windows.Forms.RadioButton);
                    // Tag is int is true only for a boxed int, as set in
                    // UpdateImagesAndDescriptions.
                    if (rdoButton != null && rdoButton.Checked && rdoButton.Tag is int)
                    {
                        // Unboxes the monitor count, which is 1 to 4 for the buttons tagged in
                        // UpdateImagesAndDescriptions.
                        return (int)rdoButton.Tag;
                    }
                }
                // Also reached when the checked button's Tag is not yet an int.
                return 1;
            }
        }

        #endregion

        #region other event handlers

        /// <summary>
        /// Subscribed only while mEventsRegistred is true and clone is supported for the bound
        /// adapter.
        /// </summary>
        private void CloneChanged(object sender, FeatureChanges changes)
        {
            // Notifications this page raised itself are ignored.
            if (sender != this)
            {
                // A clone state or mode change closes the page and returns to the previous
                // sub-panel; any other change only refreshes. Example: CloneState combined with
                // other flags still closes the page.
                if (((changes & FeatureChanges.CloneState) == FeatureChanges.CloneState) ||
                    ((changes & FeatureChanges.Mode) == FeatureChanges.Mode))
                {
                    ClosePanel();
                }
                else
                {
                    // Refreshes without InitRadioButtons, so the checked count is kept.
                    UpdateAllControls();
                }
            }
        }

        /// <summary>
        /// Handler for AdapterSettingsChanged on mAdapterSettings.
        /// </summary>
        private void AdapterSettingsChanged(object sender)
        {
            // The refresh does not rerun InitRadioButtons, so the checked monitor count stays as
            // the user left it.
            if (sender != this)
            {
                UpdateAllControls();
            }
        }

        #endregion

        #region button event handlers

        /// <summary>
        /// Shared by the back link and by clone state or mode changes.
        /// </summary>
        private void ClosePanel()
        {
            // Assumes the page is hosted in a FormControlPanel.
            Matrox.PowerDesk.UI.FormControlPanel controlPanel = (Matrox.PowerDesk.UI.FormControlPanel)this.TopLevelControl;
            // The host form decides which sub-panel is shown next.
            controlPanel.ShowPreviousSubPanel();
        }

        /// <summary>
        /// Converts the Merge3 desktop mode into a display setup and asks whether DVDMax or Zoom is
        /// supported on it. A false result selects the no-features Merge3 image and caption.
        /// </summary>
        private bool FeaturesSupportedInMerge3
        {
            // Computed on each read against whatever mAdapter holds at that moment.
            get
            {
                // check if features are supported in Merge3
                Matrox.PowerDesk.Escapes.DisplaySetup displaySetupMerge3 = Matrox.PowerDesk.Devices.DesktopModeConverter.FromDesktopMode(Matrox.PowerDesk.Devices.DesktopMode.Merge3);

                // The || short-circuits, so Zoom is queried only when DVDMax is unsupported.
                return (Matrox.PowerDesk.Features.DVDMax.IsSupported(mAdapter, displaySetupMerge3) ||
                        Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter, displaySetupMerge3));
            }
        }

        /// <summary>
        /// Wired in InitializeComponent as the Click handler of all thirteen mode links.
        /// </summary>
        private void ImageLinkMultiDisplaySettings_Click(object sender, System.EventArgs e)
        {
            if (sender is SolleNix.ImageLink)
            {
                // One handler serves every mode link. The link's tag, not which sender it is,
                // tells which mode to apply.
                object tag = ((SolleNix.ImageLink)sender).Tag;
                // A link without a DesktopModeData tag does nothing when clicked.
                if (tag != null && tag is DesktopModeData)
                {
                    // Only the mode of the unboxed tag is used. Writing it to the converter is
                    // what changes the adapter's mode.
                    DesktopModeData data = (DesktopModeData)((SolleNix.ImageLink)sender).Tag;

                    // change the current desktop mode to match our clicked button
                    mDesktopUsageModeConverter.CurrentDesktopUsageMode = data.mode;

                    // update the rest of the controls
                    UpdateAllControls();
                }
            }
        }

        /// <summary>
        /// Starts rundll32 to run shell32's Control_RunDLL entry on desk.cpl through the shell. The
        /// process is not waited on, so the page returns at once.
        /// </summary>
        private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
        {
            //RundDll32 method
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "rundll32.exe";
            // Arguments in the form rundll32 expects: the DLL name, a comma, the entry point, then
            // the applet argument string.
            process.StartInfo.Arguments = "shell32.dll,Control_RunDLL desk.cpl,,3";
            // With UseShellExecute, the shell locates rundll32.exe.
            process.StartInfo.UseShellExecute = true;
            process.Start();
            // Disposing the Process object frees its handle, and the started process keeps
            // running.
            process.Dispose();

        }

        /// <summary>
        /// Opens the hotkeys dialog using up to three plugins. The caption comes from an
        /// IHotkeysPlugIn type in the hotkeys assembly; the trailing comma in the prefix means only
        /// that exact simple name matches, because a full name continues with a comma and the
        /// version. Manager and assigner are the first types found. If either is missing, no dialog
        /// opens; without the plugin, the dialog is built without a caption.
        /// </summary>
        private void ImageLinkHotkeys_Click(object sender, System.EventArgs e)
        {
            // Stays null when no plugin type comes from the hotkeys assembly.
            Matrox.PowerDesk.Hotkeys.IHotkeysPlugIn hotkeysPlugIn = null;
            
            Type[] types = PluginFinder.GetTypesByInterface(Matrox.PowerDesk.PowerDeskPlugins.Plugins, typeof(Matrox.PowerDesk.Hotkeys.IHotkeysPlugIn));
            foreach (Type t in types)
            {
                // narrow the search to the hotkeys assembly
                if (t.Assembly.FullName.StartsWith("Matrox.PowerDesk.Hotkeys,"))
                {
                    // Stops at the first matching type.
                    hotkeysPlugIn = (Matrox.PowerDesk.Hotkeys.IHotkeysPlugIn)(PluginInstances.GetPlugin(t));
                    break;
                }
            }
            // Reuses the types variable for the manager search.
            types = PluginFinder.GetTypesByInterface(Matrox.PowerDesk.PowerDeskPlugins.Plugins, typeof(Matrox.PowerDesk.Hotkeys.IHotkeysManager));
            // Without a manager type the click does nothing.
            if (types.Length > 0)
            {
                // The first manager type found is used even if several exist.
                Matrox.PowerDesk.Hotkeys.IHotkeysManager hotkeysManager = (Matrox.PowerDesk.Hotkeys.IHotkeysManager)(PluginInstances.GetPlugin(types[0]));
                // The assigner is looked up only after a manager was found.
                types = PluginFinder.GetTypesByInterface(Matrox.PowerDesk.PowerDeskPlugins.Plugins, typeof(Matrox.PowerDesk.Hotkeys.IHotkeysAssigner));
                if (types.Length > 0)
                {
                    Matrox.PowerDesk.Hotkeys.IHotkeysAssigner assigner = (Matrox.PowerDesk.Hotkeys.IHotkeysAssigner)(PluginInstances.GetPlugin(types[0]));
                    FormHotkeys formHotkeys;
                    if (hotkeysPlugIn != null)
                    {
                        // The plugin's caption is passed to the dialog when the plugin was found.
                        formHotkeys = new FormHotkeys(hotkeysManager, assigner, hotkeysPlugIn.Caption);
                    }
                    else
                    {
                        formHotkeys = new FormHotkeys(hotkeysManager, assigner);
                    }
                    
                    // Modal over the control panel window, and disposed once it closes.
                    formHotkeys.ShowDialog(this.TopLevelControl);
                    formHotkeys.Dispose();
                }
            }
        }

        /// <summary>
        /// Handler for the back link.
        /// </summary>
        private void ImageLinkBack_Click(object sender, System.EventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Shared CheckedChanged handler for the four monitor-count buttons.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skips notifications caused by the page's own refresh. CheckedChanged fires for the
            // button being unchecked as well as the one being checked, so a single user change can
            // run the visibility pass twice.
            if (mInternalUpdate) return;
            
            // Refreshes link visibility only. The current-selection area is left as it is.
            UpdateControlsVisibility();
        }

        /// <summary>
        /// Opens the display-area identification dialog for the adapter's first compatible display.
        /// </summary>
        private void ImageLinkSetMergeOutputsLayout_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Always uses the first compatible display of the adapter.
                Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay compDisp = mAdapter.PowerDeskCompatibleDisplays[0];
                // An exception from this lookup or from the dialog is handled by the catch blocks
                // below.
                FormIdentifyDisplayAreas formIdentifyDisplayAreas = new FormIdentifyDisplayAreas(compDisp);
                // Modal, with the control panel window as its owner.
                formIdentifyDisplayAreas.ShowDialog(this.TopLevelControl);
                formIdentifyDisplayAreas.Dispose();
            }
            catch (DriverStateInvalidException driverStateInvalidException)
            {
                // A driver state error is only logged; no message box is shown.
                Log.WriteException(driverStateInvalidException);
            }
            catch (Exception exception)
            {
                // Any other failure is shown to the user, with the exception message as details,
                // and then logged.
                SolleNix.MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exception.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"), SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Error);
                // The exception is logged after the message box call.
                Log.WriteException(exception);
            }
        }

        /// <summary>
        /// Uses the same launcher whose IsValid decides whether this link is shown.
        /// </summary>
        private void ImageLinkHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the multi-display topic of the guide by its file name.
            this.mHelpTopicLauncher.ShowPowerDeskGuideTopic(this, "IDH_MULTIDISPLAY_SETUP.HTM");
        }

        #endregion
    }
}
