/*
 * Raises the parameterless ListViewScroll event whenever the list view receives a horizontal or
 * vertical scroll message, after the base list view has handled it, so listeners run once the
 * default scrolling is done.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Extends the basic listview with the additional ListViewScroll event
	/// </summary>
	public class ListViewWithScrollEvent : System.Windows.Forms.ListView 
	{
		/// <summary>
		/// Event signalling that the list has been scrolled
		/// </summary>
		public event ListViewScrollEventHandler ListViewScroll;

		// Windows message constants - used to detect scrolling
		private const int WM_HSCROLL = 0x114;
		/// <summary>
		/// Any other message, including mouse-wheel messages, passes through without raising the
		/// event.
		/// </summary>
		private const int WM_VSCROLL = 0x115;

		protected override void WndProc(ref Message msg)
		{
			base.WndProc (ref msg);
			// Check for scrolling
			if (msg.Msg == WM_HSCROLL || msg.Msg == WM_VSCROLL)
			{
				// Send the event to listeners, if any
				if(ListViewScroll != null) 
				{
					ListViewScroll();
				}
			}
		}
		
		/// <summary>
		/// Event handler for the ListViewScroll event
		/// </summary>
		public delegate void ListViewScrollEventHandler(); 
	}
}
