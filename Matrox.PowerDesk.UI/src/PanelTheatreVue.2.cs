/*
 * Shows and edits the settings of a dual-head display feature for one adapter: which desktop
 * region is shown, the destination mode, its orientation, filtering, and turning the feature off.
 * The InitialDevice setter picks the adapter, gets the shared feature object mTheatreVue and
 * subscribes to its change event. Each time the control becomes visible, InitAllControls asks
 * which attributes are supported and adjustable, shows or enables the controls to match, and fills
 * the combo boxes. UpdateAllControls then selects the current values. User handlers write one
 * attribute, call Applier.PromptAndApply and refresh, while mInternalUpdate stops those handlers
 * from firing during refreshes.
 */
extern alias TheatreVuePlugIn;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

using SolleNix;
using Matrox.PowerDesk.Settings;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.UI;

namespace Matrox.PowerDesk.UI {
    /// <summary>
    /// Implements two interfaces. The page interface supplies the title, image and default
    /// description, and ties event subscription to visibility. The device-specific interface
    /// supplies adapter assignment and validation.
    /// </summary>
    public class PanelTheatreVue : UserControl, IPageDeviceSpecific, IPowerDeskPage {
        /// <summary>
        /// Wraps an orientation value so it can be a combo box item with localized display text.
        /// </summary>
        internal class LocalizableTheatreVueOrientation {
            private readonly TheatreVueOrientation mOrientation;

            internal LocalizableTheatreVueOrientation (TheatreVueOrientation orientation) {
                mOrientation = orientation;
            }

            public TheatreVueOrientation TheatreVueOrientation {
                get { return mOrientation; }
            }

            /// <summary>
            /// Two wrappers are equal when they hold the same orientation, so UpdateAllControls can
            /// select an existing item by passing a new wrapper: the ComboBox finds items through
            /// Equals. A null or a different type gives false.
            /// </summary>
            public override bool Equals(object src) {
                if (src == null || !(src is LocalizableTheatreVueOrientation)) {
                    return false;
                } 
                LocalizableTheatreVueOrientation comparate = (LocalizableTheatreVueOrientation)src;
                if (comparate.TheatreVueOrientation != mOrientation) {
                    return false;
                }
                return true;
            }
        
            /// <summary>
            /// Hashes the orientation alone, so the hash agrees with Equals.
            /// </summary>
            public override int GetHashCode() {
                return mOrientation.GetHashCode ();
            }

            /// <summary>
            /// Supplies the text the combo box displays. Each of the four orientations maps to its
            /// own string key, and any other value throws ApplicationException, so a new
            /// orientation needs its own case here.
            /// </summary>
            override public string ToString ()
            {
                switch (mOrientation) {
                    case TheatreVueOrientation.NotRotated:
                        return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.0");
                    case TheatreVueOrientation.Rotate90:
                        return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.90");
                    case TheatreVueOrientation.Rotate180:
                        return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.180");
                    case TheatreVueOrientation.Rotate270:
                        return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.270");
                    default:
                        throw new ApplicationException ("Invalid orientation");
                }
            }
        }

        /// <summary>
        /// Designer container; it is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private SolleNix.ImageLink ImageLinkBack;
        private SolleNix.ImageLink ImageLinkHotKeys;
        private SolleNix.ImageLink ImageLinkSelectRegion;
        private System.Windows.Forms.GroupBox GroupBoxSettings;
        private System.Windows.Forms.Label LabelResolution;
        private System.Windows.Forms.ComboBox ComboBoxResolution;
        private System.Windows.Forms.CheckBox CheckBoxFiltering;
        private System.Windows.Forms.Label LabelOrientation;
        private System.Windows.Forms.ComboBox ComboBoxOrientation;
        private SolleNix.ImageLink ImageLinkShowAll;
        private SolleNix.ImageLink ImageLinkDisableTheatreVue;
        private System.Windows.Forms.CheckBox CheckBoxHideModes;

