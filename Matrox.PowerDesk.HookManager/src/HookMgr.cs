/*
 * Owns one instance of each window feature and switches the system hooks on or off depending on
 * whether any feature is enabled. The constructor first migrates stored settings up to
 * LatestVersion, then reads the load and save switches and builds the features, so every feature
 * field is non-null from then on. Settings live under HookFeaturesPath: GetKeyValue reads HKCU
 * before HKLM, SetKeyValue writes to a chosen hive, and DeleteKeyValue removes a value from both.
 * Through the ILifetimePlugIn methods, Start sets up the hook proxy and library and then calls
 * UpdateHooks, and Stop undoes those steps in reverse order. SaveAllToRegistry and
 * RestoreAllFromRegistry walk the same features in the same order.
 */
using System;
using Microsoft.Win32;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Hooks;

namespace Matrox.PowerDesk.Hooks
{
    /// <summary>
    /// HookMgr main class.
    /// This object is in charge of controling the different hooking features.
    /// </summary>
    public class HookMgr : System.MarshalByRefObject,Matrox.PowerDesk.ILifetimePlugIn
    {
        #region HookMgr main methods and properties
        /// <summary>
        /// Gets whether or not the hooks are currently installed.
        /// </summary>
        public bool HookInstalled {get{return mHookInstalled;}}

        /// <summary>
        /// Gets the WndSaveRestorePos feature.
        /// </summary>
        public WndSaveRestorePos WndSaveRestorePosFeature {get{return mWndSaveRestorePos;}}

        /// <summary>
        /// Gets the MaxView feature.
        /// </summary>
        public MaxView MaxViewFeature {get{return mMaxView;}}

        /// <summary>
        /// Gets the CenterDialog feature.
        /// </summary>
        public CenterDialog CenterDialogFeature {get{return mCenterDialog;}}

        /// <summary>
        /// Gets the OpenApplicationOnDisplay feature.
        /// </summary>
        public OpenApplicationOnDisplay OpenApplicationOnDisplayFeature {get{return mOpenApplicationOnDisplay;}}

        /// <summary>
        /// Gets the WindowShade feature.
        /// </summary>
        public WindowShade WindowShadeFeature {get{return mWindowShade;}}

        /// <summary>
        /// Gets the SnapToWindow feature.
        /// </summary>
        public SnapToWindow SnapToWindowFeature {get{return mSnapToWindow;}}

        /// <summary>
        /// Gets the PreventMnuSpanning feature
        /// </summary>
        public PreventMnuSpanning PreventMnuSpanningFeature {get{return mPreventMnuSpanning;}}

        /// <summary>
        /// Gets the PreventTTSpanning feature
        /// </summary>
        public PreventTTSpanning PreventTTSpanningFeature {get{return mPreventTTSpanning;}}

        /// <summary>
        /// Gets the ExclusionManager Tool
        /// </summary>
        public ExclusionManager ExclusionManagerTool
        {
            get 
            {
                // Created on first read and then kept, so every caller gets the same
                // ExclusionManager, which is built with this manager.
                if (mExclusionManager == null)
                {
                    mExclusionManager = new ExclusionManager( this );
                }

                return mExclusionManager;
            }
        }

        // Location for data.
        public enum SaveLocationSwitch
        {
            /// <summary>
            /// Values are stored as integers under SaveLocationSwitch, so the numbers must stay
            /// fixed; 3 is numerically LocalMachine | CurrentUser (1 | 2).
            /// </summary>
            LocalMachine = 1,
            CurrentUser = 2,
            LocalMachineAndCurrentUser = 3
        };
        public enum LoadLocationSwitch
        {
            /// <summary>
            /// Stored as integers under LoadLocationSwitch, so the numbers must stay fixed; 3 and 4
            /// name a search order of the two hives.
            /// </summary>
            LocalMachine = 1,
            CurrentUser = 2,
            CurrentUserThenLocalMachine = 3,
            LocalMachineThenCurrentUser = 4
        };
        /// <summary>
        /// These defaults hold until the constructor reads the stored switches, and GetKeyValue is
        /// given the same defaults, so missing values leave them unchanged.
        /// </summary>
        private SaveLocationSwitch mSaveLocationSwitch = SaveLocationSwitch.CurrentUser;
        private LoadLocationSwitch mLoadLocationSwitch = LoadLocationSwitch.CurrentUserThenLocalMachine;

