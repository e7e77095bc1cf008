/*
 * A resolution, TV standard and flat-panel destination-mode page for the setup wizard, built
 * against the adapter in a shared AdapterConfiguration. Each time the page becomes visible it
 * looks up an output-settings object (a TV output if there is one, otherwise the first attached
 * output) and, if present, a feature-adjustable flat panel's adjuster. It then rebuilds its combos
 * only when the desktop usage mode or monitors differ from the snapshot taken at the last rebuild.
 * Resolution combos carry a ComboBoxData in Tag, pairing a display with the modes listed
 * index-for-index. The TV and HDTV selection handlers write straight into the shared settings
 * objects. GetObjectsToApply later collects those objects plus one ModeChangeApplicable per tagged
 * combo; before the page is first shown every source is null, so it returns an empty array.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class PageModeAndTVStandard : System.Windows.Forms.UserControl
	{
        #region Fields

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

        /// <summary>
        /// Shared wizard configuration received in the constructor; its adapter, DesktopUsageMode
        /// and Monitors are read afresh on every showing.
        /// </summary>
        private AdapterConfiguration mConfig;
        /// <summary>
        /// Snapshot taken with Clone after the last full init; ShouldBeReInit compares against it,
        /// and null forces the first init.
        /// </summary>
        private AdapterConfiguration mPreviousConfig;
        /// <summary>
        /// Found lazily in the VisibleChanged handler and never cleared afterwards; the TV standard
        /// handler writes into it, and it is returned as-is by GetObjectsToApply.
        /// </summary>
        private Devices.IOutputSettings mOutputSettings;
        /// <summary>
        /// Stays null unless a feature-adjustable flat panel output exists; while null the HDTV
        /// panel is hidden and nothing is added for it in GetObjectsToApply.
        /// </summary>
        private IFeaturesAdjuster mFeaturesAdjust;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Threshold on distinct sizes of at least 800x600: the full mode list is used only when it
        /// yields more than this many sizes, otherwise the raw list is used.
        /// </summary>
        private readonly int MinimumAvailableModesCount = 2;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Only stores the configuration; all hardware lookups wait until the page is first shown.
        /// </summary>
        public PageModeAndTVStandard(AdapterConfiguration config)
        {
            InitializeComponent();

            mConfig = config;
        }

        #endregion // Constructor

        #region Event Handlers

        /// <summary>
        /// Fires on both show and hide; work is done only when the page turns visible.
        /// </summary>
        private void PageModeAndTVStandard_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Ensure we have a PowerDeskAttributes and FeaturesAdjust objects.
                if (mOutputSettings == null || mFeaturesAdjust == null)
                {
                    // Search for the settings objects; while either is still null it repeats on
                    // every showing, so a system with no adjustable flat panel re-runs it each
                    // time.
                    IPowerDeskCompatibleAdapter powerDeskAdapter = Devices.PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                    foreach (Devices.IOutput output in powerDeskAdapter.Outputs)
                    {
                        IPowerDeskCompatibleMonitor pdCompMonitor = output.PowerDeskCompatibleMonitor;

                        // The first TV output found supplies the output settings.
                        if (mOutputSettings == null && pdCompMonitor.Type == Devices.MonitorType.TV)
                            mOutputSettings = Devices.OutputSettings.FromOutput(output);

                        // The first flat panel whose features are adjustable supplies the
                        // adjuster.
                        if (mFeaturesAdjust == null && output.PowerDeskCompatibleMonitor.FeaturesAdjustable
                            && pdCompMonitor.Type == Devices.MonitorType.FlatPanel)
                            mFeaturesAdjust = FeaturesAdjusterSingleton.GetInstance(powerDeskAdapter, output);

                        // Stop scanning once both objects are found.
                        if (mOutputSettings != null && mFeaturesAdjust != null)
                            break;
                    }

                    // No TV output: fall back to the first attached output, which assumes at least
                    // one is attached.
                    if (mOutputSettings == null)
                        mOutputSettings = Devices.OutputSettings.FromOutput(powerDeskAdapter.AttachedOutputs[0]);
                }

                // When the layout is unchanged the controls are not rebuilt, so selections made on
                // an earlier visit stay as they were.
                if (ShouldBeReInit)
                    InitAllControls();
            }		
        }

        /// <summary>
        /// Programmatic selection during InitTVStandardControls also raises this event, so the
        /// preselected standard is written back too.
        /// </summary>
        private void ComboBoxTVStandards_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveTVStandardToApply();
        }

        /// <summary>
        /// Also raised when InitHDTVControls sets the selection.
        /// </summary>
        private void ComboBoxHDTVModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveHDTVModeToApply();
        }

        #endregion // Event Handlers

        #region External Methods

        /// <summary>
		/// Returns the objects implementing the IApplicable interface that should be applied.
		/// </summary>
		/// <returns></returns>
		internal IApplicable[] GetObjectsToApply()
		{
			// Entries are added in a fixed order: output settings, features adjuster, then mode
			// changes for Display1, Display2 and the shared combo.
			ArrayList list = new ArrayList();

            // Add output settings to the list of object to apply if any.
            if (mOutputSettings != null) list.Add(mOutputSettings);

            // Add Features adjust attributes if any.
            if (mFeaturesAdjust != null) list.Add(mFeaturesAdjust);

            // Add mode changes if any.
            if (ComboBoxDisplay1.Tag != null)
            {
                // A non-null Tag means InitModesControls filled this combo for the current layout.
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxDisplay1);
                list.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxDisplay1.Tag).Display, modeChange));
            }

            if (ComboBoxDisplay2.Tag != null)
            {
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxDisplay2);
                list.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxDisplay2.Tag).Display, modeChange));
            }

            if (ComboBoxEachDisplay.Tag != null)
            {
                ModeChange modeChange = GetModeChangeFromComboBox(ComboBoxEachDisplay);
                list.Add(new ModeChangeApplicable(((ComboBoxData)ComboBoxEachDisplay.Tag).Display, modeChange));

                // The shared combo speaks for both displays. Unless the second resolution is
                // adjusted independently, the same ModeChange is also queued for Displays[1].
                // Example: Merge2 on a two-display adapter with 1280x1024 chosen gives two
                // ModeChangeApplicable entries with that size.
                MoreAdapterInfo moreInf = new MoreAdapterInfo(mConfig.Adapter);
                if (!moreInf.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                    if (mConfig.Adapter.Displays.Length>1)
                        list.Add(new ModeChangeApplicable(mConfig.Adapter.Displays[1], modeChange));
            }

			return (IApplicable[])list.ToArray(typeof(IApplicable));
		}

        #endregion // External Methods

		#region Private methods

		/// <summary>
		/// Gets a value indicating if a complete init is needed.
		/// </summary>
		private bool ShouldBeReInit
		{
			get
			{
                // If we don't have a reference to a previous configuration, a init is required.
                bool shouldBeReInit = false;

                // A full init is needed on first showing, or when the usage mode or monitors
                // differ from the snapshot.
                if (mPreviousConfig == null)
                    shouldBeReInit = true;
                else if (mConfig.DesktopUsageMode != mPreviousConfig.DesktopUsageMode || mConfig.Monitors != mPreviousConfig.Monitors)
                    shouldBeReInit = true;
                
				return shouldBeReInit;
			}
		} // ShouldBeReInit

		/// <summary>
		/// Inits all controls in this page.
		/// </summary>
		private void InitAllControls()
		{
			// The snapshot is taken only after all three inits, so it matches the layout the
			// controls were built for.
			InitModesControls();
			InitTVStandardControls();
			InitHDTVControls();

			// Saves this configuration.
			mPreviousConfig = (AdapterConfiguration)mConfig.Clone();
		}

        /// <summary>
        /// Saves to apply the current selected TV Standard if any.
        /// </summary>
        private void SaveTVStandardToApply()
        {
            // Skipped while the TV panel is hidden, so a non-TV fallback output is never given a
            // standard.
            if (PanelTVStandard.Visible)
            {
                // The displayed localized text is the only link back to the enum, so each resource
                // string is compared in turn; an unmatched text leaves the standard unchanged.
                if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"))
                    mOutputSettings.TVStandard = Devices.TVStandard.NTSC;

                if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"))
                    mOutputSettings.TVStandard = Devices.TVStandard.PAL;

                if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"))
                    mOutputSettings.TVStandard = Devices.TVStandard.PAL60;
            }
        }

        /// <summary>
        /// Saves to apply the current selected HDTV Mode if any.
        /// </summary>
        private void SaveHDTVModeToApply()
        {
            // Skipped while the HDTV panel is hidden, where mFeaturesAdjust may be null.
            if (PanelHDTVMode.Visible)
            {
                // Items are LocalizableDisplayModeEx wrappers, and the underlying mode is
                // unwrapped here.
                DisplayModeEx newMode = ((LocalizableDisplayModeEx)ComboBoxHDTVModes.SelectedItem).Mode;
                // Assigns only on a real change, so re-selecting the current mode leaves the
                // attributes untouched.
                if (!mFeaturesAdjust.DestinationAttributes.SelectedMode.Equals(newMode))
                    mFeaturesAdjust.DestinationAttributes.SelectedMode = newMode;
            }
        }

        #region Init controls

        /// <summary>
        /// Inits the TV Standard controls.
        /// </summary>
        private void InitTVStandardControls()
        {
            // Shows/Activates TV Standard controls if we can.
            bool canAdjustTVStandard = false;

            // TV controls require a compatible adapter with a TV attached, and support for the
            // setting in mOutputSettings.
            if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
            {
                IPowerDeskCompatibleAdapter powerDeskAdapter = Devices.PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                canAdjustTVStandard = powerDeskAdapter.IsMonitorTypeAttached(Devices.MonitorType.TV);
            }

            if (canAdjustTVStandard && mOutputSettings.IsSupported(Devices.OutputSettingsId.TVStandard))
            {
                // Clearing removes the designer's placeholder items and any list from a previous
                // init.
                ComboBoxTVStandards.Items.Clear();

                // Shows TV Standard controls
                PanelTVStandard.Visible = true;

                // Initialises the TV standards combo box.
                Matrox.PowerDesk.Devices.TVStandard[] availableTVStandards = mOutputSettings.SupportedTVStandards;

                // Items are added in the fixed order NTSC, PAL, PAL60, and only for standards the
                // output supports.
                if (Array.IndexOf(availableTVStandards, Devices.TVStandard.NTSC) != -1)
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"));

                if (Array.IndexOf(availableTVStandards, Devices.TVStandard.PAL) != -1)
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"));

                if (Array.IndexOf(availableTVStandards, Devices.TVStandard.PAL60) != -1)
                    ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"));

                // A supported but non-adjustable standard is shown in a disabled combo.
                ComboBoxTVStandards.Enabled = mOutputSettings.IsAdjustable(Devices.OutputSettingsId.TVStandard);

                string selectedTVStandard = "";
                // Any standard outside the three handled ones is shown as NTSC.
                switch (mOutputSettings.TVStandard)
                {
                    case Devices.TVStandard.NTSC:
                    default:
                        selectedTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC");
                        break;
                    case Devices.TVStandard.PAL:
                        selectedTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL");
                        break;
                    case Devices.TVStandard.PAL60:
                        selectedTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60");
                        break;
                }
                //Selects the good TV standard combobox item.
                ComboBoxTVStandards.SelectedIndex = 0;
                for (int i = 0; i < ComboBoxTVStandards.Items.Count; i++)
                {
                    if (selectedTVStandard == (string)ComboBoxTVStandards.Items[i])
                        ComboBoxTVStandards.SelectedIndex = i;
                }
            }
            else
                // Hides TV Standard controls
                PanelTVStandard.Visible = false;
        }

        /// <summary>
        /// Inits the HDTV modes controls.
        /// </summary>
        private void InitHDTVControls()
        {
            // Shows/Activates HDTV modes controls if we can.
            bool canAdjustHDTVModes = false;

            // HDTV controls require a compatible adapter with a flat panel attached, plus an
            // adjuster found on showing.
            if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
            {
                IPowerDeskCompatibleAdapter powerDeskAdapter = Devices.PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                canAdjustHDTVModes = powerDeskAdapter.IsMonitorTypeAttached(Devices.MonitorType.FlatPanel);
            }

            if (canAdjustHDTVModes && mFeaturesAdjust != null)
            {
                ComboBoxHDTVModes.Items.Clear();

                // Shows HDTV modes controls
                PanelHDTVMode.Visible = true;

                // Sort modes to make them more clear to the user.
                ArrayList supportedModes = new ArrayList(mFeaturesAdjust.DestinationAttributes.SupportedModes);
                // Sorted by DisplayModeEx's own comparison; item indices follow this order.
                supportedModes.Sort();

                // Initialises the combo box.
                foreach (DisplayModeEx mode in supportedModes)
                {
                    // Each mode is wrapped with the monitor type, which the wrapper uses for its
                    // displayed text.
                    LocalizableDisplayModeEx dispMode = new LocalizableDisplayModeEx(mode, mFeaturesAdjust.Output.PowerDeskCompatibleMonitor.Type);
                    ComboBoxHDTVModes.Items.Add(dispMode);
                }

                // Selects the current destination format.
                DisplayModeEx currentMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;
                
                // The current mode is selected by Equals; if it is not among the supported modes,
                // the first item is selected.
                if (supportedModes.Contains(currentMode))
                {
                    for (int i=0; i<ComboBoxHDTVModes.Items.Count; i++)
                    {
                        LocalizableDisplayModeEx LocalizableMode = (LocalizableDisplayModeEx)ComboBoxHDTVModes.Items[i];
                        DisplayModeEx mode = LocalizableMode.Mode;
                        if (mode.Equals(currentMode))
                        {
                            ComboBoxHDTVModes.SelectedItem = LocalizableMode;
                            break;
                        }
                    }
                }
                else
                    ComboBoxHDTVModes.SelectedIndex = 0;
            }
            else
                // Hides HDTV modes controls
                PanelHDTVMode.Visible = false;
        }

        /// <summary>
        /// Inits the modes controls.
        /// </summary>
        private void InitModesControls()
        {
            // Display panels are chosen from the usage mode and, for multi-display, from
            // MoreAdapterInfo; every branch takes modes from the compatible adapter's displays.
            Devices.IPowerDeskCompatibleAdapter powerDeskAdapter = Devices.PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);

            // Only the combos filled below for the current layout carry mode data
            ComboBoxDisplay1.Tag = null;
            // Clearing all three Tags keeps a combo filled for an earlier layout from producing a
            // mode change now.
            ComboBoxDisplay2.Tag = null;
            ComboBoxEachDisplay.Tag = null;

            // Independent (multi-display) modes show one combo per display when each display keeps
            // its own resolution.
            if (mConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplay || mConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnThird || mConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnFourth)
            {
                PanelDisplay1.Visible = true;
                PanelDisplay2.Visible = true;
                PanelEachDisplay.Visible = false;

                //Initialisation of the display drop down lists and selection of modes
                MoreAdapterInfo moreInf = new MoreAdapterInfo(mConfig.Adapter);

                // Independent resolutions: Display1 and Display2 combos are each filled from their
                // own display, and a panel is hidden when its display has no modes of either kind.
                if (moreInf.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                {
                    if (powerDeskAdapter.Displays[0].AvailableModes.Length > 0 || powerDeskAdapter.Displays[0].AvailableRawModes.Length>0)
                    {
                        InitComboBoxes(ComboBoxDisplay1, powerDeskAdapter.Displays[0]);
                        PreSelectModeInComboBox(ComboBoxDisplay1);
                    }
                    else
                        PanelDisplay1.Visible = false;

                    // Single-display adapter: the second panel is hidden.
                    if (powerDeskAdapter.Displays.Length>1)
                    {
                        if (powerDeskAdapter.Displays[1].AvailableModes.Length > 0 || powerDeskAdapter.Displays[1].AvailableRawModes.Length>0)
                        {
                            InitComboBoxes(ComboBoxDisplay2, powerDeskAdapter.Displays[1]);
                            PreSelectModeInComboBox(ComboBoxDisplay2);
                        }
                        else
                            PanelDisplay2.Visible = false;
                    }
                    else
                        PanelDisplay2.Visible = false;
                }
                else
                {
                    // if one "physical" display adapter, only one display 
                    if (mConfig.Adapter.Displays.Length>1)
                    {
                        // Two displays share one resolution: one combo built from Displays[0],
                        // whose choice GetObjectsToApply also applies to Displays[1].
                        PanelEachDisplay.Visible = true;
                        PanelDisplay1.Visible = false;
                        PanelDisplay2.Visible = false;

                        if (powerDeskAdapter.Displays[0].AvailableModes.Length > 0 || powerDeskAdapter.Displays[0].AvailableRawModes.Length > 0)
                        {
                            InitComboBoxes(ComboBoxEachDisplay, powerDeskAdapter.Displays[0]);
                            PreSelectModeInComboBox(ComboBoxEachDisplay);
                        }
                        else
                            PanelEachDisplay.Visible = false;
                    }
                    else
                    {
                        // Single display: only the Display1 combo is used.
                        PanelEachDisplay.Visible = false;
                        PanelDisplay1.Visible = true;
                        PanelDisplay2.Visible = false;

                        if (powerDeskAdapter.Displays[0].AvailableModes.Length > 0 || powerDeskAdapter.Displays[0].AvailableRawModes.Length>0)
                        {
                            InitComboBoxes(ComboBoxDisplay1, powerDeskAdapter.Displays[0]);
                            PreSelectModeInComboBox(ComboBoxDisplay1);
                        }
                        else
                            PanelDisplay1.Visible = false;
                    }
                }
            }
            else if (mConfig.DesktopUsageMode == DesktopUsageMode.Merge2 || mConfig.DesktopUsageMode == DesktopUsageMode.Merge2FeatureOnThird || mConfig.DesktopUsageMode == DesktopUsageMode.Merge2FeatureOnFourth || mConfig.DesktopUsageMode == DesktopUsageMode.Merge3 || mConfig.DesktopUsageMode == DesktopUsageMode.Merge4x1 || mConfig.DesktopUsageMode == DesktopUsageMode.Merge2x2)
            {
                // Merged desktops use one shared combo from Displays[0]; GetObjectsToApply mirrors
                // it to Displays[1] unless the second resolution is independent.
                PanelEachDisplay.Visible = true;
                PanelDisplay1.Visible = false;
                PanelDisplay2.Visible = false;

                if (powerDeskAdapter.Displays[0].AvailableModes.Length > 0 || powerDeskAdapter.Displays[0].AvailableRawModes.Length > 0)
                {
                    InitComboBoxes(ComboBoxEachDisplay, powerDeskAdapter.Displays[0]);
                    PreSelectModeInComboBox(ComboBoxEachDisplay);
                }
                else
                    PanelEachDisplay.Visible = false;
            }
            else
            {
                // Every other usage mode is treated as single-display.
                PanelEachDisplay.Visible = false;
                PanelDisplay1.Visible = true;
                PanelDisplay2.Visible = false;

                if (powerDeskAdapter.Displays[0].AvailableModes.Length > 0 || powerDeskAdapter.Displays[0].AvailableRawModes.Length > 0)
                {
                    InitComboBoxes(ComboBoxDisplay1, powerDeskAdapter.Displays[0]);
                    PreSelectModeInComboBox(ComboBoxDisplay1);
                }
                else
                    PanelDisplay1.Visible = false;
            }
        }

        /// <summary>
        /// Pre selects first mode found with the same size of the display attached to desktop,
        /// or pre selects first mode on combo.
        /// </summary>
        /// <param name="combo"></param>
        private void PreSelectModeInComboBox(ComboBox combo)
        {
            // Acts only when nothing is selected; after InitComboBoxes clears the items, the index
            // is -1.
            if (combo.SelectedIndex == -1)
            {
                ComboBoxData data = (ComboBoxData)combo.Tag;
                // An empty or missing mode list leaves the combo without a selection.
                if (data == null || data.Modes.Length <= 0)
                    return;

                //Preselects the matching mode 
                if (data.Display.AttachedToDesktop)
                { 
                    Devices.IAttachedDisplay display = Devices.AttachedDisplay.FromDisplay(data.Display);
                    ArrayList tagList = new ArrayList(data.Modes);
                    // The probe mirrors how the Tag modes were normalized (frequency 0, one shared
                    // depth), so Contains can match it on size. Example: Tag 800x600, 1024x768,
                    // 1280x1024 at depth 32 with the desktop at 1024x768 selects index 1.
                    Mode mode = new Mode();
                    mode.Frequency = 0;
                    mode.PixelDepth = data.Modes[0].PixelDepth;
                    mode.Size = new System.Drawing.Size(display.Mode.Size.Width, display.Mode.Size.Height);
                    // The Tag list and combo items share order, so the list index is the combo
                    // index.
                    if (tagList.Contains(mode))
                        combo.SelectedIndex = tagList.IndexOf(mode);
                    else
                        combo.SelectedIndex = 0;
                }
                else
                    combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Inits combo box with different sizes.
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="display"></param>
        private void InitComboBoxes(ComboBox combo, Devices.IDisplay display)
        {
            // A display with no modes of either kind hides the combo and leaves its Tag cleared by
            // InitModesControls, so GetObjectsToApply skips it.
            if (display.AvailableModes.Length <= 0 && display.AvailableRawModes.Length <= 0)
            {
                // Hides only the combo, not its panel; callers already check for modes before
                // calling.
                combo.Visible = false;
                return;
            }

            // Items are rebuilt from scratch, which also resets the selection to -1 for
            // PreSelectModeInComboBox.
            combo.Items.Clear();

            // Determines the max pixel depth found in available modes
            int specificRefresh = 0;
            foreach (Mode m in display.AvailableModes)
            {
                if (m.PixelDepth > specificRefresh)
                    specificRefresh = m.PixelDepth;
            }

            // Counts distinct sizes of at least 800x600 at the highest depth of the full list.
            ArrayList Differentsizemodes =
                new ArrayList(GetDifferentSizeModes(display.AvailableModes,
                                                    800, 600,
                                                    specificRefresh));

            //If there are enough different size modes, we use all the modes, otherwise only raw ones
            ArrayList modesUsed = new ArrayList();
            // Example: sizes 800x600, 1024x768 and 1280x1024 give 3 > 2, so all available modes
            // are used; only two sizes means falling back to the raw modes.
            if (Differentsizemodes.Count > MinimumAvailableModesCount)
                modesUsed.AddRange(display.AvailableModes);
            else
                modesUsed.AddRange(display.AvailableRawModes);

            // Determines the max pixel depth found in modesUsed
            specificRefresh = 0;
            foreach (Mode m in modesUsed)
            {
                if (m.PixelDepth > specificRefresh)
                    specificRefresh = m.PixelDepth;
            }

            // Final list: highest depth only, at least 800x600, one entry per size, frequency
            // zeroed. If nothing qualifies, the combo stays empty and the Tag holds no modes.
            ArrayList toKeep = new ArrayList(GetDifferentSizeModes((Mode[])modesUsed.ToArray(typeof(Mode)),
                                                                   800, 600,
                                                                   specificRefresh));

            // Width and height are formatted into the localized pattern for each entry.
            string resolutionPattern = StaticManagers.StringManager.GetString("PageModeAndTVStandard.Mode.WidthxHeight");
            foreach (Mode m in toKeep)
            {
                string text = string.Format(resolutionPattern, m.Size.Width, m.Size.Height);
                combo.Items.Add(text);
            }

			// The Tag must stay index-aligned with Items; GetModeChangeFromComboBox and
			// PreSelectModeInComboBox index it by combo position.
			combo.Tag = new ComboBoxData(display, (Mode[])toKeep.ToArray(typeof(Mode)));
        }

        /// <summary>
        /// Keeps modes at exactly the given depth whose width and height are at least maxWidth and
        /// maxHeight, in first-seen order. Copies with frequency 0 make Contains collapse modes
        /// that differ only by refresh rate; for example, 1024x768 at two rates gives one entry.
        /// </summary>
        private Mode[] GetDifferentSizeModes(Mode[] candidateModes, int maxWidth, int maxHeight, int specificRefresh)
        {
            ArrayList keepModes = new ArrayList();
            foreach (Mode mode in candidateModes)
            {
                if (mode.PixelDepth == specificRefresh && mode.Size.Width >= maxWidth && mode.Size.Height >= maxHeight)
                {
                    Mode full = new Mode();
                    full.Frequency = 0;
                    full.PixelDepth = mode.PixelDepth;
                    full.Size = new System.Drawing.Size(mode.Size.Width, mode.Size.Height);
                    if (!keepModes.Contains(full))
                        keepModes.Add(full);
                }
            }

            return (Mode[])keepModes.ToArray(typeof(Mode));
        }

		/// <summary>
		/// Expects a selection; PreSelectModeInComboBox makes one whenever the Tag holds modes.
		/// </summary>
		private ModeChange GetModeChangeFromComboBox(ComboBox combo)
		{
			ComboBoxData data = (ComboBoxData)combo.Tag;

			// Size comes from the Tag entry at the selected index; no refresh frequency is carried
			// into the ModeChange.
			System.Drawing.Size size = data.Modes[combo.SelectedIndex].Size;
			int specificRefresh = 0;

			// An attached display keeps its current desktop depth; otherwise the highest depth in
			// the Tag is used, which is the single depth InitComboBoxes kept.
			if (data.Display.AttachedToDesktop)
			{
				IAttachedDisplay display = AttachedDisplay.FromDisplay(data.Display);
				specificRefresh = display.Mode.PixelDepth;
			}
			else
			{
				foreach (Mode mode in data.Modes)
				{
					if (mode.PixelDepth > specificRefresh)
						specificRefresh = mode.PixelDepth;
				}
			}

			return new ModeChange(size, specificRefresh);
		}

		#endregion

		#endregion // Private methods

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed cleanup on explicit disposal: the designer container, if any was
			// created.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class disposes the child controls.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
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
			resources.ApplyResources(this.PanelModeAndTVStandardHost, "PanelModeAndTVStandardHost");
			this.PanelModeAndTVStandardHost.Controls.Add(this.PanelHDTVMode);
			this.PanelModeAndTVStandardHost.Controls.Add(this.PanelTVStandard);
			this.PanelModeAndTVStandardHost.Controls.Add(this.PanelEachDisplay);
			this.PanelModeAndTVStandardHost.Controls.Add(this.PanelDisplay2);
			this.PanelModeAndTVStandardHost.Controls.Add(this.PanelDisplay1);
			this.PanelModeAndTVStandardHost.Controls.Add(this.LabelDisplayResolutionHeader);
			this.PanelModeAndTVStandardHost.Name = "PanelModeAndTVStandardHost";
			// 
			// PanelHDTVMode
			// 
			this.PanelHDTVMode.Controls.Add(this.ComboBoxHDTVModes);
			this.PanelHDTVMode.Controls.Add(this.LabelHDTVModes);
			resources.ApplyResources(this.PanelHDTVMode, "PanelHDTVMode");
			this.PanelHDTVMode.Name = "PanelHDTVMode";
			// 
			// ComboBoxHDTVModes
			// 
			this.ComboBoxHDTVModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxHDTVModes, "ComboBoxHDTVModes");
			this.ComboBoxHDTVModes.Items.AddRange(new object[] {
																   resources.GetString("ComboBoxHDTVModes.Items"),
																   resources.GetString("ComboBoxHDTVModes.Items1"),
																   resources.GetString("ComboBoxHDTVModes.Items2")});
			this.ComboBoxHDTVModes.Name = "ComboBoxHDTVModes";
			this.ComboBoxHDTVModes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxHDTVModes_SelectedIndexChanged);
			// 
			// LabelHDTVModes
			// 
			resources.ApplyResources(this.LabelHDTVModes, "LabelHDTVModes");
			this.LabelHDTVModes.Name = "LabelHDTVModes";
			// 
			// PanelTVStandard
			// 
			this.PanelTVStandard.Controls.Add(this.ComboBoxTVStandards);
			this.PanelTVStandard.Controls.Add(this.LabelTVStandards);
			resources.ApplyResources(this.PanelTVStandard, "PanelTVStandard");
			this.PanelTVStandard.Name = "PanelTVStandard";
			// 
			// ComboBoxTVStandards
			// 
			this.ComboBoxTVStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxTVStandards, "ComboBoxTVStandards");
			this.ComboBoxTVStandards.Items.AddRange(new object[] {
																	 resources.GetString("ComboBoxTVStandards.Items"),
																	 resources.GetString("ComboBoxTVStandards.Items1"),
																	 resources.GetString("ComboBoxTVStandards.Items2")});
			this.ComboBoxTVStandards.Name = "ComboBoxTVStandards";
			this.ComboBoxTVStandards.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTVStandards_SelectedIndexChanged);
			// 
			// LabelTVStandards
			// 
			resources.ApplyResources(this.LabelTVStandards, "LabelTVStandards");
			this.LabelTVStandards.Name = "LabelTVStandards";
			// 
			// PanelEachDisplay
			// 
			this.PanelEachDisplay.Controls.Add(this.ComboBoxEachDisplay);
			this.PanelEachDisplay.Controls.Add(this.LabelEachDisplay);
			resources.ApplyResources(this.PanelEachDisplay, "PanelEachDisplay");
			this.PanelEachDisplay.Name = "PanelEachDisplay";
			// 
			// ComboBoxEachDisplay
			// 
			this.ComboBoxEachDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxEachDisplay, "ComboBoxEachDisplay");
			this.ComboBoxEachDisplay.Name = "ComboBoxEachDisplay";
			// 
			// LabelEachDisplay
			// 
			resources.ApplyResources(this.LabelEachDisplay, "LabelEachDisplay");
			this.LabelEachDisplay.Name = "LabelEachDisplay";
			// 
			// PanelDisplay2
			// 
			this.PanelDisplay2.Controls.Add(this.ComboBoxDisplay2);
			this.PanelDisplay2.Controls.Add(this.LabelDisplay2);
			resources.ApplyResources(this.PanelDisplay2, "PanelDisplay2");
			this.PanelDisplay2.Name = "PanelDisplay2";
			// 
			// ComboBoxDisplay2
			// 
			this.ComboBoxDisplay2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxDisplay2, "ComboBoxDisplay2");
			this.ComboBoxDisplay2.Name = "ComboBoxDisplay2";
			// 
			// LabelDisplay2
			// 
			resources.ApplyResources(this.LabelDisplay2, "LabelDisplay2");
			this.LabelDisplay2.Name = "LabelDisplay2";
			// 
			// PanelDisplay1
			// 
			this.PanelDisplay1.Controls.Add(this.ComboBoxDisplay1);
			this.PanelDisplay1.Controls.Add(this.LabelDisplay1);
			resources.ApplyResources(this.PanelDisplay1, "PanelDisplay1");
			this.PanelDisplay1.Name = "PanelDisplay1";
			// 
			// ComboBoxDisplay1
			// 
			this.ComboBoxDisplay1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxDisplay1, "ComboBoxDisplay1");
			this.ComboBoxDisplay1.Name = "ComboBoxDisplay1";
			// 
			// LabelDisplay1
			// 
			resources.ApplyResources(this.LabelDisplay1, "LabelDisplay1");
			this.LabelDisplay1.Name = "LabelDisplay1";
			// 
			// LabelDisplayResolutionHeader
			// 
			resources.ApplyResources(this.LabelDisplayResolutionHeader, "LabelDisplayResolutionHeader");
			this.LabelDisplayResolutionHeader.Name = "LabelDisplayResolutionHeader";
			// 
			// LabelDescription
			// 
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			// 
			// LabelWarning
			// 
			resources.ApplyResources(this.LabelWarning, "LabelWarning");
			this.LabelWarning.Name = "LabelWarning";
			// 
			// PageModeAndTVStandard
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.LabelWarning);
			this.Controls.Add(this.PanelModeAndTVStandardHost);
			this.Controls.Add(this.LabelDescription);
			resources.ApplyResources(this, "$this");
			this.Name = "PageModeAndTVStandard";
			this.VisibleChanged += new System.EventHandler(this.PageModeAndTVStandard_VisibleChanged);
			this.PanelModeAndTVStandardHost.ResumeLayout(false);
			this.PanelHDTVMode.ResumeLayout(false);
			this.PanelTVStandard.ResumeLayout(false);
			this.PanelEachDisplay.ResumeLayout(false);
			this.PanelDisplay2.ResumeLayout(false);
			this.PanelDisplay1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
