/*
 * Keeps one OverlayWindow in unmanaged memory, builds it in place, passes visibility queries and
 * changes to it, and on Dispose hides it before freeing the memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk
{
	public class OverlayWindowManager
	{
		unsafe OverlayWindow*			m_poOverlayWnd;

		unsafe public OverlayWindowManager(int left, int top, int right, int bottom)
		{
			OverlayWindow* window = (OverlayWindow*)Marshal.AllocHGlobal(sizeof(OverlayWindow));
			try
			{
				*window = new OverlayWindow(left, top, right, bottom);
			}
			catch
			{
				// If the constructor throws, the block is freed before rethrowing so it does not
				// leak.
				Marshal.FreeHGlobal((IntPtr)window);
				throw;
			}
			this.m_poOverlayWnd = window;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool IsVisible()
		{
			return m_poOverlayWnd->IsVisible();
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool Show([MarshalAs(UnmanagedType.U1)] bool visible)
		{
			return m_poOverlayWnd->Show(visible);
		}
		
		public void Dispose()
		{
			unsafe
			{
				if (m_poOverlayWnd != null)
				{
					// Setting the pointer to null afterwards makes a second Dispose do nothing.
					m_poOverlayWnd->Show(false);
					Marshal.FreeHGlobal((IntPtr)m_poOverlayWnd);
					m_poOverlayWnd = null;
				}
			}
			GC.SuppressFinalize(this);
		}

	}

}
