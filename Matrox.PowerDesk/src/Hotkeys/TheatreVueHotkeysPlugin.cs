/*
 * Exposes the three TheatreVue hotkey items, created once in the constructor, to a hotkeys
 * manager. Start stores the manager after rejecting null, and Stop clears it. Items hands out a
 * copy of the array, so callers cannot replace its entries, but they share the same item
 * instances.
 */
using System;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Resources;
using Matrox.Win32;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using SolleNix;
using Matrox.Win32Wrapper.Windows;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Hotkeys plug-in exposing the TheatreVue hotkey items.
	/// </summary>
	public class TheatreVueHotkeysPlugin : MarshalByRefObject,IHotkeysPlugIn
	{
		private IHotkeysItem[] mHotkeysItems;
		
		// The hotkey manager that manages us.
		private IHotkeysManager mManager = null;

		public TheatreVueHotkeysPlugin()
		{
			// The order is fixed: full screen, select area, disable.
			mHotkeysItems = new IHotkeysItem[3];
			mHotkeysItems[0] = new HotkeyTheatreVueEnableFullScreen();
			mHotkeysItems[1] = new HotkeyTheatreVueSelectArea();
			mHotkeysItems[2] = new HotkeyTheatreVueDisable();
		}

		#region IHotkeysPlugin Members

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
				// Array.Clone makes a shallow copy; the items themselves are not copied.
				return (IHotkeysItem[]) mHotkeysItems.Clone();
			}
		}
		
		string IHotkeysPlugIn.Caption
		{
			get
            {
				return StaticManagers.StringManager.GetString("HotkeysPlugin.TheatreVue.Caption");
			}
		}
		
		string IHotkeysPlugIn.Descriptor
		{
			get
            {
				// A constant prefix for this plug-in, separate from the localized Caption.
				return "HotkeyItem.Matrox.PowerDesk.TheatreVUE.TheatreVue.";
			}
		}
		#endregion
	}
}
