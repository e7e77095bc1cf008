/*
 * Re-enables TheatreVue on each adapter whose stored setting marks it active, once at startup and
 * again after each display change, user connect or power restore.
 */
using System;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Features
{
	public class TheatreVueStarter : IStartupPlugIn
	{
		/// <summary>
		/// Keeps the handlers from being subscribed again when Run is called more than once.
		/// </summary>
		bool mEventRegistred;

		#region IStartupPlugIn Members
		public void Run()
		{
			if ( !mEventRegistred )
			{
				CustomSystemEvents.DisplayChanged += new EventHandler ( EventHandler );
				CustomSystemEvents.UserConnect += new EventHandler ( EventHandler );
				CustomSystemEvents.PowerRestored += new EventHandler ( EventHandler );
				mEventRegistred = true;
			}
			RestoreTheFeature();
		}

		private void EventHandler( object sender, EventArgs args )
		{
			RestoreTheFeature();
		}

		private void RestoreTheFeature()
		{
			Matrox.PowerDesk.Settings.ISettingsEditor settingsReader = UserSharedSettings.SettingsEditor;

			foreach ( IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All )
			{
				bool active;
				// The setting key ends with the adapter's UniqueId and defaults to false, so
				// adapters with no stored value are skipped.
				active = (bool)settingsReader.GetSettingEx ( "Feature.TheatreVue.Active." + adapter.UniqueId , adapter , false );

				if ( active && TheatreVue.IsSupported ( adapter ) )
				{
					ITheatreVueDualHead theatreVue = TheatreVueDualHeadSingleton.GetInstance ( adapter );

					// Source and destination attributes are loaded from preferences before Active
					// is set and the result applied.
					Features.TheatreVueHelper.InitSourceAttributesBasedOnPreferences ( theatreVue );
					Features.TheatreVueHelper.InitDestinationAttributesBasedOnPreferences ( theatreVue );

					theatreVue.Active = true;
					Applier.Apply ( theatreVue );
				}
			}
		}
		#endregion
	}
}
