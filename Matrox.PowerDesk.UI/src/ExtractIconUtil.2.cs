/*
 * Fetches icons from the Windows shell as managed Icon objects: GetIcon asks SHGetFileInfo for the
 * icon that goes with a path, and GetSysIcon takes one by index from Shell32.dll. Both clone the
 * native icon into an Icon that owns its own data, then free the native handle with DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Matrox.PowerDesk.UI
{
	public class ExtractIconUtil
	{
		public static Icon GetIcon(string strPath, bool bSmall)
		{
            Win32Wrapper.Win32Shell.SHFILEINFO shinfo = new Win32Wrapper.Win32Shell.SHFILEINFO(true);
		    // SHGFI_USEFILEATTRIBUTES lets the shell choose the icon from the path and the given
		    // attributes, so the path need not name an existing file.
		    Win32Wrapper.Win32Shell.ShellGetFileInfoOptions flags = Win32Wrapper.Win32Shell.ShellGetFileInfoOptions.SHGFI_ICON | 
                                                                    Win32Wrapper.Win32Shell.ShellGetFileInfoOptions.SHGFI_USEFILEATTRIBUTES;
		    if (bSmall)
			    flags |= Win32Wrapper.Win32Shell.ShellGetFileInfoOptions.SHGFI_SMALLICON;
        
            Win32Wrapper.Win32Shell.SHGetFileInfo(strPath, 256, out shinfo, (uint)Marshal.SizeOf(shinfo), flags);

		    // Icon.FromHandle does not take ownership of the handle, so the Clone is what lets the
		    // next line destroy it while the returned icon stays usable.
		    Icon icon = (Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
		    DestroyIcon(shinfo.hIcon);
		    return icon;
		}

        [DllImport("User32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// icNo is the zero-based icon index inside Shell32.dll.
        /// </summary>
        public static Icon GetSysIcon(int icNo)
        {
            IntPtr hIcon = Win32Wrapper.Win32Shell.ExtractIcon(Win32Wrapper.Win32Kernel.GetModuleHandle(string.Empty), @"Shell32.dll", icNo);
            Icon icon = (Icon)System.Drawing.Icon.FromHandle(hIcon).Clone();
            DestroyIcon(hIcon);
            return icon;
        }
    }
}
