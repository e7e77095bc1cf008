/*
 * Implements a settings page that lets the user pick, for each display on the current adapter,
 * color output, the gray palette (8-bit) with a palette mode, or the kilo-gray (10-bit) setting,
 * and writes the changes to each display's settings object. The host first sets InitialDevice to
 * the adapter, then ConfigureDeviceView lists the displays and fills mSelectableItems, then
 * SelectedDevice switches which display the controls show. Two hashtables keyed by display hold
 * the state the user is editing and a baseline snapshot. Apply and OK compare the two tables and
 * write only the options whose radio state changed. The mInternalUpdate flag keeps the control
 * event handlers from recording state while the code itself is setting the controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// One instance serves every display of one adapter, so the controls always show the selected
	/// display while the per-display hashtables keep state for the others.
	/// </summary>
	public class PanelGrayscaleSettingsMed : System.Windows.Forms.UserControl, IPageDeviceViewManager
	{
/****************************************************************************/
/*                                  DATA                                    */
/****************************************************************************/
		private System.Windows.Forms.Panel PanelTasks;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkApply;
        private System.Windows.Forms.Panel PanelAvailableModes;
        private System.Windows.Forms.RadioButton RadioButton10Bits;
        private System.Windows.Forms.ComboBox ComboBoxGrayPaletteModes;
        private System.Windows.Forms.RadioButton RadioButton8Bits;
        private System.Windows.Forms.RadioButton RadioButtonColors;
        private System.Windows.Forms.Panel PanelPaletteModes;

		/// <summary>
		/// Set only through IPageDeviceSpecific.InitialDevice, which throws on an incompatible
		/// device, so it stays null until the host assigns an adapter.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// Key into both hashtables below, which means every cache read or write applies to
		/// whichever display was selected last.
		/// </summary>
		private IPowerDeskCompatibleDisplay mSelectedDisplay = null;
		/// <summary>
		/// Copy of the selectable displays built by ConfigureDeviceView; UpdateApplyButton and
		/// ApplySettings loop over it, so it must be filled before either runs.
		/// </summary>
		private ArrayList mSelectableItems = null;

		/// <summary>
		/// Display to ControlStateByDevice map of what the user currently has on screen for each
		/// display; a missing entry tells UpdateAvailableOptions to read the values from the device
		/// instead.
		/// </summary>
		private Hashtable mCachedControlsStatus = new Hashtable();
		/// <summary>
		/// Display to ControlStateByDevice baseline taken when a display is first shown or after a
		/// successful apply; differences from mCachedControlsStatus are what enable Apply and what
		/// ApplySettings writes.
		/// </summary>
		private Hashtable mLastAppliedControlsStatus = new Hashtable();
		/// <summary>
		/// True while UpdateAvailableOptions sets Checked and SelectedIndex itself, so the change
		/// handlers do not overwrite the cache with a half-restored state.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Loaded once from the resources on the first DefaultImage read and then reused.
		/// </summary>
		private Image mDefaultImage = null;
		/// <summary>
		/// Taken from the hosting FormControlPanel each time UpdateItemsTextAndDescriptions runs.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


