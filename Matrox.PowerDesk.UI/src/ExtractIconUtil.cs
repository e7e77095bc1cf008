/*
 * Returns shell icons as Icon objects. GetIcon asks SHGetFileInfo for the large or small icon
 * Windows associates with a path, and GetSysIcon extracts the icon at a given index from
 * Shell32.dll with ExtractIcon.
 */
#region Using Directives
using System;
using System.Runtime.InteropServices;
using System.Drawing;


using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.Escapes;


#endregion

namespace Matrox.PowerDesk.UI
{
    public class ExtractIconUtil
    {
        public static System.Drawing.Icon GetIcon(string strPath, bool bSmall)
        {
            Win32Shell.SHFILEINFO shinfo = new
           Win32Shell.SHFILEINFO(true);
            Win32Shell.ShellGetFileInfoOptions flags =
           Win32Shell.ShellGetFileInfoOptions.Icon |
                             Win32Shell.ShellGetFileInfoOptions.UseFileAttributes;

            if (bSmall)
                flags |= Win32Shell.ShellGetFileInfoOptions.SmallIcon;


            // With UseFileAttributes, the shell does not need the file to exist; the path's
            // extension and the attribute argument decide the icon.
            Win32Shell.SHGetFileInfo(strPath, 256u, out shinfo,
               (uint)Marshal.SizeOf(shinfo), flags);

            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
            DestroyIcon(shinfo.hIcon);
            return icon;
        }

        [DllImport("User32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static System.Drawing.Icon GetSysIcon(int icNo)
        {
            IntPtr icHnd = Win32Shell.ExtractIcon(Win32Kernel.GetModuleHandle(string.Empty), "Shell32.dll", icNo);

            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(icHnd).Clone();
            DestroyIcon(icHnd);
            return icon;
        }

    }
}
