/*
 * Hotkey item that sends windows to the next screen region in a fixed cyclic order. Each
 * non-compatible display counts as one region, and each PowerDesk-compatible display contributes
 * one region per attached output. Activate finds the foreground window's topmost ancestor and
 * passes it, then each of its descendants through EnumChildWindows, to SwapThisWindow. That
 * callback skips minimized, hidden, child, untitled and a few named windows. It then finds the
 * region the window overlaps most and hands the old and the next work areas to
 * MoveWindowToNewArea, which shifts the restored rectangle or re-maximizes the window through
 * MoveMaximizedWindow.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.WindowControl
{
	internal class HotkeySwapActiveWindow : MarshalByRefObject, IHotkeysItem
	{
		#region IHotkeysItem Members

    string IHotkeysItem.Name
		{
			get
			{
        return StaticManagers.StringManager.GetString("HotkeysItem.WindowControl.SwapActiveWindow.Name");
      }
    }

    string IHotkeysItem.Description
		{
			get
			{
        return StaticManagers.StringManager.GetString("HotkeysItem.WindowControl.SwapActiveWindow.Description");
      }
    }

    string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "SwapActiveWindow";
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
        bool supported = false;
        // Supported when there is more than one display, or when the single display is
        // PowerDesk-compatible with more than one output; in both cases there is a second region
        // to swap to.
        if (AttachedDisplay.All.Length > 1)
          supported = true;
        else
        {
          IAttachedDisplay disp = AttachedDisplay.All[0];
          if (PowerDeskCompatibleDisplay.IsCompatible(disp))
          {
            IPowerDeskCompatibleDisplay pdCompatDisp = PowerDeskCompatibleDisplay.FromDisplay(disp);
            if (pdCompatDisp.AttachedOutputs.Length > 1)
              supported = true;
          }
        }
        return supported;
      }
    }

    void IHotkeysItem.Activate()
		{
      IntPtr hWnd = Win32Windows.GetForegroundWindow();

      int lStyle = Win32Windows.GetWindowLong(hWnd, Win32.GWL_STYLE);
      IntPtr parent = Win32Windows.GetParent(hWnd);
      // True when the foreground window lacks WS_CHILD yet GetParent still returns a window; that
      // window and its descendants are processed here before the walk to the root below.
      if ((((~lStyle) & (Win32.WS_CHILD)) == (Win32.WS_CHILD)) &&
           (parent != IntPtr.Zero))
			{
        //If it's a child window, move the parent as well.
        SwapThisWindow(hWnd, IntPtr.Zero);
        Win32Windows.EnumChildWindows(hWnd, new Win32Windows.CallBack_EnumChildWindows(SwapThisWindow), IntPtr.Zero);
      }

      IntPtr parent2;
      IntPtr root = hWnd;
      // Climbs GetParent until it returns zero, so root ends as the topmost window in the chain.
      do
      {
        parent2 = Win32Windows.GetParent(root);
        if (parent2 != IntPtr.Zero)
          root = parent2;
      } while (parent2 != IntPtr.Zero);

      SwapThisWindow(root, IntPtr.Zero);
      // EnumChildWindows calls SwapThisWindow for every descendant, but those carrying WS_CHILD
      // fail its style test and are not moved.
      Win32Windows.EnumChildWindows(root, new Win32Windows.CallBack_EnumChildWindows(SwapThisWindow), IntPtr.Zero);
    }

    /// <summary>
    /// Matches the EnumChildWindows callback signature and always returns true, so enumeration
    /// carries on over every child.
    /// </summary>
    private bool SwapThisWindow(IntPtr hWnd, IntPtr lParam)
    {
      if (Win32Windows.IsIconic(hWnd))
        return true;

      StringBuilder classnameBuilder = new StringBuilder();
      Win32Windows.GetClassName(hWnd, classnameBuilder, classnameBuilder.Capacity);
      string classname = classnameBuilder.ToString().ToLower();
      // Windows whose class name, compared in lower case, is one of these two are never moved.
      if (classname != "progman" &&
          classname != "msime98toolbar")
      {
        int lStyle = Win32Windows.GetWindowLong(hWnd, Win32.GWL_STYLE);
        // Only visible windows without WS_CHILD go on to be moved.
        if ((((lStyle) & (Win32.WS_VISIBLE)) == (Win32.WS_VISIBLE)) &&
            (((~lStyle) & (Win32.WS_CHILD)) == (Win32.WS_CHILD)))
        {
          StringBuilder titleBuilder = new StringBuilder();
          Win32Windows.GetWindowText(hWnd, titleBuilder, titleBuilder.Capacity);
          string title = titleBuilder.ToString();
          // Windows with an empty title are skipped, and so is the one with the listed title.
          if (title != "" &&
              title != "msime98mode")
          {
            Win32.RECT rect = new Win32.RECT();
            Win32Windows.GetWindowRect(hWnd, ref rect);
            Rectangle windowRect = Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);

            ArrayList displaysAndOutputsList = BuildDisplaysAndOutputsList();
            // With a single region there is nowhere to move the window.
            if (displaysAndOutputsList.Count == 1)
              return true; //Whatever you clicked on will be returned since you only have one monitor on the desktop and no PD outputs

            int biggestOverlapIndex = -1;
            Rectangle biggestOverlap = new Rectangle(0,0,0,0);
            for (int i = 0; i < displaysAndOutputsList.Count; i++)
            {
              //Figure out on which display or output the window is covering the most surface, base the math
              //on the area covered (i.e.the intersection) between the window and the display/output areas
              Rectangle rectTmp = windowRect;
              GetAreasFromDisplayOrOutput(displaysAndOutputsList[i], out Rectangle area, out _);
              rectTmp.Intersect(area);
              // Overlap is measured against each region's full Area, not its work area. The
              // comparison is strict, so a zero overlap never selects a region and ties keep the
              // earlier index; a window lying off every region leaves biggestOverlapIndex at -1.
              if (biggestOverlap.Width * biggestOverlap.Height < rectTmp.Width * rectTmp.Height)
							{
								biggestOverlap = rectTmp;
                biggestOverlapIndex = i;
              }
            }
            
            if (biggestOverlapIndex != -1)
            {
              //There is an overlap, calculate which displays are to be sent from/to
              int maxSwapIndex = biggestOverlapIndex + 1;
              // Wraps around to the first region after the last one. Example: with three regions,
              // a window mostly on index 2 moves to index 0.
              if (maxSwapIndex == displaysAndOutputsList.Count)
                maxSwapIndex = 0;

              //Get the two work areas of interest
              GetAreasFromDisplayOrOutput(displaysAndOutputsList[biggestOverlapIndex], out _, out Rectangle oldWorkArea);
							GetAreasFromDisplayOrOutput(displaysAndOutputsList[maxSwapIndex], out _, out Rectangle newWorkArea);

              //Move window according to the work area
              MoveWindowToNewArea(hWnd, oldWorkArea, newWorkArea);
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Works on the restored rectangle kept in WINDOWPLACEMENT rather than on the window's current
    /// on-screen rectangle.
    /// </summary>
    private void MoveWindowToNewArea(IntPtr hWnd, Rectangle oldWorkArea, Rectangle newWorkArea)
    {
      //Get the current window placement
      Win32Windows.WINDOWPLACEMENT oldWindowPlacement = new Win32Windows.WINDOWPLACEMENT();
      // Win32 requires length to be set before GetWindowPlacement and SetWindowPlacement are
      // called.
      oldWindowPlacement.length = Marshal.SizeOf(typeof(Win32Windows.WINDOWPLACEMENT));
      Win32Windows.GetWindowPlacement(hWnd, out oldWindowPlacement);

			//Windows does not resize maximized windows to their restored size. So
      //the best way is a default maximize to ensure that the window takes the proper area.
      if (Win32Windows.IsZoomed(hWnd) && (oldWindowPlacement.rcNormalPosition.bottom - oldWindowPlacement.rcNormalPosition.top) > (oldWorkArea.Height / 2))
      {
        MoveMaximizedWindow(hWnd, oldWorkArea, newWorkArea);
      }
			else
			{
				Rectangle rcCurWindow = Rectangle.FromLTRB(oldWindowPlacement.rcNormalPosition.left,
					oldWindowPlacement.rcNormalPosition.top,
					oldWindowPlacement.rcNormalPosition.right,
					oldWindowPlacement.rcNormalPosition.bottom);

				TranslateWindowPosition(ref rcCurWindow, oldWorkArea, newWorkArea);

				// length is set again because the structure was filled by the out call above.
				oldWindowPlacement.length = Marshal.SizeOf(typeof(Win32Windows.WINDOWPLACEMENT));
				oldWindowPlacement.rcNormalPosition.left = rcCurWindow.Left;
				oldWindowPlacement.rcNormalPosition.top = rcCurWindow.Top;
				oldWindowPlacement.rcNormalPosition.right = rcCurWindow.Right;
				oldWindowPlacement.rcNormalPosition.bottom = rcCurWindow.Bottom;
				Win32Windows.SetWindowPlacement(hWnd, ref oldWindowPlacement);
			}
    }

    /// <summary>
    /// Shifts the window by the offset between the two work-area origins, then pulls it back so
    /// that at least 50 pixels across and 20 down stay inside the new area. Example: with an old
    /// area at left 0 and a new area at left 1920 ending at right 3200, a window at left 1800 moves
    /// to 3720; since 3770 &gt; 3200 it is shifted by -570, to 3150.
    /// </summary>
    private void TranslateWindowPosition(ref Rectangle windowRect, Rectangle oldWorkArea, Rectangle newWorkArea)
    {
      windowRect.Offset(newWorkArea.Left - oldWorkArea.Left, newWorkArea.Top - oldWorkArea.Top);
      if (windowRect.Left + 50> newWorkArea.Right)
        //Account for something greater than 50 pixels i.e. the resize handle
        windowRect.Offset(newWorkArea.Right - windowRect.Left - 50, 0);
      if (windowRect.Top + 20> newWorkArea.Bottom)
        //Account for something greater than 20 pixels i.e. the titlebar.
        windowRect.Offset(0, newWorkArea.Bottom - windowRect.Top - 20);
    }

    /// <summary>
    /// Makes two SetWindowPlacement calls: the first shows the window normally, filling the new
    /// work area, and the second maximizes it there while setting its restored rectangle to the
    /// translated old one.
    /// </summary>
    private void MoveMaximizedWindow(IntPtr hWnd, Rectangle oldWorkArea, Rectangle newWorkArea)
    {
      Win32Windows.WINDOWPLACEMENT oldWindowPlacement = new Win32Windows.WINDOWPLACEMENT();
      oldWindowPlacement.length = Marshal.SizeOf(typeof(Win32Windows.WINDOWPLACEMENT));
      Win32Windows.GetWindowPlacement(hWnd, out oldWindowPlacement);
      Rectangle rcOldWindow = Rectangle.FromLTRB(oldWindowPlacement.rcNormalPosition.left,
                                                 oldWindowPlacement.rcNormalPosition.top,
                                                 oldWindowPlacement.rcNormalPosition.right,
                                                 oldWindowPlacement.rcNormalPosition.bottom);

      TranslateWindowPosition(ref rcOldWindow, oldWorkArea, newWorkArea);

      oldWindowPlacement.length = Marshal.SizeOf(typeof(Win32Windows.WINDOWPLACEMENT));
      oldWindowPlacement.rcNormalPosition.left = newWorkArea.Left;
      oldWindowPlacement.rcNormalPosition.top = newWorkArea.Top;
      oldWindowPlacement.rcNormalPosition.right = newWorkArea.Right;
      oldWindowPlacement.rcNormalPosition.bottom = newWorkArea.Bottom;
      oldWindowPlacement.iShowCmd = Win32.SW_SHOWNORMAL;
      Win32Windows.SetWindowPlacement(hWnd, ref oldWindowPlacement); //Use SetWindowPlacement so that the restored size is properly moved

      oldWindowPlacement.length = Marshal.SizeOf(typeof(Win32Windows.WINDOWPLACEMENT));
      oldWindowPlacement.rcNormalPosition.left = rcOldWindow.Left;
      oldWindowPlacement.rcNormalPosition.top = rcOldWindow.Top;
      oldWindowPlacement.rcNormalPosition.right = rcOldWindow.Right;
      oldWindowPlacement.rcNormalPosition.bottom = rcOldWindow.Bottom;
      oldWindowPlacement.iShowCmd = Win32.SW_SHOWMAXIMIZED;
      Win32Windows.SetWindowPlacement(hWnd, ref oldWindowPlacement); //Use SetWindowPlacement so that the maximized state is properly moved
    }

    /// <summary>
    /// Flattens the screen into regions in AttachedDisplay.All order, replacing each compatible
    /// display with its outputs in AttachedOutputs order. The list therefore mixes IAttachedDisplay
    /// and IAttachedOutput objects, which is why GetAreasFromDisplayOrOutput takes an object.
    /// </summary>
    private ArrayList BuildDisplaysAndOutputsList()
    {
      ArrayList displayAndOutputsList = new ArrayList();
      foreach (IAttachedDisplay display in AttachedDisplay.All)
			{
        if (PowerDeskCompatibleDisplay.IsCompatible(display))
        {      
          IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
          displayAndOutputsList.AddRange(pdDisplay.AttachedOutputs);
        }
        else
          displayAndOutputsList.Add(display);
      }
      return displayAndOutputsList;
    }

    /// <summary>
    /// Anything that is not an IAttachedDisplay is treated as an IAttachedOutput, matching the two
    /// kinds of entries that BuildDisplaysAndOutputsList adds.
    /// </summary>
    private void GetAreasFromDisplayOrOutput(object displayOrOutput, out Rectangle area, out Rectangle workArea)
    {
      IAttachedDisplay disp = displayOrOutput as IAttachedDisplay;
      if (disp != null)
      {
        area = disp.Area;
        workArea = disp.WorkArea;
      }
      else
      {
        IAttachedOutput output = displayOrOutput as IAttachedOutput;
        area = output.Area;
        workArea = output.WorkArea;
      }
    }

    #endregion
	}
}
