using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the features attributes of the DualHeadDestination for the DVDMax feature
	/// </summary>
	public interface IDVDMaxDestinationAttributes
	{
		DVDMaxDestinationAttribute[] Supported { get; }

		DVDMaxDestinationAttribute[] Adjustable { get; }

		bool IsSupported(DVDMaxDestinationAttribute attrib);

		bool IsAdjustable(DVDMaxDestinationAttribute attrib);

		bool OnTop { get; set; }

		DVDMaxAspectRatio AspectRatio { get; set; }

		/// <summary>
		/// Write-only, matching the ToggleStream attribute flag.
		/// </summary>
		bool ToggleStream { set; }

		/// <summary>
		/// Read-only, matching the VideoRunning attribute flag.
		/// </summary>
		bool VideoRunning { get; }
	}
}
