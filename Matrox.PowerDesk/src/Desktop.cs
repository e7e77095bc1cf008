using System;
using System.Drawing;

using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// The Windows desktop as a whole.
	/// </summary>
	public sealed class Desktop
	{
		private Desktop()
		{
		}

		/// <summary>
		/// The virtual screen: the rectangle that bounds every display attached to the desktop.
		/// </summary>
		public static Rectangle Area
		{
			get
			{
				return new Rectangle(
					Win32System.GetSystemMetrics(Win32System.SM_INDEX.XVIRTUALSCREEN),
					Win32System.GetSystemMetrics(Win32System.SM_INDEX.YVIRTUALSCREEN),
					Win32System.GetSystemMetrics(Win32System.SM_INDEX.CXVIRTUALSCREEN),
					Win32System.GetSystemMetrics(Win32System.SM_INDEX.CYVIRTUALSCREEN));
			}
		}
	}
}
