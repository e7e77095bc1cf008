namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Hotkeys item entity.  hotkeys PlugIns supply an array of these objects 
	/// to PowerDesk to populate the UI.
	/// </summary>
	public interface IHotkeysItem
	{
		/// <summary>
		/// The name the item is displayed in the PowerDesk UI.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Description of the item displayed in the PowerDesk UI.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// A unique identifier that allows hotkeys PlugIns to 
		/// identify their items within their own data structure.
		/// </summary>
		string ItemDescriptor { get; }

		/// <summary>
		/// Item's sub items.
		/// </summary>
		IHotkeysItem[] SubItems { get; }

		/// <summary>
		/// Indicates that the item is supported on the current system.
		/// </summary>
		bool Supported { get; }

		/// <summary>
		/// Provides a programmatic way of invoking an item's behaviour.
		/// </summary>
		void Activate();
	}
}
