using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the FeaturesAdjust features.
	/// Inherits from the IApplicable interface.
	/// </summary>
	internal interface IFeaturesAdjust : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		/// <summary>
		/// Only per-destination attributes exist; there is no source or group accessor for this
		/// feature.
		/// </summary>
		IFeaturesAdjustDestinationAttributes GetDestinationAttributes(IOutput destination);

		event FeatureChangeHandler FeaturesAdjustChanged;
	}
}
