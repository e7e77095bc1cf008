/*
 * Central hotkey manager: it finds the hotkey plug-ins, registers each item's saved hotkey, passes
 * pressed hotkeys to the matching item and saves new assignments in user settings. Initialize must
 * run first, because it links the hidden dispatch form to this manager and shows it, and the form
 * only registers hotkeys once its window handle exists. Start then fills three tables: item to
 * hotkey, item to plug-in and plug-in to items. Each hotkey is registered with its item's hash
 * code as the id, so the form's hotkey messages lead back to ProcessHotkey, which finds the item
 * by that code. Suspend and Resume unregister and re-register all tracked hotkeys without touching
 * the saved settings.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Hotkeys
{

    ///<summary>
    /// Implementation of IHotKeysManager
    ///</summary>
    public class Hotkeys : MarshalByRefObject, ILifetimePlugIn, IHotkeysManager, IHotkeysAssigner
    {
        // Keeps track of hotkeys currently registered
        private Hashtable mItemHotkeys = new Hashtable();
        /// <summary>
        /// Maps an item to its owning plug-in, which is needed to build the item's settings name;
        /// SetItemHotkey and DeleteItemHotkey reject items that are not in this table.
        /// </summary>
        private Hashtable mItemPlugin = new Hashtable();
        /// <summary>
        /// Maps a plug-in to the item array it returned in Start; only GetItems reads it.
        /// </summary>
        private Hashtable mPluginItems = new Hashtable();
        /// <summary>
        /// Set by Start; Stop iterates it, so Start must have run first.
        /// </summary>
        private IHotkeysPlugIn[] mFoundPlugins = null;

        // The following hidden form is used to dispatch hotkeys to our processhotkeys
        private HotkeysDispatchForm mTransparentDlg = new HotkeysDispatchForm();

        #region ILifetimePlugIn Members

        // So the eternal application doesn't end after 5 minutes.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Links the dispatch form to this manager and shows it, which creates its window handle;
        /// until then the form's RegisterHotKey returns false.
        /// </summary>
        public bool Initialize()
        {
            mTransparentDlg.Manager = this;
            mTransparentDlg.Show();

            return true;
        }
        public bool Start()
        {
            bool toReturn = true;
            mFoundPlugins = FindPlugins(PowerDeskPlugins.Plugins);

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new HotkeyInfoBinder();

            foreach(IHotkeysPlugIn plugin in mFoundPlugins)
            {
                // Every plug-in is started even if an earlier one fails; the result reports
                // whether all of them started.
                toReturn = plugin.Start(this) && toReturn;
                // Items is read here and again for the loop. Both plug-ins return a fresh copy of
                // the same item objects, so the same items are the keys in every table.
                mPluginItems[plugin] = plugin.Items;

                foreach(IHotkeysItem item in plugin.Items)
                {
                    mItemPlugin[item] = plugin;

                    // The settings key joins "HotkeyItem.", the plug-in's assembly name, the
                    // plug-in descriptor and the item descriptor with dots, e.g. ending in
                    // .Pivot.NoRotation for the no-rotation item. DeleteItemHotkey and
                    // SetItemHotkey rebuild the same string, and DeleteAllHotkeys removes every
                    // setting with this prefix.
                    string settingName =  "HotkeyItem." + plugin.GetType().Assembly.GetName().Name + "." + plugin.PluginDescriptor + "." + item.ItemDescriptor;
                    // Null means nothing has been saved, and the item starts with no hotkey.
                    byte[] serializedHotkeyInfo = (byte[])((ISettingsReader)UserSettings.SettingsEditor).GetSetting(settingName);
                    if (serializedHotkeyInfo != null)
                    {
                        MemoryStream inputStream = new MemoryStream(serializedHotkeyInfo);
                        
                        try
                        {
                            // The binder rejects any type other than HotkeyInfo. A foreign setting
                            // is read the older way below; a bad one is logged and skipped, so one
                            // corrupt entry does not stop the other items from loading.
                            HotkeyInfo toRead = (HotkeyInfo)formatter.Deserialize(inputStream);

                            // If registration fails, the item is not tracked and reads as
                            // unassigned.
                            if (mTransparentDlg.RegisterHotKey(item.GetHashCode(), toRead.modifiers, toRead.virtualKey))
                            {
                                mItemHotkeys[item] = toRead;
                            }
                        }
                        catch(SerializationException exception)
                        {
                            // Possibly a setting saved by an older version: read it the old way;
                            // SetItemHotkey registers it and saves it again in the current format.
                            HotkeyInfo toRead = HotkeyInfo.CreateHotkeyInfoFromBytes(serializedHotkeyInfo);
                            if (toRead != null)
                            {
                                this.SetItemHotkey(toRead, item);
                            }

                            Log.WriteLine("Failed to deserialize the hotkey setting:" + settingName);
                            Log.WriteException(exception);
                        }
                        catch(Exception exception)
                        {
                            Log.WriteException(exception);
                        }
                    }
                }
            }
            return toReturn;
        }
        public void Stop()
        {
            foreach(IHotkeysPlugIn plugin in mFoundPlugins)
            {
                plugin.Stop();
            }
            this.UnregisterAllHotkeys();
            this.mItemHotkeys.Clear();

            mTransparentDlg.Close();
        }
        #endregion


        #region IHotkeysManager Members
        /// <summary>
        /// Returns false with an empty HotkeyInfo when the item has no registered hotkey; a setting
        /// that is saved but not registered does not count.
        /// </summary>
        public bool GetItemHotkey(IHotkeysItem item, out HotkeyInfo hotkey)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (mItemHotkeys.ContainsKey(item))
            {
                hotkey = (HotkeyInfo)this.mItemHotkeys[item];
                return true;
            }
            else
            {
                hotkey = new HotkeyInfo();
                return false;
            }
        }

        /// <summary>
        /// Requires an item that is already tracked. The saved setting and the table entry are
        /// removed only if unregistering succeeds; otherwise the call returns with nothing changed.
        /// </summary>
        public void DeleteItemHotkey(IHotkeysItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!mItemHotkeys.ContainsKey(item))
            {
                throw new ArgumentException("specified item has not been previously registered.", "item");
            }

            if (mTransparentDlg.UnregisterHotKey(item.GetHashCode()))
            {
                IHotkeysPlugIn pluginRegistered = this.GetPlugin(item);

                if (pluginRegistered == null)
                {
                    throw new ArgumentException("Specified item plug-in is not registered: " + item.ItemDescriptor);
                }

                string settingName =  "HotkeyItem." + pluginRegistered.GetType().Assembly.GetName().Name + "." + pluginRegistered.PluginDescriptor + "." + item.ItemDescriptor;
                UserSettings.SettingsEditor.DeleteSetting(settingName);

                mItemHotkeys.Remove(item);
            }
        }

        /// <summary>
        /// The settings with the "HotkeyItem." prefix and the table are cleared only when every
        /// unregister call succeeds.
        /// </summary>
        public void DeleteAllHotkeys()
        {
            if (this.UnregisterAllHotkeys())
            {
                UserSettings.SettingsEditor.DeleteSettings("HotkeyItem.");
                this.mItemHotkeys.Clear();
            }
        }

        /// <summary>
        /// Called by the dispatch form with the id from a hotkey message; it does nothing when
        /// there is no compatible adapter. Otherwise it activates the first tracked item whose hash
        /// code equals the id. A failure in Activate is logged and a generic message is shown, so
        /// it never reaches the form.
        /// </summary>
        public void ProcessHotkey(int id)
        {
            if (!(PowerDeskCompatibleAdapter.All.Length > 0))
            {
                return;
            }

            // Able to identify which hotkeys has been pressed
            bool bFound = false;
            IDictionaryEnumerator enumerator = mItemHotkeys.GetEnumerator();
            while(enumerator.MoveNext() && !bFound)
            {
                IHotkeysItem item = (IHotkeysItem)enumerator.Key;

                if (item.GetHashCode() == id)
                {
                    try
                    {
                        item.Activate();
                    }
                    catch(Exception exception)
                    {
                        Log.WriteException(exception);

                        MessageBoxEx.Show(StaticManagers.StringManager.GetString("HotkeysPlugin.FailedToActivate"));
                    }

                    bFound = true;
                }
            }
        }
        #endregion

        #region IHotkeysAssigner Members
        #region IHotkeysAssigner Room for manager
        /// <summary>
        /// Releases all tracked hotkeys but keeps the table, so Resume can register the same keys
        /// again; each call returns false if any single call inside it failed.
        /// </summary>
        public bool Suspend()
        {
            return this.UnregisterAllHotkeys();
        }
        public bool Resume()
        {
            return this.RegisterAllHotkeys();
        }
        #endregion

        public void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item)
        {
            this.SetItemHotkey(hotkey, item, false);
        }
        /// <summary>
        /// Replaces an item's hotkey. The old hotkey is unregistered and its setting deleted.
        /// Unless the new one is all zero, it is registered, serialized with BinaryFormatter and
        /// saved under the item's settings name, and also as the admin default when asked. If the
        /// new registration fails, the item is left with no hotkey and no setting.
        /// </summary>
        public void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item, bool saveAsAdminDefault)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            IHotkeysPlugIn pluginRegistered = this.GetPlugin(item);

            if (pluginRegistered == null)
            {
                throw new ArgumentException("Specified item plug-in is not registered: " + item.ItemDescriptor);
            }

            // Unregister hotkey if previously registered
            mTransparentDlg.UnregisterHotKey(item.GetHashCode());
            if (mItemHotkeys.ContainsKey(item))
            {
                UserSettings.SettingsEditor.DeleteSetting("HotkeyItem." + pluginRegistered.GetType().Assembly.GetName().Name + "." + pluginRegistered.PluginDescriptor + "." + item.ItemDescriptor);
                mItemHotkeys.Remove(item);
            }

            // validate hotkey (0 modifiers and 0 virtual key code means "no hotkey assigned" for this item)
            if ((hotkey.modifiers != 0 || hotkey.virtualKey != 0))
            {
                // Create a unique key for this item
                if ( mTransparentDlg.RegisterHotKey( item.GetHashCode(), hotkey.modifiers, hotkey.virtualKey ) )
                {
                    string settingName =  "HotkeyItem." + pluginRegistered.GetType().Assembly.GetName().Name + "." + pluginRegistered.PluginDescriptor + "." + item.ItemDescriptor;

                    BinaryFormatter formatter = new BinaryFormatter();

                    MemoryStream outputStream = new MemoryStream();
                    // Start reads this buffer back through HotkeyInfoBinder.
                    formatter.Serialize(outputStream, hotkey);
                    UserSettings.SettingsEditor.SetSetting(settingName, outputStream.GetBuffer());

                    if (saveAsAdminDefault)
                    {
                        UserSharedSettings.AdminDefaultSettingsEditor.SetSetting(settingName, outputStream.GetBuffer());
                    }

                    mItemHotkeys[item] = hotkey;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns instances of every type that implements IHotkeysPlugIn in the given assemblies;
        /// an empty assembly list or no matching type gives an empty array.
        /// </summary>
        private IHotkeysPlugIn[] FindPlugins(System.Reflection.Assembly[] plugins)
        {
            ArrayList foundPlugins = new ArrayList();
            if(plugins.Length != 0)
            {
                Type[] plugInTypes = PluginFinder.GetTypesByInterface(plugins, typeof(IHotkeysPlugIn) );
                if(plugInTypes.Length > 0)
                {
                    object[] pluginObjects = PluginInstances.GetPlugins( plugInTypes );
                    foreach(IHotkeysPlugIn plugin in pluginObjects)
                    {
                        foundPlugins.Add(plugin);
                    }
                }
            }

            return (IHotkeysPlugIn[])foundPlugins.ToArray(typeof(IHotkeysPlugIn));
        }

        /// <summary>
        /// Leaves mItemHotkeys unchanged; callers decide whether to clear it.
        /// </summary>
        private bool UnregisterAllHotkeys()
        {
            bool toReturn = true;
            IDictionaryEnumerator enumerator = mItemHotkeys.GetEnumerator();
            while(enumerator.MoveNext())
            {
                IHotkeysItem item = (IHotkeysItem)enumerator.Key;
                // Every hotkey is unregistered even after a failure; the result reports
                // whether all succeeded.
                toReturn = mTransparentDlg.UnregisterHotKey(item.GetHashCode()) && toReturn;
            }

            return toReturn;
        }
        /// <summary>
        /// Takes the modifiers and key from the table, not from the saved settings.
        /// </summary>
        private bool RegisterAllHotkeys()
        {
            bool toReturn = true;
            IDictionaryEnumerator enumerator = this.mItemHotkeys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IHotkeysItem item = (IHotkeysItem)enumerator.Key;
                HotkeyInfo hotkeyInfo = (HotkeyInfo)enumerator.Value;

                // Every tracked hotkey is registered even after a failure; the result reports
                // whether all succeeded.
                toReturn = mTransparentDlg.RegisterHotKey(item.GetHashCode(), hotkeyInfo.modifiers, hotkeyInfo.virtualKey) && toReturn;
            }

            return toReturn;
        }

        private IHotkeysPlugIn GetPlugin(IHotkeysItem item)
        {
            return (IHotkeysPlugIn)this.mItemPlugin[item];
        }

        private IHotkeysItem[] GetItems(IHotkeysPlugIn plugin)
        {
            return (IHotkeysItem[])this.mPluginItems[plugin];
        }

        // Only lets stored hotkey settings be read back as HotkeyInfo.
        private sealed class HotkeyInfoBinder : SerializationBinder
        {
            /// <summary>
            /// Called for each type named in the stream. Only the full name of HotkeyInfo is
            /// accepted, whatever the assembly name; anything else throws SerializationException,
            /// which Start handles by reading the older format.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(HotkeyInfo).FullName)
                {
                    return typeof(HotkeyInfo);
                }

                throw new SerializationException("Unexpected type in hotkey setting: " + typeName);
            }
        }

    }

    /// <summary>
    /// Holds the resource manager for the assembly's Strings resources, through which the item and
    /// plug-in names, descriptions and message texts are looked up.
    /// </summary>
    internal class StaticManagers
    {
        public StaticManagers(){}

        internal static System.Resources.ResourceManager StringManager = new System.Resources.ResourceManager("Matrox.PowerDesk.Hotkeys.Strings", System.Reflection.Assembly.GetExecutingAssembly());
    }
}
