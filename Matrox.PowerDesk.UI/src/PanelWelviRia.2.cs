extern alias WelviRiaPlugIn;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.UI
{
	public class PanelWelviRia : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region IPowerDeskPage members

		string IPowerDeskPage.TitleText
		{
			get { return StaticManagers.StringManager.GetString("PanelTitle.WelviRia"); }
		}
		
		Image IPowerDeskPage.DefaultImage 
		{ 
			get
			{
				// The image is loaded from resources once and then reused.
				if (mDefaultImage == null) {mDefaultImage = Properties.Resources.TheatreVue_Settings;}
				return mDefaultImage;
			}
		}
		
		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString("PanelWelviRia.Description.Default"); }
		}
		
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// The flag prevents a second subscription. Removing a newly built delegate works
			// because delegates with the same target and method compare equal.
			if (!mEventsRegistred && (mWelviRia != null))
			{
				mWelviRia.WelviRiaChanged += new FeatureChangeHandler(WelviRiaChanged);
				mEventsRegistred = true;
			}
		}
		
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred && (mWelviRia != null))
			{
				mWelviRia.WelviRiaChanged -= new FeatureChangeHandler(WelviRiaChanged);
				mEventsRegistred = false;
			}
		}
		#endregion IPowerDeskPage members

		#region IPageDeviceSpecific Members

		IDevice IPageDeviceSpecific.InitialDevice
		{
			get { return mAdapter; }
			set
			{
				IAdapter adapter = value as IAdapter;
				// Adapters that cannot be turned into a PowerDesk compatible adapter are rejected
				// before any state changes.
				if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}
				
				IAdapter oldAdapter = mAdapter;

				// Transform the generic adapter into a PowerDeskCompatible one
				// The IAdapter interface only allow us to get a IPluggedMonitor object
				//  but we may be using a PowerDesk 5.0 driver, so we convert the generic adapter
				//  object into a PowerDeskCompatibleadapter that will give us the IPowerDeskCompatibleMonitor
				//  object that offers the functionality we need.
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
				// The first attached output is taken as the source desktop; its Area is what the
				// "show all" and region-selection actions work against.
				mSourceOutput = mAdapter.AttachedOutputs[0];
			
				// Events are rewired only when the adapter really changes. They are unregistered
				// before mWelviRia is replaced so the handler comes off the old feature object, not
				// the new one.
				if (!mAdapter.Equals(oldAdapter))
				{
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					mWelviRiaSupported = WelviRia.IsSupported(mAdapter);
					if( mWelviRiaSupported == true )
					{
						mWelviRia = WelviRiaDualHeadSingleton.GetInstance(mAdapter);
						// We need to do this only for the adapter that attached the feature object
						((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
					}

					// VisibleChanged will not fire for a panel that is already shown, so a visible
					// panel refreshes here instead.
					if (this.Visible){InitAllControls();}
				}
			}
		}

		void IPageDeviceSpecific.Refresh(){}

		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool returnValue = true;
			bool deviceOk = true;
			bool featureSupported = true;

			details = "";
			
			if (!mAdapter.Valid)
			{
				// The feature check runs only on a valid adapter, so at most one of the two detail
				// lines is added after the heading.
				returnValue = deviceOk = false;
			}
			if (mAdapter.Valid)
			{
				if (!WelviRia.IsSupported(mAdapter)) {returnValue = featureSupported = false;}
			}
			
			if (!returnValue)
			{
				string messageFormat = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(messageFormat, ((IPowerDeskPage)this).TitleText);
			}
			
			if (!deviceOk)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			
			if (!featureSupported)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}
			
			return returnValue;
		}
		#endregion IPageDeviceSpecific Members

		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			bool returnValue = false;
			try
			{
				if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
					// The panel is offered only for the Generic UI style, the one with features,
					// and then only when the feature is supported.
					if (pdAdapter.UIStyle == UIStyle.Generic)
					{
						returnValue = true;
					}
					if (returnValue)
					{
						returnValue = WelviRia.IsSupported(pdAdapter);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while probing hides the panel instead of letting the exception reach
				// the caller.
				Log.WriteException(ex);
			}
			return returnValue;
		}

		private void PanelWelviRia_Load(object sender, EventArgs e)
		{
			// This assumes the panel is hosted in a FormControlPanel; the cast throws otherwise.
			FormControlPanel ControlPanel = (FormControlPanel)this.TopLevelControl;
			mDescManager = ControlPanel.ControlDescriptionManager;

			string hideModesDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.HideModes");
			string comboBoxResolutionDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.Mode");
			string checkBoxFilteringDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.Filtering");
			string imageLinkShowAllDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.SelectAll");
			string imageLinkSelectRegionDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.SelectRegion");
			string imageLinkDisableWelviRiaDescription = StaticManagers.StringManager.GetString("PanelWelviRia.Description.DisableWelviRia");
			string imageLinkBackDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			string imageLinkHotkeysDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");
			
			mDescManager.AddControl(this.LabelResolution, comboBoxResolutionDescription);
			mDescManager.AddControl(this.CheckBoxHideModes, hideModesDescription);
			mDescManager.AddControl(this.ComboBoxResolution, comboBoxResolutionDescription);
			mDescManager.AddControl(this.CheckBoxFiltering, checkBoxFilteringDescription);
			mDescManager.AddControl(this.ImageLinkSelectRegion, imageLinkSelectRegionDescription);
			mDescManager.AddControl(this.ImageLinkShowAll, imageLinkShowAllDescription);
			mDescManager.AddControl(this.ImageLinkDisableWelviRia, imageLinkDisableWelviRiaDescription);
			mDescManager.AddControl(this.ImageLinkBack, imageLinkBackDescription);
			mDescManager.AddControl(this.ImageLinkHotKeys, imageLinkHotkeysDescription);						
		}

		private void PanelWelviRia_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				InitAllControls();
			}		
			//Displaying this panel.
		}
				
		private void InitAllControls()
		{
			// While this flag is set, the CheckedChanged and SelectedIndexChanged handlers return
			// early, so filling the controls from code does not push values back to the driver. It
			// is cleared at the end even after a caught exception.
			mInternalUpdate = true;

			try
			{
				// Initialize hotkeys indicator
				IHotkeysPlugIn hotkeysPlugin = new WelviRiaPlugIn::Matrox.PowerDesk.WelviRia.WelviRiaHotkeysPlugin();
				bool hotkeysSupported = false;
				foreach(IHotkeysItem item in hotkeysPlugin.Items)
				{
					if (item.Supported)
					{
						hotkeysSupported = true;
						break;
					}
				}
				// The hotkeys link is shown when at least one hotkey item is supported.
				this.ImageLinkHotKeys.Visible = hotkeysSupported;
					
				mFilteringSupported = mWelviRia.DestinationAttributes.IsSupported(WelviRiaDestinationAttribute.FilteringType);
				mModeSupported = mWelviRia.DestinationAttributes.IsSupported(WelviRiaDestinationAttribute.DisplayMode);
				mSourceRectangleSupported = mWelviRia.SourceAttributes.IsSupported(WelviRiaSourceAttribute.SourceRect);

				mFilteringAdjustable = mWelviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType);
				mModeAdjustable = mWelviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.DisplayMode);
				mSourceRectangleAdjustable = mWelviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect);

				// Disable, select and show-all all depend on source rectangle support. Showing and
				// enabling are decided separately: supported controls are shown, adjustable ones
				// are enabled.
				this.ImageLinkDisableWelviRia.Visible = (mWelviRiaSupported && mSourceRectangleSupported);
				this.ImageLinkSelectRegion.Visible = this.ImageLinkShowAll.Visible = (mWelviRiaSupported && mSourceRectangleSupported);
				this.CheckBoxFiltering.Visible = (mWelviRiaSupported && mFilteringSupported);
				this.LabelResolution.Visible = this.ComboBoxResolution.Visible = (mWelviRiaSupported && mModeSupported);

				this.ImageLinkShowAll.Enabled = this.ImageLinkSelectRegion.Enabled = mSourceRectangleAdjustable;
				this.CheckBoxFiltering.Enabled = mFilteringAdjustable;
				this.LabelResolution.Enabled = this.ComboBoxResolution.Enabled = mModeAdjustable;

				// Present only if we have a primary monitor and we are giving more than 1 choice
				
				// For hide modes, we need to have access to the monitor rim.
				bool canAffordHidingModes;
				// Only HD monitors will provide the modes, other monitors will throw an exception.
				// We need to make sure we have access to the monitor.
				if (mWelviRia.Destination.PowerDeskCompatibleMonitor == null)
				{
					canAffordHidingModes = false;
				}
				else
				{
					// We only allow hiding modes if we have access to the monitor info. or if it is possible to reduce
					// the list of modes because some needs their corresponding modes at different refresh rates.					
					canAffordHidingModes = (mWelviRia.Destination.PowerDeskCompatibleMonitor.SupportedModes.Length > 1) && (WelviRiaFilteredDestinationModes.Count > 1);
				}
				
				CheckBoxHideModes.Enabled = canAffordHidingModes;
				
				if( canAffordHidingModes == true )
				{
#pragma warning disable 252,253
					// This may raise CheckBoxHideModes_CheckedChanged, which the mInternalUpdate
					// flag makes it ignore. It must run before the combo is filled, because
					// WelviRiaDestinationModes reads this checkbox.
					CheckBoxHideModes.Checked = (bool)UserSettings.SettingsEditor.GetSetting("WelviRia.HideModes", false);
#pragma warning restore 252,253
				}
				
				if (ComboBoxResolution.Visible)
				{
					// Clearing first drops the designer's placeholder items and any list from an
					// earlier call, so modes never appear twice.
					ComboBoxResolution.Items.Clear();

					foreach(Mode m in WelviRiaDestinationModes)
					{
						LocalizableDisplayMode lm = new LocalizableDisplayMode(m);
						ComboBoxResolution.Items.Add(lm);
					}
				}
				
				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				// When the feature is no longer supported, the exception is treated as the cause:
				// the user is warned and taken back. Otherwise a generic error is shown and the
				// panel stays open.
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			
			mInternalUpdate = false;
		}
		
		/// <summary>
		/// Returns the filtered list when hide-modes is checked and enabled, otherwise a new copy of
		/// every mode the feature supports.
		/// </summary>
		private ArrayList WelviRiaDestinationModes
		{
			get
			{
				System.Collections.ArrayList Collection = new System.Collections.ArrayList();

				if (CheckBoxHideModes.Checked && CheckBoxHideModes.Enabled)
				{
					return WelviRiaFilteredDestinationModes;
				}
				
				Collection.AddRange(mWelviRia.DestinationAttributes.SupportedModes);
				return Collection;
			}
		}
		
		/// <summary>
		/// This is a property that returns a filtered arraylist of modes depending on
		/// which modes the monitor exposes.
		/// This is use to filter the available modes displayed in the combo box
		/// </summary>
		private ArrayList WelviRiaFilteredDestinationModes
		{
			get
			{
				bool useRefreshRateFilter = false;	// If we should use the refresh rate filter.
				
				ArrayList ReturnArrayList = new ArrayList();

				ArrayList WelviRiaDestinationModes = new ArrayList(mWelviRia.DestinationAttributes.SupportedModes);
				
				// We can't use the monitor as IOutput since the monitor plug-in may not exist yet.
				// So we get an IOutput from the monitor, that is way it is called DestinationOutput
				//  instead of DestinationMonitor
				IOutput DestinationOutput = mWelviRia.Destination;
				ArrayList DestinationAvailableMonitorModes = new ArrayList();

				// At this point, PowerDeskCompatibleMonitor is null if the monitor plugin is not installed
				if (DestinationOutput.PowerDeskCompatibleMonitor != null)
				{
					DestinationAvailableMonitorModes.AddRange(DestinationOutput.PowerDeskCompatibleMonitor.SupportedModes);
				}

				// Only apply this filter if there is a monitor rim,
				//  we need at least 2 resolutions and must be able to filter something
				if (DestinationAvailableMonitorModes.Count > 1)
				{
					useRefreshRateFilter = true;
					
					// Each feature mode is kept only when the monitor lists it. Equality is
					// decided by Mode itself through ArrayList.Contains.
					foreach(Mode m in WelviRiaDestinationModes)
					{
						// Check for pixel depth filtering
						if (m.PixelDepth > 0)
						{
							Mode Temp = new Mode();
			
							Temp.Frequency	= m.Frequency;
							Temp.PixelDepth	= 0;
							Temp.Size		= m.Size;

							// Remove the pixel depth from the comparaison
							if( DestinationAvailableMonitorModes.Contains(Temp) == true )
							{
								ReturnArrayList.Add(m);
							}
						}
						else
						{
							if (DestinationAvailableMonitorModes.Contains(m) == true)
							{
								ReturnArrayList.Add(m);
							}
						}
					}
				}
			
				// A monitor reporting zero or one mode gives no filtering, and the full supported
				// list is returned. With two or more monitor modes the result can be empty when
				// nothing matches.
				if (useRefreshRateFilter == true)
				{
					return ReturnArrayList;
				}
				else
				{
					ReturnArrayList.AddRange(mWelviRia.DestinationAttributes.SupportedModes);
					return ReturnArrayList;
				}
			}
		}

		private void UpdateAllControls()
		{
			// With the feature unsupported, mWelviRia may never have been set, so nothing here may
			// touch it.
			if (!mWelviRiaSupported){return;}

			mInternalUpdate = true;

			try
			{
				ImageLinkDisableWelviRia.Enabled = mWelviRiaSupported && mWelviRia.Active;

				if (mFilteringSupported)
				{
					CheckBoxFiltering.Checked = (mWelviRia.DestinationAttributes.FilteringType != WelviRiaFilteringType.None);
				}

				if (mModeSupported)
				{
					// The mode is rebuilt only when it is in the current list. An empty Mode with
					// no size cannot become a LocalizableDisplayMode, and a mode outside the list
					// would not match any item.
					if (WelviRiaDestinationModes.Contains(mWelviRia.DestinationAttributes.SelectedMode))
					{
						// We cannot create LocalizableDisplayMode from a empty Mode object (no size) that 
						// the SelectedMode could return if the attribute has no value
						LocalizableDisplayMode dm = new LocalizableDisplayMode(mWelviRia.DestinationAttributes.SelectedMode);
						ComboBoxResolution.SelectedItem = dm;
					}
					else
					{
						// Falls back to the first entry. This relies on the combo holding at least
						// one item when mode is supported.
						ComboBoxResolution.SelectedItem = ComboBoxResolution.Items[0];
					}
				}
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}

			mInternalUpdate = false;
		}
		
		private void ClosePanel()
		{
			FormControlPanel ControlPanel = (FormControlPanel)this.TopLevelControl;
			ControlPanel.ShowPreviousSubPanel();	
		}

		private void WelviRiaChanged(object sender, FeatureChanges changes)
		{
			try
			{
				// Changes this panel raised itself are ignored; the handler that made them already
				// refreshes the controls.
				if(sender != this)
				{
					// A change to hardware support or to the destination output makes the cached
					// capabilities and mode list stale, so the panel goes back instead of
					// refreshing.
					if (
						((changes&FeatureChanges.Support) == FeatureChanges.Support)
						||
						((changes&FeatureChanges.Availability) == FeatureChanges.Availability)
						)
					{
						ClosePanel();
					}
					else
					{
						// Any other change reloads the capabilities and values, since the
						// supported or adjustable attributes may have moved.
						InitAllControls();
					}

				}
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
		}

		private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!mWelviRiaSupported || !mSourceRectangleSupported){return;}

				Mode m = mWelviRia.DestinationAttributes.SelectedMode;
				// The aspect ratio of the output mode constrains the selection window. For
				// example, 1920x1080 gives about 1.78. A zero height would give infinity or NaN
				// here.
				float aspectRatio = (float)m.Size.Width / (float)m.Size.Height;

				// The triggering mode is already taken into account in the selection area window.
				FormDesktopAreaSelection fdAreaSelection = new FormDesktopAreaSelection(mSourceOutput.Area, aspectRatio, false);
				try
				{
				fdAreaSelection.ShowDialog(this.TopLevelControl);

				Rectangle newSelectedArea = fdAreaSelection.SelectedArea;
				// An empty rectangle means no area was chosen, and the current settings are left
				// as they are.
				if (!newSelectedArea.IsEmpty)
				{
					mWelviRia.SourceAttributes.SourceRect = newSelectedArea;
					// The feature is turned on before applying so the new region takes effect in
					// the same apply.
					if (!mWelviRia.Active){mWelviRia.Active = true;}

					if (Applier.PromptAndApply(this, mWelviRia))
					{
						// The enabled state is saved only when the apply was accepted, so the
						// stored value follows what the driver actually runs.
						SaveEnabledState();

						// Check to see if we need to warn the user that this has no effect, this is only useful for the plug-and-play case.
						if (!this.DontBotherMeAgain && newSelectedArea.Equals(mSourceOutput.Area))
						{
							bool dontShowDialog = false;
							MessageBoxEx.ShowOwned(this, StaticManagers.StringManager.GetString("WelviRia.Information.RegionSameAsSource"),
								StaticManagers.StringManager.GetString("Message.Caption.Information"),
								MessageBoxExButtons.OK, MessageBoxIcon.Information,
								MessageBoxExDefaultButton.Button1,
								(MessageBoxOptions)0,
								ref dontShowDialog);
							// The checkbox choice from the box is stored, so the notice stays
							// hidden on later selections.
							this.DontBotherMeAgain = dontShowDialog;
						}										
					}
				}

				}
				finally
				{
					fdAreaSelection.Dispose();
				}
				
				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		private void ImageLinkShowAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!mWelviRiaSupported || !mSourceRectangleSupported){return;}

				// An empty source area gives nothing to mirror, so no attributes change and no
				// apply is made.
				if (!mSourceOutput.Area.IsEmpty)
				{
					mWelviRia.SourceAttributes.SourceRect = mSourceOutput.Area;
					if (!mWelviRia.Active){mWelviRia.Active = true;}

					if (Applier.PromptAndApply(this, mWelviRia))
					{
						SaveEnabledState();
					}
				}
								
				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		private void ImageLinkDisableWelviRia_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!mWelviRiaSupported){return;}

				if (mWelviRia.Active)
				{
					// The enabled state is saved only if the apply is accepted; the local Active
					// value is changed first either way.
					mWelviRia.Active = false;

					if (Applier.PromptAndApply(this, mWelviRia))
					{
						SaveEnabledState();
					}
				}

				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		
		private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e)
		{
			if (mInternalUpdate || !mWelviRiaSupported){return;}

			try
			{
				if (CheckBoxFiltering.Checked)
				{
					// Checked maps to Bilinear and unchecked to None. UpdateAllControls treats any
					// type other than None as checked.
					mWelviRia.DestinationAttributes.FilteringType = WelviRiaFilteringType.Bilinear;
				}
				else
				{
					mWelviRia.DestinationAttributes.FilteringType = WelviRiaFilteringType.None;
				}
				// Only Active is saved by SaveEnabledState, so changing filtering or mode does not
				// write that setting.
				Applier.PromptAndApply(this, mWelviRia);

				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		
		private void CheckBoxHideModes_CheckedChanged(object sender, EventArgs e)
		{
			if (mInternalUpdate || !mWelviRiaSupported){return;}

// We need to save this to the settings
			UserSettings.SettingsEditor.SetSetting("WelviRia.HideModes", CheckBoxHideModes.Checked);
			InitAllControls();
		}
	
		private void ComboBoxResolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (mInternalUpdate || !mWelviRiaSupported){return;}

			try
			{
				// Combo items are LocalizableDisplayMode objects, whether built in InitAllControls
				// or selected in UpdateAllControls.
				mWelviRia.DestinationAttributes.SelectedMode = ((LocalizableDisplayMode)ComboBoxResolution.SelectedItem).Mode;
				Applier.PromptAndApply(this, mWelviRia);

				UpdateAllControls();
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
				// Probably because the PowerDesk monitor driver is not loaded, we can't do anything,
				// so just don't change the panel, but log as this may be a serious problem.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				if (mAdapter != null && !WelviRia.IsSupported(mAdapter))
				{
					// Display a warning message that says we will go back to the previous panel
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					// We don't really know what happen so we display a standard error box.
					MessageBoxEx.ShowOwnedWithDetails(this,
						StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}
		
		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			IHotkeysPlugIn hotkeysPlugin = new WelviRiaPlugIn::Matrox.PowerDesk.WelviRia.WelviRiaHotkeysPlugin();
			FormHotkeys formHotkeys = new FormHotkeys(hotkeysPlugin.Caption);
			formHotkeys.ShowDialog(this.TopLevelControl);
			formHotkeys.Dispose();
		}		

		private void SaveEnabledState()
		{
			// SetSettingEx stores the flag per adapter, so each adapter keeps its own enabled state.
			UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", mWelviRia.Adapter, mWelviRia.Active);
		}

		private bool DontBotherMeAgain
		{
#pragma warning disable 252,253
			// When the setting is absent it reads as false, so the notice is shown.
			get { return (bool)UserSettings.SettingsEditor.GetSetting("Feature.WelviRia.WarningRegionEqualsSource", false); }
			set { UserSettings.SettingsEditor.SetSetting("Feature.WelviRia.WarningRegionEqualsSource", value); }
#pragma warning restore 252,253
		}

		#region Private variables
		private IWelviRiaDualHead mWelviRia;
		private IPowerDeskCompatibleAdapter mAdapter;
		private IAttachedOutput mSourceOutput;
		
		private bool mEventsRegistred;
		private bool mInternalUpdate;

		private bool mWelviRiaSupported;
		private bool mFilteringSupported;
		private bool mModeSupported;
		private bool mSourceRectangleSupported;

		private bool mFilteringAdjustable;
		private bool mModeAdjustable;
		private bool mSourceRectangleAdjustable;
		#endregion Private variables

		private System.Drawing.Image mDefaultImage;
		private ControlDescriptionManager mDescManager;

		private System.ComponentModel.Container components = null;
		private SolleNix.ImageLink ImageLinkShowAll;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkDisableWelviRia;
		private SolleNix.ImageLink ImageLinkHotKeys;
		private SolleNix.ImageLink ImageLinkSelectRegion;
		private System.Windows.Forms.GroupBox GroupBoxSettings;
		private System.Windows.Forms.CheckBox CheckBoxHideModes;
		private System.Windows.Forms.Label LabelResolution;
		private System.Windows.Forms.ComboBox ComboBoxResolution;
		private System.Windows.Forms.CheckBox CheckBoxFiltering;

		#region Control Constructors/Destructor
		public PanelWelviRia()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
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
		#endregion Control Constructors/Destructor
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelWelviRia));
			this.ImageLinkShowAll = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisableWelviRia = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.ImageLinkSelectRegion = new SolleNix.ImageLink();
			this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
			this.CheckBoxHideModes = new System.Windows.Forms.CheckBox();
			this.LabelResolution = new System.Windows.Forms.Label();
			this.ComboBoxResolution = new System.Windows.Forms.ComboBox();
			this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
			this.GroupBoxSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageLinkShowAll
			// 
			this.ImageLinkShowAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkShowAll, "ImageLinkShowAll");
			this.ImageLinkShowAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkShowAll.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkShowAll.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkShowAll.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.Name = "ImageLinkShowAll";
			this.ImageLinkShowAll.TabStop = true;
			this.ImageLinkShowAll.Click += new System.EventHandler(this.ImageLinkShowAll_Click);
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = Matrox.PowerDesk.UI.Properties.Resources.BackButton;
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// ImageLinkDisableWelviRia
			// 
			this.ImageLinkDisableWelviRia.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkDisableWelviRia, "ImageLinkDisableWelviRia");
			this.ImageLinkDisableWelviRia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableWelviRia.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkDisableWelviRia.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisableWelviRia.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkDisableWelviRia.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableWelviRia.Name = "ImageLinkDisableWelviRia";
			this.ImageLinkDisableWelviRia.TabStop = true;
			this.ImageLinkDisableWelviRia.Click += new System.EventHandler(this.ImageLinkDisableWelviRia_Click);
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkHotKeys, "ImageLinkHotKeys");
			this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// ImageLinkSelectRegion
			// 
			this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSelectRegion, "ImageLinkSelectRegion");
			this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSelectRegion.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
			this.ImageLinkSelectRegion.TabStop = true;
			this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
			// 
			// GroupBoxSettings
			// 
			this.GroupBoxSettings.Controls.Add(this.CheckBoxHideModes);
			this.GroupBoxSettings.Controls.Add(this.LabelResolution);
			this.GroupBoxSettings.Controls.Add(this.ComboBoxResolution);
			this.GroupBoxSettings.Controls.Add(this.CheckBoxFiltering);
			this.GroupBoxSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.GroupBoxSettings, "GroupBoxSettings");
			this.GroupBoxSettings.Name = "GroupBoxSettings";
			this.GroupBoxSettings.TabStop = false;
			// 
			// CheckBoxHideModes
			// 
			resources.ApplyResources(this.CheckBoxHideModes, "CheckBoxHideModes");
			this.CheckBoxHideModes.Name = "CheckBoxHideModes";
			this.CheckBoxHideModes.CheckedChanged += new System.EventHandler(this.CheckBoxHideModes_CheckedChanged);
			// 
			// LabelResolution
			// 
			resources.ApplyResources(this.LabelResolution, "LabelResolution");
			this.LabelResolution.Name = "LabelResolution";
			// 
			// ComboBoxResolution
			// 
			this.ComboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBoxResolution, "ComboBoxResolution");
			this.ComboBoxResolution.Items.AddRange(new object[] {
			resources.GetString("ComboBoxResolution.Items"),
			resources.GetString("ComboBoxResolution.Items1"),
			resources.GetString("ComboBoxResolution.Items2")});
			this.ComboBoxResolution.Name = "ComboBoxResolution";
			this.ComboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.ComboBoxResolution_SelectedIndexChanged);
			// 
			// CheckBoxFiltering
			// 
			resources.ApplyResources(this.CheckBoxFiltering, "CheckBoxFiltering");
			this.CheckBoxFiltering.Name = "CheckBoxFiltering";
			this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
			// 
			// PanelWelviRia
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.ImageLinkShowAll);
			this.Controls.Add(this.ImageLinkBack);
			this.Controls.Add(this.ImageLinkDisableWelviRia);
			this.Controls.Add(this.ImageLinkHotKeys);
			this.Controls.Add(this.ImageLinkSelectRegion);
			this.Controls.Add(this.GroupBoxSettings);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelWelviRia";
			this.VisibleChanged += new System.EventHandler(this.PanelWelviRia_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelWelviRia_Load);
			this.GroupBoxSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
	}
}
