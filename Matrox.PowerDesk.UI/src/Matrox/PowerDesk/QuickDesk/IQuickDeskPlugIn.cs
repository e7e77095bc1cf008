using Matrox.PowerDesk.QuickDesk;

namespace Matrox.PowerDesk.QuickDesk
{
	/// <summary>
	/// Instance of this interface specifies item/items to be added in QuickDesk menu alongwith
	/// caption for that respective menu inside Quickdesk menu.
	/// </summary>
	public interface IQuickDeskPlugIn
	{
		/// <summary>
		/// Caption names the menu in QuickDesk that holds these items.
		/// </summary>
		IQuickDeskItem[] Items
		{
			get;
		}
		
		string Caption
		{
			get;
		}
	}
}
