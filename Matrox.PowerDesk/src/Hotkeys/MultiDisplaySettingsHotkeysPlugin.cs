using System;

using Matrox.PowerDesk.Properties;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Provides multi-display settings hotkeys.
	/// </summary>
	public class MultiDisplaySettingsHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
		private IHotkeysItem[] mHotkeysItems;
		private IHotkeysManager mManager;

		/// <summary>
		/// Initializes a new instance of the MultiDisplaySettingsHotkeysPlugin class.
		/// </summary>
		public MultiDisplaySettingsHotkeysPlugin()
		{
			// This plug-in has a single item; the array order is what the manager receives.
			mHotkeysItems = new IHotkeysItem[1];
			mHotkeysItems[0] = new HotkeySwapFeatureDisplay();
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
				// A shallow copy, so callers cannot replace entries in the plug-in's own array,
				// while the item instance itself stays shared.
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
				return StaticManagers.StringManager.GetString( "HotkeysPlugin.MultiDisplaySettings.Caption" );
			}
		}
		
		/// <summary>
		/// Gets this plug-in's descriptor, which should be unique and start with "HotkeyItem.".
		/// </summary>
		string IHotkeysPlugIn.Descriptor
		{
			get
			{
				// Item descriptors are presumably appended to this prefix, so it ends with a dot
				// and must differ from the zoom plug-in's prefix.
				return "HotkeyItem.Matrox.PowerDesk.Hotkeys.MultiDisplaySettings.";
			}
		}
	}
}
