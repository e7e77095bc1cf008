/*
 * Per-output FeaturesAdjust settings, with IsSupported and IsAdjustable reporting on the
 * FixedResolution flag and the display-mode choice.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the FeaturesAdjust feature.
	/// </summary>
	public interface IFeaturesAdjustDestinationAttributes
	{
		FeaturesAdjustDestinationAttribute[] Supported { get; }

		FeaturesAdjustDestinationAttribute[] Adjustable { get; }

		bool IsSupported(FeaturesAdjustDestinationAttribute attrib);

		bool IsAdjustable(FeaturesAdjustDestinationAttribute attrib);

		FeaturesAdjustFixedResolution FixedResolution { get; set; }

		DisplayModeEx[] SupportedModes { get; }

		/// <summary>
		/// SelectedMode shares the DisplayModeEx type of SupportedModes, so a listed entry can be
		/// assigned directly.
		/// </summary>
		DisplayModeEx SelectedMode { get; set; }
	}
}
