using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.MainPanel
{
	/// <summary>
	/// Values run 0 to 9 with no gaps, so 0 (MultiDisplaySetup) is also the default for an unset
	/// category.
	/// </summary>
	public enum ItemCategory
	{
		MultiDisplaySetup = 0,
		MonitorAndTVAdjustments = 1,
		QualityAndPerformanceSettings = 2,
		VideoPlaybackSettings = 3,
		DesktopManagement = 4,
		MatroxZoom = 5,
		MatroxTools = 6,
		Information = 7,
		Help = 8,
		MyMatrox = 9
	}

	/// <summary>
	/// Represents an item supported by this MPP.
	/// </summary>
	public interface IMainPanelItem
	{
		/// <summary>
		/// Name of the item.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Category where the item belongs.
		/// </summary>
		ItemCategory Category { get; }

		/// <summary>
		/// Determines if the item is visible with a particular adapter.
		/// </summary>
		bool IsVisibleForAdapter(IAdapter adapter);
	}
}
