using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// One-source, one-destination WelviRia; attribute sets are exposed directly, not fetched per
	/// output.
	/// </summary>
	public interface IWelviRiaDualHead : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Source { get; }

		IOutput Destination { get; }

		IWelviRiaSourceAttributes SourceAttributes { get; }

		IWelviRiaDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler WelviRiaChanged;
	}
}