        // Registry value names.
        private const string VersionString = "Version";
        /// <summary>
        /// Value names for the two switches, written by SaveAllToRegistry and read back by the
        /// constructor and RestoreAllFromRegistry.
        /// </summary>
        private const string LoadOptionsString = "LoadLocationSwitch";
        private const string SaveOptionsString = "SaveLocationSwitch";
        /// <summary>
        /// In this class it is only used by the version 4 step, which deletes this value from both
        /// hives.
        /// </summary>
        public const string UseRelativeOutputPositionString = "UseRelativeOutputPosition";

        // Hook state.
        private bool mHookInstalled = false;

        // Features and tools.
        private WndSaveRestorePos mWndSaveRestorePos = null;
        /// <summary>
        /// Each feature is created once in the constructor and never replaced, so the members below
        /// dereference them without null checks.
        /// </summary>
        private MaxView mMaxView = null;
        private CenterDialog mCenterDialog = null;
        private OpenApplicationOnDisplay mOpenApplicationOnDisplay = null;
        private WindowShade mWindowShade = null;
        private SnapToWindow mSnapToWindow = null;
        private PreventMnuSpanning mPreventMnuSpanning = null;
        private PreventTTSpanning mPreventTTSpanning = null;
        /// <summary>
        /// Stays null until ExclusionManagerTool is first read.
        /// </summary>
        private ExclusionManager mExclusionManager = null;

        /// <summary>
        /// Constructor. Brings the registry data to the latest version and creates the features.
        /// </summary>
        public HookMgr()
        {
            // Update the registry data to the latest version.
            UpdateToVersion(LatestVersion);

            // Get the switches.
            mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString,LoadLocationSwitch.CurrentUserThenLocalMachine);
            // These reads come after UpdateToVersion(LatestVersion), so the migration has already
            // run when any value is read.
            mSaveLocationSwitch = (SaveLocationSwitch)GetKeyValue(SaveOptionsString,SaveLocationSwitch.CurrentUser);

            // Create the features.
            mMaxView = new MaxView(this);
            // Features are only constructed here; RestoreAllFromRegistry later refreshes them
            // through each feature's Update.
            mWindowShade = new WindowShade(this);
            mCenterDialog = new CenterDialog(this);
            mSnapToWindow = new SnapToWindow(this);
            mWndSaveRestorePos = new WndSaveRestorePos(this);
            mOpenApplicationOnDisplay = new OpenApplicationOnDisplay(this);
            mPreventMnuSpanning = new PreventMnuSpanning(this);
            mPreventTTSpanning = new PreventTTSpanning(this);
        }

        /// <summary>
        /// Installs the hooks when at least one feature is enabled, removes them when none is.
        /// </summary>
        public void UpdateHooks()
        {
            // Evaluated on every call, so it reflects the features' current Enabled values. For
            // example, with only SnapToWindow enabled and no hook installed, the first branch
            // below registers; disabling it and calling again takes the second branch.
            bool anyFeatureEnabled = mWndSaveRestorePos.Enabled
                || mMaxView.Enabled
                || mCenterDialog.Enabled
                || mOpenApplicationOnDisplay.Enabled
                || mWindowShade.Enabled
                || mSnapToWindow.Enabled
                || mPreventMnuSpanning.Enabled
                || mPreventTTSpanning.Enabled;

            // Only a change of state calls the proxy, so calling this method again with the same
            // set of enabled features does nothing and it never registers twice in a row.
            if (anyFeatureEnabled && !mHookInstalled)
            {
                HookProxy.RegisterHooks();
                // The flag is set after the call returns, so if RegisterHooks throws, the manager
                // still counts the hooks as absent.
                mHookInstalled = true;
            }
            else if (!anyFeatureEnabled && mHookInstalled)
            {
                HookProxy.UnregisterHooks();
                mHookInstalled = false;
            }
        }