        /// <summary>
        /// Shared feature object for the current adapter. It is assigned in the InitialDevice
        /// setter only when the feature is supported there.
        /// </summary>
        private ITheatreVueDualHead mTheatreVue;
        private IPowerDeskCompatibleAdapter mAdapter;
        /// <summary>
        /// The adapter's first attached output. Its Area bounds region selection and is the whole
        /// region used by "show all".
        /// </summary>
        private IAttachedOutput mSourceOutput;
        /// <summary>
        /// True while code writes control values, so the CheckedChanged and SelectedIndexChanged
        /// handlers return without applying anything.
        /// </summary>
        private bool mInternalUpdate;
        /// <summary>
        /// Set by the InitialDevice setter. When false, UpdateAllControls and every user handler
        /// return early.
        /// </summary>
        private bool mTheatreVueSupported;
        /// <summary>
        /// The four Supported flags decide which controls are visible, and the four Adjustable
        /// flags below decide which are enabled. InitAllControls recomputes all eight on each call.
        /// </summary>
        private bool mFilteringSupported;
        private bool mOrientationSupported;
        private bool mModeSupported;
        private bool mSourceRectangleSupported;
        private bool mFilteringAdjustable;
        private bool mOrientationAdjustable;
        private bool mModeAdjustable;
        private bool mSourceRectangleAdjustable;
        /// <summary>
        /// Taken from the host form on Load. It maps each control to the description text shown for
        /// it.
        /// </summary>
        private ControlDescriptionManager mDescManager;

        public PanelTheatreVue() {
            InitializeComponent();
        }

