/*
 * Recognises and carries out ApplyMode setup commands that set the screen mode of one display
 * index on every adapter passed in. IsMatch and ParseCommand accept four forms: ApplyMode(D, WxH),
 * optionally followed by xP for pixel depth and/or @R for refresh rate, with any spacing and any
 * letter case. Execute first parses the command into a ModeChange and a display index. It then
 * walks each adapter, changing the mode of that display when it exists and is attached to the
 * desktop, and logs each display it skips or fails on.
 */
using System;

using System.Drawing;
using System.Text.RegularExpressions;

using Matrox.PowerDesk.Devices;
using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// Summary description for ApplyModeCommand.
	/// </summary>
	internal class ApplyModeCommand : ISetupCommand
	{
		/// <summary>
		/// Named groups: D is the display index, w and h the resolution. Because of the ^ and $
		/// anchors, a command with a pixel-depth or refresh suffix matches only its own longer
		/// pattern, never this one.
		/// </summary>
		Regex mRegEx = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);
		Regex mRegExPixelDepth = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);
		Regex mRegExRefresh = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);
		Regex mRegExPixelDepthRefresh = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);
		public ApplyModeCommand()
		{
		}
		public bool IsMatch(string command)
		{	
			// Any one of the four forms is enough; since every pattern is anchored, at most one of
			// them can match a given string.
			return (mRegExPixelDepthRefresh.IsMatch(command) || mRegExPixelDepth.IsMatch(command) || mRegExRefresh.IsMatch(command) || mRegEx.IsMatch(command));
		}
		public bool Execute(string command, IAdapter[] adapters)
		{
			ModeChange mode=null;
			int displayIndex;
			// A command that does not parse is logged and fails before any adapter is touched; a
			// digit run too large for an int makes Convert.ToInt32 throw inside ParseCommand,
			// which is outside the try below.
			if(!ParseCommand(command, out mode, out displayIndex))
			{
				SetupPostProcessing.LogMessage("ApplyMode command failed to parse: " + command);
				return false;
			}

			bool result = true;

			// Each adapter is handled on its own: an exception from one is logged, sets the result
			// to false, and the loop goes on to the next adapter. With no adapters the loop is
			// skipped and Execute returns true.
			foreach(IAdapter adapter in adapters)
			{
				try
				{
					// displayIndex counts from zero into Displays, so ApplyMode(2, ...) needs at
					// least three displays on an adapter.
					if (adapter.Displays.Length>displayIndex)
					{
						IDisplay display = adapter.Displays[displayIndex];
						if (display.AttachedToDesktop)
						{
							// there is a display at index displayIndex
							IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(display);
							bool succeeded = attachedDisplay.ChangeMode(mode);
							if (!succeeded)
							{
								string temp = string.Format("ApplyMode failed: display {0} of adapter \"{1}\" failed the change to mode {2}",displayIndex, adapter.ToString(),mode.ToString());
								SetupPostProcessing.LogMessage(temp);
							}
							// accumulate the result
							result = result ? succeeded : result;
						}
						else
						{
							string temp = string.Format("ApplyMode failed: display {0} of adapter \"{1}\" is not attached to the desktop.",displayIndex, adapter.ToString());
							SetupPostProcessing.LogMessage(temp);
						}
					}
					else
					{
						string temp = string.Format("ApplyMode failed: adapter {0} only has {1} displays - display index {2} is out of bound.",adapter.ToString(), adapter.Displays.Length, displayIndex);
						SetupPostProcessing.LogMessage(temp);
					}
				}
				catch(System.Exception e)
				{
					Log.WriteException(e);
					result = false;
				}
			}
			return result;

		}

		private bool ParseCommand(string command, out ModeChange mode, out int displayIndex)
		{
			mode = null;
			displayIndex = 0;

			// Test All regular expression
			Match match = mRegExPixelDepthRefresh.Match(command);
			if(match.Success)
			{
				// Result("${D}") expands the named group, so it yields the digits captured for D.
				displayIndex  = Convert.ToInt32(match.Result("${D}"));
				int w = Convert.ToInt32(match.Result("${w}"));
				int h = Convert.ToInt32(match.Result("${h}"));
				int p = Convert.ToInt32(match.Result("${p}"));
				int r = Convert.ToInt32(match.Result("${r}"));
				mode = new ModeChange(new Size(w,h), p,r);
			}
			else
			{
				match = mRegExPixelDepth.Match(command);
				if(match.Success)
				{
					displayIndex  = Convert.ToInt32(match.Result("${D}"));
					int w = Convert.ToInt32(match.Result("${w}"));
					int h = Convert.ToInt32(match.Result("${h}"));
					int p = Convert.ToInt32(match.Result("${p}"));
					mode = new ModeChange(new Size(w,h), p);
				}
			}
			if (mode == null)
			{
				match = mRegExRefresh.Match(command);
				if(match.Success)
				{
					displayIndex  = Convert.ToInt32(match.Result("${D}"));
					int w = Convert.ToInt32(match.Result("${w}"));
					int h = Convert.ToInt32(match.Result("${h}"));
					int r = Convert.ToInt32(match.Result("${r}"));
					mode = new ModeChange(new Size(w,h));
					mode.Frequency = r;
				}
			}
			if (mode == null)
			{
				match = mRegEx.Match(command);
				if(match.Success)
				{
					displayIndex  = Convert.ToInt32(match.Result("${D}"));
					int w = Convert.ToInt32(match.Result("${w}"));
					int h = Convert.ToInt32(match.Result("${h}"));
					mode = new ModeChange(new Size(w,h));
				}
			}
			// False when no pattern matched; mode is then null and displayIndex 0.
			return (mode != null);
		}
	}
}
