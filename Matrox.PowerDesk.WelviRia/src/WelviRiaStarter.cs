/*
 * Reapplies mirroring on every adapter whose saved active flag is true. Run subscribes one handler
 * to display, session and power events, then restores at once, and each later event restores
 * again. A restore reads the per-adapter flag (default false) and checks support. It then
 * refreshes the attributes through WelviRiaHelper, sets Active and applies.
 */
using System;
using Microsoft.Win32;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.WelviRia 
{	
	public class WelviRiaStarter : IStartupPlugIn
	{
		#region Constructor(s)

		public WelviRiaStarter() { }

		#endregion

		#region Fields

		bool mEventRegistred = false;

		#endregion

		#region Event Handlers
		public void Run()
		{
			// Run may be called more than once; without this guard each call would add another
			// handler, and every event would restore once per subscription.
			if (!mEventRegistred)
			{
				// EventHandler for the forcing the settings
				// If display is changed
				CustomSystemEvents.DisplayChanged += new EventHandler(EventHandler);

				// Which means when we go in or out of session
				// which include resuming etc
				CustomSystemEvents.UserConnect += new EventHandler(EventHandler);

				// When the computer change of state.
				// Just in case
				CustomSystemEvents.PowerRestored += new EventHandler(EventHandler);

				mEventRegistred = true;
			}

			// Restore the features 
			RestoreTheFeature();
		}

		/// <summary>
		/// EventHandler for the forcing the settings
		/// </summary>
		private void EventHandler(object sender, EventArgs args) 
		{
			RestoreTheFeature();
		}

		private void RestoreTheFeature() 
		{		
			ISettingsEditor settings = UserSharedSettings.SettingsEditor;

			// Get all the adapters
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
                // Check if the feature is active
				bool featureActive = (bool)settings.GetSettingEx("Feature.WelviRia.Active", adapter, false);
				// A stored true flag alone is not enough, because the adapter may no longer
				// support the feature, for example after a display change.
				if (featureActive && Features.WelviRia.IsSupported(adapter))
				{
					// Sccess to the WelviRia DualHead
					IWelviRiaDualHead welviRia = (IWelviRiaDualHead)WelviRiaDualHeadSingleton.GetInstance(adapter);
					// Order matters: attributes are refreshed before Active is set, and Apply
					// comes last so it sees both.
					WelviRiaHelper.InitSourceAttributesBasedOnPreferences(welviRia);
					WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(welviRia);
					welviRia.Active = true;
					// Apply is used here, not the PromptAndApply used by the hotkeys, and the
					// saved flag is only read, never rewritten.
					Applier.Apply(welviRia);

				}
			}
		}
		#endregion
	}
}
