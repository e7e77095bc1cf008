/*
 * Implements a hotkey item that moves the feature display by switching an adapter from its current
 * desktop usage mode to that mode's partner. A static table pairs each handled mode with its
 * partner in both directions. Supported reports whether any adapter with both a TV and an HDTV
 * attached supports both modes of some pair. Activate checks, in order, that the display under the
 * cursor is compatible, that no monitor or TV adjustment is running and that a partner mode is
 * available. It then applies the partner mode on the adapter under the cursor. mUserPrompted is
 * set around every message box, so a second activation during a prompt returns at once.
 */
using System;
using System.Text;
using SolleNix;
using System.Windows.Forms;

namespace Matrox.PowerDesk.Hotkeys
{
    /// <summary>
    /// Provides the implementation for swap feature display hotkey.
    /// </summary>
    internal class HotkeySwapFeatureDisplay : MarshalByRefObject, IHotkeysItem
    {
        // Contains all the supported setup between Univeral Device Driver and SD/HD DeskPro supported resolutions.
        private static System.Collections.Hashtable mSetups;
        // Flag to indicate if we are executing the hotkey and if user was already prompted.
        private bool mUserPrompted;

        /// <summary>
        /// Each key maps to its partner and the partner maps back, so looking up the current mode
        /// gives the swap target and a second swap returns to the start. For example,
        /// Merge2FeatureOnThird yields Merge2FeatureOnFourth and the reverse. Modes not in the
        /// table look up as null, which means no swap.
        /// </summary>
        static HotkeySwapFeatureDisplay()
        {
            mSetups = new System.Collections.Hashtable();
            //SD First or SD Third
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnSecond] = Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnThird;
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnThird] = Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnSecond;
            //HD Third or HD Fourth
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnThird] = Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnFourth;
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnFourth] = Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnThird;
            //Mixed Mode Third or Fourth
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnThird] = Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnFourth;
            mSetups[Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnFourth] = Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnThird;
        }

        /// <summary>
        /// Retrieves the supported state of the swap features setup.
        /// </summary>
        internal bool IsSwapFeatureDisplaySupported
        {
            get
            {
                bool isSupported = false;

                // The loop does not stop at a match; the result is true if any qualifying adapter
                // passes. Adapters lacking either a TV or an HDTV are not considered, and with no
                // adapters the result is false.
                foreach (Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All)
                {
                    Matrox.PowerDesk.Devices.DesktopUsageModeConverter converter;

                    // Determine which SD/HD mode is valid for the system.
                    if (adapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.TV) &&
                        adapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.HDTV))
                    {
                        converter = new Matrox.PowerDesk.Devices.DesktopUsageModeConverter(adapter, true);

                        // Both modes of a pair must be supported, so the swap can go in either
                        // direction.
                        if ((converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnSecond) &&
                            converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.SingleFeatureOnThird)) ||
                            (converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnThird) &&
                            converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.Merge2FeatureOnFourth)) ||
                            (converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnThird) &&
                            converter.IsDesktopUsageModeSupported(Matrox.PowerDesk.Devices.DesktopUsageMode.MultiDisplayFeatureOnFourth))
                           )
                        {
                            isSupported = true;
                        }
                    }
                }

                return isSupported;
            }
        }

        internal bool IsSwapFeatureDisplayCanCurrentlyBeUsed
        {
            get
            {
                // A running monitor or TV adjustment makes the hotkey unavailable before any
                // adapter is looked at.
                if(IsMonitorAdjustmentCurrentlyActive)
                {
                    return false;
                }

                bool currentlyCanBeUsed = false;

                foreach (Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All)
                {
                    Matrox.PowerDesk.Devices.DesktopUsageModeConverter converter;

                    // Determine which SD/HD mode is valid for the system.
                    if (adapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.TV) &&
                        adapter.IsMonitorTypeAttached(Matrox.PowerDesk.Devices.MonitorType.HDTV))
                    {
                        converter = new Matrox.PowerDesk.Devices.DesktopUsageModeConverter(adapter, true);


                        System.Object enumResult;
                        // Looks up the partner of this adapter's current mode. The first adapter
                        // whose partner mode is supported decides the result.
                        enumResult = mSetups[converter.CurrentDesktopUsageMode];
                        // If it find a match with our setup, and it's supported, set flag to true.
                        if (enumResult != null)
                        {
                            //Cast the result to a known DesktopUsageMode
                            Matrox.PowerDesk.Devices.DesktopUsageMode desktopUsageMode = (Matrox.PowerDesk.Devices.DesktopUsageMode)enumResult;
                            if (converter.IsDesktopUsageModeSupported(desktopUsageMode))
                            {
                                currentlyCanBeUsed = true;
                                break;
                            }
                        }
                    }
                }

                return currentlyCanBeUsed;
            }
        }

        internal bool IsMonitorAdjustmentCurrentlyActive
        {
            get
            {
                try
                {
                    // Returns true as soon as one output shows an adjustment in progress. An
                    // exception during the scan is logged and the property then returns false, so
                    // a failure here does not block the hotkey.
                    foreach (Matrox.PowerDesk.Devices.IOutput output in Matrox.PowerDesk.Devices.Output.All)
                    {
                        Matrox.PowerDesk.Devices.IPowerDeskCompatibleMonitor monitor = output.PowerDeskCompatibleMonitor;
                        if (monitor != null)
                        {
                            switch (monitor.Type)
                            {
                                // TV outputs are checked through TVAdjuster, and only on adapters
                                // where TVAdjust.IsSupported holds.
                                case Matrox.PowerDesk.Devices.MonitorType.TV:
                                    Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter = output.PowerDeskCompatibleAdapter;
                                    if ((adapter != null) && (Matrox.PowerDesk.Features.TVAdjust.IsSupported(adapter)))
                                    {
                                        Matrox.PowerDesk.Features.TVAdjuster adjuster = new Matrox.PowerDesk.Features.TVAdjuster(this, monitor);
                                        if ((adjuster != null) && adjuster.Adjust)
                                        {
                                            return true;
                                        }
                                    }
                                    break;
                                // Other monitor types count only when the output is attached to
                                // the desktop and the monitor is adjustable.
                                default:
                                    if (output.AttachedToDesktop && monitor.Adjustable)
                                    {
                                        Matrox.PowerDesk.Features.MonitorAdjuster adjuster = new Matrox.PowerDesk.Features.MonitorAdjuster(this, Matrox.PowerDesk.Devices.AttachedOutput.FromOutput(output));
                                        if ((adjuster != null) && adjuster.Adjusting)
                                        {
                                            return true;
                                        }
                                    }
                                    break;
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }

                return false;
            }
        }

        #region IHotkeysItem Members

        string Matrox.PowerDesk.Hotkeys.IHotkeysItem.Name
        {
            get { return StaticManagers.StringManager.GetString("HotkeysItem.MultiDisplaySettings.SwapFeatureDisplay.Name"); }
        }

        /// <summary>
        /// Retrieves the description of this hotkey.
        /// </summary>
        string Matrox.PowerDesk.Hotkeys.IHotkeysItem.Description
        {
            get { return StaticManagers.StringManager.GetString("HotkeysItem.MultiDisplaySettings.SwapFeatureDisplay.Description"); }
        }

        /// <summary>
        /// Retrieves a unique descriptor that should get added to the shortcut key registry. 
        /// </summary>
        string Matrox.PowerDesk.Hotkeys.IHotkeysItem.ItemDescriptor
        {
            get { return "SwapFeatureDisplay"; }
        }

        /// <summary>
        /// Retrieves an array containing sub-items
        /// </summary>
        Matrox.PowerDesk.Hotkeys.IHotkeysItem[] Matrox.PowerDesk.Hotkeys.IHotkeysItem.SubItems
        {
            // A new empty array on each call, since this item has no sub-items.
            get { return new IHotkeysItem[0]; }
        }

        /// <summary>
        /// Retrieves the support state of the item. If this item is not supported it will not get executed.
        /// </summary>
        bool Matrox.PowerDesk.Hotkeys.IHotkeysItem.Supported
        {
            get { return IsSwapFeatureDisplaySupported; }
        }

        void Matrox.PowerDesk.Hotkeys.IHotkeysItem.Activate()
        {
            try
            {
                //Anti re-entrant + mUserPrompted concurrency test
                if (mUserPrompted)
                {
                    // A message box from an earlier activation is still open, so this call does
                    // nothing.
                    return;
                }

                //First make sure that the place we want to go is compatible.
                Matrox.PowerDesk.Devices.IAttachedDisplay currentDisplay = Matrox.PowerDesk.Devices.AttachedDisplay.FromPoint(System.Windows.Forms.Cursor.Position);
                // The display under the mouse pointer is tested here, and the pointer position
                // also picks the output used below.
                if (!Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible(currentDisplay))
                {
                    // The flag stays true while the modal box is shown and is cleared once it
                    // closes.
                    mUserPrompted = true;
                    System.String msg = StaticManagers.StringManager.GetString("Message.Text.SwapFeatureDisplay.SourceInvalid");
                    System.String caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                    SolleNix.MessageBoxEx.ShowInBounds(msg, caption, currentDisplay.WorkArea, 
                        SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    mUserPrompted = false;
                    return;
                }

                // The output under the pointer supplies both the message box bounds and the
                // adapter whose mode is switched.
                Matrox.PowerDesk.Devices.IAttachedOutput featureOutput = Matrox.PowerDesk.Devices.AttachedOutput.FromPoint(System.Windows.Forms.Cursor.Position);

                // Check if the swap feature display is supported
                if (!this.IsSwapFeatureDisplayCanCurrentlyBeUsed)
                {
                    mUserPrompted = true;
                    System.String msg = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                    System.String caption = StaticManagers.StringManager.GetString("HotkeysPlugin.MultiDisplaySettings.Caption");
                    SolleNix.MessageBoxEx.ShowInBounds(msg, caption, featureOutput.WorkArea, 
                        SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    mUserPrompted = false;
                    return;
                }

                // The earlier check passes if any adapter qualifies, so the pointer's own adapter
                // is looked up again here. If its current mode has no partner, Activate returns
                // without changing anything or showing a message.
                Matrox.PowerDesk.Devices.DesktopUsageModeConverter converter = new Matrox.PowerDesk.Devices.DesktopUsageModeConverter(featureOutput.PowerDeskCompatibleAdapter, true);

                object enumResult;
                enumResult = mSetups[converter.CurrentDesktopUsageMode];
                // If it finds a match with our setup, and it's supported, switch to it.
                if (enumResult != null)
                {
                    //Cast the result to a known DesktopUsageMode
                    Matrox.PowerDesk.Devices.DesktopUsageMode desktopUsageMode = (Matrox.PowerDesk.Devices.DesktopUsageMode)enumResult;
                    // Check against the source if the source is valid.
                    if (converter.IsDesktopUsageModeSupported(desktopUsageMode))
                    {
                        // Assigns the partner mode on this adapter's converter; for example,
                        // SingleFeatureOnSecond becomes SingleFeatureOnThird.
                        converter.CurrentDesktopUsageMode = desktopUsageMode;
                    }
                    else
                    {
                        mUserPrompted = true;
                        System.String msg = StaticManagers.StringManager.GetString("Message.Text.SwapFeatureDisplay.SourceInvalid");
                        System.String caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                        SolleNix.MessageBoxEx.ShowInBounds(msg, caption, featureOutput.WorkArea, 
                            SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                        mUserPrompted = false;
                    }
                }
            }
            catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
            {
                // An invalid driver state is only logged, with no message to the user.
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported in a message box with the exception
                // text as details. It is guarded by mUserPrompted like the other prompts.
                Log.WriteException(ex);
                mUserPrompted = true;
                System.String msg = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
                System.String caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                SolleNix.MessageBoxEx.ShowWithDetails(msg, ex.Message, caption, 
                    SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Stop);
                mUserPrompted = false;
            }
        }
        #endregion
    }

}
