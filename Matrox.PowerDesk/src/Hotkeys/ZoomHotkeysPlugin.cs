using System;
using System.Windows.Forms;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Provides Zoom hotkeys.
	/// </summary>
	public class ZoomHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
		private IHotkeysItem[] mHotkeysItems;
		private IHotkeysManager mManager;
		
		/// <summary>
		/// Initializes a new instance of the ZoomHotkeysPlugin class.
		/// </summary>
		public ZoomHotkeysPlugin()
		{
			// The order of this array is the order the manager receives the items in; each item
			// keeps its own state across activations, so the same instances are reused.
			mHotkeysItems = new IHotkeysItem[4];
			mHotkeysItems[0] = new HotkeyZoomEnable();
			mHotkeysItems[1] = new HotkeyZoomDisable();
			mHotkeysItems[2] = new HotkeyZoomFiltering();
			mHotkeysItems[3] = new HotkeyZoomPanStyle();
		}
		
		/// <summary>
		/// Starts the plug-in, gives it the opportunity to hook into the hotkeys manager.
		/// </summary>
		/// <param name="manager">Provides the plug-in with access to the hotkeys manager.</param>
		/// <returns>True to indicate success, false otherwise.</returns>
		bool IHotkeysPlugIn.Start( IHotkeysManager manager )
		{
			// A null manager is rejected here so that Start never reports success without a
			// manager to hold.
			if ( manager == null )
			{
				throw new ArgumentNullException( "manager" );
			}
			mManager = manager;
			return true;
		}
		
		/// <summary>
		/// Stops the plug-in, gives it the opportunity to unhook from the hotkeys manager.
		/// </summary>
		/// <returns>True to indicate success, false otherwise.</returns>
		bool IHotkeysPlugIn.Stop()
		{
			mManager = null;
			return true;
		}
		
		/// <summary>
		/// Gets the array of hotkey items.
		/// </summary>
		IHotkeysItem[] IHotkeysPlugIn.Items
		{
			get
			{
				// A shallow copy, so callers can reorder or replace entries without touching this
				// plug-in's array, while the items themselves stay shared.
				return (IHotkeysItem[]) mHotkeysItems.Clone();
			}
		}
		
		/// <summary>
		/// Gets this plug-in's caption.
		/// </summary>
		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
			}
		}
		
		/// <summary>
		/// Gets this plug-in's descriptor, which should be unique and start with "HotkeyItem.".
		/// </summary>
		string IHotkeysPlugIn.PluginDescriptor
		{
			get
			{
				// Item descriptors such as "Enable" are presumably appended to this prefix, so it
				// ends with a dot and must stay unique among plug-ins.
				return "HotkeyItem.Matrox.PowerDesk.Zoom.Zoom.";
			}
		}
	}
}
