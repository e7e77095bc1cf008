using System;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Settings  
{
	/// <summary>
	/// Summary description for UserSharedSettings.
	/// </summary>
	public class UserSharedSettings
	{
		private const string SetupFlushRegLocation = MatroxKeys.CurrentVersion;
	
		// must cache this object, for 2 reasons: (1) so that the same editor is always returned and (2) also
		// so that we can just set it to null when a personality change occurs
		private static ISettingsEditor sEditor;
		/// <summary>
		/// Built lazily and dropped along with sEditor, so both editors are rebuilt together.
		/// </summary>
		private static ISettingsEditor sAdminDefaultEditor;

		static UserSharedSettings() 
		{
			// Hooked in the static constructor, so the cache reset is wired before the first
			// editor is handed out.
			CustomSystemEvents.FirstChanceUserConnect +=new EventHandler(CustomSystemEvents_EventHandler);
			CustomSystemEvents.FirstChanceDisplayChanged +=new EventHandler(CustomSystemEvents_EventHandler);
		}

		/// <summary>
		/// Settings Manager used to save/load user settings using the registry.
		/// </summary>
		static public ISettingsEditor SettingsEditor	{
			get
			{
				// Rebuilt on demand after a reset, so the file path is read again from the current
				// shared directory.
				if (sEditor == null)
				{
					sEditor = new UserSharedSettingsImpl();
				}
				return sEditor;
			}
		}

		static public ISettingsEditor AdminDefaultSettingsEditor	{
			get
			{
				if (sAdminDefaultEditor == null)
				{
					sAdminDefaultEditor = new AdminDefaultSettingsImpl();
				}
				return sAdminDefaultEditor;
			}
		}

		private static void CustomSystemEvents_EventHandler(object sender, EventArgs args)
		{
			// Drops the cached editors on user connect or display change; the next access creates
			// fresh ones. Callers that keep an old reference still write through the old one.
			sEditor = null;
			sAdminDefaultEditor = null;
		}

		/// <summary>
		/// If setup is being flushed, we go delete everything in the current settings.
		/// </summary>
		static public void ProcessSetupFlushRequest()
		{
			ISettingsEditor editor = SettingsEditor;
			//Read the flush request
			RegistryKey setupKey = Registry.LocalMachine.OpenSubKey(SetupFlushRegLocation);
			if (setupKey != null)
			{
				object flushRequestCountObject = setupKey.GetValue("FlushRequestCount");
				if(flushRequestCountObject!=null)
				{
					//if it is null, should never be null, but just in-case;
					object flushTreatedCountObject = editor.GetSetting("FlushProcessedCount");
					// Same rule as UserSettings: flush when no processed count is stored or the
					// machine request count is greater. Both are cast to int.
					if(flushTreatedCountObject==null || 
						(flushTreatedCountObject!=null && (int)flushRequestCountObject>(int)flushTreatedCountObject))
					{
						
						//DO IT!		
						editor.DeleteAll();
						// Recorded after the wipe so the request is handled only once for this
						// shared store.
						editor.SetSetting("FlushProcessedCount",flushRequestCountObject);
					}
				}
				setupKey.Close();
			}
		}
	}
}
