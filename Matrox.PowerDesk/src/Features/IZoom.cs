/*
 * Multi-output Zoom contract. Outputs from Sources or Destinations are passed back to get
 * attribute sets for one output or for a group of outputs.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	internal interface IZoom : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		IZoomSourceAttributes GetSourceAttributes(IAttachedOutput sources);
		/// <summary>
		/// The group source set declares PanningStyle and SourceRect as set-only, so values can be
		/// written for the group but not read back.
		/// </summary>
		IZoomMultipleSourcesAttributes GetMultipleSourcesAttributes(IAttachedOutput[] sources);

		IZoomDestinationAttributes GetDestinationAttributes(IOutput destination);
		IZoomMultipleDestinationsAttributes GetMultipleDestinationsAttributes(IOutput[] destinations);

		event FeatureChangeHandler ZoomChanged;
	}
}
