using System;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// Class that control all hook based services.
	/// </summary>
	public class HookMgr : MarshalByRefObject, ILifetimePlugIn
	{
#region Registry management support
		// Path where we store hook values
		public const string HookFeaturesPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData";

		// First device independence version
		private const int FirstVersion = 2;

		// Last device independence version
		private const int LatestVersion = 4;

		/// <summary>
		/// These are the value names under HookFeaturesPath.
		/// </summary>
		static private readonly string VersionString = "Version";
		static private readonly string LoadOptionsString = "LoadLocationSwitch";
		public const string UseRelativeOutputPositionString = "UseRelativeOutputPosition";

		public enum SaveLocationSwitch
		{
			LocalMachine = 1,
			CurrentUser = 2,
			LocalMachineAndCurrentUser = 3,
		}

		public enum LoadLocationSwitch
		{
			LocalMachine = 1,
			CurrentUser = 2,
			CurrentUserThenLocalMachine = 3,
			LocalMachineThenCurrentUser = 4,
		}
		private SaveLocationSwitch mSaveLocationSwitch = SaveLocationSwitch.CurrentUser;
		private LoadLocationSwitch mLoadLocationSwitch = LoadLocationSwitch.CurrentUserThenLocalMachine;

		/// <summary>
		/// -1 means the version has not been read yet; the Version getter loads it lazily.
		/// </summary>
		int mVersion = -1;
#endregion

#region Variables
		// Indicate if the hook is installed
		private bool mHookInstalled = false;

		// All the feature supported by hooks

		private WndSaveRestorePos mWndSaveRestorePos;	// DON'T USE PROPERTY FROM HERE
		private MaxView mMaxView;						// DON'T USE PROPERTY FROM HERE
		private CenterDialog mCenterDialog;				// DON'T USE PROPERTY FROM HERE
		private OpenApplicationOnDisplay mOpenApplicationOnDisplay;		// DON'T USE PROPERTY FROM HERE
		private WindowShade mWindowShade;				// DON'T USE PROPERTY FROM HERE
		private SnapToWindow mSnapToWindow;				// DON'T USE PROPERTY FROM HERE
		private PreventMnuSpanning mPreventMnuSpanning; // DON'T USE PROPERTY FROM HERE
		private PreventTTSpanning mPreventTTSpanning;	// DON'T USE PROPERTY FROM HERE
        private ExclusionManager mExclusionManager;		// DON'T USE PROPERTY FROM HERE
#endregion

        /// <summary>
        /// Public accessor
        /// </summary>
        public bool HookInstalled
        {
			get
			{
				return mHookInstalled;
			}
		}

		public WndSaveRestorePos WndSaveRestorePosFeature
		{
			get
			{
				return mWndSaveRestorePos;
			}
		}

		public MaxView MaxViewFeature
		{
			get
			{
				return mMaxView;
			}
		}

		public CenterDialog CenterDialogFeature
		{
			get
			{
				return mCenterDialog;
			}
		}

		public OpenApplicationOnDisplay OpenApplicationOnDisplayFeature
		{
			get
			{
				return mOpenApplicationOnDisplay;
			}
		}

		public WindowShade WindowShadeFeature
		{
			get
			{
				return mWindowShade;
			}
		}

		public SnapToWindow SnapToWindowFeature
		{
			get
			{
				return mSnapToWindow;
			}
		}

		public PreventMnuSpanning PreventMnuSpanningFeature
		{
			get
			{
				return mPreventMnuSpanning;
			}
		}


		public PreventTTSpanning PreventTTSpanningFeature
		{
			get
			{
				return mPreventTTSpanning;
			}
		}

        public ExclusionManager ExclusionManagerTool
        {
            get
            {
                // Created on first access, unlike the features built in the constructor.
                if (mExclusionManager == null)
                {
                    mExclusionManager = new ExclusionManager(this);
                }
                return mExclusionManager;
            }
        }

		/// <summary>
		/// The migration runs first, so the load location and each feature read the upgraded
		/// registry layout.
		/// </summary>
		public HookMgr()
		{
			UpdateToVersion(LatestVersion);
			
			//Save locations
			mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString, LoadLocationSwitch.CurrentUserThenLocalMachine);

			mMaxView = new MaxView( this );
			mWindowShade = new WindowShade( this );
			mCenterDialog = new CenterDialog( this );
			mSnapToWindow = new SnapToWindow( this );
			mWndSaveRestorePos = new WndSaveRestorePos( this );
			mOpenApplicationOnDisplay = new OpenApplicationOnDisplay( this );
			mPreventMnuSpanning = new PreventMnuSpanning( this );
			mPreventTTSpanning = new PreventTTSpanning( this );
		}

		/// <summary>
		/// Hooks are registered when any of the eight listed features is enabled and removed when
		/// none is. mHookInstalled prevents a double register or unregister. Call this after
		/// changing a feature's Enabled.
		/// </summary>
		public void UpdateHooks()
		{
			bool needHook = false;

			needHook = mWndSaveRestorePos.Enabled || 
				mMaxView.Enabled || 
				mCenterDialog.Enabled || 
				mOpenApplicationOnDisplay.Enabled || 
				mWindowShade.Enabled || 
				mSnapToWindow.Enabled ||
				mPreventMnuSpanning.Enabled || 
				mPreventTTSpanning.Enabled;

			if ( needHook && !mHookInstalled )
			{
				HookProxy.RegisterHooks ();
				mHookInstalled = true;
			}
			else if ( !needHook && mHookInstalled )
			{
				HookProxy.UnregisterHooks ();
				mHookInstalled = false;
			}
		}

