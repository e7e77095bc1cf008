using System.Drawing;

namespace Matrox.PowerDesk.UI
{
	public interface IPowerDeskPage
	{
		// What to display when we cannot retrieve this page from the CAB file
		string TitleText 					{get;}
		Image DefaultImage 					{get;}
		string DefaultDescriptionText		{get;}
		
		/// <summary>
		/// These two calls are meant to be paired, so handlers added when the page becomes visible
		/// are removed when it is hidden.
		/// </summary>
		void RegisterEventsWhenBecomeVisible();
		void UnregisterEventsWhenBecomeNotVisible();
	}
}
