/*
 * Reads and switches the system-wide font smoothing setting through SystemParametersInfo. On OS
 * version 5.1 or later, smoothing counts as on only when its type is at most
 * FE_FONTSMOOTHINGSTANDARD.
 */
using System;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk
{
	internal class TextAntiAliasing
	{
		public static bool Enabled
		{
			set
			{
				// The check goes through the getter, so a write happens whenever the requested
				// value differs from what the getter reports, including when smoothing is on with
				// a type above the standard one.
				if ( value == Enabled )
				{
					return;
				}

				// The change is written to the user profile and broadcast to open windows.
				Win32System.SystemParametersInfo(Win32System.SPI_INDEX.SETFONTSMOOTHING,
					value, IntPtr.Zero, Win32System.SPIF_FLAGS.UPDATEINIFILE | Win32System.SPIF_FLAGS.SENDCHANGE);

				if ( value )
				{
					//set the font smoothing type if supported
					Version minimumVersion = new Version(5, 1);

					if ( Environment.OSVersion.Version.CompareTo(minimumVersion) >= 0 )
					{
						Win32System.SystemParametersInfo(Win32System.SPI_INDEX.SETFONTSMOOTHINGTYPE, 0, IntPtr.Zero,
							Win32System.SPIF_FLAGS.UPDATEINIFILE | Win32System.SPIF_FLAGS.SENDCHANGE);
					}
				}
			}

			get
			{
				bool enabled = false;
				Win32System.SystemParametersInfo( Win32System.SPI_INDEX.GETFONTSMOOTHING, 0, ref enabled, 0 );

				//ClearType is available for XP and higher
				if ( enabled )
				{
					Version minimumVersion = new Version(5, 1);
					if ( Environment.OSVersion.Version >= minimumVersion )
					{
						int windowsXPAntiAliasingType = 0;
						Win32System.SystemParametersInfo( Win32System.SPI_INDEX.GETFONTSMOOTHINGTYPE, 0, ref windowsXPAntiAliasingType, 0 );
						// If smoothing is on but its type is above FE_FONTSMOOTHINGSTANDARD, the
						// getter reports false, so only standard smoothing counts as enabled here.
						enabled = (windowsXPAntiAliasingType <= Win32System.FE_INDEX.FONTSMOOTHINGSTANDARD);
					}
				}

				return enabled;
			}
		}
	}
}