/****************************************************************************/
/*                               PUBLIC METHODS                             */
/****************************************************************************/
		public PanelGrayscaleSettingsMed()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#region IPowerDeskPage implementation

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.GrayscaleSettings");
			}
		}
		
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// Lazy load: the resource is read only on the first call, and later calls return
				// the stored image.
				if(this.mDefaultImage == null)
				{
					this.mDefaultImage = Properties.Resources.Grayscale_Settings;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelGrayscaleSettings.Description.Default");
			}
		}
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}

		#endregion

		// IPageDeviceSpecific implementation
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mAdapter;
			}

			set
			{
				// A value that is not an IAdapter becomes null here and is then rejected by the
				// compatibility check below.
				IAdapter tempAdapter = value as IAdapter;
				
				if(!PowerDeskCompatibleAdapter.IsCompatible(tempAdapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}

				// The previous adapter is kept so text and descriptions are rebuilt only when the
				// adapter really changes; on the first assignment it is null and Equals returns
				// false, so they are built.
				IAdapter pastAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(tempAdapter);
				bool needToRedraw = false;

				// if what the page contains must be updated, 
				// then update it!
				if(!mAdapter.Equals(pastAdapter))
				{
					// Rebuilding also re-registers every control with the description manager
					// under the new adapter's UI style.
					needToRedraw = true;
				}
				
				// we have to redraw!
				if(needToRedraw)
				{
					UpdateItemsTextAndDescriptions();
				}
			}
		}
		void IPageDeviceSpecific.Refresh()
		{}

		/// <summary>
		/// Returns false with a two-line message when the adapter is invalid, or when it is valid
		/// but PanelShouldBeDisplayed rejects it; the second check is skipped for an invalid
		/// adapter, so at most one reason line follows the header.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool valid = true;
			bool deviceValid = true;
			bool nothingAvailableValid = true;

			// by default:: details has no message
			details = "";

			// is the device initialized?
			if(!((IDevice)this.mAdapter).Valid)
			{
				// deviceValid and nothingAvailableValid record which reason failed, so the
				// matching text can be added after the common header.
				valid = false;
				deviceValid = false;
			}

			// is there actually some thing to display?
			if(((IDevice)this.mAdapter).Valid && 
				!PanelShouldBeDisplayed(this.mAdapter))
			{
				// Example: a valid adapter whose displays offer only one of the color or gray
				// options reaches here, and details ends with the nothing-available text.
				valid = false;
				nothingAvailableValid = false;
			}

			// if not valid create the error message
			if(!valid)
			{
				// The header string takes the page title as its {0} argument.
				string temp_string =
					StaticManagers.StringManager.GetString(
					"Message.Text.SpecificPageInvalidDetails");

				details = System.String.Format(temp_string, 
					((IPowerDeskPage)this).TitleText);
			}

			// add device not valid message
			if(!deviceValid)
			{
				details = details + "\r\n" +
					StaticManagers.StringManager.GetString(
					"Message.Text.DeviceInvalid");
			}

			// add nothing to display valid message
			if(!nothingAvailableValid)
			{
				details = details + "\r\n" +
					StaticManagers.StringManager.GetString(
					"Message.Text.NothingAvailable");
			}

			return valid;
		}
		
		// IPageDeviceViewManager implementation
		bool IPageDeviceViewManager.ConfigureDeviceView(out IDevice [] visibleDeviceItems, out IDevice [] selectableDeviceItems, out IDevice [] selectedDeviceItems)
		{
			// All three lists start empty, so if anything below throws, the out arrays still hold
			// whatever was added before the exception and the method returns false.
			ArrayList visibleDevices = new ArrayList();
			ArrayList selectableDevices = new ArrayList();
			ArrayList selectedDevices = new ArrayList();
			bool returnValue = false;

			try
			{
				// visible devices:: adapter and displays
				visibleDevices.AddRange(PowerDeskCompatibleAdapter.All);
				visibleDevices.AddRange(PowerDeskCompatibleDisplay.All);

				// selectable devices:: displays
				foreach(IPowerDeskCompatibleDisplay pstd in PowerDeskCompatibleDisplay.All)			
				{
					// Only displays whose adapter equals mAdapter can be selected, although
					// displays of every compatible adapter are listed as visible.
					if(PowerDeskCompatibleDisplay.FromDisplay(pstd).PowerDeskCompatibleAdapter.Equals(mAdapter))
					{
						selectableDevices.Add(pstd);
					}
				}
			
				// selected devices:: displays
				if((mSelectedDisplay != null) &&
					(selectableDevices.Contains(mSelectedDisplay)))
				{
					// The last chosen display is kept when it is still selectable; otherwise the
					// first selectable display is picked, and with none nothing is selected.
					selectedDevices.Add(mSelectedDisplay);
				}else if(selectableDevices.Count > 0)
				{
					selectedDevices.Add(selectableDevices[0]);
				}

				// save the selectable items
				mSelectableItems = new ArrayList(selectableDevices);

				// The copy made just above is what UpdateApplyButton and ApplySettings later
				// iterate, so it must reflect this adapter.
				returnValue = true;
			}catch (Exception excpt)
			{
				Log.WriteException(excpt);
				returnValue = false;
			}

			// assign the value to the output
			visibleDeviceItems = (IDevice[])visibleDevices.ToArray(typeof(IDevice));
			selectableDeviceItems = (IDevice[])selectableDevices.ToArray(typeof(IDevice));
			selectedDeviceItems = (IDevice[])selectedDevices.ToArray(typeof(IDevice));
			return returnValue;
		}

		bool IPageDeviceViewManager.ShowDeviceView
		{
			get
			{
				return true;
			}
		}

		IDevice IPageDeviceViewManager.SelectedDevice
		{
			set
			{
				// Only attached displays are accepted; null or any other device type throws
				// ArgumentException.
				IAttachedDisplay attachedDisplay = value as IAttachedDisplay;

				if	((attachedDisplay == null) ||
						!PowerDeskCompatibleDisplay.IsCompatible(attachedDisplay) )
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");		
				}

				// As with the adapter, the old value is compared so switching to the same display
				// does nothing.
				IPowerDeskCompatibleDisplay pastSelectedDisplay = mSelectedDisplay;
				mSelectedDisplay = PowerDeskCompatibleDisplay.FromDisplay(attachedDisplay);
				bool needUpdating = false;
				
				// if what the page contains must be updated, 
				// then update it!
				if(!mSelectedDisplay.Equals(pastSelectedDisplay))
				{
					needUpdating = true;
				}

				// is it time to update the panel?
				if(needUpdating && this.Visible)
				{			
					// Order matters: options are shown first (from the cache if this display was
					// edited before, otherwise from the device), then cached, then given a
					// baseline only if it has none, and only then is Apply re-evaluated.
					UpdateAvailableOptions();
					UpdateCacheByDevice();
					UpdateLastAppliedSettingsByDevice(false);
					UpdateApplyButton();
				}
			}
		}

