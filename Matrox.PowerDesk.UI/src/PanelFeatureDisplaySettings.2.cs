/*
 * Implements a settings page that lets the user pick how a feature-adjusted display output chooses
 * its resolution, either best match or a fixed resolution with a chosen display mode. Assigning
 * the initial device selects the output and its adapter, fetches a shared feature adjuster and
 * subscribes to its change event. Each time the page becomes visible it activates the adjuster,
 * then runs, in order, InitAllControls, UpdateAllControls, UpdateLastAppliedSettings and
 * UpdateApplyState. User edits are compared with the last applied snapshot to enable Apply, and
 * the mInternalUpdate flag keeps programmatic control changes from re-entering the change
 * handlers. OK and Apply write changed values back through the adjuster.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Acts as both a generic control panel page (title, image, description, event registration)
	/// and a device-specific page (initial device, validation); it expects to be hosted in a
	/// FormControlPanel, because Load and QuitPanel cast TopLevelControl to that type.
	/// </summary>
	internal class PanelFeatureDisplaySettings : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region User interface.

		#region Form variables declaration.
		private System.ComponentModel.Container components;
        private System.Windows.Forms.RadioButton RadioButtonUseFixedResolution;
        private System.Windows.Forms.RadioButton RadioButtonBestMatch;
        private System.Windows.Forms.Label LabelAvailableModes;
        private System.Windows.Forms.RichTextBox RichTextBoxDescription;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.CheckBox CheckBoxShowAllModes;
        private SolleNix.ImageLink ImageLinkOK;
        private SolleNix.ImageLink ImageLinkApply;
        private SolleNix.ImageLink ImageLinkCancel;
        private System.Windows.Forms.Panel PanelAvailableOptions;
        private System.Windows.Forms.Panel PanelRadioButtons;
        private System.Windows.Forms.Panel PanelShowAllModes;
        private System.Windows.Forms.Panel PanelModesInfo;
        private System.Windows.Forms.Panel PanelAvailablesModes;
        private System.Windows.Forms.Panel PanelModeDescription;
        private System.Windows.Forms.ListBox ListBoxAvailableModes;
		#endregion

		#region Dispose.
		/// <summary>
		/// The page unsubscribes from the adjuster event when it is disposed, so the adjuster no
		/// longer holds a handler that points at this control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{ 
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
				
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}

			base.Dispose( disposing );
		}
		#endregion
		
		#region Form variables initilization.
		/// <summary>
		/// Both radio buttons are wired to the same CheckedChanged handler. The panels nest so that
		/// PanelAvailableOptions holds the radio, show-all and mode panels, and PanelModesInfo
		/// holds the mode list and the description panel. PanelAvailablesModes.Visible is never
		/// assigned here, so it reads true only while PanelModesInfo and the page itself are
		/// visible.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelFeatureDisplaySettings));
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
            this.RadioButtonUseFixedResolution.AccessibleDescription = null;
            this.RadioButtonUseFixedResolution.AccessibleName = null;
            resources.ApplyResources(this.RadioButtonUseFixedResolution, "RadioButtonUseFixedResolution");
            this.RadioButtonUseFixedResolution.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RadioButtonUseFixedResolution.BackgroundImage = null;
            this.RadioButtonUseFixedResolution.Name = "RadioButtonUseFixedResolution";
            this.RadioButtonUseFixedResolution.TabStop = true;
            this.RadioButtonUseFixedResolution.UseVisualStyleBackColor = false;
            this.RadioButtonUseFixedResolution.CheckedChanged += new System.EventHandler(this.RadioButtonFixedResolution_CheckedChanged);
            // 
            // RadioButtonBestMatch
            // 
            this.RadioButtonBestMatch.AccessibleDescription = null;
            this.RadioButtonBestMatch.AccessibleName = null;
            resources.ApplyResources(this.RadioButtonBestMatch, "RadioButtonBestMatch");
            this.RadioButtonBestMatch.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RadioButtonBestMatch.BackgroundImage = null;
            this.RadioButtonBestMatch.Name = "RadioButtonBestMatch";
            this.RadioButtonBestMatch.TabStop = true;
            this.RadioButtonBestMatch.UseVisualStyleBackColor = false;
            this.RadioButtonBestMatch.CheckedChanged += new System.EventHandler(this.RadioButtonFixedResolution_CheckedChanged);
            // 
            // LabelAvailableModes
            // 
            this.LabelAvailableModes.AccessibleDescription = null;
            this.LabelAvailableModes.AccessibleName = null;
            resources.ApplyResources(this.LabelAvailableModes, "LabelAvailableModes");
            this.LabelAvailableModes.Name = "LabelAvailableModes";
            // 
            // RichTextBoxDescription
            // 
            this.RichTextBoxDescription.AccessibleDescription = null;
            this.RichTextBoxDescription.AccessibleName = null;
            resources.ApplyResources(this.RichTextBoxDescription, "RichTextBoxDescription");
            this.RichTextBoxDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.RichTextBoxDescription.BackgroundImage = null;
            this.RichTextBoxDescription.Name = "RichTextBoxDescription";
            this.RichTextBoxDescription.ReadOnly = true;
            this.RichTextBoxDescription.SizeChanged += new System.EventHandler(this.RichTextBoxDescription_SizeChanged);
            // 
            // LabelDescription
            // 
            this.LabelDescription.AccessibleDescription = null;
            this.LabelDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // CheckBoxShowAllModes
            // 
            this.CheckBoxShowAllModes.AccessibleDescription = null;
            this.CheckBoxShowAllModes.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxShowAllModes, "CheckBoxShowAllModes");
            this.CheckBoxShowAllModes.BackgroundImage = null;
            this.CheckBoxShowAllModes.Name = "CheckBoxShowAllModes";
            this.CheckBoxShowAllModes.CheckedChanged += new System.EventHandler(this.CheckBoxShowAllModes_CheckedChanged);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = null;
            this.ImageLinkOK.AccessibleName = null;
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.BackgroundImage = null;
            this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkApply
            // 
            this.ImageLinkApply.AccessibleDescription = null;
            this.ImageLinkApply.AccessibleName = null;
            this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
            this.ImageLinkApply.BackgroundImage = null;
            this.ImageLinkApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = null;
            this.ImageLinkCancel.AccessibleName = null;
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.BackgroundImage = null;
            this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // PanelAvailableOptions
            // 
            this.PanelAvailableOptions.AccessibleDescription = null;
            this.PanelAvailableOptions.AccessibleName = null;
            resources.ApplyResources(this.PanelAvailableOptions, "PanelAvailableOptions");
            this.PanelAvailableOptions.BackgroundImage = null;
            this.PanelAvailableOptions.Controls.Add(this.PanelModesInfo);
            this.PanelAvailableOptions.Controls.Add(this.PanelShowAllModes);
            this.PanelAvailableOptions.Controls.Add(this.PanelRadioButtons);
            this.PanelAvailableOptions.Name = "PanelAvailableOptions";
            // 
            // PanelModesInfo
            // 
            this.PanelModesInfo.AccessibleDescription = null;
            this.PanelModesInfo.AccessibleName = null;
            resources.ApplyResources(this.PanelModesInfo, "PanelModesInfo");
            this.PanelModesInfo.BackgroundImage = null;
            this.PanelModesInfo.Controls.Add(this.PanelModeDescription);
            this.PanelModesInfo.Controls.Add(this.PanelAvailablesModes);
            this.PanelModesInfo.Name = "PanelModesInfo";
            // 
            // PanelModeDescription
            // 
            this.PanelModeDescription.AccessibleDescription = null;
            this.PanelModeDescription.AccessibleName = null;
            resources.ApplyResources(this.PanelModeDescription, "PanelModeDescription");
            this.PanelModeDescription.BackgroundImage = null;
            this.PanelModeDescription.Controls.Add(this.LabelDescription);
            this.PanelModeDescription.Controls.Add(this.RichTextBoxDescription);
            this.PanelModeDescription.Name = "PanelModeDescription";
            // 
            // PanelAvailablesModes
            // 
            this.PanelAvailablesModes.AccessibleDescription = null;
            this.PanelAvailablesModes.AccessibleName = null;
            resources.ApplyResources(this.PanelAvailablesModes, "PanelAvailablesModes");
            this.PanelAvailablesModes.BackgroundImage = null;
            this.PanelAvailablesModes.Controls.Add(this.ListBoxAvailableModes);
            this.PanelAvailablesModes.Controls.Add(this.LabelAvailableModes);
            this.PanelAvailablesModes.Name = "PanelAvailablesModes";
            // 
            // ListBoxAvailableModes
            // 
            this.ListBoxAvailableModes.AccessibleDescription = null;
            this.ListBoxAvailableModes.AccessibleName = null;
            resources.ApplyResources(this.ListBoxAvailableModes, "ListBoxAvailableModes");
            this.ListBoxAvailableModes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.ListBoxAvailableModes.BackgroundImage = null;
            this.ListBoxAvailableModes.Name = "ListBoxAvailableModes";
            this.ListBoxAvailableModes.SelectedIndexChanged += new System.EventHandler(this.ListBoxAvailableModes_SelectedIndexChanged);
            // 
            // PanelShowAllModes
            // 
            this.PanelShowAllModes.AccessibleDescription = null;
            this.PanelShowAllModes.AccessibleName = null;
            resources.ApplyResources(this.PanelShowAllModes, "PanelShowAllModes");
            this.PanelShowAllModes.BackgroundImage = null;
            this.PanelShowAllModes.Controls.Add(this.CheckBoxShowAllModes);
            this.PanelShowAllModes.Name = "PanelShowAllModes";
            // 
            // PanelRadioButtons
            // 
            this.PanelRadioButtons.AccessibleDescription = null;
            this.PanelRadioButtons.AccessibleName = null;
            resources.ApplyResources(this.PanelRadioButtons, "PanelRadioButtons");
            this.PanelRadioButtons.BackgroundImage = null;
            this.PanelRadioButtons.Controls.Add(this.RadioButtonUseFixedResolution);
            this.PanelRadioButtons.Controls.Add(this.RadioButtonBestMatch);
            this.PanelRadioButtons.Name = "PanelRadioButtons";
            // 
            // PanelFeatureDisplaySettings
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelAvailableOptions);
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.ImageLinkCancel);
            this.Name = "PanelFeatureDisplaySettings";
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
		#endregion

		#endregion

		#region Members.
		// Variables.
		private Image mDefaultImage;
		/// <summary>
		/// Taken from the hosting FormControlPanel on Load and used to attach hover descriptions to
		/// controls.
		/// </summary>
		private ControlDescriptionManager mDescManager;
		/// <summary>
		/// Set only when the adapter supports feature adjustment; otherwise it is null and the
		/// registration methods do nothing.
		/// </summary>
		private IFeaturesAdjuster mFeaturesAdjust;
		/// <summary>
		/// Guards against subscribing the same handler twice or unsubscribing when nothing was
		/// added.
		/// </summary>
		private bool mEventsRegistred;

		private IOutput mFeatureDestinationOutput;
		private IPowerDeskCompatibleAdapter mAdapter;

        /// <summary>
        /// True while code is filling or changing controls, so CheckedChanged and
        /// SelectedIndexChanged handlers return without acting on their own updates.
        /// </summary>
        private bool mInternalUpdate;
        private bool mFeaturesAdjustSupported;
        private bool mFixedResolutionSupported;
        private bool mChangeModeSupported;

        /// <summary>
        /// These three fields form the snapshot of the last applied or loaded state;
        /// UpdateApplyState compares the live controls against them and ApplySettings writes only
        /// what differs.
        /// </summary>
        private bool mRadioButtonUseFixedResolution;
        private bool mRadioButtonBestMatch;
        private DisplayModeEx mListBoxSelectedMode;
		#endregion

		#region Methods/Properties.
		public PanelFeatureDisplaySettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		string IPowerDeskPage.TitleText
		{
			get { return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.FeatureDisplaySettings"); }
		}
		
		/// <summary>
		/// The resource image is loaded on first access and cached for later calls.
		/// </summary>
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.Default"); }
		}
		
		
        /// <summary>
        /// This method is paired with UnregisterEventsWhenBecomeNotVisible; the flag makes repeated
        /// calls harmless. Removal works with a new delegate instance because delegates compare by
        /// target and method.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            if (!mEventsRegistred && mFeaturesAdjust != null)
            {
                mFeaturesAdjust.FeaturesAdjustChanged += new FeatureChangeHandler(FeaturesAdjustChanged);
                mEventsRegistred = true;
            }
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred && mFeaturesAdjust != null)
            {
                mFeaturesAdjust.FeaturesAdjustChanged -= new FeatureChangeHandler(FeaturesAdjustChanged);
                mEventsRegistred = false;
            }
        }

        #region IPageDeviceSpecific implementation.

        /// <summary>
        /// The setter ignores reassignment of the same output. A value that is not an IOutput
        /// becomes null.
        /// </summary>
        IDevice IPageDeviceSpecific.InitialDevice
        {
            set
            {
                IOutput lPreviousDestination = mFeatureDestinationOutput;
                mFeatureDestinationOutput = value as IOutput;

                bool InitialDeviceChanged = false;
                if (!object.Equals(mFeatureDestinationOutput, lPreviousDestination))
                {
                    InitialDeviceChanged = true;
                }

                if (InitialDeviceChanged)
                {
                    if (mFeatureDestinationOutput != null)
                    {
                        // When the new output is null, mAdapter keeps the previous adapter, and
                        // the support check below runs against it.
                        mAdapter = mFeatureDestinationOutput.PowerDeskCompatibleAdapter;
                    }

                    // Reinitialized everytime the initial device fromthe driver manager is different than the current device.
                    ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

                    // The old adjuster must be deactivated before the reference is cleared,
                    // because DisableFeatureAdjust acts on whatever mFeaturesAdjust currently
                    // holds.
                    DisableFeatureAdjust();
                    mFeaturesAdjust = null;

                    mFeaturesAdjustSupported = FeaturesAdjust.IsSupported(mAdapter);

                    if (mFeaturesAdjustSupported)
                    {
                        // Re-subscribing happens only for a supported adapter, so an unsupported
                        // one leaves the page with no adjuster and no event handler.
                        mFeaturesAdjust = FeaturesAdjusterSingleton.GetInstance(mAdapter, mFeatureDestinationOutput);
                        ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
                    }

                    // If we are at that point, it means that something change when the user is on the panel.
                    // Force an update of the panel.
                    if (this.Visible)
                    {
                        // This repeats the VisibleChanged sequence. Activation comes first so the
                        // adjuster is live before its attributes are read, and the snapshot is
                        // taken last so Apply starts disabled.
                        EnableFeatureAdjust();

                        InitAllControls();
                        UpdateAllControls();
                        UpdateLastAppliedSettings();
                        UpdateApplyState();
                    }
                }
            }
            get
            {
                return mFeatureDestinationOutput;
            }
        }

        void IPageDeviceSpecific.Refresh()
        {
        }

		/// <summary>
		/// Feature support is tested only when the adapter is valid, so the details carry the
		/// formatted header plus either the device line or the feature line, never both. For
		/// example, an invalid adapter yields the header, then a line break and the DeviceInvalid
		/// text.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool valid = true;
			bool deviceOk = true;
			bool featureOk = true;
			
			details="";
			
			if(!mAdapter.Valid)
			{
				valid = deviceOk = false;
			}
			
			if(mAdapter.Valid && !FeaturesAdjust.IsSupported(mAdapter))
			{
				valid = featureOk = false;
			}
			
			if(!valid)
			{
				string fromStringEntry = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(fromStringEntry, ((IPowerDeskPage)this).TitleText);
			}
			
			if(!deviceOk)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			
			if(!featureOk)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}
			
			return valid;
		}

		#endregion IPageDeviceSpecific implementation.

		#region Events.
		/// <summary>
		/// The cast throws if the page is not hosted in a FormControlPanel. The list box, its label
		/// and its panel share one description, so hovering anywhere in that group shows the same
		/// text; the description controls are grouped the same way.
		/// </summary>
		private void PanelFeatureDisplaySettings_Load(object sender, System.EventArgs e)
		{
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
			mDescManager = formControlPanel.ControlDescriptionManager;
			
			string lApplyButtonDescription	= StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
			string lCancelButtonDescription	= StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
			string lOKButtonDescription		= StaticManagers.StringManager.GetString("ControlPanel.Description.OK");

            string lModeDescription = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.ModeDescription");
            string lAvailableModes = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.AvailableMode");
            string lUseFixedResolution = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.UseFixedResolution");
            string lBestMatch = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.UseBestMatch");
            string lShowAllModes = StaticManagers.StringManager.GetString("PanelFeatureDisplaySettings.Description.ShowAllMode");
            
            mDescManager.AddControl(ImageLinkApply, lApplyButtonDescription);
			mDescManager.AddControl(ImageLinkCancel, lCancelButtonDescription);
			mDescManager.AddControl(ImageLinkOK, lOKButtonDescription);

            mDescManager.AddControl(LabelAvailableModes, lAvailableModes);
            mDescManager.AddControl(ListBoxAvailableModes, lAvailableModes);
            mDescManager.AddControl(PanelAvailablesModes, lAvailableModes);
            mDescManager.AddControl(LabelDescription, lModeDescription);
            mDescManager.AddControl(RichTextBoxDescription, lModeDescription);
            mDescManager.AddControl(PanelModeDescription, lModeDescription);
            mDescManager.AddControl(RadioButtonBestMatch, lBestMatch);
            mDescManager.AddControl(RadioButtonUseFixedResolution, lUseFixedResolution);
            mDescManager.AddControl(CheckBoxShowAllModes, lShowAllModes);
            mDescManager.AddControl(PanelShowAllModes, lShowAllModes);
		}

        /// <summary>
        /// Hiding the page deactivates the adjuster, and showing it again reactivates it and
        /// rebuilds every control from the adjuster's current attributes.
        /// </summary>
        private void PanelFeatureDisplaySettings_VisibleChanged(object sender, System.EventArgs e)
        {
            // This visible flag is not reliable from other events than from it's own visibility change events.
            if (Visible)
            {
                EnableFeatureAdjust();

                InitAllControls();
                UpdateAllControls();
                UpdateLastAppliedSettings();
                UpdateApplyState();
            }
            else
            {
                DisableFeatureAdjust();
            }
        }
        /// <summary>
        /// Pending edits are discarded; QuitPanel still deactivates the adjuster before navigating
        /// back.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            QuitPanel();
        }

		/// <summary>
		/// ApplySettings catches its own exceptions, so the panel is left even when applying fails.
		/// </summary>
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
			QuitPanel();
		}

        /// <summary>
        /// After applying, the controls are reloaded from the adjuster and the snapshot is retaken,
        /// which leaves Apply disabled until the next edit.
        /// </summary>
        private void ImageLinkApply_Click(object sender, System.EventArgs e)
        {
            ApplySettings();
            UpdateAllControls();
            UpdateLastAppliedSettings();
            UpdateApplyState();
        }

		/// <summary>
		/// Notifications whose sender is this page are ignored. A change flagged with State or
		/// Attributes closes the panel, and any other change only rebuilds the controls.
		/// </summary>
		private void FeaturesAdjustChanged(object sender, FeatureChanges changes)
		{
			try
			{
				if(sender != this)
				{
					if(((changes & FeatureChanges.State)==FeatureChanges.State) ||
					   ((changes & FeatureChanges.Attributes)==FeatureChanges.Attributes))
					{
						QuitPanel();
					}
                    else
                    {
                        InitAllControls();
                    }
				}
			}
			catch (DriverStateInvalidException exceptionDriverStateInvalid)
			{
				// Exception handling.
				Log.WriteException(exceptionDriverStateInvalid);
			}
		}

        /// <summary>
        /// The choice is persisted before the list is rebuilt. InitListBoxModes selects the
        /// adjuster's mode, then the previous selection is restored if the new list still contains
        /// its mode. InitListBoxModes clears mInternalUpdate, so restoring the selection here does
        /// fire SelectedIndexChanged.
        /// </summary>
        private void CheckBoxShowAllModes_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mInternalUpdate || !mFeaturesAdjustSupported)
                return;

            UserSettings.SettingsEditor.SetSetting("FeaturesAdjust.ShowAllModes", CheckBoxShowAllModes.Checked);

			ListBoxAvailableModes.BeginUpdate();
            LocalizableDisplayModeEx previousSelected = (LocalizableDisplayModeEx)ListBoxAvailableModes.SelectedItem;
			InitListBoxModes();						
			if(FeatureDestinationModes.Contains(previousSelected.Mode))
			{
                ListBoxAvailableModes.SelectedItem = previousSelected;
			}			
			ListBoxAvailableModes.EndUpdate();
            UpdateModeDescription();

            UpdateApplyState();
        }

        /// <summary>
        /// This is shared by both radio buttons, so a switch raises it once for the button being
        /// unchecked and once for the button being checked; the updates it makes give the same
        /// result each time.
        /// </summary>
        private void RadioButtonFixedResolution_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mInternalUpdate || !mFeaturesAdjustSupported)
                return;

            UpdateModesAccessibility();
            UpdateModeDescription();
            UpdateApplyState();
        }

        private void ListBoxAvailableModes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (mInternalUpdate || !mFeaturesAdjustSupported)
                return;

            UpdateModeDescription();
            UpdateApplyState();
        }

		private void RichTextBoxDescription_SizeChanged(object sender, System.EventArgs e)
		{
			// In a RichTextBox, when user clicks anywhere, the text is selected, as windows does by default.
			// This code snippet is to UNSELECT the text AFTER windows selected it.
			RichTextBoxDescription.Text = RichTextBoxDescription.Text;
		}
		#endregion
		#endregion

		#region Panel logic.
		/// <summary>
		/// The list is rebuilt from FeatureDestinationModes, a fresh list each time, so sorting it
		/// does not reorder the adjuster's own array. Each mode is wrapped with the monitor type
		/// for display. The adjuster's selected mode is selected if it is listed, otherwise the
		/// first item is. Failures are logged or reported rather than thrown, and mInternalUpdate
		/// is cleared on every path.
		/// </summary>
		private void InitListBoxModes()
		{
            mInternalUpdate = true;
            try
            {
                ListBoxAvailableModes.BeginUpdate();

                ListBoxAvailableModes.Items.Clear();
                
                ArrayList supportedModes = FeatureDestinationModes;
                supportedModes.Sort();

                LocalizableDisplayModeEx mode;
                foreach (DisplayModeEx destinationMode in supportedModes)
                {
                    mode = new LocalizableDisplayModeEx(destinationMode, mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type);
                    ListBoxAvailableModes.Items.Add(mode);
                }

                DisplayModeEx featureSelectedMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;
                if (supportedModes.Contains(featureSelectedMode))
                {
                    foreach (LocalizableDisplayModeEx localizableMode in ListBoxAvailableModes.Items)
                    {
                        DisplayModeEx currentMode = localizableMode.Mode;

                        if (currentMode.Equals(featureSelectedMode))
                        {
                            ListBoxAvailableModes.SelectedItem = localizableMode;
                            break;
                        }
                    }
                }
                else
                {
                    ListBoxAvailableModes.SelectedIndex = 0;
                }
                ListBoxAvailableModes.EndUpdate();
                ListBoxAvailableModes.Refresh();
            }
            catch (DriverStateInvalidException exceptionDriverStateInvalid)
            {
                Log.WriteException(exceptionDriverStateInvalid);
            }
            catch (Exception exceptionGeneric)
            {
                HandleGenericError(exceptionGeneric);
            }
            mInternalUpdate = false;
		}

        /// <summary>
        /// The show-all checkbox appears only when filtering actually narrows the choice. For
        /// example, 10 supported modes filtered to 4 shows it, while 10 filtered to 10, or a single
        /// mode, hides it. The radio buttons are hidden for HDTV monitors, and the description
        /// panel is shown only for them.
        /// </summary>
        private void InitAllControls()
        {
            mInternalUpdate = true;
            try
            {
				mFixedResolutionSupported = mFeaturesAdjust.DestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.FixedResolution);
				mChangeModeSupported = mFeaturesAdjust.DestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.DisplayMode);

				int modesCount = mFeaturesAdjust.DestinationAttributes.SupportedModes.Length;
				int filteredCount = FeatureFilteredDestinationModes.Count;
				bool filteredListAvailable = (modesCount>1) && (filteredCount>1) && (modesCount!=filteredCount);

                PanelShowAllModes.Visible = !mFeaturesAdjustSupported ? false : filteredListAvailable;
                PanelRadioButtons.Visible = mFeaturesAdjustSupported && mFixedResolutionSupported && (mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type != MonitorType.HDTV);
                PanelModesInfo.Visible = mFeaturesAdjustSupported && mChangeModeSupported;
				PanelModeDescription.Visible = mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type == MonitorType.HDTV;

                // This is true only once PanelModesInfo was just made visible and the page itself
                // is shown.
                if(PanelAvailablesModes.Visible)
                {
                    InitListBoxModes();                       
                }
            }
            catch (DriverStateInvalidException exceptionDriverStateInvalid)
            {
                Log.WriteException(exceptionDriverStateInvalid);
            }
            catch (Exception exceptionGeneric)
            {
                HandleGenericError(exceptionGeneric);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// This method assumes InitAllControls already set panel visibility, because each block
        /// below runs only for a visible panel. An Off fixed-resolution attribute maps to Best
        /// match, and any other value maps to fixed resolution.
        /// </summary>
        private void UpdateAllControls()
        {
            mInternalUpdate = true;
            try
            {
                if (PanelRadioButtons.Visible)
                {
                    if (mFeaturesAdjust.DestinationAttributes.FixedResolution == FeaturesAdjustFixedResolution.Off)
                    {
                        RadioButtonBestMatch.Checked = true;
                        RadioButtonUseFixedResolution.Checked = false;
                        RadioButtonBestMatch.Focus();
                    }
                    else
                    {
                        RadioButtonUseFixedResolution.Checked = true;
                        RadioButtonBestMatch.Checked = false;
                        RadioButtonUseFixedResolution.Focus();
                    }
                }

                if (PanelShowAllModes.Visible)
                {
                    // The stored setting defaults to false. Setting Checked here raises
                    // CheckedChanged, but that handler returns because mInternalUpdate is set.
                    CheckBoxShowAllModes.Checked = (bool)((ISettingsReader)UserSettings.SettingsEditor).GetSetting("FeaturesAdjust.ShowAllModes", false);
                    if (PanelAvailablesModes.Visible)
                    {
                        // The list is rebuilt because the restored checkbox may switch between the
                        // filtered list and the full list.
                        InitListBoxModes();
                        // InitListBoxModes clears the flag on exit, so it is set again to keep the
                        // remaining control changes silent.
                        mInternalUpdate = true;
                    }
                }

                if (PanelModesInfo.Visible)
                {
                    if (PanelAvailablesModes.Visible)
                    {
                        ArrayList supportedModes = FeatureDestinationModes;
                        DisplayModeEx featureSelectedMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;

                        if (supportedModes.Contains(featureSelectedMode))
                        {
                            foreach (LocalizableDisplayModeEx localizableMOde in ListBoxAvailableModes.Items)
                            {
                                DisplayModeEx currentMode = localizableMOde.Mode;

                                if (currentMode.Equals(featureSelectedMode))
                                {
                                    ListBoxAvailableModes.SelectedItem = localizableMOde;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            ListBoxAvailableModes.SelectedIndex = 0;
                        }
                    }

                    UpdateModesAccessibility();
                    UpdateModeDescription();
                }
            }
            catch (DriverStateInvalidException exceptionDriverStateInvalid)
            {
                Log.WriteException(exceptionDriverStateInvalid);
            }
            catch (Exception exceptionGeneric)
            {
                HandleGenericError(exceptionGeneric);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Apply is enabled while any of the three values differs from the snapshot. For example,
        /// if the snapshot holds Best match and the user checks fixed resolution, both radio
        /// comparisons differ; switching back disables Apply again. An empty selection compares as
        /// the default mode value.
        /// </summary>
        private void UpdateApplyState()
        {
            LocalizableDisplayModeEx currentSelected = ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;
            DisplayModeEx currentSelectedModeEx = currentSelected != null ? currentSelected.Mode : default(DisplayModeEx);
            bool modeIsChanged = !object.Equals(mListBoxSelectedMode, currentSelectedModeEx);

            ImageLinkApply.Enabled = (mRadioButtonUseFixedResolution != RadioButtonUseFixedResolution.Checked) ||
                                     (mRadioButtonBestMatch != RadioButtonBestMatch.Checked) ||
                                     modeIsChanged;
        }

        /// <summary>
        /// This runs after each radio change and at the end of UpdateAllControls, so the mode list
        /// and the show-all checkbox stay greyed whenever Best match is checked.
        /// </summary>
        private void UpdateModesAccessibility()
        {
            PanelShowAllModes.Enabled = PanelAvailablesModes.Enabled = !RadioButtonBestMatch.Checked;
        }

		/// <summary>
		/// The description is rewritten only while its box is visible, which happens on HDTV
		/// outputs; it reads the selected list item.
		/// </summary>
		private void UpdateModeDescription()
		{
			if(RichTextBoxDescription.Visible)
			{				
				RichTextBoxDescription.Clear();

                LocalizableDisplayModeEx modeEx = ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;
				RichTextBoxDescription.AppendText(modeEx.Description);
			}
		}

        /// <summary>
        /// The radio buttons are mutually exclusive, so a real change flips both and both
        /// comparisons with the snapshot differ. The mode is written only when the selection
        /// differs from the snapshot. Applier.PromptAndApply returning false shows an error, and
        /// exceptions are logged or reported instead of propagating.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                if(PanelRadioButtons.Visible && mFixedResolutionSupported && (mRadioButtonBestMatch != RadioButtonBestMatch.Checked && mRadioButtonUseFixedResolution != RadioButtonUseFixedResolution.Checked))
                {
                    if (RadioButtonBestMatch.Checked)
                    {
                        mFeaturesAdjust.DestinationAttributes.FixedResolution = FeaturesAdjustFixedResolution.Off;
                    }
                    else
                    {
                        mFeaturesAdjust.DestinationAttributes.FixedResolution = FeaturesAdjustFixedResolution.On;
                    }
                }

                if (PanelAvailablesModes.Visible && mChangeModeSupported && !mListBoxSelectedMode.Equals(((LocalizableDisplayModeEx)ListBoxAvailableModes.SelectedItem).Mode))
                {
                    mFeaturesAdjust.DestinationAttributes.SelectedMode = ((LocalizableDisplayModeEx)ListBoxAvailableModes.SelectedItem).Mode;
                }                

                if (!Applier.PromptAndApply(this, mFeaturesAdjust))
                {
                    MessageBoxEx.ShowOwned(this, StaticManagers.StringManager.GetString("Message.Text.ApplyFailed"), StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (DriverStateInvalidException exceptionDriverStateInvalid)
            {
                // Exception handling.
                Log.WriteException(exceptionDriverStateInvalid);
            }
            catch (Exception exceptionGeneric)
            {
                HandleGenericError(exceptionGeneric);
            }
        }

        /// <summary>
        /// This records the current control state as the baseline that UpdateApplyState and
        /// ApplySettings compare against.
        /// </summary>
        private void UpdateLastAppliedSettings()
        {
            mRadioButtonUseFixedResolution = RadioButtonUseFixedResolution.Checked;
            mRadioButtonBestMatch = RadioButtonBestMatch.Checked;
            LocalizableDisplayModeEx selected = ListBoxAvailableModes.SelectedItem as LocalizableDisplayModeEx;
            mListBoxSelectedMode = selected != null ? selected.Mode : default(DisplayModeEx);
        }

        /// <summary>
        /// The adjuster is deactivated before the form shows the previous sub-panel.
        /// </summary>
        private void QuitPanel()
        {
            DisableFeatureAdjust();
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            formControlPanel.ShowPreviousSubPanel();
        }

        /// <summary>
        /// Active is flipped and pushed through Applier.Apply only when it actually changes, so
        /// repeated show events do not re-apply. DisableFeatureAdjust mirrors this logic.
        /// </summary>
        private void EnableFeatureAdjust()
        {
            if(mFeaturesAdjust != null && !mFeaturesAdjust.Active)
            {
                mFeaturesAdjust.Active = true;
                Applier.Apply(this, mFeaturesAdjust);
            }
        }

        private void DisableFeatureAdjust()
        {
            if(mFeaturesAdjust != null && mFeaturesAdjust.Active)
            {
                mFeaturesAdjust.Active = false;
                Applier.Apply(this, mFeaturesAdjust);
            }
        }

        /// <summary>
        /// The exception is logged, then shown to the user with its message as the detail text.
        /// </summary>
        private void HandleGenericError(Exception ex)
        {
            Log.WriteException(ex);
            MessageBoxEx.ShowOwnedWithDetails(this,
                                        StaticManagers.StringManager.GetString("Message.Text.Error"),
                                        ex.Message,
                                        StaticManagers.StringManager.GetString("Message.Caption.Error"),
                                        MessageBoxExButtons.OK,
                                        MessageBoxIcon.Error);
        }
		#endregion
		#region Custom methods/properties.

		/// <summary>
		/// When the checkbox is unchecked this returns the filtered list; when it is checked it
		/// returns a new list holding all of the adjuster's supported modes.
		/// </summary>
		private ArrayList FeatureDestinationModes
		{
			get
			{
                ArrayList result = new ArrayList();

				if(!CheckBoxShowAllModes.Checked)
				{
					return FeatureFilteredDestinationModes;
				}

				result.AddRange(mFeaturesAdjust.DestinationAttributes.SupportedModes);
				return result;				
			}
		}		

		/// <summary>
		/// For HDTV monitors, modes whose GetCategory() returns 2 are dropped. For other monitors,
		/// an adjuster mode is kept only if the monitor's own mode list matches it. A mode with a
		/// positive refresh rate is matched through a Mode built from its width, height and rate
		/// with pixel depth 0, and any other mode is matched as is. For example, against a monitor
		/// list of 1024x768 at 60 and 1280x1024 at 60, an 800x600 mode at 60 is dropped.
		/// </summary>
		private ArrayList FeatureFilteredDestinationModes
		{
            get
            {
				bool found = false;
                ArrayList result = new ArrayList();
                ArrayList supportedModes = new ArrayList(mFeaturesAdjust.DestinationAttributes.SupportedModes);

				if(mFeatureDestinationOutput.PowerDeskCompatibleMonitor.Type == MonitorType.HDTV)
				{
					found = true;
					foreach(DisplayModeEx mode in supportedModes)
					{
						if(mode.GetCategory()!=2)
						{
							result.Add(mode);
						}
					}
				}
				else
				{
				    ArrayList neutral = new ArrayList();

				    if( mFeatureDestinationOutput.PowerDeskCompatibleMonitor != null)
				    {
					    neutral.AddRange( mFeatureDestinationOutput.PowerDeskCompatibleMonitor.SupportedModes );
					    // A monitor that reports one mode or none gives nothing to filter by, so
					    // this branch is skipped and the full list is used.
					    if(neutral.Count>1)
					    {
						    found = true;
						    foreach(DisplayModeEx mode in supportedModes)
						    {
							    if(mode.iRefreshRate>0)
							    {
								    Mode find = new Mode();

								    find.Frequency = mode.iRefreshRate;
								    find.PixelDepth = 0;
								    find.Size = new System.Drawing.Size(mode.iDisplayWidth, mode.iDisplayHeight);
						
								    if( neutral.Contains(find) )
								    {
									    result.Add(mode);
								    }
							    }
							    else
							    {
								    if(neutral.Contains(mode))
								    {
									    result.Add(mode);
								    }
							    }
						    }
					    }
				    }
				}

				// When filtering ran, its result is returned even if it is empty; the full list is
				// returned only when no filter could be applied.
				if(found)
				{
					return result;
				}
				else
				{
					result.AddRange(mFeaturesAdjust.DestinationAttributes.SupportedModes);
					return result;
				}
			}
		}
		#endregion
	}
}
