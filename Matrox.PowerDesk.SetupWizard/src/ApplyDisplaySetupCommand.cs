/*
 * Handles the ApplyDisplaySetup(name) script command, which picks one desktop usage mode by name
 * and tries to set it on every adapter at once. Execute parses the command with mRegEx and maps
 * the name to a DesktopUsageMode. It builds a DesktopUsageModeConverter for each adapter that
 * passes the IsCompatible check and sets the mode on the converters that list it as supported. It
 * then gathers their pending changes and hands them all to one Applier.Apply call. The returned
 * flag is true only when the name was known, every converter supported the mode and the final
 * apply reported success.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// ISetupCommand implementation that apply a specific desktop usage
	/// configuration to all available adapters if possible.
	/// </summary>
	internal class ApplyDisplaySetupCommand : ISetupCommand
	{
		/// <summary>
		/// This is a simple command that
		/// allows to select which devices will be used (attached to the 
		/// desktop).
		/// It applies a desktopusage mode to all adapters. If an adapter
		/// doesn't support a specified mode, it's not changed... The operation 
		/// should be done on a compatibility or "did your order failed"
		/// basis.
		/// 
		/// ApplyDisplaySetup(mode)
		/// 
		/// Example: 
		/// 
		/// ApplyDisplaySetup(SingleNoFeature)
		/// ApplyDisplaySetup(Single)
		/// ApplyDisplaySetup(Merge2)
		/// ApplyDisplaySetup(Merge3)
		/// ApplyDisplaySetup(Merge4x1)
		/// ApplyDisplaySetup(Merge2x2)
		/// ApplyDisplaySetup(Clone)
		/// </summary>
		/// <param name="command"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public bool Execute(String command, IAdapter[] adapters)
		{
			// Starts false, so a parse failure, an empty name or an unknown name all return false
			// without touching any adapter.
			bool iApplyDisplaySetupSucceeded = false;
			Match match = mRegEx.Match(command);
			if(match.Success)
			{
				// The group uses \w*, so "ApplyDisplaySetup()" still matches with an empty name;
				// the length check below sends that case to the parse-failure log.
				String displaySetup = match.Result("${DisplaySetup}");
				if(displaySetup.Length > 0)
				{
					DesktopUsageMode currentDesktopUsageMode = DesktopUsageMode.Single;
					// notInteressting is true while the name is recognised; the default branch
					// clears it, so no converter is built for an unknown name and the method
					// returns false.
					bool notInteressting = true;
					// Names compare case-insensitively through ToLower; for example "Merge2X2"
					// becomes "merge2x2" and selects DesktopUsageMode.Merge2x2.
					switch(displaySetup.ToLower())
					{
						case "singlenofeature": currentDesktopUsageMode = DesktopUsageMode.Single_PreferDisableFeatures;
							break;
						case "single": currentDesktopUsageMode = DesktopUsageMode.Single;
							break;
						case "merge2": currentDesktopUsageMode = DesktopUsageMode.Merge2_LeftRight;
							break;
						case "merge3": currentDesktopUsageMode = DesktopUsageMode.Merge3_LeftRight;
							break;
						case "merge4x1": currentDesktopUsageMode = DesktopUsageMode.Merge4x1_LeftRight;
							break;
						case "merge2x2": currentDesktopUsageMode = DesktopUsageMode.Merge2x2;
							break;
						case "clone": currentDesktopUsageMode = DesktopUsageMode.Clone;
							break;
						default: SetupPostProcessing.LogMessage("ApplyDisplaySetup command - unknown display setup: " + displaySetup);
							notInteressting = false;
							break;
					}
					if(notInteressting)
					{
						// Instantiate a new DesktopUsageModeConvertor for each compatible adapter.
						ArrayList adaptersDesktopUsageModeConvertor = new ArrayList();
						foreach(IAdapter adapter in adapters)
						{
							// Adapters failing IsCompatible are only logged. The success flag is
							// set to true after this loop, so skipping them does not make the
							// command fail.
							if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
							{
								DesktopUsageModeConverter convertor = new DesktopUsageModeConverter(PowerDeskCompatibleAdapter.FromAdapter(adapter), false);
								adaptersDesktopUsageModeConvertor.Add(convertor);
							}
							else
							{
								String errorString = String.Format("ApplyDisplaySetup command - adapter \"{0}\"" + 
									"has no display attached to the desktop and can't be processed by this " + 
									"command. Use the AttachDisplay() command first.", adapter);
								SetupPostProcessing.LogMessage(errorString);
							}
						}
						
						iApplyDisplaySetupSucceeded = true;

						// Set the requested DesktopUsageMode on each adapter that supports it...
						foreach(DesktopUsageModeConverter currentAdapterConvertor in adaptersDesktopUsageModeConvertor)
						{
							// A converter whose SupportedDesktopUsageMode list lacks the requested
							// mode is left unchanged and marks the command failed. The loop goes
							// on, so the other adapters still receive the mode.
							if(Array.IndexOf(currentAdapterConvertor.SupportedDesktopUsageMode, currentDesktopUsageMode) != -1)
							{
								currentAdapterConvertor.CurrentDesktopUsageMode = currentDesktopUsageMode;
							}
							else
							{
								iApplyDisplaySetupSucceeded = false;
								String errorString = String.Format("ApplyDisplaySetup: the specified display " + 
									"setup \"{0}\" is not supported by adapter {1}.", displaySetup, currentAdapterConvertor.Adapter);
								SetupPostProcessing.LogMessage(errorString);
							}
						}

						// Collect the changes...
						ArrayList applicableObjects = new ArrayList();
						// Changes are gathered from every converter, including ones that rejected
						// the mode, so each contributes whatever GetObjectsToApply reports; a null
						// return adds nothing.
						foreach(DesktopUsageModeConverter currentAdapterConvertor in adaptersDesktopUsageModeConvertor)
						{
							// GetObjectToApply() might return null if nothing needs to be changed
							IApplicable[] applicableObjectFromAdapter = currentAdapterConvertor.GetObjectsToApply();
							if(applicableObjectFromAdapter != null)
							{
								applicableObjects.AddRange(applicableObjectFromAdapter);
							}
						}

						// Apply the changes to all adapters where possible...
						bool result = Applier.Apply((IApplicable[])applicableObjects.ToArray(typeof(IApplicable)));
						if(!result)
						{
							// Mark the command as failed...
							iApplyDisplaySetupSucceeded = false;
							String errorString = String.Format("ApplyDisplaySetup command - application of the " +
								"\"{0}\" display setup to all adapters failed.", displaySetup);
							SetupPostProcessing.LogMessage(errorString);
						}
					} // END if(notInteressting)
				} // END if(displaySetup.Length > 0)
				else
				{
					SetupPostProcessing.LogMessage("ApplyDisplaySetup command failed to parse: " + command);
				}
			} // END if(match.Success)
			else
			{
				SetupPostProcessing.LogMessage("ApplyDisplaySetup command failed to parse: " + command);
			}

			return iApplyDisplaySetupSucceeded;
		}

		#region Internal members

		public bool IsMatch(String command)
		{
			return mRegEx.IsMatch(command);
		}

		private Regex mRegEx = new Regex(@"^ApplyDisplaySetup\s*\(\s*(?<DisplaySetup>\w*)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		#endregion // END Internal members
	}
}
