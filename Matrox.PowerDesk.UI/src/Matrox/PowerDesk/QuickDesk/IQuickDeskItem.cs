using System.Drawing;

namespace Matrox.PowerDesk.QuickDesk
{
	/// <summary>
	/// Instance of this interface specifies the item to be added in QuickDesk menu.
	/// <seealso cref="IQuickDeskPlugIn"/>
	/// </summary>
	public interface IQuickDeskItem
	{
		string Name
		{
			get;
		}

		string Description
		{
			get;
		}

		bool Enabled
		{
			get;
		}
		
		/// <summary>
		/// Checked is the only settable member, so the menu can update the check state.
		/// </summary>
		bool Checked
		{
			get;
			set;
		}

		Icon Icon
		{
			get;
		}

		/// <summary>
		/// Sub-items let an entry open a nested menu.
		/// </summary>
		IQuickDeskItem[] SubItems
		{
			get;
		}

		void Activate();
	}
}
