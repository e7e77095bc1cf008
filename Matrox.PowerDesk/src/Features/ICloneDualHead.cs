/*
 * Single-source, single-destination Clone. Attributes for the one Destination come from a property
 * rather than from a per-output lookup.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public interface ICloneDualHead : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Source { get; }

		IOutput Destination { get; }

		ICloneDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler CloneChanged;
	}
}
