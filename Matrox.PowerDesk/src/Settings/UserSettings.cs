using Microsoft.Win32;

namespace Matrox.PowerDesk.Settings 
{
	/// <summary>
	/// Summary description for UserSettings.
	/// </summary>
	public class UserSettings
	{
		private const string SetupFlushRegLocation = MatroxKeys.CurrentVersion;
	
		/// <summary>
		/// Settings Manager used to save/load user settings using the registry.
		/// </summary>
		static private ISettingsEditor sEditor = new UserSettingsImpl();
		/// <summary>
		/// The editor is created once in the static initializer and never replaced, unlike the
		/// shared-settings editor.
		/// </summary>
		static public ISettingsEditor SettingsEditor{
			get{ return sEditor; }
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
					// The flush runs once per increment of the machine counter: request 3 over
					// processed 2 wipes the settings and records 3. Both values are cast to int,
					// so a value of another type throws here.
					if(flushTreatedCountObject==null || (int)flushRequestCountObject>(int)flushTreatedCountObject)
					{
						
						//DO IT!		
						editor.DeleteAll();
						// Written after DeleteAll so the counter outlives the wipe and the same
						// request is not handled again.
						editor.SetSetting("FlushProcessedCount",flushRequestCountObject);
					}
				}
				// Closed only on the path where the key opened.
				setupKey.Close();
			}
		}
	}
}
