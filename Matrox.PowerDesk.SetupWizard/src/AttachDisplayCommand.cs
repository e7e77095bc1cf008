/*
 * Handles the AttachDisplay script command, which attaches one display index on every adapter to
 * the desktop in a given mode and, optionally, at a given desktop position. Execute relies on
 * ParseCommand to fill the ModeChange, display index and position, using eight anchored patterns
 * that cover every mix of optional pixel depth, refresh rate and position. Execute then walks the
 * adapters, attaches each display that exists and is not yet attached, and logs every case it
 * skips. The result is true unless parsing fails, an attach call returns false or an adapter
 * throws.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using Matrox.PowerDesk.Devices;

using Log = Matrox.PowerDesk.Core.Log;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// ISetupCommand implementation that attach a display to the desktop
	/// using a specific changemode and optionnaly specifying where the display
	/// will be located on the desktop.
	/// </summary>
	internal partial class AttachDisplayCommand : ISetupCommand
	{
		/// <summary>
		/// This is a simple command that applies a display configuration
		/// to all adapters if they are supported. Omiting either the display number
		/// or resolution in the command is an error.
		/// 
		/// AttachDisplay(Display, WidthxHeight)
		/// AttachDisplay(Display, WidthxHeight@RefreshRate)
		/// AttachDisplay(Display, WidthxHeightxPixelDepth)
		/// AttachDisplay(Display, WidthxHeightxPixelDepth@RefreshRate)
		/// AttachDisplay(Display, WidthxHeight,PoxitionX,PositionY)
		/// 
		/// Example: 
		/// 
		/// AttachDisplay(0, 640x480)
		/// AttachDisplay(1, 640x480)
		/// AttachDisplay(0, 1600x1200@75)
		/// AttachDisplay(0, 800x600x32)
		/// AttachDisplay(0, 800x600x32@60)
		/// AttachDisplay(0, 800x600x32, 0, 0)
		/// </summary>
		/// <param name="command"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public bool Execute(String command, IAdapter[] adapters)
		{
			ModeChange mode = null;
			int displayIndex = 0;
			// The out arguments of ParseCommand overwrite these starting values; positionSpecified
			// then decides which AttachToDesktop overload is used.
			Point position = new System.Drawing.Point(0, 0);
			bool positionSpecified = false;

			if(!ParseCommand(command, out mode, out displayIndex, out position, out positionSpecified))
			{
				SetupPostProcessing.LogMessage("AttachDisplay command failed to parse: " + command);
				return false;
			}

			bool result = true;
			// Apply the changes to all adapters where possible...
			foreach(IAdapter adapter in adapters)
			{
				try 
				{
					// A display that is already attached, or an index beyond the adapter's display
					// count, is logged but does not change result.
					if(adapter.Displays.Length > displayIndex)
					{
						IDisplay display = adapter.Displays[displayIndex];
						if(!display.AttachedToDesktop)
						{
							bool currentResult = false;
							// With a position, the two-argument AttachToDesktop overload places
							// the display at that point; otherwise the one-argument overload is
							// used.
							if(positionSpecified)
							{
								currentResult = display.AttachToDesktop(mode, position);
								if(!currentResult)
								{
									String errorString = String.Format("AttachDisplay failed: display {0} " + 
										"of adapter \"{1}\" failed to attach in mode {2} at location {3}", 
										displayIndex, adapter, mode, position);
									SetupPostProcessing.LogMessage(errorString);
								}
							}
							else
							{
								currentResult = display.AttachToDesktop(mode);
								if(!currentResult)
								{
									String errorString = String.Format("AttachDisplay failed: display {0} " + 
										"of adapter \"{1}\" failed to attach in mode {2}", 
										displayIndex, adapter, mode);
									SetupPostProcessing.LogMessage(errorString);
								}
							}
							// result stays false once any attach fails: for attach results true,
							// false, true the command returns false.
							result = result ? currentResult : false;
						}
						else
						{
							String errorString = String.Format("AttachDisplay failed: display {0} " + 
								"of adapter \"{1}\" is already attached to the desktop.",
								displayIndex, adapter.ToString());
							SetupPostProcessing.LogMessage(errorString);
						}
					}
					else
					{
						String errorString = String.Format("AttachDisplay failed: adapter {0} " + 
							"only has {1} displays - display index {2} is out of bound", adapter.ToString(), adapter.Displays.Length, 
							displayIndex);
						SetupPostProcessing.LogMessage(errorString);
					}
				}
				catch(Exception e)
				{
					// An exception from one adapter is logged through Log.WriteException and fails
					// the command, and the loop moves on to the next adapter.
					Log.WriteException(e);
					result = false;
				}
			}

			return result;
		}

		#region Internal members

		public bool IsMatch(String command)
		{
			// Tests all eight patterns. Each is anchored at both ends and differs in its optional
			// parts, so at most one matches and the order of the tests does not change the answer.
			return mRegExPixelDepthRefreshRatePosition.IsMatch(command) 
				|| mRegExRefreshRatePosition.IsMatch(command)
				|| mRegExPixelDepthPosition.IsMatch(command)
				|| mRegExPixelDepthRefreshRate.IsMatch(command)
				|| mRegExPosition.IsMatch(command) 
				|| mRegExRefreshRate.IsMatch(command)
				|| mRegExPixelDepth.IsMatch(command)
				|| mRegEx.IsMatch(command);
		}

		/// <summary>
		/// Base form: display index D, width w and height h only, as in "AttachDisplay(1,
		/// 640x480)".
		/// </summary>
		private Regex mRegEx = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExPixelDepth = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExRefreshRate = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		/// <summary>
		/// Position forms add two comma-separated numbers L and T. They allow digits only, so a
		/// negative coordinate matches no pattern. Example: "AttachDisplay(0, 800x600, 1024, 0)"
		/// matches here with L 1024 and T 0.
		/// </summary>
		private Regex mRegExPosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExPixelDepthRefreshRate = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExPixelDepthPosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		private Regex mRegExRefreshRatePosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		/// <summary>
		/// The longest form combines depth, refresh rate and position, as in "AttachDisplay(0,
		/// 800x600x32@60, 0, 0)".
		/// </summary>
		private Regex mRegExPixelDepthRefreshRatePosition = new Regex(@"^AttachDisplay\s*\(\s*(?<D>\d+)\s*,\s*(?<w>\d+)\s*x\s*(?<h>\d+)\s*x\s*(?<p>\d+)\s*@\s*(?<r>\d+)\s*,\s*(?<L>\d+)\s*,\s*(?<T>\d+)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		#endregion // END Internal members
	}
}
