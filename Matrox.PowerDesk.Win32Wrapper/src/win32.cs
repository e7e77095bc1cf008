using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Win32 structures and window constants shared by the other wrappers.
	/// </summary>
	public class Win32
	{
		/// <summary>
		/// Rectangle in screen or client coordinates; right and bottom are exclusive.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		/// <summary>
		/// Point in screen coordinates.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		/// <summary>
		/// Index of the window style for GetWindowLong and SetWindowLong
		/// </summary>
		public const int GWL_STYLE        = -16;

		/// <summary>
		/// Window styles, read with GetWindowLong(hWnd, GWL_STYLE)
		/// </summary>
		public const int WS_CHILD         = 0x40000000;
		public const int WS_VISIBLE       = 0x10000000;

		/// <summary>
		/// Flags for SetWindowPos: keep the size, keep the Z order
		/// </summary>
		public const int SWP_NOSIZE       = 0x0001;
		public const int SWP_NOZORDER     = 0x0004;

		/// <summary>
		/// Show commands, as in WINDOWPLACEMENT.iShowCmd
		/// </summary>
		public const int SW_SHOWNORMAL    = 1;
		public const int SW_SHOWMAXIMIZED = 3;
	}
}