/****************************************************************************/
/*                              STATIC PUBLIC METHODS:: general              */
/****************************************************************************/
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			// if this panel should be displayed
			// - if this device is not PSTD compatible
			// - if it is PSTD compatible but let's check further...
			bool panel_must_be_displayed = false;
			// Stays null when the adapter is incompatible, but that case returns before psta is
			// used.
			IPowerDeskCompatibleAdapter psta = null;

			// check if they are compitable

			if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
			{
				psta = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                // Only two UIStyle values keep this page; every other style hides it right away.
                if ((psta.UIStyle != UIStyle.Medical) && (psta.UIStyle != UIStyle.Aurora))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			

			// and also check if ANY display connected to it
			// is capable of these setting

			int setting_available_count;

			// The page is shown as soon as any one display qualifies; displays are checked in
			// order and the loop stops at the first one that does.
			foreach(IPowerDeskCompatibleDisplay pstd in psta.PowerDeskCompatibleDisplays)
			{
				// reset the count back to zero
				setting_available_count = 0;
				// The count restarts at zero on each pass, because a display qualifies on its own
				// options and not on a total across displays.
				IPowerDeskCompatibleDisplaySettings pstds = PowerDeskCompatibleDisplaySettings.FromDisplay(pstd);

				// An adjustable palette mode qualifies a display on its own, so the remaining
				// checks are skipped.
				if(pstds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode))
				{
					setting_available_count ++;
					panel_must_be_displayed = true;
					break;
				}

				// Without a palette mode a display needs at least two of the three options.
				// Example: UseColors and UseKiloGray adjustable gives a count of 2, which is above
				// 1, so the page is shown; only UseColors gives 1, and the next display is
				// checked.
				if(pstds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors))
				{
					setting_available_count ++;
				}

				if(pstds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette))
				{
					setting_available_count ++;
				}

				if(pstds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseKiloGray))
				{
					setting_available_count ++;
				}

				if(setting_available_count > 1)
				{
					panel_must_be_displayed = true;
					break;
				}
			}

			// False when the adapter has no displays or no display qualifies.
			return(panel_must_be_displayed);

		}

