using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the Zoom feature when multiple destinations are used.
	/// </summary>
	public interface IZoomMultipleDestinationsAttributes
	{
		ZoomDestinationAttribute[] Supported { get; }

		ZoomDestinationAttribute[] Adjustable { get; }

		bool IsSupported(ZoomDestinationAttribute attrib);

		bool IsAdjustable(ZoomDestinationAttribute attrib);

		bool OnTop { get; set; }

		/// <summary>
		/// Set-only for the group; among these properties only OnTop can be read back.
		/// </summary>
		ZoomFilteringType FilteringType { set; }
	}
}
