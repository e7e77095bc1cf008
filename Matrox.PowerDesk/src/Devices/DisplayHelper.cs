/*
 * Stores display positions and modes in the registry through ChangeDisplaySettingsEx with
 * CDS_UPDATEREGISTRY and CDS_NORESET, so nothing changes on screen until settings are later
 * applied. UpdateDisplayPositionInRegistry writes each attached display's current location through
 * MoveInRegistry, while ChangeModeInRegistry also stores the depth, size and frequency the mode
 * specifies.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Devices
{
	public class DisplayHelper
	{
		public static void MoveInRegistry( IDisplay display, Point position )
		{
			Win32Display.DEVMODE mode = new Win32Display.DEVMODE( );
			mode.dmSize = ( short )Marshal.SizeOf( mode );
			mode.dmFields = 0;
			// Only DM_POSITION is set, so the driver reads just the position fields and leaves the
			// current mode as it is.
			mode.dmFields |= Win32Display.DM_POSITION;
			mode.u.dmPosition.x = position.X;
			mode.u.dmPosition.y = position.Y;

			Win32Display.ChangeDisplaySettingsEx( display.Name, ref mode, new IntPtr( ),( int )( Win32Display.CDS_UPDATEREGISTRY | Win32Display.CDS_NORESET ), 0 );
		}

		public static void UpdateDisplayPositionInRegistry( )
		{
			foreach ( IAttachedDisplay ad in AttachedDisplay.All )
			{
				// Each display's own area location is written back, recording the current layout.
				MoveInRegistry( ad, ad.Area.Location );
			}
		}

		public static bool ChangeModeInRegistry( IDisplay display, ModeChange mode, Point position )
		{
			return ChangeModeInRegistry( display, mode, position, false );
		}

		public static bool ChangeModeInRegistry( IDisplay display, ModeChange mode, Point position, bool test )
		{
			Win32Display.DEVMODE settings = new Win32Display.DEVMODE( );
			settings.dmSize = ( short )Marshal.SizeOf( settings );
			settings.u.dmPosition.x = position.X;
			settings.u.dmPosition.y = position.Y;

			// Fields start at position only, and each part that the mode specifies adds its flag;
			// a size-only 1024x768 mode gives DM_POSITION, DM_PELSWIDTH and DM_PELSHEIGHT.
			settings.dmFields = 0;
			settings.dmFields |= Win32Display.DM_POSITION;

			if ( mode.PixelDepthSpecified )
			{
				settings.dmBitsPerPel = mode.PixelDepth;
				settings.dmFields |= Win32Display.DM_BITSPERPEL;
			}

			if ( mode.SizeSpecified )
			{
				Size size = mode.Size;
				settings.dmPelsWidth = size.Width;
				settings.dmPelsHeight = mode.Size.Height;
				settings.dmFields |= Win32Display.DM_PELSWIDTH | Win32Display.DM_PELSHEIGHT;
			}

			if ( mode.FrequencySpecified )
			{
				settings.dmDisplayFrequency = mode.Frequency;
				settings.dmFields |= Win32Display.DM_DISPLAYFREQUENCY;
			}

			int flags = ( int )( Win32Display.CDS_UPDATEREGISTRY | Win32Display.CDS_NORESET );
			if ( test )
			{
				flags |= ( int )Win32Display.CDS_TEST;
			}

			// True only for DISP_CHANGE_SUCCESSFUL; with test set, CDS_TEST only checks whether
			// the settings could be used.
			return Win32Display.ChangeDisplaySettingsEx( display.Name, ref settings, new IntPtr( ), flags, 0 ) == Win32Display.DISP_CHANGE_SUCCESSFUL;
		}
	}
}
