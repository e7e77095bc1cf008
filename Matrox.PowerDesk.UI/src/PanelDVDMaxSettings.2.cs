/*
 * Lets the user view and change the video-scaling attributes of a feature object tied to a display
 * adapter, and writes back only the values the user changed. The InitialDevice setter picks the
 * adapter, gets mDVDMaxDH and subscribes to its change event. Whenever the page is shown or
 * refreshed, four steps run in this order: InitAllControls sets visibility and enabled state,
 * UpdateAllControls loads the values, UpdateLastAppliedSettings takes a snapshot, and
 * UpdateApplyButton compares the controls with that snapshot. User edits go through
 * SettingsControl_Accessed, which mInternalUpdate silences while values are loaded in code.
 * ApplySettings writes the differences against the snapshot and hands the object to
 * Applier.PromptAndApply.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using SolleNix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StaticManagers = Matrox.PowerDesk.UI.StaticManagers;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Settings page hosted by FormControlPanel. It is driven through IPageDeviceSpecific to choose
	/// the adapter and through IPowerDeskPage to subscribe and unsubscribe as it is shown and
	/// hidden.
	/// </summary>
	internal class PanelDVDMaxSettings : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// Feature object for the current adapter. It is assigned only when the adapter supports
		/// the feature, so code that uses it first checks mDVDMaxSupported.
		/// </summary>
		private IDVDMaxDualHead mDVDMaxDH = null;
		/// <summary>
		/// Keeps the handler from being added twice or removed when it was never added.
		/// </summary>
		private bool mEventsRegistred = false;
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// The snapshot fields from here down to mCheckBoxChangedFieldOrderChecked hold the control
		/// values as last loaded or applied. UpdateLastAppliedSettings writes them.
		/// UpdateApplyButton and ApplySettings compare the live controls with them to find the
		/// changes.
		/// </summary>
		private int mComboBoxTVAspectRatioIndex = 0;
		private int mComboBoxVideoAspectRatioIndex = 0;
		private bool mRadioButtonPreserveAspectRatioSelected = false;
		private bool mRadioButtonPreserveFullScreenSelected = false;
		private bool mRadioButtonPreserveSourceSizeSelected = false;
		private bool mCheckBoxPreserveSourceCroppingChecked = false;
		private bool mCheckBoxScaleOnPageFlipChecked = false;
		private bool mCheckBoxChangedFieldOrderChecked = false;
		/// <summary>
		/// The adjustable flags decide whether each control is Enabled. They are read from the
		/// feature object in InitAllControls.
		/// </summary>
		private bool mPreserveCroppingAdjustable = false;
		private bool mSyncMethodAdjustable = false;
		private bool mAspectRatioAdjustable = false;
		private bool mPreserveAspectRatioAdjustable = false;
		private bool mChangeFieldOrderAdjustable = false;
		/// <summary>
		/// The supported flags decide whether each control is Visible. They also gate every read in
		/// UpdateAllControls and every write in ApplySettings.
		/// </summary>
		private bool mPreserveCroppingSupported = false;
		private bool mSyncMethodSupported = false;
		private bool mAspectRatioSupported = false;
		private bool mPreserveAspectRatioSupported = false;
		private bool mChangeFieldOrderSupported = false;
		// True if we're updating fields because of a loaded setting, false if it's because of a user action.
		private bool mInternalUpdate = false;
		/// <summary>
		/// Cached result of DVDMax.IsSupported for the current adapter. When it is false, all
		/// setting controls are hidden and the load and apply steps return at once.
		/// </summary>
		private bool mDVDMaxSupported = false;
		// Default image
		private System.Drawing.Image mDefaultImage;
		
		// The description manager.
		private ControlDescriptionManager mDescManager;
		/// <summary>
		/// Designer container, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private GroupBox GroupBoxAdvancedSettings;
        private CheckBox CheckBoxScaleOnPageFlip;
        private CheckBox CheckBoxPreserveSourceCropping;
        private GroupBox GroupBoxAspectRatio;
        private ComboBox ComboBoxVideoAspectRatio;
        private Label LabelVideoAspectRatio;
        private ComboBox ComboBoxTVAspectRatio;
        private Label LabelTVAspectRatio;
        private RadioButton RadioButtonPreserveAspectRatio;
        private RadioButton RadioButtonFullScreen;
        private ImageLink ImageLinkApply;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkOK;
        private CheckBox CheckBoxReverseFieldOrderTV;
        private RadioButton RadioButtonPreserveSourceSize;

		/// <summary>
		/// Only builds the controls. Device state arrives later through InitialDevice.
		/// </summary>
		public PanelDVDMaxSettings()
		{
			InitializeComponent();
		}


		#region IPowerDeskPage

		/// <summary>
		/// Also used by Validate as the value for the placeholder in its error header.
		/// </summary>
		String IPowerDeskPage.TitleText 
		{ 
			get 
			{ 
				return StaticManagers.StringManager.GetString("PanelTitle.DVDMax.Settings"); 
			}
		}

		/// <summary>
		/// Loads the resource image on first access and then returns the cached instance.
		/// </summary>
		Image IPowerDeskPage.DefaultImage 
		{ 
			get 
			{ 
				if ( mDefaultImage == null )
				{
					mDefaultImage = UI.Properties.Resources.DVD_Settings;
				}
				return mDefaultImage; 
			}
		}

		String IPowerDeskPage.DefaultDescriptionText 
		{ 
			get 
			{ 
				return StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.Default"); 
			}
		}

		/// <summary>
		/// The flag is set even when mDVDMaxDH is null. For that reason the InitialDevice setter
		/// unregisters first and registers again after it assigns mDVDMaxDH.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if (!mEventsRegistred)
			{
				// Register to DVDMax events here.
				if ( mDVDMaxDH != null )
				{
					// Attributes changes later arrive in DVDMaxChanged.
					mDVDMaxDH.DVDMaxChanged += new FeatureChangeHandler(DVDMaxChanged);
				}
				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				// Unregister from DVDMax events here.
				if ( mDVDMaxDH != null )
				{
					// A new delegate with the same target and method counts as equal, so this
					// removes the one added in RegisterEventsWhenBecomeVisible.
					mDVDMaxDH.DVDMaxChanged -= new FeatureChangeHandler(DVDMaxChanged);
				}
				mEventsRegistred = false;
			}
		}

		#endregion

		#region IPageDeviceSpecific

		/// <summary>
		/// Reading returns the wrapped adapter. Setting it to a different adapter rebinds the page
		/// and refreshes it if it is visible.
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mAdapter;
			}
			set
			{
				// A value that is not an IAdapter becomes null through the as cast and is then
				// judged by IsCompatible.
				IAdapter tempAdapter = value as IAdapter;

				// An incompatible device throws ArgumentException before any field changes.
				if (!PowerDeskCompatibleAdapter.IsCompatible(tempAdapter))
					throw new System.ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				// The previous adapter is kept only to decide whether anything needs rebinding.
				IAdapter oldAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(tempAdapter);
                
				bool bUpdate = false;
				// Assigning an adapter equal to the current one leaves events and controls
				// untouched.
				if (!mAdapter.Equals(oldAdapter)) { bUpdate = true; }

				if (bUpdate)
				{
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					// Get the features.
					mDVDMaxSupported = DVDMax.IsSupported(mAdapter);
					// The feature object is fetched and subscribed only for a supported adapter.
					// Registration comes after the fetch so the handler attaches to the new
					// object.
					if ( mDVDMaxSupported )
					{
						// The instance comes from a singleton keyed by adapter, so other pages may
						// share it.
						mDVDMaxDH = DVDMaxDualHeadSingleton.GetInstance(mAdapter);
						((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
					}
					
					// A hidden page skips the refresh here. PanelDVDMaxSettings_VisibleChanged
					// runs the same four steps when it is shown.
					if (Visible)
					{
						InitAllControls();
						UpdateAllControls();
						UpdateLastAppliedSettings();
						UpdateApplyButton();
					}
				}
			}
		}

		void IPageDeviceSpecific.Refresh()
		{			
		}

		/// <summary>
		/// Returns false when the adapter is invalid or the feature is unsupported. The feature
		/// check runs only on a valid adapter, so at most one reason is appended. Example: a valid
		/// adapter without the feature gives bValid false, and details holds the formatted header,
		/// a "\r\n", and the FeatureInvalid text.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool bValid = true;
			bool bDeviceValid = true;
			bool bFeatureSupported = true;

			details = "";

			// If the device is not valid, return false
			if (!mAdapter.Valid)
				bValid = bDeviceValid = false;

			// Check if DVDMax is supported by the device
			if (mAdapter.Valid && !DVDMax.IsSupported(mAdapter))
				bValid = bFeatureSupported = false;

			// if there's some invalid stuff, build the details message accordingly
			if (!bValid)
			{
				// The header text takes the page title as its format argument.
				string tempDetails = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(tempDetails, ((IPowerDeskPage)this).TitleText);
			}

			if (!bDeviceValid)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if (!bFeatureSupported)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}

			return bValid;
		}

		#endregion

		#region PanelDVDMaxSettings Events

		/// <summary>
		/// Needs the top-level control to be a FormControlPanel, because the cast throws for any
		/// other form. Each label and its combo box share one description.
		/// </summary>
		private void PanelDVDMaxSettings_Load(object sender, EventArgs e)
		{
			// Retrieve the description manager.
			FormControlPanel form = (FormControlPanel) this.TopLevelControl;
			// Kept for AddControl below. Later code in this page does not read it.
			this.mDescManager = form.ControlDescriptionManager;

			// Retrieve descriptions
			//
			String descScaleOnPageFlip = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.ScaleOnPageFlip");
			String descPreserveSourceCropping = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.PreserveSourceCropping");
			String descVideoAspectRatio = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.VideoAspectRatio");
			String descTVAspectRatio = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.TVAspectRatio");
			String descFullScreen = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.FullScreen");
			String descPreserveAspectRatio = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.PreserveAspectRatio");
			String descPreserveSourceSize = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.PreserveSourceSize");
			String descReverseFieldOrder = StaticManagers.StringManager.GetString("PanelDVDMaxSettings.Description.ChangeFieldOrder");
			String descApply = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
			String descOK = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
			String descCancel = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");

			// Add each control and their associated description.
			//
			this.mDescManager.AddControl(this.CheckBoxScaleOnPageFlip, descScaleOnPageFlip);
			this.mDescManager.AddControl(this.CheckBoxPreserveSourceCropping, descPreserveSourceCropping);
			this.mDescManager.AddControl(this.CheckBoxReverseFieldOrderTV, descReverseFieldOrder);
			this.mDescManager.AddControl(this.LabelVideoAspectRatio, descVideoAspectRatio);
			this.mDescManager.AddControl(this.ComboBoxVideoAspectRatio, descVideoAspectRatio);
			this.mDescManager.AddControl(this.LabelTVAspectRatio, descTVAspectRatio);
			this.mDescManager.AddControl(this.ComboBoxTVAspectRatio, descTVAspectRatio);
			this.mDescManager.AddControl(this.RadioButtonFullScreen, descFullScreen);
			this.mDescManager.AddControl(this.RadioButtonPreserveAspectRatio, descPreserveAspectRatio);
			this.mDescManager.AddControl(this.RadioButtonPreserveSourceSize, descPreserveSourceSize);
			this.mDescManager.AddControl(this.ImageLinkApply, descApply);
			this.mDescManager.AddControl(this.ImageLinkOK, descOK);
			this.mDescManager.AddControl(this.ImageLinkCancel, descCancel);
		}

		/// <summary>
		/// Refreshes only when the page becomes visible. Hiding the page changes nothing here.
		/// </summary>
		private void PanelDVDMaxSettings_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				if ( Visible )
				{
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyButton();
				}
			}
			catch(DriverStateInvalidException driverStateEx)
			{
				// A driver-state failure is only logged. No message is shown.
				Log.WriteException(driverStateEx);
				// Nothing to do...since the panel will be closed next time
			}
			catch(Exception ex)
			{
				// Any other failure is logged. If the feature is now unsupported, the user gets a
				// warning and the panel closes. Otherwise an error is shown and the page stays
				// open.
				Log.WriteException(ex);
				// Don't quit this panel, maybe it's another panel that isn't supported
				// the message will be more accurate.
				if ( (mAdapter != null) && !DVDMax.IsSupported(mAdapter) )
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Warning"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning
								);

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.Error"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Error"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error
								);
				}
			}
		}
		#endregion

		#region User Controls Events

		/// <summary>
		/// Every setting control's CheckedChanged or SelectedIndexChanged event is wired here.
		/// Switching radio buttons raises it for both the button losing the check and the one
		/// gaining it. Loads done in code set mInternalUpdate so they do not count as edits.
		/// </summary>
		private void SettingsControl_Accessed(object sender, EventArgs e)
		{
			if (!mInternalUpdate)
			{
				// Combo enablement depends on which radio button is checked, so it is recomputed
				// before the Apply state.
				UpdateAspectRatioControls();
				UpdateApplyButton();
			}
		}

		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			// ApplySettings does nothing when the feature is unsupported, but the refresh below
			// still runs.
			ApplySettings();
			// In case the resolution cannot be supported, DVDMax will
			// modify the Aspect Ratio to keep the DVDMax session working.
			// We need to update the controls to correspond to values
			// given by DVDMax.
			UpdateAllControls();
			// The snapshot is taken from the controls just reloaded, so UpdateApplyButton then
			// sees no differences and disables Apply.
			UpdateLastAppliedSettings();
			UpdateApplyButton();
		}

		/// <summary>
		/// Applies and closes without reloading the controls.
		/// </summary>
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
			ClosePanel();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Unsubscribing here stops the feature object from calling DVDMaxChanged on a disposed
		/// panel.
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
		#endregion

		#region Private Methods

		/// <summary>
		/// Sets Visible and Enabled for each setting control and leaves their values alone. Both
		/// catch blocks swallow their exception, so the reset of mInternalUpdate at the end is
		/// reached.
		/// </summary>
		private void InitAllControls()
		{
			mInternalUpdate = true;
			try
			{
				// When the feature is unsupported the flags keep their old values. The visibility
				// lines below AND them with mDVDMaxSupported, so every control is hidden anyway.
				if ( mDVDMaxSupported )
				{
					// Get the supported functions for this card
					mPreserveCroppingSupported = mDVDMaxDH.SourceAttributes.IsSupported(DVDMaxSourceAttribute.PreserveCropping);
					mSyncMethodSupported = mDVDMaxDH.SourceAttributes.IsSupported(DVDMaxSourceAttribute.SyncMethod);
					mAspectRatioSupported = mDVDMaxDH.DestinationAttributes.IsSupported(DVDMaxDestinationAttribute.AspectRatio);
					mPreserveAspectRatioSupported = mDVDMaxDH.SourceAttributes.IsSupported(DVDMaxSourceAttribute.PreserveAspectRatio);
					mChangeFieldOrderSupported = mDVDMaxDH.SourceAttributes.IsSupported(DVDMaxSourceAttribute.ChangeFieldOrder);

					// Get the adjustable functions
					mPreserveCroppingAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveCropping);
					mSyncMethodAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable(DVDMaxSourceAttribute.SyncMethod);
					mAspectRatioAdjustable = mDVDMaxDH.DestinationAttributes.IsAdjustable(DVDMaxDestinationAttribute.AspectRatio);
					mPreserveAspectRatioAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveAspectRatio);
					mChangeFieldOrderAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable(DVDMaxSourceAttribute.ChangeFieldOrder);

					// The three radio buttons and the video combo share the PreserveAspectRatio
					// source attribute, while the TV combo follows the AspectRatio destination
					// attribute. UpdateAspectRatioControls may then disable the combos again.
					CheckBoxPreserveSourceCropping.Enabled = mPreserveCroppingAdjustable;
					CheckBoxScaleOnPageFlip.Enabled = mSyncMethodAdjustable;
					CheckBoxReverseFieldOrderTV.Enabled = mChangeFieldOrderAdjustable;
					ComboBoxTVAspectRatio.Enabled = mAspectRatioAdjustable;
					ComboBoxVideoAspectRatio.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonPreserveAspectRatio.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonFullScreen.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonPreserveSourceSize.Enabled = mPreserveAspectRatioAdjustable;
				}

				// The labels and group boxes are not hidden here. Only the input controls are.
				CheckBoxPreserveSourceCropping.Visible = (mDVDMaxSupported && mPreserveCroppingSupported);
				CheckBoxScaleOnPageFlip.Visible = (mDVDMaxSupported && mSyncMethodSupported);
				CheckBoxReverseFieldOrderTV.Visible = (mDVDMaxSupported && mChangeFieldOrderSupported);
				ComboBoxTVAspectRatio.Visible = (mDVDMaxSupported && mAspectRatioSupported);
				ComboBoxVideoAspectRatio.Visible = (mDVDMaxSupported && mPreserveAspectRatioSupported);
				RadioButtonPreserveAspectRatio.Visible = (mDVDMaxSupported && mPreserveAspectRatioSupported);
				RadioButtonFullScreen.Visible = (mDVDMaxSupported && mPreserveAspectRatioSupported);
				RadioButtonPreserveSourceSize.Visible = (mDVDMaxSupported && mPreserveAspectRatioSupported);
			}
			catch(DriverStateInvalidException driverStateEx)
			{
				Log.WriteException(driverStateEx);
				// Nothing to do...since the panel will be closed next time
			}
			catch(Exception ex)
			{
				Log.WriteException(ex);
				// Don't quit this panel, maybe it's another panel that isn't supported
				// the message will be more accurate.
				if ( (mAdapter != null) && !DVDMax.IsSupported(mAdapter) )
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Warning"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning
								);

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.Error"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Error"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error
								);
				}
			}

			mInternalUpdate = false;
		}

		/// <summary>
		/// Copies the feature object's current values into the controls. When the feature is
		/// unsupported it returns before touching anything, so the controls keep their previous
		/// values.
		/// </summary>
		private void UpdateAllControls()
		{
			if ( !mDVDMaxSupported ) return;

			mInternalUpdate = true;
			try
			{
				if ( mPreserveCroppingSupported )
					CheckBoxPreserveSourceCropping.Checked = mDVDMaxDH.SourceAttributes.PreserveCropping;

				if ( mSyncMethodSupported )
					CheckBoxScaleOnPageFlip.Checked = (mDVDMaxDH.SourceAttributes.SyncMethod == DVDMaxSyncMethod.OnPageFlip);
					
				if ( mChangeFieldOrderSupported )
					CheckBoxReverseFieldOrderTV.Checked = mDVDMaxDH.SourceAttributes.ChangeFieldOrder;

				if ( mAspectRatioSupported )
				{
					// TV combo index 1 means Aspect16x9. Aspect4x3 and any other value map to
					// index 0, and ApplySettings uses the same pairs.
					switch ( mDVDMaxDH.DestinationAttributes.AspectRatio )
					{
						case DVDMaxAspectRatio.Aspect16x9:
							ComboBoxTVAspectRatio.SelectedIndex = 1;
							break;
						case DVDMaxAspectRatio.Aspect4x3:
						default:
							ComboBoxTVAspectRatio.SelectedIndex = 0;
							break;
					}
				}
				
				if ( mPreserveAspectRatioSupported )
				{
					// PreserveAspectRatio holds both the mode and the source ratio. A DontPreserve
					// or PreserveSourceSize value falls to index 0 in this first switch. The
					// second switch picks the radio button, and any value other than those two
					// means preserve aspect ratio.
					switch ( mDVDMaxDH.SourceAttributes.PreserveAspectRatio )
					{
						case DVDMaxPreserveAspectRatioMethod.UseWndSize:
							// Video combo index 1 means UseWndSize and index 0 means UseClipSize.
							// ApplySettings writes them back with the same mapping.
							ComboBoxVideoAspectRatio.SelectedIndex = 1;
							break;
						case DVDMaxPreserveAspectRatioMethod.UseClipSize:
						default:
							ComboBoxVideoAspectRatio.SelectedIndex = 0;
							break;
					}
					switch ( mDVDMaxDH.SourceAttributes.PreserveAspectRatio )
					{
						case DVDMaxPreserveAspectRatioMethod.DontPreserve:
							RadioButtonFullScreen.Checked = true;
							this.RadioButtonFullScreen.Focus();
							RadioButtonPreserveAspectRatio.Checked = false;
							RadioButtonPreserveSourceSize.Checked = false;
							break;
						case DVDMaxPreserveAspectRatioMethod.PreserveSourceSize:
							RadioButtonPreserveSourceSize.Checked = true;
							RadioButtonPreserveSourceSize.Focus();
							RadioButtonFullScreen.Checked = false;
							RadioButtonPreserveAspectRatio.Checked = false;
							break;
						default:
							RadioButtonPreserveAspectRatio.Checked = true;
							RadioButtonPreserveAspectRatio.Focus();
							RadioButtonFullScreen.Checked = false;
							RadioButtonPreserveSourceSize.Checked = false;
							break;
					}
				}

				// Runs after the radio buttons are set so the combos' Enabled state matches the
				// loaded mode. It clears mInternalUpdate on exit, so it must remain the last step
				// of this try block.
				UpdateAspectRatioControls();
			}
			catch(DriverStateInvalidException driverStateEx)
			{
				Log.WriteException(driverStateEx);
				// Nothing to do...since the panel will be closed next time
			}
			catch(Exception ex)
			{
				Log.WriteException(ex);
				// Don't quit this panel, maybe it's another panel that isn't supported
				// the message will be more accurate.
				if ( (mAdapter != null) && !DVDMax.IsSupported(mAdapter) )
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Warning"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning
								);

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.Error"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Error"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error
								);
				}
			}

			mInternalUpdate = false;
		}

		/// <summary>
		/// The combos are enabled only when they are adjustable and the mode is preserve aspect
		/// ratio. Example: with mAspectRatioAdjustable true and RadioButtonFullScreen checked, the
		/// TV combo is disabled.
		/// </summary>
		private void UpdateAspectRatioControls()
		{
			mInternalUpdate = true;
			// The TV combo uses mAspectRatioAdjustable and the video combo uses
			// mPreserveAspectRatioAdjustable, but both are gated by the same radio condition.
			ComboBoxTVAspectRatio.Enabled = (mAspectRatioAdjustable && !(RadioButtonFullScreen.Checked || RadioButtonPreserveSourceSize.Checked));
			ComboBoxVideoAspectRatio.Enabled = (mPreserveAspectRatioAdjustable && !(RadioButtonFullScreen.Checked || RadioButtonPreserveSourceSize.Checked));
			mInternalUpdate = false;
		}
		/// <summary>
		/// Enables Apply when any supported control differs from the snapshot. Once bEnable is true
		/// the later checks are skipped.
		/// </summary>
		private void UpdateApplyButton()
		{
			bool bEnable = false;

			if (mPreserveCroppingSupported && (mCheckBoxPreserveSourceCroppingChecked != CheckBoxPreserveSourceCropping.Checked)) { bEnable = true; }
			if (!bEnable && mSyncMethodSupported && (mCheckBoxScaleOnPageFlipChecked != CheckBoxScaleOnPageFlip.Checked)) { bEnable = true; }
			if (!bEnable && mChangeFieldOrderSupported && (mCheckBoxChangedFieldOrderChecked != CheckBoxReverseFieldOrderTV.Checked)) { bEnable = true; }
			// While Full Screen is checked, combo differences do not count. Example: with Full
			// Screen checked, changing the TV index from 0 to 1 alone leaves Apply disabled.
			if ( !RadioButtonFullScreen.Checked )
			{
				if (!bEnable && mAspectRatioSupported && (mComboBoxTVAspectRatioIndex != ComboBoxTVAspectRatio.SelectedIndex)) { bEnable = true; }
				if (!bEnable && mPreserveAspectRatioSupported && (mComboBoxVideoAspectRatioIndex != ComboBoxVideoAspectRatio.SelectedIndex)) { bEnable = true; }
			}
			// Each radio button is compared separately. Moving from Full Screen to Preserve Source
			// Size is caught by the Full Screen check already.
			if ( !bEnable && mPreserveAspectRatioSupported && (mRadioButtonPreserveFullScreenSelected != RadioButtonFullScreen.Checked)) { bEnable = true; }
			if ( !bEnable && mPreserveAspectRatioSupported && (mRadioButtonPreserveSourceSizeSelected != RadioButtonPreserveSourceSize.Checked)) { bEnable = true; }
			if ( !bEnable && mPreserveAspectRatioSupported && (mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked)) { bEnable = true; }

			ImageLinkApply.Enabled = bEnable;
		}
		
		/// <summary>
		/// Copies every control, including hidden or unsupported ones. The comparisons elsewhere
		/// only look at these fields behind the matching supported flag.
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			mCheckBoxPreserveSourceCroppingChecked = CheckBoxPreserveSourceCropping.Checked;
			mCheckBoxScaleOnPageFlipChecked = CheckBoxScaleOnPageFlip.Checked;
			mCheckBoxChangedFieldOrderChecked = CheckBoxReverseFieldOrderTV.Checked;
			mComboBoxTVAspectRatioIndex = ComboBoxTVAspectRatio.SelectedIndex;
			mComboBoxVideoAspectRatioIndex = ComboBoxVideoAspectRatio.SelectedIndex;
			mRadioButtonPreserveFullScreenSelected = RadioButtonFullScreen.Checked;
			mRadioButtonPreserveSourceSizeSelected = RadioButtonPreserveSourceSize.Checked;
			mRadioButtonPreserveAspectRatioSelected = RadioButtonPreserveAspectRatio.Checked;
		}
		
		/// <summary>
		/// Writes only the values that differ from the snapshot, then calls Applier.PromptAndApply.
		/// The checked radio button picks which PreserveAspectRatio value is written, and the
		/// combos count only in preserve aspect ratio mode. Example: moving from Full Screen to
		/// Preserve with the TV combo at 1 and the video combo at 0 writes Aspect16x9 and then
		/// UseClipSize.
		/// </summary>
		private void ApplySettings()
		{
			if ( !mDVDMaxSupported ) return;

			try
			{
				// First set PreserveAspectRatio
				if ( RadioButtonFullScreen.Checked )
				{
					// Written only when Full Screen was not already checked in the snapshot.
					if(mPreserveAspectRatioSupported && (RadioButtonFullScreen.Checked != mRadioButtonPreserveFullScreenSelected))
						mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.DontPreserve;
				}
				else if ( RadioButtonPreserveSourceSize.Checked )
				{
					if(mPreserveAspectRatioSupported && (RadioButtonPreserveSourceSize.Checked != mRadioButtonPreserveSourceSizeSelected))
						mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.PreserveSourceSize;
				}
				else
				{
					// Gated by mAspectRatioSupported rather than by the PreserveAspectRatio flag.
					// A change of mode to this radio button rewrites the TV value even if its
					// index is the same.
					if(mAspectRatioSupported && ((mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked) || (ComboBoxTVAspectRatio.SelectedIndex != mComboBoxTVAspectRatioIndex)))
					{
						switch( ComboBoxTVAspectRatio.SelectedIndex )
						{
							case 1:
								mDVDMaxDH.DestinationAttributes.AspectRatio = DVDMaxAspectRatio.Aspect16x9;
								break;
							case 0:
							default:
								mDVDMaxDH.DestinationAttributes.AspectRatio = DVDMaxAspectRatio.Aspect4x3;
								break;
						}
					}
					if(mPreserveAspectRatioSupported && ((mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked) || (ComboBoxVideoAspectRatio.SelectedIndex != mComboBoxVideoAspectRatioIndex)))
					{
						// Index 0 writes UseClipSize and any other index writes UseWndSize. This
						// one property holds both the mode and the source ratio.
						if ( ComboBoxVideoAspectRatio.SelectedIndex == 0 )
						{
							mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.UseClipSize;
						}
						else
						{
							mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.UseWndSize;
						}
					}
				}

				// Second set SyncMethod
				if(mSyncMethodSupported && (CheckBoxScaleOnPageFlip.Checked != mCheckBoxScaleOnPageFlipChecked))
				{
					// Checked writes OnPageFlip and unchecked writes OnLockUnlock, matching the
					// single comparison in UpdateAllControls.
					if ( CheckBoxScaleOnPageFlip.Checked )
					{
						mDVDMaxDH.SourceAttributes.SyncMethod = DVDMaxSyncMethod.OnPageFlip;
					}
					else
					{
						mDVDMaxDH.SourceAttributes.SyncMethod = DVDMaxSyncMethod.OnLockUnlock;
					}
				}

				// Then set PreserveCropping
				if(mPreserveCroppingSupported && (mCheckBoxPreserveSourceCroppingChecked != CheckBoxPreserveSourceCropping.Checked))
				{
					// Cropping and field order take the check box value directly.
					mDVDMaxDH.SourceAttributes.PreserveCropping = CheckBoxPreserveSourceCropping.Checked;
				}

				// Then set ChangeFieldOrder
				if(mChangeFieldOrderSupported && (mCheckBoxChangedFieldOrderChecked != CheckBoxReverseFieldOrderTV.Checked))
				{
					mDVDMaxDH.SourceAttributes.ChangeFieldOrder = CheckBoxReverseFieldOrderTV.Checked;
				}

				// Apply everything.
				Applier.PromptAndApply(this, mDVDMaxDH);
			}
			catch(DriverStateInvalidException driverStateEx)
			{
				// A driver-state failure skips the rest, including Applier.PromptAndApply, and is
				// only logged.
				Log.WriteException(driverStateEx);
				// Nothing to do...since the panel will be closed next time
			}
			catch(Exception ex)
			{
				// Same handling as in the refresh paths. If the feature is gone after a failed
				// apply, the panel closes. Otherwise an error is shown.
				Log.WriteException(ex);
				// Don't quit this panel, maybe it's another panel that isn't supported
				// the message will be more accurate.
				if ( (mAdapter != null) && !DVDMax.IsSupported(mAdapter) )
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Warning"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning
								);

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
								this,
								StaticManagers.StringManager.GetString("Message.Text.Error"),
								ex.Message,
								StaticManagers.StringManager.GetString("Message.Caption.Error"),
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error
								);
				}
			}
		}

		/// <summary>
		/// Asks the hosting FormControlPanel to return to its previous sub-panel. The cast fails if
		/// the panel is not hosted in that form.
		/// </summary>
		private void ClosePanel()
		{		
			FormControlPanel form = (FormControlPanel) this.TopLevelControl;
			form.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Events whose sender is this panel are ignored. Support or Availability changes close the
		/// panel. Attributes-only changes run the same four refresh steps as showing the page.
		/// </summary>
		private void DVDMaxChanged( object sender, FeatureChanges changes )
		{
			if ( sender != this )
			{
				// The flags are tested bit by bit, so if both Support and Attributes are set, the
				// panel closes without refreshing.
				if ( (changes & FeatureChanges.Support) == FeatureChanges.Support
						|| (changes & FeatureChanges.Availability) == FeatureChanges.Availability )
				{
					// Can't handle those changes, quit this panel
					ClosePanel();
				}
				else if ( (changes & FeatureChanges.Attributes) == FeatureChanges.Attributes )
				{
					// Just update the controls
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyButton();
				}
			}
		}
		#endregion

		#region Windows Form Generated Code

		/// <summary>
		/// Builds the controls from resources. Each combo gets two items in resource order, and
		/// that order must match the index mapping in UpdateAllControls and ApplySettings. Every
		/// setting control's change event goes to SettingsControl_Accessed.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDVDMaxSettings));
			this.GroupBoxAdvancedSettings = new System.Windows.Forms.GroupBox();
			this.CheckBoxReverseFieldOrderTV = new System.Windows.Forms.CheckBox();
			this.CheckBoxScaleOnPageFlip = new System.Windows.Forms.CheckBox();
			this.CheckBoxPreserveSourceCropping = new System.Windows.Forms.CheckBox();
			this.GroupBoxAspectRatio = new System.Windows.Forms.GroupBox();
			this.RadioButtonPreserveSourceSize = new System.Windows.Forms.RadioButton();
			this.ComboBoxVideoAspectRatio = new System.Windows.Forms.ComboBox();
			this.LabelVideoAspectRatio = new System.Windows.Forms.Label();
			this.RadioButtonPreserveAspectRatio = new System.Windows.Forms.RadioButton();
			this.RadioButtonFullScreen = new System.Windows.Forms.RadioButton();
			this.ComboBoxTVAspectRatio = new System.Windows.Forms.ComboBox();
			this.LabelTVAspectRatio = new System.Windows.Forms.Label();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.GroupBoxAdvancedSettings.SuspendLayout();
			this.GroupBoxAspectRatio.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxAdvancedSettings
			// 
			this.GroupBoxAdvancedSettings.Controls.Add(this.CheckBoxReverseFieldOrderTV);
			this.GroupBoxAdvancedSettings.Controls.Add(this.CheckBoxScaleOnPageFlip);
			this.GroupBoxAdvancedSettings.Controls.Add(this.CheckBoxPreserveSourceCropping);
			this.GroupBoxAdvancedSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.GroupBoxAdvancedSettings, "GroupBoxAdvancedSettings");
			this.GroupBoxAdvancedSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupBoxAdvancedSettings.Name = "GroupBoxAdvancedSettings";
			this.GroupBoxAdvancedSettings.TabStop = false;
			// 
			// CheckBoxReverseFieldOrderTV
			// 
			resources.ApplyResources(this.CheckBoxReverseFieldOrderTV, "CheckBoxReverseFieldOrderTV");
			this.CheckBoxReverseFieldOrderTV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxReverseFieldOrderTV.Name = "CheckBoxReverseFieldOrderTV";
			this.CheckBoxReverseFieldOrderTV.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// CheckBoxScaleOnPageFlip
			// 
			resources.ApplyResources(this.CheckBoxScaleOnPageFlip, "CheckBoxScaleOnPageFlip");
			this.CheckBoxScaleOnPageFlip.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxScaleOnPageFlip.Name = "CheckBoxScaleOnPageFlip";
			this.CheckBoxScaleOnPageFlip.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// CheckBoxPreserveSourceCropping
			// 
			resources.ApplyResources(this.CheckBoxPreserveSourceCropping, "CheckBoxPreserveSourceCropping");
			this.CheckBoxPreserveSourceCropping.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxPreserveSourceCropping.Name = "CheckBoxPreserveSourceCropping";
			this.CheckBoxPreserveSourceCropping.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// GroupBoxAspectRatio
			// 
			this.GroupBoxAspectRatio.Controls.Add(this.RadioButtonPreserveSourceSize);
			this.GroupBoxAspectRatio.Controls.Add(this.ComboBoxVideoAspectRatio);
			this.GroupBoxAspectRatio.Controls.Add(this.LabelVideoAspectRatio);
			this.GroupBoxAspectRatio.Controls.Add(this.RadioButtonPreserveAspectRatio);
			this.GroupBoxAspectRatio.Controls.Add(this.RadioButtonFullScreen);
			this.GroupBoxAspectRatio.Controls.Add(this.ComboBoxTVAspectRatio);
			this.GroupBoxAspectRatio.Controls.Add(this.LabelTVAspectRatio);
			this.GroupBoxAspectRatio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.GroupBoxAspectRatio, "GroupBoxAspectRatio");
			this.GroupBoxAspectRatio.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupBoxAspectRatio.Name = "GroupBoxAspectRatio";
			this.GroupBoxAspectRatio.TabStop = false;
			// 
			// RadioButtonPreserveSourceSize
			// 
			resources.ApplyResources(this.RadioButtonPreserveSourceSize, "RadioButtonPreserveSourceSize");
			this.RadioButtonPreserveSourceSize.Name = "RadioButtonPreserveSourceSize";
			this.RadioButtonPreserveSourceSize.TabStop = true;
			this.RadioButtonPreserveSourceSize.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// ComboBoxVideoAspectRatio
			// 
			this.ComboBoxVideoAspectRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVideoAspectRatio.DropDownWidth = 121;
			resources.ApplyResources(this.ComboBoxVideoAspectRatio, "ComboBoxVideoAspectRatio");
			this.ComboBoxVideoAspectRatio.Items.AddRange(new object[] {
            resources.GetString("ComboBoxVideoAspectRatio.Items"),
            resources.GetString("ComboBoxVideoAspectRatio.Items1")});
			this.ComboBoxVideoAspectRatio.Name = "ComboBoxVideoAspectRatio";
			this.ComboBoxVideoAspectRatio.SelectedIndexChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// LabelVideoAspectRatio
			// 
			resources.ApplyResources(this.LabelVideoAspectRatio, "LabelVideoAspectRatio");
			this.LabelVideoAspectRatio.Name = "LabelVideoAspectRatio";
			// 
			// RadioButtonPreserveAspectRatio
			// 
			resources.ApplyResources(this.RadioButtonPreserveAspectRatio, "RadioButtonPreserveAspectRatio");
			this.RadioButtonPreserveAspectRatio.Name = "RadioButtonPreserveAspectRatio";
			this.RadioButtonPreserveAspectRatio.TabStop = true;
			this.RadioButtonPreserveAspectRatio.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// RadioButtonFullScreen
			// 
			resources.ApplyResources(this.RadioButtonFullScreen, "RadioButtonFullScreen");
			this.RadioButtonFullScreen.Name = "RadioButtonFullScreen";
			this.RadioButtonFullScreen.TabStop = true;
			this.RadioButtonFullScreen.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// ComboBoxTVAspectRatio
			// 
			this.ComboBoxTVAspectRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTVAspectRatio.DropDownWidth = 121;
			resources.ApplyResources(this.ComboBoxTVAspectRatio, "ComboBoxTVAspectRatio");
			this.ComboBoxTVAspectRatio.Items.AddRange(new object[] {
            resources.GetString("ComboBoxTVAspectRatio.Items"),
            resources.GetString("ComboBoxTVAspectRatio.Items1")});
			this.ComboBoxTVAspectRatio.Name = "ComboBoxTVAspectRatio";
			this.ComboBoxTVAspectRatio.SelectedIndexChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// LabelTVAspectRatio
			// 
			resources.ApplyResources(this.LabelTVAspectRatio, "LabelTVAspectRatio");
			this.LabelTVAspectRatio.Name = "LabelTVAspectRatio";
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
			// PanelDVDMaxSettings
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.ImageLinkApply);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.GroupBoxAdvancedSettings);
			this.Controls.Add(this.GroupBoxAspectRatio);
			resources.ApplyResources(this, "$this");
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "PanelDVDMaxSettings";
			this.VisibleChanged += new System.EventHandler(this.PanelDVDMaxSettings_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelDVDMaxSettings_Load);
			this.GroupBoxAdvancedSettings.ResumeLayout(false);
			this.GroupBoxAspectRatio.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