        /// <summary>
        /// Gets or sets the save location.
        /// </summary>
        public SaveLocationSwitch SaveLocationSwitchMode{get{return mSaveLocationSwitch;} set{mSaveLocationSwitch = value;}}

        /// <summary>
        /// Gets or sets the load location disregarding the order.
        /// </summary>
        public LoadLocationSwitch LoadLocationSwitchMode{get{return mLoadLocationSwitch;} set{mLoadLocationSwitch = value;}}

        /// <summary>
        /// Save all feature and HookMgr parameters in the registry as selected by the save location.
        /// </summary>
        public void SaveAllToRegistry()
        {
            // Both switches go to HKLM through SetKeyValue, which logs and returns false instead
            // of throwing; the results are not checked, so a failed write does not stop the
            // feature saves below.
            SetKeyValue(Registry.LocalMachine,LoadOptionsString, (int)mLoadLocationSwitch );
            SetKeyValue(Registry.LocalMachine,SaveOptionsString, (int)mSaveLocationSwitch );

            // Save MaxView
            mMaxView.SaveToRegistry();
            
            // Save WindowShade
            mWindowShade.SaveToRegistry();
            
            // Save CenterDialog
            mCenterDialog.SaveToRegistry();

            // Save SnapToWindow
            mSnapToWindow.SaveToRegistry(); 

            // Save WndSaveRestorePos
            mWndSaveRestorePos.SaveToRegistry();

            // Save OpenApplicationOnDisplay
            mOpenApplicationOnDisplay.SaveToRegistry();

            // Save PreventMnuSpanning
            mPreventMnuSpanning.SaveToRegistry();

            // Save PreventTTSpanning
            mPreventTTSpanning.SaveToRegistry();

            // Exclusion Manager does not need saving.
        }
        
        /// <summary>
        /// Restore all feature and HookMgr parameters from the registry according the the load location.
        /// </summary>
        public void RestoreAllFromRegistry()
        {
            // Get the switches.
            mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString,LoadLocationSwitch.CurrentUserThenLocalMachine);
            // Reloads the switches with the same defaults as the constructor, then has each
            // feature refresh itself in the same order that SaveAllToRegistry writes them.
            mSaveLocationSwitch = (SaveLocationSwitch)GetKeyValue(SaveOptionsString,SaveLocationSwitch.CurrentUser);

            // Restore MaxView
            mMaxView.Update();

            // Restore WindowShade
            mWindowShade.Update();

            // Restore CenterDialog
            mCenterDialog.Update();

            // Restore SnapToWindow
            mSnapToWindow.Update();

            // Restore WndSaveRestorePos
            mWndSaveRestorePos.Update();

            // Restore OpenApplicationOnDisplay
            mOpenApplicationOnDisplay.Update();

            mPreventMnuSpanning.Update();

