using System;
using System.Drawing;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// Manages adding/subtracting/positioning of the Bounding TV Rect and the Display TV Rect.
	/// It also provides means of querying the properties and size of the rectangles.
	[Serializable]
	#region TVAdjuster

	public class TVAdjuster : IApplicable
	{
		#region Constants

		/// <summary>
		/// Step in pixels for every move, shrink or expand; 2 when FineTunning is on.
		/// </summary>
		private const int mSmallIncrement = 2;  // in fine incrementing mode
		/// <summary>
		/// Step in pixels when FineTunning is off.
		/// </summary>
		private const int mLargeIncrement = 14; // in regular incrementing mode
		#endregion

		#region Members

		private ITVAdjust	mTVAdjust;
		private object		mSender;
		private Rectangle	mBoundingRect;
		private Rectangle	mInnerRect;
		private Rectangle	mOldInnerRect;
		private Rectangle	mNewInnerRect;
		private bool		mOldOverScan;
		private bool		mNewOverScan;
		private bool		mFineIncrement;
		/// <summary>
		/// Minimum size the display rect may shrink to; IsRectangleValid checks it against
		/// mInnerRect.
		/// </summary>
		private readonly Rectangle DefaultInnerRect		= Rectangle.FromLTRB(0,0,100,50);

		#endregion

		#region Constructor
		///	Constructor
		public TVAdjuster(object sender, IPowerDeskCompatibleMonitor monitor)
		{
			if (monitor == null)
				throw new ArgumentNullException("monitor");
			if (monitor.Type != MonitorType.TV)
				throw new ArgumentException("Specified monitor is not a TV.", "monitor");

			mSender = sender;

			// Now get the adapter that owns this monitor.
			IPowerDeskCompatibleAdapter adapter = (monitor.Output != null) ? monitor.Output.PowerDeskCompatibleAdapter : null;

			// Did we find a Context associated with the display outputs driven by the specified
			// adapter, which supports tv-out / tv-filtering?
			if ((monitor.Output != null) && TVAdjust.IsSupported(adapter))
			{
				// Without a supported adapter mTVAdjust stays null and every public operation
				// becomes a no-op returning false.
				mTVAdjust		= TVAdjustSingleton.GetInstance(adapter, monitor.Output);
				mBoundingRect	= mTVAdjust.BoundingRect;
				mInnerRect		= DefaultInnerRect;
				mOldInnerRect	= mTVAdjust.DisplayRect;
				mOldOverScan	= mTVAdjust.Overscan;
				mNewInnerRect	= mOldInnerRect;
				mNewOverScan	= mOldOverScan;
			}
		}
		#endregion

		#region FineTunning
		///	Indicate wether or not Fine Tunning mechanism is active.
		public bool FineTunning
		{
			get
			{
				return mFineIncrement;
			}
			set
			{
				mFineIncrement = value;
			}
		}
		#endregion

		#region OverScan
		///	Indicate wether or not OverScan attribut is active.
		public bool OverScan
		{
			get
			{
				// Reports the pending value, not what the hardware reports.
				return TVAdjustable && mNewOverScan;
			}
			set
			{
				if (TVAdjustable && mTVAdjust.IsAdjustable(TVAdjustAttribute.Overscan))
				{
					mNewOverScan = value;
					ApplyChanges();
				}
			}
		}
		#endregion

		#region Incrementing Properties
		///	Indicate which incrementing mode should be use 
		private int Increment
		{
			get
			{
				return (FineTunning ? mSmallIncrement : mLargeIncrement);
			}
		}
		#endregion

		#region IsDirty
		///	Indicate if the state of the TV Adjust is dirty and needs to be applied.
		public bool Dirty
		{
			get
			{
				// While overscan is pending the rect is ignored, so only an overscan change counts
				// as dirty.
				if (mNewOverScan)
					return (mOldOverScan != mNewOverScan);

				// Check the agregate attributes.
				return (mOldOverScan != mNewOverScan) || (!mOldInnerRect.Equals(mNewInnerRect));
			}
		}
		#endregion

		#region Adjust (Status)
		///	Indicate status of TV Adjust.
		public bool Adjust
		{
			get
			{
				return (TVAdjustable && (mTVAdjust.Active));
			}
			set
			{
				if (TVAdjustable)
				{
					mTVAdjust.Active = value;
					Applier.PromptAndApply(mSender, this);
				}
			}
		}
		#endregion

		#region TVAdjustable
		public bool TVAdjustable
		{
			get
			{
				return (mTVAdjust != null);
			}
		}
		#endregion

		#region CanMove
		///	Indicate if the Display Rect can be moved as specified by item
		public bool CanMove(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Rectangle newdefinition = mNewInnerRect;
				// Tried on a copy so the real rect is unchanged when the move would be invalid.
				Move(ref newdefinition, item);
				return IsRectangleValid(newdefinition);
			}
			return false;
		}
		#endregion

		#region Move
		///	Move Display Rect by scrolling it up,down,left or right as specified by item.
		public void Move(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Move(ref mNewInnerRect, item);
				ApplyChanges();
			}
		}

		private void Move(ref Rectangle rectToMove, TVAdjustCommand item)
		{
			int x = Increment;
			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Left || item == TVAdjustCommand.DownLeft)
				rectToMove.X-=x;

			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Up || item == TVAdjustCommand.UpRight)
				rectToMove.Y-=x;
			
			if (item == TVAdjustCommand.UpRight || item == TVAdjustCommand.Right || item == TVAdjustCommand.DownRight)
				rectToMove.X+=x;
			
			if (item == TVAdjustCommand.DownLeft || item == TVAdjustCommand.Down || item == TVAdjustCommand.DownRight)
				rectToMove.Y+=x;

			//	Center the Display Rect inside the Bounding Rect
			if (item == TVAdjustCommand.Center)
			{
				// Uses the current width and height, so centering never resizes; e.g. bound
				// 720x480, rect 680x440 gives X=20, Y=20.
				rectToMove.X = (mBoundingRect.Width-mNewInnerRect.Width)/2;
				rectToMove.Y = (mBoundingRect.Height-mNewInnerRect.Height)/2;
			}

		}
		#endregion

		#region CanShrink
		///	Indicate if the Display Rect can be Shrunk as specified by item
		public bool CanShrink(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Rectangle newdefinition = mNewInnerRect;
				Shrink(ref newdefinition, item);
				return IsRectangleValid(newdefinition);
			}
			return false;
		}
		#endregion

		#region Shrink
		///	Apply a Shrink on Display Rect as specified by item
		public void Shrink(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Shrink(ref mNewInnerRect, item);
				ApplyChanges();
			}
		}

		private void Shrink(ref Rectangle rectToAdjust, TVAdjustCommand item)
		{
			int x = Increment;

			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Left || item == TVAdjustCommand.DownLeft)
				rectToAdjust.X+=x;

			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Up || item == TVAdjustCommand.UpRight)
				rectToAdjust.Y+=x;
			
			// Diagonals and Left/Right shrink width; only Up and Down leave it alone. Center also
			// changes both sizes here.
			if (item != TVAdjustCommand.Up && item != TVAdjustCommand.Down)
				rectToAdjust.Width-=x;

			// Height shrinks for every command except Left and Right.
			if (item != TVAdjustCommand.Left && item != TVAdjustCommand.Right)
				rectToAdjust.Height-=x;
		}
		#endregion

		#region CanExpand
		///	Indicate if the Display Rect can be Enlarged as specified by item
		public bool CanExpand(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Rectangle newdefinition = mNewInnerRect;
				Expand(ref newdefinition, item);
				return IsRectangleValid(newdefinition);
			}
			return false;
		}
		#endregion

		#region Expand
		///	Apply an Enlarging on Display Rect as specified by item
		public void Expand(TVAdjustCommand item)
		{
			if (TVAdjustable)
			{
				Expand(ref mNewInnerRect, item);
				ApplyChanges();
			}
		}

		private void Expand(ref Rectangle rectToEnlarge, TVAdjustCommand item)
		{
			int x = Increment;

			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Left || item == TVAdjustCommand.DownLeft)
				rectToEnlarge.X-=x;

			if (item == TVAdjustCommand.UpLeft || item == TVAdjustCommand.Up || item == TVAdjustCommand.UpRight)
				rectToEnlarge.Y-=x;
			
			if (item != TVAdjustCommand.Up && item != TVAdjustCommand.Down)
				rectToEnlarge.Width+=x;

			if (item != TVAdjustCommand.Left && item != TVAdjustCommand.Right)
				rectToEnlarge.Height+=x;
		}
		#endregion

		#region ApplyChanges
		///	Apply the change only if no hardware errors made it impossible to do so.
		///	And doesn't remember change as default.
		public bool ApplyChanges()
		{
			return ApplyChanges(false);
		}

		///	Apply the change only if no hardware errors made it impossible to do so 
		///	and remember this change as the last Good/default values.
		public bool ApplyChanges(bool bOverrideDefault)
		{
			bool result = false;

			if (TVAdjustable)
			{
				// Try to set our new rectangle.
				if (mNewOverScan)
				{
					// Overscan replaces the display rect; the pending rect is not sent while it is
					// on.
					mTVAdjust.Overscan = mNewOverScan;
				}
				else
				{
					// When OverScan is on, it is not mandatory to turned it off.
					mTVAdjust.Overscan = false;
					mTVAdjust.DisplayRect = mNewInnerRect;
				}

				// The values are read back afterwards because the hardware may adjust or refuse
				// them.
				result = Applier.Apply(mSender, this);

				// Now persist the attribut as they are stored in the ITVAdjust interface. 
				if (mNewOverScan)
					mNewOverScan = mTVAdjust.Overscan;
				else
					mNewInnerRect = mTVAdjust.DisplayRect;

				// Only a successful apply with bOverrideDefault becomes the state ResetChanges
				// returns to.
				if (result && bOverrideDefault)
				{
					if (mNewOverScan)
					{
						mOldOverScan   = mNewOverScan;
					}
					else
					{
						// When OverScan is on, it is not mandatory to turned it off.
						mOldOverScan  = false;
						mOldInnerRect = mNewInnerRect;
					}
				}
			}
			return result;
		}
		#endregion

		#region ResetChanges
		/// Apply to the Monitor the last saved Display rect and overscan attribut saved within 
		/// the settings. If an error occurred during applying, the returned value would be false.
		public bool ResetChanges()
		{
			bool result = false;

			if (TVAdjustable)
			{
				if (mOldOverScan)
				{
					mTVAdjust.Overscan = mOldOverScan;
				}
				else
				{
					mTVAdjust.Overscan = false;
					mTVAdjust.DisplayRect = mOldInnerRect;
				}
				result = Applier.Apply(mSender, this);

				// Now persist the attribut as they are stored in the ITVAdjust interface. 
				if (mOldOverScan)
					mNewOverScan = mTVAdjust.Overscan;
				else
					mNewInnerRect = mTVAdjust.DisplayRect;

				if (result)
				{
					if (mOldOverScan)
					{
						mNewOverScan = mOldOverScan;
					}
					else
					{
						// When OverScan is on, it is not mandatory to turned it off.
						mNewOverScan  = false;
						mNewInnerRect = mOldInnerRect;
					}
				}
			}
			return result;
		}
		#endregion

		#region TVAdjustChanged
		///	Event Handler for TVAdjustChanged event.
		public event FeatureChangeHandler TVAdjustChanged
		{
			add
			{
				// Throws if the TV cannot be adjusted, because mTVAdjust is then null.
				mTVAdjust.TVAdjustChanged+=value;
			}
			remove
			{
				mTVAdjust.TVAdjustChanged-=value;
			}
		}
		#endregion

		#region IsRectangleValid
		/// Test for a given Display Rect if its size fit the maximum amount of space allowed within
		/// the Bound Rect (given by the driver).
		private bool IsRectangleValid(Rectangle rectToApply)
		{
            // First rule: the rect must lie wholly inside the driver's bounding rect.
            Rectangle changeRect = Rectangle.Intersect(rectToApply, mBoundingRect);
			// Check if calculated rectangle fit
			if ((changeRect.Width<rectToApply.Width) || (changeRect.Height<rectToApply.Height))
				return false;
			else
			{
                // Second rule: placed at the origin, the rect must be at least as large as
                // mInnerRect, e.g. 98x60 fails against 100x50.
                Rectangle newInnerRect = Rectangle.FromLTRB(0, 0, rectToApply.Width, rectToApply.Height);
                changeRect = Rectangle.Intersect(newInnerRect, mInnerRect);
				if ((changeRect.Width<mInnerRect.Width) || (changeRect.Height<mInnerRect.Height))
					return false;
			}
			return true;
		}
		#endregion

		#region IApplicable Members

		IStateApplier IApplicable.StateApplier
		{
			get
			{
				return mTVAdjust.StateApplier;
			}
		}

		IAttributesApplier[] IApplicable.AttributesAppliers
		{
			get
			{
				return mTVAdjust.AttributesAppliers;
			}
		}

		void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
		{
			mTVAdjust.OnCompletion(sender, stateApplied, attributesApplied);
		}

		#endregion
	}
	#endregion
}
