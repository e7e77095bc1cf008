/*
 * Owns the eight window-feature objects and installs the global hooks while at least one of them
 * is enabled, removing them when none is. The constructor first migrates the stored settings to
 * LatestVersion, then reads the load and save location switches, and only then builds the
 * features. That order matters because each feature's constructor reads its settings through the
 * switches of the first HookMgr created. The manager's own values sit directly under
 * HookFeaturesPath, while each feature keeps its values in a subkey named after it. The
 * ILifetimePlugIn members tie hook registration to the plug-in's start and stop.
 */
using System;

using Matrox.PowerDesk;

using Matrox.PowerDesk.Security;
using Matrox.PowerDesk.Hooks.Messages;

using Matrox.PowerDesk.Utilities.Interop;

namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	/// Manages the Hooks (global Windows API interception) for each of the feature instances.
	/// </summary>
	public class HookMgr : MarshalByRefObject, ILifetimePlugIn {
		/// <summary>
		/// Root for all stored settings; features append a backslash and their own name to it, and
		/// the version migration deletes values below it.
		/// </summary>
		public const string HookFeaturesPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData";

		//version constants
		const int FirstVersion = 2;
		/// <summary>
		/// Target of the migration the constructor runs. A step without a matching case in
		/// UpdateVersion does nothing and does not raise Version, so the loop reaches that step
		/// again on every start.
		/// </summary>
		const int LatestVersion = 4;
		const string VersionString = "Version";
		const string LoadOptionsString = "LoadLocationSwitch";
		const string SaveOptionsString = "SaveLocationSwitch";
		public const string UseRelativeOutputPositionString = "UseRelativeOutputPosition";
		/// <summary>
		/// Tracks whether HookProxy currently has the hooks registered, so UpdateHooks and Stop
		/// register or unregister only on a change.
		/// </summary>
		bool mHookInstalled;

		//The values are persisted and should not be changed. Only pick new values.
		public enum LoadLocationSwitch {
			LocalMachine = 1,
			CurrentUser = 2,
			CurrentUserThenLocalMachine = 3,
			LocalMachineThenCurrentUser = 4,
		}
		/// <summary>
		/// Like LoadLocationSwitch, these numbers are stored as integers, so existing members must
		/// keep their values.
		/// </summary>
		public enum SaveLocationSwitch {
			LocalMachine = 1,
			CurrentUser = 2,
			LocalMachineAndCurrentUser = 3,
		}
		/// <summary>
		/// Defaults used when no switch is stored: writes go to the current user only, and reads
		/// try the current user and then fall back to the local machine.
		/// </summary>
		SaveLocationSwitch mSaveLocationSwitch = SaveLocationSwitch.CurrentUser;
		LoadLocationSwitch mLoadLocationSwitch = LoadLocationSwitch.CurrentUserThenLocalMachine;

		#region Feature Hooks
		WndSaveRestorePos mWndSaveRestorePos;
		MaxView mMaxView;
		CenterDialog mCenterDialog;
		OpenApplicationOnDisplay mOpenApplicationOnDisplay;
		WindowShade mWindowShade;
		SnapToWindow mSnapToWindow;
		PreventMnuSpanning mPreventMnuSpanning;
		PreventTTSpanning mPreventTTSpanning;
		#endregion
		#region instance properties
		public bool HookInstalled {
			get { return mHookInstalled; }
		}
		public WndSaveRestorePos WndSaveRestorePosFeature {
			get { return mWndSaveRestorePos; }
		}
		public MaxView MaxViewFeature {
			get { return mMaxView; }
		}
		public CenterDialog CenterDialogFeature {
			get { return mCenterDialog; }
		}
		public OpenApplicationOnDisplay OpenApplicationOnDisplayFeature {
			get { return mOpenApplicationOnDisplay; }
		}
		public WindowShade WindowShadeFeature {
			get { return mWindowShade; }
		}
		public SnapToWindow SnapToWindowFeature {
			get { return mSnapToWindow; }
		}
		public PreventMnuSpanning PreventMnuSpanningFeature {
			get { return mPreventMnuSpanning; }
		}
		public PreventTTSpanning PreventTTSpanningFeature {
			get { return mPreventTTSpanning; }
		}

		#endregion
		#region Extra tools
		ExclusionManager mExclusionManager;
		
		/// <summary>
		/// Created on first access and reused on later calls.
		/// </summary>
		public ExclusionManager ExclusionManagerTool {
			get {
				if (mExclusionManager == null) {
					mExclusionManager = new ExclusionManager(this);
				}
				return mExclusionManager;
			}
		}
		#endregion
		/// <summary>
		/// -1 means not yet read; the Version getter replaces it on first use.
		/// </summary>
		int mVersion = -1;			//the version found in the registry or the latest.

		public HookMgr() {
			// The migration runs first so that the features read values already in the
			// LatestVersion layout.
			UpdateToVersion(LatestVersion);
			// The switches are read before any feature exists because every BasicHookFeature read
			// and write picks its hives from them.
			mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString, LoadLocationSwitch.CurrentUserThenLocalMachine);
			mSaveLocationSwitch = (SaveLocationSwitch)GetKeyValue(SaveOptionsString, SaveLocationSwitch.CurrentUser);

			// Each feature constructor loads its settings immediately. Only the first HookMgr
			// created becomes the manager shared by all features.
			mMaxView = new MaxView(this);
			mWindowShade = new WindowShade(this);
			mCenterDialog = new CenterDialog(this);
			mSnapToWindow = new SnapToWindow(this);
			mWndSaveRestorePos = new WndSaveRestorePos(this);
			mOpenApplicationOnDisplay = new OpenApplicationOnDisplay(this);
			mPreventMnuSpanning = new PreventMnuSpanning(this);
			mPreventTTSpanning = new PreventTTSpanning(this);
		}

		/// <summary>
		/// Install, uninstall, or leave as-is the hook based on the features that are enabled.
		/// </summary>
		public void UpdateHooks() {
			bool IHookInstSetupInstalled = false;

			// The hooks are needed as soon as any one of the eight features is enabled. A new
			// feature must be added here, or enabling it alone would not install the hooks.
			IHookInstSetupInstalled = mWndSaveRestorePos.Enabled || mMaxView.Enabled || mCenterDialog.Enabled
				|| mOpenApplicationOnDisplay.Enabled || mWindowShade.Enabled || mSnapToWindow.Enabled
				|| mPreventMnuSpanning.Enabled || mPreventTTSpanning.Enabled;

			// Only transitions act: the hooks are registered when something is enabled and nothing
			// is installed, and unregistered when nothing is enabled but they are installed. Both
			// other cases leave the hooks as they are, so repeated calls change nothing.
			if (IHookInstSetupInstalled && !mHookInstalled) {
				HookProxy.RegisterHooks();
				mHookInstalled = true;
			} else {
				if (!IHookInstSetupInstalled && mHookInstalled) {
					HookProxy.UnregisterHooks();
					mHookInstalled = false;
				}
			}
		}

		public SaveLocationSwitch SaveLocationSwitchMode {
			get { return mSaveLocationSwitch; }
			set { mSaveLocationSwitch = value;	}
		}
		public LoadLocationSwitch LoadLocationSwitchMode {
			get { return mLoadLocationSwitch; }
			set { mLoadLocationSwitch = value; }
		}




		#region Local Machine and Current User save and restore
		/// <summary>
		/// Saves all features at once in one user session.
		/// </summary>
		public void SaveAllToRegistry() {
			// Both switches are written to the local machine hive only. GetKeyValue checks the
			// current user first, so a switch stored under the current user hides these writes.
			SetKeyValue(Microsoft.Win32.Registry.LocalMachine, LoadOptionsString, (int)mLoadLocationSwitch);
			SetKeyValue(Microsoft.Win32.Registry.LocalMachine, SaveOptionsString, (int)mSaveLocationSwitch);
			mMaxView.SaveToRegistry();
			mWindowShade.SaveToRegistry();
			mCenterDialog.SaveToRegistry();
			mSnapToWindow.SaveToRegistry();
			mWndSaveRestorePos.SaveToRegistry();
			mOpenApplicationOnDisplay.SaveToRegistry();
			mPreventMnuSpanning.SaveToRegistry();
			mPreventTTSpanning.SaveToRegistry();
		}

		/// <summary>
		/// The switches are reloaded before the features so that each feature's Update reads from
		/// the newly chosen hives.
		/// </summary>
		public void RestoreAllFromRegistry() {
			mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString, LoadLocationSwitch.CurrentUserThenLocalMachine);
			mSaveLocationSwitch = (SaveLocationSwitch)GetKeyValue(SaveOptionsString, SaveLocationSwitch.CurrentUser);
			mMaxView.Update();
			mWindowShade.Update();
			mCenterDialog.Update();
			mSnapToWindow.Update();
			mWndSaveRestorePos.Update();
			mOpenApplicationOnDisplay.Update();
			mPreventMnuSpanning.Update();
			mPreventTTSpanning.Update();
		}
		#endregion

		#region Registry key reading/writing

		/// <summary>
		/// Read registry key from HookFeatures/keyValueName.  Try both CurrentUser first,
		/// then LocalMachine.  If the key is not found in either, return the 'default' value.
		/// </summary>
		/// <param name="keyValueName">The name of the sub key to retrieve.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The value of the desired registry key.</returns>
		protected object GetKeyValue(string keyValueName, object defaultValue) {
			// Unlike feature reads, this ignores the load switch and always tries the current user
			// hive before the local machine. A value counts only if it is non-null, so a value
			// missing from both hives yields defaultValue, and a read error is logged and treated
			// as missing.
			object keyValue = null;
			bool haveValue = false;


			//Try CurrentUser.  Try it first just in case they're different.
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HookFeaturesPath);
			if (key != null) {
				try {
					keyValue = key.GetValue(keyValueName);
					haveValue = (keyValue != null);
				} catch (Exception ex) {
					Log.WriteException(ex);
				}
				finally {
					key.Close();
				}
			}

			//Try LocalMachine.
			if (!haveValue) {
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HookFeaturesPath);
				if (key != null) {
					try {
						keyValue = key.GetValue(keyValueName);
						haveValue = (keyValue != null);
					} catch (Exception ex) {
						Log.WriteException(ex);
					}
					finally {
						key.Close();
					}
				}
			}

			//no definitions found, use defaults.
			if (!haveValue) {
				keyValue = defaultValue;
			}


			return keyValue;
		}


		/// <summary>
		/// Write a registry key in HookFeatures/keyValueName
		/// </summary>
		/// <param name="keyValueName">The registry key to write.</param>
		/// <param name="objValue">The value to save for the registry key.</param>
		/// <returns>True if successful, false otherwise.</returns>
		protected bool SetKeyValue(Microsoft.Win32.RegistryKey rootKey, string keyValueName, object objValue) {
			// Becomes true only after SetValue returns; a failed open or a failed write is logged
			// and yields false.
			bool success = false;

			try {
				// CreateSubKey opens the path for writing and creates any missing part of it.
				Microsoft.Win32.RegistryKey key = rootKey.CreateSubKey(HookFeaturesPath);
				if (key == null) {
					throw new ApplicationException("Registry key creation or write access open failed.");
				}
				try {
					key.SetValue(keyValueName, objValue);
					success = true;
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




		protected void DeleteKeyValueMain(string keyValueName) {
			DeleteKeyValue(HookFeaturesPath, keyValueName);
		}

		protected void DeleteKeyValueSpecificFeature(string featureKeyPath, string keyValueName) {
			string path = HookFeaturesPath + @"\" + featureKeyPath;
			DeleteKeyValue(path, keyValueName);
		}

		protected void DeleteKeyValue(string path, string keyValueName) {
			try {

				// Both hives are cleaned, current user first. DeleteValue is told not to throw for
				// an absent value, so a value that is already gone is not an error.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true);
				if (key != null) {
					try {
						key.DeleteValue(keyValueName, false);
					} catch (Exception ex) {
						Log.WriteException(ex);
					}
					finally {
						key.Flush();
						key.Close();
					}
				}


				// If opening the local machine hive for writing throws, the outer catch logs it,
				// and the current user deletion above stays done.
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
				if (key != null) {
					try {
						key.DeleteValue(keyValueName, false);
					} catch (Exception ex) {
						Log.WriteException(ex);
					}
					finally {
						key.Flush();
						key.Close();
					}
				}
			} catch (Exception ex) {
				Log.WriteException(ex);
			}
		}
		#endregion

		#region Version and Version Update Logic

		#region Version Properties

		public int Version {
			get {
				//read the value from the registery if required
				if (mVersion < 0) {
					try {
						// A stored value that is not an int makes the cast throw, and FirstVersion
						// is used instead. With no stored value, GetKeyValue returns FirstVersion
						// itself.
						mVersion = (int)GetKeyValue(VersionString, FirstVersion);
					} catch {
						mVersion = FirstVersion;
					}
				}
				return mVersion;
			}
			set {
				// The version is written only to the current user hive, although reads fall back
				// to the local machine. The write result is ignored, so mVersion changes even if
				// saving failed.
				SetKeyValue(Microsoft.Win32.Registry.CurrentUser, VersionString, value);
				mVersion = value;
			}
		}
        #endregion

        #region Update Version Methods

        public void UpdateToVersion(int newVersion) {
			// Migration starts one past the stored version. A stored 2 runs steps 3 and 4, a
			// stored 4 runs none, and a stored value above newVersion also runs none.
			int currentVersion = Version + 1;

			for (int updateVersion = currentVersion; updateVersion <= newVersion; ++updateVersion) {
				UpdateVersion(updateVersion);
			}
		}

		/// <summary>
		/// Versions without a case are skipped without changing Version.
		/// </summary>
		private void UpdateVersion(int version) {
			switch (version) {
				case 3:
					UpdateToVersion3();
					break;
				case 4:
					UpdateToVersion4();
					break;
			}
		}

		/// <summary>
		/// Each step ends by storing its version, so an interrupted migration resumes at the next
		/// step instead of repeating finished ones.
		/// </summary>
		private void UpdateToVersion3() {
			//no registry to update
			Version = 3;
		}

		private void UpdateToVersion4() {
			// Removes the old top-level UseRelativeOutputPosition value from both hives.
			DeleteKeyValueMain(UseRelativeOutputPositionString);

			CleanSaveRestoreWindowsSaved();
			CleanDisplayOutputEntries();
			Version = 4;
		}

		private void CleanSaveRestoreWindowsSaved() {
			string path = HookMgr.HookFeaturesPath + @"\" + WndSaveRestorePos.WndSaveRestorePosString + @"\" + WndSaveRestorePos.WindowPositionString;
			try {
				// Removes the saved window positions of WndSaveRestorePos from the current user
				// hive only. The false argument makes a missing subkey no error, and any exception
				// DeleteSubKey raises, such as for a subkey that has children, is logged.
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(path, false);
            } catch (Exception ex) {
				Log.WriteException(ex);
			}
		}

		private void CleanDisplayOutputEntries() {
			//remove the old key values
			DeleteKeyValueSpecificFeature(CenterDialog.CenterDialogString,						BasicHookFeature.OldDisplayString);
			// Features now read WindowsDisplayId and RelativeOutputIndex, so the old Display and
			// Output values are dropped from each feature subkey in both hives.
			DeleteKeyValueSpecificFeature(CenterDialog.CenterDialogString,						BasicHookFeature.OldOutputString);
			// These literal names must equal the subkey names those features store under, since
			// the deletion path is built from them.
			DeleteKeyValueSpecificFeature("MaxView",											BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature("MaxView",											BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature(OpenApplicationOnDisplay.OpenApplicationOnDisplayString,	BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature(OpenApplicationOnDisplay.OpenApplicationOnDisplayString,	BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature(SnapToWindow.SnapToWindowString,						BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature(SnapToWindow.SnapToWindowString,						BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature(WindowShade.WindowShadeString,						BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature(WindowShade.WindowShadeString,						BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature(WndSaveRestorePos.WndSaveRestorePosString,			BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature(WndSaveRestorePos.WndSaveRestorePosString,			BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature("PreventMenuSpanning",								BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature("PreventMenuSpanning",								BasicHookFeature.OldOutputString);
			DeleteKeyValueSpecificFeature("PreventToolTipSpanning",								BasicHookFeature.OldDisplayString);
			DeleteKeyValueSpecificFeature("PreventToolTipSpanning",								BasicHookFeature.OldOutputString);
		}
        #endregion
        #endregion

        #region ILifetimePlugIn Members

        bool ILifetimePlugIn.Initialize() {
			return true;
		}

		/// <summary>
		/// The library is loaded before UpdateHooks so that a registration triggered by features
		/// already enabled finds it loaded.
		/// </summary>
		bool ILifetimePlugIn.Start() {
			// Load the hooks library.
			HookProxy.LoadHooksLibrary();

			// Register our hook, we should only do it in one place.
			UpdateHooks();

			return true;
		}

		/// <summary>
		/// The hooks are unregistered, if installed, before the library is unloaded.
		/// </summary>
		void ILifetimePlugIn.Stop() {
			if (HookInstalled) {
				HookProxy.UnregisterHooks();
				mHookInstalled = false;
			}
			HookProxy.UnloadHooksLibrary();
		}
        #endregion
    }
}
