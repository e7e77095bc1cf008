/*
 * Multi-output TheatreVue contract. Outputs from Sources and Destinations are passed back to get
 * one output's attribute set; unlike Zoom and DVDMax, it declares no group attribute methods.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the TheatreVue feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	internal interface ITheatreVue : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		ITheatreVueSourceAttributes GetSourceAttributes(IAttachedOutput sources);

		ITheatreVueDestinationAttributes GetDestinationAttributes(IOutput destination);

		event FeatureChangeHandler TheatreVueChanged;
	}
}
