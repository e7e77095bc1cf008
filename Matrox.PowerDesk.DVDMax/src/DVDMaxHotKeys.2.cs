using System; 
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;  

using Matrox.PowerDesk;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.DVDMax
{
	/// <summary>
	/// Hotkeys plugin offering the DVDMax hotkeys items.
	/// </summary>
	[Serializable()]
	public class DVDMaxHotKeys : MarshalByRefObject, Matrox.PowerDesk.Hotkeys.IHotkeysPlugIn
	{
		IHotkeysManager				mManager;
		IHotkeysItem[]				mHotkeysItems;

		/// <summary>
		/// Initializes a new instance of the <see cref="DVDMaxHotKeys"/> class.
		/// </summary>
		public DVDMaxHotKeys()
		{
			// Only the stream toggle is offered. DVDMaxToggleState is never placed in this array,
			// so it does not show up in the hotkeys list.
			mHotkeysItems = new IHotkeysItem[1];
			mHotkeysItems[0] = new DVDMaxToggleStream();
		}

		#region IHotkeysPlugIn Members
		/// <summary> 
		/// Initialize hotkeys plugin. 
		/// </summary>
		/// <param name="manager">A <see cref="Matrox.PowerDesk.Hotkeys.IHotkeysManager"/> for this plugin.</param>
		/// <returns><b>true</b> if successful.</returns> 
		public bool Start(IHotkeysManager manager)
		{
			// The manager is only stored here and is cleared again in Stop.
			mManager = manager;
			return true;
		}

		/// <summary> 
		/// Stop hotkeys plugin. 
		/// </summary>
		/// <returns><b>true</b> if successful.</returns> 
		public bool Stop()
		{
			mManager = null;
			return true;
		}

		/// <summary> 
		/// Collection of hotkeys items offered by the plugin. 
		/// </summary>
		/// <value> 
		/// Returns a <see cref="System.Array"/> of <see cref="Matrox.PowerDesk.Hotkeys.IHotkeysItem"/> elements. 
		/// </value>
		/// <remarks>
		/// If plugin is disabled, items are also unavailable in hotkeys list.
		/// </remarks>
		public IHotkeysItem[] Items
		{
			get
			{
				// A copy is returned so callers cannot replace or reorder the items this plugin
				// holds.
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}

		/// <summary> 
		/// Hotkeys plugin caption. 
		/// </summary>
		/// <value> 
		/// Returns a <see cref="System.string"/>. 
		/// </value>
		public string Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");
			}
		}
		
		/// <summary> 
		/// Unique string allowing identification of each plugin. 
		/// </summary>
		/// <value> 
		/// Returns a <see cref="System.string"/>. 
		/// </value>
		public string PluginDescriptor
		{
			get
			{
				// This identifies the plugin, so changing it would give the plugin a new identity.
				return "DVDMax";
			}
		}
		#endregion // IHotkeysPlugIn
	}
}
