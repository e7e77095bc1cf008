using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32 display device and display mode calls we need access to.
	/// </summary>
	public class Win32Display
	{
		/// <summary>
		/// Position of a display on the desktop
		/// </summary>
		public struct POINTL
		{
			public int x;
			public int y;
		}

		/// <summary>
		/// The printer fields and the display position share one block, as in the native union.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct DEVMODE_union
		{
			[FieldOffset(0)]  public short dmOrientation;
			[FieldOffset(2)]  public short dmPaperSize;
			[FieldOffset(4)]  public short dmPaperLength;
			[FieldOffset(6)]  public short dmPaperWidth;
			[FieldOffset(0)]  public POINTL dmPosition;
		}

		/// <summary>
		/// Display mode. dmSize must hold Marshal.SizeOf(DEVMODE) before each call, and dmFields
		/// tells which of the members below are meaningful (DM_ constants).
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct DEVMODE
		{
			private const int CCHDEVICENAME = 32;
			private const int CCHFORMNAME = 32;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHDEVICENAME)]
			public String dmDeviceName;
			public Int16 dmSpecVersion;
			public Int16 dmDriverVersion;
			public Int16 dmSize;
			public Int16 dmDriverExtra;
			public Int32 dmFields;
			public DEVMODE_union u;
			public Int16 dmScale;
			public Int16 dmCopies;
			public Int16 dmDefaultSource;
			public Int16 dmPrintQuality;
			public Int16 dmColor;
			public Int16 dmDuplex;
			public Int16 dmYResolution;
			public Int16 dmTTOption;
			public Int16 dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHFORMNAME)]
			public String dmFormName;
			public Int16 dmLogPixels;
			public Int32 dmBitsPerPel;
			public Int32 dmPelsWidth;
			public Int32 dmPelsHeight;
			public Int32 dmDisplayFlags;
			public Int32 dmDisplayFrequency;
			public Int32 dmICMMethod;
			public Int32 dmICMIntent;
			public Int32 dmMediaType;
			public Int32 dmDitherType;
			public Int32 dmReserved1;
			public Int32 dmReserved2;
			public Int32 dmPanningWidth;
			public Int32 dmPanningHeight;
		}

		/// <summary>
		/// Bits of DEVMODE.dmFields
		/// </summary>
		public const int DM_POSITION         = 0x00000020;
		public const int DM_BITSPERPEL       = 0x00040000;
		public const int DM_PELSWIDTH        = 0x00080000;
		public const int DM_PELSHEIGHT       = 0x00100000;
		public const int DM_DISPLAYFREQUENCY = 0x00400000;

		/// <summary>
		/// Display device: an adapter output when EnumDisplayDevices is given no device name, a
		/// monitor when it is given the name of an output. cb must hold
		/// Marshal.SizeOf(DISPLAY_DEVICE) before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct DISPLAY_DEVICE
		{
			public int cb;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string DeviceName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string DeviceString;
			public int StateFlags;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string DeviceID;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string DeviceKey;
		}

		/// <summary>
		/// Bits of DISPLAY_DEVICE.StateFlags
		/// </summary>
		public const int DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x00000001;
		public const int DISPLAY_DEVICE_PRIMARY_DEVICE      = 0x00000004;
		public const int DISPLAY_DEVICE_MIRRORING_DRIVER    = 0x00000008;
		public const int DISPLAY_DEVICE_REMOVABLE           = 0x00000020;

		/// <summary>
		/// Mode number for EnumDisplaySettings beside 0, 1, 2...: the mode in use. -2 gives the
		/// mode stored in the registry.
		/// </summary>
		public const int ENUM_CURRENT_SETTINGS  = -1;

		/// <summary>
		/// Flags of ChangeDisplaySettingsEx. CDS_UPDATEREGISTRY with CDS_NORESET only stores the
		/// mode; a later ResetAllDisplaySettings applies what is stored. CDS_TEST only checks.
		/// </summary>
		public const int CDS_UPDATEREGISTRY = 0x00000001;
		public const int CDS_TEST           = 0x00000002;
		public const int CDS_SET_PRIMARY    = 0x00000010;
		public const int CDS_RESET          = 0x40000000;
		public const int CDS_NORESET        = 0x10000000;

		/// <summary>
		/// Return value of ChangeDisplaySettingsEx on success; the errors are negative.
		/// </summary>
		public const int DISP_CHANGE_SUCCESSFUL = 0;

		/// <summary>
		/// Enumerates the display devices
		/// </summary>
		/// <param name="lpDevice">null for the adapter outputs, an output name for its monitors</param>
		/// <param name="iDevNum">Index of the device, from 0 until the call fails</param>
		/// <param name="lpDisplayDevice">Receives the device</param>
		/// <param name="dwFlags">0</param>
		/// <returns>false when there is no device at that index</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern bool EnumDisplayDevices(
			string             lpDevice,
			int                iDevNum,
			ref DISPLAY_DEVICE lpDisplayDevice,
			int                dwFlags
			);

		/// <summary>
		/// Reads a mode of a display
		/// </summary>
		/// <param name="lpszDeviceName">Display name, as DISPLAY_DEVICE.DeviceName</param>
		/// <param name="iModeNum">Mode index, ENUM_CURRENT_SETTINGS, or -2 for the registry</param>
		/// <param name="lpDevMode">Receives the mode</param>
		/// <returns>false past the last mode</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern bool EnumDisplaySettings(
			string      lpszDeviceName,
			int         iModeNum,
			ref DEVMODE lpDevMode
			);

		/// <summary>
		/// Reads a mode of a display
		/// </summary>
		/// <param name="dwFlags">EDS_RAWMODE (0x02) also lists the modes the monitor may not take</param>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern bool EnumDisplaySettingsEx(
			string      lpszDeviceName,
			int         iModeNum,
			ref DEVMODE lpDevMode,
			int         dwFlags
			);

		/// <summary>
		/// Changes, stores or tests the mode and position of a display
		/// </summary>
		/// <param name="lpszDeviceName">Display name</param>
		/// <param name="lpDevMode">The members named in dmFields are changed</param>
		/// <param name="hwnd">Zero</param>
		/// <param name="dwflags">CDS_ flags</param>
		/// <param name="lParam">0</param>
		/// <returns>DISP_CHANGE_SUCCESSFUL or an error code</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int ChangeDisplaySettingsEx(
			string      lpszDeviceName,
			ref DEVMODE lpDevMode,
			IntPtr      hwnd,
			int         dwflags,
			int         lParam
			);

		/// <summary>
		/// Without a device name nor a mode, applies the modes stored in the registry to every
		/// display.
		/// </summary>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		private static extern int ChangeDisplaySettingsEx(
			string lpszDeviceName,
			IntPtr lpDevMode,
			IntPtr hwnd,
			int    dwflags,
			int    lParam
			);

		/// <summary>
		/// Applies the modes and positions stored with CDS_UPDATEREGISTRY | CDS_NORESET
		/// </summary>
		/// <returns>true if the displays took the stored settings</returns>
		public static bool ResetAllDisplaySettings()
		{
			return ChangeDisplaySettingsEx(null, IntPtr.Zero, IntPtr.Zero, 0, 0) == DISP_CHANGE_SUCCESSFUL;
		}

		/// <summary>
		/// Moves the rectangles of the displays so that none overlaps another and each touches
		/// one placed before it, moving each as little as it can. The primary stays where it
		/// is, then all are shifted so that it sits at (0,0), where the desktop expects it.
		/// </summary>
		/// <param name="rects">Display areas, changed in place</param>
		/// <param name="primary">Index of the primary display in rects</param>
		public static void AlignRects(ref Rectangle[] rects, int primary)
		{
			if (rects == null || rects.Length == 0)
				return;
			if (primary < 0 || primary >= rects.Length)
				primary = 0;

			bool[] placed = new bool[rects.Length];
			placed[primary] = true;
			for (int count = 1; count < rects.Length; count++)
			{
				// Place next the rectangle nearest to those already placed
				int next = -1;
				Rectangle best = Rectangle.Empty;
				long bestMove = long.MaxValue;
				for (int i = 0; i < rects.Length; i++)
				{
					if (placed[i])
						continue;
					for (int j = 0; j < rects.Length; j++)
					{
						if (!placed[j])
							continue;
						Rectangle r = rects[i];
						Rectangle p = rects[j];
						// Against each side of a placed rectangle, keeping the other coordinate
						// as close as it can while still sharing an edge.
						int y = Math.Min(Math.Max(r.Y, p.Top - r.Height + 1), p.Bottom - 1);
						int x = Math.Min(Math.Max(r.X, p.Left - r.Width + 1), p.Right - 1);
						Point[] candidates = new Point[] {
							new Point(p.Right, y), new Point(p.Left - r.Width, y),
							new Point(x, p.Bottom), new Point(x, p.Top - r.Height) };
						foreach (Point c in candidates)
						{
							Rectangle moved = new Rectangle(c, r.Size);
							bool overlaps = false;
							for (int k = 0; k < rects.Length; k++)
								if (placed[k] && rects[k].IntersectsWith(moved))
									overlaps = true;
							long move = Math.Abs((long)c.X - r.X) + Math.Abs((long)c.Y - r.Y);
							if (!overlaps && move < bestMove)
							{
								bestMove = move;
								best = moved;
								next = i;
							}
						}
					}
				}
				if (next == -1)
					break;
				rects[next] = best;
				placed[next] = true;
			}

			Point origin = rects[primary].Location;
			for (int i = 0; i < rects.Length; i++)
				rects[i].Offset(-origin.X, -origin.Y);
		}
	}
}