/****************************************************************************/
/*                              Text and Description                        */
/****************************************************************************/
		private void UpdateItemsTextAndDescriptions()
		{
			// The cast assumes the control is already placed inside a FormControlPanel; any other
			// top-level control makes it throw.
			FormControlPanel formSuper = (FormControlPanel)this.TopLevelControl;
			mDescManager = formSuper.ControlDescriptionManager;
			// Resource manager for this control's own resources, used only by the non-Aurora
			// branch to restore the radio titles to their designer text.
			System.Resources.ResourceManager dynamicResourceMgr = new System.Resources.ResourceManager(typeof(PanelGrayscaleSettingsMed));

			string radioButtonUseKiloGray = "";
			string radioButtonUse256GrayPalette = "";

			// The Aurora style takes the radio titles and the 10-bit description from the string
			// manager, while the other style reads the titles from this control's own resources.
			if(mAdapter.UIStyle == UIStyle.Aurora)
			{
				radioButtonUseKiloGray = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.RADDescription.UseKiloGray");

				radioButtonUse256GrayPalette = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.Description.UseGrayPalette");

				RadioButton10Bits.Text = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.RADTitle.UseKiloGray");

				RadioButton8Bits.Text = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.RADTitle.UseGrayPalette");
			}
			else
			{
				radioButtonUseKiloGray = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.Description.UseKiloGray");

				radioButtonUse256GrayPalette = StaticManagers.StringManager.GetString(
					"PanelGrayscaleSettings.Description.UseGrayPalette");

				RadioButton10Bits.Text = dynamicResourceMgr.GetString("RadioButton10Bits.Text");
				RadioButton8Bits.Text = dynamicResourceMgr.GetString("RadioButton8Bits.Text");
			}

			// These descriptions come from the string manager whatever the UI style.
			string comboBoxGrayPaletteMode = StaticManagers.StringManager.GetString(
                    "PanelGrayscaleSettings.Description.GrayPaletteModes");   

			string radioButtonUseColors = StaticManagers.StringManager.GetString(
                    "PanelGrayscaleSettings.Description.UseColors");   

			string buttonOK = StaticManagers.StringManager.GetString(
                    "ControlPanel.Description.OK");

			string buttonCancel = StaticManagers.StringManager.GetString(
				"ControlPanel.Description.Cancel");

			string buttonApply = StaticManagers.StringManager.GetString(
				"ControlPanel.Description.Apply");


			// Add descriptions in the Description Manager
			mDescManager.AddControl(this.RadioButtonColors, radioButtonUseColors);
			// Each control is paired with its description text in the description manager; this
			// runs again whenever the adapter changes, with the texts for the new style.
			mDescManager.AddControl(this.RadioButton8Bits, radioButtonUse256GrayPalette);
			mDescManager.AddControl(this.ComboBoxGrayPaletteModes, comboBoxGrayPaletteMode);
			mDescManager.AddControl(this.RadioButton10Bits, radioButtonUseKiloGray);
			mDescManager.AddControl(this.ImageLinkOK, buttonOK);
			mDescManager.AddControl(this.ImageLinkCancel, buttonCancel);
			mDescManager.AddControl(this.ImageLinkApply, buttonApply);
		}

/****************************************************************************/
/*                              Event Handling                              */
/****************************************************************************/
		private void PanelGrayscaleSettings_VisibleChanged(object sender, EventArgs e)
		{
			// Both tables are cleared on every show, so the controls always start from the
			// device's current values and each snapshot is taken fresh, with reset set to true.
			if(this.Visible)
			{
				mCachedControlsStatus.Clear();
				UpdateAvailableOptions();
				UpdateCacheByDevice();
				UpdateLastAppliedSettingsByDevice(true);
				UpdateApplyButton();
			}
			else
			{
				// On hide, both tables are emptied, so edits that were never applied are dropped.
				mLastAppliedControlsStatus.Clear();
				mCachedControlsStatus.Clear();
			}

		}
