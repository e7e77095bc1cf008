using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Hotkeys
{
	/// Hotkeys is the main class that implements interface IHotkeysManager to manage hotkeys.
	public class Hotkeys : MarshalByRefObject, ILifetimePlugIn, IHotkeysManager, IHotkeysAssigner
	{
		#region IHotkeysManager Members

		/// It stores the items and the respective assigned hotkey.
		private Hashtable mItemHotkeys = new Hashtable();
		/// <summary>
		/// Maps each item to the plug-in that supplied it; filled in Start and used to build the
		/// settings key "plugin.Descriptor + item.ItemDescriptor".
		/// </summary>
		private Hashtable mItemPlugin = new Hashtable();
		private Hashtable mPluginItems = new Hashtable();

		/// <summary>
		/// One hidden window receives the OS hotkey messages; the hotkey id passed to it is always
		/// item.GetHashCode(), so two items with the same hash would share one registration.
		/// </summary>
		private HotkeysDispatchForm mTransparentDlg = new HotkeysDispatchForm();

		/// Only plugins that are not disabled.
		private IHotkeysPlugIn[] mFoundPlugins = null;

		/// Return null to avoid any timeout on remoting interface.
		public override object InitializeLifetimeService()
		{
			// A null lease makes the remoted object live until the process ends instead of
			// expiring.
			return (null);
		}

		/// Make the Hotkey work.
		public bool Initialize()
		{
			// Inject a reference of Hotkeys into our transparent window.
			mTransparentDlg.Manager= this;
			mTransparentDlg.Show();
			return true;
		}

		/// Start all the plugins and register all the hotkeys for all items. 
		public bool Start()
		{
			bool bResult=true;
			// Start must run before Stop, which walks mFoundPlugins and would throw on null.
			mFoundPlugins = FindPlugins(PowerDeskPlugins.Plugins);

			BinaryFormatter bin = new BinaryFormatter();

			foreach (IHotkeysPlugIn plugin in mFoundPlugins)
			{
				// Every plug-in is still started after one fails; only the returned result records
				// the failure.
				bResult = (plugin.Start(this) && bResult);
				mPluginItems[plugin]= plugin.Items;
				foreach (IHotkeysItem item in plugin.Items)
				{
					mItemPlugin[item]= plugin;
					// The settings key is the plug-in descriptor plus the item descriptor, so the
					// same item name under two plug-ins gets two keys.
					string subKey = plugin.Descriptor + item.ItemDescriptor;

					// Null means no saved hotkey; the item then stays out of mItemHotkeys and
					// reports no hotkey.
					byte[]  loadedData = (byte[])UserSettings.SettingsEditor.GetSetting(subKey);

					if (loadedData != null)
					{
						
						MemoryStream mem = new MemoryStream(loadedData);
						HotkeyInfo hotkey = null;
						try
						{
							// Deserialize the hot item
							hotkey =(HotkeyInfo) bin.Deserialize(mem);

						}	
						catch(SerializationException ex)
						{
                            // Possibly obsolete setting, try the old serialization approach
                            hotkey = HotkeyInfo.CreateHotkeyInfoFromBytes(loadedData);
                            // The fallback path both registers and re-saves the hotkey in the
                            // current format, so the next start deserializes it directly.
                            if (hotkey != null)
                            {
                                // Hotkey did exist, and this time it's stored the right way
                                SetItemHotkey(hotkey, item);
                            }

							// Logged even when the fallback succeeded, since the stored bytes were
							// not in the current format.
							Log.WriteLine("Failed to deserialize the hotkey setting:" + subKey);
                            Log.WriteException(ex);
						}
                        catch (Exception ex)
                        {
                            Log.WriteException(ex);
                        }

						// Try to register this hotkey. If failed, keep Hotkey undefined.
						if ((hotkey != null)&&(mTransparentDlg.RegisterHotKey(item.GetHashCode(), hotkey.modifiers, hotkey.virtualKey)))
						{
							// Only hotkeys the OS accepted are tracked; a conflicting key is
							// dropped silently for this session but stays in the settings.
							mItemHotkeys[item] = hotkey;
						}
					}				
				}

			}
			return bResult;
		}

		/// Stop all plugins.
		public void Stop()
		{
			foreach(IHotkeysPlugIn plugin in mFoundPlugins)
			{
				plugin.Stop();
			}

			// Unregister all hotkeys.
			UnregisterAllHotkeys();
			// Cleared after unregistering so UnregisterAllHotkeys still sees every id.
			mItemHotkeys.Clear();

			// Terminate the transparent window responsible to dispatch hotkeys.
			mTransparentDlg.Close();
		}

		///	Retrieve a given item assigned hotkey.
		public bool GetItemHotkey(IHotkeysItem item, out HotkeyInfo hotkey)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			if (mItemHotkeys.ContainsKey(item))
			{
				hotkey = (HotkeyInfo) mItemHotkeys[item];
				return true;
			}
			else
			{
				// An empty HotkeyInfo is returned with false so the out parameter is always
				// assigned.
				hotkey = new HotkeyInfo(); 
				return false;
			}
		}

		///	Delete the hotkey for a given item. The item then has no hotkey anymore and
		///  it can no longer be activate and it always reports "None" as hotkey.
		public void DeleteItemHotkey(IHotkeysItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			if (!mItemHotkeys.ContainsKey(item))
				throw new ArgumentException("specified item has not been previously registered.", "item");

			// If the OS unregister fails, the setting and the map entry are kept, so the item
			// still shows its hotkey.
			if (mTransparentDlg.UnregisterHotKey(item.GetHashCode()))
			{
				IHotkeysPlugIn plugin = GetPlugin(item);
				if (plugin == null)
				{
					throw new ArgumentException("Specified item plug-in is not registered: " + item.ItemDescriptor);
				}

				string subKey = plugin.Descriptor + item.ItemDescriptor;

				UserSettings.SettingsEditor.DeleteSetting(subKey);

				mItemHotkeys.Remove(item);
			}

		}

		///	Delete (unregister and remove) all existing hotkeys.
		public void DeleteAllHotkeys()
		{
			if (UnregisterAllHotkeys())
			{
				// Removes every setting under the "HotkeyItem." prefix, and only when every
				// unregister succeeded.
				UserSettings.SettingsEditor.DeleteSettings("HotkeyItem.");
				mItemHotkeys.Clear();
			}
		}
		#endregion	

		#region Internal implementation (not part of the remoting interface)
		/// Process the hotkey for a specified id.
		/// Id that has been received by transparent window.
		public void ProcessHotkey(int id)
		{
            // If there is no graphics adapter anymore, then disable hotkeys. There is nothing to do anyways!
            if (Devices.PowerDeskCompatibleAdapter.All.Length <= 0) return;

			// Linear scan because the map is keyed by item, not by the hash id the window reports;
			// the loop stops at the first match.
			IDictionaryEnumerator/*<IHotkeysItem, HotkeyInfo>*/ etor = mItemHotkeys.GetEnumerator();

			bool bActivated=false;
			while((etor.MoveNext()) && (!bActivated))
			{
				IHotkeysItem item = (IHotkeysItem)etor.Key;
				if (item.GetHashCode() == id)
				{
                    try
                    {
                        // Activate this item.
                        item.Activate();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(ex);
                        SolleNix.MessageBoxEx.Show(StaticManagers.StringManager.GetString("HotkeysPlugin.FailedToActivate"));
                    }
					// Set even when Activate threw, so an error message is shown once per key
					// press.
					bActivated=true;
				}
			}
		}

		///	Suspend the hotkey dispatch. Hot keys are unregistered.
		public bool Suspend()
		{
			return UnregisterAllHotkeys();
		}

		/// Resume the hotkey dispatch. Hot keys get registered.
		public bool Resume()
		{
			return RegisterAllHotkeys();
		}

		///	Assign a new hotkey for the specified item. The hotkey is checked and an exception is raised if it can't be registered
		/// under the operating system.
		public void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item)
		{
			// Saves only to the user's settings, not the administrator defaults.
			SetItemHotkey(hotkey, item, false);
		}

		///	Assign a new hotkey for the specified item plus set it as the administrator's setting.
		///	The hotkey is checked and an exception is raised if it can't be registered under the operating system.
		public void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item, bool saveAsAdminDefault)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			IHotkeysPlugIn plugin = GetPlugin(item);
			if (plugin == null)
			{
				string found="";
				foreach( object k in mItemPlugin.Keys)
				{
					found = found + k + " ";	
				}
				foreach( object k in mItemPlugin.Values)
				{
					found = found + k + " ";	
				}
				// This text is built but not included in the exception thrown below.
				found = "Number of items: " + mItemPlugin.Count + " " + found;

				throw new ArgumentException("Specified item plug-in is not registered: " + item.ItemDescriptor);
			}

			// Un-register the item, since it already had an hotkey assigned.
			mTransparentDlg.UnregisterHotKey(item.GetHashCode());
			if (mItemHotkeys.ContainsKey(item))
			{
				UserSettings.SettingsEditor.DeleteSetting(plugin.Descriptor + item.ItemDescriptor);
				mItemHotkeys.Remove(item);
			}

			// A 0/0 hotkey leaves the item unregistered, and its old entry in mItemHotkeys and its
			// saved setting are gone.
			if ((hotkey.modifiers ==0)&&(hotkey.virtualKey==0))
			{
				// Do nothing if the hotkey is 0, 0 because it would create identical copies of the hotkey.
				return;
			}

			// Register the new hotkey for that item.
			if (mTransparentDlg.RegisterHotKey(item.GetHashCode(), hotkey.modifiers, hotkey.virtualKey))
			{
				string subKey = plugin.Descriptor + item.ItemDescriptor;

				// Serialize the hotkey then save it in the registry.

				BinaryFormatter bin = new BinaryFormatter();
				// GetBuffer returns the whole internal buffer, which can be longer than the
				// serialized data; the trailing bytes are saved too.
				MemoryStream mem = new MemoryStream();
				bin.Serialize(mem, hotkey);
				
				// Saves the byte array in the user's settings.
				UserSettings.SettingsEditor.SetSetting(subKey, mem.GetBuffer());

				if (saveAsAdminDefault)
				{
					// Saves the byte array in the System administrator's settings.
					UserSharedSettings.AdminDefaultSettingsEditor.SetSetting(subKey, mem.GetBuffer());
				}

				// Only updated after the OS accepted the key; on refusal the old registration is
				// already gone.
				mItemHotkeys[item] = hotkey;
			}
		}
		#endregion

		#region Private functions

		/// Find Hotkeys plug-ins that are not disabled.
		private IHotkeysPlugIn[] FindPlugins(System.Reflection.Assembly[] plugins)
		{
			ArrayList lFoundPlugins = new ArrayList();

			if (plugins.Length != 0)
			{
				Type[] foundTypes = PluginFinder.GetTypesByInterface(plugins, typeof(IHotkeysPlugIn));

				if (foundTypes.Length > 0)
				{
					object[] pInstancesAsObject = PluginInstances.GetPlugins(foundTypes);

					foreach(IHotkeysPlugIn plugin in pInstancesAsObject)
						lFoundPlugins.Add(plugin);
				}
			}
			return (IHotkeysPlugIn[])lFoundPlugins.ToArray(typeof(IHotkeysPlugIn));
		}

		/// Simply unregister all hot keys under the operating system. mItemHotkeys is not modified.
		private bool UnregisterAllHotkeys()
		{
			bool bResult = true;

			IDictionaryEnumerator/*<IHotkeysItem, HotkeyInfo>*/ etor = mItemHotkeys.GetEnumerator();
			while(etor.MoveNext())
			{
				IHotkeysItem item = (IHotkeysItem)etor.Key;
				// Every hotkey is unregistered even after a failure; false is returned if any failed.
				bResult = (mTransparentDlg.UnregisterHotKey(item.GetHashCode()) && bResult);
			}

			return bResult;
		}

		/// Simply re-register all hot keys under the operating system. mItemHotkeys is not modified.
		private bool RegisterAllHotkeys()
		{
			bool bResult = true;

			IDictionaryEnumerator/*<IHotkeysItem, HotkeyInfo>*/ etor = mItemHotkeys.GetEnumerator();
			while(etor.MoveNext())
			{
				IHotkeysItem item = (IHotkeysItem)etor.Key;
				HotkeyInfo h = (HotkeyInfo)etor.Value;
				// As when unregistering, one refused key does not stop registration of the
				// remaining ones.
				bResult = (mTransparentDlg.RegisterHotKey(item.GetHashCode(), h.modifiers, h.virtualKey) && bResult);
			}

			return bResult;
		}

		///	Simple search in collected plug-in for the one that has a specified item.
		private IHotkeysPlugIn GetPlugin(IHotkeysItem item)
		{
			return (IHotkeysPlugIn)mItemPlugin[item];
		}

		private IHotkeysItem[] GetItems(IHotkeysPlugIn plugin)
		{
			return (IHotkeysItem[])mPluginItems[plugin];
		}
		#endregion
	}
}
