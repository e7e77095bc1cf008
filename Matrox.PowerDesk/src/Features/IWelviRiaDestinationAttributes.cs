/*
 * Per-destination WelviRia settings for filtering type and display mode. It mirrors the TheatreVue
 * destination attributes without orientation.
 */
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the WelviRia feature.
	/// </summary>
	public interface IWelviRiaDestinationAttributes
	{
		WelviRiaDestinationAttribute[] Supported { get; }

		WelviRiaDestinationAttribute[] Adjustable { get; }

		bool IsSupported(WelviRiaDestinationAttribute attrib);

		bool IsAdjustable(WelviRiaDestinationAttribute attrib);

		WelviRiaFilteringType FilteringType { get; set; }

		Mode[] SupportedModes { get; }

		/// <summary>
		/// SelectedMode shares the Mode type of SupportedModes, so a listed entry can be assigned
		/// directly.
		/// </summary>
		Mode SelectedMode { get; set; }
	}
}
