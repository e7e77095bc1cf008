/*
 * Lets the user pick a screen mode and a fixed-resolution or best-match policy for one output, and
 * writes those choices to a feature adjuster shared for that adapter and output. The host assigns
 * the output through InitialDevice, which finds the adapter, gets the adjuster and subscribes to
 * its change event. Showing the page activates that adjuster and rebuilds the controls from its
 * destination attributes in a fixed order: InitAllControls, UpdateAllControls,
 * UpdateLastAppliedSettings, UpdateApplyState. The snapshot taken by UpdateLastAppliedSettings is
 * the baseline that enables Apply and decides which attributes ApplySettings writes. Hiding the
 * page, Cancel, OK, or an outside change to shared attributes deactivates the adjuster.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;


namespace Matrox.PowerDesk.UI
{
	internal partial class PanelFeatureDisplaySettings :
		System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
        #region Private Fields
        /// <summary>
        /// Checked state of the fixed-resolution radio button when the last snapshot was taken.
        /// UpdateApplyState and ApplySettings compare the live control against it.
        /// </summary>
        private bool mRadioButtonUseFixedResolution;
        /// <summary>
        /// Checked state of the best-match radio button at the last snapshot. It pairs with
        /// mRadioButtonUseFixedResolution, so switching the policy makes both differ.
        /// </summary>
        private bool mRadioButtonBestMatch;
        /// <summary>
        /// Mode selected in the list at the last snapshot. Apply compares it with the current
        /// selection through Equals to see whether the mode changed.
        /// </summary>
        private DisplayModeEx mListBoxSelectedMode;
        /// <summary>
        /// Cached page image, read from the assembly's resources the first time it is requested.
        /// </summary>
        private System.Drawing.Image mDefaultImage = null;
        /// <summary>
        /// Taken from the top-level form in the Load handler and filled there with per-control help
        /// text.
        /// </summary>
        private ControlDescriptionManager mDescManager = null;
        
        // Feature
        private IFeaturesAdjuster mFeaturesAdjust = null;
        /// <summary>
        /// True while FeaturesAdjustChanged is subscribed on mFeaturesAdjust. It keeps repeated
        /// register calls from adding the handler twice.
        /// </summary>
        private bool mEventsRegistred = false;

        // Device
        private IOutput mFeatureDestinationOutput = null;
        /// <summary>
        /// Adapter of the current output. It is refreshed only when the assigned output changes,
        /// and Validate reads it.
        /// </summary>
        private Devices.IPowerDeskCompatibleAdapter mAdapter = null;

        /// <summary>
        /// Raised while code sets control values, so the CheckedChanged and SelectedIndexChanged
        /// handlers return at once instead of treating those edits as user input.
        /// </summary>
        private bool mInternalUpdate = false;
        /// <summary>
        /// Both radio buttons sit alone in PanelRadioButtons, so checking one unchecks the other,
        /// and both raise RadioButtonFixedResolution_CheckedChanged. Their checked states are what
        /// the snapshot fields and ApplySettings compare against.
        /// </summary>
        private System.Windows.Forms.RadioButton RadioButtonUseFixedResolution;
        private System.Windows.Forms.RadioButton RadioButtonBestMatch;
        private System.Windows.Forms.Label LabelAvailableModes;
        private System.Windows.Forms.RichTextBox RichTextBoxDescription;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.CheckBox CheckBoxShowAllModes;
        /// <summary>
        /// The three links drive the page's exits. OK applies and leaves, Apply applies and stays,
        /// and Cancel only leaves. UpdateApplyState sets Apply's Enabled flag after every edit and
        /// rebuild, so Apply can be clicked only when something differs from the snapshot.
        /// </summary>
        private SolleNix.ImageLink ImageLinkOK;
        private SolleNix.ImageLink ImageLinkApply;
        private SolleNix.ImageLink ImageLinkCancel;
        /// <summary>
        /// PanelAvailableOptions holds PanelModesInfo, PanelShowAllModes and PanelRadioButtons.
        /// PanelModesInfo in turn holds PanelModeDescription and PanelAvailablesModes.
        /// InitAllControls toggles the visibility of these panels, and much of the later logic
        /// tests their Visible flags to decide what to read or write.
        /// </summary>
        private System.Windows.Forms.Panel PanelAvailableOptions;
        private System.Windows.Forms.Panel PanelRadioButtons;
        private System.Windows.Forms.Panel PanelShowAllModes;
        private System.Windows.Forms.Panel PanelModesInfo;
        private System.Windows.Forms.Panel PanelAvailablesModes;
        private System.Windows.Forms.Panel PanelModeDescription;
        /// <summary>
        /// Every item added to this list is a LocalizableDisplayModeEx wrapper. The selection code,
        /// UpdateApplyState and ApplySettings all cast SelectedItem back to that type to reach the
        /// underlying mode.
        /// </summary>
        private System.Windows.Forms.ListBox ListBoxAvailableModes;
        /// <summary>
        /// Set in the InitialDevice setter. When false, every control handler ignores user input.
        /// </summary>
        private bool mFeaturesAdjustSupported = false;
        /// <summary>
        /// Filled by InitAllControls from the adjuster's destination attributes. It controls
        /// whether the radio panel is shown and whether ApplySettings writes the policy.
        /// </summary>
        private bool mFixedResolutionSupported = false;
        /// <summary>
        /// Also filled by InitAllControls. It controls whether the modes panel is shown and whether
        /// ApplySettings writes the selected mode.
        /// </summary>
        private bool mChangeModeSupported = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Only the controls are built here. No output or adjuster exists until the host sets
        /// InitialDevice, so mFeaturesAdjust stays null until then.
        /// </summary>
        public PanelFeatureDisplaySettings()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private Fields
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #endregion

        #region Public Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing, the change handler is also removed from the adjuster, which can
            // outlive this control, so it stops calling into a disposed page.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Remove the event if it have been registered.
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region IPowerDeskPage
        #region Public Property
        string IPowerDeskPage.TitleText
        {
            get
            {
                // The same title string is inserted into the error details that Validate builds,
                // so the page names itself in that message.
                return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.FeatureDisplaySettings");
            }
        }
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // The image is read once and then kept in mDefaultImage, so later requests return
                // the same cached instance.
                if (mDefaultImage == null)
                {
                    // Only loaded when the panel needs the default image.
                    mDefaultImage = SolvitraResourceReader.ReadImage(
                        System.Reflection.Assembly.GetExecutingAssembly(),
                        "Desktop Image.png" 
                        );
                }
                // Returns whatever ReadImage produced on the first call, including null, and then
                // tries to read again on the next request because the null check fails.
                return mDefaultImage;
            }
        }
        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                // This is only the page-level default help text. The per-control texts are
                // registered separately in the Load handler.
                return StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.Default");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Subscribes only once and only when an adjuster exists. Calling it again, or calling it
        /// before any device is assigned, does nothing.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            if (! mEventsRegistred && mFeaturesAdjust != null)
            {
                // The handler is added to the current adjuster only. InitialDevice unsubscribes
                // from the old adjuster before it fetches a new one, so at most one adjuster calls
                // back into this page at a time.
                mFeaturesAdjust.FeaturesAdjustChanged += new FeatureChangeHandler(this.FeaturesAdjustChanged);
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Removing a new delegate works because delegate equality compares target and method. The
        /// flag is cleared only when an adjuster exists.
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred && mFeaturesAdjust != null)
            {
                // The flag is reset only after a removal, so a later register call can subscribe
                // again to whichever adjuster is current then.
                mFeaturesAdjust.FeaturesAdjustChanged -= new FeatureChangeHandler(this.FeaturesAdjustChanged);
                mEventsRegistred = false;
            }
        }
        #endregion

        #endregion

        #region IPageDeviceSpecific
        #region Public Properties
        /// <summary>
        /// Assigning an output equal to the current one does nothing. A value that is not an
        /// IOutput becomes null through the as cast.
        /// </summary>
        object IPageDeviceSpecific.InitialDevice
        {
            set
            {
                // The previous output is kept only so it can be compared. All of the work below
                // runs only when the assigned output really changes.
                IOutput savedFeatureDestinationOutput = mFeatureDestinationOutput;
                mFeatureDestinationOutput = value as IOutput;

                bool deviceChanged = false;
                // object.Equals accepts null on either side. Example: null followed by null counts
                // as equal and does nothing, while null followed by an output counts as a change,
                // as does one output followed by a different one.
                if (!object.Equals(this.mFeatureDestinationOutput, savedFeatureDestinationOutput))
                {
                    deviceChanged = true;
                }

                if (deviceChanged)
                {
                    // Get the new adapter.
                    if (mFeatureDestinationOutput != null)
                    {
                        // When the new value is null, this line is skipped and mAdapter keeps the
                        // previous adapter. IsSupported below and Validate then still test that
                        // earlier adapter.
                        mAdapter = mFeatureDestinationOutput.PowerDeskCompatibleAdapter;
                    }

                    ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

                    // The order of these steps matters. The unsubscribe just above and
                    // DisableFeatureAdjust both still act on the previous adjuster, because the
                    // new one is fetched only afterwards, so the old one is left inactive and no
                    // longer observed.
                    this.DisableFeatureAdjust();
                    // The field is cleared before the support check. If the new adapter is not
                    // supported, no adjuster from the previous output is left behind for the
                    // handlers, EnableFeatureAdjust or the register calls to use.
                    mFeaturesAdjust = null;

                    // Support is judged from the adapter alone. The adjuster fetched just below is
                    // keyed by both adapter and output, which is why it can be shared with other
                    // code that asks for the same pair.
                    mFeaturesAdjustSupported = FeaturesAdjust.IsSupported(mAdapter);
                    if (mFeaturesAdjustSupported)
                    {
                        // Get the new FeatureAdjuster.
                        mFeaturesAdjust = FeaturesAdjusterSingleton.GetInstance(mAdapter, mFeatureDestinationOutput);

                        ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
                    }

                    // When the page is hidden, the rebuild is left to the VisibleChanged handler.
                    // The snapshot is taken after UpdateAllControls so that it matches the freshly
                    // shown values and Apply starts disabled.
                    if (this.Visible)
                    {
                        // Refresh GUI
                        EnableFeatureAdjust();
                        // The rebuild runs here only when the page is already on screen. Otherwise
                        // no VisibleChanged event would follow to refresh the controls for the new
                        // output.
                        this.InitAllControls();
                        this.UpdateAllControls();
                        this.UpdateLastAppliedSettings();
                        UpdateApplyState();
                    }

                }
            }
            get
            {
                // Returns the output exactly as assigned, or null when the assigned object was not
                // an IOutput.
                return mFeatureDestinationOutput;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Does nothing. The controls are refreshed through VisibleChanged, InitialDevice and the
        /// adjuster's change event instead.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// The two checks exclude each other: the feature is tested only on a valid adapter.
        /// Example: with an invalid adapter, details holds the formatted page-title message, a
        /// newline and the device-invalid text, and the method returns false.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            // valid is the overall result. deviceValid and featureValid only decide which detail
            // line is added after the main message.
            bool valid = true;
            bool deviceValid = true;
            bool featureValid = true;

            // details starts empty, so a valid page reports an empty string rather than null.
            details = "";

            if (!mAdapter.Valid)
            {
                valid = deviceValid = false;
            }

            // Repeating the Valid test keeps the two failures apart, so an invalid adapter never
            // also reports an unsupported feature.
            if (mAdapter.Valid && !FeaturesAdjust.IsSupported(mAdapter))
            {
                valid = featureValid = false;
            }

            if (!valid)
            {
                string errorMessage = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                // The localized template receives the page title as its first format argument. The
                // specific reasons are then appended as separate lines.
                details = string.Format(errorMessage, ((IPowerDeskPage)this).TitleText);
            }

            if(!deviceValid)
            {
                // Each reason starts on a new line after the formatted main message. Because the
                // two flags exclude each other, at most one reason line is added.
                details += System.Environment.NewLine +
                    StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            if (!featureValid)
            {
                details += System.Environment.NewLine +
                    StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
            }

           return valid;
        }
        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Builds the control tree. Nearly every property comes from the resource manager, keyed by
        /// control name, so each localized resource set can change the layout. Both radio buttons
        /// share one CheckedChanged handler, and layout is suspended until all children are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelFeatureDisplaySettings));
            this.RadioButtonUseFixedResolution = new System.Windows.Forms.RadioButton();
            this.RadioButtonBestMatch = new System.Windows.Forms.RadioButton();
            this.LabelAvailableModes = new System.Windows.Forms.Label();
            this.RichTextBoxDescription = new System.Windows.Forms.RichTextBox();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.CheckBoxShowAllModes = new System.Windows.Forms.CheckBox();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkApply = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.PanelAvailableOptions = new System.Windows.Forms.Panel();
            this.PanelModesInfo = new System.Windows.Forms.Panel();
            this.PanelModeDescription = new System.Windows.Forms.Panel();
            this.PanelAvailablesModes = new System.Windows.Forms.Panel();
            this.ListBoxAvailableModes = new System.Windows.Forms.ListBox();
            this.PanelShowAllModes = new System.Windows.Forms.Panel();
            this.PanelRadioButtons = new System.Windows.Forms.Panel();
            this.PanelAvailableOptions.SuspendLayout();
            this.PanelModesInfo.SuspendLayout();
            this.PanelModeDescription.SuspendLayout();
            this.PanelAvailablesModes.SuspendLayout();
            this.PanelShowAllModes.SuspendLayout();
            this.PanelRadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // RadioButtonUseFixedResolution
            // 
            this.RadioButtonUseFixedResolution.AccessibleDescription = ((string)(resources.GetObject("RadioButtonUseFixedResolution.AccessibleDescription")));
            this.RadioButtonUseFixedResolution.AccessibleName = ((string)(resources.GetObject("RadioButtonUseFixedResolution.AccessibleName")));
            this.RadioButtonUseFixedResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonUseFixedResolution.Anchor")));
            this.RadioButtonUseFixedResolution.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonUseFixedResolution.Appearance")));
            this.RadioButtonUseFixedResolution.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RadioButtonUseFixedResolution.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonUseFixedResolution.BackgroundImage")));
            this.RadioButtonUseFixedResolution.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonUseFixedResolution.CheckAlign")));
            this.RadioButtonUseFixedResolution.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonUseFixedResolution.Dock")));
            this.RadioButtonUseFixedResolution.Enabled = ((bool)(resources.GetObject("RadioButtonUseFixedResolution.Enabled")));
            this.RadioButtonUseFixedResolution.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonUseFixedResolution.FlatStyle")));
            this.RadioButtonUseFixedResolution.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonUseFixedResolution.Font")));
            this.RadioButtonUseFixedResolution.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonUseFixedResolution.Image")));
            this.RadioButtonUseFixedResolution.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonUseFixedResolution.ImageAlign")));
            this.RadioButtonUseFixedResolution.ImageIndex = ((int)(resources.GetObject("RadioButtonUseFixedResolution.ImageIndex")));
            this.RadioButtonUseFixedResolution.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonUseFixedResolution.ImeMode")));
            this.RadioButtonUseFixedResolution.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonUseFixedResolution.Location")));
            this.RadioButtonUseFixedResolution.Name = "RadioButtonUseFixedResolution";
            this.RadioButtonUseFixedResolution.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonUseFixedResolution.RightToLeft")));
            this.RadioButtonUseFixedResolution.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonUseFixedResolution.Size")));
            this.RadioButtonUseFixedResolution.TabIndex = ((int)(resources.GetObject("RadioButtonUseFixedResolution.TabIndex")));
            this.RadioButtonUseFixedResolution.TabStop = true;
            this.RadioButtonUseFixedResolution.Text = resources.GetString("RadioButtonUseFixedResolution.Text");
            this.RadioButtonUseFixedResolution.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonUseFixedResolution.TextAlign")));
            this.RadioButtonUseFixedResolution.Visible = ((bool)(resources.GetObject("RadioButtonUseFixedResolution.Visible")));
            this.RadioButtonUseFixedResolution.CheckedChanged += new System.EventHandler(this.RadioButtonFixedResolution_CheckedChanged);
            // 
            // RadioButtonBestMatch
            // 
            this.RadioButtonBestMatch.AccessibleDescription = ((string)(resources.GetObject("RadioButtonBestMatch.AccessibleDescription")));
            this.RadioButtonBestMatch.AccessibleName = ((string)(resources.GetObject("RadioButtonBestMatch.AccessibleName")));
            this.RadioButtonBestMatch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonBestMatch.Anchor")));
            this.RadioButtonBestMatch.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonBestMatch.Appearance")));
            this.RadioButtonBestMatch.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RadioButtonBestMatch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonBestMatch.BackgroundImage")));
            this.RadioButtonBestMatch.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonBestMatch.CheckAlign")));
            this.RadioButtonBestMatch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonBestMatch.Dock")));
            this.RadioButtonBestMatch.Enabled = ((bool)(resources.GetObject("RadioButtonBestMatch.Enabled")));
            this.RadioButtonBestMatch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonBestMatch.FlatStyle")));
            this.RadioButtonBestMatch.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonBestMatch.Font")));
            this.RadioButtonBestMatch.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonBestMatch.Image")));
            this.RadioButtonBestMatch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonBestMatch.ImageAlign")));
            this.RadioButtonBestMatch.ImageIndex = ((int)(resources.GetObject("RadioButtonBestMatch.ImageIndex")));
            this.RadioButtonBestMatch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonBestMatch.ImeMode")));
            this.RadioButtonBestMatch.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonBestMatch.Location")));
            this.RadioButtonBestMatch.Name = "RadioButtonBestMatch";
            this.RadioButtonBestMatch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonBestMatch.RightToLeft")));
            this.RadioButtonBestMatch.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonBestMatch.Size")));
            this.RadioButtonBestMatch.TabIndex = ((int)(resources.GetObject("RadioButtonBestMatch.TabIndex")));
            this.RadioButtonBestMatch.TabStop = true;
            this.RadioButtonBestMatch.Text = resources.GetString("RadioButtonBestMatch.Text");
            this.RadioButtonBestMatch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonBestMatch.TextAlign")));
            this.RadioButtonBestMatch.Visible = ((bool)(resources.GetObject("RadioButtonBestMatch.Visible")));
            this.RadioButtonBestMatch.CheckedChanged += new System.EventHandler(this.RadioButtonFixedResolution_CheckedChanged);
            // 
            // LabelAvailableModes
            // 
            this.LabelAvailableModes.AccessibleDescription = ((string)(resources.GetObject("LabelAvailableModes.AccessibleDescription")));
            this.LabelAvailableModes.AccessibleName = ((string)(resources.GetObject("LabelAvailableModes.AccessibleName")));
            this.LabelAvailableModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAvailableModes.Anchor")));
            this.LabelAvailableModes.AutoSize = ((bool)(resources.GetObject("LabelAvailableModes.AutoSize")));
            this.LabelAvailableModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAvailableModes.Dock")));
            this.LabelAvailableModes.Enabled = ((bool)(resources.GetObject("LabelAvailableModes.Enabled")));
            this.LabelAvailableModes.Font = ((System.Drawing.Font)(resources.GetObject("LabelAvailableModes.Font")));
            this.LabelAvailableModes.Image = ((System.Drawing.Image)(resources.GetObject("LabelAvailableModes.Image")));
            this.LabelAvailableModes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAvailableModes.ImageAlign")));
            this.LabelAvailableModes.ImageIndex = ((int)(resources.GetObject("LabelAvailableModes.ImageIndex")));
            this.LabelAvailableModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAvailableModes.ImeMode")));
            this.LabelAvailableModes.Location = ((System.Drawing.Point)(resources.GetObject("LabelAvailableModes.Location")));
            this.LabelAvailableModes.Name = "LabelAvailableModes";
            this.LabelAvailableModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAvailableModes.RightToLeft")));
            this.LabelAvailableModes.Size = ((System.Drawing.Size)(resources.GetObject("LabelAvailableModes.Size")));
            this.LabelAvailableModes.TabIndex = ((int)(resources.GetObject("LabelAvailableModes.TabIndex")));
            this.LabelAvailableModes.Text = resources.GetString("LabelAvailableModes.Text");
            this.LabelAvailableModes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAvailableModes.TextAlign")));
            this.LabelAvailableModes.Visible = ((bool)(resources.GetObject("LabelAvailableModes.Visible")));
            // 
            // RichTextBoxDescription
            // 
            this.RichTextBoxDescription.AccessibleDescription = ((string)(resources.GetObject("RichTextBoxDescription.AccessibleDescription")));
            this.RichTextBoxDescription.AccessibleName = ((string)(resources.GetObject("RichTextBoxDescription.AccessibleName")));
            this.RichTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RichTextBoxDescription.Anchor")));
            this.RichTextBoxDescription.AutoSize = ((bool)(resources.GetObject("RichTextBoxDescription.AutoSize")));
            this.RichTextBoxDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RichTextBoxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RichTextBoxDescription.BackgroundImage")));
            this.RichTextBoxDescription.BulletIndent = ((int)(resources.GetObject("RichTextBoxDescription.BulletIndent")));
            this.RichTextBoxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RichTextBoxDescription.Dock")));
            this.RichTextBoxDescription.Enabled = ((bool)(resources.GetObject("RichTextBoxDescription.Enabled")));
            this.RichTextBoxDescription.Font = ((System.Drawing.Font)(resources.GetObject("RichTextBoxDescription.Font")));
            this.RichTextBoxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RichTextBoxDescription.ImeMode")));
            this.RichTextBoxDescription.Location = ((System.Drawing.Point)(resources.GetObject("RichTextBoxDescription.Location")));
            this.RichTextBoxDescription.MaxLength = ((int)(resources.GetObject("RichTextBoxDescription.MaxLength")));
            this.RichTextBoxDescription.Multiline = ((bool)(resources.GetObject("RichTextBoxDescription.Multiline")));
            this.RichTextBoxDescription.Name = "RichTextBoxDescription";
            this.RichTextBoxDescription.ReadOnly = true;
            this.RichTextBoxDescription.RightMargin = ((int)(resources.GetObject("RichTextBoxDescription.RightMargin")));
            this.RichTextBoxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RichTextBoxDescription.RightToLeft")));
            this.RichTextBoxDescription.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("RichTextBoxDescription.ScrollBars")));
            this.RichTextBoxDescription.Size = ((System.Drawing.Size)(resources.GetObject("RichTextBoxDescription.Size")));
            this.RichTextBoxDescription.TabIndex = ((int)(resources.GetObject("RichTextBoxDescription.TabIndex")));
            this.RichTextBoxDescription.Text = resources.GetString("RichTextBoxDescription.Text");
            this.RichTextBoxDescription.Visible = ((bool)(resources.GetObject("RichTextBoxDescription.Visible")));
            this.RichTextBoxDescription.WordWrap = ((bool)(resources.GetObject("RichTextBoxDescription.WordWrap")));
            this.RichTextBoxDescription.ZoomFactor = ((float)(resources.GetObject("RichTextBoxDescription.ZoomFactor")));
            this.RichTextBoxDescription.SizeChanged += new System.EventHandler(this.RichTextBoxDescription_SizeChanged);
            // 
            // LabelDescription
            // 
            this.LabelDescription.AccessibleDescription = ((string)(resources.GetObject("LabelDescription.AccessibleDescription")));
            this.LabelDescription.AccessibleName = ((string)(resources.GetObject("LabelDescription.AccessibleName")));
            this.LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDescription.Anchor")));
            this.LabelDescription.AutoSize = ((bool)(resources.GetObject("LabelDescription.AutoSize")));
            this.LabelDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDescription.Dock")));
            this.LabelDescription.Enabled = ((bool)(resources.GetObject("LabelDescription.Enabled")));
            this.LabelDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelDescription.Font")));
            this.LabelDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelDescription.Image")));
            this.LabelDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.ImageAlign")));
            this.LabelDescription.ImageIndex = ((int)(resources.GetObject("LabelDescription.ImageIndex")));
            this.LabelDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDescription.ImeMode")));
            this.LabelDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelDescription.Location")));
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDescription.RightToLeft")));
            this.LabelDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelDescription.Size")));
            this.LabelDescription.TabIndex = ((int)(resources.GetObject("LabelDescription.TabIndex")));
            this.LabelDescription.Text = resources.GetString("LabelDescription.Text");
            this.LabelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.TextAlign")));
            this.LabelDescription.Visible = ((bool)(resources.GetObject("LabelDescription.Visible")));
            // 
            // CheckBoxShowAllModes
            // 
            this.CheckBoxShowAllModes.AccessibleDescription = ((string)(resources.GetObject("CheckBoxShowAllModes.AccessibleDescription")));
            this.CheckBoxShowAllModes.AccessibleName = ((string)(resources.GetObject("CheckBoxShowAllModes.AccessibleName")));
            this.CheckBoxShowAllModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxShowAllModes.Anchor")));
            this.CheckBoxShowAllModes.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxShowAllModes.Appearance")));
            this.CheckBoxShowAllModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxShowAllModes.BackgroundImage")));
            this.CheckBoxShowAllModes.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxShowAllModes.CheckAlign")));
            this.CheckBoxShowAllModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxShowAllModes.Dock")));
            this.CheckBoxShowAllModes.Enabled = ((bool)(resources.GetObject("CheckBoxShowAllModes.Enabled")));
            this.CheckBoxShowAllModes.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxShowAllModes.FlatStyle")));
            this.CheckBoxShowAllModes.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxShowAllModes.Font")));
            this.CheckBoxShowAllModes.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxShowAllModes.Image")));
            this.CheckBoxShowAllModes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxShowAllModes.ImageAlign")));
            this.CheckBoxShowAllModes.ImageIndex = ((int)(resources.GetObject("CheckBoxShowAllModes.ImageIndex")));
            this.CheckBoxShowAllModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxShowAllModes.ImeMode")));
            this.CheckBoxShowAllModes.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxShowAllModes.Location")));
            this.CheckBoxShowAllModes.Name = "CheckBoxShowAllModes";
            this.CheckBoxShowAllModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxShowAllModes.RightToLeft")));
            this.CheckBoxShowAllModes.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxShowAllModes.Size")));
            this.CheckBoxShowAllModes.TabIndex = ((int)(resources.GetObject("CheckBoxShowAllModes.TabIndex")));
            this.CheckBoxShowAllModes.Text = resources.GetString("CheckBoxShowAllModes.Text");
            this.CheckBoxShowAllModes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxShowAllModes.TextAlign")));
            this.CheckBoxShowAllModes.Visible = ((bool)(resources.GetObject("CheckBoxShowAllModes.Visible")));
            this.CheckBoxShowAllModes.CheckedChanged += new System.EventHandler(this.CheckBoxShowAllModes_CheckedChanged);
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
            this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.HoveringImage")));
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.Image")));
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
            this.ImageLinkApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.HoveringImage")));
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.Image")));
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
            this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.Image")));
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
            // PanelAvailableOptions
            // 
            this.PanelAvailableOptions.AccessibleDescription = ((string)(resources.GetObject("PanelAvailableOptions.AccessibleDescription")));
            this.PanelAvailableOptions.AccessibleName = ((string)(resources.GetObject("PanelAvailableOptions.AccessibleName")));
            this.PanelAvailableOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAvailableOptions.Anchor")));
            this.PanelAvailableOptions.AutoScroll = ((bool)(resources.GetObject("PanelAvailableOptions.AutoScroll")));
            this.PanelAvailableOptions.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAvailableOptions.AutoScrollMargin")));
            this.PanelAvailableOptions.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAvailableOptions.AutoScrollMinSize")));
            this.PanelAvailableOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAvailableOptions.BackgroundImage")));
            this.PanelAvailableOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                this.PanelModesInfo,
                                                                                                this.PanelShowAllModes,
                                                                                                this.PanelRadioButtons});
            this.PanelAvailableOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAvailableOptions.Dock")));
            this.PanelAvailableOptions.Enabled = ((bool)(resources.GetObject("PanelAvailableOptions.Enabled")));
            this.PanelAvailableOptions.Font = ((System.Drawing.Font)(resources.GetObject("PanelAvailableOptions.Font")));
            this.PanelAvailableOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAvailableOptions.ImeMode")));
            this.PanelAvailableOptions.Location = ((System.Drawing.Point)(resources.GetObject("PanelAvailableOptions.Location")));
            this.PanelAvailableOptions.Name = "PanelAvailableOptions";
            this.PanelAvailableOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAvailableOptions.RightToLeft")));
            this.PanelAvailableOptions.Size = ((System.Drawing.Size)(resources.GetObject("PanelAvailableOptions.Size")));
            this.PanelAvailableOptions.TabIndex = ((int)(resources.GetObject("PanelAvailableOptions.TabIndex")));
            this.PanelAvailableOptions.Text = resources.GetString("PanelAvailableOptions.Text");
            this.PanelAvailableOptions.Visible = ((bool)(resources.GetObject("PanelAvailableOptions.Visible")));
            // 
            // PanelModesInfo
            // 
            this.PanelModesInfo.AccessibleDescription = ((string)(resources.GetObject("PanelModesInfo.AccessibleDescription")));
            this.PanelModesInfo.AccessibleName = ((string)(resources.GetObject("PanelModesInfo.AccessibleName")));
            this.PanelModesInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelModesInfo.Anchor")));
            this.PanelModesInfo.AutoScroll = ((bool)(resources.GetObject("PanelModesInfo.AutoScroll")));
            this.PanelModesInfo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelModesInfo.AutoScrollMargin")));
            this.PanelModesInfo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelModesInfo.AutoScrollMinSize")));
            this.PanelModesInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelModesInfo.BackgroundImage")));
            this.PanelModesInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                          this.PanelModeDescription,
                                                                                          this.PanelAvailablesModes});
            this.PanelModesInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelModesInfo.Dock")));
            this.PanelModesInfo.Enabled = ((bool)(resources.GetObject("PanelModesInfo.Enabled")));
            this.PanelModesInfo.Font = ((System.Drawing.Font)(resources.GetObject("PanelModesInfo.Font")));
            this.PanelModesInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelModesInfo.ImeMode")));
            this.PanelModesInfo.Location = ((System.Drawing.Point)(resources.GetObject("PanelModesInfo.Location")));
            this.PanelModesInfo.Name = "PanelModesInfo";
            this.PanelModesInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelModesInfo.RightToLeft")));
            this.PanelModesInfo.Size = ((System.Drawing.Size)(resources.GetObject("PanelModesInfo.Size")));
            this.PanelModesInfo.TabIndex = ((int)(resources.GetObject("PanelModesInfo.TabIndex")));
            this.PanelModesInfo.Text = resources.GetString("PanelModesInfo.Text");
            this.PanelModesInfo.Visible = ((bool)(resources.GetObject("PanelModesInfo.Visible")));
            // 
            // PanelModeDescription
            // 
            this.PanelModeDescription.AccessibleDescription = ((string)(resources.GetObject("PanelModeDescription.AccessibleDescription")));
            this.PanelModeDescription.AccessibleName = ((string)(resources.GetObject("PanelModeDescription.AccessibleName")));
            this.PanelModeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelModeDescription.Anchor")));
            this.PanelModeDescription.AutoScroll = ((bool)(resources.GetObject("PanelModeDescription.AutoScroll")));
            this.PanelModeDescription.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelModeDescription.AutoScrollMargin")));
            this.PanelModeDescription.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelModeDescription.AutoScrollMinSize")));
            this.PanelModeDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelModeDescription.BackgroundImage")));
            this.PanelModeDescription.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.LabelDescription,
                                                                                               this.RichTextBoxDescription});
            this.PanelModeDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelModeDescription.Dock")));
            this.PanelModeDescription.Enabled = ((bool)(resources.GetObject("PanelModeDescription.Enabled")));
            this.PanelModeDescription.Font = ((System.Drawing.Font)(resources.GetObject("PanelModeDescription.Font")));
            this.PanelModeDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelModeDescription.ImeMode")));
            this.PanelModeDescription.Location = ((System.Drawing.Point)(resources.GetObject("PanelModeDescription.Location")));
            this.PanelModeDescription.Name = "PanelModeDescription";
            this.PanelModeDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelModeDescription.RightToLeft")));
            this.PanelModeDescription.Size = ((System.Drawing.Size)(resources.GetObject("PanelModeDescription.Size")));
            this.PanelModeDescription.TabIndex = ((int)(resources.GetObject("PanelModeDescription.TabIndex")));
            this.PanelModeDescription.Text = resources.GetString("PanelModeDescription.Text");
            this.PanelModeDescription.Visible = ((bool)(resources.GetObject("PanelModeDescription.Visible")));
            // 
            // PanelAvailablesModes
            // 
            this.PanelAvailablesModes.AccessibleDescription = ((string)(resources.GetObject("PanelAvailablesModes.AccessibleDescription")));
            this.PanelAvailablesModes.AccessibleName = ((string)(resources.GetObject("PanelAvailablesModes.AccessibleName")));
            this.PanelAvailablesModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAvailablesModes.Anchor")));
            this.PanelAvailablesModes.AutoScroll = ((bool)(resources.GetObject("PanelAvailablesModes.AutoScroll")));
            this.PanelAvailablesModes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAvailablesModes.AutoScrollMargin")));
            this.PanelAvailablesModes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAvailablesModes.AutoScrollMinSize")));
            this.PanelAvailablesModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAvailablesModes.BackgroundImage")));
            this.PanelAvailablesModes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.ListBoxAvailableModes,
                                                                                               this.LabelAvailableModes});
            this.PanelAvailablesModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAvailablesModes.Dock")));
            this.PanelAvailablesModes.Enabled = ((bool)(resources.GetObject("PanelAvailablesModes.Enabled")));
            this.PanelAvailablesModes.Font = ((System.Drawing.Font)(resources.GetObject("PanelAvailablesModes.Font")));
            this.PanelAvailablesModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAvailablesModes.ImeMode")));
            this.PanelAvailablesModes.Location = ((System.Drawing.Point)(resources.GetObject("PanelAvailablesModes.Location")));
            this.PanelAvailablesModes.Name = "PanelAvailablesModes";
            this.PanelAvailablesModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAvailablesModes.RightToLeft")));
            this.PanelAvailablesModes.Size = ((System.Drawing.Size)(resources.GetObject("PanelAvailablesModes.Size")));
            this.PanelAvailablesModes.TabIndex = ((int)(resources.GetObject("PanelAvailablesModes.TabIndex")));
            this.PanelAvailablesModes.Text = resources.GetString("PanelAvailablesModes.Text");
            this.PanelAvailablesModes.Visible = ((bool)(resources.GetObject("PanelAvailablesModes.Visible")));
            // 
            // ListBoxAvailableModes
            // 
            this.ListBoxAvailableModes.AccessibleDescription = ((string)(resources.GetObject("ListBoxAvailableModes.AccessibleDescription")));
            this.ListBoxAvailableModes.AccessibleName = ((string)(resources.GetObject("ListBoxAvailableModes.AccessibleName")));
            this.ListBoxAvailableModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxAvailableModes.Anchor")));
            this.ListBoxAvailableModes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.ListBoxAvailableModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxAvailableModes.BackgroundImage")));
            this.ListBoxAvailableModes.ColumnWidth = ((int)(resources.GetObject("ListBoxAvailableModes.ColumnWidth")));
            this.ListBoxAvailableModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxAvailableModes.Dock")));
            this.ListBoxAvailableModes.Enabled = ((bool)(resources.GetObject("ListBoxAvailableModes.Enabled")));
            this.ListBoxAvailableModes.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxAvailableModes.Font")));
            this.ListBoxAvailableModes.HorizontalExtent = ((int)(resources.GetObject("ListBoxAvailableModes.HorizontalExtent")));
            this.ListBoxAvailableModes.HorizontalScrollbar = ((bool)(resources.GetObject("ListBoxAvailableModes.HorizontalScrollbar")));
            this.ListBoxAvailableModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxAvailableModes.ImeMode")));
            this.ListBoxAvailableModes.IntegralHeight = ((bool)(resources.GetObject("ListBoxAvailableModes.IntegralHeight")));
            this.ListBoxAvailableModes.ItemHeight = ((int)(resources.GetObject("ListBoxAvailableModes.ItemHeight")));
            this.ListBoxAvailableModes.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxAvailableModes.Location")));
            this.ListBoxAvailableModes.Name = "ListBoxAvailableModes";
            this.ListBoxAvailableModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxAvailableModes.RightToLeft")));
            this.ListBoxAvailableModes.ScrollAlwaysVisible = ((bool)(resources.GetObject("ListBoxAvailableModes.ScrollAlwaysVisible")));
            this.ListBoxAvailableModes.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxAvailableModes.Size")));
            this.ListBoxAvailableModes.TabIndex = ((int)(resources.GetObject("ListBoxAvailableModes.TabIndex")));
            this.ListBoxAvailableModes.Visible = ((bool)(resources.GetObject("ListBoxAvailableModes.Visible")));
            this.ListBoxAvailableModes.SelectedIndexChanged += new System.EventHandler(this.ListBoxAvailableModes_SelectedIndexChanged);
            // 
            // PanelShowAllModes
            // 
            this.PanelShowAllModes.AccessibleDescription = ((string)(resources.GetObject("PanelShowAllModes.AccessibleDescription")));
            this.PanelShowAllModes.AccessibleName = ((string)(resources.GetObject("PanelShowAllModes.AccessibleName")));
            this.PanelShowAllModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelShowAllModes.Anchor")));
            this.PanelShowAllModes.AutoScroll = ((bool)(resources.GetObject("PanelShowAllModes.AutoScroll")));
            this.PanelShowAllModes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelShowAllModes.AutoScrollMargin")));
            this.PanelShowAllModes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelShowAllModes.AutoScrollMinSize")));
            this.PanelShowAllModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelShowAllModes.BackgroundImage")));
            this.PanelShowAllModes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.CheckBoxShowAllModes});
            this.PanelShowAllModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelShowAllModes.Dock")));
            this.PanelShowAllModes.Enabled = ((bool)(resources.GetObject("PanelShowAllModes.Enabled")));
            this.PanelShowAllModes.Font = ((System.Drawing.Font)(resources.GetObject("PanelShowAllModes.Font")));
            this.PanelShowAllModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelShowAllModes.ImeMode")));
            this.PanelShowAllModes.Location = ((System.Drawing.Point)(resources.GetObject("PanelShowAllModes.Location")));
            this.PanelShowAllModes.Name = "PanelShowAllModes";
            this.PanelShowAllModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelShowAllModes.RightToLeft")));
            this.PanelShowAllModes.Size = ((System.Drawing.Size)(resources.GetObject("PanelShowAllModes.Size")));
            this.PanelShowAllModes.TabIndex = ((int)(resources.GetObject("PanelShowAllModes.TabIndex")));
            this.PanelShowAllModes.Text = resources.GetString("PanelShowAllModes.Text");
            this.PanelShowAllModes.Visible = ((bool)(resources.GetObject("PanelShowAllModes.Visible")));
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
                                                                                             this.RadioButtonUseFixedResolution,
                                                                                             this.RadioButtonBestMatch});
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
            // PanelFeatureDisplaySettings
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
                                                                          this.PanelAvailableOptions,
                                                                          this.ImageLinkOK,
                                                                          this.ImageLinkApply,
                                                                          this.ImageLinkCancel});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelFeatureDisplaySettings";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelFeatureDisplaySettings_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelFeatureDisplaySettings_Load);
            this.PanelAvailableOptions.ResumeLayout(false);
            this.PanelModesInfo.ResumeLayout(false);
            this.PanelModeDescription.ResumeLayout(false);
            this.PanelAvailablesModes.ResumeLayout(false);
            this.PanelShowAllModes.ResumeLayout(false);
            this.PanelRadioButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The cast requires the top-level control to be a FormControlPanel and throws
        /// InvalidCastException otherwise. A label, its list or text box, and the panel around them
        /// share one help text, so hovering any of them shows the same description.
        /// </summary>
        private void PanelFeatureDisplaySettings_Load(object sender, System.EventArgs e)
        {
            // Get parent to set help
            FormControlPanel parent = (FormControlPanel)(this.TopLevelControl);

            // The description manager belongs to the hosting form. Every AddControl call below
            // pairs one control with the help text shown for it.
            mDescManager = parent.ControlDescriptionManager;

            // All help strings are looked up once here, when the page loads. Later language
            // changes do not reach these registrations.
            string applyLinkDesc = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
            string cancelLinkDesc = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
            string okLinkDesc = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
            string modeDescriptionDesc = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.ModeDescription");
            string availableModeDesc = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.AvailableMode");
            string useFixedResolutionDesc = 
                StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.UseFixedResolution");
            string useBestMatchDesc = 
                StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.UseBestMatch");
            string showAllModesDesc = 
                StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.ShowAllMode");

            // The three action links use the shared control-panel texts, not texts specific to
            // this page.
            mDescManager.AddControl(ImageLinkApply, applyLinkDesc);
            mDescManager.AddControl(ImageLinkCancel, cancelLinkDesc);
            mDescManager.AddControl(ImageLinkOK, okLinkDesc);
            // The same availableModeDesc string goes to the label, the list and their panel, so
            // any of the three shows the same help.
            mDescManager.AddControl(LabelAvailableModes, availableModeDesc );
            mDescManager.AddControl(ListBoxAvailableModes, availableModeDesc);
            mDescManager.AddControl(PanelAvailablesModes, availableModeDesc);
            mDescManager.AddControl(LabelDescription, modeDescriptionDesc);
            mDescManager.AddControl(RichTextBoxDescription, modeDescriptionDesc);
            mDescManager.AddControl(PanelModeDescription, modeDescriptionDesc);
            // Each radio button gets its own text because they stand for opposite policies. The
            // show-all check box shares its text with its panel.
            mDescManager.AddControl(RadioButtonBestMatch, useBestMatchDesc );
            mDescManager.AddControl(RadioButtonUseFixedResolution, useFixedResolutionDesc );
            mDescManager.AddControl(CheckBoxShowAllModes, showAllModesDesc );
            mDescManager.AddControl(PanelShowAllModes, showAllModesDesc);
        }

        /// <summary>
        /// Showing the page runs the same rebuild sequence as a device change. Hiding it
        /// deactivates the adjuster so it does not stay active while the page is off screen.
        /// </summary>
        private void PanelFeatureDisplaySettings_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                // Activation comes first, and EnableFeatureAdjust returns at once when no adjuster
                // is assigned. The four rebuild calls that follow must keep this order so the
                // snapshot matches what is shown.
                EnableFeatureAdjust();
                InitAllControls();
                UpdateAllControls();
                UpdateLastAppliedSettings();
                UpdateApplyState();
            }
            else
            {
                // Only the adjuster's active state changes here. The event subscription is left in
                // place until UnregisterEventsWhenBecomeNotVisible runs.
                DisableFeatureAdjust();
            }
        }
        #endregion

        #region Image Link Buttons
        /// <summary>
        /// Nothing is written. Unapplied edits are dropped because the controls are rebuilt from
        /// the adjuster the next time the page is shown.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            // Quit Page
            QuitPanel();
        }

        /// <summary>
        /// ApplySettings handles its own failures with a message box, so the page closes even when
        /// applying failed.
        /// </summary>
        private void ImageLinkOK_Click(object sender, System.EventArgs e)
        {
            // ApplySettings catches its own exceptions, so QuitPanel always runs after it.
            ApplySettings();
            // Quit Page
            QuitPanel();
        }

        /// <summary>
        /// After applying, the controls are reloaded from the adjuster and a new snapshot is taken,
        /// so Apply turns disabled until the next edit.
        /// </summary>
        private void ImageLinkApply_Click(object sender, System.EventArgs e)
        {
            // Any writes go to the shared adjuster first. Reading them back in the next call shows
            // the values the adjuster holds after applying, not just what the user picked.
            ApplySettings();
            // Rebuilding from the adjuster makes the controls show its actual state, even when
            // PromptAndApply returned false.
            UpdateAllControls();
            UpdateLastAppliedSettings();
            // The new snapshot equals the controls, so this call disables Apply.
            UpdateApplyState();
        }
        #endregion

        #region Events
        /// <summary>
        /// Notifications whose sender is this page are skipped. A change to destination attributes
        /// or to the supported features closes the page, and any other flag only rebuilds the
        /// controls. Each flag is tested with a mask, so a combined value such as
        /// DestinationAttributes plus another flag still closes the page.
        /// </summary>
        private void FeaturesAdjustChanged(object sender, FeatureChanges changes)
        {
            // Only DriverStateInvalidException is caught, and it is logged. Any other exception
            // from QuitPanel or InitAllControls goes back to the code that raised the event.
            try
            {
                if (sender != this)
                {
                    // Example: when changes holds DestinationAttributes together with one other
                    // flag, the mask keeps DestinationAttributes, the comparison is true, and the
                    // page closes without rebuilding.
                    if (((changes & FeatureChanges.DestinationAttributes) == FeatureChanges.DestinationAttributes) ||
                        ((changes & FeatureChanges.FeaturesSupported) == FeatureChanges.FeaturesSupported))
                    {
                        // This means a shared setting was changed else where, abort this panel.
                        QuitPanel();
                    }
                    else
                    {
                        // Only visibility and the list are refreshed here. UpdateAllControls and
                        // the snapshot are not run, so the Apply baseline stays as it was before
                        // the outside change.
                        this.InitAllControls();
                    }
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                PowerDesk.Log.WriteException(ex);
            }

        }

        #region Control Events
        private void CheckBoxShowAllModes_CheckedChanged(object sender, System.EventArgs e)
        {
            // The check box state is saved to user settings right away, before Apply, so it
            // persists even if the change is never applied.
            if (mInternalUpdate || !mFeaturesAdjustSupported)
            {
                // Returning also skips saving the setting, so check box changes that
                // UpdateAllControls makes from user settings are not written back.
                return;
            }

            // Update Setting
            UserSettings.SettingsEditor.SetSetting(
                "FeaturesAdjust.ShowAllModes", 
                this.CheckBoxShowAllModes.Checked);

            // Update List
            this.ListBoxAvailableModes.BeginUpdate();
            // The selection is captured before InitListBoxModes clears the items, and it is
            // restored only when its mode is still in the new list. Otherwise the adjuster's mode
            // or the first item chosen by InitListBoxModes stays selected. The restore runs after
            // mInternalUpdate is cleared, so SelectedIndexChanged fires normally.
            LocalizableDisplayModeEx savedMode = 
                (LocalizableDisplayModeEx)this.ListBoxAvailableModes.SelectedItem;
            // InitListBoxModes reads the check box through FeatureDestinationModes, so the rebuilt
            // list already follows the new state. Its own selection logic picks the adjuster's
            // mode or the first item.
            InitListBoxModes();
            // FeatureDestinationModes builds its list again for this check. Contains compares the
            // saved mode with Equals against that fresh list.
            if (this.FeatureDestinationModes.Contains(savedMode.Mode))
            {
                // Restore previous selected mode if available
                ListBoxAvailableModes.SelectedItem = savedMode;
            }
            // This closes the BeginUpdate above. InitListBoxModes pairs its own BeginUpdate and
            // EndUpdate inside this outer pair.
            this.ListBoxAvailableModes.EndUpdate();

            // Update Infos
            UpdateModeDescription();

            // The selection may have moved to a different mode while the list was rebuilt.
            // Comparing it with the snapshot can therefore enable Apply after a show-all toggle
            // alone.
            UpdateApplyState();
        }

        /// <summary>
        /// Both radio buttons use this handler, so a single switch runs it twice, once for the
        /// button that unchecks and once for the one that checks. The calls give the same result
        /// each time.
        /// </summary>
        private void RadioButtonFixedResolution_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mInternalUpdate || !mFeaturesAdjustSupported)
            {
                // Returning here also covers the updates that UpdateAllControls makes to both
                // buttons while mInternalUpdate is raised.
                return;
            }

            // This runs first so the list is enabled or disabled for the new policy before the
            // description and Apply state are refreshed.
            UpdateModesAccessibility();
            UpdateModeDescription();
            // A policy switch changes both radio states at once, so Apply becomes enabled after a
            // switch and disabled after switching back.
            UpdateApplyState();
        }

        /// <summary>
        /// Keeps the description text and the Apply button in step with the user's list choice.
        /// </summary>
        private void ListBoxAvailableModes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (mInternalUpdate || !mFeaturesAdjustSupported)
            {
                // The selections made by InitListBoxModes and UpdateAllControls happen while
                // mInternalUpdate is raised and stop here.
                return;
            }

            // The description is refreshed first so it matches the new selection. Apply is then
            // compared against the snapshot mode.
            UpdateModeDescription();
            UpdateApplyState();
        }

        /// <summary>
        /// Assigning Text again makes the box lay out its content once more after the resize.
        /// </summary>
        private void RichTextBoxDescription_SizeChanged(object sender, System.EventArgs e)
        {
            // Re-apply DisplayCenter RichTextBox style
            this.RichTextBoxDescription.Text = this.RichTextBoxDescription.Text;
        }
        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds the list from FeatureDestinationModes in sorted order. ArrayList.Sort needs the
        /// modes to be comparable. Each mode is wrapped with the monitor type, which the wrapper
        /// takes in when it is built. The adjuster's current mode is selected by Equals. Otherwise
        /// index 0 is selected, which on an empty list throws ArgumentOutOfRangeException and ends
        /// in HandleGenericError. mInternalUpdate is cleared after the catch blocks, so it is reset
        /// after any exception.
        /// </summary>
        private void InitListBoxModes()
        {
            // The flag is raised so that Clear and the selection below do not reach
            // SelectedIndexChanged as user edits.
            mInternalUpdate = true;
            try
            {
                // BeginUpdate stops redrawing while the items are replaced. EndUpdate and Refresh
                // below redraw the list once.
                this.ListBoxAvailableModes.BeginUpdate();

                this.ListBoxAvailableModes.Items.Clear();
                // With show-all off this is the filtered list itself, so the in-place Sort below
                // also reorders that list.
                ArrayList destinationModes = this.FeatureDestinationModes;
                destinationModes.Sort();
                LocalizableDisplayModeEx localizableMode;
                foreach (DisplayModeEx mode in destinationModes)
                {
                    // The monitor type is read from the output for every mode. All items therefore
                    // describe themselves for the same monitor type.
                    localizableMode = new LocalizableDisplayModeEx(
                        mode,
                        mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type);
                    this.ListBoxAvailableModes.Items.Add(localizableMode);
                }

                // This is the mode the adjuster currently holds, not the snapshot mode, so a
                // rebuild always selects what the adjuster has.
                DisplayModeEx selectedMode = 
                    mFeaturesAdjust.DestinationAttributes.SelectedMode;
                // Contains compares with Equals. A selected mode that is absent from the list, for
                // example one filtered out while show-all is off, falls through to the first item.
                if (destinationModes.Contains(selectedMode))
                {
                    foreach (LocalizableDisplayModeEx localizableModeInList in 
                        this.ListBoxAvailableModes.Items)
                    {
                        DisplayModeEx mode = localizableModeInList.Mode;
                        // Items are matched on their wrapped mode because the wrapper objects are
                        // new on each rebuild.
                        if (mode.Equals(selectedMode))
                        {
                            this.ListBoxAvailableModes.SelectedItem = localizableModeInList;
                            // Only the first matching item is selected, so duplicate modes in the
                            // list still give a single selection.
                            break;
                        }
                    }
                }
                else
                {
                    // First Item if the current mode does not exist.
                    this.ListBoxAvailableModes.SelectedIndex = 0;
                }

                this.ListBoxAvailableModes.EndUpdate();
                // Refresh forces one repaint after the batched changes.
                this.ListBoxAvailableModes.Refresh();
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                // A DriverStateInvalidException is only logged, with no message box. Every other
                // exception reaches HandleGenericError.
                Matrox.PowerDesk.Log.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                HandleGenericError(ex);
            }
            // Clearing the flag after both catch blocks means it is reset after any exception.
            // Callers that still need the handlers muted must raise it again.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Reads the support flags and sets which panels are visible. Show-all appears only when
        /// both counts exceed 1 and differ. Example: 12 supported and 8 filtered shows it, 12 and
        /// 12 hides it, and 1 supported hides it. Radio buttons are hidden for analog monitors, and
        /// the description box appears only for analog ones.
        /// </summary>
        private void InitAllControls()
        {
            // The flag stays raised for the whole method. Visibility changes and the nested
            // InitListBoxModes call therefore do not count as user edits.
            mInternalUpdate = true;

            try
            {
                // Both support flags are cached. ApplySettings reads them later without asking the
                // adjuster again.
                mFixedResolutionSupported =
                    mFeaturesAdjust.DestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.FixedResolution);

                mChangeModeSupported =
                    mFeaturesAdjust.DestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.ChangeMode);

                // SupportedModes is the full set and FeatureFilteredDestinationModes is the
                // reduced set. Show-all only makes sense when the two differ.
                int supportedModesCount = mFeaturesAdjust.DestinationAttributes.SupportedModes.Length;
                // This count is taken from the filtered list whether or not the check box is
                // checked.
                int filteredModesCount = this.FeatureFilteredDestinationModes.Count;

                bool enableShowAll = supportedModesCount > 1 && filteredModesCount > 1 && 
                    (supportedModesCount != filteredModesCount);

                // Panel : Show all Modes
                this.PanelShowAllModes.Visible =
                    mFeaturesAdjustSupported && enableShowAll;
                // Panel : Radio Buttons
                this.PanelRadioButtons.Visible =
                    mFeaturesAdjustSupported && 
                    mFixedResolutionSupported &&
                    mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type != MonitorType.Analog; // Analog mode style does not support fixed mode
                // Panel : Modes Name and Modes Description
                this.PanelModesInfo.Visible =
                    mFeaturesAdjustSupported &&
                    mChangeModeSupported;

                // Unlike the panels above, this one does not test the support flags. It still
                // shows only when its parent PanelModesInfo is visible.
                this.PanelModeDescription.Visible =
                    (mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type == MonitorType.Analog);

                // Panel : Available Modes
                if (this.PanelAvailablesModes.Visible)
                {
                    // Visible reads false while any parent is hidden. The list is therefore filled
                    // only when PanelModesInfo and the page itself are showing.
                    InitListBoxModes();
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                // A driver state error leaves the panels as far as they got before the exception.
                Matrox.PowerDesk.Log.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                HandleGenericError(ex);
            }
            // The flag is cleared here, so the handlers respond to user input again once the
            // method returns.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Copies the adjuster's state into the controls while mInternalUpdate suppresses the
        /// handlers. Both radio buttons are set explicitly because, with the handlers muted,
        /// nothing else would keep the pair consistent. The check box is loaded from user settings
        /// with false as the default. The list selection is matched again, in the same way as in
        /// InitListBoxModes.
        /// </summary>
        private void UpdateAllControls()
        {
            // The flag is raised so the radio, check box and list changes below do not reach their
            // handlers and save settings or change Apply state.
            mInternalUpdate = true;
            try
            {
                // A hidden radio panel, for example on an analog monitor, leaves the radio buttons
                // unchanged. Their stale states then still feed the snapshot.
                if (this.PanelRadioButtons.Visible)
                {
                    // Update Panel : Radio Buttons
                    if (mFeaturesAdjust.DestinationAttributes.FixedResolution == FeaturesAdjustFixedResolution.BestMatch)
                    {
                        // Update Panel : Radio Buttons
                        RadioButtonBestMatch.Checked = true;
                        // The second assignment is needed because the mutual unchecking of the
                        // pair is not relied on while the handlers are muted.
                        RadioButtonUseFixedResolution.Checked = false;
                        // Focus goes to whichever policy is active, so keyboard navigation starts
                        // on the current choice.
                        this.RadioButtonBestMatch.Focus();
                    }
                    else
                    {
                        // Any value other than BestMatch is shown as fixed resolution.
                        RadioButtonUseFixedResolution.Checked = true;
                        RadioButtonBestMatch.Checked = false;
                        this.RadioButtonUseFixedResolution.Focus();
                    }
                }

                // Update Show All Modes
                if (this.PanelShowAllModes.Visible)
                {
                    // The stored choice is loaded before the list is rebuilt.
                    // FeatureDestinationModes then builds the list from the stored state.
                    this.CheckBoxShowAllModes.Checked = 
                        (bool)UserSettings.SettingsEditor.GetSetting("FeaturesAdjust.ShowAllModes", false);
                    if (this.PanelAvailablesModes.Visible)
                    {
                        // Filling the list again makes it follow the check box that was just
                        // loaded.
                        InitListBoxModes();
                        // InitListBoxModes clears mInternalUpdate when it returns. The flag is
                        // raised again here so the selection changes below stay muted.
                        mInternalUpdate = true;
                    }
                }

                // Update Panel : Modes Info / Description
                if (this.PanelModesInfo.Visible)
                {
                    // Nested Visible checks: PanelAvailablesModes can be visible only while
                    // PanelModesInfo is, so this block runs only when change mode is supported.
                    if (this.PanelAvailablesModes.Visible)
                    {
                        // Update Panel : Available Modes
                        ArrayList destinationModes = this.FeatureDestinationModes;
                        // This reselects the adjuster's mode even when InitListBoxModes just did
                        // so. It covers the case where the show-all panel is hidden and the list
                        // was not rebuilt here.
                        DisplayModeEx selectedMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;
                        // As in InitListBoxModes, a mode missing from the current list falls back
                        // to index 0.
                        if (destinationModes.Contains(selectedMode))
                        {
                            // Items are matched through their wrapped mode with Equals.
                            foreach (LocalizableDisplayModeEx localizableModeInList in this.ListBoxAvailableModes.Items)
                            {
                                DisplayModeEx mode = localizableModeInList.Mode;
                                if (mode.Equals(selectedMode))
                                {
                                    this.ListBoxAvailableModes.SelectedItem = localizableModeInList;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // First Item if the current mode does not exist.
                            this.ListBoxAvailableModes.SelectedIndex = 0;
                        }
                    }
             
                    // Update Widget Accessibility
                    UpdateModesAccessibility();
                    // Update Description
                    // Should be last cause this will calculate size dim..
                    UpdateModeDescription();
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                // A driver state error only gets a log entry. The controls keep whatever values
                // were set before it.
                Matrox.PowerDesk.Log.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                HandleGenericError(ex);
            }
            // The flag is cleared after both catch blocks, so user input is handled again whether
            // or not an exception was thrown.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Apply is enabled when any of the three values differs from the snapshot. Example: with
        /// the snapshot at fixed resolution and mode A, choosing mode B enables it, and choosing A
        /// again disables it.
        /// </summary>
        private void UpdateApplyState()
        {
            // The as cast yields null when nothing is selected. The mode then counts as unchanged.
            LocalizableDisplayModeEx selectedItem =
                this.ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;

            // object.Equals also copes with a snapshot mode that is still null because no item has
            // yet been selected at snapshot time.
            bool modeHasChange =
                selectedItem != null && !object.Equals(mListBoxSelectedMode, selectedItem.Mode);

            // Apply is enabled unless all three values match the snapshot. Example: only the mode
            // differs, so the inner conjunction is false and Enabled becomes true.
            ImageLinkApply.Enabled =
                ! ((mRadioButtonUseFixedResolution == RadioButtonUseFixedResolution.Checked) &&
                (mRadioButtonBestMatch == RadioButtonBestMatch.Checked) &&
                (!modeHasChange));
        }

        /// <summary>
        /// While best match is checked, the modes list and the show-all option are disabled, and
        /// they are enabled otherwise.
        /// </summary>
        private void UpdateModesAccessibility()
        {
            // Destination Modes List Accessibility
            this.PanelShowAllModes.Enabled = this.PanelAvailablesModes.Enabled = 
                ! this.RadioButtonBestMatch.Checked;
        }

        /// <summary>
        /// Works only while the description box is visible, which InitAllControls allows only for
        /// analog monitors. The text is replaced with the Description of the selected list item.
        /// </summary>
        private void UpdateModeDescription()
        {
            // Update Mode Description
            if (this.RichTextBoxDescription.Visible)
            {
                // Clear previous description
                this.RichTextBoxDescription.Clear();
                // Get selected Desc
                LocalizableDisplayModeEx localizableMode = 
                    this.ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;

                // The text is replaced after Clear and not appended to earlier content. The item's
                // Description depends on the monitor type given when the wrapper was built.
                this.RichTextBoxDescription.AppendText(localizableMode.Description);
            }
        }

        /// <summary>
        /// The policy is written only when both radio states differ from the snapshot, which is
        /// what a switch between the two buttons produces. The mode is written only when the
        /// selection differs from the snapshot. PromptAndApply still runs when nothing was written,
        /// for example OK with no edits, and a false result shows an error box.
        /// </summary>
        private void ApplySettings()
        {
            // Both writes and the final apply sit in one try block. An exception in the first
            // write skips the mode write and PromptAndApply.
            try
            {
                // Select Resolution
                if (this.PanelRadioButtons.Visible && mFixedResolutionSupported &&
                    (mRadioButtonBestMatch != RadioButtonBestMatch.Checked) && 
                    (mRadioButtonUseFixedResolution != RadioButtonUseFixedResolution.Checked)
                    )
                {
                    // Only the new state is read here. The outer condition has already shown that
                    // the pair was switched.
                    if (RadioButtonBestMatch.Checked)
                    {
                        // The write goes straight to the shared adjuster's attributes. Nothing
                        // happens on the device until the apply call below.
                        mFeaturesAdjust.DestinationAttributes.FixedResolution = FeaturesAdjustFixedResolution.BestMatch;
                    }
                    else
                    {
                        // Unchecked best match maps to fixed resolution, mirroring how
                        // UpdateAllControls reads the attribute.
                        mFeaturesAdjust.DestinationAttributes.FixedResolution = FeaturesAdjustFixedResolution.FixedResolution;
                    }
                }

                // Select Destination Modes
                if (this.PanelAvailablesModes.Visible && mChangeModeSupported &&
                    !mListBoxSelectedMode.Equals(
                        ((LocalizableDisplayModeEx)this.ListBoxAvailableModes.SelectedItem).Mode))
                {
                    // The wrapped mode is stored, not the list wrapper, so the adjuster holds the
                    // same type it supplies in SupportedModes.
                    mFeaturesAdjust.DestinationAttributes.SelectedMode =
                        ((LocalizableDisplayModeEx)this.ListBoxAvailableModes.SelectedItem).Mode;
                }

                // The adjuster is passed whole. Attributes written earlier but never applied, for
                // example through a shared adjuster, are included too.
                if (!Applier.PromptAndApply(this, mFeaturesAdjust))
                {
                    // The failure box is owned by this page, and the controls are not rolled back
                    // here. The Apply and OK handlers decide what happens next.
                    MessageBoxEx.ShowOwned(
                        this,
                        StaticManagers.StringManager.GetString("Message.Text.ApplyFailed"),
                        StaticManagers.StringManager.GetString("Message.Caption.Error"),
                        MessageBoxExButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                // A driver state error skips the message box. The caller still goes on to rebuild
                // the controls or close the page.
                Matrox.PowerDesk.Log.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                // Any other failure is logged and reported, and the Apply handler then reloads the
                // controls from the adjuster.
                HandleGenericError(ex);
            }
        }

        /// <summary>
        /// Must run after UpdateAllControls, because the baseline has to match what the controls
        /// now show for UpdateApplyState to compare correctly.
        /// </summary>
        private void UpdateLastAppliedSettings()
        {
            // Both radio states are stored separately, because ApplySettings and UpdateApplyState
            // test each one against the live buttons.
            mRadioButtonUseFixedResolution = RadioButtonUseFixedResolution.Checked;
            mRadioButtonBestMatch = RadioButtonBestMatch.Checked;
            LocalizableDisplayModeEx selectedItem =
                this.ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;
            // With no selection, the previous mode baseline is kept and not cleared.
            if (selectedItem != null)
            {
                // The wrapped mode is stored, so later comparisons use mode Equals and do not
                // depend on the identity of the list item.
                mListBoxSelectedMode = selectedItem.Mode;
            }
        }

        /// <summary>
        /// Deactivates the adjuster before going back to the previous sub-panel. Like Load, it
        /// requires the top-level control to be a FormControlPanel.
        /// </summary>
        private void QuitPanel()
        {
            // Quit Page
            DisableFeatureAdjust();

            // The cast throws InvalidCastException when the page is not hosted in a
            // FormControlPanel. The adjuster has already been deactivated by then.
            FormControlPanel parent = (FormControlPanel)(this.TopLevelControl);
            // The host form decides which panel comes back. This page stays subscribed until its
            // visibility handling unregisters it.
            parent.ShowPreviousSubPanel();
        
        }

        /// <summary>
        /// Pushes through Applier.Apply only when the active state actually changes, so repeated
        /// show events do not apply the adjuster again.
        /// </summary>
        private void EnableFeatureAdjust()
        {
            // There is no adjuster when the adapter lacks support, and then nothing is activated
            // or applied.
            if (mFeaturesAdjust != null)
            {
                if (! mFeaturesAdjust.Active)
                {
                    // Active is set before the apply, so Applier receives the adjuster already in
                    // its new state.
                    mFeaturesAdjust.Active = true;
                    // This page is passed as the first argument, as in the other Applier calls.
                    Applier.Apply(this, mFeaturesAdjust);
                }
            }
        }

        /// <summary>
        /// The mirror of EnableFeatureAdjust: it applies only on the change from active to inactive
        /// and does nothing when there is no adjuster.
        /// </summary>
        private void DisableFeatureAdjust()
        {
            // Inactive or missing adjusters are skipped, so calling this from both hide and quit
            // applies at most once.
            if (mFeaturesAdjust != null &&
                mFeaturesAdjust.Active)
            {
                // The flag is changed first and then pushed through Applier, as in
                // EnableFeatureAdjust.
                mFeaturesAdjust.Active = false;
                Applier.Apply(this, mFeaturesAdjust);
            }
        }

        /// <summary>
        /// Logs the exception, then shows a generic error message with the exception's message as
        /// its details.
        /// </summary>
        private void HandleGenericError(System.Exception ex)
        {
            // Logging comes first, so the exception is recorded even if showing the box fails.
            Matrox.PowerDesk.Log.WriteException(ex);
            // The user sees a generic localized message, with the exception text available as
            // details.
            MessageBoxEx.ShowOwnedWithDetails(
                this,
                StaticManagers.StringManager.GetString("Message.Text.Error"),
                ex.Message,
                StaticManagers.StringManager.GetString("Message.Caption.Error"),
                MessageBoxExButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// With the check box unchecked, it returns FeatureFilteredDestinationModes itself, so the
        /// Sort in InitListBoxModes acts on that list. With it checked, it copies SupportedModes
        /// into a new list, so sorting leaves the adjuster's array untouched.
        /// </summary>
        ArrayList FeatureDestinationModes
        {
            get
            {
                ArrayList modes = new ArrayList();

                // The check box's live state picks the source, so callers see the change as soon
                // as it is toggled.
                if (this.CheckBoxShowAllModes.Checked == false)
                {
                    return this.FeatureFilteredDestinationModes;
                }

                // Only this copy is sorted when show-all is on. The adjuster's SupportedModes
                // array keeps its own order.
                modes.AddRange(mFeaturesAdjust.DestinationAttributes.SupportedModes);

                return modes;
            }
        }
        #endregion
    }
}
