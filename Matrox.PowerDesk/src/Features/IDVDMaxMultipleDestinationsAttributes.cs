using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the DVDMax feature when multiple destinations are used.
	/// </summary>
	public interface IDVDMaxMultipleDestinationsAttributes
	{
		DVDMaxDestinationAttribute[] Supported { get; }

		DVDMaxDestinationAttribute[] Adjustable { get; }

		bool IsSupported(DVDMaxDestinationAttribute attrib);

		bool IsAdjustable(DVDMaxDestinationAttribute attrib);

		bool OnTop { get; set; }

		/// <summary>
		/// Set-only, unlike the single-destination AspectRatio; the group value cannot be read back
		/// here.
		/// </summary>
		DVDMaxAspectRatio AspectRatio { set; }
	}
}
