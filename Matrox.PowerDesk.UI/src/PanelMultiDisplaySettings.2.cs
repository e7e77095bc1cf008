/*
 * Runs a settings page where the user picks a desktop usage mode for one adapter, grouped by how
 * many monitors each mode uses. Setting InitialDevice builds the mode converter, clone and
 * settings objects and subscribes to their change events. It also fills each mode link's Tag with
 * a DesktopModeData record holding mode, monitor count, splash, icon and description. The radio
 * buttons pick a monitor count, and UpdateRadioButtons enables them and may move the choice.
 * UpdateControlsVisibility then shows only the supported links for that count, while
 * UpdateSelectionControls moves the active mode into the current-selection picture and label.
 * Clicking a link writes the mode to the converter and reruns both updates, and the
 * mInternalUpdate flag keeps programmatic radio changes from re-entering them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.UI.Properties;
using Matrox.PowerDesk.UI.SetupWizard;
using Matrox.PowerDesk.Win32Wrapper;

using Microsoft.Win32;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for PanelMultiDisplaySettings.
	/// </summary>
	internal class PanelMultiDisplaySettings : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the Dispose check
		/// skips it.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel PanelTasks;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkSingleNoFeature;
		private SolleNix.ImageLink ImageLinkSingle;
		private SolleNix.ImageLink ImageLinkMultiDisplays;
		private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnThird;
		private SolleNix.ImageLink ImageLinkClone;
		private SolleNix.ImageLink ImageLinkMerge2;
		private SolleNix.ImageLink ImageLinkMerge2FeaturesOnThird;
		private SolleNix.ImageLink ImageLinkMerge3;
		private System.Windows.Forms.Label LabelAvailableConfigurations;
		private System.Windows.Forms.RadioButton RadioButtonOne;
		private System.Windows.Forms.RadioButton RadioButtonTwo;
		private System.Windows.Forms.RadioButton RadioButtonThree;
		private System.Windows.Forms.RadioButton RadioButtonFour;
		private System.Windows.Forms.GroupBox GroupBoxNumberOfMonitors;
		private System.Windows.Forms.Label LabelCurrentSelectionTitle;
		private System.Windows.Forms.Label LabelCurrentSelection;
		private System.Windows.Forms.PictureBox PictureBoxCurrentSelection;
		private SolleNix.ImageLink ImageLinkHelp;
		private System.Windows.Forms.Label LabelDisplaysTitle;
		private SolleNix.ImageLink ImageLinkMerge4x1;
		private SolleNix.ImageLink ImageLinkMerge2x2;
		private System.Windows.Forms.Panel PanelRadioButtons;
		private SolleNix.ImageLink ImageLinkSingleFeatureOnThirdOutput;
		private SolleNix.ImageLink ImageLinkMerge2FeaturesOnFourth;
		private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnFourth;
		private SolleNix.ImageLink ImageLinkDisplayProperties;
		private SolleNix.ImageLink ImageLinkSetMergeOutputsLayout;
		private System.Windows.Forms.Panel PanelAvailableAdvancedOptions;
		private SolleNix.ImageLink ImageLinkHotkeys;
		private System.Windows.Forms.Panel PanelDisplayPropertiesTopMargin;
		private System.Windows.Forms.Panel PanelSetMergeOutputsLayoutTopMargin;
		private SolleNix.ImageLink ImageLinkSetupWizard;
		private System.Windows.Forms.Panel PanelHotkeysTopMargin;

		/// <summary>
		/// Rebuilt on each device change with true as its second argument. Its
		/// CurrentDesktopUsageMode is read to drive every control and written when a mode link is
		/// clicked.
		/// </summary>
		private DesktopUsageModeConverter mDesktopUsageModeConverter;	

		/// <summary>
		/// Source of AdapterSettingsChanged, which refreshes the page while the handlers are
		/// attached. It is replaced only when the device changes.
		/// </summary>
		private IPowerDeskCompatibleAdapterSettings mAdapterSettings;	
		/// <summary>
		/// Kept so the next InitialDevice set can compare it with the new adapter's SafeDisplay; a
		/// different safe display on the same adapter still counts as a change.
		/// </summary>
		private IPowerDeskCompatibleDisplay mSafeDisplay;	
		/// <summary>
		/// Null whenever clone is unsupported for the current adapter, which is why both register
		/// and unregister check it before touching CloneChanged.
		/// </summary>
		private ICloneDualHead mCloneDH;
		/// <summary>
		/// Lets register and unregister each take effect once, however many times visibility flips
		/// or Dispose runs.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// True while the page rewrites controls itself; RadioButton_CheckedChanged returns at once
		/// while it is set, so programmatic checks do not start a nested refresh.
		/// </summary>
		private bool mInternalUpdate = false;
		/// <summary>
		/// Result of Clone.IsSupported for the current adapter, recomputed only when the device
		/// changes; it decides whether mCloneDH is fetched.
		/// </summary>
		private bool mCloneSupported = false;
		/// <summary>
		/// Null until InitialDevice is first set. Validate, the update methods and several click
		/// handlers dereference it, so they depend on a device having been assigned.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// Built per adapter on device change; it decides whether the help link is shown and opens
		/// the guide topic.
		/// </summary>
		private HelpTopicLauncher mHelpTopicLauncher = null;

		private Color mSelectedColor = Color.Silver;

		/// <summary>
		/// Loaded on the first DefaultImage read and reused afterwards.
		/// </summary>
		private System.Drawing.Image mDefaultImage = null;
		/// <summary>
		/// Large previews handed to the description manager and to the link Tags. Each device
		/// change resets them to defaults, and the TV, HDTV, no-feature and Merge3 blocks then
		/// overwrite some of them.
		/// </summary>
		private System.Drawing.Image mSingleNoFeatureSplash = null;
		private System.Drawing.Image mSingleFeaturesOnSecondSplash = null;
		/// <summary>
		/// Assigned only when an HDTV is attached, so without one it keeps its previous value,
		/// which is null if no HDTV was ever seen. The same holds for the other third and fourth
		/// output images.
		/// </summary>
		private System.Drawing.Image mSingleFeaturesOnThirdSplash = null;
		private System.Drawing.Image mCloneSplash = null;
		private System.Drawing.Image mMerge2Splash = null;
		private System.Drawing.Image mMerge2FeaturesOnThirdSplash = null;
		private System.Drawing.Image mMerge2FeaturesOnFourthSplash = null;
		private System.Drawing.Image mMultiDisplaySplash = null;
		private System.Drawing.Image mMultiDisplayFeaturesOnThirdSplash = null;
		private System.Drawing.Image mMultiDisplayFeaturesOnFourthSplash = null;
		private System.Drawing.Image mMerge3Splash = null;
		private System.Drawing.Image mMerge4x1Splash = null;
		private System.Drawing.Image mMerge2x2Splash = null;

		/// <summary>
		/// Small images shown on each mode link, and for the active mode in
		/// PictureBoxCurrentSelection. They come from the same override chain as the splash images.
		/// </summary>
		private System.Drawing.Image mSingleNoFeatureIcon = null;
		private System.Drawing.Image mSingleFeaturesOnSecondIcon = null;
		private System.Drawing.Image mSingleFeaturesOnThirdIcon = null;
		private System.Drawing.Image mCloneIcon = null;
		private System.Drawing.Image mMerge2Icon = null;
		private System.Drawing.Image mMerge2FeaturesOnThirdIcon = null;
		private System.Drawing.Image mMerge2FeaturesOnFourthIcon = null;
		private System.Drawing.Image mMultiDisplayIcon = null;
		private System.Drawing.Image mMultiDisplayFeaturesOnThirdIcon = null;
		private System.Drawing.Image mMultiDisplayFeaturesOnFourthIcon = null;
		private System.Drawing.Image mMerge3Icon = null;
		private System.Drawing.Image mMerge4x1Icon = null;
		private System.Drawing.Image mMerge2x2Icon = null;

		/// <summary>
		/// Taken from the hosting form in UpdateImagesAndDescriptions; UpdateSelectionControls uses
		/// it, so it must be set before the first selection update.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		
		/// <summary>
		/// Builds the controls only. The page has no device, converter, images or link Tags until
		/// InitialDevice is set.
		/// </summary>
		public PanelMultiDisplaySettings()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released and handlers detached only on explicit disposal.
			// Detaching removes the references the adapter objects hold to this page through their
			// events.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}

			// Base disposal runs in both cases, after the page's own cleanup.
			base.Dispose( disposing );
		}

		
		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMultiDisplaySettings));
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
			this.LabelAvailableConfigurations = new System.Windows.Forms.Label();
			this.RadioButtonThree = new System.Windows.Forms.RadioButton();
			this.RadioButtonOne = new System.Windows.Forms.RadioButton();
			this.RadioButtonTwo = new System.Windows.Forms.RadioButton();
			this.GroupBoxNumberOfMonitors = new System.Windows.Forms.GroupBox();
			this.PanelRadioButtons = new System.Windows.Forms.Panel();
			this.RadioButtonFour = new System.Windows.Forms.RadioButton();
			this.LabelDisplaysTitle = new System.Windows.Forms.Label();
			this.LabelCurrentSelectionTitle = new System.Windows.Forms.Label();
			this.LabelCurrentSelection = new System.Windows.Forms.Label();
			this.PictureBoxCurrentSelection = new System.Windows.Forms.PictureBox();
			this.PanelAvailableAdvancedOptions = new System.Windows.Forms.Panel();
			this.ImageLinkSetupWizard = new SolleNix.ImageLink();
			this.PanelHotkeysTopMargin = new System.Windows.Forms.Panel();
			this.ImageLinkHotkeys = new SolleNix.ImageLink();
			this.PanelSetMergeOutputsLayoutTopMargin = new System.Windows.Forms.Panel();
			this.ImageLinkSetMergeOutputsLayout = new SolleNix.ImageLink();
			this.PanelDisplayPropertiesTopMargin = new System.Windows.Forms.Panel();
			this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
			this.ImageLinkHelp = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.PanelTasks.SuspendLayout();
			this.GroupBoxNumberOfMonitors.SuspendLayout();
			this.PanelRadioButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxCurrentSelection)).BeginInit();
			this.PanelAvailableAdvancedOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelTasks
			// 
			this.PanelTasks.AccessibleDescription = null;
			this.PanelTasks.AccessibleName = null;
			resources.ApplyResources(this.PanelTasks, "PanelTasks");
			this.PanelTasks.BackgroundImage = null;
			this.PanelTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelTasks.Controls.Add(this.ImageLinkMerge2x2);
			this.PanelTasks.Controls.Add(this.ImageLinkMerge4x1);
			this.PanelTasks.Controls.Add(this.ImageLinkMerge3);
			this.PanelTasks.Controls.Add(this.ImageLinkMerge2FeaturesOnFourth);
			this.PanelTasks.Controls.Add(this.ImageLinkMerge2FeaturesOnThird);
			this.PanelTasks.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnFourth);
			this.PanelTasks.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnThird);
			this.PanelTasks.Controls.Add(this.ImageLinkClone);
			this.PanelTasks.Controls.Add(this.ImageLinkMerge2);
			this.PanelTasks.Controls.Add(this.ImageLinkMultiDisplays);
			this.PanelTasks.Controls.Add(this.ImageLinkSingleFeatureOnThirdOutput);
			this.PanelTasks.Controls.Add(this.ImageLinkSingle);
			this.PanelTasks.Controls.Add(this.ImageLinkSingleNoFeature);
			this.PanelTasks.Font = null;
			this.PanelTasks.Name = "PanelTasks";
			this.PanelTasks.TabStop = true;
			// 
			// ImageLinkMerge2x2
			// 
			this.ImageLinkMerge2x2.AccessibleDescription = null;
			this.ImageLinkMerge2x2.AccessibleName = null;
			this.ImageLinkMerge2x2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2x2, "ImageLinkMerge2x2");
			this.ImageLinkMerge2x2.BackgroundImage = null;
			this.ImageLinkMerge2x2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2x2.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2x2_stretched_no_features_icon;
			this.ImageLinkMerge2x2.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2x2.Name = "ImageLinkMerge2x2";
			this.ImageLinkMerge2x2.TabStop = true;
			this.ImageLinkMerge2x2.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMerge4x1
			// 
			this.ImageLinkMerge4x1.AccessibleDescription = null;
			this.ImageLinkMerge4x1.AccessibleName = null;
			this.ImageLinkMerge4x1.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge4x1, "ImageLinkMerge4x1");
			this.ImageLinkMerge4x1.BackgroundImage = null;
			this.ImageLinkMerge4x1.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge4x1.Image = global::Matrox.PowerDesk.UI.Properties.Resources._4x1_stretched_no_features_icon;
			this.ImageLinkMerge4x1.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge4x1.Name = "ImageLinkMerge4x1";
			this.ImageLinkMerge4x1.TabStop = true;
			this.ImageLinkMerge4x1.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMerge3
			// 
			this.ImageLinkMerge3.AccessibleDescription = null;
			this.ImageLinkMerge3.AccessibleName = null;
			this.ImageLinkMerge3.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge3, "ImageLinkMerge3");
			this.ImageLinkMerge3.BackgroundImage = null;
			this.ImageLinkMerge3.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge3.Image = global::Matrox.PowerDesk.UI.Properties.Resources._3_stretched_icon;
			this.ImageLinkMerge3.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge3.Name = "ImageLinkMerge3";
			this.ImageLinkMerge3.TabStop = true;
			this.ImageLinkMerge3.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMerge2FeaturesOnFourth
			// 
			this.ImageLinkMerge2FeaturesOnFourth.AccessibleDescription = null;
			this.ImageLinkMerge2FeaturesOnFourth.AccessibleName = null;
			this.ImageLinkMerge2FeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2FeaturesOnFourth, "ImageLinkMerge2FeaturesOnFourth");
			this.ImageLinkMerge2FeaturesOnFourth.BackgroundImage = null;
			this.ImageLinkMerge2FeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2FeaturesOnFourth.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_stretched_HDTV_icon;
			this.ImageLinkMerge2FeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2FeaturesOnFourth.Name = "ImageLinkMerge2FeaturesOnFourth";
			this.ImageLinkMerge2FeaturesOnFourth.TabStop = true;
			this.ImageLinkMerge2FeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMerge2FeaturesOnThird
			// 
			this.ImageLinkMerge2FeaturesOnThird.AccessibleDescription = null;
			this.ImageLinkMerge2FeaturesOnThird.AccessibleName = null;
			this.ImageLinkMerge2FeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2FeaturesOnThird, "ImageLinkMerge2FeaturesOnThird");
			this.ImageLinkMerge2FeaturesOnThird.BackgroundImage = null;
			this.ImageLinkMerge2FeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2FeaturesOnThird.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_stretched_icon;
			this.ImageLinkMerge2FeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2FeaturesOnThird.Name = "ImageLinkMerge2FeaturesOnThird";
			this.ImageLinkMerge2FeaturesOnThird.TabStop = true;
			this.ImageLinkMerge2FeaturesOnThird.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMultiDisplaysFeaturesOnFourth
			// 
			this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleDescription = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleName = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnFourth, "ImageLinkMultiDisplaysFeaturesOnFourth");
			this.ImageLinkMultiDisplaysFeaturesOnFourth.BackgroundImage = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_independent_HDTV_icon;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Name = "ImageLinkMultiDisplaysFeaturesOnFourth";
			this.ImageLinkMultiDisplaysFeaturesOnFourth.TabStop = true;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMultiDisplaysFeaturesOnThird
			// 
			this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleDescription = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleName = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnThird, "ImageLinkMultiDisplaysFeaturesOnThird");
			this.ImageLinkMultiDisplaysFeaturesOnThird.BackgroundImage = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_independent_icon;
			this.ImageLinkMultiDisplaysFeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Name = "ImageLinkMultiDisplaysFeaturesOnThird";
			this.ImageLinkMultiDisplaysFeaturesOnThird.TabStop = true;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkClone
			// 
			this.ImageLinkClone.AccessibleDescription = null;
			this.ImageLinkClone.AccessibleName = null;
			this.ImageLinkClone.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkClone, "ImageLinkClone");
			this.ImageLinkClone.BackgroundImage = null;
			this.ImageLinkClone.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkClone.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_clone_icon;
			this.ImageLinkClone.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkClone.Name = "ImageLinkClone";
			this.ImageLinkClone.TabStop = true;
			this.ImageLinkClone.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMerge2
			// 
			this.ImageLinkMerge2.AccessibleDescription = null;
			this.ImageLinkMerge2.AccessibleName = null;
			this.ImageLinkMerge2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2, "ImageLinkMerge2");
			this.ImageLinkMerge2.BackgroundImage = null;
			this.ImageLinkMerge2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_stretched_icon;
			this.ImageLinkMerge2.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2.Name = "ImageLinkMerge2";
			this.ImageLinkMerge2.TabStop = true;
			this.ImageLinkMerge2.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkMultiDisplays
			// 
			this.ImageLinkMultiDisplays.AccessibleDescription = null;
			this.ImageLinkMultiDisplays.AccessibleName = null;
			this.ImageLinkMultiDisplays.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplays, "ImageLinkMultiDisplays");
			this.ImageLinkMultiDisplays.BackgroundImage = null;
			this.ImageLinkMultiDisplays.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplays.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_independent_icon;
			this.ImageLinkMultiDisplays.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplays.Name = "ImageLinkMultiDisplays";
			this.ImageLinkMultiDisplays.TabStop = true;
			this.ImageLinkMultiDisplays.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkSingleFeatureOnThirdOutput
			// 
			this.ImageLinkSingleFeatureOnThirdOutput.AccessibleDescription = null;
			this.ImageLinkSingleFeatureOnThirdOutput.AccessibleName = null;
			this.ImageLinkSingleFeatureOnThirdOutput.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingleFeatureOnThirdOutput, "ImageLinkSingleFeatureOnThirdOutput");
			this.ImageLinkSingleFeatureOnThirdOutput.BackgroundImage = null;
			this.ImageLinkSingleFeatureOnThirdOutput.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingleFeatureOnThirdOutput.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_HDTV_icon;
			this.ImageLinkSingleFeatureOnThirdOutput.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingleFeatureOnThirdOutput.Name = "ImageLinkSingleFeatureOnThirdOutput";
			this.ImageLinkSingleFeatureOnThirdOutput.TabStop = true;
			this.ImageLinkSingleFeatureOnThirdOutput.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkSingle
			// 
			this.ImageLinkSingle.AccessibleDescription = null;
			this.ImageLinkSingle.AccessibleName = null;
			this.ImageLinkSingle.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingle, "ImageLinkSingle");
			this.ImageLinkSingle.BackgroundImage = null;
			this.ImageLinkSingle.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingle.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_icon;
			this.ImageLinkSingle.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingle.Name = "ImageLinkSingle";
			this.ImageLinkSingle.TabStop = true;
			this.ImageLinkSingle.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// ImageLinkSingleNoFeature
			// 
			this.ImageLinkSingleNoFeature.AccessibleDescription = null;
			this.ImageLinkSingleNoFeature.AccessibleName = null;
			this.ImageLinkSingleNoFeature.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingleNoFeature, "ImageLinkSingleNoFeature");
			this.ImageLinkSingleNoFeature.BackgroundImage = null;
			this.ImageLinkSingleNoFeature.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingleNoFeature.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_icon;
			this.ImageLinkSingleNoFeature.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingleNoFeature.Name = "ImageLinkSingleNoFeature";
			this.ImageLinkSingleNoFeature.TabStop = true;
			this.ImageLinkSingleNoFeature.Click += new System.EventHandler(this.ImageLinkMultiDisplaySettings_Click);
			// 
			// LabelAvailableConfigurations
			// 
			this.LabelAvailableConfigurations.AccessibleDescription = null;
			this.LabelAvailableConfigurations.AccessibleName = null;
			resources.ApplyResources(this.LabelAvailableConfigurations, "LabelAvailableConfigurations");
			this.LabelAvailableConfigurations.Name = "LabelAvailableConfigurations";
			// 
			// RadioButtonThree
			// 
			this.RadioButtonThree.AccessibleDescription = null;
			this.RadioButtonThree.AccessibleName = null;
			resources.ApplyResources(this.RadioButtonThree, "RadioButtonThree");
			this.RadioButtonThree.BackgroundImage = null;
			this.RadioButtonThree.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadioButtonThree.Name = "RadioButtonThree";
			this.RadioButtonThree.TabStop = true;
			this.RadioButtonThree.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// RadioButtonOne
			// 
			this.RadioButtonOne.AccessibleDescription = null;
			this.RadioButtonOne.AccessibleName = null;
			resources.ApplyResources(this.RadioButtonOne, "RadioButtonOne");
			this.RadioButtonOne.BackgroundImage = null;
			this.RadioButtonOne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadioButtonOne.Name = "RadioButtonOne";
			this.RadioButtonOne.TabStop = true;
			this.RadioButtonOne.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// RadioButtonTwo
			// 
			this.RadioButtonTwo.AccessibleDescription = null;
			this.RadioButtonTwo.AccessibleName = null;
			resources.ApplyResources(this.RadioButtonTwo, "RadioButtonTwo");
			this.RadioButtonTwo.BackgroundImage = null;
			this.RadioButtonTwo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadioButtonTwo.Name = "RadioButtonTwo";
			this.RadioButtonTwo.TabStop = true;
			this.RadioButtonTwo.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// GroupBoxNumberOfMonitors
			// 
			this.GroupBoxNumberOfMonitors.AccessibleDescription = null;
			this.GroupBoxNumberOfMonitors.AccessibleName = null;
			resources.ApplyResources(this.GroupBoxNumberOfMonitors, "GroupBoxNumberOfMonitors");
			this.GroupBoxNumberOfMonitors.BackgroundImage = null;
			this.GroupBoxNumberOfMonitors.Controls.Add(this.PanelRadioButtons);
			this.GroupBoxNumberOfMonitors.Controls.Add(this.LabelDisplaysTitle);
			this.GroupBoxNumberOfMonitors.Controls.Add(this.PanelTasks);
			this.GroupBoxNumberOfMonitors.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GroupBoxNumberOfMonitors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupBoxNumberOfMonitors.Name = "GroupBoxNumberOfMonitors";
			this.GroupBoxNumberOfMonitors.TabStop = false;
			// 
			// PanelRadioButtons
			// 
			this.PanelRadioButtons.AccessibleDescription = null;
			this.PanelRadioButtons.AccessibleName = null;
			resources.ApplyResources(this.PanelRadioButtons, "PanelRadioButtons");
			this.PanelRadioButtons.BackgroundImage = null;
			this.PanelRadioButtons.Controls.Add(this.RadioButtonFour);
			this.PanelRadioButtons.Controls.Add(this.RadioButtonThree);
			this.PanelRadioButtons.Controls.Add(this.RadioButtonTwo);
			this.PanelRadioButtons.Controls.Add(this.RadioButtonOne);
			this.PanelRadioButtons.Font = null;
			this.PanelRadioButtons.Name = "PanelRadioButtons";
			this.PanelRadioButtons.TabStop = true;
			// 
			// RadioButtonFour
			// 
			this.RadioButtonFour.AccessibleDescription = null;
			this.RadioButtonFour.AccessibleName = null;
			resources.ApplyResources(this.RadioButtonFour, "RadioButtonFour");
			this.RadioButtonFour.BackgroundImage = null;
			this.RadioButtonFour.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadioButtonFour.Name = "RadioButtonFour";
			this.RadioButtonFour.TabStop = true;
			this.RadioButtonFour.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// LabelDisplaysTitle
			// 
			this.LabelDisplaysTitle.AccessibleDescription = null;
			this.LabelDisplaysTitle.AccessibleName = null;
			resources.ApplyResources(this.LabelDisplaysTitle, "LabelDisplaysTitle");
			this.LabelDisplaysTitle.BackColor = System.Drawing.Color.Transparent;
			this.LabelDisplaysTitle.Font = null;
			this.LabelDisplaysTitle.Name = "LabelDisplaysTitle";
			// 
			// LabelCurrentSelectionTitle
			// 
			this.LabelCurrentSelectionTitle.AccessibleDescription = null;
			this.LabelCurrentSelectionTitle.AccessibleName = null;
			resources.ApplyResources(this.LabelCurrentSelectionTitle, "LabelCurrentSelectionTitle");
			this.LabelCurrentSelectionTitle.Name = "LabelCurrentSelectionTitle";
			// 
			// LabelCurrentSelection
			// 
			this.LabelCurrentSelection.AccessibleDescription = null;
			this.LabelCurrentSelection.AccessibleName = null;
			resources.ApplyResources(this.LabelCurrentSelection, "LabelCurrentSelection");
			this.LabelCurrentSelection.Name = "LabelCurrentSelection";
			// 
			// PictureBoxCurrentSelection
			// 
			this.PictureBoxCurrentSelection.AccessibleDescription = null;
			this.PictureBoxCurrentSelection.AccessibleName = null;
			resources.ApplyResources(this.PictureBoxCurrentSelection, "PictureBoxCurrentSelection");
			this.PictureBoxCurrentSelection.BackgroundImage = null;
			this.PictureBoxCurrentSelection.Font = null;
			this.PictureBoxCurrentSelection.ImageLocation = null;
			this.PictureBoxCurrentSelection.Name = "PictureBoxCurrentSelection";
			this.PictureBoxCurrentSelection.TabStop = false;
			// 
			// PanelAvailableAdvancedOptions
			// 
			this.PanelAvailableAdvancedOptions.AccessibleDescription = null;
			this.PanelAvailableAdvancedOptions.AccessibleName = null;
			resources.ApplyResources(this.PanelAvailableAdvancedOptions, "PanelAvailableAdvancedOptions");
			this.PanelAvailableAdvancedOptions.BackColor = System.Drawing.Color.Transparent;
			this.PanelAvailableAdvancedOptions.BackgroundImage = null;
			this.PanelAvailableAdvancedOptions.Controls.Add(this.ImageLinkSetupWizard);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.PanelHotkeysTopMargin);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.ImageLinkHotkeys);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.PanelSetMergeOutputsLayoutTopMargin);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.ImageLinkSetMergeOutputsLayout);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.PanelDisplayPropertiesTopMargin);
			this.PanelAvailableAdvancedOptions.Controls.Add(this.ImageLinkDisplayProperties);
			this.PanelAvailableAdvancedOptions.Font = null;
			this.PanelAvailableAdvancedOptions.Name = "PanelAvailableAdvancedOptions";
			// 
			// ImageLinkSetupWizard
			// 
			this.ImageLinkSetupWizard.AccessibleDescription = null;
			this.ImageLinkSetupWizard.AccessibleName = null;
			this.ImageLinkSetupWizard.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSetupWizard, "ImageLinkSetupWizard");
			this.ImageLinkSetupWizard.BackgroundImage = null;
			this.ImageLinkSetupWizard.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSetupWizard.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkSetupWizard.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSetupWizard.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkSetupWizard.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSetupWizard.Name = "ImageLinkSetupWizard";
			this.ImageLinkSetupWizard.TabStop = true;
			this.ImageLinkSetupWizard.Click += new System.EventHandler(this.ImageLinkSetupWizard_Click);
			// 
			// PanelHotkeysTopMargin
			// 
			this.PanelHotkeysTopMargin.AccessibleDescription = null;
			this.PanelHotkeysTopMargin.AccessibleName = null;
			resources.ApplyResources(this.PanelHotkeysTopMargin, "PanelHotkeysTopMargin");
			this.PanelHotkeysTopMargin.BackgroundImage = null;
			this.PanelHotkeysTopMargin.Font = null;
			this.PanelHotkeysTopMargin.Name = "PanelHotkeysTopMargin";
			// 
			// ImageLinkHotkeys
			// 
			this.ImageLinkHotkeys.AccessibleDescription = null;
			this.ImageLinkHotkeys.AccessibleName = null;
			this.ImageLinkHotkeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkHotkeys, "ImageLinkHotkeys");
			this.ImageLinkHotkeys.BackgroundImage = null;
			this.ImageLinkHotkeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotkeys.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkHotkeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotkeys.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkHotkeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotkeys.Name = "ImageLinkHotkeys";
			this.ImageLinkHotkeys.TabStop = true;
			this.ImageLinkHotkeys.Click += new System.EventHandler(this.ImageLinkHotkeys_Click);
			// 
			// PanelSetMergeOutputsLayoutTopMargin
			// 
			this.PanelSetMergeOutputsLayoutTopMargin.AccessibleDescription = null;
			this.PanelSetMergeOutputsLayoutTopMargin.AccessibleName = null;
			resources.ApplyResources(this.PanelSetMergeOutputsLayoutTopMargin, "PanelSetMergeOutputsLayoutTopMargin");
			this.PanelSetMergeOutputsLayoutTopMargin.BackgroundImage = null;
			this.PanelSetMergeOutputsLayoutTopMargin.Font = null;
			this.PanelSetMergeOutputsLayoutTopMargin.Name = "PanelSetMergeOutputsLayoutTopMargin";
			// 
			// ImageLinkSetMergeOutputsLayout
			// 
			this.ImageLinkSetMergeOutputsLayout.AccessibleDescription = null;
			this.ImageLinkSetMergeOutputsLayout.AccessibleName = null;
			this.ImageLinkSetMergeOutputsLayout.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSetMergeOutputsLayout, "ImageLinkSetMergeOutputsLayout");
			this.ImageLinkSetMergeOutputsLayout.BackgroundImage = null;
			this.ImageLinkSetMergeOutputsLayout.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSetMergeOutputsLayout.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkSetMergeOutputsLayout.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSetMergeOutputsLayout.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkSetMergeOutputsLayout.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSetMergeOutputsLayout.Name = "ImageLinkSetMergeOutputsLayout";
			this.ImageLinkSetMergeOutputsLayout.TabStop = true;
			this.ImageLinkSetMergeOutputsLayout.Click += new System.EventHandler(this.ImageLinkSetMergeOutputsLayout_Click);
			// 
			// PanelDisplayPropertiesTopMargin
			// 
			this.PanelDisplayPropertiesTopMargin.AccessibleDescription = null;
			this.PanelDisplayPropertiesTopMargin.AccessibleName = null;
			resources.ApplyResources(this.PanelDisplayPropertiesTopMargin, "PanelDisplayPropertiesTopMargin");
			this.PanelDisplayPropertiesTopMargin.BackgroundImage = null;
			this.PanelDisplayPropertiesTopMargin.Font = null;
			this.PanelDisplayPropertiesTopMargin.Name = "PanelDisplayPropertiesTopMargin";
			// 
			// ImageLinkDisplayProperties
			// 
			this.ImageLinkDisplayProperties.AccessibleDescription = null;
			this.ImageLinkDisplayProperties.AccessibleName = null;
			this.ImageLinkDisplayProperties.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkDisplayProperties, "ImageLinkDisplayProperties");
			this.ImageLinkDisplayProperties.BackgroundImage = null;
			this.ImageLinkDisplayProperties.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisplayProperties.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkDisplayProperties.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Name = "ImageLinkDisplayProperties";
			this.ImageLinkDisplayProperties.TabStop = true;
			this.ImageLinkDisplayProperties.Click += new System.EventHandler(this.ImageLinkDisplayProperties_Click);
			// 
			// ImageLinkHelp
			// 
			this.ImageLinkHelp.AccessibleDescription = null;
			this.ImageLinkHelp.AccessibleName = null;
			this.ImageLinkHelp.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkHelp, "ImageLinkHelp");
			this.ImageLinkHelp.BackgroundImage = null;
			this.ImageLinkHelp.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.Help_hot;
			this.ImageLinkHelp.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHelp.Image = global::Matrox.PowerDesk.UI.Properties.Resources.Help;
			this.ImageLinkHelp.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHelp.Name = "ImageLinkHelp";
			this.ImageLinkHelp.Click += new System.EventHandler(this.ImageLinkHelp_Click);
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.AccessibleDescription = null;
			this.ImageLinkBack.AccessibleName = null;
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
			this.ImageLinkBack.BackgroundImage = null;
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// PanelMultiDisplaySettings
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			this.BackgroundImage = null;
			this.Controls.Add(this.PanelAvailableAdvancedOptions);
			this.Controls.Add(this.PictureBoxCurrentSelection);
			this.Controls.Add(this.LabelCurrentSelection);
			this.Controls.Add(this.LabelCurrentSelectionTitle);
			this.Controls.Add(this.ImageLinkHelp);
			this.Controls.Add(this.GroupBoxNumberOfMonitors);
			this.Controls.Add(this.LabelAvailableConfigurations);
			this.Controls.Add(this.ImageLinkBack);
			this.Font = null;
			this.Name = "PanelMultiDisplaySettings";
			this.VisibleChanged += new System.EventHandler(this.PanelMultiDisplaySettings_VisibleChanged);
			this.PanelTasks.ResumeLayout(false);
			this.GroupBoxNumberOfMonitors.ResumeLayout(false);
			this.PanelRadioButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxCurrentSelection)).EndInit();
			this.PanelAvailableAdvancedOptions.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region IPowerDeskPage interface implementation
		string IPowerDeskPage.TitleText
		{
			// Looked up on each read. Validate also formats it into its failure message.
			get{return StaticManagers.StringManager.GetString("PanelTitle.MultiDisplaySetup");}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get 
			{
				// Only the first read touches the resource; later reads return the same Image
				// instance.
				if(mDefaultImage == null)
					mDefaultImage = Resources.Desktop_Use;

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			// Looked up from the string manager on every read rather than cached.
			get{return StaticManagers.StringManager.GetString("PanelMultiDisplay.Description.Default");}
		}
		
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// Attaches both handlers at most once. A missing source is skipped, yet the flag is
			// still set, so a later source is not picked up until the handlers are unregistered.
			if(!mEventsRegistred)
			{
				if(mCloneDH != null)
					mCloneDH.CloneChanged += new FeatureChangeHandler(CloneChanged);
				if(mAdapterSettings != null)
					mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler(AdapterSettingsChanged);

				mEventsRegistred = true;
			}
		}

		/// <summary>
		/// Removal works with new delegate instances because delegates compare equal when target
		/// and method match.
		/// </summary>
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if(mEventsRegistred)
			{
				// Checks the same fields as registration, so it detaches from the objects the
				// handlers were attached to unless those fields were replaced first; InitialDevice
				// unregisters before replacing them.
				if(mCloneDH != null)
					mCloneDH.CloneChanged -= new FeatureChangeHandler(CloneChanged);	
				if(mAdapterSettings != null)
					mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler(AdapterSettingsChanged);	

				mEventsRegistred = false;
			}
		}
		#endregion

		#region IPageDeviceSpecific interface implementation
		/// <summary>
		/// IPowerDeskCompatibleAdapter
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			// Returns the wrapped adapter built in the setter, not the object passed in, and null
			// before the first set.
			get { return mAdapter; }
			set
			{
				// The as-cast turns a value that is not an IAdapter into null instead of throwing.
				IAdapter device = value as IAdapter;

				// A null or incompatible device is rejected before any field changes, so the page
				// keeps its prior state.
				if(!PowerDeskCompatibleAdapter.IsCompatible(device))
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				// Previous adapter and safe display are captured before the fields are
				// overwritten, so the change test below can compare old and new.
				IAdapter oldDevice = mAdapter;
				IPowerDeskCompatibleDisplay oldSafeDisplay = null;
				// With no earlier adapter the old safe display stays null, so the comparison below
				// is made against null.
				if (mAdapter != null)
					oldSafeDisplay = mSafeDisplay;

				// check if everything is the same
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(device);
				// Taken from the new wrapper, so the change test sees the safe display as it is
				// now.
				mSafeDisplay = mAdapter.SafeDisplay;
				// Decides whether the heavy rebuild below runs or only the control sync.
				Boolean change = false;

				// Rebuilding the converters and re-registering events happens only when the
				// adapter or its safe display changed. Refresh re-assigns the same device and so
				// only re-syncs the controls.
				if (!mAdapter.Equals(oldDevice) || !mSafeDisplay.Equals(oldSafeDisplay))
					change = true;

				// Order matters: handlers come off the old objects before the fields are replaced,
				// then go onto the new ones, and images and Tags are rebuilt last because they
				// read mAdapter.
				if (change)
				{
					// first clean up on change
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					// mCloneDH is assigned only when clone is supported and cleared otherwise, so
					// events are registered only on the current adapter's instance.
					mCloneSupported = Clone.IsSupported(mAdapter);
					if(mCloneSupported)
						mCloneDH = CloneDualHeadSingleton.GetInstance(mAdapter);
					else
						mCloneDH = null;

					// Replaced before registration, so AdapterSettingsChanged is hooked on the
					// object for the current adapter.
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

					// Tied to the adapter, so it is rebuilt with it; the help link visibility and
					// help click both use it.
					mHelpTopicLauncher = new HelpTopicLauncher(mAdapter);

					// A fresh converter means the radio button and link filtering below read the
					// new adapter's current and supported modes.
					mDesktopUsageModeConverter = new DesktopUsageModeConverter(mAdapter, true);

					((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

					// Calls TopLevelControl as FormControlPanel, so the page must already be
					// hosted in the control panel form when a device is set.
					UpdateImagesAndDescriptions();					
				}

				// When hidden, syncing is left to VisibleChanged, which runs the same two steps.
				if (Visible)
				{	
					// The radio button is set from the current mode first, so the link filtering
					// that follows uses that mode's monitor count.
					InitRadioButtons();
					// Runs on both changed and unchanged devices, so a Refresh on a visible page
					// re-syncs every control.
					UpdateAllControls();
				}
			}
		}

		/// <summary>
		/// Re-assigns the current wrapped device through the setter. A changed safe display
		/// triggers a rebuild, and a visible page is re-synced either way. Before any device is set
		/// it does nothing.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
			// Reads the wrapped adapter that the setter stored.
			IDevice device = ((IPageDeviceSpecific)this).InitialDevice;
			if(device != null)
				((IPageDeviceSpecific)this).InitialDevice = device;
		}

		/// <summary>
		/// Collects why the page cannot be shown. Returns false with a formatted title line plus
		/// one reason line, or true with details left empty.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool valid = true;
			bool deviceValid = true;
			bool panelShouldBeDisplayed = true;
			// Starts empty so a valid page reports no details at all.
			details = "";

			// Assumes InitialDevice has been set; mAdapter is null until then.
			if (!mAdapter.Valid)
				valid = deviceValid = false;

			// Support is checked only on a valid adapter, so an invalid device reports just the
			// device message.
			if(mAdapter.Valid)
				if(!PanelShouldBeDisplayed(mAdapter))
					valid = panelShouldBeDisplayed = false;

			// Example: an invalid adapter gives the formatted title line, then a newline and the
			// device-invalid text; a valid adapter without the setting gives the title line and
			// the nothing-available text.
			if(!valid)
			{
				string msgDetail = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(msgDetail, ((IPowerDeskPage)this).TitleText);
			}

			// Each reason is appended on its own line after the title line.
			if(!deviceValid)
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");

			// Only reachable when the adapter was valid, because the support check is skipped
			// otherwise.
			if(!panelShouldBeDisplayed)
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");

			// The flag alone decides the result; details only explain it.
			return valid;
		}

		/// <summary>
		/// Also used before the page exists to decide whether to offer it. The page is shown only
		/// when the desktop usage mode setting is both supported and adjustable; any exception is
		/// logged and counts as not shown.
		/// </summary>
		static public bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			bool display = false;
			try
			{
				if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					IPowerDeskCompatibleAdapter device = PowerDeskCompatibleAdapter.FromAdapter(adapter);
					IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter(device);
					// Both must hold, so a setting that is supported but not adjustable still
					// hides the page.
					display = (settings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DisplaySetup) && 
							   settings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DisplaySetup));
				}
			}
			catch(Exception e)
			{
				// The exception is swallowed after logging, and display keeps its last value,
				// which is false unless the assignment above completed.
				Log.WriteException(e);
			}

			return display;
		}
		#endregion

		/// <summary>
		/// Each time the page becomes visible the radio button is reset from the converter's mode
		/// before the lists are rebuilt. Hiding does nothing here.
		/// </summary>
		private void PanelMultiDisplaySettings_VisibleChanged(object sender, System.EventArgs e)
		{
			if(Visible)
			{
				InitRadioButtons();
				UpdateAllControls();
			}
		}

		/// <summary>
		/// Switches to the radio button for the monitor count used by the current mode. A mode not
		/// listed here leaves the previous choice in place.
		/// </summary>
		private void InitRadioButtons()
		{
			// Reads the converter's mode at call time, so it reflects changes made elsewhere since
			// the last visit.
			switch(mDesktopUsageModeConverter.CurrentDesktopUsageMode)
			{
				case DesktopUsageMode.SingleNoFeature:
					RadioButtonOne.Checked = true;
					break;
				case DesktopUsageMode.SingleFeatureOnSecond:
				case DesktopUsageMode.SingleFeatureOnThird:
				case DesktopUsageMode.MultiDisplay:
				case DesktopUsageMode.Merge2: 
				case DesktopUsageMode.Clone:
					RadioButtonTwo.Checked = true;
					break;
				case DesktopUsageMode.MultiDisplayFeatureOnThird:
				case DesktopUsageMode.MultiDisplayFeatureOnFourth:
				case DesktopUsageMode.Merge2FeatureOnThird:
				case DesktopUsageMode.Merge2FeatureOnFourth:
				case DesktopUsageMode.Merge3:
					RadioButtonThree.Checked = true;
					break;		
				case DesktopUsageMode.Merge4x1:
				case DesktopUsageMode.Merge2x2:
					RadioButtonFour.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Runs on each device change. It reloads images and captions, registers every control with
		/// the host form's description manager, and rebuilds the link and radio Tags that every
		/// update method reads.
		/// </summary>
		private void UpdateImagesAndDescriptions()
		{			
			// Resource manager over this control's own resources, used for the default link
			// captions before any override.
			ResourceManager res = new ResourceManager(typeof(PanelMultiDisplaySettings));
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();

			// The attached monitor types pick the image variants. TV replaces several splash and
			// icon images, HDTV fills the third/fourth output ones, and no-feature boards then
			// override the Merge2 and MultiDisplay ones; the order decides which one wins.
			bool tvAttached = mAdapter.IsMonitorTypeAttached(MonitorType.TV);
			bool hdtvAttached = mAdapter.IsMonitorTypeAttached(MonitorType.HDTV);
			// A UIStyle.Medical adapter is what this page treats as a board without features.
			bool boardIsNoFeature = (mAdapter.UIStyle == UIStyle.Medical);

			// The three descriptions declared first are the ones the no-feature block can replace;
			// each string is overwritten below before use.
			string descSingleNoFeature = string.Empty;
			string descMerge2 = string.Empty;
			string descMultiDisplay = string.Empty;

			string descSingle = string.Empty;
			string descClone = string.Empty;
			string descMerge2FeaturesOnThird = string.Empty;
			string descMerge2FeaturesOnFourth = string.Empty;
			string descMultiDisplayFeaturesOnThird = string.Empty;
			string descMultiDisplayFeaturesOnFourth = string.Empty;
			string descMerge3 = string.Empty;
			string descMerge4x1 = string.Empty;
			string descMerge2x2 = string.Empty;

			#region Images init to non localised content

			// Defaults come first so that every call starts from the plain set, then later blocks
			// replace entries conditionally.
			mSingleNoFeatureSplash = Resources._1_splash;
			mSingleFeaturesOnSecondSplash = Resources._1_1_splash;
			mCloneSplash = Resources._1_1_clone_splash;
			mMerge2Splash = Resources._2_stretched_splash;
			mMerge2FeaturesOnThirdSplash = Resources._2_1_stretched_splash;

			mMultiDisplaySplash = Resources._2_independent_splash;
			mMultiDisplayFeaturesOnThirdSplash = Resources._2_1_independent_splash;
			mMerge3Splash = Resources._3_stretched_splash;
			mMerge4x1Splash = Resources._4x1_stretched_no_features_splash;
			mMerge2x2Splash = Resources._2x2_stretched_no_features_splash;

			mSingleNoFeatureIcon = Resources._1_icon;
			mSingleFeaturesOnSecondIcon = Resources._1_1_icon;
			mCloneIcon = Resources._1_1_clone_icon;
			mMerge2Icon = Resources._2_stretched_icon;
			mMerge2FeaturesOnThirdIcon = Resources._2_1_stretched_icon;
			mMultiDisplayIcon = Resources._2_independent_icon;
			mMultiDisplayFeaturesOnThirdIcon = Resources._2_1_independent_icon;
			mMerge3Icon = Resources._3_stretched_icon;
			mMerge4x1Icon = Resources._4x1_stretched_no_features_icon;
			mMerge2x2Icon = Resources._2x2_stretched_no_features_icon;

			#endregion //Images init to non localised content
			
			// Image Links & Description text here

			#region Get the captions and descriptions from resources (mostly localised content)

			ImageLinkSingleNoFeature.Text = res.GetString("ImageLinkSingleNoFeature.Text");
			ImageLinkSingle.Text = res.GetString("ImageLinkSingle.Text");
			ImageLinkMerge2.Text = res.GetString("ImageLinkMerge2.Text");
			ImageLinkMultiDisplays.Text = res.GetString("ImageLinkMultiDisplays.Text");
			ImageLinkMerge2FeaturesOnThird.Text = res.GetString("ImageLinkMerge2FeaturesOnThird.Text");
			ImageLinkMultiDisplaysFeaturesOnThird.Text = res.GetString("ImageLinkMultiDisplaysFeaturesOnThird.Text");
			ImageLinkMerge3.Text = res.GetString("ImageLinkMerge3.Text");
			
			// Only the seven captions set just above are reset from resources on each call; the
			// other links keep the captions applied in InitializeComponent.
			descSingleNoFeature = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.SingleNoFeature");
			descMerge2 = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2");
			descMultiDisplay = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplay");

			// TV variants replace the second-output, clone, Merge2 and MultiDisplay images, but
			// none of the captions.
			if(tvAttached)
			{
				mSingleFeaturesOnSecondSplash = Resources._1_1_TV_splash;
				mCloneSplash = Resources._1_1_clone_TV_splash;
				mMerge2Splash = Resources._2_stretched_TV_splash;
				mMerge2FeaturesOnThirdSplash = Resources._2_1_stretched_TV_splash;
				mMultiDisplaySplash = Resources._2_independent_TV_splash;
				mMultiDisplayFeaturesOnThirdSplash = Resources._2_1_independent_TV_splash;

				mSingleFeaturesOnSecondIcon = Resources._1_1_TV_icon;
				mCloneIcon = Resources._1_1_clone_TV_icon;
				mMerge2Icon = Resources._2_stretched_TV_icon;
				mMerge2FeaturesOnThirdIcon = Resources._2_1_stretched_TV_icon;
				mMultiDisplayIcon = Resources._2_independent_TV_icon;
				mMultiDisplayFeaturesOnThirdIcon = Resources._2_1_independent_TV_icon;
			}

			// HDTV images fill the feature-on-third and feature-on-fourth entries, which have no
			// defaults above.
			if(hdtvAttached)
			{
				mSingleFeaturesOnThirdSplash = Resources._1_1_HDTV_splash;
				mMerge2FeaturesOnFourthSplash = Resources._2_1_stretched_HDTV_splash;
				mMultiDisplayFeaturesOnFourthSplash = Resources._2_1_independent_HDTV_splash;
				mSingleFeaturesOnThirdIcon = Resources._1_1_HDTV_icon;
				mMerge2FeaturesOnFourthIcon = Resources._2_1_stretched_HDTV_icon;
				mMultiDisplayFeaturesOnFourthIcon = Resources._2_1_independent_HDTV_icon;

				// The TV-specific captions apply only when both a TV and an HDTV are attached.
				if (tvAttached)
				{
					ImageLinkSingle.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Single");
					ImageLinkMerge2FeaturesOnThird.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Merge2");
					ImageLinkMultiDisplaysFeaturesOnThird.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.APVeMode.TV.Independent2");
				}
			}

			// Runs after the TV block, so with a TV attached and a Medical-style board the Merge2
			// and MultiDisplay images end up as the no-feature ones.
			if (boardIsNoFeature)
			{
				mMerge2Splash = Resources._2_stretched_nf_splash;
				mMultiDisplaySplash = Resources._2_independent_nf_splash;
				mMerge2Icon = Resources._2_stretched_nf_icon;
				mMultiDisplayIcon = Resources._2_independent_nf_icon;
				ImageLinkSingleNoFeature.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Single");
				ImageLinkMerge2.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Merge2");
				ImageLinkMultiDisplays.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.MedicalMode.Independent2");

				descSingleNoFeature = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.Single");
				descMerge2 = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.Merge2");
				descMultiDisplay = StaticManagers.StringManager.GetString("PanelMultiDisplaySettingsMed.Description.MultiDisplay");
			}

			// Evaluated against the current adapter in the three-screen setup. When neither
			// feature is supported, the no-features image and caption replace the defaults.
			if(!FeaturesSupportedInMerge3)
			{
				mMerge3Splash = Resources._3_stretched_no_features_splash;
				mMerge3Icon = Resources._3_stretched_no_features_icon;
				ImageLinkMerge3.Text = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Mode.Merge3NoFeatures");
			}

			// These descriptions have no variants and are read unconditionally after all
			// overrides.
			descSingle = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Single");
			descClone = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Clone");
			descMerge2FeaturesOnThird = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2FeaturesOnThird");
			descMerge2FeaturesOnFourth = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2FeaturesOnFourth");
			descMultiDisplayFeaturesOnThird = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplayFeaturesOnThird");
			descMultiDisplayFeaturesOnFourth = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MultiDisplayFeaturesOnFourth");
			descMerge3 = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge3");
			descMerge4x1 = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge4x1");
			descMerge2x2 = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.Merge2x2");

			// Descriptions for the four monitor-count radio buttons.
			string descOneMonitor = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.OneMonitor");
			string descTwoMonitors = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.TwoMonitors");
			string descThreeMonitors = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.ThreeMonitors");
			string descFourMonitors = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.FourMonitors");
		
			string descBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			string descDisplayProperties = StaticManagers.StringManager.GetString("ControlPanel.Description.DisplayProperties");
			string descSetupWizard = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.SetupWizard");
			string descMergeLayout = StaticManagers.StringManager.GetString("PanelMultiDisplaySettings.Description.MergeLayout");
			string descHotkeys = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");
			string descHelp = StaticManagers.StringManager.GetString("ControlPanel.Description.Help");
		
			#endregion //Get the captions and descriptions from resources (mostly localised content)

			#region Images Init for localised content

			// Requires this control to sit inside a FormControlPanel; otherwise the cast throws.
			FormControlPanel ctlPanel = (FormControlPanel)this.TopLevelControl;

			// The manager belongs to the host form, so registrations made here are shared with it.
			mDescManager = ctlPanel.ControlDescriptionManager;
		
			// Both single-with-feature links use descSingle, so they show the same text with
			// different splashes.
			mDescManager.AddControl(ImageLinkSingle, descSingle, mSingleFeaturesOnSecondSplash);
			mDescManager.AddControl(ImageLinkSingleFeatureOnThirdOutput, descSingle, mSingleFeaturesOnThirdSplash);
			mDescManager.AddControl(ImageLinkSingleNoFeature, descSingleNoFeature, mSingleNoFeatureSplash);
			mDescManager.AddControl(ImageLinkClone, descClone, mCloneSplash);
			mDescManager.AddControl(ImageLinkMerge2, descMerge2, mMerge2Splash);
			mDescManager.AddControl(ImageLinkMerge2FeaturesOnThird, descMerge2FeaturesOnThird, mMerge2FeaturesOnThirdSplash);
			mDescManager.AddControl(ImageLinkMerge2FeaturesOnFourth, descMerge2FeaturesOnFourth, mMerge2FeaturesOnFourthSplash);
			mDescManager.AddControl(ImageLinkMultiDisplays, descMultiDisplay, mMultiDisplaySplash);	
			mDescManager.AddControl(ImageLinkMultiDisplaysFeaturesOnThird, descMultiDisplayFeaturesOnThird, mMultiDisplayFeaturesOnThirdSplash);	
			mDescManager.AddControl(ImageLinkMultiDisplaysFeaturesOnFourth, descMultiDisplayFeaturesOnFourth, mMultiDisplayFeaturesOnFourthSplash);
			mDescManager.AddControl(ImageLinkMerge3, descMerge3, mMerge3Splash);	
			mDescManager.AddControl(ImageLinkMerge4x1, descMerge4x1, mMerge4x1Splash);
			mDescManager.AddControl(ImageLinkMerge2x2, descMerge2x2, mMerge2x2Splash);

			// Radio buttons are registered with text only, no splash.
			mDescManager.AddControl(RadioButtonOne, descOneMonitor);
			mDescManager.AddControl(RadioButtonTwo, descTwoMonitors);
			mDescManager.AddControl(RadioButtonThree, descThreeMonitors);
			mDescManager.AddControl(RadioButtonFour, descFourMonitors);
		
			// Navigation and side links are registered with text only.
			mDescManager.AddControl(ImageLinkBack, descBack);
			mDescManager.AddControl(ImageLinkDisplayProperties, descDisplayProperties);
			mDescManager.AddControl(ImageLinkSetMergeOutputsLayout, descMergeLayout);
			mDescManager.AddControl(ImageLinkHotkeys, descHotkeys);
			mDescManager.AddControl(ImageLinkSetupWizard, descSetupWizard);
			mDescManager.AddControl(ImageLinkHelp, descHelp);

			// Empty placeholders are registered so UpdateSelectionControls can later update these
			// entries with the current mode's text and splash.
			mDescManager.AddControl(PictureBoxCurrentSelection, "");
			mDescManager.AddControl(LabelCurrentSelection, "");

			// The Tag carries the mode and monitor count that the click handler and the filtering
			// loops rely on. Links without a DesktopModeData tag are ignored everywhere.
			ImageLinkSingle.Tag = new DesktopModeData(DesktopUsageMode.SingleFeatureOnSecond, 2, mSingleFeaturesOnSecondSplash, mSingleFeaturesOnSecondIcon, descSingle);
			ImageLinkSingle.Image = mSingleFeaturesOnSecondIcon;
			// SingleFeatureOnThird counts as two monitors like SingleFeatureOnSecond, which
			// matches the Two case in InitRadioButtons.
			ImageLinkSingleFeatureOnThirdOutput.Tag = new DesktopModeData(DesktopUsageMode.SingleFeatureOnThird, 2, mSingleFeaturesOnThirdSplash, mSingleFeaturesOnThirdIcon, descSingle);
			ImageLinkSingleFeatureOnThirdOutput.Image = mSingleFeaturesOnThirdIcon;
			ImageLinkSingleNoFeature.Tag = new DesktopModeData(DesktopUsageMode.SingleNoFeature, 1, mSingleNoFeatureSplash, mSingleNoFeatureIcon, descSingleNoFeature);
			ImageLinkSingleNoFeature.Image = mSingleNoFeatureIcon;
			ImageLinkClone.Tag = new DesktopModeData(DesktopUsageMode.Clone, 2, mCloneSplash, mCloneIcon, descClone);
			ImageLinkClone.Image = mCloneIcon;
			ImageLinkMultiDisplays.Tag = new DesktopModeData(DesktopUsageMode.MultiDisplay, 2, mMultiDisplaySplash, mMultiDisplayIcon, descMultiDisplay);
			ImageLinkMultiDisplays.Image = mMultiDisplayIcon;
			// Modes with features on a third or fourth output count three monitors, so they appear
			// under RadioButtonThree, as InitRadioButtons expects.
			ImageLinkMultiDisplaysFeaturesOnThird.Tag = new DesktopModeData(DesktopUsageMode.MultiDisplayFeatureOnThird, 3, mMultiDisplayFeaturesOnThirdSplash, mMultiDisplayFeaturesOnThirdIcon, descMultiDisplayFeaturesOnThird);
			ImageLinkMultiDisplaysFeaturesOnThird.Image = mMultiDisplayFeaturesOnThirdIcon;
			ImageLinkMultiDisplaysFeaturesOnFourth.Tag = new DesktopModeData(DesktopUsageMode.MultiDisplayFeatureOnFourth, 3, mMultiDisplayFeaturesOnFourthSplash, mMultiDisplayFeaturesOnFourthIcon, descMultiDisplayFeaturesOnFourth);
			ImageLinkMultiDisplaysFeaturesOnFourth.Image = mMultiDisplayFeaturesOnFourthIcon;
			ImageLinkMerge2.Tag = new DesktopModeData(DesktopUsageMode.Merge2, 2, mMerge2Splash, mMerge2Icon, descMerge2);
			ImageLinkMerge2.Image = mMerge2Icon;
			ImageLinkMerge2FeaturesOnThird.Tag = new DesktopModeData(DesktopUsageMode.Merge2FeatureOnThird, 3, mMerge2FeaturesOnThirdSplash, mMerge2FeaturesOnThirdIcon, descMerge2FeaturesOnThird);
			ImageLinkMerge2FeaturesOnThird.Image = mMerge2FeaturesOnThirdIcon;
			ImageLinkMerge2FeaturesOnFourth.Tag = new DesktopModeData(DesktopUsageMode.Merge2FeatureOnFourth, 3, mMerge2FeaturesOnFourthSplash, mMerge2FeaturesOnFourthIcon, descMerge2FeaturesOnFourth);
			ImageLinkMerge2FeaturesOnFourth.Image = mMerge2FeaturesOnFourthIcon;
			ImageLinkMerge3.Tag = new DesktopModeData(DesktopUsageMode.Merge3, 3, mMerge3Splash, mMerge3Icon, descMerge3);
			ImageLinkMerge3.Image = mMerge3Icon;
			// Merge4x1 and Merge2x2 are the only modes counted as four monitors.
			ImageLinkMerge4x1.Tag = new DesktopModeData(DesktopUsageMode.Merge4x1, 4, mMerge4x1Splash, mMerge4x1Icon, descMerge4x1);
			ImageLinkMerge4x1.Image = mMerge4x1Icon;
			ImageLinkMerge2x2.Tag = new DesktopModeData(DesktopUsageMode.Merge2x2, 4, mMerge2x2Splash, mMerge2x2Icon, descMerge2x2);
			ImageLinkMerge2x2.Image = mMerge2x2Icon;
			// Radio Tags are the monitor counts, used both for filtering and for the nearest-count
			// search.
			RadioButtonOne.Tag = 1;
			// Integer Tags 1 to 4 match the numberOfMonitorsUsed values in the link Tags.
			RadioButtonTwo.Tag = 2;
			RadioButtonThree.Tag = 3;
			RadioButtonFour.Tag = 4;

			#endregion //Images Init for localised content
		}
		
		/// <summary>
		/// Selection first, then visibility. UpdateSelectionControls fills the current-selection
		/// picture and label, and UpdateControlsVisibility then sets every link's Visible and the
		/// side links.
		/// </summary>
		private void UpdateAllControls()
		{
			UpdateSelectionControls();
			UpdateControlsVisibility();
		}

		private void UpdateSelectionControls()
		{
			// Guards RadioButton_CheckedChanged while controls are rewritten. The flag is cleared
			// without try/finally, so an exception in this loop leaves later radio changes
			// ignored.
			mInternalUpdate = true;
			// Read once so every link is compared with the same mode during the loop.
			DesktopUsageMode currentMode = mDesktopUsageModeConverter.CurrentDesktopUsageMode;

			foreach(Control ctrl in PanelTasks.Controls)
			{
				if(ctrl is ImageLink && ctrl.Tag is DesktopModeData)
				{
					DesktopModeData info = (DesktopModeData)ctrl.Tag;

					// If no link's mode matches, the picture and label keep whatever they showed
					// before. Non-matching links are re-enabled in the else branch.
					if(info.mode == currentMode )
					{
						// The active mode is shown in the current-selection picture and label
						// rather than as a link. UpdateControlsVisibility later sets link
						// visibility again and also keeps the current mode hidden.
						ctrl.Visible = false;
						PictureBoxCurrentSelection.Image = info.iconImage;
						LabelCurrentSelection.Text = ctrl.Text;
						mDescManager.UpdateControl(PictureBoxCurrentSelection, info.descriptionText, info.splashImage);
						mDescManager.UpdateControl(LabelCurrentSelection, info.descriptionText, info.splashImage);
					}
					else
						ctrl.Enabled = true;
				}
			}

			// Cleared so user clicks on radio buttons refresh the links again.
			mInternalUpdate = false;
		}

		private void UpdateControlsVisibility()
		{
			// UpdateRadioButtons may check a different radio button, and the flag stops that
			// CheckedChanged from calling this method again in the middle of the run.
			mInternalUpdate = true;

			try
			{
				// The help link appears only when the guide topic can be opened for this adapter.
				ImageLinkHelp.Visible = mHelpTopicLauncher.IsValid(FileHelpTopic.PowerDeskGuide);

				DesktopUsageMode currentMode = mDesktopUsageModeConverter.CurrentDesktopUsageMode;
				// Radio buttons are settled first, because link filtering below depends on which
				// one ends up checked.
				UpdateRadioButtons(currentMode);

				// Re-read here, since supported modes can change between calls.
				DesktopUsageMode[] supportedModes = mDesktopUsageModeConverter.SupportedDesktopUsageMode;

				// Read after UpdateRadioButtons, so it reflects any radio button that method moved
				// the selection to.
				int requestedMonitors = SelectedRadioButtonMonitorCount;

				// Example: supported SingleNoFeature, Merge2, MultiDisplay and Clone, current
				// Merge2, Two checked. MultiDisplay and Clone show, Merge2 is hidden as current,
				// and SingleNoFeature is hidden because it counts one monitor.
				foreach(Control ctrl in PanelTasks.Controls)
				{
					if(ctrl is ImageLink && ctrl.Tag is DesktopModeData)
					{
						DesktopModeData info = (DesktopModeData)ctrl.Tag;
						bool show = false;

						if(info.mode != currentMode)
						{
							foreach(DesktopUsageMode supported in supportedModes)
							{
								if(info.mode == supported)
								{
									// A supported mode is listed only under the monitor count
									// currently chosen. The break stops the search at the first
									// match because modes are compared one by one.
									if(info.numberOfMonitorsUsed == requestedMonitors)
										show = true;

									break;
								}
							}
						}

						// Written for every tagged link, so a link hidden by an earlier run
						// reappears when it qualifies again.
						ctrl.Visible = show;
					}
				}

				// With one supported mode or none there is nothing to choose, so the chooser and
				// its caption are hidden.
				LabelAvailableConfigurations.Visible = supportedModes.Length > 1;
				// The chooser and its caption share the same rule.
				GroupBoxNumberOfMonitors.Visible = supportedModes.Length > 1;

				// Links to Properties
				bool displaySetupSupported = false;
				// Uses the adapter's SafeDisplay at call time, not the cached mSafeDisplay.
				IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(mAdapter.SafeDisplay);

				displaySetupSupported = settings.IsSupported(PowerDeskCompatibleDisplaySettingsId.ReorderSupport);
				// The layout link and its top margin panel toggle together, so the spacing
				// collapses with the link.
				ImageLinkSetMergeOutputsLayout.Visible = PanelSetMergeOutputsLayoutTopMargin.Visible = displaySetupSupported;
				// Reads the registry and the wizard rule on every update.
				ImageLinkSetupWizard.Visible = ShowWizardLink;

				// A fresh plug-in is created on each update, and the link shows if any of its
				// items reports Supported.
				IHotkeysPlugIn hkPlugIn = new MultiDisplaySettingsHotkeysPlugin();
				
				bool hotkeysSupported = false;
				foreach (IHotkeysItem current in hkPlugIn.Items)
				{
					if (current.Supported)
					{
						hotkeysSupported = true;
						break;
					}
				}

				ImageLinkHotkeys.Visible = PanelHotkeysTopMargin.Visible = hotkeysSupported;

				// Enabled is set only while the link is shown; a hidden link keeps its last
				// Enabled value.
				if (ImageLinkHotkeys.Visible)
				{
					bool hotkeysEnabled = false;

					// Hotkeys are enabled only when both variants of some pair (features on the
					// second/third output, or on the third/fourth) are supported, presumably so
					// there are two modes to switch between.
					if ((mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.SingleFeatureOnSecond) &&
						 mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.SingleFeatureOnThird)) ||
						(mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.Merge2FeatureOnThird) &&
						 mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.Merge2FeatureOnFourth)) ||
						(mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.MultiDisplayFeatureOnThird) &&
						 mDesktopUsageModeConverter.IsDesktopUsageModeSupported(DesktopUsageMode.MultiDisplayFeatureOnFourth)))
					{
						hotkeysEnabled = true;
					}

					// A visible but disabled link appears when hotkeys exist yet no pair of modes
					// is supported.
					ImageLinkHotkeys.Enabled = hotkeysEnabled;
				}
			}
			catch(Exception exc)
			{
				// Any failure is logged and every step after the failing one is skipped, leaving
				// those controls as they were. The flag below is still cleared.
				Log.WriteException(exc);
			}

			// Reached after both success and a logged failure, so radio clicks are handled again
			// either way.
			mInternalUpdate = false;
		}

		/// <summary>
		/// Falls back to 1 when no radio button is checked or its Tag is not an int, for example
		/// before UpdateImagesAndDescriptions has set the tags.
		/// </summary>
		private int SelectedRadioButtonMonitorCount
		{
			get
			{
				// Scans in PanelRadioButtons.Controls order and returns the first checked button
				// that has an int Tag.
				foreach(Control ctrl in PanelRadioButtons.Controls)
				{
					RadioButton radio = ctrl as RadioButton;
					if(radio != null && radio.Checked && radio.Tag is int)
						return (int)radio.Tag;
				}
				
				// Default of one monitor when nothing usable is checked.
				return 1;
			}
		}

		/// <summary>
		/// Counts, for each monitor count, the supported modes that have a tagged link. It then
		/// enables, possibly re-checks, and shows the radio buttons from those counts.
		/// </summary>
		private void UpdateRadioButtons(DesktopUsageMode currentMode)
		{
			// Index k holds modes that use k+1 monitors; a numberOfMonitorsUsed outside 1..4 in
			// any tag would throw IndexOutOfRangeException here.
			int[] numberOfEnabledModes = new int[]{0, 0, 0, 0};
			int[] numberOfSupportedModes = new int[] {0, 0, 0, 0};
			// Only modes that also have a tagged link in PanelTasks are counted; a supported mode
			// without a link adds nothing.
			DesktopUsageMode[] supportedModes = mDesktopUsageModeConverter.SupportedDesktopUsageMode;

			// Holds the enabled radio buttons as candidates for replacing a disabled checked one.
			ArrayList mList = new ArrayList();

			foreach(Control ctrl in PanelTasks.Controls)
			{
				if(ctrl is ImageLink && ctrl.Tag is DesktopModeData)
				{
					DesktopModeData info = (DesktopModeData)ctrl.Tag;
					foreach(DesktopUsageMode supported in supportedModes)
					{
						if(supported == info.mode)
						{
							// A count is enabled only if it offers a supported mode other than the
							// current one, because the current mode's link is hidden and cannot be
							// clicked. It stays visible, though, if it has any supported mode at
							// all.
							if(info.mode != currentMode)
								++numberOfEnabledModes[info.numberOfMonitorsUsed -1];

							++numberOfSupportedModes[info.numberOfMonitorsUsed -1];
							break;
						}
					}
				}
			}

			// Example: supported SingleNoFeature and Merge2 with SingleNoFeature current gives
			// enabled counts 0,1,0,0 and supported counts 1,1,0,0. One is visible but disabled,
			// and Two is enabled.
			RadioButtonOne.Enabled = numberOfEnabledModes[0] > 0;
			RadioButtonTwo.Enabled = numberOfEnabledModes[1] > 0;
			RadioButtonThree.Enabled = numberOfEnabledModes[2] > 0;
			RadioButtonFour.Enabled = numberOfEnabledModes[3] > 0;

			// selectedIndex holds the Tag count of the checked button when that button is
			// disabled.
			bool selectedDisabled = false;
			int selectedIndex = 0;

			foreach(Control ctrl in PanelRadioButtons.Controls)
			{
				RadioButton radio = ctrl as RadioButton;
				if(radio != null)
				{
					if(radio.Enabled)
						mList.Add(radio);
					else if(radio.Checked)
					{
						selectedDisabled = true;
						// Direct cast; the Tags set in UpdateImagesAndDescriptions are ints 1 to
						// 4.
						selectedIndex = (int)radio.Tag;
					}
				}
			}

			// When every radio button is disabled the checked one is left as it is, and mode links
			// are then filtered by a count that has no alternative to offer.
			if(selectedDisabled && mList.Count > 0)
			{
				// select the closest enabled button, a lower count first
				int numberOfMonitorsDiff = 1000;
				RadioButton toBeSelected = null;

				foreach(RadioButton radio in mList)
				{
					// First pass looks only at enabled buttons with a smaller count, keeping the
					// nearest one. With Three checked but disabled and One and Two enabled, the
					// diffs are 2 and 1, so Two is picked.
					int current = (selectedIndex - (int)radio.Tag);

					if(current < numberOfMonitorsDiff && current > 0)
					{
						toBeSelected = radio;
						numberOfMonitorsDiff = current;
					}
				}

				// Only when no lower count is enabled does the search move upward, again taking
				// the nearest. With One checked but disabled and Three and Four enabled, Three
				// wins.
				if(toBeSelected == null)
				{
					numberOfMonitorsDiff = 1000;

					foreach(RadioButton radio in mList)
					{
						int current = ((int)radio.Tag - selectedIndex);

						if(current < numberOfMonitorsDiff && current > 0)
						{
							toBeSelected = radio;
							numberOfMonitorsDiff = current;
						}
					}
				}

				// Setting Checked raises CheckedChanged, which returns early because the calling
				// method has set mInternalUpdate.
				if(toBeSelected != null)
					toBeSelected.Checked = true;
			}
		
			// Visibility counts the current mode too, so a button can stay visible but disabled
			// when its only supported mode is already active.
			RadioButtonOne.Visible = numberOfSupportedModes[0] > 0;
			RadioButtonTwo.Visible = numberOfSupportedModes[1] > 0;
			RadioButtonThree.Visible = numberOfSupportedModes[2] > 0;
			RadioButtonFour.Visible = numberOfSupportedModes[3] > 0;

			// The title hides only when no count has any supported mode.
			LabelDisplaysTitle.Visible = RadioButtonOne.Visible || RadioButtonTwo.Visible || RadioButtonThree.Visible || RadioButtonFour.Visible;
		}

		/// <summary>
		/// Attached only while the handlers are registered; called with flags describing what
		/// changed in clone.
		/// </summary>
		private void CloneChanged(object sender, FeatureChanges changes)
		{
			// Changes raised by this page itself are ignored, so its own updates do not trigger a
			// refresh.
			if(sender != this)
			{
				// If availability or usage of clone changes, the mode list may no longer hold, so
				// the page closes instead of refreshing.
				if((changes & FeatureChanges.Availability) == FeatureChanges.Availability || 
					(changes & FeatureChanges.State) == FeatureChanges.State)
					ClosePanel();
				else
					UpdateAllControls();
			}
		}

		/// <summary>
		/// A settings change from elsewhere rebuilds selection and visibility without resetting the
		/// radio button from the mode.
		/// </summary>
		private void AdapterSettingsChanged(object sender)
		{
			if(sender != this)
				UpdateAllControls();
		}

		/// <summary>
		/// Needs the FormControlPanel host, just like UpdateImagesAndDescriptions;
		/// ShowPreviousSubPanel navigates back from this page.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel ctlPanel = (FormControlPanel)this.TopLevelControl;
			ctlPanel.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Merge3 counts as feature-capable if DVDMax or Zoom is supported in the three-screen
		/// setup.
		/// </summary>
		private bool FeaturesSupportedInMerge3
		{
			get
			{
				// The three-screen merge desktop mode is converted to the display setup that the
				// feature checks take.
				DisplaySetup mode = DesktopModeConverter.FromDesktopMode(DesktopMode.Merge3);
				return DVDMax.IsSupported(mAdapter, mode) || Zoom.IsSupported(mAdapter, mode);
			}
		}

		/// <summary>
		/// Writes the clicked mode to the converter, then refreshes. Only links for the checked
		/// count are visible, so the new mode's count already matches the radio button.
		/// </summary>
		private void ImageLinkMultiDisplaySettings_Click(object sender, System.EventArgs e)
		{
			if(sender is ImageLink)
			{
				object tag = ((ImageLink)sender).Tag;
				// A link without a DesktopModeData Tag is ignored.
				if(tag != null && tag is DesktopModeData)
				{
					DesktopModeData info = (DesktopModeData)((ImageLink)sender).Tag;
					mDesktopUsageModeConverter.CurrentDesktopUsageMode = info.mode;
					UpdateAllControls();
				}
			}
		}

		private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
		{
			// Redirection is turned off so that the native rundll32 and desk.cpl run, and it is
			// restored right after. If Process.Start throws, it stays off.
			Win32Kernel.EnableWow64RedirectionIfNeeded(false);
			// The using block disposes the Process object without waiting for the control panel to
			// exit, and it accepts a null return from Start.
			using (System.Diagnostics.Process.Start("rundll32.exe", "shell32.dll,Control_RunDLL desk.cpl,,3"))
			{
			}
			Win32Kernel.EnableWow64RedirectionIfNeeded(true);
		}

		private void ImageLinkHotkeys_Click(object sender, System.EventArgs e)
		{
			// A new plug-in supplies the caption for the hotkeys dialog.
			IHotkeysPlugIn hkPlugIn = new MultiDisplaySettingsHotkeysPlugin();

			FormHotkeys frm = new FormHotkeys(hkPlugIn.Caption);
			// ShowDialog blocks until the dialog closes, owned by the top-level form.
			frm.ShowDialog(this.TopLevelControl);

			// A form shown with ShowDialog is not disposed on close, so it is disposed here.
			frm.Dispose();
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		/// <summary>
		/// CheckedChanged fires on both the button being unchecked and the one being checked, so a
		/// single user click can run the refresh twice.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(mInternalUpdate)
				return;
		
			UpdateControlsVisibility();
		}

		private void ImageLinkSetMergeOutputsLayout_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the layout form on the adapter's first display; an adapter with no
				// displays ends up in the generic error box.
				IPowerDeskCompatibleDisplay monitor = mAdapter.PowerDeskCompatibleDisplays[0];
				// The dialog is modal and owned by the top-level form; it is disposed after it
				// closes.
				FormIdentifyDisplayAreas frm = new FormIdentifyDisplayAreas(monitor);
				frm.ShowDialog(this.TopLevelControl);

				frm.Dispose();
			}
			catch(DriverStateInvalidException exc)
			{
				// This exception is only logged, with no message box, unlike every other failure
				// caught below.
				Log.WriteException(exc);
			}
			catch(Exception exc)
			{
				// Other failures show the error text and the exception message to the user, and
				// are also logged.
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
				Log.WriteException(exc);
			}
		}

		private void ImageLinkHelp_Click(object sender, System.EventArgs e)
		{
			// The help topic name is passed as a fixed string to the launcher built for this
			// adapter.
			mHelpTopicLauncher.ShowPowerDeskGuideTopic(this, "IDH_MULTIDISPLAY_SETUP.HTM");
		}

		private void ImageLinkSetupWizard_Click(object sender, System.EventArgs e)
		{
			// Only one setup wizard is allowed at a time; a second click while it is open does
			// nothing.
			if(!FormSetupWizard.AlreadyLaunched)
			{				
				// Shown modeless with Show, so the page stays usable while the wizard is open.
				FormSetupWizard frm = new FormSetupWizard(new IMatroxAdapter[]{mAdapter}, WizardSteps.Start);
				frm.Show();
			}
		}

		/// <summary>
		/// True only when the registry rule and the wizard's own adapter check both allow the link.
		/// </summary>
		private bool ShowWizardLink
		{
			get
			{
				bool result = false;

				// Without the registry key, the link depends only on whether the wizard is allowed
				// for this adapter.
				int authorization = 1;

				RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"Software\Matrox\PowerDesk\Version8\CurrentSettings\WizardLink");
				if(localKey != null)
				{
					// The key name is built from the adapter's DeviceId and CompleteSubSysId. A
					// lookup default of -1 signals that the entry is missing and triggers the
					// device-only lookup.
					string keyValue = string.Format("VEN_102B&DEV_{0}&SUBSYS_{1}", mAdapter.DeviceId, mAdapter.CompleteSubSysId);
					// An exact device and subsystem entry takes precedence over a device-only
					// entry. A missing entry of either kind is treated as 0, which hides the link;
					// a value that is not an int throws on the cast.
					authorization = (int)localKey.GetValue(keyValue, -1);
					if(authorization == -1)
					{
						keyValue = string.Format("VEN_102B&DEV_{0}", mAdapter.DeviceId);
						authorization = (int)localKey.GetValue(keyValue, 0);
					}
					// Closed after both lookups; an exception from the cast above skips this.
					localKey.Close();
				}
				// The link is shown only if authorized and the wizard accepts exactly this one
				// adapter.
				if (authorization == 1)
					result = SetupPostProcessing.GetAdapterForWhichWizardIsAllowed(new IMatroxAdapter[]{mAdapter}).Length == 1;

				// Stays false when authorization is anything other than 1, including the
				// missing-entry value 0.
				return result;
			}
		}

		/// <summary>
		/// Simple utility class to link the image link and the information needed to 
		/// drive the control.
		/// </summary>
		private struct DesktopModeData
		{
			/// <summary>
			/// Compared with the converter's current and supported modes to pick the selection and
			/// the visible links.
			/// </summary>
			public DesktopUsageMode mode;
			/// <summary>
			/// Compared with the radio button Tags 1 to 4 and used as an index into
			/// UpdateRadioButtons' counters.
			/// </summary>
			public int numberOfMonitorsUsed;
			public Image splashImage;
			public Image iconImage;
			public string descriptionText;

			/// <summary>
			/// As a struct, each Tag holds a boxed copy. Unboxing it yields another copy, so
			/// changing that copy leaves the Tag unchanged.
			/// </summary>
			public DesktopModeData(DesktopUsageMode thisMode, int thisNumberOfMonitorsUsed, 
								   Image splash, Image icon, string description)
			{
				mode = thisMode;
				numberOfMonitorsUsed = thisNumberOfMonitorsUsed;
				splashImage = splash;
				iconImage = icon;
				descriptionText = description;
			}
		}
	}
}
