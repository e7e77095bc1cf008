/*
 * Settings page for video playback that sits inside the host FormControlPanel and is bound to one
 * adapter through InitialDevice. Setting the device resolves the adapter, its safe display, the
 * mDVDMaxDH feature object and the adapter settings, and subscribes to their change events; device
 * switches and Dispose detach those handlers again. Whenever the page is shown or a source reports
 * a change, InitControls works out which rows are visible and usable from the adapter's outputs.
 * UpdateAllControls then loads current values into the checkboxes, with mInternalUpdate set so
 * their CheckedChanged handlers do not write those values back. User edits go through
 * Applier.PromptAndApply and then refresh the page, and the links open sibling panels or the
 * hotkeys dialog.
 */
extern alias DVDMaxPlugIn;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.UI.Properties;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for PanelVideoPlayback.
	/// </summary>
	internal class PanelVideoPlayback : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

#region Windows Form Designer generated code

		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkDVDMaxSettings;
		private System.Windows.Forms.CheckBox CheckBoxUseDVDMax;
		private ImageLink ImageLinkHotKeys;
        private ImageLink ImageLinkVideoTVImage;
        private ImageLink ImageLinkVideoMonitorImage;
        private CheckBox CheckBoxMotionComp;
        private Panel PanelTasks;
        private Panel PanelUseDVDMax;
        private Panel PanelDVDMaxSettings;
        private Panel PanelMotionComp;
        private Panel PanelVideoMonitorImage;
        private Panel PanelVideoTVImage;
        private Panel PanelUseVideoOverlay;
        private CheckBox CheckBoxUseVideoOverlay;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelVideoPlayback));
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.ImageLinkDVDMaxSettings = new SolleNix.ImageLink();
            this.ImageLinkVideoTVImage = new SolleNix.ImageLink();
            this.ImageLinkVideoMonitorImage = new SolleNix.ImageLink();
            this.CheckBoxUseDVDMax = new System.Windows.Forms.CheckBox();
            this.ImageLinkHotKeys = new SolleNix.ImageLink();
            this.CheckBoxMotionComp = new System.Windows.Forms.CheckBox();
            this.PanelTasks = new System.Windows.Forms.Panel();
            this.PanelMotionComp = new System.Windows.Forms.Panel();
            this.PanelVideoTVImage = new System.Windows.Forms.Panel();
            this.PanelVideoMonitorImage = new System.Windows.Forms.Panel();
            this.PanelDVDMaxSettings = new System.Windows.Forms.Panel();
            this.PanelUseDVDMax = new System.Windows.Forms.Panel();
            this.PanelUseVideoOverlay = new System.Windows.Forms.Panel();
            this.CheckBoxUseVideoOverlay = new System.Windows.Forms.CheckBox();
            this.PanelTasks.SuspendLayout();
            this.PanelMotionComp.SuspendLayout();
            this.PanelVideoTVImage.SuspendLayout();
            this.PanelVideoMonitorImage.SuspendLayout();
            this.PanelDVDMaxSettings.SuspendLayout();
            this.PanelUseDVDMax.SuspendLayout();
            this.PanelUseVideoOverlay.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // ImageLinkDVDMaxSettings
            // 
            this.ImageLinkDVDMaxSettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDVDMaxSettings, "ImageLinkDVDMaxSettings");
            this.ImageLinkDVDMaxSettings.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkDVDMaxSettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDVDMaxSettings.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkDVDMaxSettings.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDVDMaxSettings.Margin = 8;
            this.ImageLinkDVDMaxSettings.Name = "ImageLinkDVDMaxSettings";
            this.ImageLinkDVDMaxSettings.TabStop = true;
            this.ImageLinkDVDMaxSettings.Click += new System.EventHandler(this.ImageLinkDVDMaxSettings_Click);
            // 
            // ImageLinkVideoTVImage
            // 
            this.ImageLinkVideoTVImage.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkVideoTVImage, "ImageLinkVideoTVImage");
            this.ImageLinkVideoTVImage.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkVideoTVImage.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkVideoTVImage.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkVideoTVImage.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkVideoTVImage.Margin = 8;
            this.ImageLinkVideoTVImage.Name = "ImageLinkVideoTVImage";
            this.ImageLinkVideoTVImage.TabStop = true;
            this.ImageLinkVideoTVImage.Click += new System.EventHandler(this.ImageLinkVideoTVImage_Click);
            // 
            // ImageLinkVideoMonitorImage
            // 
            this.ImageLinkVideoMonitorImage.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkVideoMonitorImage, "ImageLinkVideoMonitorImage");
            this.ImageLinkVideoMonitorImage.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkVideoMonitorImage.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkVideoMonitorImage.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkVideoMonitorImage.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkVideoMonitorImage.Margin = 8;
            this.ImageLinkVideoMonitorImage.Name = "ImageLinkVideoMonitorImage";
            this.ImageLinkVideoMonitorImage.TabStop = true;
            this.ImageLinkVideoMonitorImage.Click += new System.EventHandler(this.ImageLinkVideoMonitorImage_Click);
            // 
            // CheckBoxUseDVDMax
            // 
            resources.ApplyResources(this.CheckBoxUseDVDMax, "CheckBoxUseDVDMax");
            this.CheckBoxUseDVDMax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CheckBoxUseDVDMax.Name = "CheckBoxUseDVDMax";
            this.CheckBoxUseDVDMax.CheckedChanged += new System.EventHandler(this.CheckBoxUseDVDMax_CheckedChanged);
            // 
            // ImageLinkHotKeys
            // 
            this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkHotKeys, "ImageLinkHotKeys");
            this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
            this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHotKeys.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
            this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
            this.ImageLinkHotKeys.TabStop = true;
            this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
            // 
            // CheckBoxMotionComp
            // 
            resources.ApplyResources(this.CheckBoxMotionComp, "CheckBoxMotionComp");
            this.CheckBoxMotionComp.Name = "CheckBoxMotionComp";
            this.CheckBoxMotionComp.CheckedChanged += new System.EventHandler(this.CheckBoxMotionComp_CheckedChanged);
            // 
            // PanelTasks
            // 
            resources.ApplyResources(this.PanelTasks, "PanelTasks");
            this.PanelTasks.Controls.Add(this.PanelMotionComp);
            this.PanelTasks.Controls.Add(this.PanelVideoTVImage);
            this.PanelTasks.Controls.Add(this.PanelVideoMonitorImage);
            this.PanelTasks.Controls.Add(this.PanelDVDMaxSettings);
            this.PanelTasks.Controls.Add(this.PanelUseDVDMax);
            this.PanelTasks.Controls.Add(this.PanelUseVideoOverlay);
            this.PanelTasks.Name = "PanelTasks";
            this.PanelTasks.TabStop = true;
            // 
            // PanelMotionComp
            // 
            this.PanelMotionComp.Controls.Add(this.CheckBoxMotionComp);
            resources.ApplyResources(this.PanelMotionComp, "PanelMotionComp");
            this.PanelMotionComp.Name = "PanelMotionComp";
            this.PanelMotionComp.TabStop = true;
            // 
            // PanelVideoTVImage
            // 
            this.PanelVideoTVImage.Controls.Add(this.ImageLinkVideoTVImage);
            resources.ApplyResources(this.PanelVideoTVImage, "PanelVideoTVImage");
            this.PanelVideoTVImage.Name = "PanelVideoTVImage";
            this.PanelVideoTVImage.TabStop = true;
            // 
            // PanelVideoMonitorImage
            // 
            this.PanelVideoMonitorImage.Controls.Add(this.ImageLinkVideoMonitorImage);
            resources.ApplyResources(this.PanelVideoMonitorImage, "PanelVideoMonitorImage");
            this.PanelVideoMonitorImage.Name = "PanelVideoMonitorImage";
            this.PanelVideoMonitorImage.TabStop = true;
            // 
            // PanelDVDMaxSettings
            // 
            this.PanelDVDMaxSettings.Controls.Add(this.ImageLinkDVDMaxSettings);
            resources.ApplyResources(this.PanelDVDMaxSettings, "PanelDVDMaxSettings");
            this.PanelDVDMaxSettings.Name = "PanelDVDMaxSettings";
            this.PanelDVDMaxSettings.TabStop = true;
            // 
            // PanelUseDVDMax
            // 
            this.PanelUseDVDMax.Controls.Add(this.CheckBoxUseDVDMax);
            resources.ApplyResources(this.PanelUseDVDMax, "PanelUseDVDMax");
            this.PanelUseDVDMax.Name = "PanelUseDVDMax";
            this.PanelUseDVDMax.TabStop = true;
            // 
            // PanelUseVideoOverlay
            // 
            this.PanelUseVideoOverlay.Controls.Add(this.CheckBoxUseVideoOverlay);
            resources.ApplyResources(this.PanelUseVideoOverlay, "PanelUseVideoOverlay");
            this.PanelUseVideoOverlay.Name = "PanelUseVideoOverlay";
            this.PanelUseVideoOverlay.TabStop = true;
            // 
            // CheckBoxUseVideoOverlay
            // 
            resources.ApplyResources(this.CheckBoxUseVideoOverlay, "CheckBoxUseVideoOverlay");
            this.CheckBoxUseVideoOverlay.Name = "CheckBoxUseVideoOverlay";
            this.CheckBoxUseVideoOverlay.CheckedChanged += new System.EventHandler(this.CheckBoxUseVideoOverlay_CheckedChanged);
            // 
            // PanelVideoPlayback
            // 
            this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
            this.Controls.Add(this.PanelTasks);
            this.Controls.Add(this.ImageLinkHotKeys);
            this.Controls.Add(this.ImageLinkBack);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelVideoPlayback";
            this.VisibleChanged += new System.EventHandler(this.PanelVideoPlayback_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelVideoPlayback_Load);
            this.PanelTasks.ResumeLayout(false);
            this.PanelMotionComp.ResumeLayout(false);
            this.PanelVideoTVImage.ResumeLayout(false);
            this.PanelVideoMonitorImage.ResumeLayout(false);
            this.PanelDVDMaxSettings.ResumeLayout(false);
            this.PanelUseDVDMax.ResumeLayout(false);
            this.PanelUseVideoOverlay.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
