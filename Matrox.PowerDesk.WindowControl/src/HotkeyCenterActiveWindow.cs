/*
 * Moves the foreground window's topmost ancestor so it is centred on the screen area it overlaps
 * most, keeping its size and z-order. Activate climbs GetParent to that ancestor and passes it to
 * CenterThisWindow. That method picks the display whose work area shares the largest intersection
 * with the window, narrows to the best output when the display is PowerDesk-compatible, and asks
 * GetCenteredWindowRect for the new top-left corner before calling SetWindowPos.
 */
using System;
using System.Drawing;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.WindowControl
{
	internal class HotkeyCenterActiveWindow : MarshalByRefObject, IHotkeysItem
	{
    /// <summary>
    /// Passed together with SWP_NOZORDER and SWP_NOSIZE, so the SetWindowPos call changes only the
    /// position and leaves the owner windows' z-order as it is.
    /// </summary>
    private const int SWP_NOOWNERZORDER = 0x0200;

		#region IHotkeysItem Members

    string IHotkeysItem.Name
		{
			get
			{
        return StaticManagers.StringManager.GetString("HotkeysItem.WindowControl.CenterActiveWindow.Name");
      }
    }

    string IHotkeysItem.Description
		{
			get
			{
        return StaticManagers.StringManager.GetString("HotkeysItem.WindowControl.CenterActiveWindow.Description");
      }
    }

    string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "CenterActiveWindow";
			}
		}

    IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
        return new IHotkeysItem[0];
      }
    }

    bool IHotkeysItem.Supported
		{
			get
			{
        return true;
      }
    }

    void IHotkeysItem.Activate()
		{
      IntPtr hWnd = Win32Windows.GetForegroundWindow();

      IntPtr parent;
      // The loop ends when GetParent returns zero, leaving root at the topmost window of the
      // chain; a window without a parent is used as is.
      IntPtr root = hWnd;
      do
			{
        parent = Win32Windows.GetParent(root);
        if (parent != IntPtr.Zero)
          root = parent;
      } while (parent != IntPtr.Zero);

      CenterThisWindow(root);
    }

    private void CenterThisWindow(IntPtr hWnd)
		{
      // Minimized and maximized windows are left where they are.
      if (Win32Windows.IsIconic(hWnd) || Win32Windows.IsZoomed(hWnd))
        return;

      Win32.RECT rect = new Win32.RECT();
      Win32Windows.GetWindowRect(hWnd, ref rect);
      Rectangle windowRect = Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);

      IAttachedDisplay biggestOverlapDisplay = null;
      int biggestOverlapSize = 0;
      foreach (IAttachedDisplay display in AttachedDisplay.All)
			{
        Rectangle tempRect = windowRect;
        tempRect.Intersect(display.WorkArea);
        int tempOverlapSize = tempRect.Width * tempRect.Height;
        // The comparison is strict, so a display must overlap the window by more than zero pixels
        // to be chosen, and on a tie the earlier display in AttachedDisplay.All wins.
        if (biggestOverlapSize < tempOverlapSize)
				{
          biggestOverlapSize = tempOverlapSize;
          biggestOverlapDisplay = display;
        }
      }

      // No display overlaps the window, so there is nothing to centre it on.
      if (biggestOverlapDisplay == null)
        return;

      Rectangle displayArea = biggestOverlapDisplay.Area; //Desktop is pixel aligned, so no need to realign display size on Weathervane card
      if (PowerDeskCompatibleDisplay.IsCompatible(biggestOverlapDisplay))
      {
        //On a video wall, there is the possibility that the window is inside the desktop i.e. it overlaps a single output
        //therefore we need to check to which output it belongs
        IAttachedOutput biggestOverlapOutput = null;
        int biggestOutputOverlapSize = 0;
        // Within a compatible display, the target becomes the work area of the output with the
        // largest overlap, chosen by the same rule as the display loop.
        foreach (IAttachedOutput output in PowerDeskCompatibleDisplay.FromDisplay(biggestOverlapDisplay).AttachedOutputs)
        {
          Rectangle tempRect = windowRect;
          tempRect.Intersect(output.WorkArea);
          int tempOverlapSize = tempRect.Width * tempRect.Height;
          if (biggestOutputOverlapSize < tempOverlapSize)
          {
            biggestOutputOverlapSize = tempOverlapSize;
            biggestOverlapOutput = output;
          }
        }

        displayArea = biggestOverlapOutput.WorkArea;
      }

      GetCenteredWindowRect(ref windowRect, displayArea);

      Win32Windows.SetWindowPos(hWnd, IntPtr.Zero, windowRect.Left, windowRect.Top, 0, 0, Win32.SWP_NOZORDER | Win32.SWP_NOSIZE | SWP_NOOWNERZORDER);
    }

    private void GetCenteredWindowRect(ref Rectangle windowRect, Rectangle workArea)
		{
      int width = workArea.Width;
      int height = workArea.Height;
      int deltaWidth = width - windowRect.Width;
      int deltaHeight = height - windowRect.Height;
      // Half of the spare room goes on each side, clamped so the window never starts left of or
      // above the area. Example: an area at left 0 and width 1920 with a window width of 800 gives
      // a delta of 1120 and x of 560; a window 2000 wide gives a delta of -80 and x = max(0, -40)
      // = 0.
      int x = Math.Max(workArea.Left, workArea.Left + deltaWidth/2);
      int y = Math.Max(workArea.Top, workArea.Top + deltaHeight/2);
      windowRect.Location = new Point(x, y);
    }

    #endregion
	}
}
