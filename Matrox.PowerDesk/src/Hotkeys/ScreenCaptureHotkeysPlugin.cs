/*
 * Supplies a hotkeys plug-in with two screen-capture items: one saves a capture to a file and the
 * other copies it to the clipboard. Start and Stop do no work and always return true. Items hands
 * out a copy of the item array. Both items report themselves as supported and have no sub-items.
 * Activation is passed on directly to Capture.
 */
using System;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Hotkeys
{
	#region ScreenCaptureHotkeysPlugin
	public class ScreenCaptureHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
	#region Fields
		private IHotkeysItem[] mHotkeysItems;
	#endregion 
	#region Constructor
		public ScreenCaptureHotkeysPlugin()
		{
				// The order set here is the order Items returns: the file item first, then the
				// clipboard item.
				mHotkeysItems = new IHotkeysItem[2];
				mHotkeysItems[0] = new HotkeyToFile();
				mHotkeysItems[1] = new HotkeyToClip();

		}
	#endregion Constructor
	#region IHotkeysPlugIn members
		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			return true;
		}

		bool IHotkeysPlugIn.Stop()
		{
			return true;
		}

		IHotkeysItem[] IHotkeysPlugIn.Items
		{
			get
			{
				// Clone makes a new array, so callers cannot replace entries in mHotkeysItems, but
				// the item objects inside are the same instances.
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}

		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.ScreenCapture.Caption");
			}
		}

		string IHotkeysPlugIn.PluginDescriptor
		{
			get
			{
				// This is a fixed identifier string, returned exactly as written, including its
				// final period.
				return "HotkeyItem.Matrox.PowerDesk.ScreenCapture.ScreepCapture.";
			}
		}
	#endregion IHotkeysPlugIn members

	#region HotkeyToFile
	internal class HotkeyToFile : MarshalByRefObject, IHotkeysItem
	{
		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.ToFile.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.ToFile.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				// A fixed identifier, while Name and Description are looked up through the string
				// manager.
				return "ToFile";
			}
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			}
		}

		bool IHotkeysItem.Supported
		{
			get
			{
				// No hardware check is made, so this item is always offered.
				return true;
			}
		}

		void IHotkeysItem.Activate()
		{
			Capture.SaveToFile();
		}
	}
	#endregion HotkeyToFile
	#region HotkeyToClip
	internal class HotkeyToClip : MarshalByRefObject, IHotkeysItem
	{
	#region IHotkeysItem Members

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.ToClip.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.ToClip.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "ToClip";
			}
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			}
		}

		bool IHotkeysItem.Supported
		{
			get
			{
				return true;
			}
		}

		void IHotkeysItem.Activate()
		{
			// All capture work is done by Capture, and no exception is caught here.
			Capture.SaveToClipBoard();
		}
		#endregion
	}
		#endregion HotkeyToClip
	}
	#endregion 
}
