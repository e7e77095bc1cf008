/*
 * Parses command-line arguments for a target display and a pivot orientation, then applies that
 * orientation to the display's settings. ParseCommandLine scans every argument and changes
 * settings only when a pivot argument was seen. IsPivotOrientationSupported reads the settings
 * that ParseCommandLine fetched.
 */
using System;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Command
{
	[ CommandLineOrder( 2f ) ]
	public class PivotCommandLine : MarshalByRefObject, ICommandLine
	{
		private IPowerDeskCompatibleDisplay mPDDisplay;

		private IPowerDeskCompatibleDisplaySettings mDisplaySettings;

		public PivotCommandLine () : base()
		{
		}

		void ICommandLine.ParseCommandLine ( string[] args )
		{
			try
			{

				// With no compatible display there is nothing to pivot, and All[0] below would
				// index an empty array.
				if ( PowerDeskCompatibleDisplay.All.Length <= 0 )
				{
					return;
				}

				// Matches an argument such as /DisplayName(\\.\DISPLAY2), capturing one or two
				// digits from which the device name is rebuilt.
				Regex regex = new Regex ( @"/DisplayName[(]\\\\\.\\DISPLAY(?<DisplayNumber>\d{1,2})[)]" , RegexOptions.IgnoreCase | RegexOptions.Compiled );
				Regex regex2 = new Regex ( @"/PivotDisplay[(](?<Orientation>\w*)[)]" , RegexOptions.IgnoreCase | RegexOptions.Compiled );


				// The first compatible display is the default, kept unless a /DisplayName argument
				// names a compatible one.
				mPDDisplay = PowerDeskCompatibleDisplay.All[0];
				PivotOrientation iOrientation = PivotOrientation.Pivot_0;

				bool bPivotCommand = false;

				// Arguments are checked in order, so a later display or orientation argument
				// overrides an earlier one.
				foreach ( string item in args )
				{					
					if ( regex.IsMatch ( item ) )
					{
						string szDisplayName = @"\\.\DISPLAY" + regex.Match ( item ).Result ( "${DisplayNumber}" );

						IDisplay display = Display.FromName ( szDisplayName );
						if ( PowerDeskCompatibleDisplay.IsCompatible ( display ) )
						{
							mPDDisplay = PowerDeskCompatibleDisplay.FromDisplay ( display );
						}
					}

					// For /PivotDisplay(PIVOT_90) the capture is lowercased to pivot_90 and
					// matches Pivot_90; an unknown name leaves iOrientation unchanged but still
					// marks a pivot command.
					if ( regex2.IsMatch ( item ) )
					{
						bPivotCommand = true;
						string szPivotOrientation = regex2.Match ( item ).Result ( "${Orientation}" );

						szPivotOrientation = szPivotOrientation.ToLower ();

						if ( szPivotOrientation == PivotOrientation.Pivot_0.ToString ().ToLower () )
						{
							iOrientation = PivotOrientation.Pivot_0;
						}
						else if ( szPivotOrientation == PivotOrientation.Pivot_90.ToString ().ToLower () )
						{
							iOrientation = PivotOrientation.Pivot_90;
						}
						else if ( szPivotOrientation == PivotOrientation.Pivot_180.ToString ().ToLower () )
						{
							iOrientation = PivotOrientation.Pivot_180;
						}
						else if ( szPivotOrientation == PivotOrientation.Pivot_270.ToString ().ToLower () )
						{
							iOrientation = PivotOrientation.Pivot_270;
						}
					}
				}

				if ( bPivotCommand )
				{
					mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay ( mPDDisplay );

					// Nothing is applied unless the display supports the pivot setting and lists
					// this orientation.
					if ( mDisplaySettings.IsSupported ( PowerDeskCompatibleDisplaySettingsId.PivotOrientation ) &&
						IsPivotOrientationSupported ( iOrientation ) == true)
					{
						mDisplaySettings.PivotOrientation = iOrientation;

						Applier.Apply ( this , mDisplaySettings );
					}
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Depends on mDisplaySettings, so it must run only after ParseCommandLine has assigned it.
		/// </summary>
		private bool IsPivotOrientationSupported( PivotOrientation orientation )
		{
			foreach ( PivotOrientation item in mDisplaySettings.SupportedPivotOrientations )
			{
				if ( item == orientation )
					return true;
			}
			return false;
		}
	}
}
