/*
 * Keeps the mouse cursor inside the visible area of the display's first attached output by
 * clamping each coordinate separately and writing the position back.
 */
using System;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;


namespace Matrox.PowerDesk.DriverNotify
{
	/// <summary>
	/// Summary description for PanLock.
	/// </summary>
	internal class PanLock
	{
		private PanLock()
		{
		}

		public static void Execute(IPowerDeskCompatibleDisplay display)
		{
			System.Drawing.Rectangle displayRect = display.AttachedOutputs[0].VisibleArea;

			// Getting the cursor poistion.
			System.Drawing.Point pos = System.Windows.Forms.Cursor.Position;

			// Right and Bottom lie one pixel past the area, hence the -1. For example, with Left 0
			// and Right 1024, X 1500 becomes 1023 and X -20 becomes 0.
			pos.X = Math.Max(Math.Min(pos.X, displayRect.Right - 1), displayRect.Left);
			pos.Y = Math.Max(Math.Min(pos.Y, displayRect.Bottom - 1), displayRect.Top);

			System.Windows.Forms.Cursor.Position = pos;
		}
	}
}
