/*
 * A wizard page (a WinForms user control) lets the user pick a desktop resolution for the
 * adapter's displays, a TV standard for an attached TV and a mode for a flat panel with adjustable
 * features. When the page becomes visible it finds an output-settings object and a features
 * adjuster from the adapter's outputs. It then rebuilds its combo boxes only if the
 * configuration's usage mode or monitors changed since the last build, keeping a cloned snapshot
 * for that check. Selection changes in the TV and flat-panel combos are written at once into those
 * two objects, while the resolution combos keep their mode lists in their Tag. GetObjectsToApply
 * later gathers the two objects plus one mode change per filled resolution combo.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Core;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using PowerDeskPlugIn;


namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Shows one, two or a shared resolution combo depending on the desktop usage mode, and shows
    /// the TV and flat-panel panels only when such a monitor is attached.
    /// </summary>
    internal class PageModeAndTVStandard : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel PanelModeAndTVStandardHost;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelWarning;
        private System.Windows.Forms.Label LabelDisplayResolutionHeader;
        private System.Windows.Forms.Panel PanelTVStandard;
        private System.Windows.Forms.ComboBox ComboBoxTVStandards;
        private System.Windows.Forms.Label LabelTVStandards;
        private System.Windows.Forms.Panel PanelEachDisplay;
        private System.Windows.Forms.ComboBox ComboBoxEachDisplay;
        private System.Windows.Forms.Label LabelEachDisplay;
        private System.Windows.Forms.Panel PanelDisplay2;
        private System.Windows.Forms.ComboBox ComboBoxDisplay2;
        private System.Windows.Forms.Label LabelDisplay2;
        private System.Windows.Forms.Panel PanelDisplay1;
        private System.Windows.Forms.ComboBox ComboBoxDisplay1;
        private System.Windows.Forms.Label LabelDisplay1;
        private System.Windows.Forms.Panel PanelHDTVMode;
        private System.Windows.Forms.ComboBox ComboBoxHDTVModes;
        private System.Windows.Forms.Label LabelHDTVModes;

        // One config is passed in contructor, but is needed for the whole time that we are setting up the adapter, so we hold a reference
        private AdapterConfiguration mConfig;
        /// <summary>
        /// Clone of mConfig taken at the end of the last InitAllControls; null until the page is
        /// first shown, which forces the first build.
        /// </summary>
        private AdapterConfiguration mPreviousConfig;

        /// <summary>
        /// Taken from the first TV output found, or else from the first attached output; once set
        /// it is never looked up again.
        /// </summary>
        private IOutputSettings mOutputSettings;
        /// <summary>
        /// Taken from the first flat-panel output whose features are adjustable; it stays null on
        /// adapters without one, and the HDTV panel and GetObjectsToApply both check for that.
        /// </summary>
        private IFeaturesAdjuster mFeaturesAdjust;

        #region IDisposable
        /// <summary>
        /// Standard dispose pattern: designer components are released only on an explicit dispose,
        /// never from a finalizer.
        /// </summary>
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
        #endregion

        #region Designer generated code

        /// <summary>
        /// Layout, text and the fixed TV and HDTV item lists come from the resources; the three
        /// resolution combos start empty and are filled at run time. Hooking VisibleChanged here is
        /// what drives all run-time initialisation.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageModeAndTVStandard));
            this.PanelModeAndTVStandardHost = new System.Windows.Forms.Panel();
            this.PanelHDTVMode = new System.Windows.Forms.Panel();
            this.ComboBoxHDTVModes = new System.Windows.Forms.ComboBox();
            this.LabelHDTVModes = new System.Windows.Forms.Label();
            this.PanelTVStandard = new System.Windows.Forms.Panel();
            this.ComboBoxTVStandards = new System.Windows.Forms.ComboBox();
            this.LabelTVStandards = new System.Windows.Forms.Label();
            this.PanelEachDisplay = new System.Windows.Forms.Panel();
            this.ComboBoxEachDisplay = new System.Windows.Forms.ComboBox();
            this.LabelEachDisplay = new System.Windows.Forms.Label();
            this.PanelDisplay2 = new System.Windows.Forms.Panel();
            this.ComboBoxDisplay2 = new System.Windows.Forms.ComboBox();
            this.LabelDisplay2 = new System.Windows.Forms.Label();
            this.PanelDisplay1 = new System.Windows.Forms.Panel();
            this.ComboBoxDisplay1 = new System.Windows.Forms.ComboBox();
            this.LabelDisplay1 = new System.Windows.Forms.Label();
            this.LabelDisplayResolutionHeader = new System.Windows.Forms.Label();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelWarning = new System.Windows.Forms.Label();
            this.PanelModeAndTVStandardHost.SuspendLayout();
            this.PanelHDTVMode.SuspendLayout();
            this.PanelTVStandard.SuspendLayout();
            this.PanelEachDisplay.SuspendLayout();
            this.PanelDisplay2.SuspendLayout();
            this.PanelDisplay1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelModeAndTVStandardHost
            // 
            this.PanelModeAndTVStandardHost.AccessibleDescription = null;
            this.PanelModeAndTVStandardHost.AccessibleName = null;
            resources.ApplyResources(this.PanelModeAndTVStandardHost, "PanelModeAndTVStandardHost");
            this.PanelModeAndTVStandardHost.BackgroundImage = null;
            this.PanelModeAndTVStandardHost.Controls.Add(this.PanelHDTVMode);
            this.PanelModeAndTVStandardHost.Controls.Add(this.PanelTVStandard);
            this.PanelModeAndTVStandardHost.Controls.Add(this.PanelEachDisplay);
            this.PanelModeAndTVStandardHost.Controls.Add(this.PanelDisplay2);
            this.PanelModeAndTVStandardHost.Controls.Add(this.PanelDisplay1);
            this.PanelModeAndTVStandardHost.Controls.Add(this.LabelDisplayResolutionHeader);
            this.PanelModeAndTVStandardHost.Font = null;
            this.PanelModeAndTVStandardHost.Name = "PanelModeAndTVStandardHost";
            // 
            // PanelHDTVMode
            // 
            this.PanelHDTVMode.AccessibleDescription = null;
            this.PanelHDTVMode.AccessibleName = null;
            resources.ApplyResources(this.PanelHDTVMode, "PanelHDTVMode");
            this.PanelHDTVMode.BackgroundImage = null;
            this.PanelHDTVMode.Controls.Add(this.ComboBoxHDTVModes);
            this.PanelHDTVMode.Controls.Add(this.LabelHDTVModes);
            this.PanelHDTVMode.Font = null;
            this.PanelHDTVMode.Name = "PanelHDTVMode";
            // 
            // ComboBoxHDTVModes
            // 
            this.ComboBoxHDTVModes.AccessibleDescription = null;
            this.ComboBoxHDTVModes.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxHDTVModes, "ComboBoxHDTVModes");
            this.ComboBoxHDTVModes.BackgroundImage = null;
            this.ComboBoxHDTVModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxHDTVModes.Items.AddRange(new object[] {
            resources.GetString("ComboBoxHDTVModes.Items"),
            resources.GetString("ComboBoxHDTVModes.Items1"),
            resources.GetString("ComboBoxHDTVModes.Items2")});
            this.ComboBoxHDTVModes.Name = "ComboBoxHDTVModes";
            this.ComboBoxHDTVModes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxHDTVModes_SelectedIndexChanged);
            // 
            // LabelHDTVModes
            // 
            this.LabelHDTVModes.AccessibleDescription = null;
            this.LabelHDTVModes.AccessibleName = null;
            resources.ApplyResources(this.LabelHDTVModes, "LabelHDTVModes");
            this.LabelHDTVModes.Name = "LabelHDTVModes";
            // 
            // PanelTVStandard
            // 
            this.PanelTVStandard.AccessibleDescription = null;
            this.PanelTVStandard.AccessibleName = null;
            resources.ApplyResources(this.PanelTVStandard, "PanelTVStandard");
            this.PanelTVStandard.BackgroundImage = null;
            this.PanelTVStandard.Controls.Add(this.ComboBoxTVStandards);
            this.PanelTVStandard.Controls.Add(this.LabelTVStandards);
            this.PanelTVStandard.Font = null;
            this.PanelTVStandard.Name = "PanelTVStandard";
            // 
            // ComboBoxTVStandards
            // 
            this.ComboBoxTVStandards.AccessibleDescription = null;
            this.ComboBoxTVStandards.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxTVStandards, "ComboBoxTVStandards");
            this.ComboBoxTVStandards.BackgroundImage = null;
            this.ComboBoxTVStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxTVStandards.Items.AddRange(new object[] {
            resources.GetString("ComboBoxTVStandards.Items"),
            resources.GetString("ComboBoxTVStandards.Items1"),
            resources.GetString("ComboBoxTVStandards.Items2")});
            this.ComboBoxTVStandards.Name = "ComboBoxTVStandards";
            this.ComboBoxTVStandards.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTVStandards_SelectedIndexChanged);
            // 
            // LabelTVStandards
            // 
            this.LabelTVStandards.AccessibleDescription = null;
            this.LabelTVStandards.AccessibleName = null;
            resources.ApplyResources(this.LabelTVStandards, "LabelTVStandards");
            this.LabelTVStandards.Name = "LabelTVStandards";
            // 
            // PanelEachDisplay
            // 
            this.PanelEachDisplay.AccessibleDescription = null;
            this.PanelEachDisplay.AccessibleName = null;
            resources.ApplyResources(this.PanelEachDisplay, "PanelEachDisplay");
            this.PanelEachDisplay.BackgroundImage = null;
            this.PanelEachDisplay.Controls.Add(this.ComboBoxEachDisplay);
            this.PanelEachDisplay.Controls.Add(this.LabelEachDisplay);
            this.PanelEachDisplay.Font = null;
            this.PanelEachDisplay.Name = "PanelEachDisplay";
            // 
            // ComboBoxEachDisplay
            // 
            this.ComboBoxEachDisplay.AccessibleDescription = null;
            this.ComboBoxEachDisplay.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxEachDisplay, "ComboBoxEachDisplay");
            this.ComboBoxEachDisplay.BackgroundImage = null;
            this.ComboBoxEachDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxEachDisplay.Name = "ComboBoxEachDisplay";
            // 
            // LabelEachDisplay
            // 
            this.LabelEachDisplay.AccessibleDescription = null;
            this.LabelEachDisplay.AccessibleName = null;
            resources.ApplyResources(this.LabelEachDisplay, "LabelEachDisplay");
            this.LabelEachDisplay.Name = "LabelEachDisplay";
            // 
            // PanelDisplay2
            // 
            this.PanelDisplay2.AccessibleDescription = null;
            this.PanelDisplay2.AccessibleName = null;
            resources.ApplyResources(this.PanelDisplay2, "PanelDisplay2");
            this.PanelDisplay2.BackgroundImage = null;
            this.PanelDisplay2.Controls.Add(this.ComboBoxDisplay2);
            this.PanelDisplay2.Controls.Add(this.LabelDisplay2);
            this.PanelDisplay2.Font = null;
            this.PanelDisplay2.Name = "PanelDisplay2";
            // 
            // ComboBoxDisplay2
            // 
            this.ComboBoxDisplay2.AccessibleDescription = null;
            this.ComboBoxDisplay2.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxDisplay2, "ComboBoxDisplay2");
            this.ComboBoxDisplay2.BackgroundImage = null;
            this.ComboBoxDisplay2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxDisplay2.Name = "ComboBoxDisplay2";
            // 
            // LabelDisplay2
            // 
            this.LabelDisplay2.AccessibleDescription = null;
            this.LabelDisplay2.AccessibleName = null;
            resources.ApplyResources(this.LabelDisplay2, "LabelDisplay2");
            this.LabelDisplay2.Name = "LabelDisplay2";
            // 
            // PanelDisplay1
            // 
            this.PanelDisplay1.AccessibleDescription = null;
            this.PanelDisplay1.AccessibleName = null;
            resources.ApplyResources(this.PanelDisplay1, "PanelDisplay1");
            this.PanelDisplay1.BackgroundImage = null;
            this.PanelDisplay1.Controls.Add(this.ComboBoxDisplay1);
            this.PanelDisplay1.Controls.Add(this.LabelDisplay1);
            this.PanelDisplay1.Font = null;
            this.PanelDisplay1.Name = "PanelDisplay1";
            // 
            // ComboBoxDisplay1
            // 
            this.ComboBoxDisplay1.AccessibleDescription = null;
            this.ComboBoxDisplay1.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxDisplay1, "ComboBoxDisplay1");
            this.ComboBoxDisplay1.BackgroundImage = null;
            this.ComboBoxDisplay1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxDisplay1.Name = "ComboBoxDisplay1";
            // 
            // LabelDisplay1
            // 
            this.LabelDisplay1.AccessibleDescription = null;
            this.LabelDisplay1.AccessibleName = null;
            resources.ApplyResources(this.LabelDisplay1, "LabelDisplay1");
            this.LabelDisplay1.Name = "LabelDisplay1";
            // 
            // LabelDisplayResolutionHeader
            // 
            this.LabelDisplayResolutionHeader.AccessibleDescription = null;
            this.LabelDisplayResolutionHeader.AccessibleName = null;
            resources.ApplyResources(this.LabelDisplayResolutionHeader, "LabelDisplayResolutionHeader");
            this.LabelDisplayResolutionHeader.Name = "LabelDisplayResolutionHeader";
            // 
            // LabelDescription
            // 
            this.LabelDescription.AccessibleDescription = null;
            this.LabelDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // LabelWarning
            //
            this.LabelWarning.AccessibleDescription = null;
            this.LabelWarning.AccessibleName = null;
            resources.ApplyResources(this.LabelWarning, "LabelWarning");
            this.LabelWarning.Name = "LabelWarning";
            // 
            // PageModeAndTVStandard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.FromArgb(160, 184, 248);
            this.BackgroundImage = null;
            this.Controls.Add(this.LabelWarning);
            this.Controls.Add(this.PanelModeAndTVStandardHost);
            this.Controls.Add(this.LabelDescription);
            this.Name = "PageModeAndTVStandard";
            this.VisibleChanged += new EventHandler(PageModeAndTVStandard_VisibleChanged);
            this.PanelModeAndTVStandardHost.ResumeLayout(false);
            this.PanelHDTVMode.ResumeLayout(false);
            this.PanelTVStandard.ResumeLayout(false);
            this.PanelEachDisplay.ResumeLayout(false);
            this.PanelDisplay2.ResumeLayout(false);
            this.PanelDisplay1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// InitComboBoxes uses the adapter's AvailableModes only if they give more than this many
        /// distinct sizes; with 2 or fewer it switches to AvailableRawModes.
        /// </summary>
        private readonly int MinimumAvailableModesCount = 2;
        public PageModeAndTVStandard( AdapterConfiguration config )
			: base()
		{
            // The config is only stored here; nothing is read from the adapter until the page
            // first becomes visible.
            InitializeComponent();
            mConfig = config;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// When this page becomes visible, everything will be updated
        /// </summary>
        /// <remarks>
        /// transition are done one page at a time, so the user should not experience any lag because of this job
        /// </remarks>
        private void PageModeAndTVStandard_VisibleChanged(object sender, System.EventArgs e)
        {
            // VisibleChanged also fires when the page is hidden, so work is done only on the
            // transition to visible.
            if (Visible)
            {
                // Get the Output settings, it is the only one that can NOT be null
                if ((mOutputSettings == null) || (mFeaturesAdjust == null))
                {
                    // The scan runs again on each showing while either field is null, but each
                    // field is assigned only while it is still null, so earlier finds are kept.
                    IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                    foreach (IOutput output in adapter.Outputs)
                    {
                        IPowerDeskCompatibleMonitor monitor = output.PowerDeskCompatibleMonitor;
                        // A TV output supplies the output settings used for the TV-standard panel.
                        if ((mOutputSettings == null) && (monitor.Type == MonitorType.Tv))
                        {
                            mOutputSettings = OutputSettings.FromOutput(output);
                        }
                        // Only a flat panel with adjustable features gets an adjuster; it feeds
                        // the HDTV mode panel.
                        if ((mFeaturesAdjust == null) && output.PowerDeskCompatibleMonitor.FeaturesAdjustable && (monitor.Type == MonitorType.FlatPanel))
                        {
                            mFeaturesAdjust = FeaturesAdjusterSingleton.GetInstance(adapter, output);
                        }
                        // Stop as soon as both objects are found; otherwise the first match of
                        // each kind wins.
                        if ((mOutputSettings != null) && (mFeaturesAdjust != null))
                        {
                            break;
                        }
                    }
                    // With no TV found, the first attached output provides the settings object, so
                    // the code below never works with a null mOutputSettings.
                    if (mOutputSettings == null)
                    {
                        // We don't know for sure it is a TV, so we create a fake
                        // one, it is normally valid for non special monitor
                        mOutputSettings = OutputSettings.FromOutput(adapter.AttachedOutputs[0]);
                    }
                }

                // Rebuilding resets the combo lists, so it is skipped when the configuration seen
                // last time is unchanged.
                if (ShouldBeReInit)
                {
                    InitAllControls();
                }
            }
        } 

		/// <summary>
		/// Check if we need to reinit from the previous config
		/// </summary>
		/// <returns>True if we need to re setup</returns>
		private bool ShouldBeReInit
		{
			// True on first display, or when the desktop usage mode or the Monitors value compares
			// unequal with the snapshot; any other change to mConfig does not trigger a rebuild.
			get
			{
				bool isNeededToBeReInit = false;
				if (mPreviousConfig == null)
				{
					isNeededToBeReInit = true;
					return isNeededToBeReInit;
				}

				if (mConfig.DesktopUsageMode != mPreviousConfig.DesktopUsageMode)
				{
					isNeededToBeReInit = true;
					return isNeededToBeReInit;
				}

				// This uses the != operator of the Monitors value's type, so what counts as a
				// change depends on that type.
				if (mConfig.Monitors != mPreviousConfig.Monitors)
				{
					isNeededToBeReInit = true;
					return isNeededToBeReInit;
				}

				return isNeededToBeReInit;
			}
		}
        #endregion

        #region Initialisation
        /// <summary>
        /// Initialize controls for this page
        /// </summary>
        /// <remarks> This function calls Init i..j..(TVStandard, HDTV, all combo boxes)/// </remarks>
        private void InitAllControls()
        {
            // Resolution combos first, then TV and flat-panel panels; each step reads mConfig and
            // the fields found in VisibleChanged.
            InitModesControls();
            InitTVStandardControls();
            InitHDTVControls();
            // The snapshot is taken after building so that later edits to mConfig by other pages
            // show up as differences in ShouldBeReInit.
            mPreviousConfig = (AdapterConfiguration) mConfig.Clone();
        }

        /// <summary>
        /// Init TVStandard panel controls
        /// </summary>
        /// <remarks> This function
        /// 1. Clear all items from ComboBoxTVStandards<br>
        /// 2. Check adapter attachement and know if an TV is attached<br>
        /// 3. Checks preset setting to know what is selected in combobox<br>
        /// 4. Draw the panel and the combobox of TV standards </remarks>
        private void InitTVStandardControls()
        {
            bool isTvAttached = false;
            // The attachment check is made only for compatible adapters; otherwise the panel stays
            // hidden.
            if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
            {
                IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                isTvAttached = adapter.IsMonitorTypeAttached(MonitorType.Tv);
            }

            // Both conditions are needed: a TV must be attached and the output settings must
            // support the TV standard, otherwise the panel is hidden.
            if (isTvAttached && mOutputSettings.IsSupported(OutputSettingsId.TVStandard))
            {
                ComboBoxTVStandards.Items.Clear();

                // Here we show the panel, can also be done in the preparation, but it is not really important
                PanelTVStandard.Visible = true;

                // Fill with currently supported TV Standards
                TVStandard[] standards = mOutputSettings.SupportedTVStandards;
                // Items are localized names added in a fixed NTSC, PAL, PAL60 order, only for
                // standards the output reports as supported.
                if (Array.IndexOf(standards, TVStandard.Ntsc) != -1)
                {
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"));
                }
                if (Array.IndexOf(standards, TVStandard.Pal) != -1)
                {
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"));
                }
                if (Array.IndexOf(standards, TVStandard.Pal60) != -1)
                {
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"));
                }
                // When the standard cannot be adjusted the combo still shows the current value but
                // cannot be changed.
                ComboBoxTVStandards.Enabled = (mOutputSettings.IsAdjustable(OutputSettingsId.TVStandard));

                // Set current selected standard as in preset (or default standard set above)
                string tvStandard = "";
                // Combo items are localized strings, so the current standard is turned into the
                // same string and matched by text; any value not handled here is shown as NTSC.
                switch (mOutputSettings.TVStandard)
                {
                    case TVStandard.Pal:
                        tvStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL");
                        break;
                    case TVStandard.Pal60:
                        tvStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60");
                        break;
                    case TVStandard.Ntsc:
                    default:
                        tvStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC");
                        break;
                }
                // Index 0 is the fallback when the current standard's text is not in the list.
                // Each SelectedIndex assignment raises SelectedIndexChanged, which runs
                // SaveTVStandardToApply, so the standard shown ends up written into
                // mOutputSettings. For example, an output set to PAL60 without PAL60 in its list
                // ends with the first listed standard saved.
                ComboBoxTVStandards.SelectedIndex = 0;
                for (int i=0; i<ComboBoxTVStandards.Items.Count; i++)
                {
                    if (tvStandard == ComboBoxTVStandards.Items[i] as string)
                    {
                        ComboBoxTVStandards.SelectedIndex = i;
                    }
                }
            }
            else
            {
                PanelTVStandard.Visible = false;
            }
        }

        /// <summary>
        /// Init HDTV panel controls
        /// </summary>
        /// <remarks> This function
        /// 1. Clear all items from ComboBoxHDTVModes<br>
        /// 2. Check adapter attachement and know if an HDTV is attached<br>
        /// 3. Checks preset setting to know what is selected in combobox<br>
        /// 4. Draw the panel and the combobox of HDTV standards </remarks>
        private void InitHDTVControls()
        {
            // Same structure as the TV panel, but keyed on an attached flat panel and on having
            // found a features adjuster.
            bool isHDTVAttached = false;
            if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
            {
                IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                isHDTVAttached = adapter.IsMonitorTypeAttached(MonitorType.FlatPanel);
            }

            if (isHDTVAttached && (mFeaturesAdjust != null))
            {
                ComboBoxHDTVModes.Items.Clear();

                // Here we show the panel, can also be done in the preparation, but it is not really important
                PanelHDTVMode.Visible = true;

                // Fill with currently supported modes

                // Sorting the DestinationSupportedModes directly would make the mode selected on the hardware
                // wrong, so the list is cloned and the clone is sorted. All the modes that are sent to the driver
                // need to be the ones that come from DestinationSupportedDisplayModes, not from the clone.
                
                ArrayList modes = new ArrayList(mFeaturesAdjust.DestinationAttributes.SupportedModes);
                // ArrayList.Sort with no comparer relies on DisplayModeEx being comparable; the
                // sort order is the order shown in the combo.
                modes.Sort();
                foreach (DisplayModeEx mode in modes)
                {
                    // Each entry wraps its mode with the flat panel's monitor type, and the
                    // wrapper's Mode is what gets written back when saving.
                    LocalizableDisplayModeEx localizableMode =  new LocalizableDisplayModeEx(mode, mFeaturesAdjust.Output.PowerDeskCompatibleMonitor.Type);
                    ComboBoxHDTVModes.Items.Add(localizableMode);
                }

                // Set current selected mode as in preset (or default mode set above)
                DisplayModeEx selectedMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;
                // Contains compares with Equals, so the adjuster's selected mode is found even if
                // it is a different instance.
                if (modes.Contains(selectedMode))
                {
                    for (int i=0; i<ComboBoxHDTVModes.Items.Count; i++)
                    {
                        LocalizableDisplayModeEx comboMode = (LocalizableDisplayModeEx)ComboBoxHDTVModes.Items[i];
                        DisplayModeEx currentMode = comboMode.Mode;
                        if (currentMode.Equals(selectedMode))
                        {
                            // Setting SelectedItem runs SaveHDTVModeToApply, which writes nothing
                            // here because the mode already equals the adjuster's selection.
                            ComboBoxHDTVModes.SelectedItem = comboMode;
                            break;
                        }
                    }
                }
                else
                {
                    // When the adjuster's mode is not listed, the first sorted mode is selected,
                    // and the save handler then writes it into the adjuster.
                    ComboBoxHDTVModes.SelectedIndex = 0;
                }
            }
            else
            {
                PanelHDTVMode.Visible = false;
            }
        }

        private void InitModesControls()
        {
            // Display desktop resolutions panel(s) for DualHorizontal,
            // DualVertical and DualState
            // Display one desktop resolution panel otherwise

            IPowerDeskCompatibleAdapter adpater = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);

            // Only the combos filled below for the current layout carry mode data
            ComboBoxDisplay1.Tag = null;
            ComboBoxDisplay2.Tag = null;
            ComboBoxEachDisplay.Tag = null;

            // In the three dual modes the choice is either one combo per display (when the second
            // resolution is adjusted separately) or, for a two-display adapter, one shared combo
            // whose mode GetObjectsToApply also applies to the second display.
            if ((mConfig.DesktopUsageMode == DesktopUsageMode.DualHorizontal)
                || (mConfig.DesktopUsageMode == DesktopUsageMode.DualVertical)
                || (mConfig.DesktopUsageMode == DesktopUsageMode.DualState))
            {
                PanelDisplay1.Visible = true;
                PanelDisplay2.Visible = true;
                PanelEachDisplay.Visible = false;

                // The same check is repeated in GetObjectsToApply, and both places must agree on
                // which combos are filled.
                MoreAdapterInfo adapterInfo = new MoreAdapterInfo(mConfig.Adapter);
                if (adapterInfo.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                {
                    if (adpater.Displays[0].AvailableModes.Length > 0 || adpater.Displays[0].AvailableRawModes.Length > 0)
                    {
                        InitComboBoxes(ComboBoxDisplay1, adpater.Displays[0]);
                        PreSelectModeInComboBox(ComboBoxDisplay1);
                    }
                    else
                    {
                        PanelDisplay1.Visible = false;
                    }

                    // With a single display the second panel stays hidden and its combo keeps a
                    // null Tag.
                    if (adpater.Displays.Length < 2)
                    {
                        PanelDisplay2.Visible = false;
                    }
                    else
                    {
                        if (adpater.Displays[1].AvailableModes.Length > 0 || adpater.Displays[1].AvailableRawModes.Length > 0)
                        {
                            InitComboBoxes(ComboBoxDisplay2, adpater.Displays[1]);
                            PreSelectModeInComboBox(ComboBoxDisplay2);
                        }
                        else
                        {
                            PanelDisplay2.Visible = false;
                        }
                    }
                }
                else
                {
                    // One shared combo, filled from display 0, stands for both displays.
                    if (mConfig.Adapter.Displays.Length > 1)
                    {
                        PanelEachDisplay.Visible = true;
                        PanelDisplay1.Visible = false;
                        PanelDisplay2.Visible = false;
                        
                        if (adpater.Displays[0].AvailableModes.Length > 0 || adpater.Displays[0].AvailableRawModes.Length > 0)
                        {
                            InitComboBoxes(ComboBoxEachDisplay, adpater.Displays[0]);
                            PreSelectModeInComboBox(ComboBoxEachDisplay);
                        }
                        else
                        {
                            PanelEachDisplay.Visible = false;
                        }
                    }
                    else
                    {
                        PanelEachDisplay.Visible = false;
                        PanelDisplay1.Visible = true;
                        PanelDisplay2.Visible = false;
                        if (adpater.Displays[0].AvailableModes.Length > 0 || adpater.Displays[0].AvailableRawModes.Length > 0)
                        {
                            InitComboBoxes(ComboBoxDisplay1, adpater.Displays[0]);
                            PreSelectModeInComboBox(ComboBoxDisplay1);
                        }
                        else
                        {
                            PanelDisplay1.Visible = false;
                        }
                    }

                }
            }
            else
            {
                // These modes show the shared combo for display 0; any other usage mode falls
                // through to a single Display1 combo.
                if ((mConfig.DesktopUsageMode == DesktopUsageMode.Zoom) ||
                    (mConfig.DesktopUsageMode == DesktopUsageMode.Produce) ||
                    (mConfig.DesktopUsageMode == DesktopUsageMode.Fit) ||
                    (mConfig.DesktopUsageMode == DesktopUsageMode.ModeSwitch) ||
                    (mConfig.DesktopUsageMode == DesktopUsageMode.SingleHighResolution) ||
                    // SingleHighRefresh is actually Independent dual,
                    // but the desktop is on the CRT.  The second panel for EachDisplay
                    // is prepared assuming this situation.
                    (mConfig.DesktopUsageMode == DesktopUsageMode.SingleHighRefresh))
                {
                    PanelEachDisplay.Visible = true;
                    PanelDisplay1.Visible = false;
                    PanelDisplay2.Visible = false;
                    if (adpater.Displays[0].AvailableModes.Length > 0 || adpater.Displays[0].AvailableRawModes.Length > 0)
                    {
                        InitComboBoxes(ComboBoxEachDisplay, adpater.Displays[0]);
                        PreSelectModeInComboBox(ComboBoxEachDisplay);
                    }
                    else
                    {
                        PanelEachDisplay.Visible = false;
                    }
                }
                else
                {
                    PanelEachDisplay.Visible = false;
                    PanelDisplay1.Visible = true;
                    PanelDisplay2.Visible = false;
                    if (adpater.Displays[0].AvailableModes.Length > 0 || adpater.Displays[0].AvailableRawModes.Length > 0)
                    {
                        InitComboBoxes(ComboBoxDisplay1, adpater.Displays[0]);
                        PreSelectModeInComboBox(ComboBoxDisplay1);
                    }
                    else
                    {
                        PanelDisplay1.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the combo has no selection yet, so a choice the user made earlier is kept
        /// across re-inits. The selection goes to the mode matching the display's current desktop
        /// size when one is listed, and otherwise to the first entry.
        /// </summary>
        private void PreSelectModeInComboBox(ComboBox combo)
        {
            // Only acts when nothing is selected. The first entry's depth is used because every
            // listed entry carries the same depth after filtering, and Frequency is zeroed to
            // match how the entries were built. Example: desktop at 1280x1024 and list [800x600,
            // 1024x768, 1280x1024] selects index 2; a desktop at 640x480 is not listed, so index 0
            // is used.
            if (combo.SelectedIndex == -1)
            {
                ComboBoxData data = combo.Tag as ComboBoxData;
                if ((data != null) && data.Modes.Length > 0)
                {
                    Mode selectedMode = new Mode();
                
                    if (data.Display.AttachedToDesktop)
                    {
                        // If the display is in use, it becomes the selected mode (if possible)
                        IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(data.Display);
                        // Copied into an ArrayList for its Equals-based Contains and IndexOf; the
                        // position found equals the combo index because both come from the same
                        // filtered list in the same order.
                        ArrayList modes = new ArrayList(data.Modes);

                        selectedMode.Frequency = 0;
                        selectedMode.PixelDepth = data.Modes[0].PixelDepth;
                        selectedMode.Size = new Size(attachedDisplay.Mode.Size.Width, attachedDisplay.Mode.Size.Height);
                        if (modes.Contains(selectedMode))
                        {
                            combo.SelectedIndex = modes.IndexOf(selectedMode);
                            return;
                        }
                    }
                    combo.SelectedIndex = 0;
                    return;
                }
            }
        }


        private void InitComboBoxes(ComboBox combo, IDisplay display)
        {
            // Callers check this same condition and hide the whole panel before calling, so the
            // combo is filled whenever they call.
            if (display.AvailableModes.Length <= 0 && display.AvailableRawModes.Length <= 0)
            {
                combo.Visible = false;
            }
            else
            {
                combo.Items.Clear();

                // Highest Refresh
                int refresh = 0;
                // First pass finds the highest PixelDepth among AvailableModes; only modes at that
                // depth are counted when deciding which list to use.
                foreach (Mode mode in display.AvailableModes)
                {
                    if (mode.PixelDepth > refresh)
                    {
                        refresh = mode.PixelDepth;
                    }
                }

                // Show only different sizes => resize at 800x600 if equals
                ArrayList filteredModes = new ArrayList(GetDifferentSizeModes(display.AvailableModes, 800, 600, refresh));
                ArrayList availableModes = new ArrayList();
                // Example: AvailableModes at depth 32 in 640x480, 800x600, 1024x768 and 1280x1024
                // give 3 distinct sizes of at least 800x600, which is more than 2, so
                // AvailableModes is used; with only 800x600 and 1024x768 the raw modes are used
                // instead.
                if (filteredModes.Count > MinimumAvailableModesCount)
                {
                    availableModes.AddRange(display.AvailableModes);
                }
                else
                {
                    availableModes.AddRange(display.AvailableRawModes);
                }

                // The highest depth is recomputed because the chosen list may be the raw list,
                // whose depths can differ.
                refresh = 0;
                foreach (Mode mode in availableModes)
                {
                    if (mode.PixelDepth > refresh)
                    {
                        refresh = mode.PixelDepth;
                    }
                }
                filteredModes = new ArrayList(GetDifferentSizeModes((Mode[])availableModes.ToArray(typeof(Mode)), 800, 600, refresh));

                // Append to combo box
                string widthXheight = StaticManagers.StringManager.GetString("PageModeAndTVStandard.Mode.WidthxHeight");

                foreach (Mode mode in filteredModes)
                {
                    // Item text comes from a localized width-by-height format; each item's
                    // position matches its Mode in the Tag data.
                    string item = string.Format(widthXheight, mode.Size.Width, mode.Size.Height);
                    combo.Items.Add(item);
                }

                // Fill data to be used
                combo.Tag = new ComboBoxData(display, (Mode[])filteredModes.ToArray(typeof(Mode)));
            }
        }

        /// <summary>
        /// Keeps modes whose PixelDepth equals specificRefresh and whose size is at least maxWidth
        /// by maxHeight, copying each with Frequency set to 0. Copies that are then equal are
        /// dropped, so order of first appearance is kept and, for example, 1024x768 at 60 and at 75
        /// with depth 32 becomes one 1024x768 entry.
        /// </summary>
        private Mode[] GetDifferentSizeModes(Mode[] candidateModes, int maxWidth, int maxHeight, int specificRefresh)
        {
            ArrayList filteredModes = new ArrayList();
            Mode filteredVersion;
            foreach (Mode mode in candidateModes)
            {
                if (mode.PixelDepth == specificRefresh)
                {
					if ((mode.Size.Width >= maxWidth) && (mode.Size.Height >= maxHeight))
					{
						filteredVersion = new Mode();
						filteredVersion.Frequency = 0;
						filteredVersion.PixelDepth = mode.PixelDepth;
						filteredVersion.Size = new Size(mode.Size.Width, mode.Size.Height);
						if (!filteredModes.Contains(filteredVersion))
						{
							filteredModes.Add(filteredVersion);
						}
					}
                }
            }
            return (Mode[])filteredModes.ToArray(typeof(Mode));
        }

        /// <summary>
        /// The selected index is used directly to index the Tag's mode array, relying on the combo
        /// items and that array being built in the same order.
        /// </summary>
        private ModeChange GetModeChangeFromComboBox(ComboBox combo)
        {
            ComboBoxData comboData = (ComboBoxData)combo.Tag;

            Size size = comboData.Modes[combo.SelectedIndex].Size;
            
            int pixelDepth = 0;
            // An attached display keeps its current depth and only the size changes; a detached
            // one gets the highest depth in the list, which is the single depth all entries share.
            if (comboData.Display.AttachedToDesktop)
            {
                // If this display is used in the desktop, then it should have a defined pixel depth
                IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(comboData.Display);
                pixelDepth = attachedDisplay.Mode.PixelDepth;
            }
            else
            {
                // Otherwise, use high refresh rate
                foreach (Mode mode in comboData.Modes)
                {
                    if (mode.PixelDepth > pixelDepth)
                    {
                        pixelDepth = mode.PixelDepth;
                    }
                }
            }

            return new ModeChange(size, pixelDepth);
        }
        #endregion

        #region Save Setting Methods
        /// <summary>
        /// Each localized name is compared with the selected item; the one that matches sets the
        /// standard, and if none matches nothing is written.
        /// </summary>
        private void SaveTVStandardToApply()
        {
            // Only done while the panel is shown, since mOutputSettings is written only when the
            // TV-standard choice is on the page.
            if (PanelTVStandard.Visible)
            {
                // We always set tvstandard, no matter if is default
                if((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"))
                {
                    mOutputSettings.TVStandard = TVStandard.Ntsc;
                }
                if((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"))
                {
                    mOutputSettings.TVStandard = TVStandard.Pal;
                }
                if((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"))
                {
                    mOutputSettings.TVStandard = TVStandard.Pal60;
                }
            }
        }

        private void SaveHDTVModeToApply()
        {
            if (PanelHDTVMode.Visible)
            {
                // The selected entry's wrapped mode is compared with Equals and written only when
                // it differs, so re-selecting the current mode leaves the adjuster untouched.
                DisplayModeEx currentMode = ((LocalizableDisplayModeEx)ComboBoxHDTVModes.SelectedItem).Mode;
                if (!mFeaturesAdjust.DestinationAttributes.SelectedMode.Equals(currentMode))
                {
                    // We always set mode, no matter if is default
                    mFeaturesAdjust.DestinationAttributes.SelectedMode = currentMode;
                }
            }
        }

        #endregion

        #region events
        /// <summary>
        /// Save TVStandard to apply.
        /// </summary>
        /// <param name="sender">The object that is sending the event</param>
        /// <param name="e">Event Argument</param>
        private void ComboBoxTVStandards_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SaveTVStandardToApply();
        }

        /// <summary>
        /// Save HDTVmode to apply.
        /// </summary>
        /// <param name="sender">The object that is sending the event</param>
        /// <param name="e">Event Argument</param>
        private void ComboBoxHDTVModes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SaveHDTVModeToApply();
        }
        #endregion

        #region IApplicabe
        /// <summary>
        /// Get Objects to apply
        /// </summary>
        /// <returns> List of objects to apply. </returns>
        internal IApplicable[] GetObjectsToApply()
        {
            // Order of the result is output settings, features adjuster, then one mode change per
            // resolution combo with a non-null Tag. Before the page has been shown, every field
            // and Tag is null and the array is empty.
            ArrayList applicableList = new ArrayList();

            // OutputSettings 
            IApplicable outputSettingsApplicable = mOutputSettings as IApplicable;
            // The output settings object is included only if it implements IApplicable.
            if (outputSettingsApplicable != null)
            {
                applicableList.Add(outputSettingsApplicable);
            }

            // FeatureAdjust
            IApplicable adjustFeatureApplicable = mFeaturesAdjust as IApplicable;
            if (adjustFeatureApplicable != null)
            {
                applicableList.Add(adjustFeatureApplicable);
            }

            // ModeSettings
            if (ComboBoxDisplay1.Tag != null)
            {
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxDisplay1);
                applicableList.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxDisplay1.Tag).Display, modeChange));
            }

            // Display2 is filled only in the independent dual layout, so its Tag is non-null only
            // there.
            if (ComboBoxDisplay2.Tag != null)
            {
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxDisplay2);
                applicableList.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxDisplay2.Tag).Display, modeChange));
            }

            if (ComboBoxEachDisplay.Tag != null)
            {
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxEachDisplay);
                applicableList.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxEachDisplay.Tag).Display, modeChange));

                // Repeats the test from InitModesControls: when the shared combo stood for both
                // displays of a two-display adapter, the same size and depth are also applied to
                // the second display.
                MoreAdapterInfo adapterInfo = new MoreAdapterInfo(mConfig.Adapter);
                if (!adapterInfo.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                {
                    if (mConfig.Adapter.Displays.Length > 1)
                    {
                        //if there is only one video card. but it contains 2 displays. Desktop will expend over the two displays.
                        applicableList.Add(new ModeChangeApplicable(mConfig.Adapter.Displays[1], modeChange));
                    }
                }
            }
            // Typed array built from the list; it may be empty but is never null.
            return (IApplicable[]) applicableList.ToArray(typeof(IApplicable));
        }
        #endregion
    }
}
