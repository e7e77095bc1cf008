namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// An interface that hotkeys PlugIn can use to reassign their supported items to a new key stroke.
	/// </summary>
	public interface IHotkeysAssigner
	{
		/// <summary>
		/// Assigns a hotkey to a hotkeys item.
		/// </summary>
		void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item);

		/// <summary>
		/// Assigns a hotkey to a hotkeys item.  
		/// An additional parameter allows PowerDesk to save the changes as admin defaults.
		/// </summary>
		void SetItemHotkey(HotkeyInfo hotkey, IHotkeysItem item, bool saveAsAdminDefault);
	}
}
