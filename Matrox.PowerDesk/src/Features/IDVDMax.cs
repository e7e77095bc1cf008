/*
 * Multi-output DVDMax contract. Outputs from Sources or Destinations are passed back to get
 * attribute sets, either for one output or for a group.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the DVDMax feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	internal interface IDVDMax : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		IDVDMaxSourceAttributes GetSourceAttributes(IAttachedOutput sources);
		/// <summary>
		/// The group attribute sets returned here declare their settings as set-only, so values can
		/// be written to the group but not read back from it.
		/// </summary>
		IDVDMaxMultipleSourcesAttributes GetMultipleSourcesAttributes(IAttachedOutput[] sources);

		IDVDMaxDestinationAttributes GetDestinationAttributes(IOutput destination);
		IDVDMaxMultipleDestinationsAttributes GetMultipleDestinationsAttributes(IOutput[] destinations);

		event FeatureChangeHandler DVDMaxChanged;
	}
}
