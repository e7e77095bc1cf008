/*
 * Handles the ApplyPivot script command, which sets the rotation of one display index on every
 * adapter and can also set whether the pivot is linked. ParseCommand matches a two-argument or
 * three-argument form and turns the orientation word and the optional link word into
 * PivotOrientation and PivotStyle values. Execute then checks each adapter in turn: compatibility,
 * display count, desktop attachment, and whether Pivot is supported, adjustable and offers the
 * orientation. When a style was given, it makes the same checks for PivotLinking. A failed check
 * logs a message, marks the command failed and moves to the next adapter; settings that pass are
 * committed per adapter with Applier.Apply.
 */
using System;
using System.Text.RegularExpressions;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// ISetupCommand implementation that applies the display pivot settings
	/// for a specific display to all adapters when possible.
	/// </summary>
	internal class ApplyPivotCommand : ISetupCommand
	{
		/// <summary>
		/// This is a simple ApplyPivot command with the following definition:
		/// 
		/// ApplyPivot(Display, Orientation <, Style>)
		/// 
		/// </summary>
		/// <param name="command"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public bool Execute(String command, IAdapter[] adapters)
		{
			bool result = true;
			int displayIndex;
			PivotOrientation orientation;
			PivotStyle style;
			bool styleSpecified;
			string orientationString;
			string styleString;

			// orientationString and styleString come back as the lower-cased words from the
			// command, so error messages can repeat what the script asked for.
			if(!ParseCommand(command, out displayIndex, out orientation, out style, out styleSpecified, out orientationString, out styleString))
			{
				SetupPostProcessing.LogMessage("ApplyPivot command failed to parse: " + command);
				return false;
			}

			// Apply the changes to all adapters where possible...
			foreach(IAdapter adapter in adapters)
			{
				// Do not attempt to process adapters with no display attached to the desktop.
				if(!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					String errorString = String.Format("ApplyPivot command - adapter \"{0}\" " + 
						"has no display attached to the desktop. Display {1} of "
						+ "the adapter must be" + 
						"attached to the desktop before the ApplyPivot command can be applied " +
						"to it. Use the AttachDisplay() command first.", adapter, displayIndex);
					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}

				IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
				// The index is zero-based: an adapter with 2 displays accepts indexes 0 and 1, and
				// index 2 is rejected here.
				if(pdAdapter.Displays.Length <= displayIndex)
				{
					String errorString = String.Format("ApplyPivot failed: adapter {0} " + 
						"only has {1} displays - display index {2} is out of bound.", 
						adapter.ToString(), pdAdapter.Displays.Length, displayIndex);
					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}
				
				// Get the specified display
				IDisplay display = pdAdapter.Displays[displayIndex];
				if(!display.AttachedToDesktop)
				{
					String errorString = String.Format("ApplyPivot failed: display {0} of " + 
						"adapter \"{1}\" is not attached to the desktop." + 
						" The display must be attached to the desktop before the" + 
						" ApplyPivot command can be executed." + 
						"Use the AttachDisplay() command first.", 
						displayIndex, adapter.ToString());
					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}

				// Set pivot orientation
				IPowerDeskCompatibleDisplaySettings pdDisplaySettings;
				// Changes made to this settings object below reach the display only through
				// Applier.Apply at the end of the loop body.
				pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(
					PowerDeskCompatibleDisplay.FromDisplay(display));

				// Support is checked before adjustability, so the log names the first missing
				// capability.
				if(!pdDisplaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.Pivot))
				{
					string errorString = String.Format("ApplyPivot failed: display {0} " +
						"of adapter {1} does not support the Pivot feature.", displayIndex, adapter.ToString());

					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}

				if(!pdDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.Pivot))
				{
					string errorString = String.Format("ApplyPivot failed: display {0} " +
						"of adapter {1} does not allow the Pivot orientation to be changed.", displayIndex, adapter.ToString());

					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}

				if(Array.IndexOf(pdDisplaySettings.SupportedPivotOrientations, orientation) == -1)
				{
					string errorString = String.Format("ApplyPivot failed: the requested " + 
						"pivot orientation \"{0}\" is not supported by display {1}" + 
						" of adapter {2}.", orientationString, displayIndex, adapter.ToString());

					SetupPostProcessing.LogMessage(errorString);
					result = false;
					continue;
				}
				// The orientation is set on the settings object before the style checks. If a
				// style check below fails, continue skips Applier.Apply, so neither value reaches
				// this adapter.
				pdDisplaySettings.PivotOrientation = orientation;

				// Without a style argument, the linking value on the settings object is not
				// assigned here.
				if(styleSpecified)
				{
					if(!pdDisplaySettings.IsSupported(PowerDeskCompatibleDisplaySettingsId.PivotLinking))
					{
						string errorString = String.Format("ApplyPivot failed: display {0} " +
							"of adapter {1} does not support the Pivot Linking feature.", displayIndex, adapter.ToString());

						SetupPostProcessing.LogMessage(errorString);
						result = false;
						continue;
					}

					if(!pdDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotLinking))
					{
						string errorString = String.Format("ApplyPivot failed: display {0} " +
							"of adapter {1} does not allow the Pivot linking to be changed.", displayIndex, adapter.ToString());

						SetupPostProcessing.LogMessage(errorString);
						result = false;
						continue;
					}

					if(Array.IndexOf(pdDisplaySettings.SupportedPivotStyles, style) == -1)
					{
						string errorString = String.Format("ApplyPivot failed: the requested " + 
							"pivot linking \"{0}\" is not supported by display {1}" + 
							" of adapter {2}.", styleString, displayIndex, adapter.ToString());

						SetupPostProcessing.LogMessage(errorString);
						result = false;
						continue;
					}
					pdDisplaySettings.PivotStyle = style;
				}

				// Each adapter is applied separately, so a failure here does not affect adapters
				// already applied earlier in the loop.
				if(!Applier.Apply(pdDisplaySettings))
				{
					SetupPostProcessing.LogMessage("ApplyPivot failed on adapter " + adapter.ToString());
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Outputs start as display 0, the default enum values and empty strings. The method
		/// returns true only when a pattern matched and every word was recognised.
		/// </summary>
		private bool ParseCommand(string command, out int displayIndex, out PivotOrientation orientation, out PivotStyle style, out bool styleSpecified
			, out string orientationString, out string styleString)
		{
			displayIndex = 0;
			orientation = default(PivotOrientation);
			style = default(PivotStyle);
			styleSpecified = false;
			orientationString = "";
			styleString = "";

			// The two-argument pattern is tried first; if it fails, match is replaced by the
			// three-argument attempt, so the Success check below reflects whichever was tried
			// last.
			Match match = mRegEx.Match(command);
			if(match.Success)
			{
				displayIndex = Convert.ToInt32(match.Result("${Display}"));
				orientationString = match.Result("${PivotOrientation}").ToLower();

			}
			else 
			{
				match = mRegExLinked.Match(command);
				if(match.Success)
				{
					displayIndex = Convert.ToInt32(match.Result("${Display}"));
					orientationString = match.Result("${PivotOrientation}").ToLower();
					styleString = match.Result("${PivotLink}").ToLower();

				}
			}

			if(match.Success)	
			{
				// Words are compared in lower case, so "Clockwise" and "CLOCKWISE" both give
				// Clockwise90.
				switch(orientationString)
				{
					case "clockwise":			orientation = PivotOrientation.Clockwise90;
						break;
					case "counterclockwise":	orientation = PivotOrientation.CounterClockwise90;
						break;
					case "notpivoted":			orientation = PivotOrientation.NotPivoted;
						break;
					default:					SetupPostProcessing.LogMessage("ApplyPivot command: unknown orientation:" + orientationString);
						// Setting match to null is how an unknown word marks the parse as failed;
						// the final return treats null as false.
						match = null;
						break;
				}

				// styleString stays empty for the two-argument form, so the link switch runs only
				// for the three-argument form.
				if(styleString.Length > 0)
				{
					switch(styleString)
					{
						case "linked":		style = PivotStyle.Linked;
											styleSpecified = true;
							break;
						case "unlinked":	style = PivotStyle.Unlinked;
											styleSpecified = true;
							break;
						default:			SetupPostProcessing.LogMessage("ApplyPivot command: unknown link parameter:" + styleString);
											styleSpecified = false;
											match = null;
							break;
					}
				}
			}

			// Example: "ApplyPivot(1, CounterClockwise, Linked)" returns true with display 1,
			// CounterClockwise90, Linked and styleSpecified true. "ApplyPivot(1, Left)" matches a
			// pattern but returns false.
			return match != null ? match.Success : false;
		}

		#region Internal members

		public bool IsMatch(String command)
		{
			return mRegEx.IsMatch(command) || mRegExLinked.IsMatch(command);
		}

		/// <summary>
		/// Both pivot patterns allow whitespace after the closing parenthesis, and \w+ requires a
		/// non-empty orientation word.
		/// </summary>
		private Regex mRegEx = new Regex(@"^ApplyPivot\s*\(\s*(?<Display>\d+)\s*,\s*(?<PivotOrientation>\w+)\s*\)\s*$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
		
		private Regex mRegExLinked = new Regex(@"^ApplyPivot\s*\(\s*(?<Display>\d+)\s*,\s*(?<PivotOrientation>\w+)\s*,\s*(?<PivotLink>\w+)\s*\)\s*$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		#endregion // END Internal members
	}
}
