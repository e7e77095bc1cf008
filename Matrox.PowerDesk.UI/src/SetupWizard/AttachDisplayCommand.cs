/*
 * Runs the AttachDisplay setup command, which attaches the display at a given index on each
 * adapter to the desktop in a requested mode. The command takes a display index and a width x
 * height, optionally followed by "x depth", "@ refresh" and ", left, top". Each of the eight
 * combinations has its own anchored regex. IsMatch accepts a command if any pattern matches.
 * Execute first calls ParseCommand to build a ModeChange and an optional location, then applies
 * them to every adapter independently. Per-adapter problems are logged and the loop continues. The
 * result is true only if no attach attempt failed and no exception was thrown.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class AttachDisplayCommand : ISetupCommand
	{
		/// <summary>
		/// Groups: D is the display index, w and h the size, p the pixel depth, r the refresh rate,
		/// and L and T the left and top position. All groups are digit runs, so negative positions
		/// are never accepted. Because the patterns are anchored and each has a different sequence
		/// of separators, a command matches at most one of them.
		/// </summary>
		private Regex mRegEx					= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExPixelDepth			= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExRefreshRate			= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExPosition			= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExPixelDepthRefreshRate = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExPixelDepthPosition	= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExRefreshRatePosition	= new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private Regex mRegExPixelDepthRefreshRatePosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		#region ISetupCommand Members

		/// <summary>
		/// Tries every pattern form. A command with any extra or missing part, such as a trailing
		/// comma, matches none of them.
		/// </summary>
		public bool IsMatch(string command)
		{
			return	mRegExPixelDepthRefreshRatePosition.IsMatch(command) ||
 					mRegExRefreshRatePosition.IsMatch(command) || 
 					mRegExPixelDepthPosition.IsMatch(command) ||
 					mRegExPixelDepthRefreshRate.IsMatch(command) ||
					mRegExPosition.IsMatch(command) || 
					mRegExRefreshRate.IsMatch(command) || 
					mRegExPixelDepth.IsMatch(command) || 
					mRegEx.IsMatch(command); 
		
		}

		public bool Execute(string command, IAdapter[] adapters)
		{
			ModeChange mode;
			int displayIndex;			 
			Point location;
			bool locationSpecified;

			// Read the values from the command
			if(!ParseCommand(command, out mode, out displayIndex, out location, out locationSpecified))
			{				
				SetupPostProcessing.LogMessage("AttachDisplay command failed to parse: " + command);				
				return false;
			}

			// Process adapters
			bool overallStatus = true;
			// The same display index is used on every adapter. An empty adapter array leaves the
			// result true.
			foreach(IAdapter adapter in adapters)
			{                
				try
				{
					// Process the requested display if it is present
					if(adapter.Displays.Length > displayIndex)
					{
						IDisplay display = adapter.Displays[displayIndex];
						
						// A display that is already attached is only logged, so it also leaves the
						// overall status unchanged.
						if(!display.AttachedToDesktop)
						{
							bool result = false;
							if(locationSpecified)
							{
								result = display.AttachToDesktop(mode, location);
								if(!result)
								{
									string message = string.Format("AttachDisplay failed: display {0} of adapter \"{1}\" failed to attach in mode {2} at location {3}", displayIndex, adapter, mode, location);
									SetupPostProcessing.LogMessage(message);
								}
							}
							else
							{
								result = display.AttachToDesktop(mode);
								if(!result)
								{
									string message = string.Format("AttachDisplay failed: display {0} of adapter \"{1}\" failed to attach in mode {2}", displayIndex, adapter, mode);
									SetupPostProcessing.LogMessage(message);
								}
							}

							// Once any attach fails, the status stays false, but later adapters
							// are still processed.
							overallStatus = (overallStatus) ? result : false;
						}
						else
						{
							string message = string.Format("AttachDisplay failed: display {0} of adapter \"{1}\" is already attached to the desktop.", displayIndex, adapter.ToString());
							SetupPostProcessing.LogMessage(message);
						}
					}
					else
					{
						string message = string.Format("AttachDisplay failed: adapter {0} only has {1} displays - display index {2} is out of bound", adapter.ToString(), adapter.Displays.Length, displayIndex);
						SetupPostProcessing.LogMessage(message);
					}
				}
				catch(Exception e)
				{
					Log.WriteException(e);
					overallStatus = false;
				}
			}

			// Done
			return overallStatus;
		}

		/// <summary>
		/// The out values are given defaults first, so they are always assigned. A null mode means
		/// no pattern has matched yet. The forms are tried from the most specific to the bare one,
		/// and each later block runs only while mode is still null. At most one pattern can match,
		/// so this order changes only how many regexes are tried, not the result.
		/// </summary>
		private bool ParseCommand(string command, out ModeChange mode, out int displayIndex, out Point location, out bool locationSpecified)
		{
			mode				= null;
			displayIndex		= 0;
			location			= new Point(0, 0);
			locationSpecified	= false;

			// Pixel depth, refresh rate and location
			Match match = mRegExPixelDepthRefreshRatePosition.Match(command);
			if(match.Success)
			{
				// Each group is only digits, but a run longer than int allows makes
				// Convert.ToInt32 throw OverflowException. ParseCommand is called outside
				// Execute's try block, so the exception leaves Execute.
				displayIndex					= Convert.ToInt32(match.Result("${D}"));
				int width						= Convert.ToInt32(match.Result("${w}"));
				int height						= Convert.ToInt32(match.Result("${h}"));
				int pixelDepth					= Convert.ToInt32(match.Result("${p}"));
				int refreshRate					= Convert.ToInt32(match.Result("${r}"));
				int left						= Convert.ToInt32(match.Result("${L}"));
                int top							= Convert.ToInt32(match.Result("${T}"));

				// For example, "AttachDisplay(1, 1280x1024x32@75, 0, 0)" gives display 1, size
				// 1280x1024, depth 32, 75 Hz and location (0, 0).
				mode							= new ModeChange(new Size(width, height), pixelDepth, refreshRate);
				location						= new Point(left, top);
				locationSpecified				= true;
			}

			// Refresh rate and location
			if(mode == null)
			{
				match = mRegExRefreshRatePosition.Match(command);
				if(match.Success)
				{
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));				
					int refreshRate				= Convert.ToInt32(match.Result("${r}"));
					int left					= Convert.ToInt32(match.Result("${L}"));
					int top						= Convert.ToInt32(match.Result("${T}"));
				
					// No pixel depth is given here, so the size-only constructor is used and the
					// refresh rate is set through Frequency.
					mode						= new ModeChange(new Size(width, height));
					mode.Frequency				= refreshRate;
					location					= new Point(left, top);
					locationSpecified			= true;
				}
			}

			// Pixel depth and location
			if(mode == null)
			{
				match = mRegExPixelDepthPosition.Match(command);
				if(match.Success)
				{
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));
					int pixelDepth				= Convert.ToInt32(match.Result("${p}"));
					int left					= Convert.ToInt32(match.Result("${L}"));
					int top						= Convert.ToInt32(match.Result("${T}"));

					mode						= new ModeChange(new Size(width, height), pixelDepth);
					location					= new Point(left, top);		
					locationSpecified			= true;
				}
			}

			// Pixel depth and refresh rate
			if(mode == null)
			{
				match = mRegExPixelDepthRefreshRate.Match(command);
				if(match.Success)
				{
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));
					int pixelDepth				= Convert.ToInt32(match.Result("${p}"));
					int refreshRate				= Convert.ToInt32(match.Result("${r}"));

					mode						= new ModeChange(new Size(width, height), pixelDepth, refreshRate);
				}
			}

			// Location
			if(mode == null)
			{
				match = mRegExPosition.Match(command);
				if(match.Success)
				{
					// For example, "AttachDisplay(0, 1024x768, 1280, 0)" gives display 0, size
					// 1024x768 and location (1280, 0), with no depth or refresh rate.
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));
					int left					= Convert.ToInt32(match.Result("${L}"));
					int top						= Convert.ToInt32(match.Result("${T}"));

					mode						= new ModeChange(new Size(width, height));
					location					= new Point(left, top);		
					locationSpecified			= true;
				}
			}

			// Refresh rate
			if(mode == null)
			{
				match = mRegExRefreshRate.Match(command);
				if(match.Success)
				{
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));				
					int refreshRate				= Convert.ToInt32(match.Result("${r}"));
				
					mode						= new ModeChange(new Size(width, height));
					// As with the rate-and-location form, the size-only constructor plus Frequency
					// carries the refresh rate, because no depth is given.
					mode.Frequency				= refreshRate;
				}
			}

			// Pixel depth
			if(mode == null)
			{
				match = mRegExPixelDepth.Match(command);
				if(match.Success)
				{
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));
					int pixelDepth				= Convert.ToInt32(match.Result("${p}"));

					mode						= new ModeChange(new Size(width, height), pixelDepth);
				}
			}

			// Nothing specified
			if(mode == null)
			{
				match = mRegEx.Match(command);
				if(match.Success)
				{
					// For example, "AttachDisplay(2, 800x600)" gives display 2 and size 800x600.
					// locationSpecified stays false, so Execute uses the overload without a
					// location.
					displayIndex				= Convert.ToInt32(match.Result("${D}"));
					int width					= Convert.ToInt32(match.Result("${w}"));
					int height					= Convert.ToInt32(match.Result("${h}"));

					mode						= new ModeChange(new Size(width, height));
				}
			}

			// Returns true exactly when one of the eight forms matched and built a mode.
			return (mode != null);
		}

		#endregion
	}
}
