/*
 * Translates between the adapter's desktop modes and the usage modes offered to callers, and adds
 * a Clone usage mode that lives in a separate clone dual head object rather than in any desktop
 * mode. The constructor takes a snapshot of the adapter settings and, when cloning is supported,
 * gets the clone object from CloneDualHeadSingleton. The CurrentDesktopUsageMode getter and setter
 * both read and change that snapshot and clone object. Setting a usage mode edits the snapshot and
 * toggles the clone flag. It then either prompts and applies both objects at once, or leaves them
 * for the caller to apply through GetObjectsToApply.
 */
using System;
using System.Collections;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// This helper class can be used to switch the desktop usage mode of a PowerDeskCompatibleAdapter, using the Clone Dual Head
	/// feature (when available) to use the secondary MGA head to display a clone of the primary display. This object does not
	/// apply settings by itself unless asked to, it contains all the necessary logic to apply the adapter settings and advanced functions but
	/// it does not know who must apply the settings, your UI classes should prompt the user and apply the objects returned by GetObjectsToApply.
	/// </summary>
	public class DesktopUsageModeConverter
	{
		/// <summary>
		/// Settings snapshot taken in the constructor; the setter edits it in place, and the Clone
		/// case may replace it with a fresh snapshot from the adapter.
		/// </summary>
		private IPowerDeskCompatibleAdapterSettings mAdapterSettings;
		private IPowerDeskCompatibleAdapter mAdapter;
		/// <summary>
		/// Assigned only when mCloneSupported is true and otherwise stays null, so every use of it
		/// below is guarded by that flag.
		/// </summary>
		private ICloneDualHead mCloneDH;
		/// <summary>
		/// Cached once at construction; SupportedDesktopUsageMode queries Clone.IsSupported again
		/// instead of reading this flag.
		/// </summary>
		private bool mCloneSupported;
		/// <summary>
		/// When true, each set of CurrentDesktopUsageMode ends by prompting and applying; the
		/// constructor always overwrites this default with its argument.
		/// </summary>
		private bool mApplyAfterSettingMode = true;

		/// <summary>
		/// Constructor of DesktopUsageModeConverter, the DesktopUsageMode is initialized to the current adapter's desktop usage mode
		/// </summary>
		/// <param name="adapter">The adapter the DesktopUsageModeConverter must manage</param>
		/// <param name="applyAfterSettingMode">If you do not need to apply the adapter and advanced function settings 
		///  right after having set the CurrentDesktopUsageMode property, set this parameter to false</param>
		public DesktopUsageModeConverter(IPowerDeskCompatibleAdapter adapter, bool applyAfterSettingMode) 
		{
			mAdapter = adapter;
			mApplyAfterSettingMode = applyAfterSettingMode;

			// Clone support is checked first because GetInstance is only called for an adapter
			// that supports cloning.
			mCloneSupported = Clone.IsSupported(mAdapter);
			if (mCloneSupported)
			{
				mCloneDH = CloneDualHeadSingleton.GetInstance(mAdapter);
			}

			// Changes made through CurrentDesktopUsageMode go to this snapshot, not straight to
			// the adapter, until it is applied.
			mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
		}

		/// <summary>
		/// Return the adapter the converter is managing
		/// </summary>
		public IPowerDeskCompatibleAdapter Adapter
		{
			get 
			{
				return mAdapter;
			}
		}

		/// <summary>
		/// True if the desktop usage mode is supported.
		/// </summary>
		public bool IsDesktopUsageModeSupported(DesktopUsageMode desktopUsageMode)
		{
			// Recomputes the whole supported list on every call, including the clone support
			// check, and copies it into a list so Contains can be used.
			ArrayList supportedModes = new ArrayList(SupportedDesktopUsageMode);
			return supportedModes.Contains(desktopUsageMode);
		}

		/// <summary>
		/// Return a list of supported desktop usage mode
		/// </summary>
		public DesktopUsageMode[] SupportedDesktopUsageMode
		{
			get 
			{
				// Get the current desktop modes available
				DesktopMode[] desktopModesArray = mAdapterSettings.SupportedDesktopModes;

				// Convert 
				ArrayList usageModes = new ArrayList();

				// we want unic values
				bool multiDisplayFlag = false;
				bool multiDisplayFeatureOnThirdFlag = false;
				bool multiDisplayFeatureOnFourthFlag = false;
				bool singleFeatureOnSecondFlag = false;
				bool singleFeatureOnThirdFlag = false;
				bool singleNoFeatureFlag = false;
				bool merge2Flag = false;
				bool merge2FeatureOnThirdFlag = false; 
				bool merge2FeatureOnFourthFlag = false; 
				bool merge3Flag = false;
				bool merge4x1Flag = false;
				bool merge2x2Flag = false;

				// Each reported desktop mode maps to the usage mode of the same name. The matching
				// flag keeps a repeated desktop mode from adding a second entry, so first-seen
				// order is kept, and desktop modes not listed in the switch are skipped.
				foreach (DesktopMode desktopMode in desktopModesArray) 
				{
					switch (desktopMode)
					{
						case DesktopMode.SingleNoFeature:
							if (!singleNoFeatureFlag)
							{
								usageModes.Add(DesktopUsageMode.SingleNoFeature);
								singleNoFeatureFlag = true;
							}
							break;

						case DesktopMode.SingleFeatureOnSecond:
							if (!singleFeatureOnSecondFlag)
							{
								usageModes.Add(DesktopUsageMode.SingleFeatureOnSecond);
								singleFeatureOnSecondFlag = true;
							}
							break;

						case DesktopMode.SingleFeatureOnThird:
							if (!singleFeatureOnThirdFlag)
							{
								usageModes.Add(DesktopUsageMode.SingleFeatureOnThird);
								singleFeatureOnThirdFlag = true;
							}
							break;

						case DesktopMode.MultiDisplay:
							if (!multiDisplayFlag)
							{
								usageModes.Add(DesktopUsageMode.MultiDisplay);
								multiDisplayFlag = true;
							}
							break;

						case DesktopMode.MultiDisplayFeatureOnThird:
							if (!multiDisplayFeatureOnThirdFlag)
							{
								usageModes.Add(DesktopUsageMode.MultiDisplayFeatureOnThird);
								multiDisplayFeatureOnThirdFlag = true;
							}
							break;

						case DesktopMode.MultiDisplayFeatureOnFourth:
							if (!multiDisplayFeatureOnFourthFlag)
							{
								usageModes.Add(DesktopUsageMode.MultiDisplayFeatureOnFourth);
								multiDisplayFeatureOnFourthFlag = true;
							}
							break;

						case DesktopMode.Merge2:
							if (!merge2Flag)
							{
								usageModes.Add(DesktopUsageMode.Merge2);
								merge2Flag = true;
							}
							break;

						case DesktopMode.Merge2FeatureOnThird:
							if (!merge2FeatureOnThirdFlag)
							{
								usageModes.Add(DesktopUsageMode.Merge2FeatureOnThird);
								merge2FeatureOnThirdFlag = true;
							}
							break;

						case DesktopMode.Merge2FeatureOnFourth:
							if (!merge2FeatureOnFourthFlag)
							{
								usageModes.Add(DesktopUsageMode.Merge2FeatureOnFourth);
								merge2FeatureOnFourthFlag = true;
							}
							break;
						
						case DesktopMode.Merge3:
							if (!merge3Flag)
							{
								usageModes.Add(DesktopUsageMode.Merge3);
								merge3Flag = true;
							}
							break;

						case DesktopMode.Merge4x1:
							if (!merge4x1Flag)
							{
								usageModes.Add(DesktopUsageMode.Merge4x1);
								merge4x1Flag = true;
							}
							break;
							
						case DesktopMode.Merge2x2:
							if (!merge2x2Flag)
							{
								usageModes.Add(DesktopUsageMode.Merge2x2);
								merge2x2Flag = true;
							}
							break;
					}
				}

				// CLONE DUAL HEAD 
				// Append the Clone Dual Head mode to the list
				if (Matrox.PowerDesk.Features.Clone.IsSupported(mAdapter))
				{
					// Clone is appended last because the settings never report it as a desktop
					// mode. For example, reported modes MultiDisplay, Merge2, MultiDisplay give
					// MultiDisplay, Merge2, Clone when cloning is supported.
					usageModes.Add(DesktopUsageMode.Clone);
				}

				// Converts to a typed DesktopUsageMode array; no reported modes and no clone
				// support give an empty array.
				return (DesktopUsageMode[])usageModes.ToArray(typeof(DesktopUsageMode));		
			}
		}

		/// <summary>
		/// Maps the snapshot's desktop mode to a usage mode, with an active clone overriding it.
		/// Setting it rewrites the snapshot's desktop mode and the clone state, then applies them
		/// if the converter was built to do so.
		/// </summary>
		public DesktopUsageMode CurrentDesktopUsageMode
		{
			get
			{
				DesktopUsageMode newDsktopUsageMode;

				// get desktop usage mode currently supported
				switch (mAdapterSettings.DesktopMode)
				{
					case DesktopMode.SingleFeatureOnSecond: newDsktopUsageMode = DesktopUsageMode.SingleFeatureOnSecond;
						break;
					
					case DesktopMode.SingleFeatureOnThird: newDsktopUsageMode = DesktopUsageMode.SingleFeatureOnThird;
						break;
					
					case DesktopMode.SingleNoFeature: newDsktopUsageMode = DesktopUsageMode.SingleNoFeature;
						break;
					
					case DesktopMode.MultiDisplay: newDsktopUsageMode = DesktopUsageMode.MultiDisplay; 
						break;
					
					case DesktopMode.MultiDisplayFeatureOnThird: newDsktopUsageMode = DesktopUsageMode.MultiDisplayFeatureOnThird; 
						break;
				
					case DesktopMode.MultiDisplayFeatureOnFourth: newDsktopUsageMode = DesktopUsageMode.MultiDisplayFeatureOnFourth; 
						break;

					case DesktopMode.Merge2: newDsktopUsageMode = DesktopUsageMode.Merge2;
						break;

					case DesktopMode.Merge2FeatureOnThird: newDsktopUsageMode = DesktopUsageMode.Merge2FeatureOnThird;
						break;
					
					case DesktopMode.Merge2FeatureOnFourth: newDsktopUsageMode = DesktopUsageMode.Merge2FeatureOnFourth;
						break;

					case DesktopMode.Merge3: newDsktopUsageMode = DesktopUsageMode.Merge3;
						break;

					case DesktopMode.Merge4x1: newDsktopUsageMode = DesktopUsageMode.Merge4x1;
						break;

					case DesktopMode.Merge2x2: newDsktopUsageMode = DesktopUsageMode.Merge2x2;
						break;
				
					// Any desktop mode not matched above reads as SingleFeatureOnSecond, the same
					// desktop mode that the setter's Clone case writes.
					default:
						newDsktopUsageMode = DesktopUsageMode.SingleFeatureOnSecond;
						break;
				}

				// While cloning is active the getter returns Clone, even though the snapshot still
				// holds SingleFeatureOnSecond or another desktop mode.
				if (mCloneSupported && mCloneDH.Active)
					newDsktopUsageMode = DesktopUsageMode.Clone;

				// Return the value		
				return newDsktopUsageMode;
			}

			set
			{
				bool updateCloneDHObject = false;
				bool initialCloneValue = false;
				if (mCloneSupported)
				{
					initialCloneValue = mCloneDH.Active;
				}

				// Read before any change. Because the getter reports Clone whenever the clone is
				// active, the comparisons below see Clone rather than the underlying desktop mode.
				DesktopUsageMode initialValue = CurrentDesktopUsageMode;

				// A value matching no case changes nothing here, and only the apply step below
				// still runs.
				switch (value)
				{
					case DesktopUsageMode.Clone:
						// Cloning is turned on only if it is supported and currently off, so a
						// repeated Clone request leaves the clone object untouched.
						updateCloneDHObject = (mCloneSupported && !initialCloneValue);
						// Clone is paired with SingleFeatureOnSecond, so any other previous mode
						// switches the snapshot to it. From Clone or SingleFeatureOnSecond the
						// snapshot is reloaded from the adapter instead, which discards unapplied
						// edits to it.
						if ((initialValue != DesktopUsageMode.Clone) &&(initialValue != DesktopUsageMode.SingleFeatureOnSecond))
						{
							mAdapterSettings.DesktopMode = DesktopMode.SingleFeatureOnSecond;
						}
						else
						{
							mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
						}

						break;

					case DesktopUsageMode.SingleFeatureOnSecond: 
					{
						// Every non-Clone case turns the clone off if it was on. Here, coming from
						// Clone or SingleFeatureOnSecond leaves the desktop mode untouched, so
						// going from Clone to SingleFeatureOnSecond only flips the clone flag.
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						switch (initialValue)
						{
							case DesktopUsageMode.SingleFeatureOnSecond: 
								{
									break;
								}
							case DesktopUsageMode.Clone:
								{
									break;
								}
							default:
								{
									mAdapterSettings.DesktopMode = DesktopMode.SingleFeatureOnSecond;
									break;
								}
						}
						break;
					}
					
					case DesktopUsageMode.SingleNoFeature: 
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						// The desktop mode is written only when it differs from the previous usage
						// mode. Coming from Clone always differs, so the mode is rewritten even if
						// the underlying desktop mode already matched.
						if (initialValue != DesktopUsageMode.SingleNoFeature)
						{
							mAdapterSettings.DesktopMode = DesktopMode.SingleNoFeature; 
						}
						break;
					}

					case DesktopUsageMode.SingleFeatureOnThird:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.SingleFeatureOnThird)
						{
							mAdapterSettings.DesktopMode = DesktopMode.SingleFeatureOnThird; 
						}
						break;
					}

					case DesktopUsageMode.Merge2:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge2)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge2;
						}
						break;
					}

					case DesktopUsageMode.Merge2FeatureOnThird:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge2FeatureOnThird)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge2FeatureOnThird;
						}
						break;
					}

					case DesktopUsageMode.Merge2FeatureOnFourth:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge2FeatureOnFourth)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge2FeatureOnFourth;
						}
						break;
					}

					case DesktopUsageMode.Merge3:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge3)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge3;
						}
						break;
					}
					
					case DesktopUsageMode.Merge4x1:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge4x1)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge4x1;
						}
						break;
					}

					case DesktopUsageMode.Merge2x2:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.Merge2x2)
						{
							mAdapterSettings.DesktopMode = DesktopMode.Merge2x2;
						}
						break;
					}			

					case DesktopUsageMode.MultiDisplay:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.MultiDisplay)
						{
							mAdapterSettings.DesktopMode = DesktopMode.MultiDisplay; 
						}
						break;
					}

					case DesktopUsageMode.MultiDisplayFeatureOnThird:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.MultiDisplayFeatureOnThird)
						{
							mAdapterSettings.DesktopMode = DesktopMode.MultiDisplayFeatureOnThird; 
						}
						break;
					}
				
					case DesktopUsageMode.MultiDisplayFeatureOnFourth:
					{
						updateCloneDHObject = (mCloneSupported && initialCloneValue);
						if (initialValue != DesktopUsageMode.MultiDisplayFeatureOnFourth)
						{
							mAdapterSettings.DesktopMode = DesktopMode.MultiDisplayFeatureOnFourth; 
						}
						break;
					}
				}


				// Activate or desactivate the Clone if available
				if (mCloneSupported)
				{
					if (updateCloneDHObject)
					{
						// Flipping the initial value is correct because updateCloneDHObject is
						// true only when the requested state differs from it: Clone with the clone
						// off, or any other mode with the clone on.
						mCloneDH.Active = !initialCloneValue;
					}
				}

				// Apply the modified values
				if (mApplyAfterSettingMode)
				{
					// With clone support, the clone object and the settings are passed together in
					// one call, clone object first; without it, only the settings are applied.
					if (mCloneSupported)
					{
						Applier.PromptAndApply(this, new IApplicable[] {mCloneDH,mAdapterSettings});
					}
					else
					{
						Applier.PromptAndApply(this, mAdapterSettings);
					}
				}
			}
		}

		/// <summary>
		/// When the converter was created with applyAfterSettingMode set to true, it is not needed to call
		/// GetObjectsToApply
		/// </summary>
		public IApplicable[] GetObjectsToApply()
		{
			// Returns the same objects the setter modified, in the same order the setter applies
			// them, so a caller that passed applyAfterSettingMode as false can apply them itself.
			if (mCloneSupported) 
			{
				IApplicable cloneDH = mCloneDH;
				IApplicable adapterSettings = mAdapterSettings;

				return new IApplicable[] { cloneDH, adapterSettings } ;
			}

			IApplicable adapterSetting = mAdapterSettings;
			return new IApplicable[] { adapterSetting };
		}


	}
}
