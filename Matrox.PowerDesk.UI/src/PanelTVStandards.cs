/*
 * Lets the user choose the broadcast standard of one TV output and apply it to that output's
 * settings. The page host sets InitialDevice, which builds an output-settings object and a TV
 * adjuster and subscribes to their change events. Each time the panel becomes visible, and
 * whenever another source changes the settings, four steps run in order: rebuild the list, select
 * the current standard, record that index as the last applied one, and update Apply. Apply writes
 * the chosen standard back and records it again; OK applies and closes; Cancel only closes. Being
 * hidden, the parent form closing or disposal turns the adjuster off and drops the event
 * subscriptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Matrox.ResourceManagement;
using Matrox.PowerDesk;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.ResourceManagement;


namespace Matrox.PowerDesk.UI
{
  /// <summary>
  /// Implements the page interfaces the control panel uses to show, title and validate
  /// device-specific panels; the host is expected to be a FormControlPanel.
  /// </summary>
  internal class PanelTVStandards : System.Windows.Forms.UserControl, IPageDeviceSpecific
	{
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkCancel;
		private System.Windows.Forms.Label LabelTVStandards;
		private System.Windows.Forms.ComboBox ComboBoxTVStandards;
		private SolleNix.ImageLink ImageLinkApply;

    private Matrox.PowerDesk.Devices.IOutput			mSourceOutput = null;
    /// <summary>
    /// Guards against subscribing twice, so the register and unregister methods can be called
    /// repeatedly without stacking handlers.
    /// </summary>
    private bool												mEventsRegistred = false;
    private Matrox.PowerDesk.Devices.IOutputSettings	mOutputSettings = null;
    private Matrox.PowerDesk.Features.TVAdjuster		mTVAdjuster = null;
    private System.Drawing.Image						mDefaultImage = null;
    private System.Windows.Forms.Form					mParentForm = null; //form or panel
    /// <summary>
    /// Combo index that was selected when the settings were last loaded or applied; Apply is
    /// enabled only while the current selection differs from it.
    /// </summary>
    private int												mComboBoxTVStandardsIndex = 0;
    /// <summary>
    /// True while code fills or selects the combo box, so SelectedIndexChanged does not treat those
    /// changes as user edits.
    /// </summary>
    private bool												mInternalUpdate = false;

    //Screentip support
    ControlDescriptionManager							mDescManager = null;


 		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PanelTVStandards()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

    //
    // IPowerDeskPage Implementation
    //
    #region IPowerDeskPage Implementation

    string IPowerDeskPage.TitleText
    {
      get {return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.TVStandard");}
    }

    System.Drawing.Image IPowerDeskPage.DefaultImage
    {
      get
      {
        if (mDefaultImage == null)
        {
          // Loaded once from the executing assembly and cached for later calls.
          mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Desktop Image.png");
        }

        return mDefaultImage;
      }
    }

    string IPowerDeskPage.DefaultDescriptionText
    {
      get {return StaticManagers.StringManager.GetString("TVStandardsPanel.Description.Default");}
    }

    /// <summary>
    /// Each handler is hooked only if its source already exists; a source that is still null when
    /// this runs is not subscribed later unless this is called again after unregistering.
    /// </summary>
    void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
    {
      if (!mEventsRegistred)
      {
        if (mParentForm != null)
        {
          mParentForm.Closing += new CancelEventHandler(ParentForm_Closing);
        }

        if (mOutputSettings != null)
        {
          mOutputSettings.OutputSettingsChanged += new OutputSettingsChangeHandler(OutputSettingsChanged);
        }

        if (mTVAdjuster != null)
        {
          mTVAdjuster.TVAdjustChanged += new FeatureChangeHandler(TVAdjustChanged);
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
          // Removing a new delegate instance works because .NET delegate equality compares target
          // and method, so it matches the one added earlier.
          mParentForm.Closing -= new CancelEventHandler(ParentForm_Closing);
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


    //
    // IPageDeviceSpecific Implementation
    //

    #region IPageDeviceSpecific Implementation
    
    object IPageDeviceSpecific.InitialDevice
    {
      get {return mSourceOutput;}

      set 
      {
        // A value that is not an IOutput leaves the stored output null and throws below.
        mSourceOutput = value as IOutput;
        if (mSourceOutput == null)
        {
          throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
        }
          

        // We need to unconfigured the previous device then configured the new one
        ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

        // The old adjuster is turned off before being dropped, so only the new output's adjuster
        // is active.
        if (mTVAdjuster != null)
        {
          mTVAdjuster.Adjust = false;
          mTVAdjuster = null;
        }

        // Events were unregistered first because the handlers are attached to these objects;
        // replacing the fields before unsubscribing would detach from the new objects and leave
        // the old ones still calling this panel.
        mOutputSettings = OutputSettings.FromOutput(mSourceOutput);

        mTVAdjuster = new TVAdjuster(this, mSourceOutput.PowerDeskCompatibleMonitor);
        mTVAdjuster.Adjust = true;

        ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

        // Update the UI only if it is visible
        if (Visible)
        {
          InitAllControls();
          UpdateAllControls();
          UpdateLastAppliedSettings();
          UpdateApplyButton();
        }
      }
    }

    void IPageDeviceSpecific.Refresh()
    {
      // Do nothing, need to avoid the panel closing itself if UI is activated
    }


    /// <summary>
    /// Only checks that the output is still valid; on failure details holds the formatted
    /// invalid-page message with this panel's title, followed by a new line and the device-invalid
    /// text.
    /// </summary>
    bool IPageDeviceSpecific.Validate(out string details)
    {
      bool validated = true;
      bool deviceValid = true;
      details = "";

      if (!mSourceOutput.Valid)
      {
        validated = deviceValid = false;
      }

      if (!validated)
      {
        string message = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
        details = String.Format(message, ((IPowerDeskPage)this).TitleText);
      }

      if (!deviceValid)
      {
        details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
      }

      return validated;
    }
    #endregion

 		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelTVStandards));
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.LabelTVStandards = new System.Windows.Forms.Label();
			this.ComboBoxTVStandards = new System.Windows.Forms.ComboBox();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.SuspendLayout();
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
			this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlLightLight;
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
			this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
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
			// LabelTVStandards
			// 
			this.LabelTVStandards.AccessibleDescription = ((string)(resources.GetObject("LabelTVStandards.AccessibleDescription")));
			this.LabelTVStandards.AccessibleName = ((string)(resources.GetObject("LabelTVStandards.AccessibleName")));
			this.LabelTVStandards.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTVStandards.Anchor")));
			this.LabelTVStandards.AutoSize = ((bool)(resources.GetObject("LabelTVStandards.AutoSize")));
			this.LabelTVStandards.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTVStandards.Dock")));
			this.LabelTVStandards.Enabled = ((bool)(resources.GetObject("LabelTVStandards.Enabled")));
			this.LabelTVStandards.Font = ((System.Drawing.Font)(resources.GetObject("LabelTVStandards.Font")));
			this.LabelTVStandards.Image = ((System.Drawing.Image)(resources.GetObject("LabelTVStandards.Image")));
			this.LabelTVStandards.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVStandards.ImageAlign")));
			this.LabelTVStandards.ImageIndex = ((int)(resources.GetObject("LabelTVStandards.ImageIndex")));
			this.LabelTVStandards.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTVStandards.ImeMode")));
			this.LabelTVStandards.Location = ((System.Drawing.Point)(resources.GetObject("LabelTVStandards.Location")));
			this.LabelTVStandards.Name = "LabelTVStandards";
			this.LabelTVStandards.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTVStandards.RightToLeft")));
			this.LabelTVStandards.Size = ((System.Drawing.Size)(resources.GetObject("LabelTVStandards.Size")));
			this.LabelTVStandards.TabIndex = ((int)(resources.GetObject("LabelTVStandards.TabIndex")));
			this.LabelTVStandards.Text = resources.GetString("LabelTVStandards.Text");
			this.LabelTVStandards.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVStandards.TextAlign")));
			this.LabelTVStandards.Visible = ((bool)(resources.GetObject("LabelTVStandards.Visible")));
			// 
			// ComboBoxTVStandards
			// 
			this.ComboBoxTVStandards.AccessibleDescription = ((string)(resources.GetObject("ComboBoxTVStandards.AccessibleDescription")));
			this.ComboBoxTVStandards.AccessibleName = ((string)(resources.GetObject("ComboBoxTVStandards.AccessibleName")));
			this.ComboBoxTVStandards.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxTVStandards.Anchor")));
			this.ComboBoxTVStandards.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxTVStandards.BackgroundImage")));
			this.ComboBoxTVStandards.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxTVStandards.Dock")));
			this.ComboBoxTVStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTVStandards.Enabled = ((bool)(resources.GetObject("ComboBoxTVStandards.Enabled")));
			this.ComboBoxTVStandards.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxTVStandards.Font")));
			this.ComboBoxTVStandards.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxTVStandards.ImeMode")));
			this.ComboBoxTVStandards.IntegralHeight = ((bool)(resources.GetObject("ComboBoxTVStandards.IntegralHeight")));
			this.ComboBoxTVStandards.ItemHeight = ((int)(resources.GetObject("ComboBoxTVStandards.ItemHeight")));
			this.ComboBoxTVStandards.Items.AddRange(new object[] {
																	 resources.GetString("ComboBoxTVStandards.Items.Items"),
																	 resources.GetString("ComboBoxTVStandards.Items.Items1"),
																	 resources.GetString("ComboBoxTVStandards.Items.Items2")});
			this.ComboBoxTVStandards.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxTVStandards.Location")));
			this.ComboBoxTVStandards.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxTVStandards.MaxDropDownItems")));
			this.ComboBoxTVStandards.MaxLength = ((int)(resources.GetObject("ComboBoxTVStandards.MaxLength")));
			this.ComboBoxTVStandards.Name = "ComboBoxTVStandards";
			this.ComboBoxTVStandards.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxTVStandards.RightToLeft")));
			this.ComboBoxTVStandards.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxTVStandards.Size")));
			this.ComboBoxTVStandards.TabIndex = ((int)(resources.GetObject("ComboBoxTVStandards.TabIndex")));
			this.ComboBoxTVStandards.Text = resources.GetString("ComboBoxTVStandards.Text");
			this.ComboBoxTVStandards.Visible = ((bool)(resources.GetObject("ComboBoxTVStandards.Visible")));
			this.ComboBoxTVStandards.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTVStandards_SelectedIndexChanged);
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
			// PanelTVStandards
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
																		ComboBoxTVStandards,
																		ImageLinkApply,
																		LabelTVStandards,
																		ImageLinkOK,
																		ImageLinkCancel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelTVStandards";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelTVStandards_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelTVStandards_Load);
			this.ResumeLayout(false);

		}
		#endregion

    private void PanelTVStandards_Load(object sender, System.EventArgs e)
    {
      // The form found here is the one whose Closing event the register method hooks.
      mParentForm = FindForm(); // could also be a panel if the current panel is used as a sub one

      // Screen tip support
      FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;

      mDescManager = formControlPanel.ControlDescriptionManager;
      if (mDescManager != null)
      {
        string tvStandardDesc = StaticManagers.StringManager.GetString("TVStandardsPanel.Description.TVStandard");
        string applyDesc      = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
        string OKDesc         = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
        string CancelDesc     = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");

        mDescManager.AddControl(LabelTVStandards, tvStandardDesc);
        mDescManager.AddControl(ComboBoxTVStandards, tvStandardDesc);
        mDescManager.AddControl(ImageLinkApply, applyDesc);
        mDescManager.AddControl(ImageLinkOK, OKDesc);
        mDescManager.AddControl(ImageLinkCancel, CancelDesc);
      }
    }

    private void ParentForm_Closing(object sender, CancelEventArgs e)
    {
      // Turning the adjuster off when the window closes releases it even if the panel is never
      // hidden first.
      if ((mTVAdjuster != null) && (mTVAdjuster.Adjust))
      {
        mTVAdjuster.Adjust = false;
        mTVAdjuster = null;
      }
    }

    private void PanelTVStandards_VisibleChanged(object sender, System.EventArgs e)
    {
      if (Visible) // Just become visible
      {
        // Order matters: the list must be rebuilt before selecting the current standard, and the
        // selection must be recorded before Apply is compared with it, which leaves Apply
        // disabled.
        InitAllControls();
        UpdateAllControls();
        UpdateLastAppliedSettings();
        UpdateApplyButton();
      }
      else // Just become invisible
      {
        // Hiding turns the adjuster off and clears it; only the InitialDevice setter creates a new
        // one.
        if (mTVAdjuster != null)
        {
          mTVAdjuster.Adjust = false;
          ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
          mTVAdjuster = null;
        }
      }
    }

    /// <summary>
    /// Fills the combo box with the supported standards, always in the order NTSC, PAL, PAL60,
    /// skipping unsupported ones; for example, support for PAL and PAL60 gives the items PAL at 0
    /// and PAL60 at 1. If the standard setting is not supported at all, the label and combo box are
    /// hidden and UpdateAllControls then skips selection.
    /// </summary>
    private void InitAllControls()
    {
      mInternalUpdate = true;

      try
      {
        ComboBoxTVStandards.Items.Clear();

        if (mOutputSettings.IsSupported(OutputSettingsId.TVStandard))
        {
          ComboBoxTVStandards.Visible = true;
          LabelTVStandards.Visible = true;
            
          TVStandard[] tvStandards = mOutputSettings.SupportedTVStandards;

          if (Array.IndexOf(tvStandards, TVStandard.NTSC) != -1)
          {
            ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC"));
          }

          if (Array.IndexOf(tvStandards, TVStandard.PAL) != -1)
          {
            ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.PAL"));
          }
          
          if (Array.IndexOf(tvStandards, TVStandard.PAL60) != -1)
          {
            ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("TVStandardsPanel.PAL60"));
          }

          // Supported but not adjustable shows the list disabled.
          ComboBoxTVStandards.Enabled = mOutputSettings.IsAdjustable(OutputSettingsId.TVStandard);
        }
        else
        {
          ComboBoxTVStandards.Visible = false;
          LabelTVStandards.Visible = false;
        }
      }
      catch (DriverStateInvalidException dsiException)
      {
        Log.WriteException(dsiException);
      }
      catch (Exception exception)
      {
        Log.WriteException(exception);
        MessageBoxEx.ShowOwnedWithDetails(
          this,
          StaticManagers.StringManager.GetString("Message.Text.Error"),
          exception.Message,
          StaticManagers.StringManager.GetString("Message.Caption.Error"),
          MessageBoxExButtons.OK,
          MessageBoxIcon.Error);
      }

      mInternalUpdate = false;
    }

    /// <summary>
    /// Maps the output's current standard to its localized text and selects the combo item with the
    /// same text. Example: items PAL, PAL60 with current standard PAL60 selects index 1. An
    /// unlisted value falls back to the NTSC text, and if no item matches, index 0 stays selected.
    /// </summary>
    private void UpdateAllControls()
    {
      mInternalUpdate = true;

      try
      {
        if (ComboBoxTVStandards.Visible)
        {
          string tvStandardText = "";

          switch (mOutputSettings.TVStandard)
          {
            case TVStandard.NTSC:
              tvStandardText = StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC");
              break;

            case TVStandard.PAL:
              tvStandardText = StaticManagers.StringManager.GetString("TVStandardsPanel.PAL");
              break;

            case TVStandard.PAL60:
              tvStandardText = StaticManagers.StringManager.GetString("TVStandardsPanel.PAL60");
              break;

            default:
              tvStandardText = StaticManagers.StringManager.GetString("TVStandardsPanel.NTSC"); 
              break;
          }

          ComboBoxTVStandards.SelectedIndex = 0;
          for (int index = 0; index < ComboBoxTVStandards.Items.Count; index++)
          {
            if (tvStandardText == (string)ComboBoxTVStandards.Items[index])
            {
              ComboBoxTVStandards.SelectedIndex = index;
            }
          }
        }
      }
      catch (DriverStateInvalidException dsiException)
      {
        Log.WriteException(dsiException);
      }
      catch (Exception exception)
      {
        Log.WriteException(exception);
        MessageBoxEx.ShowOwnedWithDetails(
          this,
          StaticManagers.StringManager.GetString("Message.Text.Error"),
          exception.Message,
          StaticManagers.StringManager.GetString("Message.Caption.Error"),
          MessageBoxExButtons.OK,
          MessageBoxIcon.Error);
      }

      mInternalUpdate = false;
    }

    private void UpdateApplyButton()
    {
      // Example: last applied index 1, user picks 0, so Apply is enabled; picking 1 again disables
      // it.
      ImageLinkApply.Enabled = (mComboBoxTVStandardsIndex != ComboBoxTVStandards.SelectedIndex);
    }

    private void UpdateLastAppliedSettings()
    {
      mComboBoxTVStandardsIndex = ComboBoxTVStandards.SelectedIndex;
    }

    /// <summary>
    /// Nothing is written when the list is hidden or the selection equals the last applied index.
    /// The selected item's text is compared with each localized name to pick the enum value,
    /// mirroring how InitAllControls built the list.
    /// </summary>
    private void ApplySettings()
    {
      try
      {
        if (ComboBoxTVStandards.Visible &&
          mComboBoxTVStandardsIndex != ComboBoxTVStandards.SelectedIndex)
        {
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

          // This panel is passed as the source; the change handlers below ignore events whose
          // sender is this panel.
          Applier.Apply(this, mOutputSettings);
        }
      }
      catch (DriverStateInvalidException dsiException)
      {
        Log.WriteException(dsiException);
      }
      catch (Exception exception)
      {
        Log.WriteException(exception);
        MessageBoxEx.ShowOwnedWithDetails(
          this,
          StaticManagers.StringManager.GetString("Message.Text.Error"),
          exception.Message,
          StaticManagers.StringManager.GetString("Message.Caption.Error"),
          MessageBoxExButtons.OK,
          MessageBoxIcon.Error);
      }
    }

    private void ClosePanel()
    {
      FormControlPanel formControlPanel;

      formControlPanel = (FormControlPanel)this.TopLevelControl;

      // Returns the host to the sub-panel shown before this one.
      formControlPanel.ShowPreviousSubPanel();
    }


    //Event Handlers
    private void TVAdjustChanged(object sender, FeatureChanges changes)
    {
      try
      {
        if (sender != this) //NOP if the current panel is the sender
        {
          // Both flag tests use a mask equal to the flag, so a change set containing Monitor or
          // AllDevices returns to the previous panel instead of refreshing.
          if (((changes & FeatureChanges.Monitor) == FeatureChanges.Monitor) ||
            ((changes & FeatureChanges.AllDevices) == FeatureChanges.AllDevices))
          {
            ClosePanel();
          }
          else
          {
            // Any other change from another source rebuilds the list and resets the last-applied
            // index to the new current value.
            InitAllControls();
            UpdateAllControls();
            UpdateLastAppliedSettings();
            UpdateApplyButton();
          }
        }
      }
      catch (DriverStateInvalidException dsiException)
      {
        Log.WriteException(dsiException);
      }
    }

    private void OutputSettingsChanged(object sender)
    {
      try
      {
        if (sender != this) //NOP if the current panel is the sender
        {
          InitAllControls();
          UpdateAllControls();
          UpdateLastAppliedSettings();
          UpdateApplyButton();
        }
      }
      catch (DriverStateInvalidException dsiException)
      {
        Log.WriteException(dsiException);
      }
    }

    /// <summary>
    /// Only user selections reach UpdateApplyButton; programmatic changes are filtered by
    /// mInternalUpdate.
    /// </summary>
    private void ComboBoxTVStandards_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!mInternalUpdate)
      {
        UpdateApplyButton();
      }
    }

    private void ImageLinkApply_Click(object sender, System.EventArgs e)
    {
      ApplySettings();
      // Re-reading the settings and recording the result makes the last-applied index match what
      // was written, which disables Apply again.
      UpdateAllControls();
      UpdateLastAppliedSettings();
      UpdateApplyButton();
    }

    private void ImageLinkOK_Click(object sender, System.EventArgs e)
    {
      ApplySettings();
      // The panel closes even if applying failed, since ApplySettings handles its own errors.
      ClosePanel();
    }

    private void ImageLinkCancel_Click(object sender, System.EventArgs e)
    {
      ClosePanel();
    }
  } // end of class PanelTVStandards
}// end of namespace Matrox.PowerDesk.UI
