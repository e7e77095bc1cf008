/*
 * Multi-output WelviRia contract shaped like TheatreVue. Outputs from Sources and Destinations are
 * passed back to get one output's source or destination attributes.
 */
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the WelviRia feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	internal interface IWelviRia : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput[] Sources { get; }

		IOutput[] Destinations { get; }

		IWelviRiaSourceAttributes GetSourceAttributes(IAttachedOutput sources);

		IWelviRiaDestinationAttributes GetDestinationAttributes(IOutput destination);

		event FeatureChangeHandler WelviRiaChanged;
	}
}
