/*
 * One-source, one-destination DVDMax. The source and destination attribute sets are exposed
 * directly as properties rather than fetched per output.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public interface IDVDMaxDualHead : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Source { get; }

		IOutput Destination { get; }

		IDVDMaxSourceAttributes SourceAttributes { get; }

		IDVDMaxDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler DVDMaxChanged;
	}
}
