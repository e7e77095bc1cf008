/*
 * Contract for an icon whose visibility callers can both read and set.
 */
namespace Matrox.PowerDesk.QuickDesk
{
	public interface IQuickDeskIcon
	{
		bool Visible { get; set; }
	}
}
