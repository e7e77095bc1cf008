/*
 * Per-destination TheatreVue settings. Display mode and orientation are chosen from the Supported
 * lists, and filtering is a TheatreVueFilteringType.
 */
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the TheatreVue feature.
	/// </summary>
	public interface ITheatreVueDestinationAttributes
	{
		TheatreVueDestinationAttribute[] Supported { get; }

		TheatreVueDestinationAttribute[] Adjustable { get; }

		bool IsSupported(TheatreVueDestinationAttribute attrib);

		bool IsAdjustable(TheatreVueDestinationAttribute attrib);

		TheatreVueFilteringType FilteringType { get; set; }

		Mode[] SupportedModes { get; }

		Mode SelectedMode { get; set; }

		TheatreVueOrientation[] SupportedOrientations { get; }

		/// <summary>
		/// SelectedOrientation takes a TheatreVueOrientation, which steps in quarter turns from
		/// NotRotated to Rotate270.
		/// </summary>
		TheatreVueOrientation SelectedOrientation { get; set; }
	}
}
