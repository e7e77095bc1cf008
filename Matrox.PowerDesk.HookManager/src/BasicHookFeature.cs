/*
 * Base class for one window helper's settings, stored as values in a subkey named after the
 * feature under the FeatureData registry key. Reads go through GetKeyValue, which picks
 * current-user, local-machine or a fallback between them from the shared manager's load mode.
 * Writes go through SetKeyValue, which targets one or both roots according to its save mode. The
 * constructor loads the Enabled value at once through the virtual Update, and subclasses extend
 * Update and SaveToRegistry for their own values.
 */
using System;

namespace Matrox.PowerDesk.Hooks
{
	public class BasicHookFeature
	{
		public const string OldDisplayString	= "Display";
		public const string OldOutputString		= "Output";
		public const string EnabledString		= "Enabled";
		public const string PolicyString		= "Policy";
		public const string DisplayString		= "WindowsDisplayId";
		public const string OutputString		= "RelativeOutputIndex";

		/// <summary>
		/// Shared by every feature instance; only the manager passed to the first constructed
		/// feature is kept, and later ones are ignored.
		/// </summary>
		protected static HookMgr smHookMgr = null;
		protected string mFeatureName = null;
		private bool mEnabled = false;

		protected BasicHookFeature(HookMgr hookMgr, string featureName)
		{
			mFeatureName = featureName;

			if(smHookMgr == null)
			{
				smHookMgr = hookMgr;
			}

			// Update is virtual, so a subclass override runs here before the subclass constructor
			// body; C# has already run the subclass field initializers, so they do not overwrite
			// the loaded values.
			Update();
		}

		public bool Enabled
		{
			set
			{
				// HookMgr.UpdateHooks runs only on a real change; setting the current value again
				// triggers nothing. Update assigns mEnabled directly and does not trigger it
				// either.
				if ( mEnabled != value )
				{
					mEnabled = value;
					smHookMgr.UpdateHooks();
				}
			}
			get
			{
				return mEnabled;
			}
		}

		public virtual object GetKeyValue(string registryKey, object defaultValue)
		{
			object keyValue = null;
			// With a fallback mode, the second root is read only when the first has no subkey or
			// no such value.
			switch (smHookMgr.LoadLocationSwitchMode)
			{
				case HookMgr.LoadLocationSwitch.CurrentUser:
					keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					break;

				case HookMgr.LoadLocationSwitch.CurrentUserThenLocalMachine:
					keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					if(keyValue == null)
					{
						keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					}
					break;

				case HookMgr.LoadLocationSwitch.LocalMachine:
					keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					break;

				case HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser:
					keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					if(keyValue==null)
					{
						keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					}
					break;
			}

			// A missing subkey or value gives null from every root tried, so the caller's default
			// is returned.
			if(keyValue==null)
			{
				keyValue = defaultValue;
			}

			return keyValue;
		}

		private object GetKeyValue(Microsoft.Win32.RegistryKey rootKey, string registryKey)
		{
			object keyValue = null;

			string path = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\" + mFeatureName;
			Microsoft.Win32.RegistryKey key = rootKey.OpenSubKey(path);
			if(key != null)
			{
				try
				{
					// Returns null when the value name does not exist; the key is closed in
					// finally on every path.
					keyValue = key.GetValue(registryKey);
				}
				catch(Exception exc)
				{
					Log.WriteException(exc);
				}
				finally
				{
					key.Close();
				}
			}

			return keyValue;
		}

		public virtual bool SetKeyValue(string registryKey, object keyValue)
		{
			bool result = true;
			switch (smHookMgr.SaveLocationSwitchMode)
			{
				case HookMgr.SaveLocationSwitch.CurrentUser:
					result = SetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey, keyValue);
					break;

				case HookMgr.SaveLocationSwitch.LocalMachine:
					result = SetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey, keyValue);
					break;

				case HookMgr.SaveLocationSwitch.LocalMachineAndCurrentUser:
					result = SetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey, keyValue);
					// Each root is written on its own, local machine first; the result is false
					// if either write failed.
					result &= SetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey, keyValue);
					break;
			}
			return result;
		}

		private bool SetKeyValue(Microsoft.Win32.RegistryKey rootKey, string registryKey, object keyValue)
		{
			bool result = true;
			try
			{
				//create registry key. It has rights for power user and admin
				string path = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\" + mFeatureName;
				Microsoft.Win32.RegistryKey key = rootKey.CreateSubKey(path);
				if (key == null)
					throw new System.ApplicationException("Registry key creation or write access open failed.");
				try
				{
					key.SetValue(registryKey, keyValue);
				}
				catch
				{
					result = false;
				}
				finally
				{
					key.Flush();
					key.Close();
				}

			      
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				result = false;
			}
			return result;
		}

		public virtual void Update()
		{
			int enabled = 0;

			try
			{
				// The unboxing cast throws if the stored value is not a DWORD integer; that case
				// is logged and treated as disabled.
				enabled = (int) GetKeyValue(EnabledString, 0);
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				enabled = 0;
			}

			mEnabled = (enabled!=0);
		}

		public virtual void SaveToRegistry()
		{
			// Stored as a DWORD 1 or 0, matching the int that Update reads back.
			int value = (mEnabled==true)?1:0;
			SetKeyValue(EnabledString, (object) value);
		}
	}
}
