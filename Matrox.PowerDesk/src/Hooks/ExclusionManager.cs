/*
 * Keeps two in-memory tables of per-application exclusions, keyed by application path: one for the
 * current user and one for the local machine. It moves these tables to and from the registry.
 * UpdateList reads nine ExcludeList keys under a hive, one for excluding everything and one per
 * window feature. It merges each listed application into that hive's table, OR-ing in the flag for
 * that key. Callers can then add, merge, update or remove entries. SaveToRegistryList writes a
 * table back by first deleting the path and name values from all nine keys, then recreating values
 * for each flag set on each entry.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Hooks
{
	public class ExclusionManager
	{
		#region Local Classes ...
		/// <summary>
		/// Data stored with each registry value. A value named by the application path holds 3, and
		/// a companion value named path?displayname holds 4. Reading and cleaning recognise entries
		/// only by these numbers.
		/// </summary>
		protected enum AppRegistryId
		{
			Path = 3,
			Name = 4
		}
		#endregion
		#region Protected / Private Members...
		protected const string ExcludeListString = @"\ExcludeList";
		private HookMgr mHookMgr;
		/// <summary>
		/// Maps mPath to ApplicationExclusionData. Each path appears at most once per table, so
		/// flags from different keys end up on one entry.
		/// </summary>
		private Hashtable mCurrentUserApplicationsHash = new Hashtable();
		private Hashtable mLocalMachineApplicationsHash = new Hashtable();
		#endregion

		public ExclusionManager (HookMgr hookMgr)
		{
			mHookMgr = hookMgr;
		}

		#region Public Merge/Add/Remove/Update ...
		/// <summary>
		/// Builds a new array from the table's values on each call, in Hashtable enumeration order,
		/// which is unspecified. Adding to or removing from the array does not change the table.
		/// </summary>
		public ApplicationExclusionData[] AppListCurrentUser
		{
			get
			{
				ApplicationExclusionData[] appList = new ApplicationExclusionData[mCurrentUserApplicationsHash.Count];
				mCurrentUserApplicationsHash.Values.CopyTo(appList, 0);
				return appList;
			}
		}
		public ApplicationExclusionData[] AppListLocalMachine
		{
			get
			{
				ApplicationExclusionData[] appList = new ApplicationExclusionData[mLocalMachineApplicationsHash.Count];
				mLocalMachineApplicationsHash.Values.CopyTo(appList, 0);
				return appList;
			}
		}

		#region Merge ...
		public void MergeToCurrentUser(ApplicationExclusionData application)
		{
			Merge(mCurrentUserApplicationsHash, application);
		}
		public void MergeToLocalMachine(ApplicationExclusionData application)
		{
			Merge(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// When the path is already present, the stored entry keeps its name and gains each flag
		/// set on the incoming data through OR, so flags can be added here but never cleared. For
		/// example, an entry with CenterPopup merged with one having MaxView ends with both. A new
		/// path stores the result of application.Clone() rather than the caller's object.
		/// </summary>
		public void Merge(Hashtable hashTable, ApplicationExclusionData application)
		{
			#region Account for multiple entries for the same path..
			if (hashTable.ContainsKey(application.mPath))
			{
				// Merge local...
				ApplicationExclusionData localApplication = (ApplicationExclusionData)hashTable[application.mPath];
				localApplication.Features.mCenterPopup |= application.Features.mCenterPopup;
				localApplication.Features.mMaxView |= application.Features.mMaxView;
				localApplication.Features.mOpenAppOnDisplay |= application.Features.mOpenAppOnDisplay;
				localApplication.Features.mRollUpWindow |= application.Features.mRollUpWindow;
				localApplication.Features.mSaveRestoreWndPos |= application.Features.mSaveRestoreWndPos;
				localApplication.Features.mSnapToBorder |= application.Features.mSnapToBorder;

				localApplication.Features.mPreventMnuSpanning |= application.Features.mPreventMnuSpanning;
				localApplication.Features.mPreventToolTipSpanning |= application.Features.mPreventToolTipSpanning;
				localApplication.mExcludeAll |= application.mExcludeAll;
			}
			else 
			{
				hashTable[application.mPath] = application.Clone();
			}
			#endregion
		}
		#endregion
		#region Add ...
		public void AddFromCurrentUser(ApplicationExclusionData application)
		{
			Add(mCurrentUserApplicationsHash, application);
		}
		public void AddFromLocalMachine(ApplicationExclusionData application)
		{
			Add(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Replaces any entry with the same path outright. Unlike Merge, the stored flags and name
		/// are then exactly those of the argument.
		/// </summary>
		public void Add(Hashtable hashTable, ApplicationExclusionData application)
		{
			hashTable[application.mPath] = application.Clone();
		}
		#endregion
		#region Remove ...
		public void RemoveFromCurrentUser(ApplicationExclusionData application)
		{
			Remove(mCurrentUserApplicationsHash, application);
		}
		public void RemoveFromLocalMachine(ApplicationExclusionData application)
		{
			Remove(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Only mPath is used as the key. Removing a path that is not present does nothing.
		/// </summary>
		public void Remove(Hashtable hashTable, ApplicationExclusionData application)
		{
			hashTable.Remove(application.mPath);
		}
		#endregion
		#region Update ...
		public void UpdateToCurrentUser(ApplicationExclusionData application)
		{
			Update(mCurrentUserApplicationsHash, application);
		}
		public void UpdateToLocalMachine(ApplicationExclusionData application)
		{
			Update(mLocalMachineApplicationsHash, application);
		}
		/// <summary>
		/// Same effect as Add: the entry for the path is created or replaced as a whole.
		/// </summary>
		public void Update(Hashtable hashTable, ApplicationExclusionData application)
		{
			Add(hashTable, application);
		}
		#endregion
		#endregion

		#region Registry Management functions...
		/// <summary>
		/// Makes sure all list for applications is up to date from each one of the registry keys.
		/// </summary>
		public void UpdateAllLists()
		{
			// Update User List...
			UpdateCurrentUserList();
			// Update Local Machine List...
			UpdateLocalMachineList();
		}
		public void UpdateCurrentUserList()
		{
			UpdateList(Registry.CurrentUser);
		}
		public void UpdateLocalMachineList()
		{
			UpdateList(Registry.LocalMachine);
		}
		#region protected void UpdateList(RegistryKey baseKey) ...
		/// <summary>
		/// Reads the nine ExcludeList keys of the given hive into that hive's table. Existing
		/// entries are kept and can only gain flags, so entries already removed from the registry
		/// are not dropped by rereading.
		/// </summary>
		protected void UpdateList(RegistryKey baseKey)
		{
			#region Argument Checking...
			if(baseKey == null)
				throw new ArgumentNullException("baseKey", "A Basic Registry Key must be given (Registry.CurrentUser or Registry.LocalMachine)");
			#endregion
			#region Setup Generic data object...
			// One scratch object is reused for all nine keys. Each section sets exactly one flag
			// before UpdateFeature and clears it afterwards, so a key contributes only its own
			// flag. For example, an application listed under both MaxView and WindowShade gets its
			// entry created with MaxView, then RollUpWindow is ORed in.
			ApplicationExclusionData appData = new ApplicationExclusionData(null, null);
			appData.mExcludeAll = true;
			string keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\ExcludeList";
			#endregion
			#region Do ExcludeAll ...
			// Need to do it once for exclusion all.
			appData.mExcludeAll = true;
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\ExcludeList";
			UpdateFeature(baseKey, keyPath, appData);
			appData.mExcludeAll = false;
			#endregion
			#region Do Centering ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\CenterDialog\\ExcludeList";
			appData.Features.mCenterPopup = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mCenterPopup = false;
			#endregion
			#region Do MaximizeView ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\MaxView\\ExcludeList";
			appData.Features.mMaxView = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mMaxView = false;
			#endregion
			#region Do OpenAppOnDevice ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\OpenApplicationOnDisplay\\ExcludeList";
			appData.Features.mOpenAppOnDisplay = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mOpenAppOnDisplay = false;
			#endregion
			#region Do SnapToWindow...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\SnapToWindow\\ExcludeList";
			appData.Features.mSnapToBorder = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mSnapToBorder = false;
			#endregion
			#region Do Roll Up ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WindowShade\\ExcludeList";
			appData.Features.mRollUpWindow = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mRollUpWindow = false;
			#endregion
			#region Do SaveRestore Pos ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WndSaveRestorePos\\ExcludeList";
			appData.Features.mSaveRestoreWndPos = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mSaveRestoreWndPos = false;
			#endregion
			#region Do PreventMenuSpanning ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventMenuSpanning\\ExcludeList";
			appData.Features.mPreventMnuSpanning = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mPreventMnuSpanning = false;
			#endregion
			#region Do PreventToolTipSpanning ...
			keyPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventToolTipSpanning\\ExcludeList";
			appData.Features.mPreventToolTipSpanning = true;
			UpdateFeature(baseKey, keyPath, appData);
			appData.Features.mPreventToolTipSpanning = false;

			#endregion
			return;
		}
		/// <summary>
		/// Opens the key read-only. A missing key leaves the tables unchanged.
		/// </summary>
		protected void UpdateFeature(RegistryKey baseKey, string keyPath, ApplicationExclusionData appData)
		{
			RegistryKey feature = null;
			if ((feature = baseKey.OpenSubKey(keyPath)) != null)
			{
				try
				{
					// Pairs each value whose data is Path with any value whose name is that path
					// plus '?' and whose data is Name. For example, values C:\App.exe=3 and
					// C:\App.exe?Editor=4 give mPath C:\App.exe and mName Editor. A path without
					// such a companion is not added.
					string[] valuesNames = feature.GetValueNames();
					//Enumerate through all the apps.
					foreach (string app in valuesNames) 
					{
						//If we have a registry entry that points to a path.
						try
						{
							// Casting the boxed data to the enum throws for non-integer data such
							// as strings, and the catch below then skips that value.
							if((AppRegistryId)feature.GetValue(app) == AppRegistryId.Path)
							{
								//Enumerate through every values to find the external name.
								foreach (string extApp in valuesNames) 
								{
									try
									{
										//If we found the external name, build the structure, and add it to the pool.
										if ((extApp.StartsWith(app+"?")) && ((AppRegistryId)feature.GetValue(extApp) == AppRegistryId.Name))
										{
											// Substring skips the path and the '?' separator. If
											// several companion values match, the first creates
											// the entry and later ones only merge flags, since
											// Merge does not change an existing name.
											appData.mName = extApp.Substring(app.Length+1);
											appData.mPath = app;
											// Registry.CurrentUser is a static field, so this
											// reference test matches the hive passed by
											// UpdateCurrentUserList. Any other hive goes to the
											// local machine table.
											if(baseKey == Registry.CurrentUser)
												MergeToCurrentUser(appData);
											else
												MergeToLocalMachine(appData);
										}
									}
									catch
									{
										continue;
									}
								}
							}
						}
						catch
						{
							continue;
						}
					}
				}
				catch
				{
					throw new ApplicationException("A Basic Registry Key must be given (Registry.CurrentUser or Registry.LocalMachine)");
				}
				finally
				{
					// The key is closed whether enumeration finishes or throws.
					feature.Close();
				}
			}
			return;
		}
		#endregion
		#endregion
		#region Registry Save function

		#region Public Functions ...
		public void SaveToRegistryAllLists()
		{
			// Save User List...
			SaveToRegistryCurrentUserList();
			// Save Local Machine List...
			SaveToRegistryLocalMachineList();
		}
		public void SaveToRegistryCurrentUserList()
		{
			SaveToRegistryList(Registry.CurrentUser, mCurrentUserApplicationsHash);
		}
		/// <summary>
		/// Cleans and save up to date registry key with the new list of applications.
		/// </summary>
		public void SaveToRegistryLocalMachineList()
		{
			SaveToRegistryList(Registry.LocalMachine, mLocalMachineApplicationsHash);
		}
		#endregion
		#region Protected Functions ...
		/// <summary>
		/// First, the clean step removes every Path and Name value from all nine keys, so entries
		/// no longer in the table also leave the registry. Then each entry is written under the key
		/// of each flag it has set. An entry with no flags set writes nothing and so disappears
		/// from the registry.
		/// </summary>
		private void SaveToRegistryList(RegistryKey baseKey, Hashtable hash)
		{
			#region locals ...
			string tmpPath = null;
			#endregion
			// Clean the current user app key.
			this.CleanRegistryPaths(baseKey);

			#region foreach (ApplicationExclusionData application in hash.Values)
			foreach (ApplicationExclusionData application in hash.Values)
			{
				tmpPath = null;
				// Name of the companion value, e.g. C:\App.exe?Editor, in the format UpdateFeature
				// parses back.
				string extAppPath = application.mPath + "?" + application.mName;


				#region Do ExcludeAll ...
				if(application.mExcludeAll)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do CenterAtCreation ...
				if (application.Features.mCenterPopup)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\CenterDialog\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do MaximizeView ...
				if(application.Features.mMaxView)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\MaxView\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do OpenOnDisplayWhereAppStarted ...
				if(application.Features.mOpenAppOnDisplay)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\OpenApplicationOnDisplay\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do Roll Up ...
				if(application.Features.mRollUpWindow)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WindowShade\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do SaveRestore Pos ...
				if(application.Features.mSaveRestoreWndPos)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WndSaveRestorePos\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do Snape To Window Border ...
				if(application.Features.mSnapToBorder)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\SnapToWindow\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do PreventMenuSpanning ...
				if(application.Features.mPreventMnuSpanning)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventMenuSpanning\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
				#region Do PreventToolTipSpanning ...
				if(application.Features.mPreventToolTipSpanning)
				{
					tmpPath = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventToolTipSpanning\\ExcludeList";
					AddEntry(baseKey, tmpPath, application.mPath, extAppPath);
				}
				#endregion
			}
			#endregion
			return;
		}

		//Create the entries into the corresponding registry key.
		private void AddEntry(RegistryKey baseKey, string registryPath, string appPath, string appExtPath)
		{
			// CreateSubKey opens the key for writing, creating it and any missing parents first.
			// Writing the same pair again just overwrites both values.
			RegistryKey key = baseKey.CreateSubKey(registryPath);
			key.SetValue(appPath, (int)AppRegistryId.Path);
			key.SetValue(appExtPath, (int)AppRegistryId.Name);
			key.Flush();
			key.Close();
		}

		#region private void CleanRegistryPaths() ...
		//Erase all the data in the agreed sub key to have a clean slate.
		private void CleanRegistryPaths(RegistryKey baseKey)
		{

			string keyToClean;

			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\CenterDialog\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\MaxView\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\OpenApplicationOnDisplay\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WindowShade\\ExcludeList";

			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\WndSaveRestorePos\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\SnapToWindow\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventMenuSpanning\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
			keyToClean = "Software\\Matrox\\PowerDesk\\Version8\\WindowFeatures\\FeatureData\\PreventToolTipSpanning\\ExcludeList";
			this.CleanRegistryPath(baseKey, keyToClean);
		}
		//Erase all the data in the agreed sub key to have a clean slate.
		private void CleanRegistryPath(RegistryKey baseKey, string keyToClean)
		{
			// Opened writable so values can be deleted. A missing key is skipped.
			RegistryKey appKey = baseKey.OpenSubKey(keyToClean, true);
			if(appKey != null)
			{
				string[] valuesNames = appKey.GetValueNames();
				foreach (string val in valuesNames)
				{
					try
					{
						// Only values whose data is 3 or 4 are deleted; other values in the key
						// stay. Data that fails the enum cast throws InvalidCastException, and
						// that value is kept.
						if((AppRegistryId)appKey.GetValue(val) == AppRegistryId.Path ||
							(AppRegistryId)appKey.GetValue(val) == AppRegistryId.Name)
						{
							appKey.DeleteValue(val);
						}
					}
					catch (InvalidCastException)
					{
						continue;
					}
				}
				appKey.Flush();
				appKey.Close();
			}
			return;
		}
		#endregion
		#endregion
		#endregion
	}
}
