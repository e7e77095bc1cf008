/*
 * Lets the user pick a TV standard (NTSC, PAL or PAL60) for one output device and apply it.
 * Setting the initial device fetches that output's settings, creates a TV adjuster, hooks change
 * events and, if the panel is visible, runs the refresh sequence. That sequence rebuilds the combo
 * box, selects the current standard and records that index as last applied, which leaves Apply
 * disabled. Apply stays enabled only while the selection differs from the recorded index. Apply
 * and OK write the chosen standard into the settings and hand them to the applier, and OK and
 * Cancel then return to the previous sub-panel. Events are unhooked when the panel is hidden or
 * disposed, and a flag stops selection changes made during a refresh from being treated as user
 * input.
 */
namespace Matrox.PowerDesk.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using SolleNix;
    using Matrox.PowerDesk.Devices;
    using Matrox.PowerDesk.Escapes;
    using Matrox.PowerDesk.Features;

	internal class PanelTVStandards : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
        private SolleNix.ImageLink ImageLinkOK;
        private SolleNix.ImageLink ImageLinkCancel;
        private System.Windows.Forms.Label LabelTVStandards;
        private System.Windows.Forms.ComboBox ComboBoxTVStandards;
        private SolleNix.ImageLink ImageLinkApply;

        /// <summary>
        /// Output being edited, set only through InitialDevice. Validate reads it without a null
        /// check, so InitialDevice must be set before Validate is called.
        /// </summary>
        private IOutput             mSourceOutput               = null;
        /// <summary>
        /// Makes register and unregister idempotent, so repeated visibility changes never add a
        /// second subscription or remove one that was never added.
        /// </summary>
        private bool                mEventsRegistred            = false;

        private IOutputSettings     mOutputSettings             = null;
        /// <summary>
        /// Adjuster bound to this panel and the output's monitor. Its Adjust flag is switched on
        /// while the panel owns it and off before it is dropped.
        /// </summary>
        private TVAdjuster          mTVAdjuster                 = null;

        private Image               mDefaultImage               = null;
        private Form                mParentForm                 = null;

        /// <summary>
        /// Combo index at the last refresh or apply. Example: recorded 0 (NTSC), the user picks 1
        /// (PAL), so Apply is enabled; picking 0 again disables it. ApplySettings also writes
        /// nothing while the selection equals this value.
        /// </summary>
        private int                 mComboBoxTVStandardsIndex   = 0;

        /// <summary>
        /// True while the combo box is rebuilt or reselected in code. Items.Clear and SelectedIndex
        /// assignments raise SelectedIndexChanged, and this flag makes that handler skip the Apply
        /// button update on a half-built list.
        /// </summary>
        private bool                mInternalUpdate             = false;

        private ControlDescriptionManager mDescManager          = null;

		protected override void Dispose( bool disposing )
		{
            // Unhooking here stops the parent form, the settings and the adjuster from keeping
            // delegates to a disposed panel.
            if (disposing)
            {
                if (components != null)
				    components.Dispose();

                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelTVStandards));
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.LabelTVStandards = new System.Windows.Forms.Label();
            this.ComboBoxTVStandards = new System.Windows.Forms.ComboBox();
            this.ImageLinkApply = new SolleNix.ImageLink();
            this.SuspendLayout();
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // LabelTVStandards
            // 
            resources.ApplyResources(this.LabelTVStandards, "LabelTVStandards");
            this.LabelTVStandards.Name = "LabelTVStandards";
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
            // ImageLinkApply
            // 
            this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
            this.ImageLinkApply.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.TabStop = true;
            this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
            // 
            // PanelTVStandards
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.Controls.Add(this.ComboBoxTVStandards);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.LabelTVStandards);
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkCancel);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelTVStandards";
            this.VisibleChanged += new System.EventHandler(this.PanelTVStandards_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelTVStandards_Load);
            this.ResumeLayout(false);

        }
		#endregion

		public PanelTVStandards()
		{
			InitializeComponent();
		}

		#region IPowerDeskPage Members
		string IPowerDeskPage.TitleText
		{
            get
			{
                return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.TVStandard");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// Loaded on first request and reused afterwards.
				if (mDefaultImage == null)
				{
                    mDefaultImage = Properties.Resources.Desktop_Image;
				}
			
                return mDefaultImage; 
			}
		}

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("TVStandardsPanel.Description.Default");
            }
        }

        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            // Each subscription is made only when its source object already exists. A source that
            // is created later is not hooked until the flag is cleared and this runs again.
            if (!mEventsRegistred)
            {
                if (mParentForm != null)
                {
                    mParentForm.Closing += new System.ComponentModel.CancelEventHandler(ParentForm_Closing);
                }

                if (mOutputSettings != null)
                {
                    mOutputSettings.OutputSettingsChanged      += new OutputSettingsChangeHandler(OutputSettingsChanged);
                }

                if (mTVAdjuster != null)
                {
                    mTVAdjuster.TVAdjustChanged       += new FeatureChangeHandler(TVAdjustChanged);
                }

                mEventsRegistred = true;
            }
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred)
            {
                if (mParentForm != null)
                {
                    // Removing a freshly built delegate works because delegate equality compares
                    // target and method, so it matches the instance added in
                    // RegisterEventsWhenBecomeVisible.
                    mParentForm.Closing -= new System.ComponentModel.CancelEventHandler(ParentForm_Closing);
                }

                if (mOutputSettings != null)
                {
                    mOutputSettings.OutputSettingsChanged -= new OutputSettingsChangeHandler(OutputSettingsChanged);
                }
            
                if (mTVAdjuster != null)
                {
                    mTVAdjuster.TVAdjustChanged -= new FeatureChangeHandler(TVAdjustChanged);
                }

                mEventsRegistred = false;
            }
        }
		#endregion

        #region IPageDeviceSpecific
        IDevice IPageDeviceSpecific.InitialDevice
        {
            get { return mSourceOutput; }
            set
            {
                // A device that is not an IOutput becomes null through the cast, so the exception
                // below is thrown and the field is left null.
                mSourceOutput = value as IOutput;
                if (mSourceOutput == null)
                {
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
                }

                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

                // The previous adjuster is switched off before its reference is dropped.
                if (mTVAdjuster != null)
                {
                    mTVAdjuster.Adjust = false;
                    mTVAdjuster = null;
                }

                mOutputSettings = OutputSettings.FromOutput(mSourceOutput);
                mTVAdjuster     = new TVAdjuster(this, mSourceOutput.PowerDeskCompatibleMonitor);
                mTVAdjuster.Adjust = true;            

                ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

                //Initialize the display if the panel is visible
                if (this.Visible)
                {
                    InitAllControls();
                    UpdateAllControls();

                    // Order matters: the selection is refreshed first, then recorded, and only
                    // then compared, which leaves Apply disabled.
                    UpdateLastAppliedSettings();
                    UpdateApplyButton();
                }
            }
        }


        /// <summary>
        /// Nothing is done here; every refresh goes through the visibility and change handlers.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// Only the source output's validity is checked. For an invalid output, details holds the
        /// formatted page-invalid message with this page's title, then a line break and the
        /// device-invalid text, and the result is false.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool retVal     = true;

            bool sourceDeviceValid  = true;
                    
            details         = "";

            if (!mSourceOutput.Valid)
            {
                sourceDeviceValid = retVal  = false;
            }
            
            if (!retVal)
            {
                string msg = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details    = string.Format(msg, ((IPowerDeskPage)this).TitleText);
            }

            if (!sourceDeviceValid)
            {
                details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
        
            return retVal;
        }
        #endregion

        private void PanelTVStandards_Load(object sender, System.EventArgs e)
        {
            // The parent form is known only after Load, so a registration that runs earlier cannot
            // hook its Closing event.
            mParentForm         = this.FindForm();

            // Requires the top-level control to be a FormControlPanel; any other type makes this
            // cast throw.
            FormControlPanel formControlPanel = (FormControlPanel)(this.TopLevelControl);

            mDescManager    = formControlPanel.ControlDescriptionManager;

            if (mDescManager != null)
            {
                // The label and the combo box share one description text.
                string gamCaBalDescr    = StaticManagers.StringManager.GetString("TVStandardsPanel.Description.TVStandard");
                string applyDescr       = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
        
                string okDescr          = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
                string cancelDescr      = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");

                //add panel description to the ControlDescriptionManager
                mDescManager.AddControl(LabelTVStandards,               gamCaBalDescr);
                mDescManager.AddControl(ComboBoxTVStandards,            gamCaBalDescr);
            
                mDescManager.AddControl(ImageLinkApply,                 applyDescr);

                mDescManager.AddControl(ImageLinkOK,                    okDescr);
                mDescManager.AddControl(ImageLinkCancel,                cancelDescr);
            }

        }    
        /// <summary>
        /// Switches the adjuster off when the window closes. The close is never cancelled.
        /// </summary>
        private void ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mTVAdjuster != null)
            {
                if (mTVAdjuster.Adjust)
                {
                    mTVAdjuster.Adjust = false;
                    mTVAdjuster             = null;
                }
            }
        }

        private void PanelTVStandards_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                InitAllControls();
                UpdateAllControls();

                UpdateLastAppliedSettings();
                UpdateApplyButton();
            }
            else
            {
                // Unregistering happens while mTVAdjuster is still set, so its handler is removed;
                // clearing the field first would skip that removal. Only InitialDevice creates a
                // new adjuster, so showing the panel again does not restore one.
                if (mTVAdjuster != null)
                {
                    mTVAdjuster.Adjust = false;
                    ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
                    mTVAdjuster             = null;
                }
            }
        }

        private void InitAllControls()
        {
            mInternalUpdate = true;

            try
            {
                // The list is rebuilt from scratch on every refresh, in the fixed order NTSC, PAL,
                // PAL60, keeping only supported entries. Example: if PAL and PAL60 are supported,
                // the items are [PAL, PAL60] and index 0 means PAL.
                ComboBoxTVStandards.Items.Clear();

                if (mOutputSettings.IsSupported(OutputSettingsId.TVStandard))
                {
                    ComboBoxTVStandards.Visible     = true;
                    LabelTVStandards.Visible        = true;

                    TVStandard[]  supportedTVStd = mOutputSettings.SupportedTVStandards; 

                    if (Array.IndexOf(supportedTVStd, TVStandard.NTSC) != -1)
                    {
                        ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC"));
                    }

                    if (Array.IndexOf(supportedTVStd, TVStandard.PAL) != -1)
                    {
                        ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.PAL"));
                    }

                    if (Array.IndexOf(supportedTVStd, TVStandard.PAL60) != -1)
                    {
                        ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.PAL60"));
                    }

                    // A supported but non-adjustable standard stays visible with the combo box
                    // disabled.
                    ComboBoxTVStandards.Enabled = mOutputSettings.IsAdjustable(OutputSettingsId.TVStandard); 
                }
                else
                {
                    ComboBoxTVStandards.Visible = false;
                    LabelTVStandards.Visible    = false;
                }
            }

            catch (DriverStateInvalidException ex)              // Device no longer Accessible by the Driver (changed res/clone mode)
            {
                // Driver-state failures are only logged; any other exception is also shown to the
                // user.
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
            }

            // Both catch clauses swallow their exceptions, so this reset is also reached after a
            // failure.
            mInternalUpdate = false;
        }

        private void UpdateAllControls()
        {
            mInternalUpdate = true;

            try
            {
                // When the setting is unsupported the hidden combo box keeps no selection, and
                // this step is skipped.
                if (ComboBoxTVStandards.Visible)
                {
                    string sTVStandard = "";
                    
                    switch(mOutputSettings.TVStandard)
                    {
                        case TVStandard.NTSC:
                        // Any value outside the three known standards is shown as NTSC.
                        default:               sTVStandard = StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC");  break;
                        case TVStandard.PAL:   sTVStandard = StaticManagers.StringManager.GetString("TVStandardsPanel.PAL");   break;
                        case TVStandard.PAL60: sTVStandard = StaticManagers.StringManager.GetString("TVStandardsPanel.PAL60"); break;
                    }            

                    // Index 0 is selected first, so if the current standard's text is not in the
                    // list, the first item stays selected.
                    ComboBoxTVStandards.SelectedIndex = 0;

                    for (int i = 0; i < ComboBoxTVStandards.Items.Count; i++)
                    {
                        // Items are matched by their localized display text, not by enum value.
                        if (sTVStandard == (string)ComboBoxTVStandards.Items[i])
                        {
                            ComboBoxTVStandards.SelectedIndex = i;
                        }
                    }
                }
            }
            catch (DriverStateInvalidException ex)              // Device no longer Accessible by the Driver (changed res/clone mode)
            {
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
            }

            mInternalUpdate = false;
        }

        private void UpdateApplyButton()
        {
            // The comparison is direct, so with an empty list both sides can be -1 and Apply stays
            // disabled.
            ImageLinkApply.Enabled = ( mComboBoxTVStandardsIndex != ComboBoxTVStandards.SelectedIndex);
        }

        private void UpdateLastAppliedSettings()
        {
            mComboBoxTVStandardsIndex = ComboBoxTVStandards.SelectedIndex;
        }

        private void ApplySettings()
        {
            try
            {
                // Writes only when the combo box is shown and the selection differs from the last
                // recorded index. Otherwise nothing is sent to the applier.
                if (ComboBoxTVStandards.Visible && (mComboBoxTVStandardsIndex != ComboBoxTVStandards.SelectedIndex))
                {
                    // The selected text is mapped back to a standard by comparing it with the same
                    // localized strings used to fill the list.
                    if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC"))
                    {
                        mOutputSettings.TVStandard = TVStandard.NTSC;
                    }
                    if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("TVStandardsPanel.PAL"))
                    {
                        mOutputSettings.TVStandard = TVStandard.PAL;
                    }
                    if ((string)ComboBoxTVStandards.Items[ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("TVStandardsPanel.PAL60"))
                    {
                        mOutputSettings.TVStandard = TVStandard.PAL60;
                    }
                   
                    // This panel is passed along with the settings. The change handlers below
                    // ignore notifications whose sender is this panel.
                    Applier.Apply(this,mOutputSettings);
                }
            }
            catch (DriverStateInvalidException ex)              // Device no longer Accessible by the Driver (changed res/clone mode)
            {
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ClosePanel()
        {
            // Requires the top-level control to be a FormControlPanel, which then shows the
            // previous sub-panel.
            FormControlPanel formControlPanel = (FormControlPanel)(this.TopLevelControl);

            formControlPanel.ShowPreviousSubPanel();
        }
        private void TVAdjustChanged(object sender, FeatureChanges changes)
        {
            try
            {
                // Notifications sent by this panel itself are ignored.
                if (sender != this)
                {
                    // A change in support or availability closes the panel instead of refreshing
                    // it.
                    if (((changes & FeatureChanges.Support) == FeatureChanges.Support) ||
                        ((changes & FeatureChanges.Availability)    == FeatureChanges.Availability))
                    {
                        ClosePanel();
                    }
                    else
                    {
                        // Any other change re-reads the supported list and the current standard,
                        // then resets the Apply baseline.
                        InitAllControls();
                        UpdateAllControls();

                        UpdateLastAppliedSettings();
                        UpdateApplyButton();
                    }
                }
            }

            catch (DriverStateInvalidException ex)              // Device no longer Accessible by the Driver (changed res/clone mode)
            {
                Log.WriteException(ex);
            }
        }

        private void OutputSettingsChanged(object sender)
        {
            try
            {
                if (sender != this)
                {
                    // External settings changes discard the user's unapplied selection, because
                    // the refresh reselects the current standard and records it.
                    InitAllControls();
                    UpdateAllControls();

                    UpdateLastAppliedSettings();
                    UpdateApplyButton();
                }
            }

            catch (DriverStateInvalidException ex)              // Device no longer Accessible by the Driver (changed res/clone mode)
            {
                Log.WriteException(ex);
            }
        }


        private void ComboBoxTVStandards_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only user-driven selection changes update the Apply button.
            if (!mInternalUpdate)
            {
                UpdateApplyButton();
            }
        }

        private void ImageLinkApply_Click(object sender, System.EventArgs e)
        {
            ApplySettings();

            // After applying, the selection is re-read from the settings, so the box shows the
            // value actually held, and that value becomes the new baseline.
            UpdateAllControls();

            UpdateLastAppliedSettings();
            UpdateApplyButton();
        }

        private void ImageLinkOK_Click(object sender, System.EventArgs e)
        {
            // ApplySettings catches its own exceptions, so the panel closes even when applying
            // fails.
            ApplySettings();
            
            ClosePanel();
        }

        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without writing anything, so any unapplied selection is discarded.
            ClosePanel();
        }
    }
}
