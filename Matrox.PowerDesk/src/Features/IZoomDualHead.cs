using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the Dualhead Zoom feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	public interface IZoomDualHead : IApplicable
    {
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Source { get; }

		IOutput Destination { get; }

		/// <summary>
		/// Read-only and absent from the multi-output IZoom; a float ratio, unlike the integer
		/// DVDMaxAspectRatio values.
		/// </summary>
		float DestinationAspectRatio { get; }

		IZoomSourceAttributes SourceAttributes { get; }

		IZoomDestinationAttributes DestinationAttributes { get; }

		event FeatureChangeHandler ZoomChanged;
	}
}