#region Load and Save GLOBAL Settings
		/// <summary>
		/// Save Location for new data
		/// </summary>
		public SaveLocationSwitch SaveLocationSwitchMode
		{
			get
			{
				return mSaveLocationSwitch;
			}
			set
			{
				mSaveLocationSwitch = value;
			}
		}

		/// <summary>
		/// Load Location for data
		/// </summary>
		public LoadLocationSwitch LoadLocationSwitchMode
		{
			get
			{
				return mLoadLocationSwitch;
			}
			set
			{
				mLoadLocationSwitch = value;
			}
		}
		/// <summary>
		/// The load location is written under LocalMachine; if that write fails, SetKeyValue logs
		/// it and returns false instead of throwing.
		/// </summary>
		public void SaveAllToRegistry ()
		{
			//Save locations
			SetKeyValue( Registry.LocalMachine, LoadOptionsString, (int)mLoadLocationSwitch );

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
		/// Rereads the load location, then has each feature reload its own values.
		/// </summary>
		public void RestoreAllFromRegistry()
		{
			//Save locations
			mLoadLocationSwitch = (LoadLocationSwitch)GetKeyValue(LoadOptionsString, LoadLocationSwitch.CurrentUserThenLocalMachine );

			mMaxView.Update ();
			mWindowShade.Update ();
			mCenterDialog.Update();
			mSnapToWindow.Update();
			mWndSaveRestorePos.Update();
			mOpenApplicationOnDisplay.Update();
			mPreventMnuSpanning.Update();
			mPreventTTSpanning.Update();
		}
#endregion
#region Registry access functions

		/// <summary>
		/// Looks in CurrentUser first, then LocalMachine, then falls back to the default;
		/// mLoadLocationSwitch is not consulted here. The result has the stored registry type, for
		/// example a DWORD comes back as int, and callers cast it.
		/// </summary>
		protected object GetKeyValue( string keyValueName , object defaultValue )
		{
			object returnedValue = null;

			bool valueFound = false;

			RegistryKey keyValue = Registry.CurrentUser.OpenSubKey( HookFeaturesPath );
			if(keyValue != null)
			{
				try
				{
					returnedValue = keyValue.GetValue(keyValueName);

					valueFound = ( returnedValue != null );
				}
				catch ( Exception exc )
				{
					Matrox.PowerDesk.Log.WriteException ( exc );
				}
				finally 
				{
					keyValue.Close();
				}
			}

			if ( !valueFound  )
			{
				keyValue = Registry.LocalMachine.OpenSubKey(HookFeaturesPath);
				if (keyValue != null)
				{
					try
					{
						returnedValue = keyValue.GetValue( keyValueName );
						valueFound = ( returnedValue != null );
					}
					catch ( Exception exc )
					{
						Matrox.PowerDesk.Log.WriteException ( exc );
					}
					finally 
					{
						keyValue.Close();
					}
				}
			}

			if ( !valueFound  )
			{
				returnedValue = defaultValue;
			}

			return returnedValue;
		}

		/// <summary>
		/// Creates the key if it is missing. It returns false and logs on any failure instead of
		/// throwing.
		/// </summary>
		protected bool SetKeyValue ( RegistryKey rootKey, string keyValueName, object objValue )
		{
			bool retVal = false;
			
			try
			{
				// Get registry key with required right
				RegistryKey keyValue = rootKey.CreateSubKey(HookFeaturesPath);
				// CreateSubKey returns null when the key cannot be created or opened for writing.
				if (keyValue == null)					
				{
					throw new ApplicationException("Registry key creation or write access open failed.");
				}

				try 
				{										
					// Set effect value
					keyValue.SetValue(keyValueName, objValue);
					retVal = true;					
				}
				finally 
				{
					// Be a good citizen and clean up after yourself
					keyValue.Flush();
					keyValue.Close();												
				}
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException ( exc );
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Removes the given value from the feature data subkey.
		/// </summary>
		/// <param name="keyValueName">The value to remove</param>
		protected void DeleteKeyValueMain ( string keyValueName )
		{
			DeleteKeyValue ( HookFeaturesPath , keyValueName );
		}

		/// <summary>
		/// Removes the given value from the specified feature key
		/// </summary>
		/// <param name="featureKeyPath">The feature key name</param>
		/// <param name="keyValueName">The value to remove</param>
		protected void DeleteKeyValueSpecificFeature ( string featureKeyPath , string keyValueName )
		{
			// This path must stay equal to HookFeaturesPath followed by a backslash.
			string rootPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\" + featureKeyPath;
			DeleteKeyValue ( rootPath , keyValueName );
		}

		/// <summary>
		/// Removes the value from the given key path.
		/// </summary>
		/// <param name="path">The path to the registry key.</param>
		/// <param name="keyValueName">The value to remove from the root key.</param>
		protected void DeleteKeyValue ( string path , string keyValueName )
		{
			try
			{
				// Get registry key with required right
				RegistryKey keyValue = Registry.CurrentUser.OpenSubKey ( path , true );

				if ( keyValue != null )
				{
					try 
					{
						keyValue.DeleteValue ( keyValueName , false );
					}
					catch ( Exception exc )
					{
						Matrox.PowerDesk.Log.WriteException ( exc );
					}
					finally 
					{
						// Be a good citizen and clean up after yourself
						keyValue.Flush ();
						keyValue.Close ();												
					}
				}

				keyValue = Registry.LocalMachine.OpenSubKey ( path , true );

				if ( keyValue != null )
				{
					try 
					{
						keyValue.DeleteValue ( keyValueName , false );
					}
					catch ( Exception exc )
					{
						Matrox.PowerDesk.Log.WriteException ( exc );
					}
					finally 
					{
						// Be a good citizen and clean up after yourself
						keyValue.Flush();
						keyValue.Close();												
					}
				}
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException ( exc );
			}
		}
#endregion

#region Version conversion
		public int Version
		{
			get
			{
				// A missing value gives FirstVersion (2). A value of another type fails the int
				// cast and also falls back to FirstVersion.
				if(mVersion < 0)
				{
					try
					{
						mVersion = (int)GetKeyValue(VersionString,FirstVersion);
					}
					catch
					{
						// Just in case there is an old version with a colliding key name
						mVersion = FirstVersion;
					}
				}
				return mVersion;
			}
			set
			{
				// The cached value is updated even if the registry write fails.
				SetKeyValue(Registry.CurrentUser, VersionString,value);
				mVersion = value;
			}
		}

		/// <summary>
		/// Runs each step from the stored version plus one up to newVersion, in order. For example,
		/// stored 2 and target 4 runs steps 3 and 4. A stored version at or above the target runs
		/// nothing.
		/// </summary>
		public void UpdateToVersion( int newVersion )
		{
			int currentVersion = this.Version + 1;

			for ( int cnt = currentVersion; cnt <= newVersion; cnt++ )
			{
				UpdateVersion ( cnt );
			}
		}

		private void UpdateVersion ( int version )
		{
			// Unknown step numbers do nothing and do not record a version.
			switch( version )
			{
				case 3:
					// Update V2 to V3
					UpdateToVersion3 ();
					break;
				case 4:
					// Update V3 to V4
					UpdateToVersion4 ();
					break;
				default:
					break;
			}
		}

		private void UpdateToVersion3()
		{
			// At this point the update is already done in the constructors
			// so it isn't necessary to do anything
			this.Version = 3;
		}

		private void UpdateToVersion4()
		{
			// The version is written last, so it is recorded only after the cleanups have run;
			// those cleanups log their failures instead of throwing.
			DeleteKeyValueMain ( HookMgr.UseRelativeOutputPositionString );
			CleanSaveRestoreWindowsSaved ();
			CleanDisplayOutputEntries ();
			Version = 4;
		}

		/// <summary>
		/// Cleans the WndSaveRestorePos folder, so windows aren't restored to previous positions
		/// when they shouldn't be.
		/// </summary>
		private void CleanSaveRestoreWindowsSaved ()
		{
			string keyName = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WndSaveRestorePos\WindowPosition";

			try
			{
				// Only the WindowPosition subkey under CurrentUser is removed. A missing key is
				// ignored, and other failures, such as child subkeys, are logged.
				Registry.CurrentUser.DeleteSubKey ( keyName , false );
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException ( exc );
			}
		}

		/// <summary>
		/// Cleans the Display and Output user preference entries.  This unifies settings to
		/// a single database (v5 new features has a preference per adapter/display card)
		/// </summary>
		private void CleanDisplayOutputEntries ()
		{
			DeleteKeyValueSpecificFeature ( "CenterDialog" , "Display" );
			DeleteKeyValueSpecificFeature ( "CenterDialog" , "Output" );
			DeleteKeyValueSpecificFeature ( "MaxView" , "Display" );
			DeleteKeyValueSpecificFeature ( "MaxView" , "Output" );
			DeleteKeyValueSpecificFeature ( "OpenApplicationOnDisplay" , "Display" );
			DeleteKeyValueSpecificFeature ( "OpenApplicationOnDisplay" , "Output" );
			DeleteKeyValueSpecificFeature ( "SnapToWindow" , "Display" );
			DeleteKeyValueSpecificFeature ( "SnapToWindow" , "Output" );
			DeleteKeyValueSpecificFeature ( "WindowShade" , "Display" );
			DeleteKeyValueSpecificFeature ( "WindowShade" , "Output" );
			DeleteKeyValueSpecificFeature ( "WndSaveRestorePos" , "Display" );
			DeleteKeyValueSpecificFeature ( "WndSaveRestorePos" , "Output" );
			DeleteKeyValueSpecificFeature ( "PreventMenuSpanning" , "Display" );
			DeleteKeyValueSpecificFeature ( "PreventMenuSpanning" , "Output" );
			DeleteKeyValueSpecificFeature ( "PreventToolTipSpanning" , "Display" );
			DeleteKeyValueSpecificFeature ( "PreventToolTipSpanning" , "Output" );
		}
#endregion

#region ILifetimePlugIn Members		
		bool ILifetimePlugIn.Initialize()
		{
			return true; // no problem
		}

		bool ILifetimePlugIn.Start()
		{
			// The library is loaded before UpdateHooks can register hooks.
			HookProxy.LoadHooksLibrary ();
			UpdateHooks();
			return true; // no problem
		}

		void ILifetimePlugIn.Stop()
		{
			// clean-up
			if ( this.HookInstalled )
			{
				// Unregistering comes before the library is unloaded, the reverse of Start.
				HookProxy.UnregisterHooks ();
				mHookInstalled = false;
			}
			HookProxy.UnloadHooksLibrary ();
		}
#endregion		
	}
}
