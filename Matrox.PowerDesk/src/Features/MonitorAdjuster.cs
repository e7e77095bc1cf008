using System;
using System.Collections;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// This object is not responsible to fire events when a monitor adjustment change occur.
	/// It is the object responsibility to validate if a monitor adjustment is allowed.
	/// </summary>
	[Serializable]
	public class MonitorAdjuster
	{
		/// <summary>
		/// Stays null when MonitorAdjust.IsSupported is false for the adapter, and every member
		/// below dereferences it, so callers must only build this class for supported outputs.
		/// </summary>
		private IMonitorAdjust mMonitorAdjust;
		private IAttachedOutput mAttachedOutput;
		private object mSender;
		/// <summary>
		/// Maps the direction the user asked for to the command sent to the device. It is filled
		/// only by InitImageCommandRemapping, which runs when Adjusting is set. Before that a
		/// lookup returns null, and unboxing null into ImageCommand throws, so Adjusting must be
		/// set before any Move, Shrink, Expand or Can call.
		/// </summary>
		private Hashtable mImageCommandRemapping = new Hashtable();

		public MonitorAdjuster(object sender, IAttachedOutput attachedOutput)
		{
			if (attachedOutput == null)
				throw new ArgumentNullException("attachedOutput"); 

			mAttachedOutput = attachedOutput;
			mSender = sender;

			IPowerDeskCompatibleAdapter powerDeskAdapter = attachedOutput.PowerDeskCompatibleAdapter;

			// The adapter is read before the support test, so the supported check decides whether
			// mMonitorAdjust is ever assigned.
			if (MonitorAdjust.IsSupported(powerDeskAdapter) && (attachedOutput != null))
				mMonitorAdjust = MonitorAdjustSingleton.GetInstance(powerDeskAdapter, attachedOutput);
		}

		/// <summary>
		/// Rebuilds the direction table from the display's current pivot orientation. Remapping is
		/// done here, not by the device, so the arrow a user presses matches what they see on a
		/// rotated screen.
		/// </summary>
		private void InitImageCommandRemapping()
		{
			// init the arrow keys in the default way
			mImageCommandRemapping.Clear();

			IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mAttachedOutput.PowerDeskCompatibleDisplay);

			// Falls back to no rotation when the display cannot report its orientation, which
			// gives the identity mapping.
			PivotOrientation orientation = PivotOrientation.Pivot_0;

			if (displaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
				orientation = displaySettings.PivotOrientation;

			// no remapping for NOOP command
			mImageCommandRemapping[ImageCommand.NOOP] = ImageCommand.NOOP;

			switch (orientation)
			{
				case PivotOrientation.Pivot_0:
				// Any orientation not listed below is treated like Pivot_0, so every command still
				// has an entry.
				default:
					mImageCommandRemapping[ImageCommand.MoveUp] = ImageCommand.MoveUp;
					mImageCommandRemapping[ImageCommand.MoveRight] = ImageCommand.MoveRight;
					mImageCommandRemapping[ImageCommand.MoveDown] = ImageCommand.MoveDown;
					mImageCommandRemapping[ImageCommand.MoveLeft] = ImageCommand.MoveLeft;
					mImageCommandRemapping[ImageCommand.ExpandHorizontal] = ImageCommand.ExpandHorizontal;
					mImageCommandRemapping[ImageCommand.ExpandVertical] = ImageCommand.ExpandVertical; 
					mImageCommandRemapping[ImageCommand.ShrinkHorizontal] = ImageCommand.ShrinkHorizontal;
					mImageCommandRemapping[ImageCommand.ShrinkVertical] = ImageCommand.ShrinkVertical;
					break;

				// On a quarter turn the screen axes swap. For example, MoveUp is sent as
				// MoveRight, and a horizontal expand becomes a vertical one.
				case PivotOrientation.Pivot_90:
					mImageCommandRemapping[ImageCommand.MoveUp] = ImageCommand.MoveRight;
					mImageCommandRemapping[ImageCommand.MoveRight] = ImageCommand.MoveDown;
					mImageCommandRemapping[ImageCommand.MoveDown] = ImageCommand.MoveLeft;
					mImageCommandRemapping[ImageCommand.MoveLeft] = ImageCommand.MoveUp;
					mImageCommandRemapping[ImageCommand.ExpandHorizontal] = ImageCommand.ExpandVertical;
					mImageCommandRemapping[ImageCommand.ExpandVertical] = ImageCommand.ExpandHorizontal;
					mImageCommandRemapping[ImageCommand.ShrinkHorizontal] = ImageCommand.ShrinkVertical;
					mImageCommandRemapping[ImageCommand.ShrinkVertical] = ImageCommand.ShrinkHorizontal;
					break;

				case PivotOrientation.Pivot_180:
					mImageCommandRemapping[ImageCommand.MoveUp] = ImageCommand.MoveDown;
					mImageCommandRemapping[ImageCommand.MoveRight] = ImageCommand.MoveLeft;
					mImageCommandRemapping[ImageCommand.MoveDown] = ImageCommand.MoveUp;
					mImageCommandRemapping[ImageCommand.MoveLeft] = ImageCommand.MoveRight;
					mImageCommandRemapping[ImageCommand.ExpandHorizontal] = ImageCommand.ExpandHorizontal;
					mImageCommandRemapping[ImageCommand.ExpandVertical] = ImageCommand.ExpandVertical;
					mImageCommandRemapping[ImageCommand.ShrinkHorizontal] = ImageCommand.ShrinkHorizontal;
					mImageCommandRemapping[ImageCommand.ShrinkVertical] = ImageCommand.ShrinkVertical;
					break;

				// Runs the other way from Pivot_90. For example, MoveUp is sent as MoveLeft and
				// MoveLeft as MoveDown, and the resize axes still swap.
				case PivotOrientation.Pivot_270:
					mImageCommandRemapping[ImageCommand.MoveUp] = ImageCommand.MoveLeft;
					mImageCommandRemapping[ImageCommand.MoveRight] = ImageCommand.MoveUp;
					mImageCommandRemapping[ImageCommand.MoveDown] = ImageCommand.MoveRight;
					mImageCommandRemapping[ImageCommand.MoveLeft] = ImageCommand.MoveDown;
					mImageCommandRemapping[ImageCommand.ExpandHorizontal] = ImageCommand.ExpandVertical;
					mImageCommandRemapping[ImageCommand.ExpandVertical] = ImageCommand.ExpandHorizontal;
					mImageCommandRemapping[ImageCommand.ShrinkHorizontal] = ImageCommand.ShrinkVertical;
					mImageCommandRemapping[ImageCommand.ShrinkVertical] = ImageCommand.ShrinkHorizontal;
					break;
			}
		}

		public bool Adjusting 
		{
			get 
			{
				return mMonitorAdjust.Active;
			}

			set
			{
				// Rebuilt on every toggle, so an orientation change since the last session is
				// picked up before the device becomes active.
				InitImageCommandRemapping();

				mMonitorAdjust.Active = value;
				// The result of Apply is ignored here, unlike in RefreshRate, so a failed
				// activation is not reported to the caller.
				Applier.Apply(mSender, mMonitorAdjust);
			}
		}

		/// <summary>
		/// Indicates if customizations are used for skipping modes or anti flicker
		/// </summary>
		public bool UseCustomizations
		{
			get
			{
				return mMonitorAdjust.CustomizationsInUse;
			}

			set
			{
				// Throws before touching any state, so a refused change leaves the device as it
				// was.
				if (!mMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.CustomizationsInUse))
					throw new InvalidOperationException("CustomizationsInUse not adjustable");

				mMonitorAdjust.CustomizationsInUse = value;
				Applier.Apply(mSender, mMonitorAdjust);
			}
		}

		// the device's refresh rate.
		public int RefreshRate 
		{
			get 
			{
				return mMonitorAdjust.RefreshRate;
			}

			set
			{
				if (!mMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.Refresh))
				{
					throw new InvalidOperationException("Refresh not adjustable");
				}

				// The new rate is stored on mMonitorAdjust before Apply. If Apply fails, the
				// exception is thrown but the stored value is not reset.
				mMonitorAdjust.RefreshRate = value;

				if (!Applier.Apply(mSender, mMonitorAdjust))
				{
					throw new ApplicationException("Refresh rate application failed");
				}
			}
		}

		/// <summary>
		/// Indicate if the current display mode is customized.
		/// </summary>
		public bool CurrentModeCustomized 
		{
			get 
			{
				return mMonitorAdjust.CurrentModeCustomized;
			}
		}

		/// <summary>
		/// True if the mode is outside the Windows' pruning.
		/// </summary>
		/// <remarks>The pruning is the subset of modes detected by Windows that will be accessible thru the Windows API.</remarks>
		public bool OutsideWindowsPruning
		{
			get 
			{
				return mMonitorAdjust.OutsideWindowsPruning;
			}
		}

		/// <summary>
		/// Indicates if the image can be moved left.
		/// </summary>
		public bool CanMoveLeft
		{
			get 
			{
				// Reading any Can property writes ImageCommand on the shared adjust object as a
				// side effect. That leaves the last tested command pending, so the next Apply
				// sends whatever command was set last.
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveLeft];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be moved right.
		/// </summary>
		public bool CanMoveRight
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveRight];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be moved up.
		/// </summary>
		public bool CanMoveUp
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveUp];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be moved down.
		/// </summary>
		public bool CanMoveDown
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveDown];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be shrunk horizontally.
		/// </summary>
		public bool CanShrinkHorizontal
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ShrinkHorizontal];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be expanded horizontally.
		/// </summary>
		public bool CanExpandHorizontal
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ExpandHorizontal];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be shrunk vertically.
		/// </summary>
		public bool CanShrinkVertical
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ShrinkVertical];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Indicates if the image can be expanded vertically.
		/// </summary>
		public bool CanExpandVertical
		{
			get 
			{
				mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ExpandVertical];
				return Applier.Test(mMonitorAdjust, true);
			}
		}

		/// <summary>
		/// Save the current mode's customization.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool SaveCurrentModeCustomization()
		{
			// All customization methods write the same CustomizationCommand field. Each call
			// overwrites the previous command before applying it.
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.Save;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Delete the current mode's customization.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool DeleteCurrentModeCustomization()
		{
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.Delete;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Restore the current mode's customization.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool RestoreCurrentModeCustomization()
		{
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.Restore;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Reset the current mode's customization.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool ResetCurrentModeCustomization()
		{
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.Reset;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Save the current mode's state (useful while doing a test).
		/// </summary>
		/// <returns>True if successful</returns>
		public bool SaveCurrentAdjustmentState()
		{
			// Used with RestoreCurrentAdjustmentState around a trial adjustment: take a snapshot,
			// try a change, then restore the snapshot if the user rejects it.
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.SaveSnapshot;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Restore the current mode's state (useful while doing a test).
		/// </summary>
		/// <returns>True if successful</returns>
		public bool RestoreCurrentAdjustmentState()
		{
			mMonitorAdjust.CustomizationCommand = CustomizationCommand.RestoreSnapshot;
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Move the image to the left.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool MoveLeft()
		{
			// The requested direction goes through the pivot table first, so on a screen rotated
			// 90 degrees this sends MoveUp.
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveLeft];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Move the image to the right.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool MoveRight()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveRight];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Move the image up.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool MoveUp()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveUp];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Move the image down.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool MoveDown()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.MoveDown];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Shrink the image horizontally.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool ShrinkHorizontal()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ShrinkHorizontal];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Expand the image horizontally.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool ExpandHorizontal()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ExpandHorizontal];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Shrink the image vertically.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool ShrinkVertical()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ShrinkVertical];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Expand the image vertically.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool ExpandVertical()
		{
			mMonitorAdjust.ImageCommand = (ImageCommand)mImageCommandRemapping[ImageCommand.ExpandVertical];
			return Applier.Apply(mSender, mMonitorAdjust);
		}

		/// <summary>
		/// Called when a monitor adjustment change occur (Position , Refresh Rate, AcceptedModes)
		/// The event is not call when a mode change occur.
		/// </summary>
		public event Matrox.PowerDesk.Features.FeatureChangeHandler AdjustmentChanged
		{
			// Handlers attach straight to the underlying adjust object, obtained from
			// MonitorAdjustSingleton. They stay attached to that object, not to this wrapper,
			// until they are removed.
			add{mMonitorAdjust.MonitorAdjustChanged += value;}
			remove{mMonitorAdjust.MonitorAdjustChanged -= value;}
		}

	}
}
