using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32 shell calls we need access to.
	/// </summary>
	public class Win32Shell
	{
		/// <summary>
		/// Information on a file, filled by SHGetFileInfo
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int    iIcon;
			public uint   dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
			public string szTypeName;

			/// <summary>
			/// Starts empty; the argument only tells a constructor call from the default value.
			/// </summary>
			public SHFILEINFO(bool empty)
			{
				hIcon = IntPtr.Zero;
				iIcon = 0;
				dwAttributes = 0;
				szDisplayName = "";
				szTypeName = "";
			}
		}

		/// <summary>
		/// What SHGetFileInfo returns
		/// </summary>
		[Flags]
		public enum ShellGetFileInfoOptions : uint
		{
			/// <summary>
			/// The icon, in SHFILEINFO.hIcon; destroy it after use
			/// </summary>
			Icon              = 0x000000100,
			/// <summary>
			/// With Icon, the small icon
			/// </summary>
			SmallIcon         = 0x000000001,
			/// <summary>
			/// The file need not exist: the icon comes from the name and the attributes given
			/// </summary>
			UseFileAttributes = 0x000000010
		}

		/// <summary>
		/// Gets the icon and names of a file
		/// </summary>
		/// <param name="pszPath">Path of the file</param>
		/// <param name="dwFileAttributes">Attributes, used with UseFileAttributes</param>
		/// <param name="psfi">Receives the information</param>
		/// <param name="cbFileInfo">Marshal.SizeOf(SHFILEINFO)</param>
		/// <param name="uFlags">What to get</param>
		/// <returns>Nonzero on success</returns>
		[DllImport("Shell32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(
			string                  pszPath,
			uint                    dwFileAttributes,
			out SHFILEINFO          psfi,
			uint                    cbFileInfo,
			ShellGetFileInfoOptions uFlags
			);

		/// <summary>
		/// Gets an icon held in a program or library
		/// </summary>
		/// <param name="hInst">Handle of the calling module</param>
		/// <param name="lpszExeFileName">Program or library holding the icon</param>
		/// <param name="nIconIndex">Index of the icon</param>
		/// <returns>Icon handle, zero if there is none</returns>
		[DllImport("Shell32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr ExtractIcon( IntPtr hInst, string lpszExeFileName, int nIconIndex );

		/// <summary>
		/// Tells the shell that something changed
		/// </summary>
		/// <param name="wEventId">SHCNE_ event</param>
		/// <param name="uFlags">SHCNF_ flags, the kind of dwItem1 and dwItem2</param>
		[DllImport("Shell32.dll")]
		private static extern void SHChangeNotify( int wEventId, int uFlags, IntPtr dwItem1, IntPtr dwItem2 );

		private const int SHCNE_ASSOCCHANGED = 0x08000000;
		private const int SHCNF_IDLIST       = 0x0000;

		/// <summary>
		/// Makes the shell drop its icon cache and draw the icons again, e.g. after the colour
		/// depth changed.
		/// </summary>
		public static void RebuildShellIconCache()
		{
			SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
		}
	}
}
