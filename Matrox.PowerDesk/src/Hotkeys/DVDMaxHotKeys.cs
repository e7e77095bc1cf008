/*
 * Hotkey plug-in for the DVDMax dual-head feature; DVDMaxHotKeys exposes a DVDMaxToggleStream item
 * to the hotkeys manager. Each item's Activate first looks for a DVDMax feature on the adapter
 * whose output is under the mouse cursor, falling back to the one adapter that supports DVDMax. It
 * then changes that feature and applies the change. DVDMaxToggleState flips the feature's Active
 * flag and applies with a prompt, while DVDMaxToggleStream requests a stream toggle and applies
 * without one. Problems are logged and shown in message boxes, and a per-item flag ignores new
 * activations while such a box is open.
 */
using System;
using System.Text;

using Matrox.PowerDesk.Features;
using System.Windows.Forms;
using Matrox.PowerDesk.Escapes;

using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
    public class DVDMaxHotKeys : MarshalByRefObject, IHotkeysPlugIn
    {
        IHotkeysManager mManager = null;
        IHotkeysItem[] mHotkeysItems = null;

        public DVDMaxHotKeys()
        {
            // The plug-in offers a single item; the array is built once and kept for the plug-in's
            // lifetime.
            mHotkeysItems = new IHotkeysItem[1] { new DVDMaxToggleStream() };
        }
        #region IHotkeysPlugIn Members

        /// <summary>
        /// Start keeps the manager reference and Stop clears it; both always report success.
        /// </summary>
        bool IHotkeysPlugIn.Start(IHotkeysManager manager)
        {
            mManager = manager;

            return true;
        }

        bool IHotkeysPlugIn.Stop()
        {
            mManager = null;

            return true;
        }

        IHotkeysItem[] IHotkeysPlugIn.Items
        {
            get
            {
                // Array.Clone makes a shallow copy, so a caller can replace entries in the
                // returned array without changing the plug-in's list; the item objects themselves
                // are shared.
                return (IHotkeysItem[])mHotkeysItems.Clone();
            }
        }

        string IHotkeysPlugIn.Caption
        {
            get
            {
                return (StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption"));
            }
        }

        string IHotkeysPlugIn.Descriptor
        {
            get
            {
                // A fixed descriptor string, returned as is, unlike the caption, which is looked
                // up through the string manager.
                return ("HotkeyItem.Matrox.PowerDesk.DVDMax.DVDMax.");
            }
        }

        #endregion
    }

    class DVDMaxToggleState : MarshalByRefObject, IHotkeysItem
    {
        /// <summary>
        /// Set to true just before each message box is shown and back to false after it closes. An
        /// Activate call arriving while a box is open therefore returns at once instead of stacking
        /// a second box.
        /// </summary>
        private bool mUserPrompted = false;

        public string Name
        {
            get
            {
                return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Name"));
            }
        }

        public string Description
        {
            get
            {
                return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Description"));
            }
        }

        public string ItemDescriptor
        {
            get
            {
                return ("ToggleState");
            }
        }

        public IHotkeysItem[] SubItems
        {
            get
            {
                return (new IHotkeysItem[0]);
            }
        }

        bool IHotkeysItem.Supported
        {
            get
            {
                bool bRet = false;

                // The item counts as supported if at least one adapter with the Generic UI style
                // supports DVDMax; the loop stops at the first such adapter.
                foreach (IPowerDeskCompatibleAdapter pdca in PowerDeskCompatibleAdapter.All)
                {
                    if ((pdca.UIStyle == UIStyle.Generic) && (DVDMax.IsSupported(pdca)))
                    {
                        bRet = true;
                        break;
                    }
                }

                return (bRet);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: return while a message is showing, check that DVDMax is
        /// supported at all, check the display under the cursor, try the cursor's adapter, then
        /// fall back to a single supporting adapter. Any exception in these steps is logged and
        /// leaves feature null, which ends in the same warning as finding no adapter.
        /// </summary>
        public void Activate()
        {
            IDVDMaxDualHead feature = null;
            IAttachedOutput srcOutput = null;

            try
            {
                if (mUserPrompted)
                {
                    return;
                }

                if (!DVDMax.IsSupported())
                {
                    mUserPrompted = true;
                    string message = (string)StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                    string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                    MessageBoxEx.Show(message, caption, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                // The display under the cursor is also used to place the warning within its work
                // area.
                IAttachedDisplay cursorDisplay = AttachedDisplay.FromPoint(Cursor.Position);
                if (!PowerDeskCompatibleDisplay.IsCompatible(cursorDisplay))
                {
                    mUserPrompted = true;
                    string message = (string)StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
                    string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                    MessageBoxEx.ShowInBounds(message, caption, cursorDisplay.WorkArea, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                srcOutput = AttachedOutput.FromPoint(Cursor.Position);
                // The cursor's own output becomes the only source. If that combination is not
                // valid for its adapter, feature stays null and the fallback search runs.
                if (DVDMax.IsSourceCombinationValid(srcOutput.PowerDeskCompatibleAdapter, new IAttachedOutput[] { srcOutput }))
                {
                    feature = DVDMaxDualHeadSingleton.GetInstance(srcOutput.PowerDeskCompatibleAdapter);
                }

                if (feature == null)
                {
                    IPowerDeskCompatibleAdapter pdcaDVDAvailable = null;
                    // An adapter is chosen only when exactly one supports DVDMax. Example: if
                    // adapters A and C support it and B does not, A is kept and B is skipped. C
                    // then clears the choice and ends the loop, so no fallback feature is created.
                    foreach (IPowerDeskCompatibleAdapter pdca in PowerDeskCompatibleAdapter.All)
                    {
                        if (DVDMax.IsSupported(pdca))
                        {
                            if (pdcaDVDAvailable == null)
                            {
                                // Use this one, as a last resort fallback
                                pdcaDVDAvailable = pdca;
                            }
                            else
                            {
                                // Ambiguous - we're not supposed to use the "last hope" pdca; reset it and
                                // this will ensure we cannot use is as a decisive fallback even if it was picked up earlier
                                pdcaDVDAvailable = null;
                                break;
                            }
                        }
                    }

                    // If DVD is supported only on the "last hope" pdca, use this one
                    if (pdcaDVDAvailable != null)
                    {
                        feature = DVDMaxDualHeadSingleton.GetInstance(pdcaDVDAvailable);
                    }
                }
            }
            catch (Exception e)
            {
                // Shouldn't happen
                Log.WriteException(e);
            }

            // Reached when no adapter qualified or an earlier step threw.
            if (feature == null)
            {
                // No luck!
                mUserPrompted = true;
                string message = (string)StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
                string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                MessageBoxEx.Show(message, caption, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                mUserPrompted = false;
                return;
            }

            try
            {
                // The Active flag is flipped first, then PromptAndApply applies the feature. If
                // the instance does not implement IApplicable, the cast throws and the general
                // catch below handles it.
                feature.Active = !feature.Active;
                Applier.PromptAndApply((IApplicable)feature);
            }
            catch (DriverStateInvalidException ex)
            {
                // A DriverStateInvalidException is only logged, with no message box; any other
                // exception is logged and shown with its message as details.
                Log.WriteException(ex);
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                mUserPrompted = true;
                string message = (string)StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
                string caption = (string)StaticManagers.StringManager.GetString("Message.Caption.Error");
                MessageBoxEx.ShowWithDetails(message, caption, e.Message, MessageBoxExButtons.Ok, MessageBoxIcon.Error);
                mUserPrompted = false;
            }
        }
    }

    class DVDMaxToggleStream : MarshalByRefObject, IHotkeysItem
    {
        /// <summary>
        /// Same re-entry guard as in DVDMaxToggleState.
        /// </summary>
        private bool mUserPrompted = false;

        public string Name
        {
            get
            {
                return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Name"));
            }
        }

        public string Description
        {
            get
            {
                return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Description"));
            }
        }

        public string ItemDescriptor
        {
            get
            {
                return ("ToggleStream");
            }
        }

        public IHotkeysItem[] SubItems
        {
            get
            {
                return (new IHotkeysItem[0]);
            }
        }

        bool IHotkeysItem.Supported
        {
            get
            {
                bool bRet = false;

                // Same support test as DVDMaxToggleState: any Generic-style adapter that supports
                // DVDMax.
                foreach (IPowerDeskCompatibleAdapter pdca in PowerDeskCompatibleAdapter.All)
                {
                    if ((pdca.UIStyle == UIStyle.Generic) && (DVDMax.IsSupported(pdca)))
                    {
                        bRet = true;
                        break;
                    }
                }

                return (bRet);
            }
        }

        /// <summary>
        /// Finds the feature exactly as DVDMaxToggleState.Activate does; only the final step
        /// differs, asking for a stream toggle instead of changing the Active flag.
        /// </summary>
        public void Activate()
        {
            IDVDMaxDualHead feature = null;
            IAttachedOutput srcOutput = null;

            try
            {
                if (mUserPrompted)
                {
                    return;
                }

                if (!DVDMax.IsSupported())
                {
                    mUserPrompted = true;
                    string message = (string)StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                    string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                    MessageBoxEx.Show(message, caption, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                IAttachedDisplay cursorDisplay = AttachedDisplay.FromPoint(Cursor.Position);
                if (!PowerDeskCompatibleDisplay.IsCompatible(cursorDisplay))
                {
                    mUserPrompted = true;
                    string message = (string)StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
                    string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                    MessageBoxEx.ShowInBounds(message, caption, cursorDisplay.WorkArea, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                srcOutput = AttachedOutput.FromPoint(Cursor.Position);
                if (DVDMax.IsSourceCombinationValid(srcOutput.PowerDeskCompatibleAdapter, new IAttachedOutput[] { srcOutput }))
                {
                    feature = DVDMaxDualHeadSingleton.GetInstance(srcOutput.PowerDeskCompatibleAdapter);
                }

                if (feature == null)
                {
                    IPowerDeskCompatibleAdapter pdcaDVDAvailable = null;
                    // Picks a fallback adapter only when exactly one adapter supports DVDMax; a
                    // second match clears the pick and stops the search.
                    foreach (IPowerDeskCompatibleAdapter pdca in PowerDeskCompatibleAdapter.All)
                    {
                        if (DVDMax.IsSupported(pdca))
                        {
                            if (pdcaDVDAvailable == null)
                            {
                                // Use this one, as a last resort fallback
                                pdcaDVDAvailable = pdca;
                            }
                            else
                            {
                                // Ambiguous - we're not supposed to used the "last hope" pdca; reset it and
                                // this will ensure we cannot use is as a decisive fallback even if it was picked up earlier
                                pdcaDVDAvailable = null;
                                break;
                            }
                        }
                    }

                    // If DVD is supported only on the "last hope" pdca, use this one
                    if (pdcaDVDAvailable != null)
                    {
                        feature = DVDMaxDualHeadSingleton.GetInstance(pdcaDVDAvailable);
                    }
                }
            }
            catch (Exception e)
            {
                // Shouldn't happen
                Log.WriteException(e);
            }

            if (feature == null)
            {
                // No luck!
                mUserPrompted = true;
                string message = (string)StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
                string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                MessageBoxEx.Show(message, caption, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                mUserPrompted = false;
                return;
            }

            try
            {
                // ToggleStream is set on the destination attributes and applied with
                // Applier.Apply, without the prompt that PromptAndApply shows.
                feature.DestinationAttributes.ToggleStream = true;
                bool bToggleStreamed = Applier.Apply((IApplicable)feature);
              
                // A false result from Apply with no exception gets the feature-support warning,
                // not the error box used for exceptions.
                if (!bToggleStreamed)
                {
                    mUserPrompted = true;
                    string message = (string)StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                    string caption = (string)StaticManagers.StringManager.GetString("HotkeysPlugin.DVDMax.Caption");
                    MessageBoxEx.Show(message, caption, MessageBoxExButtons.Ok, MessageBoxIcon.Warning);
                    mUserPrompted = false;
                }
                
            }
            catch (DriverStateInvalidException ex)
            {
                // As in DVDMaxToggleState, a DriverStateInvalidException is logged silently, while
                // other exceptions also raise an error box with details.
                Log.WriteException(ex);
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                mUserPrompted = true;
                string message = (string)StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
                string caption = (string)StaticManagers.StringManager.GetString("Message.Caption.Error");
                MessageBoxEx.ShowWithDetails(message, caption, e.Message, MessageBoxExButtons.Ok, MessageBoxIcon.Error);
                mUserPrompted = false;
            }
        }
    }
}