            mPreventTTSpanning.Update();
        }
        #endregion
        
        #region Registry read/write methods
        // Path
        public const string HookFeaturesPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData";
        
        /// <summary>
        /// Reads a value from the registry.
        /// Gets it from HKCU first, then from HKLM if nothing on HKCU.
        /// </summary>
        /// <param name="keyValueName">The registry value name.</param>
        /// <param name="defaultValue">The default value if registry access has failed.</param>
        /// <returns>The value to get from the registry</returns>
        protected object GetKeyValue(string keyValueName,object defaultValue)
        {
            // bFound turns true only when a hive returns a non-null value, and it decides whether
            // HKLM and then the default are consulted.
            object objValue = null;
            bool bFound = false;
            
            //
            // Load values from the registry
            // First try HKCU then HKLM
            //

            // Try HKCU
            RegistryKey hookBaseKey = Registry.CurrentUser.OpenSubKey(HookFeaturesPath);
            if(hookBaseKey != null)
            {
                try
                {
                    objValue = hookBaseKey.GetValue(keyValueName);
                    // GetValue returns null only for a missing name, so a stored 0 still counts as
                    // found; for example, a DWORD 0 under HKCU is returned and HKLM is never
                    // opened.
                    bFound = (objValue != null); //if found
                }
                catch(Exception exception)
                {
                    // A read error is logged and treated as not found, so the lookup falls through
                    // to HKLM.
                    Log.WriteException(exception);
                }
                finally
                {
                    // Closed in finally so the handle is released even when GetValue throws.
                    hookBaseKey.Close();
                }
            }

            // Try HKLM if needed.
            if(!bFound)
            {
                // HKLM is read only when HKCU had no key, had no value, or failed to read.
                hookBaseKey = Registry.LocalMachine.OpenSubKey(HookFeaturesPath);
                if(hookBaseKey != null)
                {
                    try
                    {
                        objValue = hookBaseKey.GetValue(keyValueName);
                        bFound = (objValue != null); //if found
                    }
                    catch(Exception exception)
                    {
                        Log.WriteException(exception);
                    }
                    finally
                    {
                        hookBaseKey.Close();
                    }
                }
            }

            // The default is returned as given, so its boxed type can differ from a stored
            // value's; callers cast the result and must accept either form.
            if(!bFound)
            {
                objValue = defaultValue;            
            }

            return objValue;
        }
        
        /// <summary>
        /// Write the data in the registry.
        /// </summary>
        /// <param name="rootKey">The root key to use.</param>
        /// <param name="keyValueName">The key value name.</param>
        /// <param name="objValue">The value to set.</param>
        /// <returns>True if successful, false otherwise.</returns>
        protected bool SetKeyValue(RegistryKey rootKey,string keyValueName,object objValue)
        {
            bool bKeyWritten = false;

            // CreateSubKey opens the feature-data key for writing and creates it and its parents
            // when they are missing; a null result is turned into an exception so that the single
            // catch below handles it.
            try
            {
                RegistryKey hookBaseKey = rootKey.CreateSubKey(HookFeaturesPath);
                if (hookBaseKey == null)
                {
                    throw new System.ApplicationException("Registry key creation or write access open failed.");
                }

                try
                {
                    hookBaseKey.SetValue(keyValueName,objValue);
                    // Set only after SetValue returns; if Flush or Close then throws, the catch
                    // resets it to false, so true means the whole sequence completed.
                    bKeyWritten = true;
                }
                finally
                {
                    // Flush and Close run even when SetValue throws, so the handle is released
                    // before the outer catch logs the error.
                    hookBaseKey.Flush();
                    hookBaseKey.Close();
                }
            }
            catch(Exception exception)
            {
                // Any exception from opening, writing, flushing or closing ends here and becomes a
                // false result; nothing is rethrown.
                Log.WriteException(exception);
                bKeyWritten = false; //failed
            }

            return bKeyWritten;
        }
        
        /// <summary>
        /// Delete a key in the main part of the registry
        /// </summary>
        /// <param name="keyValueName">The value name to remove</param>
        protected void DeleteKeyValueMain(string keyValueName)
        {
            // Targets the base feature-data key itself and removes the value from both HKCU and
            // HKLM.
            DeleteKeyValue(HookFeaturesPath, keyValueName);
        }

        /// <summary>
        /// Delete a key in the specific feature part of the registry
        /// </summary>
        /// <param name="featureKeyPath">The feature in question.</param>
        /// <param name="keyValueName">The value name to remove</param>
        protected void DeleteKeyValueSpecificFeature(string featureKeyPath, string keyValueName)
        {
            // The literal prefix repeats HookFeaturesPath, so the two must be changed together;
            // featureKeyPath is appended as a subkey, so "MaxView" gives ...\FeatureData\MaxView.
            string path = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\" + featureKeyPath ;
            DeleteKeyValue(path, keyValueName);
        }

        /// <summary>
        /// Delete a key in the registry
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="keyValueName">The value name to remove</param>
        protected void DeleteKeyValue(string path, string keyValueName)
        {
            try
            {
                // Opened writable because DeleteValue needs write access; a missing key gives
                // null, and that hive is skipped.
                RegistryKey hookBaseKey = Registry.CurrentUser.OpenSubKey(path,true);
                if (hookBaseKey != null)
                {
                    try
                    {
                        // Passing false makes an absent value a no-op instead of an error, so the
                        // deletion can be repeated without failing.
                        hookBaseKey.DeleteValue(keyValueName,false);
                    }
                    catch (Exception exception)
                    {
                        // Errors are logged per hive, so a failed deletion on HKCU still lets the
                        // HKLM deletion run.
                        Log.WriteException(exception);
                    }
                    finally
                    {
                        hookBaseKey.Flush();
                        hookBaseKey.Close();
                    }
                }

                // The value is removed from HKLM as well, so GetKeyValue cannot fall back to an
                // old machine-wide copy once the user copy is gone.
                hookBaseKey = Registry.LocalMachine.OpenSubKey(path,true);
                if (hookBaseKey != null)
                {
                    try
                    {
                        hookBaseKey.DeleteValue(keyValueName,false);
                    }
                    catch (Exception exception)
                    {
                        Log.WriteException(exception);
                    }
                    finally
                    {
                        hookBaseKey.Flush();
                        hookBaseKey.Close();
                    }
                }
            }
            catch(Exception exception)
            {
                // Reached when opening a key throws, for example without write access to HKLM; if
                // the HKCU open throws, the HKLM step is skipped.
                Log.WriteException(exception);
            }

        }
        #endregion
        
        #region Version management
        /// <summary>
        /// -1 means the version has not been read yet; the getter loads it lazily and the setter
        /// keeps it in step with the stored value.
        /// </summary>
        private int mVersion = -1;
        /// <summary>
        /// FirstVersion is assumed when nothing is stored, so a fresh installation is migrated
        /// through every step up to LatestVersion.
        /// </summary>
        private const int FirstVersion = 2;
        private const int LatestVersion = 4;

        /// <summary>
        /// Gets or sets the version number stored in the registry inside this function.
        /// </summary>
        public int Version
        {
            get
            {
                // Read only once; later calls return the cached number, including values written
                // through the setter.
                if (mVersion < 0)
                {
                    try
                    {
                        // The unboxing cast throws if the stored value is not an integer, for
                        // example a string, and the catch then treats the data as FirstVersion.
                        mVersion = (int)GetKeyValue(VersionString, FirstVersion);
                    }
                    catch
                    {
                        mVersion = FirstVersion;
                    }
                }
                return mVersion;
            }
            set
            {
                // Written to HKCU only, and the cache is updated even when SetKeyValue returns
                // false; the registry then still holds the old number, so the next construction
                // runs the migration again.
                SetKeyValue(Registry.CurrentUser, VersionString, value);
                mVersion = value;
            }
        }

        /// <summary>
        /// Update the current registry version number to the new one
        /// The versions between will be updated in the process.
        /// </summary>
        /// <param name="newVersion">The version number to update to.</param>
        public void UpdateToVersion(int newVersion)
        {
            // With no stored version the getter gives 2, so the loop runs i = 3 and i = 4; with a
            // stored 4 it starts at 5 and does nothing, and any stored number at or above
            // newVersion also skips the loop.
            int startVersion = Version + 1;

            //Upgrade from one version to the other
            for (int i = startVersion; i <= newVersion; ++i)
            {
                // Steps run one at a time in ascending order and each one sets Version itself, so
                // an interrupted upgrade resumes after the last completed step.
                UpdateVersion(i);
            }
        }

        /// <summary>
        /// Update a specific version.
        /// </summary>
        /// <param name="version">The specific version number to update to.</param>
        private void UpdateVersion(int version)
        {
            // Numbers without a case, such as 2 or 5, do nothing; a new step needs both a case
            // here and a higher LatestVersion.
            switch (version)
            {
                case 3:
                    UpdateToVersion3();
                    break;
                case 4:
                    UpdateToVersion4();
                    break;
            }
        }

        /// <summary>
        ///  Update the registry data to version 3
        /// </summary>
        private void UpdateToVersion3()
        {
            // Version 3 only records the number; it changes no other data.
            Version = 3;
        }

        /// <summary>
        ///  Update the registry data to version 4
        /// </summary>
        private void UpdateToVersion4()
        {
            // The deletions come before Version = 4, so if they are interrupted the stored version
            // stays 3 and the whole step runs again; each deletion ignores absent data, so running
            // it again causes no error.
            DeleteKeyValueMain(UseRelativeOutputPositionString);
            CleanSaveRestoreWindowsSaved();
            CleanDisplayOutputEntries();
            Version = 4;
        }

        private void CleanSaveRestoreWindowsSaved()
        {
            // The same location as HookFeaturesPath plus the WndSaveRestorePos feature subkey and
            // its WindowPosition subtree, written out as a literal.
            string path = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WndSaveRestorePos\WindowPosition";
            try
            {
                // Only HKCU is cleared, and false means an absent key is not an error; any
                // exception is logged so the rest of the version 4 step still runs.
                Registry.CurrentUser.DeleteSubKey(path, false);
            }
            catch(Exception exception)
            {
                Log.WriteException(exception);
            }
        }

        private void CleanDisplayOutputEntries()
        {
            // Each pair removes the Display and Output values from one feature subkey in both
            // hives; the subkey names match the features' name constants, so the spanning features
            // use PreventMenuSpanning and PreventToolTipSpanning rather than their class names.
            DeleteKeyValueSpecificFeature("CenterDialog", "Display");
            DeleteKeyValueSpecificFeature("CenterDialog", "Output");
            DeleteKeyValueSpecificFeature("MaxView", "Display");
            DeleteKeyValueSpecificFeature("MaxView", "Output");
            DeleteKeyValueSpecificFeature("OpenApplicationOnDisplay", "Display");
            DeleteKeyValueSpecificFeature("OpenApplicationOnDisplay", "Output");
            DeleteKeyValueSpecificFeature("SnapToWindow", "Display");
            DeleteKeyValueSpecificFeature("SnapToWindow", "Output");
            DeleteKeyValueSpecificFeature("WindowShade", "Display");
            DeleteKeyValueSpecificFeature("WindowShade", "Output");
            DeleteKeyValueSpecificFeature("WndSaveRestorePos", "Display");
            DeleteKeyValueSpecificFeature("WndSaveRestorePos", "Output");
            DeleteKeyValueSpecificFeature("PreventMenuSpanning", "Display");
            DeleteKeyValueSpecificFeature("PreventMenuSpanning", "Output");
            DeleteKeyValueSpecificFeature("PreventToolTipSpanning", "Display");
            DeleteKeyValueSpecificFeature("PreventToolTipSpanning", "Output");
        }

        #endregion

        #region ILifetimePlugIn Members

        /// <summary>
        /// No work is done before Start; returning true reports success.
        /// </summary>
        bool ILifetimePlugIn.Initialize()
        {
            return true;
        }

        /// <summary>
        /// Setup happens in three ordered steps: the proxy, then the hooks library, then
        /// UpdateHooks, which registers hooks only if some feature is already enabled.
        /// </summary>
        bool ILifetimePlugIn.Start()
        {
            // Initialize proxy
            HookProxy.Initialize();
            
            // Load hooks library
            HookProxy.LoadHooksLibrary();

            // Install hooks (if needed)
            UpdateHooks();

            return true;
        }

        /// <summary>
        /// Teardown mirrors Start in reverse: unregister the hooks if they are installed, unload
        /// the library, then terminate the proxy.
        /// </summary>
        void ILifetimePlugIn.Stop()
        {
            // Unregister hooks (if installed)
            if (HookInstalled)
            {
                HookProxy.UnregisterHooks();
                mHookInstalled = false;
            }

            // Unload hooks library
            HookProxy.UnloadHooksLibrary();

            // Destroy proxy
            HookProxy.Terminate();
        }

        #endregion
    }
}
