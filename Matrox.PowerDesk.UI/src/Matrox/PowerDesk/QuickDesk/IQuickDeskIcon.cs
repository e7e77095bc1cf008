namespace Matrox.PowerDesk.QuickDesk
{
	/// <summary>
	/// Instance of this interface controls the visibility of Quickdesk icon.
	/// </summary>
	public interface IQuickDeskIcon
	{
		/// <summary>
		/// Setting this shows or hides the QuickDesk icon.
		/// </summary>
		bool Visible{get;set;}
	}
}
