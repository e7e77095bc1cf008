/*
 * One-source, one-destination TheatreVue. Both attribute sets are properties, so no output needs
 * to be passed to reach them, unlike in the multi-output Get methods.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public interface ITheatreVueDualHead : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Source { get; }

		IOutput Destination { get; }

		ITheatreVueSourceAttributes SourceAttributes { get; }

		ITheatreVueDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler TheatreVueChanged;
	}
}
