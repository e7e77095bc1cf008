/*
 * Holds the exclusion settings for one application: its name, its path, a whole-application flag
 * and a set of desktop management feature flags. Clone builds a separate copy that has its own
 * feature object. The proxy takes such a copy when it is constructed, and Reset copies those
 * values back into the live item, so edits made through the item can be undone. Empty is true only
 * when no flag is set.
 */
using System;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// Desktop management features
	/// </summary>
	public class DesktopManagementFeatures
	{
		//Application behavior for Hooks not hookable
		public bool mSnapToBorder;
		public bool mRollUpWindow;
		public bool mMaxView;
		public bool mCenterPopup;
		public bool mOpenAppOnDisplay;
		public bool mSaveRestoreWndPos;
		public bool mPreventMnuSpanning;
		public bool mPreventToolTipSpanning;
	}


	/// <summary>
	/// ApplicationExclusionData encapsulate all the data required to save application exclusions.
	/// </summary>
	public class ApplicationExclusionData:ICloneable
	{
		//Basic data that defines an application
		public string		mName;
		public string		mPath;

		//Whole application is excluded
		public bool			mExcludeAll;

		//Application behavior for Hooks not hookable
		private DesktopManagementFeatures mFeatures = new DesktopManagementFeatures();

		/// <summary>
		/// All flags start false, so a newly built item reports Empty.
		/// </summary>
		public ApplicationExclusionData(string name,string path)
		{
			mName = name;
			mPath = path;
		}

		/// <summary>
		/// Returns the item's own feature object rather than a copy, so writes through it change
		/// this item directly.
		/// </summary>
		public DesktopManagementFeatures Features
		{
			get
			{
				return mFeatures;
			}
		}

		public bool Empty
		{
			get
			{
				// Name and path are ignored. An item with only mSnapToBorder set is not Empty; an
				// item with every flag false is Empty whatever its name.
				return (!mExcludeAll && 
					!mFeatures.mCenterPopup &&
					!mFeatures.mMaxView &&
					!mFeatures.mOpenAppOnDisplay &&
					!mFeatures.mRollUpWindow &&
					!mFeatures.mSaveRestoreWndPos &&
					!mFeatures.mPreventMnuSpanning &&
					!mFeatures.mPreventToolTipSpanning &&
					!mFeatures.mSnapToBorder);
			}
		}

		#region ICloneable Members

		public object Clone()
		{
			// The new item gets its own DesktopManagementFeatures from the field initializer, so
			// copying the flags one by one keeps the clone independent. A flag added to
			// DesktopManagementFeatures must also be added here, in Empty and in Reset.
			ApplicationExclusionData item = new ApplicationExclusionData(mName,mPath);
			item.mExcludeAll = mExcludeAll;
			item.Features.mCenterPopup = this.Features.mCenterPopup;
			item.Features.mMaxView = this.Features.mMaxView;
			item.Features.mOpenAppOnDisplay = this.Features.mOpenAppOnDisplay;
			item.Features.mRollUpWindow = this.Features.mRollUpWindow;
			item.Features.mSaveRestoreWndPos = this.Features.mSaveRestoreWndPos;
			item.Features.mSnapToBorder = this.Features.mSnapToBorder;
			item.Features.mPreventMnuSpanning = this.Features.mPreventMnuSpanning;
			item.Features.mPreventToolTipSpanning = this.Features.mPreventToolTipSpanning;
			return item;
		}

		#endregion
	}


	/// <summary>
	/// Provide an access to the original value for an ApplicationData
	/// </summary>
	public class ApplicationExclusionDataProxy
	{
		//The main item
		public readonly ApplicationExclusionData mItem;
		//Backup copy of the item
		private readonly ApplicationExclusionData mBackupItem;

		public ApplicationExclusionDataProxy(ApplicationExclusionData item)
		{
			mItem = item;
			// The backup is taken once, so Reset always returns to the state the item had when the
			// proxy was built.
			mBackupItem = (ApplicationExclusionData)item.Clone();
		}

		public void Reset()
		{
			// Values are copied into the existing item instead of replacing it, because mItem is
			// readonly and other holders of the same reference must see the restored values.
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
