/*
 * Exposes one attached output of an adapter, its OnTop flag and a change event.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public interface IDesktop
	{	
		IPowerDeskCompatibleAdapter Adapter { get; } 

		IAttachedOutput Output { get; }

		bool OnTop { get; set; }

		event FeatureChangeHandler DesktopChanged;
	}
}