#endregion

		/// <summary>
		/// The page holds no adapter until InitialDevice is set; the visibility and update logic
		/// below depends on mAdapter and mAdapterSettings being assigned first.
		/// </summary>
		public PanelVideoPlayback()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		#region IPowerDeskPage Members

		string IPowerDeskPage.TitleText
		{
			get { return StaticManagers.StringManager.GetString("PanelTitle.VideoPlaybackSettings"); }
		}

        /// <summary>
        /// Caches the image resource on first read, so later reads return the same Image instance.
        /// </summary>
        private Image mDefaultImage;
        Image IPowerDeskPage.DefaultImage
        {
            get 
            {
                if(mDefaultImage == null)
                {
                    mDefaultImage = Resources.DVD_Settings;
                }
                return mDefaultImage;
            }
        }

		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.Default"); }
		}

        /// <summary>
        /// Guards against subscribing twice or unsubscribing handlers that were never added, since
        /// the setter and Dispose can both call the register and unregister pair.
        /// </summary>
        private bool mEventsRegistred = false;

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
            if (!mEventsRegistred)
            {
                if (mDVDMaxDH != null)
                {
                    // Skipped when DVDMax is unsupported and mDVDMaxDH was never assigned, so only
                    // the settings event is watched in that case.
                    mDVDMaxDH.DVDMaxChanged += new FeatureChangeHandler(DVDMaxChanged);
                }

                if (mAdapterSettings != null)
                {
                    mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler(AdapterSettingsChanged);
                }
                mEventsRegistred = true;
            }
        }

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
            if (mEventsRegistred)
            {
                if (mDVDMaxDH != null)
                {
                    // Removing a newly built delegate works because C# delegate equality compares
                    // the target and the method, so it matches the instance added earlier.
                    mDVDMaxDH.DVDMaxChanged -= new FeatureChangeHandler(DVDMaxChanged);
                }

                if (mAdapterSettings != null)
                {
                    mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler(AdapterSettingsChanged);
                }
                mEventsRegistred = false;
            }
        }

		#endregion

        #region IPageDeviceSpecific members

        private ControlDescriptionManager mDescManager;

        private IDVDMaxDualHead mDVDMaxDH;
        private IPowerDeskCompatibleAdapterSettings mAdapterSettings;
        private IPowerDeskCompatibleDisplay mSafeDisplay;
        private IPowerDeskCompatibleAdapter mAdapter;
        /// <summary>
        /// True while code is writing into the checkboxes, so their CheckedChanged handlers return
        /// early instead of applying the value they were just given.
        /// </summary>
        private bool mInternalUpdate = false;

        /// <summary>
        /// Refreshed on every InitialDevice set and read by InitControls, UpdateAllControls and the
        /// DVDMax checkbox handler.
        /// </summary>
        private bool mDVDMaxSupported;
        /// <summary>
        /// Set by InitControls; combined with the overlay checkbox to enable the monitor row.
        /// </summary>
        private bool mAdjustVideoMonitorSupported;
        /// <summary>
        /// Set by InitControls when a certified attached TV exists, or when a TV output is driven
        /// by DVDMax or clone; combined with the overlay checkbox to enable the TV row.
        /// </summary>
        private bool mAdjustVideoTVSupported;

        IDevice IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapter;
            }
            set
            {
                // An incompatible device is rejected before any field changes, so the page keeps
                // its previous adapter.
                if (!PowerDeskCompatibleAdapter.IsCompatible(value as IAdapter))
                {
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
                }

                IAdapter oldAdapter = mAdapter;
                IPowerDeskCompatibleDisplay oldSafeDisplay = null;
                // The old safe display is only meaningful when an adapter was already set; on the
                // first call both old values stay null, so the Equals checks below mark the
                // adapter as new.
                if (mAdapter != null)
                {
                    oldSafeDisplay = mSafeDisplay;
                }

                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(value as IAdapter);
                mSafeDisplay = mAdapter.SafeDisplay;

                bool newAdapter = false;
                // A change of either the adapter or its safe display counts as new, and both cause
                // the feature and settings objects to be fetched again.
                if (!mAdapter.Equals(oldAdapter) || !mSafeDisplay.Equals(oldSafeDisplay))
                {
                    newAdapter = true;
                }

                // Recomputed on every set, including repeated sets of the same device from
                // Refresh.
                mDVDMaxSupported = DVDMax.IsSupported(mAdapter);

                // The block also runs again while mDVDMaxDH is still null, which stays the case on
                // every set for an adapter without DVDMax support.
                if (newAdapter || mDVDMaxDH == null || mAdapterSettings == null)
                {
                    ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

                    if (mDVDMaxSupported)
                    {
                        mDVDMaxDH = DVDMaxDualHeadSingleton.GetInstance(mAdapter);
                    }
                    mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

                    ((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
                }

                if (this.Visible)
                {
                    // This test must not be removed since the InitialDevice is supposed to
                    // commit the new values when the panel is not visible
                    InitControls();
                    UpdateAllControls();
                }
            }
        }

        void IPageDeviceSpecific.Refresh()
        {
            // Reassigns the current device to rerun the setter: support flags are recomputed and,
            // if the page is visible, its controls are rebuilt; an unset device leaves the page
            // untouched.
            IDevice device = ((IPageDeviceSpecific)this).InitialDevice;
            if (device != null)
            {
                ((IPageDeviceSpecific)this).InitialDevice = device;
            }
        }

        /// <summary>
        /// Returns false when the adapter is invalid or the page has nothing to show for it.
        /// Example: a valid adapter with a Medical UI style yields the formatted page-invalid text
        /// followed by a line with NothingAvailable. Because the second check requires a valid
        /// adapter, at most one reason line is appended.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool success = true;
            bool deviceIsValid = true;
            bool elementsDisplayed = true;
            details = "";

            if (!mAdapter.Valid)
            {
                success = deviceIsValid = false;
            }

            if (mAdapter.Valid && !PanelShouldBeDisplayed(mAdapter))
            {
                success = elementsDisplayed = false;
            }

            if (!success)
            {
                string str = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = string.Format(str, ((IPowerDeskPage)this).TitleText);
            }
            if (!deviceIsValid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
            if (!elementsDisplayed)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }
            return success;
        }

        /// <summary>
        /// Static so callers can decide whether to offer this page without creating it;
        /// incompatible adapters and the Medical and Aurora UI styles give false.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            bool result = false;
            try
            {
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                    if (pdAdapter.UIStyle != UIStyle.Medical &&
                        pdAdapter.UIStyle != UIStyle.Aurora)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }

            return result;
        }
        #endregion

        #region Events management
		private void PanelVideoPlayback_Load(object sender, EventArgs e)
		{
			// The cast assumes the page is hosted in a FormControlPanel; in any other top-level
			// control it throws.
			FormControlPanel formControlPanel = (FormControlPanel) this.TopLevelControl;
			mDescManager = formControlPanel.ControlDescriptionManager;

            string descVideoTVImage = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.VideoTVImage");
            string descDVDMaxSettings = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.DVDMaxSettings");
            string descUseDVDMax = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.UseDVDMax");
			string descVideoMonitorImage = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.VideoMonitorImage");
			string descMotionComp = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.MotionComp");
			string descUseVideoOverlay = StaticManagers.StringManager.GetString("PanelVideoPlayback.Description.UseVideoOverlay");
			string descHotKeys = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");
			string descBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");

            // Each checkbox or link and the panel that holds it are registered with the same text,
            // so either one maps to the same description.
            mDescManager.AddControl(this.CheckBoxUseDVDMax, descUseDVDMax);
            mDescManager.AddControl(this.ImageLinkDVDMaxSettings, descDVDMaxSettings);
            mDescManager.AddControl(this.PanelDVDMaxSettings, descDVDMaxSettings);
			mDescManager.AddControl(ImageLinkVideoTVImage, descVideoTVImage);
			mDescManager.AddControl(PanelVideoTVImage, descVideoTVImage);
			mDescManager.AddControl(ImageLinkVideoMonitorImage, descVideoMonitorImage);
			mDescManager.AddControl(PanelVideoMonitorImage, descVideoMonitorImage);
			mDescManager.AddControl(CheckBoxMotionComp, descMotionComp);
			mDescManager.AddControl(PanelMotionComp, descMotionComp);
			mDescManager.AddControl(CheckBoxUseVideoOverlay, descUseVideoOverlay);
			mDescManager.AddControl(PanelUseVideoOverlay, descUseVideoOverlay);
			mDescManager.AddControl(ImageLinkHotKeys, descHotKeys);
			mDescManager.AddControl(ImageLinkBack, descBack);
		}

		private void PanelVideoPlayback_VisibleChanged(object sender, EventArgs e)
		{
			// Refreshes only when the page becomes visible; hiding it leaves the controls as they
			// were.
			if (this.Visible)
			{
				InitControls();
				UpdateAllControls();
			}
		}

        private void InitControls()
        {
            mInternalUpdate = true;
            try
            {
                // A new hotkeys plug-in is built on each call; the link is shown only if at least
                // one item is supported, so an empty item list hides it.
                IHotkeysPlugIn hotkeysPlugin = new DVDMaxPlugIn::Matrox.PowerDesk.DVDMax.DVDMaxHotKeys();
                bool hotkeyFound = false;
                foreach (IHotkeysItem item in hotkeysPlugin.Items)
                {
                    if (item.Supported)
                    {
                        hotkeyFound = true;
                        break;
                    }
                }
                ImageLinkHotKeys.Visible = hotkeyFound;

                this.PanelMotionComp.Visible = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.MotionCompensation);

                // Visibility of the overlay row follows whether the OverlaySupport setting is
                // adjustable.
                this.PanelUseVideoOverlay.Visible = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.OverlaySupport);

                {
                    bool foundTV = false;
                    bool foundCertifiedAttachedTV = false;
                    bool foundUsableTV = false;
                    bool dvdMaxOnTV = false;
                    bool cloneOnTV = false;
                    bool overlayPresentOnMonitor = false;

                    // Attached outputs are scanned first: any TV monitor marks a certified
                    // attached TV, and a non-TV output with an overlay enables the monitor row.
                    foreach (IAttachedOutput output in mAdapter.AttachedOutputs)
                    {
                        IPowerDeskCompatibleMonitor monitor = PowerDeskCompatibleMonitor.FromOutput(output);
                        if (monitor.Type == MonitorType.TV)
                        {
                            foundCertifiedAttachedTV = true;
                        }
                        else if (output.OverlayPresent)
                        {
                            overlayPresentOnMonitor = true;
                        }
                    }
                    // Without an attached TV, all outputs are searched for the first TV, and its
                    // UsableForFeatures flag is recorded; a failing output is logged and the
                    // search moves on.
                    if (!foundCertifiedAttachedTV)
                    {
                        foreach (IOutput output in mAdapter.Outputs)
                        {
                            try
                            {
                                IPowerDeskCompatibleMonitor monitor = PowerDeskCompatibleMonitor.FromOutput(output);

                                if(monitor.Type == MonitorType.TV)
                                {
                                    foundTV = true;
                                    foundUsableTV = output.UsableForFeatures;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.WriteException(ex);
                            }
                        }
                    }

                    // DVDMax and clone state are consulted only for a TV found in that second
                    // search. Example: an unattached usable TV with DVDMax active gives dvdMaxOnTV
                    // true, so the TV row is both visible and enabled.
                    if (mDVDMaxSupported && foundTV && foundUsableTV)
                    {
                        dvdMaxOnTV = mDVDMaxDH.Active;
                    }
                    if (foundTV && Clone.IsSupported(mAdapter))
                    {
                        cloneOnTV = CloneDualHeadSingleton.GetInstance(mAdapter).Active;
                    }

                    mAdjustVideoTVSupported = (foundCertifiedAttachedTV || dvdMaxOnTV || cloneOnTV);

                    // Equivalent to foundCertifiedAttachedTV or foundTV: a detected TV that is
                    // neither certified nor driven by DVDMax or clone shows the row but leaves it
                    // disabled.
                    this.PanelVideoTVImage.Visible = (foundCertifiedAttachedTV ? true : foundTV);
                    this.PanelVideoTVImage.Enabled = mAdjustVideoTVSupported;

                    mAdjustVideoMonitorSupported = overlayPresentOnMonitor;
                    this.PanelVideoMonitorImage.Visible = this.PanelVideoMonitorImage.Enabled = mAdjustVideoMonitorSupported;
                }

                // Every caller runs UpdateAllControls right after this method, which narrows these
                // two rows further by the overlay checkbox.
                this.PanelUseDVDMax.Enabled = mDVDMaxSupported;
                this.PanelDVDMaxSettings.Enabled = mDVDMaxSupported;
            }
            catch (DriverStateInvalidException invalidEx)
            {
                Log.WriteException(invalidEx);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            mInternalUpdate = false;
        }

        private void UpdateAllControls()
        {
            mInternalUpdate = true;
            try
            {
                // The DVDMax checkbox is refreshed whenever DVDMax is supported, so that it is
                // current when its row is enabled again below.
                if (mDVDMaxSupported)
                {
                    CheckBoxUseDVDMax.Checked = mDVDMaxDH.Active;
                }
                // Checkbox values are read only for visible rows, so hidden settings are not
                // queried.
                if (this.PanelMotionComp.Visible)
                {
                    CheckBoxMotionComp.Checked = (mAdapterSettings.MotionCompensation == MotionCompensation.On);
                }
                if (this.PanelUseVideoOverlay.Visible)
                {
                    CheckBoxUseVideoOverlay.Checked = (mAdapterSettings.OverlaySupport == OverlaySupport.On);
                }

                // Every dependent row needs the overlay checkbox ticked, on top of its own support
                // flag; with overlay off, all four rows are disabled.
                this.PanelUseDVDMax.Enabled = mDVDMaxSupported && CheckBoxUseVideoOverlay.Checked;
                this.PanelDVDMaxSettings.Enabled = mDVDMaxSupported && CheckBoxUseVideoOverlay.Checked;
                this.PanelVideoMonitorImage.Enabled = mAdjustVideoMonitorSupported && CheckBoxUseVideoOverlay.Checked;
                this.PanelVideoTVImage.Enabled = mAdjustVideoTVSupported && CheckBoxUseVideoOverlay.Checked;
            }
            catch (DriverStateInvalidException invalidEx)
            {
                Log.WriteException(invalidEx);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            // Reached after either catch as well, so a failed refresh does not leave the checkbox
            // handlers permanently muted.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Returns the host form to the sub-panel shown before this one.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
            formControlPanel.ShowPreviousSubPanel();
        }

        private void DVDMaxChanged(object sender, FeatureChanges changes)
        {
            // Notifications whose sender is this page are ignored.
            if (sender != this)
            {
                // Any change that includes the State bit closes the page, even if other bits are
                // set too; other changes only refresh it.
                if ((changes & FeatureChanges.State) == FeatureChanges.State)
                {
                    ClosePanel();
                }
                else
                {
                    InitControls();
                    UpdateAllControls();
                }
            }
        }

        /// <summary>
        /// Settings changes made elsewhere trigger a full refresh, because row visibility depends
        /// on which settings are adjustable.
        /// </summary>
        private void AdapterSettingsChanged(object sender)
        {
            if (sender != this)
            {
                InitControls();
                UpdateAllControls();
            }
        }
        #endregion

        #region Default actions when a control has changed

        private void CheckBoxUseDVDMax_CheckedChanged(object sender, EventArgs e)
        {
            // Also ignored when DVDMax is unsupported, since mDVDMaxDH may be null then.
            if (mInternalUpdate || !mDVDMaxSupported) return;

            try
            {
                // The new state is set on the feature object and then handed to PromptAndApply.
                mDVDMaxDH.Active = CheckBoxUseDVDMax.Checked;

                Applier.PromptAndApply(this, mDVDMaxDH);

                // A full refresh rather than UpdateAllControls alone, because InitControls reads
                // mDVDMaxDH.Active to decide whether the TV row is usable.
                InitControls();
                UpdateAllControls();
            }
            catch (DriverStateInvalidException invalidEx)
            {
                Log.WriteException(invalidEx);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void CheckBoxMotionComp_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate) return;

            try
            {
                // The checkbox maps to MotionCompensation.On when ticked and Off otherwise.
                if (CheckBoxMotionComp.Checked)
                {
                    mAdapterSettings.MotionCompensation = MotionCompensation.On;
                }
                else
                {
                    mAdapterSettings.MotionCompensation = MotionCompensation.Off;
                }

                Applier.PromptAndApply(this, mAdapterSettings);

                // Only values are reloaded here, since motion compensation does not affect which
                // rows exist.
                UpdateAllControls();
            }
            catch (DriverStateInvalidException invalidEx)
            {
                Log.WriteException(invalidEx);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void CheckBoxUseVideoOverlay_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate) return;

            try
            {
                // Ticked maps to OverlaySupport.On, unticked to Off.
                if (CheckBoxUseVideoOverlay.Checked)
                {
                    mAdapterSettings.OverlaySupport = OverlaySupport.On;
                }
                else
                {
                    mAdapterSettings.OverlaySupport = OverlaySupport.Off;
                }

                Applier.PromptAndApply(this, mAdapterSettings);

                // Reloading re-evaluates the Enabled state of the DVDMax, monitor and TV rows, all
                // of which depend on this checkbox.
                UpdateAllControls();
            }
            catch (DriverStateInvalidException invalidEx)
            {
                Log.WriteException(invalidEx);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"), 
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Mouse management

        private void ImageLinkDVDMaxSettings_Click(object sender, EventArgs e)
        {
            FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
            // The panel type is registered with the host before it is shown; the two sibling links
            // below follow the same two-step pattern.
            formControlPanel.AddPanel(typeof(PanelDVDMaxSettings));
            formControlPanel.ShowSubPanel(typeof(PanelDVDMaxSettings));
        }

        private void ImageLinkVideoTVImage_Click(object sender, EventArgs e)
        {
            FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
            formControlPanel.AddPanel(typeof(PanelVideoPlaybackOnTV));
            formControlPanel.ShowSubPanel(typeof(PanelVideoPlaybackOnTV));
        }

        private void ImageLinkVideoMonitorImage_Click(object sender, EventArgs e)
        {
            FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
            formControlPanel.AddPanel(typeof(PanelVideoPlaybackOnMonitor));
            formControlPanel.ShowSubPanel(typeof(PanelVideoPlaybackOnMonitor));
        }

        private void ImageLinkHotKeys_Click(object sender, EventArgs e)
        {
            // A fresh plug-in instance supplies only the caption for the dialog.
            IHotkeysPlugIn hotkeysPlugIn = new DVDMaxPlugIn::Matrox.PowerDesk.DVDMax.DVDMaxHotKeys();
            FormHotkeys formHotkeys = new FormHotkeys(hotkeysPlugIn.Caption);
            formHotkeys.ShowDialog(((Form) this.TopLevelControl));
            // ShowDialog does not dispose the form when it closes, so it is disposed explicitly
            // after the modal call returns.
            formHotkeys.Dispose();
        }

        private void ImageLinkBack_Click(object sender, EventArgs e)
        {
            // The back link uses the same navigation as a DVDMax state change.
            ClosePanel();
        }

		#endregion
	}
}
