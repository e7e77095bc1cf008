using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32 window calls we need access to.
	/// </summary>
	public class Win32Windows
	{
		/// <summary>
		/// Window handle that sends or posts a message to every top-level window
		/// </summary>
		public const int HWND_BROADCAST = 0xffff;

		/// <summary>
		/// Finds a top-level window by class name and caption
		/// </summary>
		/// <returns>Window handle, 0 if there is none</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int FindWindow( string lpClassName, string lpWindowName );

		/// <summary>
		/// Waits until a started program has made its windows and waits for input, at most
		/// dwMilliseconds
		/// </summary>
		/// <returns>0 when it waits for input, 0x102 after the time is up, -1 on failure</returns>
		[DllImport("User32.dll")]
		public static extern int WaitForInputIdle( IntPtr hProcess, int dwMilliseconds );

		/// <summary>
		/// Puts a message in the queue of a window and returns at once
		/// </summary>
		/// <returns>Nonzero on success</returns>
		[DllImport("User32.dll")]
		public static extern int PostMessage( int hWnd, uint Msg, int wParam, IntPtr lParam );

		/// <summary>
		/// Sends a message and waits for it to be handled, at most uTimeout milliseconds per
		/// window
		/// </summary>
		/// <returns>Nonzero on success</returns>
		[DllImport("User32.dll")]
		public static extern int SendMessageTimeout(
			int    hWnd,
			uint   Msg,
			int    wParam,
			IntPtr lParam,
			int    fuFlags,
			int    uTimeout,
			IntPtr lpdwResult
			);

		/// <summary>
		/// Gets the message number for a name, the same for every program that asks
		/// </summary>
		/// <returns>Number from 0xC000 to 0xFFFF, 0 on failure</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern uint RegisterWindowMessage( string lpString );

		/// <summary>
		/// Brings a window to the front and gives it the keyboard
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool SetForegroundWindow( IntPtr hWnd );

		/// <summary>
		/// Window in front, that has the keyboard
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Window that covers the whole desktop, behind all others
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr GetDesktopWindow();

		/// <summary>
		/// Parent or owner of a window, zero for a top-level window without owner
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr GetParent( IntPtr hWnd );

		/// <summary>
		/// Reads a value of a window, such as Win32.GWL_STYLE
		/// </summary>
		[DllImport("User32.dll")]
		public static extern int GetWindowLong( IntPtr hWnd, int nIndex );

		/// <summary>
		/// Sets a value of a window, such as Win32Constants.GWL_EXSTYLE
		/// </summary>
		/// <returns>The previous value</returns>
		[DllImport("User32.dll")]
		public static extern int SetWindowLong( IntPtr hWnd, int nIndex, int dwNewLong );

		/// <summary>
		/// True if the window is minimized
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool IsIconic( IntPtr hWnd );

		/// <summary>
		/// True if the window is maximized
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool IsZoomed( IntPtr hWnd );

		/// <summary>
		/// Reads the area of a window in screen coordinates
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool GetWindowRect( IntPtr hWnd, ref Win32.RECT lpRect );

		/// <summary>
		/// Moves, sizes and orders a window
		/// </summary>
		/// <param name="uFlags">Win32.SWP_ flags</param>
		[DllImport("User32.dll")]
		public static extern bool SetWindowPos(
			IntPtr hWnd,
			IntPtr hWndInsertAfter,
			int    X,
			int    Y,
			int    cx,
			int    cy,
			int    uFlags
			);

		/// <summary>
		/// Show state and restored, minimized and maximized positions of a window. length must
		/// hold Marshal.SizeOf(WINDOWPLACEMENT).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct WINDOWPLACEMENT
		{
			public int        length;
			public int        flags;
			public int        iShowCmd;
			public Win32.POINT ptMinPosition;
			public Win32.POINT ptMaxPosition;
			public Win32.RECT  rcNormalPosition;
		}

		[DllImport("User32.dll")]
		public static extern bool GetWindowPlacement( IntPtr hWnd, out WINDOWPLACEMENT lpwndpl );

		[DllImport("User32.dll")]
		public static extern bool SetWindowPlacement( IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl );

		/// <summary>
		/// Called for each child window; return false to stop.
		/// </summary>
		public delegate bool CallBack_EnumChildWindows( IntPtr hWnd, IntPtr lParam );

		/// <summary>
		/// Calls lpEnumFunc for each child window of hWndParent, children of children included
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool EnumChildWindows( IntPtr hWndParent, CallBack_EnumChildWindows lpEnumFunc, IntPtr lParam );

		/// <summary>
		/// Reads the class name of a window into lpClassName, at most nMaxCount characters
		/// </summary>
		/// <returns>Number of characters copied</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int GetClassName( IntPtr hWnd, StringBuilder lpClassName, int nMaxCount );

		/// <summary>
		/// Reads the caption of a window into lpString, at most nMaxCount characters
		/// </summary>
		/// <returns>Number of characters copied</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int GetWindowText( IntPtr hWnd, StringBuilder lpString, int nMaxCount );

		/// <summary>
		/// Moves the mouse cursor to a point of the desktop
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool SetCursorPos( int X, int Y );

		/// <summary>
		/// Plays a system sound; -1 for the simple beep
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool MessageBeep( int uType );

		/// <summary>
		/// Marks an area of a window to be painted again; a zero window means every window.
		/// </summary>
		[DllImport("User32.dll")]
		private static extern bool InvalidateRect( IntPtr hWnd, IntPtr lpRect, bool bErase );

		/// <summary>
		/// Paints the whole desktop and every window on it again, e.g. after the text
		/// smoothing changed.
		/// </summary>
		public static void ForceDesktopRedraw()
		{
			InvalidateRect(IntPtr.Zero, IntPtr.Zero, true);
		}
	}
}
