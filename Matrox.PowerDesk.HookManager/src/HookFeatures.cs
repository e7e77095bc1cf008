using System;

using Matrox.PowerDesk.Hooks.Messages;
using Matrox.PowerDesk.Utilities.Interop;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Security;


namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	/// Base for every window feature: owns the feature's registry subkey (FeatureData\&lt;feature
	/// name&gt;) and its Enabled flag, and reports Enabled changes to the shared HookMgr so the
	/// global hook follows them.
	/// </summary>
	public class BasicHookFeature {
		public const string OldDisplayString = "Display";
		public const string OldOutputString = "Output";
		public const string EnabledString = "Enabled";
		public const string PolicyString = "Policy";
		//The new Windows Display Id value is replacing the global PowerDesk Display ID.
		public const string DisplayString = "WindowsDisplayId";
		public const string OutputString = "RelativeOutputIndex";

		/// <summary>
		/// Static and set only by the first feature constructed; every later feature uses that same
		/// manager even if given another.
		/// </summary>
		protected static HookMgr smHookMgr;

		protected string mFeatureName;
		bool mEnabled; // updated from registry as required

	#region Initialization
		protected BasicHookFeature(HookMgr hookMgr, string featureName) {
			mFeatureName = featureName;
			if (smHookMgr == null) {
				smHookMgr = hookMgr;
			}
			// Runs the virtual Update from the base constructor, so a subclass override executes
			// before the subclass's own field initializers and constructor body. Fields read there
			// must not depend on subclass construction.
			Update();
		}
	#endregion
	#region Enabled control.
		public bool Enabled {
			get { return mEnabled; }
			set {
				// Setting the same value is a no-op, so the hook set is only recomputed on a real
				// change. The new value is not written to the registry here; SaveToRegistry does
				// that.
				if (mEnabled != value) {
					mEnabled = value;
					smHookMgr.UpdateHooks();
				}
			}
		}
	#endregion
	#region Registry keys reading/writing
		public virtual object GetKeyValue(string registryKey, object defaultValue) {
			object keyValue = null;

			// The load mode decides which hive is read and in what order. A value missing from the
			// first hive falls back to the second only in the two "Then" modes.
			switch (smHookMgr.LoadLocationSwitchMode) {
				case HookMgr.LoadLocationSwitch.CurrentUser: 
					keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					break;
				case HookMgr.LoadLocationSwitch.CurrentUserThenLocalMachine: 
					keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					if (keyValue == null) {
						keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					}
					break;
				case HookMgr.LoadLocationSwitch.LocalMachine: 
					keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					break;
				case HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser: 
					keyValue = GetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey);
					if (keyValue == null) {
						keyValue = GetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey);
					}
				break;
			}
			// A missing value, an unopenable key or a read error all end up as the default; the
			// caller cannot tell them apart.
			if (keyValue == null) {
				keyValue = defaultValue;
			}
		
			return keyValue;
		}

	
		/// <summary>
		/// Returns null when the feature subkey does not exist or the read throws. The key is
		/// always closed.
		/// </summary>
		private object GetKeyValue(Microsoft.Win32.RegistryKey rootKey, string registryKey) {
			object keyValue = null;

			string hookFeatureDataPath = HookMgr.HookFeaturesPath + @"\" + mFeatureName;
			Microsoft.Win32.RegistryKey key = rootKey.OpenSubKey(hookFeatureDataPath);
			if (key != null) {
				try {
					try {
						keyValue = key.GetValue(registryKey);
					} catch (Exception ex) {
						Log.WriteException(ex);
					}
				}
				finally {
					key.Close();
				}
			}
			return keyValue;
		}


		/// <summary>
		/// Write registry key in this class registry's space (HookFeatures\class_name.\keyValue)
		/// </summary>
		/// <param name="registryKey">The registry key to save the value to.</param>
		/// <param name="keyValue">The value to save.</param>
		/// <returns>False if a write failed.</returns>
		public virtual bool SetKeyValue(string registryKey, object keyValue) {
			// In LocalMachineAndCurrentUser mode a failure in one hive does not stop the write to
			// the other.
			bool result = true;
			switch (smHookMgr.SaveLocationSwitchMode) {
				case HookMgr.SaveLocationSwitch.CurrentUser:
					result = SetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey, keyValue);
					break;
				case HookMgr.SaveLocationSwitch.LocalMachine:
					result = SetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey, keyValue);
					break;
				case HookMgr.SaveLocationSwitch.LocalMachineAndCurrentUser:
					result = SetKeyValue(Microsoft.Win32.Registry.LocalMachine, registryKey, keyValue);
					result &= SetKeyValue(Microsoft.Win32.Registry.CurrentUser, registryKey, keyValue);
					break;
			}
			return result;
		}


		/// <summary>
		/// Creates the feature subkey if absent. A SetValue failure is swallowed and only marks the
		/// result false, while a CreateSubKey failure is logged.
		/// </summary>
		private bool SetKeyValue(Microsoft.Win32.RegistryKey rootKey, string registryKey, object keyValue) {
			bool success = true;
			try {
				string hookFeatureDataPath = HookMgr.HookFeaturesPath + @"\" + mFeatureName;
				//open the feature key under FeatureData\\
				Microsoft.Win32.RegistryKey key = rootKey.CreateSubKey(hookFeatureDataPath);
				if (key == null) {
					throw new ApplicationException("Registry key creation or write access open failed.");
				}
				try {
					key.SetValue(registryKey, keyValue);
				} catch {
					success = false;
				}
				finally {
					key.Flush();
					key.Close();
				}
				
			} catch (Exception ex) {
				Log.WriteException(ex);
				success = false;
			}
			return success;
		}


	#endregion
	#region Save/Restore internal settings.
		/// <summary>
		/// Reads a feature hook's persisted settings from the registry.
		/// </summary>
		public virtual void Update() {
			int enabled = 0;
			try {
				// The unboxing cast needs a stored DWORD. Any other stored type throws, is logged,
				// and leaves the feature disabled.
				enabled = (int)GetKeyValue(EnabledString, 0);
			} catch (Exception ex) {
				Log.WriteException(ex);
				enabled = 0;
			}
			// Writes the field directly, bypassing the Enabled setter, so reloading never installs
			// or removes the hook by itself. Call UpdateHooks afterwards if needed.
			mEnabled = (enabled != 0);
		}



		/// <summary>
		/// Writes a feature's settings to the registry.
		/// </summary>
		public virtual void SaveToRegistry() {
			int enabled = mEnabled?1:0;
			SetKeyValue(EnabledString, enabled);
		}
	#endregion
	}

	/// <summary>
	/// Feature with a target display (default 1) and output index (default 0), stored under the
	/// WindowsDisplayId and RelativeOutputIndex values.
	/// </summary>
	public class OpenApplicationOnDisplay : BasicHookFeature {
		public const string OpenApplicationOnDisplayString = "OpenApplicationOnDisplay";

		int mOutput;
		int mDisplay = 1;
		/// <summary>
		/// returns the OpenApplicationOnDisplay hook
		/// </summary>
		public OpenApplicationOnDisplay(HookMgr hookManager) : base(hookManager, "OpenApplicationOnDisplay") {}
		
		/// <summary>
		/// Provides access to the saved Display setting for the feature.
		/// </summary>
		public int Display {
			get { return mDisplay; }
			set { mDisplay = value; }
		}

		/// <summary>
		/// Provides access to the saved Output setting for the feature.
		/// </summary>
		public int Output {
			get { return mOutput; }
			set { mOutput = value; }
		}


		/// <summary>
		/// Reads all of the hyperfeature's persisted settings from the registry.
		/// </summary>
		public override void Update() {
			try {
				mDisplay = (int)GetKeyValue(DisplayString, 1);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mDisplay = 1;
			}
			try {
				mOutput = (int)GetKeyValue(OutputString, 0);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mOutput = 0;
			}
			base.Update();
		}

		/// <summary>
		/// Writes all of the hyperfeatures persisted settings to the registry.
		/// </summary>
		public override void SaveToRegistry() {
			SetKeyValue(DisplayString, mDisplay);
			SetKeyValue(OutputString, mOutput);
			base.SaveToRegistry();
		}
	}
}