        /// <summary>
        /// Unsubscribing here removes this control's handler from the feature's change event, so
        /// the feature no longer holds a delegate to a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelTheatreVue));
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.ImageLinkDisableTheatreVue = new SolleNix.ImageLink();
            this.ImageLinkHotKeys = new SolleNix.ImageLink();
            this.ImageLinkSelectRegion = new SolleNix.ImageLink();
            this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
            this.CheckBoxHideModes = new System.Windows.Forms.CheckBox();
            this.LabelOrientation = new System.Windows.Forms.Label();
            this.ComboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.LabelResolution = new System.Windows.Forms.Label();
            this.ComboBoxResolution = new System.Windows.Forms.ComboBox();
            this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
            this.ImageLinkShowAll = new SolleNix.ImageLink();
            this.GroupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // ImageLinkDisableTheatreVue
            // 
            this.ImageLinkDisableTheatreVue.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDisableTheatreVue, "ImageLinkDisableTheatreVue");
            this.ImageLinkDisableTheatreVue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDisableTheatreVue.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkDisableTheatreVue.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDisableTheatreVue.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkDisableTheatreVue.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDisableTheatreVue.Name = "ImageLinkDisableTheatreVue";
            this.ImageLinkDisableTheatreVue.TabStop = true;
            this.ImageLinkDisableTheatreVue.Click += new System.EventHandler(this.ImageLinkDisableTheatreVue_Click);
            // 
            // ImageLinkHotKeys
            // 
            this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkHotKeys, "ImageLinkHotKeys");
            this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
            this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHotKeys.Image = Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
            this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
            this.ImageLinkHotKeys.TabStop = true;
            this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
            // 
            // ImageLinkSelectRegion
            // 
            this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkSelectRegion, "ImageLinkSelectRegion");
            this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSelectRegion.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSelectRegion.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
            this.ImageLinkSelectRegion.TabStop = true;
            this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
            // 
            // GroupBoxSettings
            // 
            this.GroupBoxSettings.Controls.Add(this.CheckBoxHideModes);
            this.GroupBoxSettings.Controls.Add(this.LabelOrientation);
            this.GroupBoxSettings.Controls.Add(this.ComboBoxOrientation);
            this.GroupBoxSettings.Controls.Add(this.LabelResolution);
            this.GroupBoxSettings.Controls.Add(this.ComboBoxResolution);
            this.GroupBoxSettings.Controls.Add(this.CheckBoxFiltering);
            resources.ApplyResources(this.GroupBoxSettings, "GroupBoxSettings");
            this.GroupBoxSettings.Name = "GroupBoxSettings";
            this.GroupBoxSettings.TabStop = false;
            // 
            // CheckBoxHideModes
            // 
            resources.ApplyResources(this.CheckBoxHideModes, "CheckBoxHideModes");
            this.CheckBoxHideModes.Name = "CheckBoxHideModes";
            this.CheckBoxHideModes.CheckedChanged += new System.EventHandler(this.CheckBoxHideModes_CheckedChanged);
            // 
            // LabelOrientation
            // 
            resources.ApplyResources(this.LabelOrientation, "LabelOrientation");
            this.LabelOrientation.Name = "LabelOrientation";
            // 
            // ComboBoxOrientation
            // 
            this.ComboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxOrientation, "ComboBoxOrientation");
            this.ComboBoxOrientation.Items.AddRange(new object[] {
                resources.GetString("ComboBoxOrientation.Items"),
                resources.GetString("ComboBoxOrientation.Items1"),
                resources.GetString("ComboBoxOrientation.Items2")});
            this.ComboBoxOrientation.Name = "ComboBoxOrientation";
            this.ComboBoxOrientation.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOrientation_SelectedIndexChanged);
            // 
            // LabelResolution
            // 
            resources.ApplyResources(this.LabelResolution, "LabelResolution");
            this.LabelResolution.Name = "LabelResolution";
            // 
            // ComboBoxResolution
            // 
            this.ComboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxResolution, "ComboBoxResolution");
            this.ComboBoxResolution.Items.AddRange(new object[] {
                resources.GetString("ComboBoxResolution.Items"),
                resources.GetString("ComboBoxResolution.Items1"),
                resources.GetString("ComboBoxResolution.Items2")});
            this.ComboBoxResolution.Name = "ComboBoxResolution";
            this.ComboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.ComboBoxResolution_SelectedIndexChanged);
            // 
            // CheckBoxFiltering
            // 
            resources.ApplyResources(this.CheckBoxFiltering, "CheckBoxFiltering");
            this.CheckBoxFiltering.Name = "CheckBoxFiltering";
            this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
            // 
            // ImageLinkShowAll
            // 
            this.ImageLinkShowAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkShowAll, "ImageLinkShowAll");
            this.ImageLinkShowAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkShowAll.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkShowAll.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkShowAll.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkShowAll.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkShowAll.Name = "ImageLinkShowAll";
            this.ImageLinkShowAll.TabStop = true;
            this.ImageLinkShowAll.Click += new System.EventHandler(this.ImageLinkShowAll_Click);
            // 
            // PanelTheatreVue
            // 
            this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
            this.Controls.Add(this.ImageLinkShowAll);
            this.Controls.Add(this.ImageLinkBack);
            this.Controls.Add(this.ImageLinkDisableTheatreVue);
            this.Controls.Add(this.ImageLinkHotKeys);
            this.Controls.Add(this.ImageLinkSelectRegion);
            this.Controls.Add(this.GroupBoxSettings);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelTheatreVue";
            this.VisibleChanged += new System.EventHandler(this.PanelTheatreVue_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelTheatreVue_Load);
            this.GroupBoxSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region IPowerDeskPage implementation
        /// <summary>
        /// Also used as the page name inside the details text built by Validate.
        /// </summary>
        string IPowerDeskPage.TitleText {
            get { return StaticManagers.StringManager.GetString("PanelTitle.TheatreVue"); }
        }

        /// <summary>
        /// Filled from resources on first access, then reused.
        /// </summary>
        private Image mDefaultImage;
        Image IPowerDeskPage.DefaultImage {
            get {
                if (mDefaultImage == null) {
                    mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings;
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText {
            get { return StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Default"); }
        }

        /// <summary>
        /// Guards against subscribing twice. Both methods do nothing while mTheatreVue is null.
        /// </summary>
        private bool mEventsRegistred = false;
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible() {
            if (!mEventsRegistred && mTheatreVue != null) {
                mTheatreVue.TheatreVueChanged += new FeatureChangeHandler(TheatreVueChanged);
                mEventsRegistred = true;
            }
        }
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible() {
            if (mEventsRegistred && mTheatreVue != null) {
                // A new delegate removes the earlier one because delegate equality compares the
                // target and the method.
                mTheatreVue.TheatreVueChanged -= new FeatureChangeHandler(TheatreVueChanged);
                mEventsRegistred = false;
            }
        }
        #endregion

        #region IPageDeviceSpecific implementation
        /// <summary>
        /// The getter returns the wrapped adapter. The setter wraps a new one and rebuilds state
        /// only when the adapter actually changes.
        /// </summary>
        IDevice IPageDeviceSpecific.InitialDevice {
            get {
                return mAdapter;
            }
            set {
                // A value that is not an IAdapter becomes null through "as", and IsCompatible then
                // decides. Any incompatible value throws ArgumentException before any field
                // changes.
                IAdapter adapterArg = value as IAdapter;
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapterArg)) {
                    throw new System.ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
                }
                
                IAdapter oldAdapter = mAdapter;
                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapterArg);
                mSourceOutput = mAdapter.AttachedOutputs[0];
                // On a change, the old subscription is dropped first so no handler stays on the
                // previous feature object. Support is then re-evaluated, and the new instance is
                // subscribed only if the feature is supported. Controls are rebuilt now only when
                // visible; otherwise VisibleChanged rebuilds them when the page is next shown.
                if (!mAdapter.Equals (oldAdapter)) {
                    ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
                    mTheatreVueSupported = TheatreVue.IsSupported(mAdapter);
                    if (mTheatreVueSupported) {
                        mTheatreVue = TheatreVueDualHeadSingleton.GetInstance(mAdapter);
                        ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
                    }
                    if (Visible) {
                        InitAllControls();
                    }
                }
            }
        }
        /// <summary>
        /// Left empty; the page refreshes itself on VisibleChanged and on feature change events.
        /// </summary>
        void IPageDeviceSpecific.Refresh () {}
        /// <summary>
        /// Returns false when the adapter is invalid or the feature is unsupported. Example: a
        /// valid adapter without the feature gives false, with details set to the formatted header,
        /// "\r\n", and the feature-invalid message. For an invalid adapter the support check is
        /// skipped and only the device-invalid line is appended.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details) {
            bool adapterOK = true;
            bool adapterValid = true;
            bool featureValid = true;

            details = "";
            if (!mAdapter.Valid) {
                adapterOK = adapterValid = false;
            }
            if (mAdapter.Valid) {
                if (!TheatreVue.IsSupported(mAdapter)) {
                    adapterOK = featureValid = false;
                }
            }

            if (!adapterOK) {
                string detailHeader = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = String.Format(detailHeader, ((IPowerDeskPage)this).TitleText);
            }
            if (!adapterValid) {
                details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
            if (!featureValid) {
                details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
            }

            return adapterOK;
        }
        #endregion

        /// <summary>
        /// True only for a compatible adapter whose UIStyle is Generic and that supports the
        /// feature. Any exception is logged and yields false, so a failing query hides the page
        /// instead of stopping the caller.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter) {
            bool support = false;

            try {
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter)) {
                    IPowerDeskCompatibleAdapter standardAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                    if (standardAdapter.UIStyle == UIStyle.Generic) {
                        support = true;
                    }
                    if (support) {
                        support = TheatreVue.IsSupported(standardAdapter);
                    }
                }
            }
            catch (Exception e) {
                Log.WriteException(e);
            }

            return support;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the top-level control is not a
        /// FormControlPanel, so this page must be hosted in one.
        /// </summary>
        private void PanelTheatreVue_Load(object sender, System.EventArgs e) {
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            mDescManager = formControlPanel.ControlDescriptionManager;

            string descHideModes = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.HideModes");
            string descResolution = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Mode");
            string descOrientation = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Orientation");
            string descFiltering = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Filtering");
            string descSelectAll = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.SelectAll");
            string descSelectRegion = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.SelectRegion");
            string descDisableFeature = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.DisableTheatreVue");
            string descBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            string descHotkeys = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");

            // Each label and its combo box share one description, so hovering either shows the
            // same text.
            mDescManager.AddControl(LabelResolution, descResolution);
            mDescManager.AddControl(CheckBoxHideModes, descHideModes);
            mDescManager.AddControl(ComboBoxResolution, descResolution);
            mDescManager.AddControl(LabelOrientation, descOrientation);
            mDescManager.AddControl(ComboBoxOrientation, descOrientation);
            mDescManager.AddControl(CheckBoxFiltering, descFiltering);

            mDescManager.AddControl(ImageLinkSelectRegion, descSelectRegion);
            mDescManager.AddControl(ImageLinkShowAll, descSelectAll);
            mDescManager.AddControl(ImageLinkDisableTheatreVue, descDisableFeature);
            mDescManager.AddControl(ImageLinkBack, descBack);
            mDescManager.AddControl(ImageLinkHotKeys, descHotkeys);
        }

        /// <summary>
        /// Rebuilt on every show, so changes made while the page was hidden are reflected.
        /// </summary>
        private void PanelTheatreVue_VisibleChanged(object sender, System.EventArgs e) {
            if (Visible) {
                InitAllControls();
            }
        }

        private void InitAllControls() {
            mInternalUpdate = true;
            try {
                // A new hotkeys plug-in is created only to test its items. The hotkeys link shows
                // when at least one item is supported.
                Hotkeys.IHotkeysPlugIn plugIn = new TheatreVuePlugIn::Matrox.PowerDesk.TheatreVue.TheatreVueHotkeysPlugin();

                bool hotKeyEnabled = false;
                foreach (Hotkeys.IHotkeysItem item in plugIn.Items) {
                    if (item.Supported) {
                        hotKeyEnabled = true;
                        break;
                    }
                }
                ImageLinkHotKeys.Visible = hotKeyEnabled;

                // Capabilities are re-read on every call because another page or the driver may
                // have changed them.
                mFilteringSupported = mTheatreVue.DestinationAttributes.IsSupported(TheatreVueDestinationAttribute.FilteringType);
                mModeSupported = mTheatreVue.DestinationAttributes.IsSupported(TheatreVueDestinationAttribute.DisplayMode);
                mOrientationSupported = mTheatreVue.DestinationAttributes.IsSupported(TheatreVueDestinationAttribute.Orientation);
                mSourceRectangleSupported = mTheatreVue.SourceAttributes.IsSupported(TheatreVueSourceAttribute.SourceRect);

                mFilteringAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType);
                mModeAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode);
                mOrientationAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Orientation);
                mSourceRectangleAdjustable = mTheatreVue.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect);

                // A control is visible only when the feature and its attribute are both supported.
                // The region links depend on source rectangle support.
                ImageLinkDisableTheatreVue.Visible = mTheatreVueSupported && mSourceRectangleSupported;
                ImageLinkSelectRegion.Visible = ImageLinkShowAll.Visible = mTheatreVueSupported && mSourceRectangleSupported;

                CheckBoxFiltering.Visible = mTheatreVueSupported && mFilteringSupported;
                LabelOrientation.Visible = ComboBoxOrientation.Visible = mTheatreVueSupported && mOrientationSupported;
                LabelResolution.Visible = ComboBoxResolution.Visible = mTheatreVueSupported && mModeSupported;

                // Enabled comes from the Adjustable flags alone, so a visible but fixed attribute
                // is shown greyed out.
                ImageLinkShowAll.Enabled = ImageLinkSelectRegion.Enabled = mSourceRectangleAdjustable;
                CheckBoxFiltering.Enabled = mFilteringAdjustable;
                LabelOrientation.Enabled = ComboBoxOrientation.Enabled = mOrientationAdjustable;
                LabelResolution.Enabled = ComboBoxResolution.Enabled = mModeAdjustable;

                // Hiding modes makes sense only when the destination monitor reports more than one
                // mode and the filtered list keeps more than one entry. Example: a monitor with
                // one mode, or a filter that matches only one mode, leaves the box disabled.
                bool canHideModes = false;
                if (mTheatreVue.Destination.PowerDeskCompatibleMonitor != null) {
                    canHideModes = (mTheatreVue.Destination.PowerDeskCompatibleMonitor.SupportedModes.Length > 1 && TheatreVueFilteredDestinationModes.Count > 1);
                }
                CheckBoxHideModes.Enabled = canHideModes;

                // The saved preference is read only when hiding is possible. Otherwise the box
                // keeps its last state, and TheatreVueDestinationModes ignores it while disabled.
                if (canHideModes) {
                    CheckBoxHideModes.Checked = (bool)UserSettings.SettingsEditor.GetSetting("TheatreVUE.HideModes", false);
                }

                // The mode list is built after the hide box has its state, because
                // TheatreVueDestinationModes reads that box.
                if (ComboBoxResolution.Visible) {
                    ComboBoxResolution.Items.Clear();
                    foreach (Mode mode in TheatreVueDestinationModes) {
                        LocalizableDisplayMode localizableMode = new LocalizableDisplayMode(mode);
                        ComboBoxResolution.Items.Add(localizableMode);
                    }
                }

                // Only orientations the feature reports as supported are offered.
                if (ComboBoxOrientation.Visible) {
                    ComboBoxOrientation.Items.Clear();
                    foreach (TheatreVueOrientation orientation in mTheatreVue.DestinationAttributes.SupportedOrientations) {
                        LocalizableTheatreVueOrientation localOrientation = new LocalizableTheatreVueOrientation(orientation);
                        ComboBoxOrientation.Items.Add(localOrientation);
                    }
                }
            
                // Runs after both lists are filled, so the current values can be found among the
                // items.
                UpdateAllControls();
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException driverStateInvalidEx) {
                Log.WriteException(driverStateInvalidEx);
            }
            catch (Exception ex) {
                Log.WriteException(ex);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Cleared after the try/catch so user changes are applied again.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Modes offered in the resolution combo box: the filtered list when the hide box is
        /// checked and enabled, otherwise every mode the feature supports.
        /// </summary>
        private ArrayList TheatreVueDestinationModes {
            // Returns a new list on each call, except that the filtered branch returns the list
            // built by TheatreVueFilteredDestinationModes.
            get {
                ArrayList list = new ArrayList();

                if (CheckBoxHideModes.Checked && CheckBoxHideModes.Enabled) {
                    return TheatreVueFilteredDestinationModes;
                }

                list.AddRange(mTheatreVue.DestinationAttributes.SupportedModes);
                return list;
            }
        }

        /// <summary>
        /// Keeps only the feature's destination modes that the destination monitor also lists. When
        /// there is no monitor, or it lists one mode or none, every supported mode is returned
        /// unfiltered. When filtering runs, the result can be empty.
        /// </summary>
        private ArrayList TheatreVueFilteredDestinationModes {
            get {
                bool filteringResolution = false;
                ArrayList filteredList = new ArrayList();

                ArrayList tvModes = new ArrayList(mTheatreVue.DestinationAttributes.SupportedModes);
                IOutput destinationOutput = mTheatreVue.Destination;
                ArrayList supportedModes = new ArrayList();
                if (destinationOutput.PowerDeskCompatibleMonitor != null) {                    
                    supportedModes.AddRange(destinationOutput.PowerDeskCompatibleMonitor.SupportedModes);
                    if (supportedModes.Count > 1) {
                        filteringResolution = true;
                        // A mode with a positive PixelDepth is looked up as a copy with the same
                        // size and frequency but PixelDepth 0. Example: 1280x1024 at 60 Hz and 32
                        // bits matches a monitor entry of 1280x1024 at 60 Hz and depth 0. A mode
                        // with depth 0 or less is looked up as it is, through Mode.Equals.
                        foreach (Mode mode in tvModes) {
                            if (mode.PixelDepth > 0) {
                                Mode testMode = new Mode();
                                testMode.Frequency = mode.Frequency;
                                testMode.PixelDepth = 0;
                                testMode.Size = mode.Size;
                                if (supportedModes.Contains(testMode)) {
                                    filteredList.Add(mode);
                                }
                            }
                            else if (supportedModes.Contains(mode)) {
                                filteredList.Add(mode);
                            }
                        }
                    }
                }
            
                // filteringResolution is true only when the monitor lists more than one mode, even
                // if no mode matched.
                if (filteringResolution) {
                    return filteredList;
                } 
            
                filteredList.AddRange(mTheatreVue.DestinationAttributes.SupportedModes);
                return filteredList;    
            }
        }

        /// <summary>
        /// Sets control values to match mTheatreVue and does not rebuild the lists. It returns at
        /// once when the feature is unsupported.
        /// </summary>
        private void UpdateAllControls() {
            if (!mTheatreVueSupported) { return; }
            mInternalUpdate = true;
            try {
                // Turning the feature off is possible only while it is active.
                ImageLinkDisableTheatreVue.Enabled = (mTheatreVueSupported && mTheatreVue.Active);

                if (mFilteringSupported) {
                    // Checked for any filtering type other than None, although the handler writes
                    // only Bilinear or None.
                    CheckBoxFiltering.Checked = (mTheatreVue.DestinationAttributes.FilteringType != TheatreVueFilteringType.None);
                }
                if (mModeSupported) {
                    // If the current mode is not in the list shown, for example because it was
                    // hidden by the filter, the first entry is selected instead.
                    if (TheatreVueDestinationModes.Contains(mTheatreVue.DestinationAttributes.SelectedMode)) {
                        LocalizableDisplayMode localizableMode = new LocalizableDisplayMode(mTheatreVue.DestinationAttributes.SelectedMode);
                        ComboBoxResolution.SelectedItem = localizableMode;
                    }
                    else {
                        ComboBoxResolution.SelectedItem = ComboBoxResolution.Items[0];
                    }
                }
                if (mOrientationSupported) {
                    // A new wrapper selects the matching item through
                    // LocalizableTheatreVueOrientation.Equals.
                    LocalizableTheatreVueOrientation localizableOrientation = new LocalizableTheatreVueOrientation(mTheatreVue.DestinationAttributes.SelectedOrientation);
                    ComboBoxOrientation.SelectedItem = localizableOrientation;
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Returns to the previous sub-panel of the host form; the cast has the same requirement as
        /// in Load.
        /// </summary>
        private void ClosePanel() {
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            formControlPanel.ShowPreviousSubPanel();
        }

        /// <summary>
        /// Width over height of the selected destination mode, swapped when the output is turned a
        /// quarter turn. Example: 1280x1024 unrotated or at 180 gives 1.25; at 90 or 270 it gives
        /// 0.8. The 4/3 starting value is overwritten on every path.
        /// </summary>
        private float ComputeAspectRatio() {
            float thAspectRatio = 4.0f/3.0f;
            Mode destinationMode = mTheatreVue.DestinationAttributes.SelectedMode;
            TheatreVueOrientation orientation = mTheatreVue.DestinationAttributes.SelectedOrientation;
            
            if (orientation == TheatreVueOrientation.NotRotated || orientation == TheatreVueOrientation.Rotate180) {
                thAspectRatio = (float)destinationMode.Size.Width/(float)destinationMode.Size.Height;
            }
            else {
                thAspectRatio = (float)destinationMode.Size.Height/(float)destinationMode.Size.Width;
            }

            return thAspectRatio;
        }

        /// <summary>
        /// Events raised with this page as sender are ignored. An attribute change closes the page,
        /// since the set of supported controls may differ; any other change rebuilds the controls.
        /// Only driver-state errors are caught here.
        /// </summary>
        private void TheatreVueChanged(object sender, FeatureChanges changes) {
            try {
                if (((object)sender) != ((object)this)) {
                    if ((changes & FeatureChanges.Attributes) == FeatureChanges.Attributes) {
                        ClosePanel();
                    }
                    else {
                        InitAllControls();
                    }
                }
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
        }

        /// <summary>
        /// Opens the region selection dialog over the source output, held to the destination's
        /// aspect ratio. An empty result leaves the feature unchanged. A chosen region is written,
        /// the feature is activated if needed, and the change is applied. The controls are
        /// refreshed afterwards in every case.
        /// </summary>
        private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e) {
            try {
                if (!mTheatreVueSupported || !mSourceRectangleSupported) { return; }
                float thAspectRatio = ComputeAspectRatio();
            
                FormDesktopAreaSelection form = new FormDesktopAreaSelection(mSourceOutput.Area, thAspectRatio, false);
                try {
                    form.ShowDialog((Form)TopLevelControl);
                    Rectangle selectedRegion = form.SelectedArea;
                    if (!selectedRegion.IsEmpty) {
                        mTheatreVue.SourceAttributes.SourceRect = selectedRegion;
                        if (!mTheatreVue.Active) {
                            mTheatreVue.Active = true;
                        }
                        // The enabled state is saved only when PromptAndApply returns true.
                        if (Applier.PromptAndApply(this, mTheatreVue)) {
                            SaveEnabledState();  
                            // When the region equals the whole source area, an information box is
                            // shown unless the user suppressed it earlier. The box's "don't show
                            // again" flag is written back to the setting.
                            if (!DontBotherMeAgain && selectedRegion.Equals(mSourceOutput.Area)) {
                                bool dontBotherMeAgain = false;
                                MessageBoxEx.ShowOwned(this, StaticManagers.StringManager.GetString("TheatreVue.Information.RegionSameAsSource"), StaticManagers.StringManager.GetString("Message.Caption.Information"),
                                    MessageBoxExButtons.OK, MessageBoxIcon.Information, MessageBoxExDefaultButton.Button1, 0, ref dontBotherMeAgain);
                                DontBotherMeAgain = dontBotherMeAgain;
                            }
                        }
                    }
                }
                finally {
                    // Disposed on every path.
                    form.Dispose();
                }
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Uses the whole source output area as the region and activates the feature. Nothing is
        /// written when that area is empty.
        /// </summary>
        private void ImageLinkShowAll_Click(object sender, System.EventArgs e) {
            try {
                if (!mTheatreVueSupported || !mSourceRectangleSupported) { return; }
                if (!mSourceOutput.Area.IsEmpty) {
                    mTheatreVue.SourceAttributes.SourceRect = mSourceOutput.Area;
                    if (!mTheatreVue.Active) {
                        mTheatreVue.Active = true;
                    }
                    if (Applier.PromptAndApply(this, mTheatreVue)) {
                        SaveEnabledState();
                    }
                }
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Acts only when the feature is active; it deactivates and applies, saving the state when
        /// applied.
        /// </summary>
        private void ImageLinkDisableTheatreVue_Click(object sender, System.EventArgs e) {
            try {
                if (!mTheatreVueSupported) { return; }
                if (mTheatreVue.Active) {
                    mTheatreVue.Active = false;

                    if (Applier.PromptAndApply(this, mTheatreVue)) {
                        SaveEnabledState();
                    }
                }
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Checked means Bilinear and unchecked means None. Changes made by code are ignored
        /// through mInternalUpdate.
        /// </summary>
        private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e) {
            if ((mInternalUpdate) || !mTheatreVueSupported) {
                return;
            }
            try {
                if (CheckBoxFiltering.Checked) {
                    mTheatreVue.DestinationAttributes.FilteringType = TheatreVueFilteringType.Bilinear;
                }
                else {
                    mTheatreVue.DestinationAttributes.FilteringType = TheatreVueFilteringType.None;
                }
        
                // The apply result is not checked; UpdateAllControls then re-reads the filtering
                // type from mTheatreVue.
                Applier.PromptAndApply(this, mTheatreVue);
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Stores the preference, then rebuilds the mode list through InitAllControls, which reads
        /// the box again. Changes made by code are ignored.
        /// </summary>
        private void CheckBoxHideModes_CheckedChanged(object sender, System.EventArgs e) {
            if ((mInternalUpdate) || !mTheatreVueSupported) {
                return;
            }
            UserSettings.SettingsEditor.SetSetting("TheatreVUE.HideModes", CheckBoxHideModes.Checked);
            InitAllControls();
        }
    
        /// <summary>
        /// The selected item is cast to LocalizableDisplayMode, and its Mode is written and
        /// applied.
        /// </summary>
        private void ComboBoxResolution_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((mInternalUpdate) || !mTheatreVueSupported) {
                return;
            }
            try {
                LocalizableDisplayMode selectedMode = (LocalizableDisplayMode)ComboBoxResolution.SelectedItem;
                mTheatreVue.DestinationAttributes.SelectedMode = selectedMode.Mode;
                Applier.PromptAndApply(this, mTheatreVue);
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The selected wrapper's orientation is written and applied, then the controls re-read the
        /// value.
        /// </summary>
        private void ComboBoxOrientation_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((mInternalUpdate) || !mTheatreVueSupported) {
                return;
            }
            try {
                LocalizableTheatreVueOrientation selectedOrientation = (LocalizableTheatreVueOrientation)ComboBoxOrientation.SelectedItem;
                mTheatreVue.DestinationAttributes.SelectedOrientation = selectedOrientation.TheatreVueOrientation;
                Applier.PromptAndApply(this, mTheatreVue);
                UpdateAllControls();
            }
            catch (DriverStateInvalidException driverStateInvalidExcep) {
                Log.WriteException(driverStateInvalidExcep);
            }
            catch (Exception excep) {
                Log.WriteException(excep);
                if (mAdapter != null && !TheatreVue.IsSupported(mAdapter)) {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                    ClosePanel();
                }
                else {
                    MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), excep.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void ImageLinkBack_Click(object sender, System.EventArgs e) {
            ClosePanel();
        }

        /// <summary>
        /// Opens the hotkeys dialog modally over the host form, using a fresh plug-in's caption,
        /// and disposes the dialog once it closes.
        /// </summary>
        private void ImageLinkHotKeys_Click(object sender, System.EventArgs e) {
            Hotkeys.IHotkeysPlugIn plugIn = new TheatreVuePlugIn::Matrox.PowerDesk.TheatreVue.TheatreVueHotkeysPlugin();
            FormHotkeys form = new FormHotkeys(plugIn.Caption);
            form.ShowDialog((Form)TopLevelControl);
            form.Dispose();
            return;
        }

        /// <summary>
        /// Stored per adapter (SetSettingEx) in the shared settings, where the starter reads it.
        /// </summary>
        private void SaveEnabledState() {
            // The value saved is the feature's Active flag after the apply.
            string settingName = "Feature.TheatreVue.Active";
            bool enabled = mTheatreVue.Active;
            UserSharedSettings.SettingsEditor.SetSettingEx(settingName, mTheatreVue.Adapter, enabled);
        }

        /// <summary>
        /// Per-user flag, false by default, that suppresses the "region equals source" message.
        /// </summary>
        private bool DontBotherMeAgain {
            get {
                return (bool)UserSettings.SettingsEditor.GetSetting("Feature.TheatreVue.WarningRegionEqualsSource", false);
            }
            set {
                UserSettings.SettingsEditor.SetSetting("Feature.TheatreVue.WarningRegionEqualsSource", value);
            }
        }
    }
}
