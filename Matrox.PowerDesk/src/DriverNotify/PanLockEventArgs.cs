using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using System.Drawing;


namespace Matrox.PowerDesk.DriverNotify
{
	/// <summary>
	/// Notification data for a pan lock, holding the cursor position.
	/// </summary>
	public class PanLockEventArgs : BasicNotification
	{
		/// <summary>
		/// The (0,0) default is always replaced by the constructor's position.
		/// </summary>
		private Point mCursorPos = new Point(0,0);

		public PanLockEventArgs( IAttachedDisplay attachedDisplay, Point cursorPos ) : base( attachedDisplay )
		{
			this.mCursorPos = cursorPos;
		}

		/// <summary>
		/// Gets the currently-assigned cursor position.
		/// </summary>
		public Point CursorPos
		{
			get
			{
				return mCursorPos;
			}
		}
	}
}
