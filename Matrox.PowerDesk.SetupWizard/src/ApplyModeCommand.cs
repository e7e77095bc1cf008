/*
 * Handles the ApplyMode script command, which changes the display mode of one display index on
 * every adapter. ParseCommand tries four anchored patterns: size alone, size with pixel depth,
 * size with refresh rate, and size with both. It builds a ModeChange from the captured numbers.
 * Execute then walks all adapters and calls ChangeMode through AttachedDisplay.FromDisplay for
 * each one whose display at that index exists and is attached to the desktop. The result is true
 * unless parsing fails, a ChangeMode call returns false or an adapter throws.
 */
using System;
using System.Text.RegularExpressions;
using Matrox.PowerDesk.Devices;

using Log = Matrox.PowerDesk.Core.Log;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// ISetupCommand implementation that apply a changemode to a specific 
	/// display.
	/// </summary>
	internal class ApplyModeCommand : ISetupCommand
	{
		/// <summary>
		/// This is a simple command that
		/// applies a ModeChange payload to an adapter.
		/// If an adapter doesn't support a specified mode, it's 
		/// not changed...
		/// 
		/// ApplyMode(Display, WidthxHeight)
		/// ApplyMode(Display, WidthxHeight@RefreshRate)
		/// ApplyMode(Display, WidthxHeightxPixelDepth)
		/// ApplyMode(Display, WidthxHeightxPixelDepth@RefreshRate)
		/// 
		/// Example: 
		/// 
		/// ApplyMode(1, 640x480)
		/// ApplyMode(0, 1600x1200@75)
		/// ApplyMode(0, 800x600x32)
		/// ApplyMode(0, 800x600x32@60)
		/// </summary>
		/// <param name="command"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public bool Execute(String command, IAdapter[] adapters)
		{
			ModeChange mode = null;
			int displayIndex = 0;

			// A failed parse returns before any adapter is touched.
			if(!ParseCommand(command, out mode, out displayIndex))
			{
				SetupPostProcessing.LogMessage("ApplyMode command failed to parse: " + command);
				return false;
			}

			bool result = true;
			// Apply the changes to all adapters where possible...
			foreach(IAdapter adapter in adapters)
			{
				try 
				{
					// A missing or unattached display is logged only and leaves result unchanged;
					// only a refused mode change or an exception makes the command fail.
					if(adapter.Displays.Length > displayIndex)
					{
						IDisplay display = adapter.Displays[displayIndex];
						if(display.AttachedToDesktop)
						{
							IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(display);
							bool currentResult = attachedDisplay.ChangeMode(mode);
							if(!currentResult)
							{
								String errorString = String.Format("ApplyMode failed: display {0} " + 
									"of adapter \"{1}\" failed the change to mode {2}", displayIndex, 
									adapter.ToString(), mode.ToString());
								SetupPostProcessing.LogMessage(errorString);
							}
							// Keeps result false once any adapter has failed: with per-adapter
							// results true, false, true the command returns false.
							result = result ? currentResult : false;
						}
						else
						{
							String errorString = String.Format("ApplyMode failed: display {0} " + 
								"of adapter \"{1}\" is not attached to the desktop.",
								displayIndex, adapter.ToString());
							SetupPostProcessing.LogMessage(errorString);
						}
					}
					else
					{
						String errorString = String.Format("ApplyMode failed: adapter {0} only has {1} displays" +
							" - display index {2} is out of bound.", adapter.ToString(), adapter.Displays.Length, 
							displayIndex);
						SetupPostProcessing.LogMessage(errorString);
					}
				}
				catch(Exception e)
				{
					// An exception from one adapter is logged and fails the command, but the loop
					// continues with the next adapter.
					Log.WriteException(e);
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true only when one of the four patterns produced a ModeChange; otherwise mode
		/// stays null and displayIndex 0. The patterns are anchored at both ends and differ in
		/// their x-depth and @-rate parts, so at most one matches and the order of tries does not
		/// change the outcome.
		/// </summary>
		private bool ParseCommand(String command, out ModeChange mode, out int displayIndex)
		{
			mode = null;
			displayIndex = 0;

			Match match = mRegEx.Match(command);
			if(match.Success)
			{
				// The groups hold only digits, but a number too large for Int32 makes
				// Convert.ToInt32 throw OverflowException. Parsing runs before the try block in
				// Execute, so that exception reaches the caller of Execute.
				displayIndex = Convert.ToInt32(match.Result("${D}"));
				int width = Convert.ToInt32(match.Result("${w}"));
				int height = Convert.ToInt32(match.Result("${h}"));
				mode = new ModeChange(new System.Drawing.Size(width, height));
			}
			else
			{
				match = mRegExPixelDepth.Match(command);
				if(match.Success)
				{
					displayIndex = Convert.ToInt32(match.Result("${D}"));
					int width = Convert.ToInt32(match.Result("${w}"));
					int height = Convert.ToInt32(match.Result("${h}"));
					int pixelDepth = Convert.ToInt32(match.Result("${p}"));

					mode = new ModeChange(new System.Drawing.Size(width, height), pixelDepth);
				}
			}
			
			// mode is still null only when neither of the first two patterns matched, so the
			// refresh-rate form is tried next.
			if(mode == null)
			{
				match = mRegExRefresh.Match(command);
				if(match.Success)
				{
					displayIndex = Convert.ToInt32(match.Result("${D}"));
					int width = Convert.ToInt32(match.Result("${w}"));
					int height = Convert.ToInt32(match.Result("${h}"));
					int refresh = Convert.ToInt32(match.Result("${r}"));
					
					mode = new ModeChange(new System.Drawing.Size(width, height));
					// This form has no depth, so the refresh rate goes into the Frequency property
					// after construction rather than through a constructor argument.
					mode.Frequency = refresh;
				}
			}

			if(mode == null)
			{
				match = mRegExPixelDepthRefresh.Match(command);
				if(match.Success)
				{
					// Example: "ApplyMode(0, 800x600x32@60)" fails the first three patterns and
					// gives displayIndex 0, size 800x600, depth 32 and refresh 60 here.
					displayIndex = Convert.ToInt32(match.Result("${D}"));
					int width = Convert.ToInt32(match.Result("${w}"));
					int height = Convert.ToInt32(match.Result("${h}"));
					int pixelDepth = Convert.ToInt32(match.Result("${p}"));
					int refresh = Convert.ToInt32(match.Result("${r}"));

					mode = new ModeChange(new System.Drawing.Size(width, height), pixelDepth, refresh);
				}
			}

			return(mode != null);
		}

		#region Internal members

		/// <summary>
		/// Accepts exactly the commands ParseCommand can turn into a mode, since it tests the same
		/// four patterns.
		/// </summary>
		public bool IsMatch(String command)
		{
			return mRegExPixelDepthRefresh.IsMatch(command) 
				|| mRegExPixelDepth.IsMatch(command)
				|| mRegExRefresh.IsMatch(command) 
				|| mRegEx.IsMatch(command);
		}

		private Regex mRegEx = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExPixelDepth = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExRefresh = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExPixelDepthRefresh = new Regex(@"^ApplyMode\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		#endregion // END Internal members
	}
}
