using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32 monitor calls we need access to.
	/// </summary>
	public class Win32Monitor
	{
		/// <summary>
		/// Area of a monitor on the desktop, and the part of it that windows may use (without
		/// the taskbar). cbSize must hold Marshal.SizeOf(MONITORINFO) before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MONITORINFO
		{
			public int       cbSize;
			public Win32.RECT rcMonitor;
			public Win32.RECT rcWork;
			public int       dwFlags;
		}

		/// <summary>
		/// Finds the monitor that holds the largest part of a rectangle
		/// </summary>
		/// <param name="lprc">Rectangle in desktop coordinates</param>
		/// <param name="dwFlags">When the rectangle touches no monitor: 0 for a zero handle, 1 for the primary, 2 for the nearest</param>
		/// <returns>Monitor handle</returns>
		[DllImport("User32.dll")]
		public static extern IntPtr MonitorFromRect( ref Win32.RECT lprc, int dwFlags );

		/// <summary>
		/// Reads the area and work area of a monitor
		/// </summary>
		/// <param name="hMonitor">Handle from MonitorFromRect</param>
		/// <param name="lpmi">Receives the areas</param>
		/// <returns>false if the handle is no monitor</returns>
		[DllImport("User32.dll")]
		public static extern bool GetMonitorInfo( IntPtr hMonitor, ref MONITORINFO lpmi );
	}
}
