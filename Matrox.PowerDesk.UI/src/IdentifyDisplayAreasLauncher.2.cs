/*
 * Startup launcher that shows the identify-display-areas window or restores a saved merge output
 * layout for each compatible display. Start subscribes to display changes and runs the check once.
 * After each display change the check runs again. If the Applier is busy when the change arrives,
 * the check waits for the Applier's Done event. mForm tracks the open identify form, which stops a
 * second one from opening and lets a display change close it. Saved layouts are stored in user
 * shared settings under a key from GetMergeLayoutSettingName. SaveMergeOutputLayout writes that
 * key and IsSettingsSaved and ApplySavedSettings read it.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.HookProxy;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Class that provides auto identify display areas at startup.
	/// </summary>
	/// <remarks>
	/// It must be instantiated as a PowerDesk Framework's Launcher.
	/// </remarks>
	
	internal class IdentifyDisplayAreasLauncher : MarshalByRefObject, ILifetimePlugIn
	{
		/// <summary>
		/// Non-null only while an identify form opened by ShowIdentifyDisplayAreas is open.
		/// ShouldDisplayIdentifyDisplayAreasWindow returns false while it is set.
		/// </summary>
		private FormIdentifyDisplayAreas	mForm;

		bool ILifetimePlugIn.Initialize()
		{
			return true;
		}

		bool ILifetimePlugIn.Start()
		{
			try
			{
				CustomSystemEvents.DisplayChanged += new	EventHandler(DisplayChangedHandler);
                ShowIdentifyWindowOrApplySavedSettings();
			}
			catch(Exception e)
			{
				Matrox.PowerDesk.UI.Log.WriteException(e);
				// Removing a new delegate works because delegates compare equal by target and
				// method. Both handlers are detached so a failed start leaves nothing subscribed.
				CustomSystemEvents.DisplayChanged -= new	EventHandler(DisplayChangedHandler);
				Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
				return false;
			}

			return true;
		}

		void ILifetimePlugIn.Stop()
		{
			CustomSystemEvents.DisplayChanged -= new	EventHandler(DisplayChangedHandler);
			Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
		}

		public void DisplayChangedHandler (object sender, EventArgs args)
		{
			try
			{
				// While settings are being applied, the check is deferred to the Applier's Done
				// event. Removing before adding keeps exactly one subscription however many
				// display changes arrive during one apply.
				if (Applier.Working)
				{
					Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);
					Applier.Done += new ApplierEventHandler(ApplierDoneHandler);
				}
				else
				{
					// Closes any identify form that is still open, because its contents belong to
					// the previous display state. Clearing mForm lets the next check open a fresh
					// one.
					if (mForm != null)
					{
						mForm.Dispose();
						mForm = null;
					}

					ShowIdentifyWindowOrApplySavedSettings();
				}
			}
			catch(DriverStateInvalidException e){
				Matrox.PowerDesk.UI.Log.WriteException(e);
			}
		}

		public void ApplierDoneHandler()
		{
			// Detaches itself first, so each deferred check runs once per Done event.
			Applier.Done -= new ApplierEventHandler(ApplierDoneHandler);

            ShowIdentifyWindowOrApplySavedSettings();
		}


        private void ShowIdentifyWindowOrApplySavedSettings()
        {
            
            try
            {
                // For each adapter, supporting the ID Areas feature ...
				foreach(IPowerDeskCompatibleDisplay pdDisplay in PowerDeskCompatibleDisplay.All)
				{
					IPowerDeskCompatibleDisplaySettings pdDisplaySettings;
					pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);

                    if (pdDisplaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.DparDisplaySetup) == false)
						continue;

					// The window takes priority. A saved layout is applied only when the window is
					// not shown, for example when the feature is turned off or a form is already
					// open.
					if (this.ShouldDisplayIdentifyDisplayAreasWindow(pdDisplay))
					{
						//Show the ID Areas in "More Detail" mode
						ShowIdentifyDisplayAreas(pdDisplay);
					}
                    else if (IsSettingsSaved(pdDisplay) == true)
                    {
                        // Apply saved merge display setup
                        ApplySavedSettings(pdDisplay);
                    }
                }
            }
            catch (Exception e)
            {
                Matrox.PowerDesk.UI.Log.WriteException(e);
            }
        }


        /// <summary>
        /// Must open wnd if :  wnd is not "disabled", ID areas is supported, and merge was not previously applied
        /// </summary>
		private bool ShouldDisplayIdentifyDisplayAreasWindow(IPowerDeskCompatibleDisplay pdDisplay)
		{
			try
			{
                if (mForm != null)
                    return false;

				// Has the user specified to disable the feature or not...
				Object stored = UserSettings.SettingsEditor.GetSetting ("AutoIdentifyDisplayAreas.Enabled");

				//Defaults to showing the ID Areas...
				Boolean displayIDAreas = true;

				// A missing setting keeps the feature on. A stored value that is not an int throws
				// on the cast, which is caught and returns false.
				if (stored != null)
				{
					displayIDAreas = (((int)stored) > 0);
				}

                // Does this device supports ID Areas
                IPowerDeskCompatibleDisplaySettings pdDisplaySettings;
                pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);
                Boolean isSupported = pdDisplaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.DparDisplaySetup);

				// Repeats the support check, so the method gives the same answer for callers other
				// than the loop above.
				return (displayIDAreas && isSupported && ! IsSettingsSaved(pdDisplay));
			}
			catch (Exception e)
			{
				Matrox.PowerDesk.UI.Log.WriteException(e);
			}

			return false;
		}


        private bool IsSettingsSaved(IPowerDeskCompatibleDisplay pdDisplay)
        {
            Object savedDisplaySetup = null;
            IPowerDeskCompatibleAdapter pdAdapter = pdDisplay.PowerDeskCompatibleAdapter;
            IPowerDeskCompatibleAdapterSettings pdAdapterSettings;
            pdAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(pdAdapter);
            // The key comes from the adapter's current desktop mode and display setup, so a layout
            // counts as saved only for that same output set and mode.
            string key = GetMergeLayoutSettingName(pdAdapter, pdAdapterSettings.DesktopMode, pdAdapterSettings.DisplaySetup);
            
            savedDisplaySetup = UserSharedSettings.SettingsEditor.GetSetting(key);
            return (savedDisplaySetup != null);
        }


        private bool ApplySavedSettings(IPowerDeskCompatibleDisplay pdDisplay)
        {
            try
            {
                IPowerDeskCompatibleAdapter pdAdapter = pdDisplay.PowerDeskCompatibleAdapter;
                IPowerDeskCompatibleAdapterSettings pdAdapterSettings;
			    pdAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(pdAdapter);
             
			    // Read...
                string key = GetMergeLayoutSettingName(pdAdapter, pdAdapterSettings.DesktopMode, pdAdapterSettings.DisplaySetup);
                object value;
                value = UserSharedSettings.SettingsEditor.GetSetting(key);
                if (value != null)
                {
                    // Apply if different...
                    DisplaySetup ds = (DisplaySetup)value;
                    // Compares only the first four entries of layout 0's output order. A sequence
                    // shorter than four throws, which is caught and returns false. When all four
                    // match, nothing is applied.
                    if (pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[0] != ds.oLayouts[0].aiOutputSequence[0] ||
                        pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[1] != ds.oLayouts[0].aiOutputSequence[1] ||
                        pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[2] != ds.oLayouts[0].aiOutputSequence[2] ||
                        pdAdapterSettings.DisplaySetup.oLayouts[0].aiOutputSequence[3] != ds.oLayouts[0].aiOutputSequence[3])
                    {
                        // Different setup is recorded for this configuration, then apply ...
                        pdAdapterSettings.DisplaySetup = ds;
                        // Returns the Applier's result. Display changes that arrive while it works
                        // are deferred by DisplayChangedHandler.
                        return Applier.Apply(this, pdAdapterSettings);
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                Matrox.PowerDesk.UI.Log.WriteException(e);
                return false;
            }
        }


		private	void	ShowIdentifyDisplayAreas(IPowerDeskCompatibleDisplay pdDisplay)
		{
			try
			{
				FormIdentifyDisplayAreas form = new FormIdentifyDisplayAreas(pdDisplay);
				// mForm is set before the modal loop starts, so checks made during the dialog see
				// an open form.
				mForm = form;
				form.DisplayMoreDetails = true;
				form.ShowDialog();
				form.Dispose();
				// mForm is cleared only if it still points to this form. If DisplayChangedHandler
				// replaced it with a newer form during the dialog, that form stays tracked.
				if (mForm == form)
					mForm = null;
			}
			catch (Exception e)
			{
				Matrox.PowerDesk.UI.Log.WriteException(e);
			}
		}

        public static void SaveMergeOutputLayout(IPowerDeskCompatibleAdapter pdAdapter, DesktopMode desktopMode, DisplaySetup displaySetup)
        { 
            string key = GetMergeLayoutSettingName(pdAdapter, desktopMode, displaySetup);
            // Writes under the same key that IsSettingsSaved and ApplySavedSettings later build
            // from the adapter's current setup.
            UserSharedSettings.SettingsEditor.SetSetting(key, displaySetup);
        }

        
        /// <summary>
        /// Get the MergeLayout setting name.
        /// </summary>
        public static string GetMergeLayoutSettingName(IPowerDeskCompatibleAdapter pdAdapter, DesktopMode desktopMode, DisplaySetup displaySetup)
        {
            // Generate key base
            ArrayList ai = new ArrayList();
            // Reads the first iWidth × iHeight entries of layout 0's output sequence. A zero width
            // or height adds none, leaving only "Outputs".
            for (int i = (displaySetup.oLayouts[0].iWidth * displaySetup.oLayouts[0].iHeight);
                i > 0; --i)
            {
                ai.Add(displaySetup.oLayouts[0].aiOutputSequence[i - 1]);
            }
            // Sorting makes the key depend on which outputs are used, not their order. That lets a
            // saved order be found and restored from any order of the same outputs. Example: 2×1
            // with sequence 3,1 gives "Outputs13".
            ai.Sort();
            string key = "Outputs";
            for (int i = 0; i < ai.Count; ++i)
            {
                key += ai[i].ToString();
            }

            string monitors = "";
            if (pdAdapter.IsMonitorTypeAttached(MonitorType.NtscPal))
            {
                monitors = "TVPresent";
            }
            if (pdAdapter.IsMonitorTypeAttached(MonitorType.HDTvSignal))
            {
                monitors += "HDTVPresent";
            }
            
            // Example: "Outputs13" plus the desktop mode name, then "TVPresent", "HDTVPresent" or
            // both when those monitors are attached, then the adapter's UniqueId.
            return key + desktopMode.ToString() + monitors + pdAdapter.UniqueId;

        }
    }
}
