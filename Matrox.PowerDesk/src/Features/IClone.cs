/*
 * Contract for the multi-output Clone feature. Outputs taken from Sources and Destinations are
 * passed back to get attribute sets, either for one destination or for a group of destinations.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	internal interface IClone : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		ICloneDestinationAttributes GetDestinationAttributes(IOutput destination);
		ICloneMultipleDestinationsAttributes GetMultipleDestinationsAttributes(IOutput[] destinations);

		event FeatureChangeHandler CloneChanged;
	}
}
