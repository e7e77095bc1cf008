/*
 * Parses setup commands of the form ApplyMode(display,WxH[xDepth][@Hz]) and applies the resulting
 * mode to one display index on every adapter passed in. IsMatch accepts a command when any of four
 * anchored, case-insensitive patterns fits it. Execute then calls ParseCommand, which tries the
 * same patterns from most to least specific and builds a ModeChange. Adapters whose display is
 * missing or not attached to the desktop are logged and skipped without lowering the result. Only
 * a failed mode change or an exception makes Execute return false.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    /// <summary>
    /// Setup command that applies a display mode to a display of the adapters.
    /// </summary>
    internal class ApplyModeCommand : ISetupCommand
    {

        // e.g. ApplyMode(1,640x480)
        private Regex mRegEx = new Regex(
            @"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // e.g. ApplyMode(1,640x480x8)
        private Regex mRegExPixelDepth = new Regex(
            @"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // e.g. ApplyMode(1,640x480@60)
        private Regex mRegExRefresh = new Regex(
            @"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // e.g. ApplyMode(1,640x480x8@60)
        private Regex mRegExPixelDepthRefresh = new Regex(
            @"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Determines whether the specified command matches this command class.
        /// </summary>
        /// <param name="command">The command to match</param>
        /// <returns>True if it does match, false otherwise.</returns>
        public bool IsMatch(string command)
        {
            // A single match is enough; because every pattern is anchored with ^ and $, a command
            // fits at most one of them.
            return mRegExPixelDepthRefresh.IsMatch(command)
                || mRegExPixelDepth.IsMatch(command)
                || mRegExRefresh.IsMatch(command)
                || mRegEx.IsMatch(command);
        }

        public bool Execute(string command, IAdapter[] adapters)
        {
            ModeChange mode = null;
            int displayIndex = 0;

            // A parse failure returns false before any adapter is touched.
            if (!ParseCommand(command, out mode, out displayIndex))
            {
                SetupPostProcessing.LogMessage("ApplyMode command failed to parse: " + command);
                return false;
            }

            // Starts true, so an empty adapters array returns true without changing anything.
            bool success = true;

            // Attempt to apply the mode to the specified display on all provided adapters
            foreach (IAdapter adapter in adapters)
            {
                try
                {
                    // The number from the command is used directly as a zero-based index, so
                    // ApplyMode(1,640x480) targets Displays[1], the second display. The \d+ groups
                    // rule out negative values.
                    if (adapter.Displays.Length > displayIndex)
                    {
                        IDisplay display = adapter.Displays[displayIndex];

                        if (display.AttachedToDesktop)
                        {
                            IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(display);
                            // A false result is logged below and clears success, but the loop
                            // still goes on to the remaining adapters.
                            bool subSuccess = attachedDisplay.ChangeMode(mode);

                            if (!subSuccess)
                            {
                                string logMessage = string.Format("ApplyMode failed: display {0} of adapter \"{1}\" failed the change to mode {2}",
                                    displayIndex,
                                    adapter.ToString(),
                                    mode.ToString());
                                SetupPostProcessing.LogMessage(logMessage);
                            }
                            // Once success is false it stays false, whatever later adapters
                            // return.
                            success = success && subSuccess;
                        }
                        else
                        {
                            // This case and the out-of-bound case below only log a message; they
                            // leave success unchanged.
                            string logMessage = string.Format("ApplyMode failed: display {0} of adapter \"{1}\" is not attached to the desktop.",
                                displayIndex,
                                adapter.ToString());
                            SetupPostProcessing.LogMessage(logMessage);
                        }
                    }
                    else
                    {
                        string logMessage = string.Format("ApplyMode failed: adapter {0} only has {1} displays - display index {2} is out of bound.",
                            adapter.ToString(),
                            adapter.Displays.Length,
                            displayIndex);
                        SetupPostProcessing.LogMessage(logMessage);
                    }
                }
                catch (Exception e)
                {
                    // An exception from one adapter is logged and fails the whole command, but the
                    // other adapters are still processed.
                    Log.WriteException(e);
                    success = false;
                }
            }

            return success;
        }

        //parses the command and returns the arguments
        private bool ParseCommand(string command, out ModeChange mode, out int displayIndex)
        {
            // Both out parameters are assigned on every path; a null mode signals that no pattern
            // matched.
            mode = null;
            displayIndex = 0;

            // Tried from most specific to least specific; at most one of these four matches
            // succeeds.
            Match m = mRegExPixelDepthRefresh.Match(command);
            if (m.Success)
            {
                // The groups hold only digits, but a number beyond the Int32 range makes
                // Convert.ToInt32 throw. The ParseCommand call in Execute sits outside its try
                // block, so that exception leaves Execute.
                displayIndex = Convert.ToInt32(m.Result("${D}"));
                int width = Convert.ToInt32(m.Result("${w}"));
                int height = Convert.ToInt32(m.Result("${h}"));
                int pixelDepth = Convert.ToInt32(m.Result("${p}"));
                int refresh = Convert.ToInt32(m.Result("${r}"));

                // For example, ApplyMode(1,1024x768x32@75) yields display index 1, size 1024x768,
                // depth 32 and refresh 75.
                mode = new ModeChange(new Size(width, height), pixelDepth, refresh);
            }
            else
            {
                m = mRegExPixelDepth.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int pixelDepth = Convert.ToInt32(m.Result("${p}"));

                    mode = new ModeChange(new Size(width, height), pixelDepth);
                }
            }

            // The else branch above leaves mode null when neither depth pattern matched, so the
            // two simpler forms are tried next.
            if (mode == null)
            {
                m = mRegExRefresh.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int refresh = Convert.ToInt32(m.Result("${r}"));

                    // No depth is given in this form, so the mode is built from the size alone and
                    // the refresh is assigned through Frequency afterwards.
                    mode = new ModeChange(new Size(width, height));
                    mode.Frequency = refresh;
                }
            }

            if (mode == null)
            {
                m = mRegEx.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));

                    mode = new ModeChange( new Size(width, height) );
                }
            }

            // True only when one of the four patterns matched and produced a mode.
            return (mode != null);
        }
	}
}
