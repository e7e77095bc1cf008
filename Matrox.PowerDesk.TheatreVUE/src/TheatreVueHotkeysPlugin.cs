/*
 * Supplies three Theatre View hotkey items to the hotkeys manager. The items are created once in
 * the constructor and kept for the plugin's lifetime, and Start and Stop only set or clear the
 * manager reference.
 */
using System;
using System.Text;
using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.TheatreVue
{
    /// <summary>
    /// Plugin that will contribute modifying the Theater View settings when a keyboard shortcut is activated.
    /// </summary>
    public class TheatreVueHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
    {
        private IHotkeysItem[] mHotkeysItems;
        private IHotkeysManager mManager;
        /// <summary>
        /// Creates a new instance of TheatreVueHotkeysPlugin
        /// </summary>
        public TheatreVueHotkeysPlugin()
        {
            mHotkeysItems = new IHotkeysItem[3];
            mHotkeysItems[0] = new HotkeyTheatreVueEnableFullScreen();
            mHotkeysItems[1] = new HotkeyTheatreVueSelectArea();
            mHotkeysItems[2] = new HotkeyTheatreVueDisable();
        }

        /// <summary>
        /// A null manager is rejected with ArgumentNullException before anything is stored.
        /// </summary>
        bool IHotkeysPlugIn.Start(IHotkeysManager manager)
        {
            if(manager == null)
                throw new ArgumentNullException("manager");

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
                // A copy of the array is returned, so callers cannot replace the plugin's entries,
                // but the item objects themselves are shared.
                return (IHotkeysItem[])mHotkeysItems.Clone();
            }
        }

        string IHotkeysPlugIn.Caption
        {
            get
            {
                return StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");
            }
        }

        string IHotkeysPlugIn.PluginDescriptor
        {
            get { return "TheatreVue"; }
        }

    }
}