/****************************************************************************/
/*                                     CONTROLS - VIEW HANDLERS             */
/****************************************************************************/
		private void UpdateAvailableOptions()
		{
			// Set before the try block and cleared after both catch blocks, so the flag is reset
			// even when reading the device fails.
			mInternalUpdate = true;

			try
			{
				// Each option's radio button or panel is visible only when the display reports
				// that setting as adjustable.
				IPowerDeskCompatibleDisplaySettings prgbs = PowerDeskCompatibleDisplaySettings.FromDisplay(mSelectedDisplay);

				// radio buttons
				RadioButtonColors.Visible = prgbs.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors);
				RadioButton8Bits.Visible = prgbs.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette);
				PanelPaletteModes.Visible = prgbs.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode);
				RadioButton10Bits.Visible = prgbs.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseKiloGray);

				// if nothing exists
				if(mCachedControlsStatus[mSelectedDisplay] == null)
				{
					// set to false if something is hidden and checked
					// otherwise weird selections will be displayed
					if(!RadioButtonColors.Visible && RadioButtonColors.Checked)
					{
						RadioButtonColors.Checked = false;
					}

					if(!RadioButton8Bits.Visible && RadioButton8Bits.Checked)
					{
						RadioButton8Bits.Checked = false;
					}

					if(!RadioButton10Bits.Visible && RadioButton10Bits.Checked)
					{
						RadioButton10Bits.Checked=false;
					}

					// Device values are read only for visible options. The 8-bit and 10-bit states
					// come from UseGrayPalette and UseKiloGray, and RadioButtonColors is checked
					// only when neither of those is.
					if(RadioButton8Bits.Visible)
					{
						RadioButton8Bits.Checked = (prgbs.UseGrayPalette == UseGrayPalette.On);
					}
					
					if(ComboBoxGrayPaletteModes.Visible)
					{
						// Index mapping: FixedNonLinear is 1, Programmable is 2, and any other
						// mode shows index 0. ApplySettings turns the index back into a mode in
						// the same order.
						switch(prgbs.GrayPaletteMode)
						{
							default:
								ComboBoxGrayPaletteModes.SelectedIndex = 0;
								break;
							case GrayPaletteMode.FixedNonLinear:
								ComboBoxGrayPaletteModes.SelectedIndex = 1;
								break;
							case GrayPaletteMode.Programmable:
								ComboBoxGrayPaletteModes.SelectedIndex = 2;
								break;
						}
					}

					if(RadioButton10Bits.Visible)
					{
						RadioButton10Bits.Checked = (prgbs.UseKiloGray == UseKiloGray.On);
					}

					// Example: the device has UseGrayPalette off and UseKiloGray off, so neither
					// gray button is checked and the colors button becomes the checked one.
					if(RadioButtonColors.Visible && 
						!RadioButton8Bits.Checked && !RadioButton10Bits.Checked)
					{
						RadioButtonColors.Checked = true;
					}
				}
				// if it is stored in the hash table
				else
				{
					// A stored state replaces the device values entirely, so edits the user made
					// before switching displays come back as they were.
					ControlStateByDevice css = (ControlStateByDevice)mCachedControlsStatus[mSelectedDisplay];

					RadioButtonColors.Checked = css.radioButtonColorsChecked;
					RadioButton8Bits.Checked = css.radioButton8BitsChecked;
					RadioButton10Bits.Checked = css.radioButton10BitsChecked ;
					ComboBoxGrayPaletteModes.SelectedIndex = css.comboBoxGrayPaletteModesIndex;

				}

				// update the palette modes
				UpdatePanelPaletteModes();
			}catch(DriverStateInvalidException drvE)
			{
				Log.WriteException(drvE);
			}catch(Exception excpt)
			{
				Log.WriteException(excpt);

				// show the message box
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excpt.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}

			// Cleared only here, after the try and catch, so the handlers start recording user
			// changes again.
			mInternalUpdate = false;
		}

		private void UpdatePanelPaletteModes()
		{
			// The palette mode combo can be used only while the 8-bit option is shown, enabled and
			// checked.
			PanelPaletteModes.Enabled = this.RadioButton8Bits.Visible && this.RadioButton8Bits.Enabled && this.RadioButton8Bits.Checked;
		}

		private void UpdateApplyButton()
		{
			try
			{
				// Stays false when mSelectableItems is empty or no display has both a baseline and
				// a cached entry, which disables Apply.
				bool changed = false;

				// Each selectable display is compared, so pending edits on displays other than the
				// selected one also keep Apply enabled.
				foreach(IDisplay disp in mSelectableItems)
				{
					if(PowerDeskCompatibleDisplay.IsCompatible(disp))
					{
						IPowerDeskCompatibleDisplay pstd = PowerDeskCompatibleDisplay.FromDisplay(disp);

						// A display with no baseline or no cache entry has not been shown since
						// the last reset and is skipped.
						if((mLastAppliedControlsStatus[pstd] != null) &&
							(mCachedControlsStatus[pstd] != null))
						{
							// CHECK BOX:: show colors
							bool radioButtonColorsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButtonColorsChecked;
							bool radioButtonColorsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButtonColorsChecked;
							if(radioButtonColorsChecked_Old != radioButtonColorsChecked_New)
							{
								changed = true;
								break;
							}

							// CHECK BOX:: 8 bits
							bool radioButton8BitsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButton8BitsChecked;
							bool radioButton8BitsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButton8BitsChecked;
							if(radioButton8BitsChecked_Old != radioButton8BitsChecked_New)
							{
								changed = true;
								break;
							}
							
							// COMBO:: palette mode
							int comboBoxGrayPaletteModesIndex_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).comboBoxGrayPaletteModesIndex;
							int comboBoxGrayPaletteModesIndex_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).comboBoxGrayPaletteModesIndex;
							// A palette mode change counts only when the new state has 8-bit
							// checked. The visibility test reads the radio button for the
							// currently shown display, not the one being compared.
							if((comboBoxGrayPaletteModesIndex_Old != comboBoxGrayPaletteModesIndex_New) && this.RadioButton8Bits.Visible)
							{
								if(radioButton8BitsChecked_New == true)
								{
									changed = true;
									break;
								}
							}

							// CHECK BOX:: 10 bits
							bool radioButton10BitsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButton10BitsChecked;
							bool radioButton10BitsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButton10BitsChecked;
							if(radioButton10BitsChecked_Old != radioButton10BitsChecked_New)
							{
								changed = true;
								break;
							}
						}
					}
				}

				// Not reached when an exception is caught, so the button then keeps its previous
				// state.
				this.ImageLinkApply.Enabled = changed;
			}catch(DriverStateInvalidException drvE)
			{
				Log.WriteException(drvE);
			}catch(Exception excpt)
			{
				Log.WriteException(excpt);

				// show the message box
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excpt.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void UpdateLastAppliedSettingsByDevice(bool reset)
		{
			try
			{
				// True clears every baseline, so only the selected display gets a new one below;
				// the other displays have none until they are shown again.
				if(reset)
				{
					mLastAppliedControlsStatus.Clear();
				}
				// if nothing exists
				if(mLastAppliedControlsStatus[mSelectedDisplay] == null)
				{
					// Existing baselines are never overwritten here, which keeps the comparison
					// against what was applied rather than against later edits.
					ControlStateByDevice css = new ControlStateByDevice();

					css.radioButtonColorsChecked = RadioButtonColors.Checked;
					css.radioButton8BitsChecked = RadioButton8Bits.Checked;
					css.comboBoxGrayPaletteModesIndex = ComboBoxGrayPaletteModes.SelectedIndex;
					css.radioButton10BitsChecked = RadioButton10Bits.Checked;

					mLastAppliedControlsStatus[mSelectedDisplay] = css;
				}
			}catch(DriverStateInvalidException drvE)
			{
				Log.WriteException(drvE);
			}catch(Exception excpt)
			{
				Log.WriteException(excpt);

				// show the message box
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excpt.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		private bool ApplySettings()
		{
			try
			{
				// Collects the settings object of every display that has both entries, changed or
				// not, and passes all of them to the apply step.
				ArrayList devices = new ArrayList();

				// scan all available and see what is different
				foreach(IDisplay disp in mSelectableItems)
				{
					if(PowerDeskCompatibleDisplay.IsCompatible(disp))
					{
						IPowerDeskCompatibleDisplay pstd = PowerDeskCompatibleDisplay.FromDisplay(disp);

						// Displays without both entries are neither written nor passed to the
						// apply step.
						if((mLastAppliedControlsStatus[pstd] != null) &&
							(mCachedControlsStatus[pstd] != null))
						{
							// Changes are written to this settings object first; PromptAndApply
							// below receives the collected objects.
							IPowerDeskCompatibleDisplaySettings prdds = PowerDeskCompatibleDisplaySettings.FromDisplay(pstd);
							devices.Add(prdds);
							
							// CHECK BOX:: show colors
							bool radioButtonColorsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButtonColorsChecked;
							bool radioButtonColorsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButtonColorsChecked;
							if((radioButtonColorsChecked_Old != radioButtonColorsChecked_New) &&
								prdds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseColors))
							{
								// Only the newly chosen option is written as On. The options that
								// were turned off are not set to Off in this method.
								if(radioButtonColorsChecked_New == true) prdds.UseColors = UseColors.On;
							}

							// CHECK BOX:: 8 bits
							bool radioButton8BitsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButton8BitsChecked;
							bool radioButton8BitsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButton8BitsChecked;
							if((radioButton8BitsChecked_Old != radioButton8BitsChecked_New) &&
								prdds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseGrayPalette))
							{
								if(radioButton8BitsChecked_New == true) 
								{
									prdds.UseGrayPalette = UseGrayPalette.On;
								}
								
							}
							
							// COMBO:: palette mode
							if(radioButton8BitsChecked_New == true)
							{
								// The mode is written only when 8-bit is checked in the new state,
								// the index differs from the baseline and the display reports the
								// mode as adjustable.
								int comboBoxGrayPaletteModesIndex_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).comboBoxGrayPaletteModesIndex;
								int comboBoxGrayPaletteModesIndex_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).comboBoxGrayPaletteModesIndex;
								if((comboBoxGrayPaletteModesIndex_Old != comboBoxGrayPaletteModesIndex_New) && 
									prdds.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode))
								{
									// Same index order as in UpdateAvailableOptions: 1 is
									// FixedNonLinear, 2 is Programmable, and anything else is
									// FixedLinear.
									switch(comboBoxGrayPaletteModesIndex_New)
									{
										default:
											prdds.GrayPaletteMode = GrayPaletteMode.FixedLinear;
											break;
										case 1:
											prdds.GrayPaletteMode = GrayPaletteMode.FixedNonLinear;
											break;
										case 2:
											prdds.GrayPaletteMode = GrayPaletteMode.Programmable;
											break;
									}
								}
							}

							// CHECK BOX:: 10 bits
							bool radioButton10BitsChecked_Old = ((ControlStateByDevice)mLastAppliedControlsStatus[pstd]).radioButton10BitsChecked;
							bool radioButton10BitsChecked_New = ((ControlStateByDevice)mCachedControlsStatus[pstd]).radioButton10BitsChecked;
							// Unlike the other two radio options, this write has no IsAdjustable
							// check.
							if(radioButton10BitsChecked_Old != radioButton10BitsChecked_New)
							{
								if(radioButton10BitsChecked_New == true) prdds.UseKiloGray = UseKiloGray.On;
							}
						}
					}
				}

				// Result of Applier.PromptAndApply on the collected objects; an exception anywhere
				// above instead makes the method return false after logging it.
				bool apply_done = 
					Applier.PromptAndApply(this, 
					(IApplicable[])devices.ToArray(typeof(IPowerDeskCompatibleDisplaySettings))); 
				return apply_done;

			}catch(DriverStateInvalidException drvE)
			{
				Log.WriteException(drvE);
			}catch(Exception excpt)
			{
				Log.WriteException(excpt);

				// show the message box
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"),
					excpt.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}

		private void UpdateCacheByDevice()
		{
			try
			{
				// A new snapshot of the four control values replaces any earlier entry for the
				// selected display.
				ControlStateByDevice css = new ControlStateByDevice();

				css.radioButtonColorsChecked = RadioButtonColors.Checked;
				css.radioButton8BitsChecked = RadioButton8Bits.Checked;
				css.comboBoxGrayPaletteModesIndex = ComboBoxGrayPaletteModes.SelectedIndex;
				css.radioButton10BitsChecked = RadioButton10Bits.Checked;

				// Called only when mInternalUpdate is false or right after UpdateAvailableOptions,
				// so the snapshot matches what the user sees.
				mCachedControlsStatus[mSelectedDisplay] = css;
			}catch(DriverStateInvalidException drvE)
			{
				Log.WriteException(drvE);
			}catch(Exception excpt)
			{
				Log.WriteException(excpt);

				// show the message box
				MessageBoxEx.ShowOwnedWithDetails(this, 
					StaticManagers.StringManager.GetString("Message.Text.Error"),
					excpt.Message, 
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ClosePanel()
		{
			// Same assumption as UpdateItemsTextAndDescriptions: the top-level control must be a
			// FormControlPanel.
			FormControlPanel formSuper = (FormControlPanel)this.TopLevelControl;
			formSuper.ShowPreviousSubPanel();
		}


	
/****************************************************************************/
/*                               EVENT HANDLERS                             */
/****************************************************************************/

		private void CheckBoxUseGrayPalette_CheckedChanged(object sender, System.EventArgs e)
		{
			// Handler that follows the same cache, palette-panel and Apply update steps as
			// RadioButtons_CheckedChanged.
			if(!mInternalUpdate)
			{
				UpdateCacheByDevice();
				UpdatePanelPaletteModes();
				UpdateApplyButton();
			}
		}

		private void RadioButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			// Shared by all three radio buttons. One click raises CheckedChanged twice (the old
			// button unchecking and the new one checking), and each call re-caches the current
			// state.
			if(!mInternalUpdate)
			{
				UpdateCacheByDevice();
				UpdatePanelPaletteModes();
				UpdateApplyButton();
			}
		}

		private void ComboBoxGrayPaletteModes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The palette panel's enabled state depends only on the radio buttons, so it is not
			// recomputed here.
			if(!mInternalUpdate)
			{
				UpdateCacheByDevice();
				UpdateApplyButton();
			}
		}

		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			// True only when the settings were applied; it decides below whether every baseline is
			// reset.
			bool forceRepaint = ApplySettings();
			// The selected display still has a cache entry, so the controls are restored from it
			// rather than re-read from the device.
			UpdateAvailableOptions();
			UpdateCacheByDevice();
			// After a successful apply the selected display's current state becomes its only
			// baseline; otherwise the old baselines stay and Apply remains enabled.
			UpdateLastAppliedSettingsByDevice(forceRepaint);
			UpdateApplyButton();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// The panel closes whatever ApplySettings returns.
			ApplySettings();
			ClosePanel();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written; the tables are cleared by the VisibleChanged handler when the
			// panel is hidden.
			ClosePanel();
		}

