/*
 * Contract for an item with text and an icon that can be checked, activated and hold nested
 * SubItems.
 */
namespace Matrox.PowerDesk.QuickDesk
{
	public interface IQuickDeskItem
	{
		string Name { get; }
		string Description { get; }
		bool Enabled { get; }
		bool Checked { get; set; }
		System.Drawing.Icon Icon { get; }
		IQuickDeskItem[] SubItems { get; }
		void Activate();
	}
}
