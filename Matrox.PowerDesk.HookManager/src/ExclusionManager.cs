/*
 * Keeps two tables of excluded applications, one for the current user and one for the local
 * machine, each keyed by application path, and moves them to and from the registry. Loading reads
 * nine ExcludeList subkeys, one for exclusion from all helpers and one per helper, and merges each
 * application it finds into the matching table by ORing its flags. Saving first deletes the list
 * values from all nine subkeys of that root, then writes one pair of values for every flag that is
 * set. Add, Update and Merge store clones, so later edits to the caller's object do not reach the
 * tables.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Hooks
{
	public class ExclusionManager
	{
		#region member variable

		private HookMgr mHookMgr = null;

		/// <summary>
		/// Excluded applications hashtable fpr current user
		/// </summary>
		private Hashtable mCurrentUserApplicationsHash = new Hashtable();

		/// <summary>
		/// Excluded applications hashtable fpr local machine
		/// </summary>
		private Hashtable mLocalMachineApplicationsHash = new Hashtable();

		/// <summary>
		/// Registry key for excluded applications
		/// </summary>
		protected const string ExcludeListString = @"\ExcludeList";

		/// <summary>
		/// Registry value ID for exclusion list Path and Name
		/// </summary>
		protected enum AppRegistryId { Path=3, Name=4 };

		#endregion member variable

		#region public functions

		/// <summary>
		/// Construct a new ExclusionListManager
		/// </summary>
		/// <param name="hookMgr">A Reference to HookMgr</param>
		public ExclusionManager(HookMgr hookMgr)
		{
			mHookMgr = hookMgr;
		}

		/// <summary>
		/// Applications Exclusion list for CURRENT USER
		/// </summary>
		public ApplicationExclusionData[] AppListCurrentUser
		{
			get
			{
				// Builds a new array on each call, in the table's hash order; the elements are the
				// stored records themselves, so changing one changes the table.
				ApplicationExclusionData[] appData = new ApplicationExclusionData[mCurrentUserApplicationsHash.Count];
				mCurrentUserApplicationsHash.Values.CopyTo(appData,0);
				return appData;
			}
		}

		/// <summary>
		/// Applications Exclusion list for LOCAL MACHINE 
		/// </summary>
		public ApplicationExclusionData[] AppListLocalMachine
		{
			get
			{
				ApplicationExclusionData[] appData = new ApplicationExclusionData[mLocalMachineApplicationsHash.Count];
				mLocalMachineApplicationsHash.Values.CopyTo(appData,0);
				return appData;
			}
		}
	
		/// <summary>
		/// Merge an application to Hashtable for CURRENT USER
		/// </summary>
		/// <param name="application">Application to merge</param>
		public void MergeToCurrentUser(ApplicationExclusionData application)
		{
			Merge(mCurrentUserApplicationsHash, application);
		}
		/// <summary>
		/// Merge an application to Hashtable for LOCAL MACHINE 
		/// </summary>
		/// <param name="application">Application to merge</param>
		public void MergeToLocalMachine(ApplicationExclusionData application)
		{
			Merge(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Merge an application to Hashtable 
		/// </summary>
		/// <param name="hashTable">Hashtable to merge to</param>
		/// <param name="application">Application to merge</param>
		public void Merge(Hashtable hashTable, ApplicationExclusionData application)
		{
			// Keyed by mPath; a null path makes Hashtable throw ArgumentNullException. String keys
			// compare case-sensitively, so paths that differ only in case are separate entries.
			if (hashTable.ContainsKey(application.mPath))
			{
				//already existing : update
				ApplicationExclusionData curAppData = ((ApplicationExclusionData)hashTable[application.mPath]);

				// Flags are only ORed in, never cleared, and mName stays as first stored. Example:
				// a stored {MaxView} merged with an incoming {CenterPopup} gives {MaxView,
				// CenterPopup}.
				curAppData.Features.mCenterPopup = curAppData.Features.mCenterPopup | application.Features.mCenterPopup;
				curAppData.Features.mMaxView = curAppData.Features.mMaxView | application.Features.mMaxView;
				curAppData.Features.mOpenAppOnDisplay = curAppData.Features.mOpenAppOnDisplay | application.Features.mOpenAppOnDisplay;
				curAppData.Features.mRollUpWindow = curAppData.Features.mRollUpWindow | application.Features.mRollUpWindow;
				curAppData.Features.mSaveRestoreWndPos = curAppData.Features.mSaveRestoreWndPos | application.Features.mSaveRestoreWndPos;
				curAppData.Features.mSnapToBorder = curAppData.Features.mSnapToBorder | application.Features.mSnapToBorder;
				curAppData.Features.mPreventMnuSpanning = curAppData.Features.mPreventMnuSpanning | application.Features.mPreventMnuSpanning;
				curAppData.Features.mPreventToolTipSpanning = curAppData.Features.mPreventToolTipSpanning | application.Features.mPreventToolTipSpanning;
				curAppData.mExcludeAll = curAppData.mExcludeAll | application.mExcludeAll;
			}
			else
			{
				//new : clone and then add
				hashTable[application.mPath] = application.Clone();
			}			
		}

		/// <summary>
		/// Add an application to Hashtable for CURRENT USER
		/// </summary>
		/// <param name="application">Application to add</param>
		public void AddFromCurrentUser(ApplicationExclusionData application)
		{
			Add(mCurrentUserApplicationsHash, application);
		}
		/// <summary>
		/// Add an application to Hashtable for LOCAL MACHINE
		/// </summary>
		/// <param name="application">Application to add</param>
		public void AddFromLocalMachine(ApplicationExclusionData application)
		{
			Add(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Add an application to Hashtable 
		/// </summary>
		/// <param name="hashTable">Hashtable to add to</param>
		/// <param name="application">Application to add</param>
		public void Add(Hashtable hashTable, ApplicationExclusionData application)
		{
			//overwrite if exist
			hashTable[application.mPath] = application.Clone();
		}

		/// <summary>
		/// Remove an application to Hashtable for CURRENT USER
		/// </summary>
		/// <param name="application">Application to remove</param>
		public void RemoveFromCurrentUser(ApplicationExclusionData application)
		{
			Remove(mCurrentUserApplicationsHash, application);
		}
		/// <summary>
		/// Remove an application to Hashtable for LOCAL MACHINE 
		/// </summary>
		/// <param name="application">Application to remove</param>
		public void RemoveFromLocalMachine(ApplicationExclusionData application)
		{
			Remove(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Remove an application to Hashtable 
		/// </summary>
		/// <param name="hashTable">Hashtable to remove from</param>
		/// <param name="application">Application to remove</param>
		public void Remove(Hashtable hashTable, ApplicationExclusionData application)
		{
			// Only mPath is used to find the entry; a path not in the table is ignored by
			// Hashtable.Remove.
			hashTable.Remove(application.mPath);
		}

		/// <summary>
		/// Update an application to Hashtable for CURRENT USER
		/// </summary>
		/// <param name="application">Application to update</param>
		public void UpdateToCurrentUser(ApplicationExclusionData application)
		{
			Update(mCurrentUserApplicationsHash, application);
		}
		/// <summary>
		/// Update an application to Hashtable for LOCAL MACHINE 
		/// </summary>
		/// <param name="application">Application to update</param>
		public void UpdateToLocalMachine(ApplicationExclusionData application)
		{
			Update(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Update an application to Hashtable 
		/// </summary>
		/// <param name="hashTable">Hashtable to update from</param>
		/// <param name="application">Application to update</param>
		public void Update(Hashtable hashTable, ApplicationExclusionData application)
		{
			// Same as Add: the stored record is replaced whole by a clone, so unlike Merge this
			// can clear flags.
			Add(hashTable, application);
		}

		/// <summary>
		/// Updates (reloads) all  lists from Registry
		/// </summary>
		public void UpdateAllLists()
		{
			// Reloading merges into the existing tables, which are not emptied first, so entries
			// already held keep their flags.
			UpdateCurrentUserList();
			UpdateLocalMachineList();
		}
		/// <summary>
		/// Updates (reloads) CURRENT USER list from Registry
		/// </summary>
		public void UpdateCurrentUserList()
		{
			UpdateList(Registry.CurrentUser);
		}
		/// <summary>
		/// Updates (reloads) LOCAL MACHINE list from Registry
		/// </summary>
		public void UpdateLocalMachineList()
		{
			UpdateList(Registry.LocalMachine);
		}

		/// <summary>
		/// Save all lists to Registry
		/// </summary>
		public void SaveToRegistryAllLists()
		{
			SaveToRegistryCurrentUserList();
			SaveToRegistryLocalMachineList();
		}
		/// <summary>
		/// Save CURRENT USER list to Registry
		/// </summary>
		public void SaveToRegistryCurrentUserList()
		{
			// Makes this root's registry lists match the table exactly, because SaveToRegistryList
			// clears the old values first.
			SaveToRegistryList(Registry.CurrentUser, mCurrentUserApplicationsHash);
		}
		/// <summary>
		/// Save LOCAL MACHINE list to Registry
		/// </summary>
		public void SaveToRegistryLocalMachineList()
		{
			SaveToRegistryList(Registry.LocalMachine, mLocalMachineApplicationsHash);
		}

		#endregion public functions

		#region private functions
		
		/// <summary>
		/// Updates (reload) given list from registry
		/// </summary>
		/// <param name="baseKey">Base key to work with : Either Registry.CurrentUser of Registry.LocalMachine </param>
		protected void UpdateList(RegistryKey baseKey)
		{
			//4 source validation
			//valid reference to base key
			if (baseKey == null)
				throw new ArgumentNullException("baseKey", "A Basic Registry Key must be given (Registry.CurrentUser or Registry.LocalMachine)");

			//reset/get appropriate list
			ApplicationExclusionData appData = new ApplicationExclusionData(null, null);

			string excludeListPath;

			//update all lists
			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData" + ExcludeListString;
			// One shared record carries exactly one flag per pass: it is set before UpdateFeature
			// and cleared after, so every application found under a subkey is merged with only
			// that subkey's flag. Example: an app listed under both the top-level ExcludeList and
			// MaxView ends up with mExcludeAll and mMaxView both true.
			appData.mExcludeAll = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.mExcludeAll = false;

			// Each helper's list lives under FeatureData\<feature>\ExcludeList, while exclusion
			// from all helpers uses FeatureData\ExcludeList directly.
			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\CenterDialog" + ExcludeListString;
			appData.Features.mCenterPopup = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mCenterPopup = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\MaxView" + ExcludeListString;
			appData.Features.mMaxView = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mMaxView = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\OpenApplicationOnDisplay" + ExcludeListString;
			appData.Features.mOpenAppOnDisplay = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mOpenAppOnDisplay = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\SnapToWindow" + ExcludeListString;
			// The SnapToWindow subkey maps to mSnapToBorder; this pairing must match
			// SaveToRegistryList and CleanRegistryPaths.
			appData.Features.mSnapToBorder = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mSnapToBorder = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WindowShade" + ExcludeListString;
			// The WindowShade subkey maps to mRollUpWindow, with the same pairing used when
			// saving.
			appData.Features.mRollUpWindow = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mRollUpWindow = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WndSaveRestorePos" + ExcludeListString;
			appData.Features.mSaveRestoreWndPos = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mSaveRestoreWndPos = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventMenuSpanning" + ExcludeListString;
			appData.Features.mPreventMnuSpanning = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mPreventMnuSpanning = false;

			excludeListPath = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventToolTipSpanning" + ExcludeListString;
			appData.Features.mPreventToolTipSpanning = true;
			UpdateFeature(baseKey, excludeListPath, appData);
			appData.Features.mPreventToolTipSpanning = false;
		}

		/// <summary>
		/// Update (reload) give feature exclusion list
		/// </summary>
		/// <param name="baseKey">The base registry key (CurrentUser / LocalMachine) </param>
		/// <param name="keyPath">The path inside baseKey where to look at for values</param>
		/// <param name="appData">Structure containing the info to fill approriatly</param>
		protected void UpdateFeature(RegistryKey baseKey, string keyPath, ApplicationExclusionData appData)
		{
			// Opened read-only; a missing subkey means no exclusions for this feature and is
			// skipped silently.
			RegistryKey key = baseKey.OpenSubKey(keyPath);
			if (key != null)
			{
				try
				{
					// Each application is stored as two values: its path with data 3, and path +
					// '?' + name with data 4. Example: values C:\a.exe=3 and C:\a.exe?A=4 load as
					// path C:\a.exe with name A.
					string[] names = key.GetValueNames();
					foreach(string appPath in names)
					{
						//don't use bypass when can't determine the value type
						try
						{
							// Unboxing throws InvalidCastException for values that are not DWORDs,
							// and the empty catch skips them, so other values under the key are
							// ignored.
							if ((AppRegistryId)key.GetValue(appPath) == AppRegistryId.Path)
							{
								//we have the app path, search for its name
								foreach(string appName in names)
								{
									//don't use bypass when can't determine the value type
									try
									{
										//does it begins with appPath + '?' (our seperator)
										if (appName.StartsWith(appPath+"?") && (AppRegistryId)key.GetValue(appName) == AppRegistryId.Name)
										{	//extract the name
											// Everything after the path and its '?' becomes the
											// name. Each matching name value causes its own merge,
											// but Merge keeps the first name stored for that path.
											appData.mName = appName.Substring(appPath.Length+1);
											appData.mPath = appPath;
											//got everything, add to the excludes list
											if (baseKey == Registry.CurrentUser)
											{
												// The table is chosen by comparing the root with the
												// static Registry.CurrentUser object; any other root
												// goes to the local-machine table.
												MergeToCurrentUser(appData);
											}
											else
											{
												MergeToLocalMachine(appData);
											}
										}
									}
									catch { }
								} //end of 2nd foreach (names...)
							}
						}
						catch { }
					}
				}
				catch
				{
					// Any failure not caught per value, such as reading the value names, comes out
					// as ApplicationException; the key is still closed in finally.
					throw new ApplicationException("A Basic Registry Key must be given (Registry.CurrentUser or Registry.LocalMachine)");
				}
				finally
				{
					key.Close();
				}
			} //end of if
		}
	
		/// <summary>
		/// Save give list in to registry under specified basekey
		/// </summary>
		/// <param name="baseKey">BaseKey to save under (either Registry.CurrentUSer or Registry.LocalMachine)</param>
		/// <param name="hash">List to save; either current user or local machine list</param>
		private void SaveToRegistryList(RegistryKey baseKey, Hashtable hash)
		{
			//first clean current registry path from previous list if any
			CleanRegistryPaths(baseKey);

			string keyString;
			string appExtString;

			// Old list values for this root were deleted just before this loop, so the registry
			// ends up holding exactly the table; without that step, removed applications would
			// come back on the next load.
			foreach (ApplicationExclusionData appData in hash.Values)
			{
				//reset string
				keyString = null;
				//create the 'ext' path
				appExtString = appData.mPath + '?' + appData.mName;

				// An application is written once for each flag set, into that flag's subkey; a
				// record with no flags set (Empty) writes nothing, so it is gone after the next
				// load.
				if (appData.mExcludeAll == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mCenterPopup == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\CenterDialog" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mMaxView == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\MaxView" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mOpenAppOnDisplay == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\OpenApplicationOnDisplay" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mRollUpWindow == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WindowShade" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mSaveRestoreWndPos == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WndSaveRestorePos" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mSnapToBorder == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\SnapToWindow" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mPreventMnuSpanning == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventMenuSpanning" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
				if (appData.Features.mPreventToolTipSpanning == true)
				{
					keyString = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventToolTipSpanning" + ExcludeListString;
					AddEntry(baseKey, keyString, appData.mPath, appExtString);
				}
			}
		}

		/// <summary>
		/// Add an entry to a registry list
		/// </summary>
		/// <param name="baseKey">BaseKey to save under (either Registry.CurrentUSer or Registry.LocalMachine)</param>
		/// <param name="registryPath">Path to look under in basekey</param>
		/// <param name="appPath">Path to application</param>
		/// <param name="appExtPath">Path extension for an application (AppPath + '?' + AppName)</param>
		private void AddEntry(RegistryKey baseKey, string registryPath, string appPath, string appExtPath)
		{
			// CreateSubKey opens the key with write access and creates any missing part of the
			// path; the pair written here is the format UpdateFeature reads back.
			RegistryKey key = baseKey.CreateSubKey(registryPath);

			// Writing to an existing name replaces its data, so writing one application twice into
			// a subkey still leaves a single pair.
			key.SetValue(appPath, (int)AppRegistryId.Path);
			key.SetValue(appExtPath, (int)AppRegistryId.Name);

			key.Flush();
			key.Close();
		}

		/// <summary>
		/// Remove every old inclusion paths
		/// </summary>
		/// <param name="baseKey"></param>
		private void CleanRegistryPaths(RegistryKey baseKey)
		{
			string keyToClean;
			// Must list the same nine subkeys as UpdateList and SaveToRegistryList, or values
			// under a subkey left out here would survive a save.
			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\CenterDialog" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\MaxView" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\OpenApplicationOnDisplay" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WindowShade" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\WndSaveRestorePos" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\SnapToWindow" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventMenuSpanning" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

			keyToClean = @"Software\Matrox\PowerDesk\Version8\WindowFeatures\FeatureData\PreventToolTipSpanning" + ExcludeListString;
			CleanRegistryPath(baseKey, keyToClean);

		}
		/// <summary>
		/// Remove the inclusion paths given 
		/// </summary>
		/// <param name="baseKey">Parent key (either Registry.CurrentUser / Registry.LocalMachine)</param>
		/// <param name="keyToClean">Key to clean</param>
		private void CleanRegistryPath(RegistryKey baseKey, string keyToClean)
		{
			// Opened writable because values are deleted; a missing subkey needs no cleaning.
			RegistryKey key = baseKey.OpenSubKey(keyToClean, true);
			if (key != null)
			{
				// GetValueNames returns a snapshot array, so deleting values inside the loop does
				// not disturb the iteration.
				string[] entries = key.GetValueNames();
				foreach (string entry in entries)
				{
					//don't use bypass when can't determine the value type
					try
					{
						// Only values whose data unboxes to 3 or 4 are deleted; a value that is
						// not a DWORD throws InvalidCastException, which is caught, so other
						// values under the key stay in place.
						if (((AppRegistryId)key.GetValue(entry)) == AppRegistryId.Path 
							|| ((AppRegistryId)key.GetValue(entry)) == AppRegistryId.Name)
						{
							key.DeleteValue(entry);
						}
					}
					catch (InvalidCastException){}
				}
				key.Flush();
				key.Close();
			}
		}
		#endregion private functions

	}//end ExclusionListManager class
}//end namespace
