/*
 * Parses a setup-script command of the form ApplyPivot(display, orientation) or
 * ApplyPivot(display, orientation, link) and applies the requested pivot orientation, and
 * optionally a linking style, to that display index on every adapter passed in. IsMatch accepts
 * either form, and Execute parses the text again through ParseCommand. Execute then runs each
 * adapter through a chain of checks (compatibility, index range, desktop attachment, then support,
 * adjustability and listed values) before setting the values and calling Applier.Apply. A failure
 * is logged through SetupPostProcessing.LogMessage and clears the overall result, but the loop
 * goes on to the next adapter.
 */
namespace Matrox.PowerDesk.UI.SetupWizard
{
    using Matrox.PowerDesk.Devices;
    using Matrox.PowerDesk.UI;
    using System;
    using System.Text.RegularExpressions;

    internal class ApplyPivotCommand : ISetupCommand
    {
        /// <summary>
        /// Two-argument form, e.g. "applypivot( 1 , Clockwise )": case-insensitive, with spaces
        /// allowed around the parentheses and comma, and anchored at both ends so trailing text
        /// makes it fail. Display accepts digits only, so a signed index never matches.
        /// </summary>
        private Regex mRegEx = new Regex(@"^ApplyPivot\s*\(\s*(?<Display>\d+)\s*,\s*(?<PivotOrientation>\w+)\s*\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Three-argument form, which adds the link word; a two-argument command never matches this
        /// pattern, and this one never matches the two-argument pattern.
        /// </summary>
        private Regex mRegExLinked = new Regex(@"^ApplyPivot\s*\(\s*(?<Display>\d+)\s*,\s*(?<PivotOrientation>\w+)\s*,\s*(?<PivotLink>\w+)\s*\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Returns false at once on a parse failure without touching any adapter. Otherwise it
        /// returns true only if every adapter passed every check and applied, so an empty adapters
        /// array yields true.
        /// </summary>
        public bool Execute(string command, IAdapter[] adapters)
        {
            PivotStyle style;
            bool allSucceeded = true;
            int index = 0;
            bool styleSpecified = false;
            string orientationString = "";
            string styleString = "";
            PivotOrientation orientation;
            if (!this.ParseCommand(command, out index, out orientation, out style, out styleSpecified, out orientationString, out styleString))
            {
                SetupPostProcessing.LogMessage("ApplyPivot command failed to parse: " + command);
                return false;
            }
            foreach (IAdapter adapter in adapters)
            {
                string message = "";
                // An incompatible adapter is logged and counted as a failure, and the loop moves
                // on to the next adapter.
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    message = string.Format("ApplyPivot command - adapter \"{0}\" has no display attached to the desktop. Display {1} of the adapter must beattached to the desktop before the ApplyPivot command can be applied to it. Use the AttachDisplay() command first.", adapter, index);
                    SetupPostProcessing.LogMessage(message);
                    allSucceeded = false;
                }
                else
                {
                    IPowerDeskCompatibleAdapter compatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                    // The display index is zero-based: an adapter with 2 displays accepts indexes
                    // 0 and 1, and index 2 fails here because 2 <= 2.
                    if (((IAdapter) compatibleAdapter).Displays.Length <= index)
                    {
                        message = string.Format("ApplyPivot failed: adapter {0} only has {1} displays - display index {2} is out of bound.", adapter.ToString(), ((IAdapter) compatibleAdapter).Displays.Length, index);
                        SetupPostProcessing.LogMessage(message);
                        allSucceeded = false;
                    }
                    else
                    {
                        IDisplay display = ((IAdapter) compatibleAdapter).Displays[index];
                        if (!display.AttachedToDesktop)
                        {
                            message = string.Format("ApplyPivot failed: display {0} of adapter \"{1}\" is not attached to the desktop. The display must be attached to the desktop before the ApplyPivot command can be executed." +
                                "Use the AttachDisplay() command first.", index, adapter.ToString());
                            SetupPostProcessing.LogMessage(message);
                            allSucceeded = false;
                        }
                        else
                        {
                            // Wraps the display in a settings object; every later check and
                            // assignment goes through this object, and Apply commits it.
                            IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(PowerDeskCompatibleDisplay.FromDisplay(display));
                            if (!settings.IsSupported(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
                            {
                                message = string.Format("ApplyPivot failed: display {0} of adapter {1} does not support the Pivot feature.", index, adapter.ToString());
                                SetupPostProcessing.LogMessage(message);
                                allSucceeded = false;
                            }
                            else if (!settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
                            {
                                message = string.Format("ApplyPivot failed: display {0} of adapter {1} does not allow the Pivot orientation to be changed.", index, adapter.ToString());
                                SetupPostProcessing.LogMessage(message);
                                allSucceeded = false;
                            }
                            else if (Array.IndexOf<PivotOrientation>(settings.SupportedPivotOrientations, orientation) == -1)
                            {
                                message = string.Format("ApplyPivot failed: the requested pivot orientation \"{0}\" is not supported by display {1} of adapter {2}.", orientationString, index, adapter.ToString());
                                SetupPostProcessing.LogMessage(message);
                                allSucceeded = false;
                            }
                            else
                            {
                                // Orientation is set before the style checks run. If a style check
                                // fails, its continue skips Applier.Apply, so neither value is
                                // applied for that adapter.
                                settings.PivotOrientation = orientation;
                                // Only the three-argument form sets styleSpecified; otherwise the
                                // display's current PivotStyle is left unchanged.
                                if (styleSpecified)
                                {
                                    if (!settings.IsSupported(PowerDeskCompatibleDisplaySettingsId.PivotStyle))
                                    {
                                        message = string.Format("ApplyPivot failed: display {0} of adapter {1} does not support the Pivot Linking feature.", index, adapter.ToString());
                                        SetupPostProcessing.LogMessage(message);
                                        allSucceeded = false;
                                        continue;
                                    }
                                    if (!settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotStyle))
                                    {
                                        message = string.Format("ApplyPivot failed: display {0} of adapter {1} does not allow the Pivot linking to be changed.", index, adapter.ToString());
                                        SetupPostProcessing.LogMessage(message);
                                        allSucceeded = false;
                                        continue;
                                    }
                                    if (Array.IndexOf<PivotStyle>(settings.SupportedPivotStyles, style) == -1)
                                    {
                                        message = string.Format("ApplyPivot failed: the requested pivot linking \"{0}\" is not supported by display {1} of adapter {2}.", styleString, index, adapter.ToString());
                                        SetupPostProcessing.LogMessage(message);
                                        allSucceeded = false;
                                        continue;
                                    }
                                    settings.PivotStyle = style;
                                }
                                // Commits the orientation, and the style when one was given, in
                                // one Apply call; a false result is logged and marks the run as
                                // failed.
                                if (!Matrox.PowerDesk.Applier.Apply((IApplicable) settings))
                                {
                                    SetupPostProcessing.LogMessage("ApplyPivot failed on adapter " + adapter.ToString());
                                    allSucceeded = false;
                                }
                            }
                        }
                    }
                }
            }
            return allSucceeded;
        }

        /// <summary>
        /// Checks syntax only. An unknown word such as "ApplyPivot(0, upside)" still matches
        /// because the pattern is \w+, and it then fails in ParseCommand when Execute runs.
        /// </summary>
        public bool IsMatch(string command)
        {
            return (this.mRegEx.IsMatch(command) || this.mRegExLinked.IsMatch(command));
        }

        /// <summary>
        /// Tries the two-argument pattern first, then the linked one. The words are lowercased, so
        /// the keyword mapping below is case-insensitive. Every out value is reset at the start so
        /// it is defined on each return path.
        /// </summary>
        private bool ParseCommand(string command, out int displayIndex, out PivotOrientation orientation, out PivotStyle style, out bool styleSpecified, out string orientationString, out string styleString)
        {
            displayIndex = 0;
            orientation = default(PivotOrientation);
            style = default(PivotStyle);
            styleSpecified = false;
            orientationString = "";
            styleString = "";
            Match match = this.mRegEx.Match(command);
            if (match.Success)
            {
                // Display holds only digits, so Convert.ToInt32 gets a non-negative number.
                displayIndex = Convert.ToInt32(match.Result("${Display}"));
                orientationString = match.Result("${PivotOrientation}").ToLower();
            }
            else
            {
                match = this.mRegExLinked.Match(command);
                if (match.Success)
                {
                    displayIndex = Convert.ToInt32(match.Result("${Display}"));
                    orientationString = match.Result("${PivotOrientation}").ToLower();
                    styleString = match.Result("${PivotLink}").ToLower();
                }
            }
            // Starts as the match result and is cleared by an unknown orientation or link word.
            // Both checks always run, so both bad words are logged in the same call.
            bool success = match.Success;
            if (match.Success)
            {
                string orientationName;
                // Maps clockwise to Pivot_90 and counterclockwise to Pivot_270. Example:
                // "ApplyPivot(0, CounterClockwise, Linked)" gives index 0, Pivot_270,
                // MonitorsLinked and styleSpecified true.
                if (((orientationName = orientationString) != null) && (orientationName == "clockwise"))
                {
                    orientation = PivotOrientation.Pivot_90;
                }
                else if (orientationName == "counterclockwise")
                {
                    orientation = PivotOrientation.Pivot_270;
                }
                else if (orientationName == "notpivoted")
                {
                    // "notpivoted" is the script keyword for the Pivot_0 (landscape) orientation.
                    orientation = PivotOrientation.Pivot_0;
                }
                else
                {
                    SetupPostProcessing.LogMessage("ApplyPivot command: unknown orientation:" + orientationString);
                    success = false;
                }
                // styleString stays empty only for the two-argument form, because \w+ requires at
                // least one character. In that case no link parsing is done and styleSpecified
                // remains false.
                if (styleString.Length > 0)
                {
                    switch (styleString)
                    {
                        case "linked":
                            style = PivotStyle.MonitorsLinked;
                            styleSpecified = true;
                            break;

                        case "unlinked":
                            style = PivotStyle.MonitorsNotLinked;
                            styleSpecified = true;
                            break;

                        default:
                            SetupPostProcessing.LogMessage("ApplyPivot command: unknown link parameter:" + styleString);
                            // An unknown link word leaves styleSpecified false and fails the
                            // parse, so Execute returns before it touches any adapter.
                            styleSpecified = false;
                            success = false;
                            break;
                    }
                }
            }
            return success;
        }
    }
}
