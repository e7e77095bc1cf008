/*
 * Keeps one on/off flag per hook feature in the Windows registry, under a subkey named after the
 * feature. The shared hook manager's load and save switch modes decide which hive or hives are
 * read or written. The constructor stores the feature name, keeps the first manager it is given,
 * then calls Update to load the flag. Setting Enabled to a new value asks the manager to refresh
 * its hooks, while SaveToRegistry writes the flag back as 1 or 0.
 */
using System;
using Microsoft.Win32;

using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks
{
	public class BasicHookFeature
	{
		public const string OldDisplayString = "Display";
		public const string OldOutputString = "Output";
		
		public const string EnabledString  = "Enabled";		
		public const string PolicyString   = "Policy";
		public const string DisplayString  = "WindowsDisplayId";
		public const string OutputString   = "RelativeOutputIndex";

		/// <summary>
		/// Static, so all features share it; only the first manager passed to any constructor is
		/// kept, and later ones are ignored.
		/// </summary>
		protected static HookMgr smHookMgr = null;
		protected string mFeatureName;
		private bool mEnabled = false;

		protected BasicHookFeature (HookMgr 	hookMgr,
									string 	featureName)
		{
			mFeatureName = featureName;

			if (smHookMgr == null)
			{
				smHookMgr = hookMgr;
			}

			// Update is virtual, so a subclass override runs here before the subclass constructor
			// body.
			Update();
		}


		public bool Enabled
		{
			get { return mEnabled; }
			set
			{
				// Only a real change calls UpdateHooks. Update writes mEnabled directly, so
				// loading never triggers it.
				if (mEnabled != value)
				{
					mEnabled = value;
					smHookMgr.UpdateHooks();
				}
			}
		}


		public virtual object GetKeyValue(string registryKey, object defaultValue)
		{			
			object returnObj = null;

			// A null result means the subkey or value is missing. For example, with
			// CurrentUserThenLocalMachine, if CurrentUser has no value and LocalMachine holds 1,
			// the result is 1. A mode not listed here leaves null, so defaultValue is returned.
			switch (smHookMgr.LoadLocationSwitchMode)
			{
				case HookMgr.LoadLocationSwitch.CurrentUser:
					returnObj = GetKeyValue(Registry.CurrentUser, registryKey);
					break;
				
				case HookMgr.LoadLocationSwitch.CurrentUserThenLocalMachine:
					returnObj = GetKeyValue(Registry.CurrentUser, registryKey);

					if (returnObj == null)
					{
						returnObj = GetKeyValue(Registry.LocalMachine, registryKey);
					}
					break;
				
				case HookMgr.LoadLocationSwitch.LocalMachine:
					returnObj = GetKeyValue(Registry.LocalMachine, registryKey);
					break;
				
				case HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser:
					returnObj = GetKeyValue(Registry.LocalMachine, registryKey);

					if (returnObj == null)
					{
						returnObj = GetKeyValue(Registry.CurrentUser, registryKey);
					}
					break;
			}

			if (returnObj == null)
			{
				returnObj = defaultValue;
			}
			
			return returnObj;
		}


		private object GetKeyValue(RegistryKey rootKey, string registryKey)
		{
			object returnObj = null;
			string subKeyName = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\" + mFeatureName;
			
			// OpenSubKey opens the key read-only; a missing subkey gives null, and the value is
			// treated as absent.
			RegistryKey saveKey = rootKey.OpenSubKey(subKeyName);

			if (saveKey != null)
			{
				try
				{
					returnObj = saveKey.GetValue(registryKey);
				}
				catch (Exception e)
				{
					Log.WriteException(e);
				}
				finally
				{
					saveKey.Close();
				}
			}

			return returnObj;
		}


		public virtual bool SetKeyValue(string registryKey, object keyValue)
		{
			// Starts true so that &= in the combined mode yields false if either write fails; a
			// mode not listed here returns true without writing.
			bool result = true;

			switch (smHookMgr.SaveLocationSwitchMode)
			{
				case HookMgr.SaveLocationSwitch.CurrentUser:
					result = SetKeyValue(Registry.CurrentUser, registryKey, keyValue);
					break;

				case HookMgr.SaveLocationSwitch.LocalMachine:
					result = SetKeyValue(Registry.LocalMachine, registryKey, keyValue);
					break;

				case HookMgr.SaveLocationSwitch.LocalMachineAndCurrentUser:
					result &= SetKeyValue(Registry.LocalMachine, registryKey, keyValue);
					result &= SetKeyValue(Registry.CurrentUser,  registryKey, keyValue);
					break;
			}

			// The per-location write results are combined; false if any write failed.
			return result;
		}


		private bool SetKeyValue(RegistryKey rootKey, string registryKey, object keyValue)
		{
			bool result = true;

			try
			{
				string subKeyName = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\" + mFeatureName;
				RegistryKey saveKey = rootKey.CreateSubKey(subKeyName);

				if (saveKey == null)
				{
					throw(new ApplicationException ("Registry key creation or write access open failed."));
				}

				// Use the variable result here as the exceptions could not be
				// passed back from the nested fn.
				try
				{
					saveKey.SetValue(registryKey, keyValue);
				}
				catch
				{
					result = false;
				}
				finally
				{
					// Flush and Close run whether or not SetValue threw.
					saveKey.Flush();
					saveKey.Close();
				}
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				result = false;
			}

			return result;
		}


		public virtual void Update()
		{
			int newValue = 0;

			try
			{
				// The cast throws unless the stored value is a boxed int, for example when it is a
				// string; that is caught and treated as disabled. Any nonzero int counts as
				// enabled.
				newValue = (int)GetKeyValue(EnabledString, 0);
			}
			catch(Exception e)
			{
				Log.WriteException(e);
				newValue = 0;
			}

			mEnabled = (newValue == 0) ? false : true;
		}


		public virtual void SaveToRegistry()
		{
			int intValue = mEnabled ? 1 : 0;
			// The returned bool is discarded, so the caller never learns whether the write
			// succeeded.
			SetKeyValue(EnabledString, intValue);
		}
 
	}
}
