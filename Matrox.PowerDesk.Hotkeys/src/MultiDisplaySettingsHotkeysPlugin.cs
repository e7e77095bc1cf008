/*
 * Hotkey plug-in with a single item, the feature display swap; Start stores the manager after a
 * null check, and Stop clears it.
 */
using System;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Summary description for MultiDisplaySettingsHotkeysPlugin.
	/// </summary>
	public class MultiDisplaySettingsHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
		private IHotkeysItem[] mHotkeysItems;
		private IHotkeysManager mManager;

		public MultiDisplaySettingsHotkeysPlugin()
		{
			mHotkeysItems = new IHotkeysItem[] { new HotkeySwapFeatureDisplay() };
		}

		#region IHotkeysPlugIn Members

		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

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
				// The array is copied but the item objects are shared, so they stay usable as
				// table keys and keep the same hash-code ids.
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}
		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.MultiDisplaySettings.Caption");
			}
		}
		string IHotkeysPlugIn.PluginDescriptor
		{
			get
			{
				// Part of each item's settings name in Hotkeys; changing it loses stored hotkeys.
				return "MultiDisplaySettings";
			}
		}

		#endregion
	}
}
