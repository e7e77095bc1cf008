using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// This interface allows HotkeyPlugIns to query, set
	/// changes on PowerDesk's hotkeys related data.
	/// 
	/// PowerDesk provides an object which supports this interface 
	/// to the Hotkeys PlugIn. Mostly the PlugIn calls this interface
	/// in order to populate PowerDesk's and/or Windows Explorer's UI.
	/// Hotkeys PlugIns provide a UI for the IHotkeysItem entity.
	/// Items support an instance of IHotkeysItem.
	/// 
	/// Windows operates its Hotkeys at a system level. In other words,
	/// a single hotkey ID can only serve one purpose for one application.
	/// 
	/// At the moment, only one application (thus only one kind of hotkey)
	/// is considered (PowerDesk). However, PowerDesk packages PlugIns, and
	/// Hotkeys PlugIns uses Windows' hotkey system to add support for several 
	/// hotkey applications. So it is necessary to add another level.
	/// 
	/// It allocates unique items IDs to avoid clashing with other PlugIns and
	/// add a layer of security preventing the code from reusing the PlugIn's
	/// object without the manager's knowledge.
	/// 
	/// End users should not be aware PowerDesk uses a PlugIn based
	/// architecture for its Hotkeys subsystem.
	/// </summary>
	public interface IHotkeysManager
	{
		/// <summary>
		/// Returns the item's hotkey.
		/// </summary>
		bool GetItemHotkey(IHotkeysItem item, out HotkeyInfo returnedHotkey);

		/// <summary>
		/// Deletes the item's hotkey.
		/// </summary>
		void DeleteItemHotkey(IHotkeysItem item);

		/// <summary>
		/// Deletes all hotkeys.
		/// </summary>
		void DeleteAllHotkeys();

		/// <summary>
		/// Processes the hotkey associated with a specific item.
		/// Call when a hotkey has been detected to call the item's implementation.
		/// </summary>
		/// <param name="id">The hotkey ID.</param>
		void ProcessHotkey(int id);

		/// <summary>
		/// Suspends the detection of hotkey actions.
		/// </summary>
		/// <returns>True on success, false otherwise.</returns>
		bool Suspend();

		/// <summary>
		/// Resumes the detection of hotkey actions.
		/// </summary>
		/// <returns>True on success, false otherwise.</returns>
		bool Resume();
	}
}
