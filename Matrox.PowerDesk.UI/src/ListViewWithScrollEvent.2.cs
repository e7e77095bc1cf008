/*
 * A ListView that raises ListViewScroll after the base control handles each horizontal or vertical
 * scroll message, so handlers see the list already scrolled.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	public class ListViewWithScrollEvent
		: ListView
	{
		public delegate void ListViewScrollEventHandler();

		private const int WM_HSCROLL = 276;
		private const int WM_VSCROLL = 277;

		private ListViewScrollEventHandler d;

		public event ListViewScrollEventHandler ListViewScroll
		{
			// Synchronized makes add and remove lock on this instance, so concurrent subscriptions
			// don't lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.d += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.d -= value;
			}
		}

		protected override void WndProc(ref Message msg)
		{
			base.WndProc(ref msg);

			if (msg.Msg == WM_HSCROLL || msg.Msg == WM_VSCROLL)
			{
				// With no subscribers d is null, and calling it would throw.
				if (d != null)
				{
					d();
				}

			}

			
		}


	}
}
