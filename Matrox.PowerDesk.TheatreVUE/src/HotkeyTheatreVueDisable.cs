/*
 * Implements a hotkey action that turns TheatreVue off on one graphics adapter. Supported is true
 * when at least one adapter supports TheatreVue. Activate first checks the display and output
 * under the mouse cursor, then picks the adapter driving that output, or else the single adapter
 * that supports TheatreVue. If it finds one whose TheatreVue is active, it clears Active, applies
 * the change through Applier and stores the inactive state in the user settings. Warnings appear
 * in the work area under the cursor, and mUserPrompted blocks new activations while a message box
 * is open.
 */
using System;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.TheatreVue
{
    /// <summary>
    /// Implementation of IHotkeysItem for disabling TheatreVue.
    /// </summary>
    internal class HotkeyTheatreVueDisable : MarshalByRefObject, IHotkeysItem
    {
        public HotkeyTheatreVueDisable()
        {
        }

        #region IHotkeysItem Members

        /// <summary>
        /// Name and Description come from the Strings resource through
        /// StaticManagers.StringManager, so they follow the UI language, while ItemDescriptor is a
        /// fixed text.
        /// </summary>
        string IHotkeysItem.Name
        {
            get
            {
                return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.Disable.Name");
            }
        }

        string IHotkeysItem.Description
        {
            get
            {
                return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.Disable.Description");
            }
        }

        string IHotkeysItem.ItemDescriptor
        {
            get
            {
                return "Disable";
            }
        }

        IHotkeysItem[] IHotkeysItem.SubItems
        {
            get
            {
                // Returns an empty array, not null, so callers can walk the sub-items without a
                // null check.
                return new IHotkeysItem[] {};
            }
        }

        bool IHotkeysItem.Supported
        {
            get
            {
                bool result = false;
                // Check if TheatreVue is supported on any of the cards.
                foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
                {
                    // Stops at the first adapter that supports TheatreVue, because one is enough
                    // to offer the hotkey.
                    if (Features.TheatreVue.IsSupported(adapter))
                    {
                        result = true;
                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Set to true just before each modal message box and reset just after it. While it is
        /// true, Activate returns at once, so pressing the hotkey again during a prompt neither
        /// opens a second box nor changes anything.
        /// </summary>
        bool mUserPrompted;
        void IHotkeysItem.Activate()
        {
            ITheatreVueDualHead tv2head = null;

            // First, we'll look if we are over a video source compatible with TheatreVue.
            // Otherwise, we'll determine which TheatreVue configuration
            // should be disabled.
            try
            {
                if (mUserPrompted)
                    return;

                IAttachedDisplay d = AttachedDisplay.FromPoint(Cursor.Position);
                // When the display under the cursor is not PowerDesk-compatible, the warning
                // appears on that display and nothing else is tried.
                if (!PowerDeskCompatibleDisplay.IsCompatible(d))
                {
                    mUserPrompted = true;
                    SolleNix.MessageBoxEx.ShowInBounds(
                        StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"),
                        StaticManagers.StringManager.GetString("Message.Caption.Error"),
                        d.WorkArea,
                        MessageBoxExButtons.OK,
                        MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                IAttachedOutput ao = AttachedOutput.FromPoint(Cursor.Position);
                // This check takes no adapter. If it fails, the feature-support warning is shown
                // instead of the invalid-source one.
                if (!Features.TheatreVue.IsSupported())
                {
                    mUserPrompted = true;
                    SolleNix.MessageBoxEx.ShowInBounds(
                        StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                        StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                        ao.WorkArea,
                        MessageBoxExButtons.OK,
                        MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
                }

                // The adapter under the cursor is used only when its output, alone, is a valid
                // TheatreVue source combination.
                if (Features.TheatreVue.IsSourceCombinationValid(ao.PowerDeskCompatibleAdapter, new IAttachedOutput[] { ao }))
                {
                    tv2head = TheatreVueDualHeadSingleton.GetInstance(ao.PowerDeskCompatibleAdapter);
                }

                if (tv2head == null)
                {
                    // Fallback that accepts an adapter only if it is the only one supporting
                    // TheatreVue. With one such adapter it is chosen. With two, finding the second
                    // resets the choice to null and stops the loop, so none is chosen.
                    IPowerDeskCompatibleAdapter supportedAdapter = null;
                    foreach (IPowerDeskCompatibleAdapter a in PowerDeskCompatibleAdapter.All)
                    {
                        if (Features.TheatreVue.IsSupported(a))
                        {
                            if (supportedAdapter == null)
                                supportedAdapter = a;
                            else
                            {
                                supportedAdapter = null;
                                break;
                            }
                        }
                    }

                    if (supportedAdapter != null)
                    {
                        tv2head = TheatreVueDualHeadSingleton.GetInstance(supportedAdapter);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors during selection are logged, not rethrown. tv2head is then still null, so
                // the invalid-source warning below is shown.
                Log.WriteException(e);
            }

            // Reached when no single TheatreVue adapter could be found. The early returns above
            // skip this message.
            if (tv2head == null)
            {
                mUserPrompted = true;
                SolleNix.MessageBoxEx.ShowInBounds(
                    StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"),
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    AttachedOutput.FromPoint(Cursor.Position).WorkArea,
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Warning);
                mUserPrompted = false;
                return;
            }

            if (tv2head != null)
            {
                try
                {
                    // An inactive TheatreVue is left as it is, with no message.
                    if (tv2head != null && tv2head.Active)
                    {
                        tv2head.Active = false;
                        // Clearing Active only changes the object. The stored setting becomes
                        // false only when PromptAndApply returns true, so an apply that returns
                        // false leaves the saved state alone.
                        if (Applier.PromptAndApply(tv2head))
                        {
                            UserSharedSettings.SettingsEditor.SetSettingEx("Feature.TheatreVue.Active", tv2head.Adapter, false);
                        }
                    }
                }
                catch(DriverStateInvalidException dsie)
                {
                    Log.WriteException(dsie);
                    // This exception means that we tried to disable TheatreVue
                    // even though it had already been disabled. Thus, we simply
                    // catch it and continue.
                }
                catch (Exception e)
                {
                    // Any other failure is logged and shown with the exception message as details.
                    Log.WriteException(e);
                    mUserPrompted = true;
                    MessageBoxEx.ShowWithDetailsInBounds(
                        StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
                        e.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Error"),
                        AttachedOutput.FromPoint(Cursor.Position).WorkArea,
                        MessageBoxExButtons.OK,
                        MessageBoxIcon.Error);
                    mUserPrompted = false;
                }
            }
        }
        #endregion
    }
}
