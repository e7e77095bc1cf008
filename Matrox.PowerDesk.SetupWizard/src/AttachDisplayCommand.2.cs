/*
 * Parses a text command of the form AttachDisplay(index, WxH[xdepth][@rate][, left, top]) and
 * attaches the display at that index on every given adapter to the desktop in the parsed mode.
 * IsMatch lets a caller test a command against the eight accepted forms. Execute runs
 * ParseCommand, which fills a ModeChange, the display index and an optional position from
 * whichever pattern matches, and then loops over the adapters. Failures are written through
 * SetupPostProcessing.LogMessage or Log.WriteException and reported through Execute's return
 * value.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using Matrox.PowerDesk;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.Win32Wrapper;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// The regex fields are the only state and are set only at construction, so IsMatch and Execute
    /// do not depend on earlier calls and can be called in any order.
    /// </summary>
    class AttachDisplayCommand : ISetupCommand
    {
        /// <summary>
        /// Returns true when the command fits any of the eight forms. Every pattern is anchored
        /// with ^ and $, accepts only unsigned decimal digits and ignores case, so
        /// "attachdisplay(0, 800 X 600)" matches but a leading space, a sign or trailing text other
        /// than a final newline does not.
        /// </summary>
        public bool IsMatch(string command)
        {
            return
                mRegExPixelDepthRefreshRatePosition.IsMatch(command) ||
                mRegExRefreshRatePosition.IsMatch(command) ||
                mRegExPixelDepthPosition.IsMatch(command) ||
                mRegExPixelDepthRefreshRate.IsMatch(command) ||
                mRegExPosition.IsMatch(command) ||
                mRegExRefreshRate.IsMatch(command) ||
                mRegExPixelDepth.IsMatch(command) ||
                mRegEx.IsMatch(command);
        }

        /// <summary>
        /// Returns true only if every attach attempt succeeded and no exception was thrown.
        /// Adapters whose display index is out of range, or whose display is already attached, are
        /// logged but leave the result unchanged. An empty adapter array, or one where no display
        /// qualifies, therefore returns true. Example: with index 1 and two adapters holding 2 and
        /// 1 displays, only the first adapter attempts an attach, and its result becomes the return
        /// value.
        /// </summary>
        public bool Execute(string command, Matrox.PowerDesk.Devices.IAdapter [] adapters)
        {
            ModeChange mode = null;
            int displayIndex = 0;
            System.Drawing.Point location = new System.Drawing.Point(0, 0);
            bool locationSpecified = false;

            //  parse the command string and fills the mode

            if (!ParseCommand(command, out mode, out displayIndex, out location, out locationSpecified))
            {
                // No pattern matched, so nothing is attached on any adapter.
                SetupPostProcessing.LogMessage("AttachDisplay command failed to parse: " + command);
                return false;
            }
            
            //  validate the command parameters
            bool success = true;

            // The same display index is used for every adapter. Each adapter is handled inside its
            // own try, so a failure on one does not stop the loop.
            foreach (IAdapter adapter in adapters)
            {
                try
                {
                    // Bounds check on the display array; the index can never be negative because
                    // the patterns accept digits only.
                    if (adapter.Displays.Length > displayIndex)
                    {
                        IDisplay display = adapter.Displays[displayIndex];
                        // An already attached display is skipped with a log message and does not
                        // count as a failure.
                        if (!display.AttachedToDesktop)
                        {
                            bool b = false;

                            // Only the four forms with a position set locationSpecified; the other
                            // forms call the overload without a point.
                            if (locationSpecified)
                            {
                                b = display.AttachToDesktop(mode, location);
                                if (!b)
                                {
                                    string errorMessage = String.Format("AttachDisplay failed: display {0} of adapter \"{1}\" failed to attach in mode {2} at location {3}",
                                                                          displayIndex,
                                                                          adapter.ToString(),
                                                                          mode,
                                                                          location);
                                    SetupPostProcessing.LogMessage(errorMessage);
                                }
                            }
                            else
                            {
                                b = display.AttachToDesktop(mode);
                                if (!b)
                                {
                                    string errorMessage = String.Format("AttachDisplay failed: display {0} of adapter \"{1}\" failed to attach in mode {2}",
                                                                         displayIndex,
                                                                         adapter,
                                                                         mode);
                                    SetupPostProcessing.LogMessage(errorMessage);
                                }
                            }
                            // AttachToDesktop has already run, so the && only accumulates: once
                            // false, success stays false for the rest of the loop.
                            success = success && b;
                        }
                        else
                        {
                            string errorMessage = String.Format("AttachDisplay failed: display {0} of adapter \"{1}\" is already attached to the desktop.",
                                                                 displayIndex,
                                                                 adapter.ToString());
                            SetupPostProcessing.LogMessage(errorMessage);
                        }

                    }
                    else
                    {
                        string errorMessage = String.Format("AttachDisplay failed: adapter {0} only " +
                           "has {1} displays - display index {2} is out of bound",
                           adapter.ToString(),
                           adapter.Displays.Length,
                           displayIndex);
                        SetupPostProcessing.LogMessage(errorMessage);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from one adapter is logged, marks the overall result false,
                    // and the loop continues with the next adapter.
                    Log.WriteException(e);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Tries the patterns from most to least specific, and a later pattern runs only while mode
        /// is still null. Each pattern is anchored and needs a different sequence of separators, so
        /// a command matches at most one of them, and the order only decides how many patterns are
        /// tried. If none matches, it returns false with mode null, index 0, location (0,0) and
        /// locationSpecified false.
        /// </summary>
        private bool ParseCommand(string command, out ModeChange mode, out int displayIndex, out System.Drawing.Point location, out bool locationSpecified)
        {
            // Out parameters must be assigned on every path; these defaults are what a caller
            // receives on failure.
            mode = null;
            displayIndex = 0;
            location = new System.Drawing.Point(0, 0);
            locationSpecified = false;

            Match m = mRegExPixelDepthRefreshRatePosition.Match(command);
            if (m.Success)
            {
                // Result("${D}") expands to the captured digits. A digit run beyond the Int32
                // range makes Convert.ToInt32 throw OverflowException. ParseCommand runs before
                // Execute's try block, so that exception reaches Execute's caller. Example:
                // "AttachDisplay(1, 1280x1024x32@75, 1280, 0)" gives index 1, a 1280x1024 mode
                // with depth 32 at 75 Hz, and location (1280, 0).
                displayIndex = Convert.ToInt32(m.Result("${D}"));
                int width = Convert.ToInt32(m.Result("${w}"));
                int height = Convert.ToInt32(m.Result("${h}"));
                int pd = Convert.ToInt32(m.Result("${p}"));
                int hz = Convert.ToInt32(m.Result("${r}"));
                int left = Convert.ToInt32(m.Result("${L}"));
                int top = Convert.ToInt32(m.Result("${T}"));
                            
                mode = new ModeChange(new Size(width, height), pd, hz);
                location = new System.Drawing.Point(left, top);
                locationSpecified = true;
            }

            if (mode == null)
            {
                m = mRegExRefreshRatePosition.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int hz = Convert.ToInt32(m.Result("${r}"));
                    int left = Convert.ToInt32(m.Result("${L}"));
                    int top = Convert.ToInt32(m.Result("${T}"));
                    
                    // The rate-only forms build the mode from the size alone and then assign the
                    // rate through Frequency.
                    mode = new ModeChange(new Size(width, height));
                    mode.Frequency = hz;
                    location = new System.Drawing.Point(left, top);
                    locationSpecified = true;
                }
            }

            if (mode == null)
            {
                m = mRegExPixelDepthPosition.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int pd = Convert.ToInt32(m.Result("${p}"));
                    int left = Convert.ToInt32(m.Result("${L}"));
                    int top = Convert.ToInt32(m.Result("${T}"));

                    mode = new ModeChange(new Size(width, height), pd);
                    location = new System.Drawing.Point(left, top);
                    locationSpecified = true;
                }
            }

            if (mode == null)
            {
                m = mRegExPixelDepthRefreshRate.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int pd = Convert.ToInt32(m.Result("${p}"));
                    int hz = Convert.ToInt32(m.Result("${r}"));
                    
                    // Without a position, location stays (0,0) and locationSpecified stays false,
                    // so Execute uses the overload without a point.
                    mode = new ModeChange(new Size(width, height), pd, hz);
                }
            }

            if (mode == null)
            {
                m = mRegExPosition.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int left = Convert.ToInt32(m.Result("${L}"));
                    int top = Convert.ToInt32(m.Result("${T}"));

                    mode = new ModeChange(new Size(width, height));
                    location = new System.Drawing.Point(left, top);
                    locationSpecified = true;
                }
            }

            if (mode == null)
            {
                m = mRegExRefreshRate.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int hz = Convert.ToInt32(m.Result("${r}"));
                    
                    mode = new ModeChange(new Size(width, height));
                    mode.Frequency = hz;
                }
            }

            if (mode == null)
            {
                m = mRegExPixelDepth.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));
                    int pd = Convert.ToInt32(m.Result("${p}"));

                    mode = new ModeChange(new Size(width, height), pd);
                }
            }

            if (mode == null)
            {
                // Base form with index and size only; it is tried last.
                m = mRegEx.Match(command);
                if (m.Success)
                {
                    displayIndex = Convert.ToInt32(m.Result("${D}"));
                    int width = Convert.ToInt32(m.Result("${w}"));
                    int height = Convert.ToInt32(m.Result("${h}"));

                    mode = new ModeChange(new Size(width, height));
                }
            }

            return (mode != null);
        }


        /// <summary>
        /// Patterns shared by IsMatch and ParseCommand, with named groups D (display index), w and
        /// h (size), p (pixel depth), r (refresh rate), and L and T (left and top). These are
        /// instance fields, so each AttachDisplayCommand compiles its own eight patterns. A new
        /// form has to be added both to IsMatch and to ParseCommand.
        /// </summary>
        private Regex mRegEx = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExPixelDepth = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExRefreshRate = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExPosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExPixelDepthRefreshRate = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExPixelDepthPosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExRefreshRatePosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private Regex mRegExPixelDepthRefreshRatePosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
