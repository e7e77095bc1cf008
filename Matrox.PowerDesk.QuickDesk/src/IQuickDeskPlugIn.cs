/*
 * Contract for a plug-in that exposes a caption and an array of items.
 */
namespace Matrox.PowerDesk.QuickDesk
{
	public interface IQuickDeskPlugIn
	{
		IQuickDeskItem[] Items { get; }
		string Caption { get; }
	}
}
