/*
 * Shows a page of six troubleshooting checkboxes for a graphics adapter and its first display.
 * Each option is shown only when its settings object reports it as adjustable, and changed options
 * are written back through Applier. Setting InitialDevice builds the adapter, display and settings
 * objects and rewires their change events. Whenever the page is refreshed, it runs
 * InitAllControls, UpdateAllControls, UpdateLastAppliedSettings and UpdateApplyState, in that
 * order. The bool snapshot fields hold the checkbox states as last loaded or applied: Apply is
 * enabled only while a checkbox differs from them, and ApplySettings writes only the options that
 * differ. Driver-state exceptions are only logged; any other exception is logged and shown in an
 * error box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;


namespace Matrox.PowerDesk.UI
{
	internal class PanelTroubleshooting : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
        /// <summary>
        /// The adapter's SafeDisplay, kept so the InitialDevice setter can compare it with the next
        /// one and decide whether to rebuild mAdapterSettings.
        /// </summary>
        private IPowerDeskCompatibleDisplay mSafeDisplay = null;
		private IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;
		private IPowerDeskCompatibleDisplaySettings mDisplaySettings = null;

		/// <summary>
		/// Guards registration so handlers are added at most once and removed only after being
		/// added, which makes repeated register or unregister calls harmless.
		/// </summary>
		private bool mEventsRegistred = false;

		/// <summary>
		/// Always the first entry of the adapter's compatible displays; the display-level options
		/// apply only to this display.
		/// </summary>
		private IPowerDeskCompatibleDisplay mDisplay = null;

		private IPowerDeskCompatibleAdapter mAdapter = null;

        private Image mDefaultImage = null;

		//When Apply we need to know what setting were applied
		private bool mCheckBoxBusMastering = false;
		private bool mCheckBoxYV12 = false;
		private bool mCheckBoxYUY2 = false;
		private bool mCheckBoxFlipOverlayOnVSync = false;
		private bool mCheckBoxAltFillPoly = false;
		private bool mCheckBoxDevBits = false;

		/// <summary>
		/// True only while UpdateAllControls writes Checked values, so CheckBox_CheckedChanged does
		/// not recompute the Apply state from a half-updated set of checkboxes.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Taken from the hosting FormControlPanel on Load; it is null before Load runs.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel PanelContainer;
		private System.Windows.Forms.Panel PanelAltFillPoly;
		private System.Windows.Forms.CheckBox CheckBoxAltFillPoly;
		private System.Windows.Forms.Panel PanelDevBits;
		private System.Windows.Forms.CheckBox CheckBoxDevBits;
		private System.Windows.Forms.Panel PanelBusMastering;
		private System.Windows.Forms.CheckBox CheckBoxBusMastering;
		private SolleNix.ImageLink ImageLinkApply;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.Panel PanelYV12;
		private System.Windows.Forms.CheckBox CheckBoxYV12;
		private System.Windows.Forms.Panel PanelFlipOverlayVSync;
		private System.Windows.Forms.CheckBox CheckBoxFlipOverlayVSync;
		private System.Windows.Forms.Panel PanelYUY2;
		private System.Windows.Forms.CheckBox CheckBoxYUY2;

		public PanelTroubleshooting()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}


		#region IPowerDeskPage members

		string IPowerDeskPage.TitleText
		{
			get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.Help.TroubleshootingSettings");
			}
		}

        Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// Loaded from resources on first access and cached for later calls.
				if (mDefaultImage == null)
				{
					mDefaultImage =
                        Matrox.PowerDesk.UI.Properties.Resources.Documentation;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
                return StaticManagers.StringManager.GetString("PanelTroubleshooting.Description.Default");
			}
		}

		/// <summary>
		/// Subscribes to the settings objects that are current at call time, skipping any that are
		/// null. The flag is set even if both are null.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if (!mEventsRegistred)
			{
				if (mAdapterSettings != null)
				{
					mAdapterSettings.AdapterSettingsChanged += AdapterSettingsChanged;
				}
				if (mDisplaySettings != null)
				{
					mDisplaySettings.DisplaySettingsChanged += DisplaySettingsChanged;
				}
				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				if (mAdapterSettings != null)
				{
					mAdapterSettings.AdapterSettingsChanged -= AdapterSettingsChanged;
				}
				if (mDisplaySettings != null)
				{
					mDisplaySettings.DisplaySettingsChanged -= DisplaySettingsChanged;
				}
				mEventsRegistred = false;
			}
		}
		#endregion


		#region IPageDeviceSpecific Members

		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mAdapter;
			}

			set
			{
                // A value that is not an IAdapter becomes null here. An incompatible value throws
                // before any field is touched, so the page keeps its previous device.
                IAdapter adapterValue = value as IAdapter;
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapterValue))
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				IAdapter previousAdapter = mAdapter;
				// On the first assignment both previous values stay null, and under the usual
				// Equals contract the comparison below then makes createDisplayObject true.
				IPowerDeskCompatibleDisplay previousSafeDisplay = null;
				if (mAdapter != null)
				{
					previousSafeDisplay = mSafeDisplay;
				}

                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapterValue);
                mSafeDisplay = mAdapter.SafeDisplay;

                bool createDisplayObject = false;
                // Adapter settings are rebuilt only when the adapter or its safe display changes,
                // while display settings are rebuilt on every assignment. Refresh with the same
                // adapter therefore keeps the existing mAdapterSettings object.
                if (!mAdapter.Equals(previousAdapter) || !mSafeDisplay.Equals(previousSafeDisplay))
				{
					//A change of adapter requires new objects
					createDisplayObject = true;
				}

				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

				// Unregistering must happen before this point, because once mDisplaySettings is
				// replaced the handler on the old object could no longer be removed.
				mDisplay = mAdapter.PowerDeskCompatibleDisplays[0];
				mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mDisplay);

				if (createDisplayObject)
				{
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
				}

				((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

				// When the page is hidden, the controls are not touched here; VisibleChanged
				// reloads them the next time the page is shown.
				if (Visible)
				{
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyState();
				}
			}
		}

		/// <summary>
		/// Reassigns the current device to itself, rerunning the setter to rebuild display
		/// settings, rewire events and reload the controls if visible. Nothing happens when no
		/// device has been set.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
			IDevice initialDevice = ((IPageDeviceSpecific)this).InitialDevice;
			if (initialDevice != null)
				((IPageDeviceSpecific)this).InitialDevice = initialDevice;
		}


		/// <summary>
		/// Validity rests only on mAdapter.Valid, and both flags are cleared together. An invalid
		/// adapter therefore yields the formatted page-title message, then "\r\n", then the
		/// device-invalid message, and returns false.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool adapterValid = true;
			bool deviceValid = true;

			details = "";

			if (!mAdapter.Valid)
			{
				adapterValid = deviceValid = false;
			}

			if (!adapterValid)
			{
                string format = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(format, ((IPowerDeskPage)this).TitleText);
			}
			if (!deviceValid)
			{
				//If the device is lost we don't know if it's because it's not present
				//or because the driver fails.  So we can't decide on a message to add
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return adapterValid;
		}
		#endregion


		#region Form Event Handlers

		private void PanelTroubleshooting_Load(object sender, System.EventArgs e)
		{
			// The cast requires the page to be hosted in a FormControlPanel. Each option registers
			// the same text for its panel and its checkbox, so both map to one description.
			FormControlPanel panel = (FormControlPanel)TopLevelControl;
			mDescManager = panel.ControlDescriptionManager;
            string descAltFillPoly = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.AltFillPoly");
            string descDevBits = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.DevBits");
            string descBusMastering = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.BusMastering");
            string descYV12 = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.YV12");
            string descYUY2 = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.YUY2");
            string descFlipOverlayOnVSync = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.FlipOverlayOnVSync");
            string descApply = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
            string descCancel = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
            string descOK = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");

			mDescManager.AddControl(PanelAltFillPoly, descAltFillPoly);
			mDescManager.AddControl(CheckBoxAltFillPoly, descAltFillPoly);
			mDescManager.AddControl(PanelDevBits, descDevBits);
			mDescManager.AddControl(CheckBoxDevBits, descDevBits);
			mDescManager.AddControl(PanelBusMastering, descBusMastering);
			mDescManager.AddControl(CheckBoxBusMastering, descBusMastering);
			mDescManager.AddControl(PanelYV12, descYV12);
			mDescManager.AddControl(CheckBoxYV12, descYV12);
			mDescManager.AddControl(PanelYUY2, descYUY2);
			mDescManager.AddControl(CheckBoxYUY2, descYUY2);
			mDescManager.AddControl(PanelFlipOverlayVSync, descFlipOverlayOnVSync);
			mDescManager.AddControl(CheckBoxFlipOverlayVSync, descFlipOverlayOnVSync);
			mDescManager.AddControl(ImageLinkApply, descApply);
			mDescManager.AddControl(ImageLinkCancel, descCancel);
			mDescManager.AddControl(ImageLinkOK, descOK);

		}

		/// <summary>
		/// Hiding the page does nothing here. Each showing reloads from the settings objects, which
		/// discards checkbox edits left unapplied when the page was closed.
		/// </summary>
		private void PanelTroubleshooting_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}


		/// <summary>
		/// Visible and Enabled both follow IsAdjustable. A hidden panel also makes its child
		/// checkbox report Visible as false, which UpdateAllControls relies on to skip options that
		/// cannot be adjusted.
		/// </summary>
		private void InitAllControls()
		{
			try
			{
				PanelBusMastering.Visible = PanelBusMastering.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.BusMastering);
				PanelYV12.Visible = PanelYV12.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12);
                PanelYUY2.Visible = PanelYUY2.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2);
				PanelFlipOverlayVSync.Visible = PanelFlipOverlayVSync.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync);
                PanelDevBits.Visible = PanelDevBits.Enabled = mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching);
				PanelAltFillPoly.Visible = PanelAltFillPoly.Enabled = mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons);
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this
                    , StaticManagers.StringManager.GetString("Message.Text.Error")
                    , ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK
					, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Copies the current setting values into the visible checkboxes; each enum-backed option
		/// is checked only when its value is On. Hidden checkboxes keep their old Checked value,
		/// which still enters the snapshot and the Apply comparison.
		/// </summary>
		private void UpdateAllControls()
		{
			mInternalUpdate = true;
			try
			{
				if (CheckBoxBusMastering.Visible)
				{
					CheckBoxBusMastering.Checked = mAdapterSettings.BusMastering;
				}
				if (CheckBoxYV12.Visible)
				{
                    CheckBoxYV12.Checked = mAdapterSettings.SetPitchToWidthYV12 == SetPitchToWidthYV12.On;
				}
				if (CheckBoxYUY2.Visible)
				{
                    CheckBoxYUY2.Checked = mAdapterSettings.SetPitchToWidthYUY2 == SetPitchToWidthYUY2.On;
				}
				if (CheckBoxFlipOverlayVSync.Visible)
				{
                    CheckBoxFlipOverlayVSync.Checked = mAdapterSettings.FlipOverlayOnVSync == FlipOverlayOnVSync.On;
				}

				if (CheckBoxDevBits.Visible)
				{
					CheckBoxDevBits.Checked = mDisplaySettings.DeviceBitmapCaching;
				}
				if (CheckBoxAltFillPoly.Visible)
				{
					CheckBoxAltFillPoly.Checked = mDisplaySettings.AlternateFillPolygons;
				}
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException driverEx)
			{
				Log.WriteException(driverEx);
			}
			catch (System.Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this
                    , StaticManagers.StringManager.GetString("Message.Text.Error")
                    , ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK
					, MessageBoxIcon.Error);
			}

			// Reset after the try/catch so the flag is cleared after both success and a handled
			// failure.
			mInternalUpdate = false;
		}

		/// <summary>
		/// Writes only the options that are adjustable and whose checkbox differs from the
		/// snapshot. For example, with mCheckBoxDevBits false and CheckBoxDevBits checked, only
		/// DeviceBitmapCaching is set to true. The snapshot is not updated here; the Apply click
		/// handler does that afterwards.
		/// </summary>
		private void ApplySettings()
		{
			try
			{
				if (mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.BusMastering) &&
					mCheckBoxBusMastering != CheckBoxBusMastering.Checked)
				{
					mAdapterSettings.BusMastering = CheckBoxBusMastering.Checked;
				}

				if (mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12) && 
					mCheckBoxYV12 != CheckBoxYV12.Checked)
				{
					// The checkbox maps onto the two-value enum: checked means On and
					// unchecked means Off.
					if (CheckBoxYV12.Checked)
					{
                        mAdapterSettings.SetPitchToWidthYV12 = SetPitchToWidthYV12.On;
					}
					else
					{
                        mAdapterSettings.SetPitchToWidthYV12 = SetPitchToWidthYV12.Off;
					}
				}

                if (mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2) && 
					mCheckBoxYUY2 != CheckBoxYUY2.Checked)
				{
					if (CheckBoxYUY2.Checked)
					{
                        mAdapterSettings.SetPitchToWidthYUY2 = SetPitchToWidthYUY2.On;
					}
					else
					{
                        mAdapterSettings.SetPitchToWidthYUY2 = SetPitchToWidthYUY2.Off;
					}
				}

				if (mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync) &&
					mCheckBoxFlipOverlayOnVSync != CheckBoxFlipOverlayVSync.Checked)
				{
					if (CheckBoxFlipOverlayVSync.Checked)
					{
                        mAdapterSettings.FlipOverlayOnVSync = FlipOverlayOnVSync.On;
					}
					else
					{
                        mAdapterSettings.FlipOverlayOnVSync = FlipOverlayOnVSync.Off;
					}
				}

                if (mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching) &&
                     mCheckBoxDevBits != CheckBoxDevBits.Checked)
                {
                    mDisplaySettings.DeviceBitmapCaching = CheckBoxDevBits.Checked;
                }
                if (mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons) &&
                     mCheckBoxAltFillPoly != CheckBoxAltFillPoly.Checked)
                {
                    mDisplaySettings.AlternateFillPolygons = CheckBoxAltFillPoly.Checked;
                }

				// Both settings objects are passed together even when only one was changed, so one
				// prompt covers adapter and display changes.
				IApplicable[] applicable = new IApplicable[] { mAdapterSettings, mDisplaySettings };
				Applier.PromptAndApply(this, applicable);
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException driverEx)
			{
				Log.WriteException(driverEx);
			}
			catch (System.Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this
                    , StaticManagers.StringManager.GetString("Message.Text.Error")
                    , ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK
					, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Records all six checkboxes, hidden ones included. It must run after UpdateAllControls so
		/// the snapshot matches the values just read from the settings.
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			mCheckBoxBusMastering = CheckBoxBusMastering.Checked;
			mCheckBoxYV12 = CheckBoxYV12.Checked;
			mCheckBoxYUY2 = CheckBoxYUY2.Checked;
			mCheckBoxFlipOverlayOnVSync = CheckBoxFlipOverlayVSync.Checked;
			mCheckBoxAltFillPoly = CheckBoxAltFillPoly.Checked;
			mCheckBoxDevBits = CheckBoxDevBits.Checked;
		}

		/// <summary>
		/// Apply is enabled only while at least one checkbox differs from the snapshot. Checking
		/// YV12 and then unchecking it again makes the states match, so Apply is disabled once
		/// more.
		/// </summary>
		private void UpdateApplyState()
		{
			ImageLinkApply.Enabled =
				(mCheckBoxBusMastering != CheckBoxBusMastering.Checked) ||
				(mCheckBoxYV12 != CheckBoxYV12.Checked) ||
				(mCheckBoxYUY2 != CheckBoxYUY2.Checked) ||
				(mCheckBoxFlipOverlayOnVSync != CheckBoxFlipOverlayVSync.Checked) ||
				(mCheckBoxAltFillPoly != CheckBoxAltFillPoly.Checked) ||
				(mCheckBoxDevBits != CheckBoxDevBits.Checked);
		}

		/// <summary>
		/// Returns to the previous sub-panel without writing anything; unapplied edits are dropped
		/// when the page is next shown and reloaded.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel panel = (FormControlPanel)TopLevelControl;
			panel.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Ignores notifications whose sender is this page. Any other sender triggers a full
		/// reload, which also resets the snapshot and discards unapplied edits.
		/// </summary>
		private void AdapterSettingsChanged(object sender)
		{
			if (sender != this)
			{
				//Refresh the screen
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}

		/// <summary>
		/// Same reload as AdapterSettingsChanged, raised by the display settings object.
		/// </summary>
		private void DisplaySettingsChanged(object sender)
		{
			if (sender != this)
			{
				//Refresh the screen
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}

		private void CheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			//When we are updating the checkboxes, this event will be raised
			//We don't want to check the ApplyState in this case
			if (!mInternalUpdate)
			{
				// Runs for every user toggle, so the Apply link tracks the difference from the
				// snapshot as the user clicks.
				UpdateApplyState();
			}
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// The panel closes even when applying fails, because ApplySettings handles its own
			// exceptions.
			ApplySettings();
			ClosePanel();
		}

		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			// Re-reads the settings after applying so the checkboxes show what the settings
			// objects now report. Snapshotting those values then disables Apply.
			ApplySettings();
			UpdateAllControls();
			UpdateLastAppliedSettings();
			UpdateApplyState();
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Handlers are removed during disposal so the settings objects stop calling back into
			// this disposed page.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelTroubleshooting));
            this.PanelContainer = new System.Windows.Forms.Panel();
            this.PanelFlipOverlayVSync = new System.Windows.Forms.Panel();
            this.CheckBoxFlipOverlayVSync = new System.Windows.Forms.CheckBox();
            this.PanelYUY2 = new System.Windows.Forms.Panel();
            this.CheckBoxYUY2 = new System.Windows.Forms.CheckBox();
            this.PanelYV12 = new System.Windows.Forms.Panel();
            this.CheckBoxYV12 = new System.Windows.Forms.CheckBox();
            this.PanelBusMastering = new System.Windows.Forms.Panel();
            this.CheckBoxBusMastering = new System.Windows.Forms.CheckBox();
            this.PanelAltFillPoly = new System.Windows.Forms.Panel();
            this.CheckBoxAltFillPoly = new System.Windows.Forms.CheckBox();
            this.PanelDevBits = new System.Windows.Forms.Panel();
            this.CheckBoxDevBits = new System.Windows.Forms.CheckBox();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkApply = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.PanelContainer.SuspendLayout();
            this.PanelFlipOverlayVSync.SuspendLayout();
            this.PanelYUY2.SuspendLayout();
            this.PanelYV12.SuspendLayout();
            this.PanelBusMastering.SuspendLayout();
            this.PanelAltFillPoly.SuspendLayout();
            this.PanelDevBits.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelContainer
            // 
            resources.ApplyResources(this.PanelContainer, "PanelContainer");
            this.PanelContainer.Controls.Add(this.PanelFlipOverlayVSync);
            this.PanelContainer.Controls.Add(this.PanelYUY2);
            this.PanelContainer.Controls.Add(this.PanelYV12);
            this.PanelContainer.Controls.Add(this.PanelBusMastering);
            this.PanelContainer.Controls.Add(this.PanelAltFillPoly);
            this.PanelContainer.Controls.Add(this.PanelDevBits);
            this.PanelContainer.Name = "PanelContainer";
            this.PanelContainer.TabStop = true;
            // 
            // PanelFlipOverlayVSync
            // 
            this.PanelFlipOverlayVSync.Controls.Add(this.CheckBoxFlipOverlayVSync);
            resources.ApplyResources(this.PanelFlipOverlayVSync, "PanelFlipOverlayVSync");
            this.PanelFlipOverlayVSync.Name = "PanelFlipOverlayVSync";
            this.PanelFlipOverlayVSync.TabStop = true;
            // 
            // CheckBoxFlipOverlayVSync
            // 
            resources.ApplyResources(this.CheckBoxFlipOverlayVSync, "CheckBoxFlipOverlayVSync");
            this.CheckBoxFlipOverlayVSync.Name = "CheckBoxFlipOverlayVSync";
            this.CheckBoxFlipOverlayVSync.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // PanelYUY2
            // 
            this.PanelYUY2.Controls.Add(this.CheckBoxYUY2);
            resources.ApplyResources(this.PanelYUY2, "PanelYUY2");
            this.PanelYUY2.Name = "PanelYUY2";
            this.PanelYUY2.TabStop = true;
            // 
            // CheckBoxYUY2
            // 
            resources.ApplyResources(this.CheckBoxYUY2, "CheckBoxYUY2");
            this.CheckBoxYUY2.Name = "CheckBoxYUY2";
            this.CheckBoxYUY2.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // PanelYV12
            // 
            this.PanelYV12.Controls.Add(this.CheckBoxYV12);
            resources.ApplyResources(this.PanelYV12, "PanelYV12");
            this.PanelYV12.Name = "PanelYV12";
            this.PanelYV12.TabStop = true;
            // 
            // CheckBoxYV12
            // 
            resources.ApplyResources(this.CheckBoxYV12, "CheckBoxYV12");
            this.CheckBoxYV12.Name = "CheckBoxYV12";
            this.CheckBoxYV12.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // PanelBusMastering
            // 
            this.PanelBusMastering.Controls.Add(this.CheckBoxBusMastering);
            resources.ApplyResources(this.PanelBusMastering, "PanelBusMastering");
            this.PanelBusMastering.Name = "PanelBusMastering";
            this.PanelBusMastering.TabStop = true;
            // 
            // CheckBoxBusMastering
            // 
            resources.ApplyResources(this.CheckBoxBusMastering, "CheckBoxBusMastering");
            this.CheckBoxBusMastering.Name = "CheckBoxBusMastering";
            this.CheckBoxBusMastering.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 			
            // PanelAltFillPoly
            //
            this.PanelAltFillPoly.Controls.Add(this.CheckBoxAltFillPoly);
            resources.ApplyResources(this.PanelAltFillPoly, "PanelAltFillPoly");
            this.PanelAltFillPoly.Name = "PanelAltFillPoly";
            this.PanelAltFillPoly.TabStop = true;
            // 
            // CheckBoxAltFillPoly
            //
            resources.ApplyResources(this.CheckBoxAltFillPoly, "CheckBoxAltFillPoly");
            this.CheckBoxAltFillPoly.Name = "CheckBoxAltFillPoly";
            this.CheckBoxAltFillPoly.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // PanelDevBits
            // 
            this.PanelDevBits.Controls.Add(this.CheckBoxDevBits);
            resources.ApplyResources(this.PanelDevBits, "PanelDevBits");
            this.PanelDevBits.Name = "PanelDevBits";
            this.PanelDevBits.TabStop = true;
            // 
            // CheckBoxDevBits
            // 
            resources.ApplyResources(this.CheckBoxDevBits, "CheckBoxDevBits");
            this.CheckBoxDevBits.Name = "CheckBoxDevBits";
            this.CheckBoxDevBits.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkApply
            // 
            this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
            this.ImageLinkApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.TabStop = true;
            this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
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
            // PanelTroubleshooting
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.PanelContainer);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelTroubleshooting";
            this.VisibleChanged += new System.EventHandler(this.PanelTroubleshooting_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelTroubleshooting_Load);
            this.PanelContainer.ResumeLayout(false);
            this.PanelFlipOverlayVSync.ResumeLayout(false);
            this.PanelYUY2.ResumeLayout(false);
            this.PanelYV12.ResumeLayout(false);
            this.PanelBusMastering.ResumeLayout(false);
            this.PanelAltFillPoly.ResumeLayout(false);
            this.PanelDevBits.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
