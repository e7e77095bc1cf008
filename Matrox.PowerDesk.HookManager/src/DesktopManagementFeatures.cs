/*
 * Holds one application's exclusion record: a name, a path, an exclude-from-all flag and one flag
 * per helper, kept in a DesktopManagementFeatures object. Clone gives a deep copy with its own
 * flag object. ApplicationExclusionDataProxy takes such a copy when it is built, so Reset can
 * later undo edits made to the live record. The nine flags are listed by hand in Empty, Clone and
 * Reset, so a new flag must be added to each of them.
 */
using System; 
using Microsoft.Win32;

namespace Matrox.PowerDesk.Hooks
{	
	/// <summary>
	/// All flags start false, which means the application is not excluded from any helper.
	/// </summary>
	public class DesktopManagementFeatures
	{
		public bool mSnapToBorder = false;
		public bool mRollUpWindow = false;
		public bool mMaxView = false;
		public bool mCenterPopup = false;
		public bool mOpenAppOnDisplay = false;
		public bool mSaveRestoreWndPos = false;
		public bool mPreventMnuSpanning = false;
		public bool mPreventToolTipSpanning = false;
	}

	///<summary>
	///Data for an application in the exclusion list
	///</summary>
	public class ApplicationExclusionData : ICloneable
	{
		///<summary>
		///Name of the app in exclusion list
		///</summary>
		public string mName = null;
		
		///<summary>
		///Path of the app in exclusion list
		///</summary>
		public string mPath = null;
		
		///<summary>
		///Flags if an application is excluded from ALL features
		///</summary>
		public bool mExcludeAll = false;
		
		///<summary>
		///Which features are excluded
		///</summary>
		private DesktopManagementFeatures mFeatures = new DesktopManagementFeatures();

		/// <summary>
		/// All flags start false; name and path are stored as given, null included.
		/// </summary>
		public ApplicationExclusionData(string name, string path)
		{
			mName = name;
			mPath = path;
		}

		public DesktopManagementFeatures Features
		{
			get { return mFeatures; }
		}

		///<summary>
		///Empty only if not Excluded for any features and not Excluded for ALL features
		///</summary>
		public bool Empty
		{
			get 
			{
				// Example: with only mSnapToBorder set, the OR is true and Empty is false; a
				// record is Empty only when all nine flags are false.
				return !(mExcludeAll==true ||
					mFeatures.mCenterPopup == true ||
					mFeatures.mMaxView == true ||
					mFeatures.mOpenAppOnDisplay == true ||
					mFeatures.mRollUpWindow == true ||
					mFeatures.mSaveRestoreWndPos == true ||
					mFeatures.mPreventMnuSpanning == true ||
					mFeatures.mPreventToolTipSpanning == true ||
					mFeatures.mSnapToBorder == true);
			}
		}

		#region ICloneable Members

		public object Clone()
		{
			// The new record gets its own Features object from its field initializer, so copying
			// each flag keeps the two records independent.
			ApplicationExclusionData res = new ApplicationExclusionData(mName, mPath);
			res.mExcludeAll = mExcludeAll;
			res.Features.mCenterPopup = Features.mCenterPopup;
			res.Features.mMaxView = Features.mMaxView;
			res.Features.mOpenAppOnDisplay = Features.mOpenAppOnDisplay;
			res.Features.mRollUpWindow = Features.mRollUpWindow;
			res.Features.mSaveRestoreWndPos = Features.mSaveRestoreWndPos;
			res.Features.mSnapToBorder = Features.mSnapToBorder;
			res.Features.mPreventMnuSpanning = Features.mPreventMnuSpanning;
			res.Features.mPreventToolTipSpanning = Features.mPreventToolTipSpanning;
			return res;
		}

		#endregion
	}

	public class ApplicationExclusionDataProxy
	{
		public readonly ApplicationExclusionData mItem = null;
		private readonly ApplicationExclusionData mBackupItem = null;

		public ApplicationExclusionDataProxy(ApplicationExclusionData item)
		{
			mItem = item;
			// The backup is taken only once, here; item must not be null, since Clone is called on
			// it.
			mBackupItem = (ApplicationExclusionData)item.Clone();
		}

		public void Reset()
		{
			// Copies every field back into the same mItem object, so holders of that reference see
			// the restored values; the backup is never changed, so Reset can be called repeatedly.
			mItem.mExcludeAll = mBackupItem.mExcludeAll;
			mItem.mName = mBackupItem.mName;
			mItem.mPath = mBackupItem.mPath;
			mItem.Features.mCenterPopup = mBackupItem.Features.mCenterPopup;
			mItem.Features.mMaxView = mBackupItem.Features.mMaxView;
			mItem.Features.mOpenAppOnDisplay = mBackupItem.Features.mOpenAppOnDisplay;
			mItem.Features.mRollUpWindow = mBackupItem.Features.mRollUpWindow;
			mItem.Features.mSaveRestoreWndPos = mBackupItem.Features.mSaveRestoreWndPos;
			mItem.Features.mSnapToBorder = mBackupItem.Features.mSnapToBorder;
			mItem.Features.mPreventMnuSpanning = mBackupItem.Features.mPreventMnuSpanning;
			mItem.Features.mPreventToolTipSpanning = mBackupItem.Features.mPreventToolTipSpanning;
		}
	}
}