/****************************************************************************/
/*                                      DISPOSAL                            */
/****************************************************************************/
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only when called from Dispose(), not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			// Always called, so the base UserControl releases its own resources in both paths.
			base.Dispose( disposing );
		}

/****************************************************************************/
/*                              Windows Form Designer generated code        */
/****************************************************************************/
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelGrayscaleSettingsMed));
            this.PanelTasks = new System.Windows.Forms.Panel();
            this.PanelAvailableModes = new System.Windows.Forms.Panel();
            this.PanelPaletteModes = new System.Windows.Forms.Panel();
            this.ComboBoxGrayPaletteModes = new System.Windows.Forms.ComboBox();
            this.RadioButton8Bits = new System.Windows.Forms.RadioButton();
            this.RadioButton10Bits = new System.Windows.Forms.RadioButton();
            this.RadioButtonColors = new System.Windows.Forms.RadioButton();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkApply = new SolleNix.ImageLink();
            this.PanelTasks.SuspendLayout();
            this.PanelAvailableModes.SuspendLayout();
            this.PanelPaletteModes.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelTasks
            // 
            this.PanelTasks.Controls.Add(this.PanelAvailableModes);
            resources.ApplyResources(this.PanelTasks, "PanelTasks");
            this.PanelTasks.Name = "PanelTasks";
            // 
            // PanelAvailableModes
            // 
            this.PanelAvailableModes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.PanelAvailableModes.Controls.Add(this.PanelPaletteModes);
            this.PanelAvailableModes.Controls.Add(this.RadioButton8Bits);
            this.PanelAvailableModes.Controls.Add(this.RadioButton10Bits);
            this.PanelAvailableModes.Controls.Add(this.RadioButtonColors);
            resources.ApplyResources(this.PanelAvailableModes, "PanelAvailableModes");
            this.PanelAvailableModes.Name = "PanelAvailableModes";
            // 
            // PanelPaletteModes
            // 
            this.PanelPaletteModes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.PanelPaletteModes.Controls.Add(this.ComboBoxGrayPaletteModes);
            resources.ApplyResources(this.PanelPaletteModes, "PanelPaletteModes");
            this.PanelPaletteModes.Name = "PanelPaletteModes";
            this.PanelPaletteModes.TabStop = true;
            // 
            // ComboBoxGrayPaletteModes
            // 
            this.ComboBoxGrayPaletteModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxGrayPaletteModes, "ComboBoxGrayPaletteModes");
            this.ComboBoxGrayPaletteModes.Items.AddRange(new object[] {
            resources.GetString("ComboBoxGrayPaletteModes.Items"),
            resources.GetString("ComboBoxGrayPaletteModes.Items1"),
            resources.GetString("ComboBoxGrayPaletteModes.Items2")});
            this.ComboBoxGrayPaletteModes.Name = "ComboBoxGrayPaletteModes";
            this.ComboBoxGrayPaletteModes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxGrayPaletteModes_SelectedIndexChanged);
            // 
            // RadioButton8Bits
            // 
            resources.ApplyResources(this.RadioButton8Bits, "RadioButton8Bits");
            this.RadioButton8Bits.Name = "RadioButton8Bits";
            this.RadioButton8Bits.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // RadioButton10Bits
            // 
            resources.ApplyResources(this.RadioButton10Bits, "RadioButton10Bits");
            this.RadioButton10Bits.Name = "RadioButton10Bits";
            this.RadioButton10Bits.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // RadioButtonColors
            // 
            resources.ApplyResources(this.RadioButtonColors, "RadioButtonColors");
            this.RadioButtonColors.Name = "RadioButtonColors";
            this.RadioButtonColors.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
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
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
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
            // PanelGrayscaleSettingsMed
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.PanelTasks);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelGrayscaleSettingsMed";
            this.VisibleChanged += new System.EventHandler(this.PanelGrayscaleSettings_VisibleChanged);
            this.PanelTasks.ResumeLayout(false);
            this.PanelAvailableModes.ResumeLayout(false);
            this.PanelPaletteModes.ResumeLayout(false);
            this.ResumeLayout(false);

		}

/****************************************************************************/
/*                              STATE BY DEVICE                             */
/****************************************************************************/
		private class ControlStateByDevice
		{
			/// <summary>
			/// The four fields mirror the radio buttons and the combo index of one display, and
			/// they are compared field by field by UpdateApplyButton and ApplySettings.
			/// </summary>
			public bool radioButtonColorsChecked;
			public bool radioButton8BitsChecked;
			public bool radioButton10BitsChecked;
			public int comboBoxGrayPaletteModesIndex;
		}
	}
}
