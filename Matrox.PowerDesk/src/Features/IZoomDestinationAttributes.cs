using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the Zoom feature.
	/// </summary>
	public interface IZoomDestinationAttributes
	{
		ZoomDestinationAttribute[] Supported { get; }

		ZoomDestinationAttribute[] Adjustable { get; }

		bool IsSupported(ZoomDestinationAttribute attrib);

		bool IsAdjustable(ZoomDestinationAttribute attrib);

		/// <summary>
		/// OnTop has no attribute flag; ZoomDestinationAttribute lists only FilteringType, so
		/// IsAdjustable cannot report on OnTop.
		/// </summary>
		bool OnTop { get; set; }

		ZoomFilteringType FilteringType { get; set; }
	}
}
