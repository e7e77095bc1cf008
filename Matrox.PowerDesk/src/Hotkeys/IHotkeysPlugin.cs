using System;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Interface that must be implemented by all PowerDesk hotkeys PlugIns.
	/// It is the interface used by PowerDesk to start, stop, and populate its UI.
	/// </summary>
	public interface IHotkeysPlugIn
	{
		/// <summary>
		/// Manager interfaces PowerDesk expects while running.
		/// PowerDesk is responsible to call this function before 
		/// releasing the manager's interface.
		/// </summary>
		/// <param name="manager">The object supporting the IHotkeysManager interface.</param>
		/// <returns>Returns TRUE on success, FALSE otherwise.</returns>
		bool Start(IHotkeysManager manager);

		/// <summary>
		/// PowerDesk expects that all calls to the IHotkeystManager interface 
		/// has ceased once this call responds.  
		/// PowerDesk is responsible to call this function 
		/// before releasing the manager's interface.
		/// </summary>
		/// <returns>Returns TRUE on success, FALSE otherwise.</returns>
		bool Stop();

		/// <summary>
		/// Array of items that form the PlugIn's root folder.
		/// Root folder does not support an item.
		/// </summary>
		IHotkeysItem[] Items { get; }

		/// <summary>
		/// String value used to populate the Explorer's UI.
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// A unique identifier that allows PowerDesk to 
		/// identify its PlugIn within its own data structure.
		/// 
		/// It allows for PlugIns to be exchanged, added, or removed, 
		/// without forcing configurations in PowerDesk's source code.
		/// </summary>
		string PluginDescriptor { get; }
	}
}
