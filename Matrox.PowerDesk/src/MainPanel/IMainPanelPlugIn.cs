namespace Matrox.PowerDesk.MainPanel
{
	/// <summary>
	/// Represents a Main Panel Plug-In, identified by its control panel string.
	/// </summary>
	public interface IMainPanelPlugIn
	{
		/// <summary>
		/// An array of items supported by this plug-in.
		/// </summary>
		IMainPanelItem[] Items { get; }
	}
}
