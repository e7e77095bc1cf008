/*
 * Reads the pivot arguments and turns the display named in them to the requested orientation. The
 * display argument picks the display, and the first compatible display is used when none is given.
 * The orientation text is mapped to a PivotOrientation value. Settings are applied only when a
 * pivot argument was seen and the display supports both pivoting and that orientation. The two
 * fields carry the chosen display and its settings into IsPivotOrientationSupported.
 */
using System;
using Matrox.PowerDesk.Devices;
using System.Text.RegularExpressions;

namespace Matrox.PowerDesk.Command
{
    #region Pivot Command Line
    /// <summary>
    /// Pivot.
    /// </summary>
    [CommandLineOrderAttribute(2)]
    public class PivotCommandLine : MarshalByRefObject, ICommandLine
    {
        /// <summary>
        /// Starts as the first compatible display. Each later display argument that resolves to a
        /// compatible display replaces it, so the last one wins.
        /// </summary>
        IPowerDeskCompatibleDisplay mPDDisplay;
        /// <summary>
        /// Assigned only once a pivot argument is found. IsPivotOrientationSupported reads it, so
        /// it must be set before that call.
        /// </summary>
        IPowerDeskCompatibleDisplaySettings mDisplaySettings;

        #region ICommandLine Members

        /// <summary>
        /// Parse the command-line arguments and pivot the monitor.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        void ICommandLine.ParseCommandLine(string[] args)
        {
            // Every failure, from lookup to apply, ends in the empty catch, so the caller never
            // learns whether the pivot happened.
            try
            {
                // Guards the All[0] read below, which would throw on an empty list.
                if (PowerDeskCompatibleDisplay.All.Length <= 0)
                {
                    return;
                }

                // The match is not anchored, so the pattern may appear inside a longer argument.
                // The digits are captured alone, as in "2" from /DisplayName(\\.\DISPLAY2).
                Regex displayRegex = new Regex(@"/DisplayName[(]\\\\\.\\DISPLAY(?<DisplayNumber>\d{1,2})[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                Regex actionRegex = new Regex(@"/PivotDisplay[(](?<Orientation>\w*)[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

                mPDDisplay = PowerDeskCompatibleDisplay.All[0];
                // Also used when the text names no known orientation. For example,
                // /PivotDisplay(sideways) still sets pivotCount and requests Orientation0.
                PivotOrientation orientation = PivotOrientation.Orientation0;
                bool pivotCount = false;

                foreach (string argument in args)
                {
                    // Find the display name in the command line
                    if (displayRegex.IsMatch(argument))
                    {
                        // Extract out the display number from the string
                        string displayNumberString = @"\\.\DISPLAY" + displayRegex.Match(argument).Result("${DisplayNumber}");
                        // Rebuilds the device name from the captured digits, so "2" becomes
                        // \\.\DISPLAY2.
                        IDisplay display = Display.FromName(displayNumberString);

                        // Find the PDDisplay corresponding to the display number
                        if (PowerDeskCompatibleDisplay.IsCompatible(display))
                        {
                            mPDDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        }
                    }

                    // Find pivot command in the command line
                    if (actionRegex.IsMatch(argument))
                    {
                        // With several pivot arguments, the last recognized orientation wins.
                        pivotCount = true;
                        string orientationString = actionRegex.Match(argument).Result("${Orientation}");
                        // Both sides are lowercased, so ORIENTATION90 and orientation90 both
                        // select Orientation90.
                        orientationString = orientationString.ToLower();

                        if (orientationString == PivotOrientation.Orientation0.ToString().ToLower())
                        {
                            orientation = PivotOrientation.Orientation0;
                        }
                        else if (orientationString == PivotOrientation.Orientation90.ToString().ToLower())
                        {
                            orientation = PivotOrientation.Orientation90;
                        }
                        else if (orientationString == PivotOrientation.Orientation180.ToString().ToLower())
                        {
                            orientation = PivotOrientation.Orientation180;
                        }
                        else if (orientationString == PivotOrientation.Orientation270.ToString().ToLower())
                        {
                            orientation = PivotOrientation.Orientation270;
                        }
                    }
                }

                // If pivot command present in command line
                if (pivotCount)
                {
                    // Get Display Setting based on the display number
                    mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDDisplay);

                    // Check if the orientation is supported or not
                    if ((mDisplaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
                        && IsPivotOrientationSupported(orientation))
                    {
                        // Reached only when both checks pass; otherwise the display is left
                        // unchanged.
                        mDisplaySettings.PivotOrientation = orientation;
                        Applier.Apply(this, mDisplaySettings);
                    }
                }

            }
            catch
            {
                //do nothing if unexpected event occur.
                //unhandled exception can cause PD to go down.
            }
        }

        /// <summary>
        /// Does a linear scan of the supported list and returns false when that list is empty.
        /// </summary>
        private bool IsPivotOrientationSupported(PivotOrientation orientation)
        {
            foreach (PivotOrientation tempOrientation in mDisplaySettings.SupportedPivotOrientations)
            {
                if (tempOrientation == orientation)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
    #endregion
}
