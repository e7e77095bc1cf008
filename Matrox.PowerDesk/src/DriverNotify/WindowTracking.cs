using System;
using System.Diagnostics;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;


namespace Matrox.PowerDesk.DriverNotify
{
	/// <summary>
	/// Carries out the driver's window tracking requests: on start, the driver is told where the
	/// windows of the process it asks about are, and window object tracking is turned on; on
	/// stop, it is turned off.
	/// </summary>
	internal class WindowTracking
	{
		private WindowTracking()
		{
		}

		public static void Start(IPowerDeskCompatibleDisplay display)
		{
			try
			{
				WindowTrack track = new WindowTrack(display.Name);
				// The driver names the process whose windows it tracks.
				Process process = Process.GetProcessById(track.PID);

				IntPtr handle = process.MainWindowHandle;
				if (handle != IntPtr.Zero)
				{
					Win32.RECT rect = new Win32.RECT();
					Win32Windows.GetWindowRect(handle, ref rect);

					gcWindowData data = new gcWindowData();
					data.hWindow = handle;
					data.pRectWindow.left = rect.left;
					data.pRectWindow.top = rect.top;
					data.pRectWindow.right = rect.right;
					data.pRectWindow.bottom = rect.bottom;

					track.UpdateWindowList(process.ProcessName, new gcWindowData[] { data }, 1);
				}

				WndObjectSetup setup = new WndObjectSetup(display.Name);
				setup.Enable = true;
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}
		}

		public static void Stop(IPowerDeskCompatibleDisplay display)
		{
			try
			{
				WndObjectSetup setup = new WndObjectSetup(display.Name);
				setup.Enable = false;
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}
		}
	}
}
