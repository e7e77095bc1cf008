/*
 * Hotkey item that switches the feature display between a desktop usage mode and its paired mode
 * on an adapter that has both a CRT and a TV attached. A static table maps each of three mode
 * pairs to its partner. IsSwapFeatureDisplaySupported asks whether any such adapter supports both
 * modes of some pair. IsSwapFeatureDisplayCanCurrentlyBeUsed asks whether the current mode has a
 * supported partner while no monitor or TV adjustment is running. Activate runs when the hotkey
 * fires: it checks the display under the cursor, then switches that output's adapter to the
 * partner mode, or shows a message box when it cannot.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Summary description for HotkeySwapFeatureDisplay.
	/// </summary>
	internal class HotkeySwapFeatureDisplay : MarshalByRefObject, Matrox.PowerDesk.Hotkeys.IHotkeysItem
	{
        /// <summary>
        /// Maps a desktop usage mode to its swap partner and is only read after the static
        /// constructor fills it. A mode that is not in the table gives null on lookup, which every
        /// caller treats as nothing to swap.
        /// </summary>
        private static Hashtable mSetups;

		/// <summary>
		/// True while a message box from Activate is open; Activate returns at once while it is
		/// set, and each branch that sets it clears it after the box closes.
		/// </summary>
		private bool mUserPrompted = false;

		static HotkeySwapFeatureDisplay()
		{
			// Each pair is entered in both directions so one lookup works from either side, e.g.
			// SingleFeatureOnSecond gives SingleFeatureOnThird and SingleFeatureOnThird gives
			// SingleFeatureOnSecond.
			mSetups = new Hashtable();
			mSetups[DesktopUsageMode.SingleFeatureOnSecond] = DesktopUsageMode.SingleFeatureOnThird;
			mSetups[DesktopUsageMode.SingleFeatureOnThird] = DesktopUsageMode.SingleFeatureOnSecond;

			mSetups[DesktopUsageMode.Merge2FeatureOnThird] = DesktopUsageMode.Merge2FeatureOnFourth;
			mSetups[DesktopUsageMode.Merge2FeatureOnFourth] = DesktopUsageMode.Merge2FeatureOnThird;

			mSetups[DesktopUsageMode.MultiDisplayFeatureOnThird] = DesktopUsageMode.MultiDisplayFeatureOnFourth;
			mSetups[DesktopUsageMode.MultiDisplayFeatureOnFourth] = DesktopUsageMode.MultiDisplayFeatureOnThird;
		}

		#region internals
		/// <summary>
		/// True when at least one adapter with both a CRT and a TV attached supports both modes of
		/// one of the three pairs. It ignores the current mode, and every adapter is visited even
		/// after a match.
		/// </summary>
		internal bool IsSwapFeatureDisplaySupported
		{
			get
			{
				bool bResult = false;
				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if ((adapter.IsMonitorTypeAttached(MonitorType.CRT) && adapter.IsMonitorTypeAttached(MonitorType.TV))
                        )
					{
						DesktopUsageModeConverter converter = new DesktopUsageModeConverter(adapter,true);

						if ((converter.IsDesktopUsageModeSupported(DesktopUsageMode.SingleFeatureOnSecond) &&
							converter.IsDesktopUsageModeSupported(DesktopUsageMode.SingleFeatureOnThird)) 
							 || (converter.IsDesktopUsageModeSupported(DesktopUsageMode.Merge2FeatureOnThird) &&
							converter.IsDesktopUsageModeSupported(DesktopUsageMode.Merge2FeatureOnFourth))
							 || (converter.IsDesktopUsageModeSupported(DesktopUsageMode.MultiDisplayFeatureOnThird) &&
							converter.IsDesktopUsageModeSupported(DesktopUsageMode.MultiDisplayFeatureOnFourth)) )
						{
							bResult = true;
						}
					}
				}
				return bResult;
			}
		}

		/// <summary>
		/// Stricter than IsSwapFeatureDisplaySupported: it is false while any monitor or TV
		/// adjustment is active. Otherwise it needs an adapter with a CRT and a TV whose current
		/// mode has a partner in mSetups that the adapter supports, and it stops at the first such
		/// adapter.
		/// </summary>
		internal bool IsSwapFeatureDisplayCanCurrentlyBeUsed
		{
			get
			{
				if (IsMonitorAdjustmentCurrentlyActive)
				{
					return false;
				}

			    	bool bResult = false;
                    foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
                    {
                        if ((adapter.IsMonitorTypeAttached(MonitorType.CRT) && adapter.IsMonitorTypeAttached(MonitorType.TV))
                            )
                        {
                            DesktopUsageModeConverter converter = new DesktopUsageModeConverter(adapter,true);
                            // A current mode outside the six table entries gives null, and that
                            // adapter is skipped.
                            object oppositeDesktopUsageModeAsObject = mSetups[converter.CurrentDesktopUsageMode];
                            if (oppositeDesktopUsageModeAsObject != null)
                            {								                  
                                DesktopUsageMode oppositeDesktopUsageMode = (DesktopUsageMode)oppositeDesktopUsageModeAsObject;

                                if (converter.IsDesktopUsageModeSupported(oppositeDesktopUsageMode))
                                {
                                    bResult = true;
                                    break;
                                }
                            }
                        }
                    }

				return bResult;
			}
		}
		#endregion

		/// <summary>
		/// Reports whether a TV test-screen adjustment or a monitor adjustment utility is running
		/// on any output. Outputs without a compatible monitor are skipped. A TV is checked only if
		/// its adapter supports TV adjustment, and other monitors only if they are attached to the
		/// desktop and adjustable. Any exception is logged and the answer falls back to false, so a
		/// failing query does not stop the swap.
		/// </summary>
		internal bool IsMonitorAdjustmentCurrentlyActive
		{
			get
			{
				try
				{
					// Loop through all attached monitors and determine if the "application" has not exitted.
					foreach(IOutput output in Output.All)
					{
						IPowerDeskCompatibleMonitor pdCompatibleMonitor = output.PowerDeskCompatibleMonitor;
						if (pdCompatibleMonitor == null)
						{
							continue;
						}

						switch (pdCompatibleMonitor.Type)
						{
							case MonitorType.TV:
								IPowerDeskCompatibleAdapter pdCompatibleAdapter = output.PowerDeskCompatibleAdapter;
								if ((pdCompatibleAdapter == null) || (!TVAdjust.IsSupported(pdCompatibleAdapter)))
								{
									continue;
								}

								// Must pass "this" as the context.
								TVAdjuster tvAdust = new TVAdjuster(this, pdCompatibleMonitor);
								if ((tvAdust == null) || (!tvAdust.Adjust))
								{
									continue;
								}

								// return true, TV test screen adjustment is currently performed
								return true;

							default:

								if ( output.AttachedToDesktop && pdCompatibleMonitor.Adjustable )
								{
									MonitorAdjuster monitorAdjust = new MonitorAdjuster(this, AttachedOutput.FromOutput(output));
									if ( (monitorAdjust != null) && (monitorAdjust.Adjusting))
									{
										// return true, the monitor adjust utility was detected
										return true;
									}
								}
								break;
						}
					} // for
				} // try
				catch(Exception ex)
				{
					Log.WriteException(ex);
				}

				// return false by default.
				return false;

			}
		}

		#region IHotkeysItem Members

		/// <summary>
		/// Name and description are looked up in the assembly's string resources.
		/// </summary>
		string Matrox.PowerDesk.Hotkeys.IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.MultiDisplaySettings.SwapFeatureDisplay.Name");
			}
		}
		string Matrox.PowerDesk.Hotkeys.IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.MultiDisplaySettings.SwapFeatureDisplay.Description");
			}
		}

		/// <summary>
		/// Fixed key that Hotkeys puts into the settings name under which this item's hotkey is
		/// stored; changing it loses the saved assignment.
		/// </summary>
		string Matrox.PowerDesk.Hotkeys.IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "SwapFeatureDisplay";
			}
		}

		/// <summary>
		/// No sub-items; an empty array is returned, never null.
		/// </summary>
		Matrox.PowerDesk.Hotkeys.IHotkeysItem[] Matrox.PowerDesk.Hotkeys.IHotkeysItem.SubItems
		{
			get
			{
				return new Matrox.PowerDesk.Hotkeys.IHotkeysItem[] {};
			}
		}

		/// <summary>
		/// Reflects hardware capability only, so the item can be offered even when the current mode
		/// has no partner; Activate checks the current state.
		/// </summary>
		bool Matrox.PowerDesk.Hotkeys.IHotkeysItem.Supported
		{
			get
			{
				return this.IsSwapFeatureDisplaySupported;
			}
		}

		/// <summary>
		/// Runs when the hotkey is pressed. It checks that the display under the mouse cursor is
		/// compatible and that a swap is possible right now, then sets the adapter of the output
		/// under the cursor to the mode paired with its current one.
		/// </summary>
		void Matrox.PowerDesk.Hotkeys.IHotkeysItem.Activate()
		{
			try
			{
				if (mUserPrompted)
				{
					// do not try to reenter if the user is already prompted.
					return;
				}

				IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);

				if (!PowerDeskCompatibleDisplay.IsCompatible(display))
				{
					mUserPrompted = true;
					string msg = StaticManagers.StringManager.GetString("Message.Text.SwapFeatureDisplay.SourceInvalid");
					string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(msg,caption,display.WorkArea,MessageBoxExButtons.OK,MessageBoxIcon.Exclamation);
					mUserPrompted = false;
					return;
				}

				// The adapter switched below is the one driving the output under the cursor.
				IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
				if (!this.IsSwapFeatureDisplayCanCurrentlyBeUsed)
				{
					mUserPrompted = true;
					string msg = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string caption = StaticManagers.StringManager.GetString("HotkeysPlugin.MultiDisplaySettings.Caption");
					MessageBoxEx.ShowInBounds(msg,caption,output.WorkArea,MessageBoxExButtons.OK,MessageBoxIcon.Exclamation);
					mUserPrompted = false;
					return;
				}


				DesktopUsageModeConverter converter = new DesktopUsageModeConverter(output.PowerDeskCompatibleAdapter,true);
                // Same lookup as in IsSwapFeatureDisplayCanCurrentlyBeUsed, now on this adapter; a
                // mode without a partner leaves the display unchanged and shows no message.
                object oppositeDesktopUsageModeAsObject = mSetups[converter.CurrentDesktopUsageMode];

                if(oppositeDesktopUsageModeAsObject != null)
                {
		    		DesktopUsageMode oppositeDesktopUsageMode = (DesktopUsageMode)oppositeDesktopUsageModeAsObject;

                    if (converter.IsDesktopUsageModeSupported(oppositeDesktopUsageMode))
                    {
                        // This assignment performs the swap, e.g. a current Merge2FeatureOnThird
                        // becomes Merge2FeatureOnFourth.
                        converter.CurrentDesktopUsageMode = oppositeDesktopUsageMode;
			        }
			        else 
			        {
				        mUserPrompted = true;
					    string msg = StaticManagers.StringManager.GetString("Message.Text.SwapFeatureDisplay.SourceInvalid");
				        string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
				        MessageBoxEx.ShowInBounds(msg,caption,output.WorkArea,MessageBoxExButtons.OK,MessageBoxIcon.Exclamation);
				        mUserPrompted = false;
			        }
                }
			}
			catch(DriverStateInvalidException de)
			{
				// Driver state errors are only logged, with no message box.
				Log.WriteException(de);
			}
			catch(Exception ce)
			{
				// Any other failure is logged and shown with the exception message as the detail
				// text.
				Log.WriteException(ce);
				mUserPrompted = true;
				string msg = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
				MessageBoxEx.ShowWithDetails(msg,ce.Message,caption,MessageBoxExButtons.OK,MessageBoxIcon.Error);
				mUserPrompted = false;
			}
		}
		#endregion
	}
}
