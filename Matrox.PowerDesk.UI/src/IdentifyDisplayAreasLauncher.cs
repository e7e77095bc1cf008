/*
 * Reacts to display configuration changes by visiting every compatible display. For each display
 * that supports identification, it either opens a modal identify-display-areas window or reapplies
 * a saved output order. Start subscribes to CustomSystemEvents.DisplayChanged and runs the same
 * check once right away, and Stop and a failed Start remove the subscriptions. While the Applier
 * is working, the check is deferred through a one-shot subscription to Applier.Done. The mForm
 * field is the shared state: it is non-null only while an identify window is open, and while it is
 * set no further window is opened.
 */
using System;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// When a display configuration changes, this class is called to display the Display Areas identifier, or to apply
	/// User Saved Settings if any.
	/// </summary>
	internal class IdentifyDisplayAreasLauncher: MarshalByRefObject, ILifetimePlugIn
	{
		bool ILifetimePlugIn.Initialize()
		{
			return true;
		}

		bool ILifetimePlugIn.Start()
		{
			try
			{
				// Subscribing comes before the first check, so a change raised during that check
				// still reaches DisplayChangedHandler.
				CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChangedHandler);
				this.ShowIdentifyWindowOrApplySavedSettings();
			}
			catch (Exception exception)
			{
				Log.WriteException(exception);

				// A freshly built delegate removes the earlier one because delegates with the same
				// target and method compare equal, and removing a handler that was never added
				// does nothing.
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChangedHandler);
				Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
				return false;
			}

			return true;
		}

		void ILifetimePlugIn.Stop()
		{
			CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChangedHandler);
			Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
		}

		/// <summary>
		/// Called when the display settings have changed in order to show the Identify Display Areas window or apply
		/// the User Saved Settings.
		/// </summary>
		/// <param name="sender">Currently not used. Pass a null.</param>
		/// <param name="args">Currently not used. Pass a null.</param>
		/// <remarks>
		/// This function checks whether the Applier is working or not before displaying the
		/// Display Areas Identifier window. If the Applier is working then we set the ApplierDone event
		/// so this function can be called again once the Applier is done its work.
		/// This prevents the display of the Display Areas Identifier window when the display
		/// settings change during the Applier working process, which happens from time to time.
		/// </remarks>
		public void DisplayChangedHandler(object sender, EventArgs args)
		{
			try
			{
				if (Applier.Working)
				{
					// The Applier is currently working. Subscribe to the Done event (will be called later)
					Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
					Applier.Done += new ApplierEventHandler(ApplierDoneHandler);
				}
				else
				{
					// A window still open from an earlier change is closed here, because
					// ShouldDisplayIdentifyDisplayAreasWindow refuses while mForm is set and the
					// new configuration must be judged afresh.
					if (mForm != null)
					{
						mForm.Dispose();
						mForm = null;
					}

					this.ShowIdentifyWindowOrApplySavedSettings();
				}
			}
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException exception)
			{
				Log.WriteException(exception);
			}
		}

		/// <summary>
		/// Called when the Applier's work is done in order to show the Identify Display Areas window.
		/// </summary>
		/// <remarks>
		/// This function is called when the Applier is done its work. It allows to show the Identify Display
		/// Areas window (or apply the User Saved Settings) only once the Applier is done its work.
		/// (Otherwise, we would get a window flickering)
		/// We also remove the ApplierDoneHandler NotifyEvent (we use it only once).
		/// </remarks>
		public void ApplierDoneHandler()
		{
			// Unsubscribing first keeps this handler one-shot, so a later Done reruns the check
			// only if DisplayChangedHandler has deferred again.
			Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
			this.ShowIdentifyWindowOrApplySavedSettings();
		}

		/// <summary>
		/// Displays the Identify Display Areas window for the first display connected to first adapter connected
		/// that has not been already personalized (no "User Saved Settings")
		/// </summary>
		/// <remarks>
		/// This function is used to display the Identify Display Areas window.
		/// Modification on display configuration are applied by calling the applicator (setting interface) 'Apply'
		/// function in order to get the configuration valid.
		/// </remarks>
		private void ShowIdentifyWindowOrApplySavedSettings()
		{
			try
			{
				// Every display is visited. ShowIdentifyDisplayAreas blocks in ShowDialog and
				// clears mForm afterwards, so several qualifying displays each get their window in
				// turn. An exception ends the loop for the remaining displays and is only logged.
				foreach(IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
				{
					IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(display);

					// should we try to auto identify display areas for this display?
					if (settings.IsSupported(PowerDeskCompatibleDisplaySettingsId.ReorderSupport))
					{
						// A display with saved settings is always refused the window, so it falls
						// through to the saved-settings branch; with auto-identify off and nothing
						// saved, the display is left untouched.
						if ( ShouldDisplayIdentifyDisplayAreasWindow(display) )
						{
							this.ShowIdentifyDisplayAreas(display);
						}
						else if ( IsSettingsSaved( display ) )
						{
							this.ApplySavedSettings( display );
						}
					}
				}
			}
			catch (Exception exception)
			{
				Log.WriteException(exception);
			}
		}

		/// <summary>
		/// Indicates whether the Identify Display Areas window should be displayed
		/// </summary>
		/// <param name="pdDisplay">Display to ask</param>
		/// <returns>True of false whether a the window should be displayed or not.</returns>
		private bool ShouldDisplayIdentifyDisplayAreasWindow(IPowerDeskCompatibleDisplay pdDisplay)
		{
			try
			{
				// This gate keeps a second identify window from opening while one is already
				// shown.
				if ( mForm != null )
				{
					// The window is already opened
					return false;
				}

				// should we try to auto identify display areas for this display?
				object objectAuto = UserSettings.SettingsEditor.GetSetting("AutoIdentifyDisplayAreas.Enabled");

				// A missing setting counts as enabled, and a stored int enables it only when it is
				// above zero, so 1 enables and 0 disables.
				bool autoIdentifyDisplayAreas = true;        // on by default
				if (objectAuto != null)
				{
					autoIdentifyDisplayAreas = ((int)(objectAuto) > 0);
				}

				IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);
				bool supportIdentificationFeature = settings.IsSupported(PowerDeskCompatibleDisplaySettingsId.ReorderSupport);

				// test if "user saved settings" exists
				return autoIdentifyDisplayAreas && supportIdentificationFeature && !IsSettingsSaved(pdDisplay);
			}
			catch (Exception exception)
			{
				Log.WriteException(exception);
			}
			// Any failure in the checks above is treated as do not show.
			return false;       // if exception occurred
		}

		/// <summary>
		/// Indicates whether the User Saved Settings exists for this display
		/// </summary>
		/// <param name="pdDisplay">Display to test</param>
		/// <returns>True of false whether "User Saved Settings" exists for this display.</returns>
		private bool IsSettingsSaved(IPowerDeskCompatibleDisplay pdDisplay)
		{
			IPowerDeskCompatibleAdapter pdAdapter = (IPowerDeskCompatibleAdapter)pdDisplay.PowerDeskCompatibleAdapter;
			IPowerDeskCompatibleAdapterSettings pdAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(pdAdapter);
			// The lookup key is the desktop mode name, then a TV tag, then the adapter's UniqueId.
			// ApplySavedSettings builds the same key, and the two must stay in step with whatever
			// stores the settings.
			DesktopMode currentCloneMode = pdAdapterSettings.DesktopMode;

			//get saved display setup information in the registry
			object setting = null;

			string TVTag = "";
			// The tags are appended, so with both kinds attached the tag is TVPresentHDTVPresent,
			// with only HDTV it is HDTVPresent, and with neither it stays empty.
			if (pdAdapter.IsMonitorTypeAttached(MonitorType.TV))
			{
				TVTag = "TVPresent";
			}
			if (pdAdapter.IsMonitorTypeAttached(MonitorType.HDTV))
			{
				TVTag += "HDTVPresent";
			}
			setting = UserSharedSettings.SettingsEditor.GetSetting(currentCloneMode.ToString() + TVTag + pdAdapter.UniqueId);
			// Only the presence of a value matters here, and its contents are read in
			// ApplySavedSettings. Exceptions are not caught and go to the caller.
			return (setting != null);
		}

		/// <summary>
		/// Load saved parameters for a specific Desktop Mode on this device
		/// Apply the stored parameters
		/// </summary>
		/// <param name="pdDisplay">device instance</param>
		private bool ApplySavedSettings(IPowerDeskCompatibleDisplay pdDisplay)
		{
			try
			{
				IPowerDeskCompatibleAdapter pdAdapter = (IPowerDeskCompatibleAdapter)pdDisplay.PowerDeskCompatibleAdapter;
				IPowerDeskCompatibleAdapterSettings pdAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(pdAdapter);
				DesktopMode currentCloneMode = pdAdapterSettings.DesktopMode;

				//get saved display setup information in the registry
				string TVTag = "";
				if (pdAdapter.IsMonitorTypeAttached(MonitorType.TV))
				{
					TVTag = "TVPresent";
				}
				if (pdAdapter.IsMonitorTypeAttached(MonitorType.HDTV))
				{
					TVTag += "HDTVPresent";
				}
				object setting = UserSharedSettings.SettingsEditor.GetSetting(currentCloneMode.ToString() + TVTag + pdAdapter.UniqueId);

				if (setting != null)
				{
					// The stored object must be a DisplaySetup; a failed cast is caught below and
					// yields false.
					DisplaySetup previousSavedDisplaySetup = (DisplaySetup)setting;

					// apply settings if there are some different
					bool layoutChanged = false;
					// Only the first four entries of the first layout's output sequence are
					// compared, and other differences do not trigger an apply. For example,
					// current 0,1,2,3 against saved 1,0,2,3 differs at entry 0, so the saved setup
					// is applied.
					if (pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[0] != previousSavedDisplaySetup.oLayouts[0].aiOutputSequence[0])
						layoutChanged = true;

					if (pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[1] != previousSavedDisplaySetup.oLayouts[0].aiOutputSequence[1])
						layoutChanged = true;

					if (pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[2] != previousSavedDisplaySetup.oLayouts[0].aiOutputSequence[2])
						layoutChanged = true;

					if (pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[3] != previousSavedDisplaySetup.oLayouts[0].aiOutputSequence[3])
						layoutChanged = true;

					if (layoutChanged)
					{
						// The whole saved DisplaySetup replaces the current one before the
						// settings object is handed to the Applier, and the Applier's result
						// becomes the return value.
						pdAdapterSettings.DisplaySetup = previousSavedDisplaySetup;

						// apply setting operation will be done by the new applier
						return Applier.Apply(this, pdAdapterSettings);
					}
				}
				// False means nothing was applied: either no setup was saved or the compared
				// entries already match.
				return false;
			}
			catch (Exception exception)
			{
				Log.WriteException(exception);
				return false;
			}
		}

		/// <summary>
		/// This method create and display the Identify Diplay Areas Window
		/// </summary>
		/// <param name="pdDisplay">device instance</param>
		private void ShowIdentifyDisplayAreas(IPowerDeskCompatibleDisplay pdDisplay)
		{
			try
			{
				// mForm is set before the modal call so that, while the dialog is open,
				// ShouldDisplayIdentifyDisplayAreasWindow refuses new windows and
				// DisplayChangedHandler can dispose this one.
				FormIdentifyDisplayAreas form = new FormIdentifyDisplayAreas(pdDisplay);
				mForm = form;
				form.DisplayMoreDetails = true;
				form.ShowDialog();

				// ShowDialog returns only after the window closes, and clearing mForm then lets
				// the next display or the next change open a window.
				form.Dispose();
				if (mForm == form)
				{
					mForm  = null;
				}
			}
			catch (Exception exception)
			{
				Log.WriteException(exception);
			}
		}

		private FormIdentifyDisplayAreas mForm = null;

	}
}
