/*
 * Exposes two screen-capture actions, saving to a file and copying to the clipboard, as items of a
 * hotkey plugin. The constructor builds both items once, and the host reads them through Items.
 * Activating an item calls the matching ScreenCapture method. Captions and descriptions are looked
 * up by key in a resource table that a static constructor loads once.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins.Hotkeys;

public class ScreenCapturePlugin : MarshalByRefObject, IPlugin
{
	public ScreenCapturePlugin()
	{
		// The order fixes the indexes hosts see: 0 is the file action and 1 is the clipboard
		// action.
		items = new IPluginItem[2];
		items[0] = new ToFileItem();
		items[1] = new ToClipItem();
	}

	bool IPlugin.Start(PlugInManager manager)
	{
		return true;
	}

	bool IPlugin.Stop()
	{
		return true;
	}

	#region IPlugin implementation

	IPluginItem[] IPlugin.Items
	{
		get
		{
			// Clone is shallow, so callers get a new array that holds the same item objects.
			return (IPluginItem[])items.Clone();
		}
	}

	string IPlugin.Caption
	{
		get
		{
			return StringResources.resourceManager.GetString("HotkeysPlugin.Caption");
		}
	}

	string IPlugin.PluginDescriptor
	{
		get
		{
			return "ScreepCapture";
		}
	}

	#endregion

	#region Hotkeys items

	internal class ToFileItem : MarshalByRefObject, IPluginItem
	{
		string IPluginItem.Name
		{
			get
			{
				return StringResources.resourceManager.GetString("HotkeysItem.ToFile.Name");
			}
		}

		string IPluginItem.Description
		{
			get
			{
				return StringResources.resourceManager.GetString("HotkeysItem.ToFile.Description");
			}
		}

		string IPluginItem.ItemDescriptor
		{
			get
			{
				return "ToFile";
			}
		}

		IPluginItem[] IPluginItem.SubItems
		{
			get
			{
				// Leaf item: each call returns a fresh empty array rather than null.
				return new IPluginItem[0];
			}
		}

		bool IPluginItem.Supported
		{
			get
			{
				return true;
			}
		}

		void IPluginItem.Activate()
		{
			ScreenCapture.CaptureScreenToFile();
		}
	}

	internal class ToClipItem : MarshalByRefObject, IPluginItem
	{
		string IPluginItem.Name
		{
			get
			{
				return StringResources.resourceManager.GetString("HotkeysItem.ToClip.Name");
			}
		}

		string IPluginItem.Description
		{
			get
			{
				return StringResources.resourceManager.GetString("HotkeysItem.ToClip.Description");
			}
		}

		string IPluginItem.ItemDescriptor
		{
			get
			{
				return "ToClip";
			}
		}

		IPluginItem[] IPluginItem.SubItems
		{
			get
			{
				return new IPluginItem[0];
			}
		}

		bool IPluginItem.Supported
		{
			get
			{
				return true;
			}
		}

		void IPluginItem.Activate()
		{
			ScreenCapture.CaptureScreenToClipboard();
		}
	}

	#endregion

	#region Member variables

	internal IPluginItem[] items;

	#endregion

	internal class StringResources
	{
		internal static ResourceManager resourceManager;

		static StringResources()
		{
			// Every GetString lookup in this file depends on this name resolving to a resource
			// embedded in the executing assembly.
			resourceManager = new ResourceManager("Matrox.PowerDesk.ScreenCapture.Strings", Assembly.GetExecutingAssembly());
		}
	}
}
