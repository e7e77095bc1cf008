using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the FeaturesAdjust feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	public interface IFeaturesAdjuster : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IOutput Output { get; }

		/// <summary>
		/// Single-output form: the destination attributes come directly instead of through
		/// GetDestinationAttributes.
		/// </summary>
		IFeaturesAdjustDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler FeaturesAdjustChanged;
	}
}
