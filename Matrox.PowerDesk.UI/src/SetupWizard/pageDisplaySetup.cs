using System;
using System.Collections;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.UI.Properties;
using System.Reflection;
using System.Resources;
using System.Drawing;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    internal partial class PageDisplaySetup : System.Windows.Forms.UserControl
    {
        public PageDisplaySetup() : this(null)
        {
        }

        /// <summary>
        /// The configuration is stored, not read, here; the adapter and converter are derived from
        /// it later, when the page is shown or queried.
        /// </summary>
        public PageDisplaySetup(AdapterConfiguration config)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Store the reference for future use
            mConfig = config;
        }

        #region Structures

        /// <summary>
        /// Stored in each image link's Tag to tie the link to its desktop usage mode; links without
        /// such a tag are ignored by visibility and selection.
        /// </summary>
        private struct DesktopModeData
        {
            public DesktopUsageMode mode;
            public int numberOfMonitorsUsed;

            public DesktopModeData(DesktopUsageMode thisMode, int thisNumberOfMonitorsUsed)
            {
                this.mode = thisMode;

                this.numberOfMonitorsUsed = thisNumberOfMonitorsUsed;
            }
        }

        #endregion // Structures

        #region Private Methods

        /// <summary>
        /// The adapter wrapper and converter are built lazily on the first showing, because the
        /// configuration may not be ready at construction time; each showing then refreshes texts,
        /// visibility and selection so the page follows the current hardware.
        /// </summary>
        private void PageDisplaySetup_VisibleChanged(object sender, EventArgs e)
        {
            // We should only update when we are actually visible
            if (this.Visible == true)
            {
                // Initialize the PowerDesk Compatible Adapter if needed
                if (mAdapter == null)
                {
                    this.mAdapter = PowerDeskCompatibleAdapter.FromAdapter(this.mConfig.Adapter);
                }

                // Initialize the Desktop Usage Mode Converter if needed
                if (this.mDesktopUsageModeConverter == null)
                {
                    this.mDesktopUsageModeConverter = new DesktopUsageModeConverter(this.mAdapter, false);
                }

                // Update the images tags and descriptions
                this.UpdateImagesTagsAndDescriptions();

                // Update the controls depending on the hardware (location, visibility and enabled state)
                this.UpdateAllControls();
            }
        }

        /// <summary>
        /// Highlighting is done purely by back color: every other panel child is reset to the page
        /// color and the chosen one gets the darker selection color, so exactly one link looks
        /// selected.
        /// </summary>
        private void SelectControl(Control control)
        {
            // Unselect all other controls
            foreach (Control presentControl in this.PanelDisplaySetupHost.Controls)
            {
                if (control.Equals(presentControl) == false)
                {
                    presentControl.BackColor = Color.FromArgb(160, 184, 248);
                }
            }

            // Select the new one
            control.BackColor = Color.FromArgb(67, 78, 203);
            // Focus moves with the highlight so keyboard users land on the selected layout.
            control.Focus();
        }

        /// <summary>
        /// Rebuilds every icon, caption and tag from the adapter state each time, so the defaults
        /// are reset first and each special case below only overrides them. The order matters:
        /// medical overrides come before the TV overrides, so on a medical board with a TV attached
        /// the two-display stretch and independent icons end as the TV icons.
        /// </summary>
        private void UpdateImagesTagsAndDescriptions()
        {
            // Update the flags
            Boolean isPAL = this.mAdapter.IsMonitorTypeAttached(MonitorType.TV);
            Boolean is2InputChain = this.mAdapter.IsMonitorTypeAttached(MonitorType.HDTV);

            // Initialize assembly
            Assembly thisAssembly = Assembly.GetExecutingAssembly();

            // Icons from the previous call are released once the links show the new ones.
            Image[] oldIcons = { mSingleNoFeatureIcon, mSingleFeaturesOnSecondIcon, mSingleFeaturesOnThirdIcon, mCloneIcon,
                mMerge2Icon, mMerge2FeaturesOnThirdIcon, mMerge2FeaturesOnFourthIcon, mMultiDisplayIcon,
                mMultiDisplayFeaturesOnThirdIcon, mMultiDisplayFeaturesOnFourthIcon, mMerge3Icon, mMerge4x1Icon, mMerge2x2Icon };

            // Optimization : Don't read each resource for the default UI
            mSingleNoFeatureIcon = Resources._1_icon;
            mSingleFeaturesOnSecondIcon = Resources._1_1_icon;
            mCloneIcon = Resources._1_1_clone_icon;
            mMerge2Icon = Resources._2_stretched_icon;
            mMultiDisplayIcon = Resources._2_independent_icon;
            mMerge2FeaturesOnThirdIcon = Resources._2_1_stretched_icon;
            mMultiDisplayFeaturesOnThirdIcon = Resources._2_1_independent_icon;
            mMerge3Icon = Resources._3_stretched_icon;
            mMerge4x1Icon = Resources._4x1_stretched_no_features_icon;
            mMerge2x2Icon = Resources._2x2_stretched_no_features_icon;
            mSingleFeaturesOnThirdIcon = Resources._1_1_HDTV_icon;
            mMerge2FeaturesOnFourthIcon = Resources._2_1_stretched_HDTV_icon;
            mMultiDisplayFeaturesOnFourthIcon = Resources._2_1_independent_HDTV_icon;

            // ResourceManager
            ResourceManager resources = new ResourceManager(typeof(PageDisplaySetup));

            // Update the default texts before TV Out description
            ImageLinkSingleNoFeature.Text = resources.GetString("ImageLinkSingleNoFeature.Text");
            ImageLinkSingle.Text = resources.GetString("ImageLinkSingle.Text");
            ImageLinkMerge2.Text = resources.GetString("ImageLinkMerge2.Text");
            ImageLinkMultiDisplays.Text = resources.GetString("ImageLinkMultiDisplays.Text");
            ImageLinkMerge2FeaturesOnThird.Text = resources.GetString("ImageLinkMerge2FeaturesOnThird.Text");
            ImageLinkMultiDisplaysFeaturesOnThird.Text = resources.GetString("ImageLinkMultiDisplaysFeaturesOnThird.Text");
            ImageLinkMerge3.Text = resources.GetString("ImageLinkMerge3.Text");

            #region Features supported in Merge3

            // Check if DVDMax or Zoom are supported in Merge 3
            if (!this.FeaturesSupportedInMerge3)
            {
                // Use the merge 3 with no features icon
                mMerge3Icon.Dispose();
                mMerge3Icon = Resources._3_stretched_no_features_icon;
                ImageLinkMerge3.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.Mode.Merge3NoFeatures");
            }
            #endregion Features supported in Merge3

            #region Medical specific UI

            // Medical specific UI
            MoreAdapterInfo ai = new MoreAdapterInfo(this.mAdapter);
            if (ai.IsMedicalBoard == true)
            {
                // No icons for the 2 independent screens
                mMerge2Icon.Dispose();
                mMultiDisplayIcon.Dispose();
                mMerge2Icon = Resources._2_stretched_nf_icon;
                mMultiDisplayIcon = Resources._2_independent_nf_icon;

                // Set the descriptions for the first 3 screens 
                ImageLinkSingleNoFeature.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Single");
                ImageLinkMerge2.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Merge2");
                ImageLinkMultiDisplays.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Independent2");
            }
            #endregion Medical specific UI

            #region PAL and LCD on GREEN icons descriptions

            // NTSC / PAL
            if (isPAL == true)
            {
                mSingleFeaturesOnSecondIcon.Dispose();
                mCloneIcon.Dispose();
                mMerge2Icon.Dispose();
                mMerge2FeaturesOnThirdIcon.Dispose();
                mMultiDisplayIcon.Dispose();
                mMultiDisplayFeaturesOnThirdIcon.Dispose();
                // Change the second icon
                mSingleFeaturesOnSecondIcon = Resources._1_1_TV_icon;

                // Change the top clone icon
                mCloneIcon = Resources._1_1_clone_TV_icon;

                // Change the top 2 horizontal span icon
                mMerge2Icon = Resources._2_stretched_TV_icon;

                // Change the 2 horizontal span icon on second screen
                mMerge2FeaturesOnThirdIcon = Resources._2_1_stretched_TV_icon;

                // Chage the independent screens icon
                mMultiDisplayIcon = Resources._2_independent_TV_icon;

                // Change the second screen independent icon
                mMultiDisplayFeaturesOnThirdIcon = Resources._2_1_independent_TV_icon;
            }

            // LCD on GREEN
            if (is2InputChain == true)
            {
                mSingleFeaturesOnThirdIcon.Dispose();
                mMerge2FeaturesOnFourthIcon.Dispose();
                mMultiDisplayFeaturesOnFourthIcon.Dispose();
                // Change the single 2nd screen icon
                mSingleFeaturesOnThirdIcon = Resources._1_1_HDTV_icon;

                // Change the 2 merge span on-2nd-screen icon
                mMerge2FeaturesOnFourthIcon = Resources._2_1_stretched_HDTV_icon;

                // Change the multi-screen on-2nd-screen icon
                mMultiDisplayFeaturesOnFourthIcon = Resources._2_1_independent_HDTV_icon;

                // Change all the 2 monitors descriptions
                if (isPAL == true)
                {
                    // Description for the second screen separately
                    ImageLinkSingle.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Single");
                    ImageLinkMerge2FeaturesOnThird.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Merge2");
                    ImageLinkMultiDisplaysFeaturesOnThird.Text = StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Independent2");
                }
            }
            #endregion PAL and LCD on GREEN icons descriptions

            #region Set the image tags

            // 1 Screen Supported
            this.ImageLinkSingle.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.SingleFeatureOnSecond, 2);
            this.ImageLinkSingle.Image = mSingleFeaturesOnSecondIcon;

            this.ImageLinkSingleFeatureOnThirdOutput.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.SingleFeatureOnThird, 2);
            this.ImageLinkSingleFeatureOnThirdOutput.Image = mSingleFeaturesOnThirdIcon;

            this.ImageLinkSingleNoFeature.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.SingleNoFeature, 1);
            this.ImageLinkSingleNoFeature.Image = mSingleNoFeatureIcon;

            // 2 Screens supported
            this.ImageLinkClone.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Clone, 2);
            this.ImageLinkClone.Image = mCloneIcon;

            this.ImageLinkMultiDisplays.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.MultiDisplay, 2);
            this.ImageLinkMultiDisplays.Image = mMultiDisplayIcon;

            this.ImageLinkMultiDisplaysFeaturesOnThird.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.MultiDisplayFeatureOnThird, 3);
            this.ImageLinkMultiDisplaysFeaturesOnThird.Image = mMultiDisplayFeaturesOnThirdIcon;

            this.ImageLinkMultiDisplaysFeaturesOnFourth.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.MultiDisplayFeatureOnFourth, 3);
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Image = mMultiDisplayFeaturesOnFourthIcon;

            this.ImageLinkMerge2.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge2, 2);
            this.ImageLinkMerge2.Image = mMerge2Icon;

            this.ImageLinkMerge2FeaturesOnThird.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge2FeatureOnThird, 3);
            this.ImageLinkMerge2FeaturesOnThird.Image = mMerge2FeaturesOnThirdIcon;

            this.ImageLinkMerge2FeaturesOnFourth.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge2FeatureOnFourth, 3);
            this.ImageLinkMerge2FeaturesOnFourth.Image = mMerge2FeaturesOnFourthIcon;

            // 3 Screens supported
            this.ImageLinkMerge3.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge3, 3);
            this.ImageLinkMerge3.Image = mMerge3Icon;

            // 4 Screens supported
            this.ImageLinkMerge4x1.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge4x1, 4);
            this.ImageLinkMerge4x1.Image = mMerge4x1Icon;

            this.ImageLinkMerge2x2.Tag = new PageDisplaySetup.DesktopModeData(DesktopUsageMode.Merge2x2, 4);
            this.ImageLinkMerge2x2.Image = mMerge2x2Icon;
            #endregion Set the image tags

            foreach (Image oldIcon in oldIcons)
            {
                if (oldIcon != null)
                    oldIcon.Dispose();
            }
        }

        private void UpdateAllControls()
        {
            // Change images depending on the horizontal span features being present or not
            this.UpdateControlsVisibility();

            // Select the previously selected desktop usage mode
            this.UpdateSelectedControl();
        }

        /// <summary>
        /// Only links carrying a DesktopModeData tag are shown or hidden; other panel children keep
        /// their visibility. A failure is logged and leaves visibility as it was.
        /// </summary>
        private void UpdateControlsVisibility()
        {
            try
            {
                // Obtain the supported states from the adapter
                DesktopUsageMode[] supportedModes = this.mDesktopUsageModeConverter.SupportedDesktopUsageMode;

                // Make the required image links visible
                foreach (Control ctrl in this.PanelDisplaySetupHost.Controls)
                {
                    if (ctrl is ImageLink && ctrl.Tag is DesktopModeData)
                    {
                        Boolean visible = false;
                        // Evaluating VisibleImageLinks inside the outer loop re-runs the full tag
                        // and text update once per image link; the result is the same on each
                        // pass.
                        foreach (ImageLink visibleImageLink in this.VisibleImageLinks)
                        {
                            // The tags are boxed structs, so == compares references; this matches
                            // only because the entries of VisibleImageLinks are these same
                            // controls and so carry the very same boxed tag object.
                            if (visibleImageLink.Tag == ctrl.Tag)
                            {
                                // make the image visible
                                visible = true;
                                break;
                            }
                        }
                        ctrl.Visible = visible;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }

        private ImageLink[] VisibleImageLinks
        {
            get
            {
                // Initialize the array list
                ArrayList arrayList = new ArrayList();
                try
                {
                    // Update the images tags and descriptions
                    this.UpdateImagesTagsAndDescriptions();

                    // Obtain the supported states from the adapter
                    DesktopUsageMode[] supportedModes = this.mDesktopUsageModeConverter.SupportedDesktopUsageMode;

                    // Make the required image links visible
                    foreach (Control ctrl in this.PanelDisplaySetupHost.Controls)
                    {
                        if (ctrl is ImageLink && ctrl.Tag is DesktopModeData)
                        {
                            DesktopModeData currentDesktopModeData = (DesktopModeData)ctrl.Tag;
                            foreach (DesktopUsageMode supportedMode in supportedModes)
                            {
                                if (currentDesktopModeData.mode == supportedMode)
                                {
                                    // special case for MedicalBoard
                                    if (this.IsExcludedBecauseItIsASpecialCaseForMedical(supportedMode) == true)
                                    {
                                        break;
                                    }
                                    // make the image visible
                                    arrayList.Add(ctrl);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
                // Return the array
                return (ImageLink[])arrayList.ToArray(typeof(ImageLink));
            }
        }

        private void UpdateSelectedControl()
        {
            // Uninitialized management mode means it was never updated or it has changed, update action
            if (this.mConfig.DesktopUsageMode == DesktopUsageModeNone)
            {
                this.mConfig.DesktopUsageMode = this.mDesktopUsageModeConverter.CurrentDesktopUsageMode;
            }

            // Check if the current display settings is visible and select it
            Boolean isSelected = false;
            foreach (Control ctrl in this.PanelDisplaySetupHost.Controls)
            {
                if (ctrl is ImageLink && ctrl.Visible == true && ctrl.Tag is DesktopModeData)
                {
                    DesktopModeData thisDesktopModeData = (DesktopModeData)ctrl.Tag;
                    if (thisDesktopModeData.mode == this.mConfig.DesktopUsageMode)
                    {
                        // Call ImageLinkDesktopSetup to 
                        // - call SelectControl on this control, which changes the background color
                        // - modify the config object in case that it has not been modified already
                        this.ImageLinkDisplaySetup_OnClick(ctrl, new System.EventArgs());

                        // return immediately
                        isSelected = true;
                        break;
                    }
                }
            }

            // If the desired display settings is not visible or possible, use the first available image link
            if (isSelected == false)
            {
                foreach (Control ctrl in this.PanelDisplaySetupHost.Controls)
                {
                    if (ctrl is ImageLink && ctrl.Visible == true && ctrl.Tag is DesktopModeData)
                    {
                        // Call ImageLinkDesktopSetup to 
                        // - call SelectControl on this control, which changes the background color
                        // - modify the config object in case that it has not been modified already
                        this.ImageLinkDisplaySetup_OnClick(ctrl, new System.EventArgs());

                        // return immediately
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only on a medical board and only for modes outside single, two-display
        /// stretch and two independent displays; those three stay the only choices offered there.
        /// </summary>
        private Boolean IsExcludedBecauseItIsASpecialCaseForMedical(DesktopUsageMode mode)
        {
            Boolean doNotReturn = false;

            MoreAdapterInfo ai = new MoreAdapterInfo(this.mAdapter);

            if (ai.IsMedicalBoard == true)
            {
                if ((mode == DesktopUsageMode.Clone) ||
                    (mode == DesktopUsageMode.SingleFeatureOnSecond) ||
                    (mode == DesktopUsageMode.SingleFeatureOnThird) ||
                    (mode == DesktopUsageMode.Merge2FeatureOnThird) ||
                    (mode == DesktopUsageMode.Merge2FeatureOnFourth) ||
                    (mode == DesktopUsageMode.MultiDisplayFeatureOnThird) ||
                    (mode == DesktopUsageMode.MultiDisplayFeatureOnFourth) ||
                    (mode == DesktopUsageMode.Merge3) ||
                    (mode == DesktopUsageMode.Merge2x2) ||
                    (mode == DesktopUsageMode.Merge4x1))
                {
                    doNotReturn = true;
                }
            }

            return doNotReturn;
        }

        /// <summary>
        /// Tests DVDMax and Zoom against the Merge3 display setup; either one being supported keeps
        /// the featured three-screen icon and text.
        /// </summary>
        private Boolean FeaturesSupportedInMerge3
        {
            get
            {
                // DVDMax and Zoom supported in Merge3?
                DisplaySetup merge3 = DesktopModeConverter.FromDesktopMode(DesktopMode.Merge3);
                return DVDMax.IsSupported(this.mAdapter, merge3) || Zoom.IsSupported(this.mAdapter, merge3);
            }
        }

        #endregion // Private Methods

        #region Event Handlers

        /// <summary>
        /// Handles both real clicks and the programmatic selection; a sender whose Tag is not
        /// DesktopModeData is highlighted but leaves the configuration unchanged.
        /// </summary>
        private void ImageLinkDisplaySetup_OnClick(object sender, System.EventArgs e)
        {
            // Select this control
            this.SelectControl((Control)sender);

            // Update the management mode depending on the selected option
            if (sender is ImageLink)
            {
                Object obj = ((ImageLink)sender).Tag;
                if (obj != null && obj is DesktopModeData)
                {
                    DesktopModeData data = (DesktopModeData)((ImageLink)sender).Tag;

                    // Update the configuration object
                    this.mConfig.DesktopUsageMode = data.mode;
                }
            }
        }
        #endregion // Event Handlers

        #region Internal Members

        /// <summary>
        /// Pushes the chosen mode into the converter just before asking it for the work to apply.
        /// Before the page has been shown or asked ShouldBeDisplayed there is no converter, and an
        /// empty array is returned so the caller applies nothing.
        /// </summary>
        internal IApplicable[] GetObjectsToApply()
        {
            if (this.mDesktopUsageModeConverter != null)
            {
                this.mDesktopUsageModeConverter.CurrentDesktopUsageMode = this.mConfig.DesktopUsageMode;
                return this.mDesktopUsageModeConverter.GetObjectsToApply();
            }
            else
            {
                return new IApplicable[0];
            }
        }

        /// <summary>
        /// Creates the adapter wrapper and converter on first use, like the visibility handler, so
        /// it can be asked before the page is ever shown. The page is worth showing only when more
        /// than one layout is possible: with zero or one there is nothing to choose.
        /// </summary>
        internal Boolean ShouldBeDisplayed
        {
            get
            {
                if (this.mAdapter == null)
                {
                    this.mAdapter = PowerDeskCompatibleAdapter.FromAdapter(this.mConfig.Adapter);
                }
                // Initialize the Desktop Usage Mode Converter if needed
                if (this.mDesktopUsageModeConverter == null)
                {
                    this.mDesktopUsageModeConverter = new DesktopUsageModeConverter(this.mAdapter, false);
                }
                // Number of possible modes
                return (this.VisibleImageLinks.Length > 1) ? true : false;
            }
        }

        #endregion // Internal Members

        #region Private Members

        // DesktopUsageMode starts at 1, so a configuration never updated holds 0.
        private const DesktopUsageMode DesktopUsageModeNone = (DesktopUsageMode)0;

        private DesktopUsageModeConverter mDesktopUsageModeConverter = null;
        private AdapterConfiguration mConfig = null;
        private IPowerDeskCompatibleAdapter mAdapter = null;

        // Icons
        private Image mSingleNoFeatureIcon = null;
        private Image mSingleFeaturesOnSecondIcon = null;
        private Image mSingleFeaturesOnThirdIcon = null;
        private Image mCloneIcon = null;
        private Image mMerge2Icon = null;
        private Image mMerge2FeaturesOnThirdIcon = null;
        private Image mMerge2FeaturesOnFourthIcon = null;
        private Image mMultiDisplayIcon = null;
        private Image mMultiDisplayFeaturesOnThirdIcon = null;
        private Image mMultiDisplayFeaturesOnFourthIcon = null;
        private Image mMerge3Icon = null;
        private Image mMerge4x1Icon = null;
        private Image mMerge2x2Icon = null;

        #endregion // Private Members
    }
}
