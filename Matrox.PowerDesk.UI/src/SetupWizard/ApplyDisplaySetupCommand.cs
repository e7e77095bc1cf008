/*
 * Runs the ApplyDisplaySetup(name) setup command, which turns a display setup name into a
 * DesktopUsageMode and applies it across the given adapters. The regex both recognises the command
 * in IsMatch and extracts the name in Execute. Execute wraps each compatible adapter in a
 * DesktopUsageModeConverter and sets the mode on every converter that lists it as supported. It
 * then gathers the objects to apply from all converters and hands them to Applier.Apply in a
 * single call. Failures are written through SetupPostProcessing.LogMessage and reported in the
 * boolean result.
 */
using System;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using System.Collections;
using System.Text.RegularExpressions;

namespace Matrox.PowerDesk.UI.SetupWizard
{	
	internal class ApplyDisplaySetupCommand : ISetupCommand
	{
		/// <summary>
		/// The name group is \w*, so "ApplyDisplaySetup()" still passes IsMatch, but Execute then
		/// rejects the empty name as a parse failure.
		/// </summary>
		private Regex mRegEx = new Regex(@"^ApplyDisplaySetup\s*\(\s*(?<DisplaySetup>\w*)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);		

		#region ISetupCommand Members

		public bool IsMatch(string command)
		{
			return mRegEx.IsMatch(command);
		}

		public bool Execute(string command, IAdapter[] adapters)
		{
			// Starts false, so a parse failure, an empty name or an unknown name returns false
			// without touching any adapter.
			bool status = false;
			Match match = mRegEx.Match(command);
			if(match.Success)
			{
				string setupMode = match.Result("${DisplaySetup}");
				if(setupMode.Length > 0)
				{				
					// Convert the user string into an Usage
					DesktopUsageMode newUsage = DesktopUsageMode.SingleFeatureOnSecond;
					bool  matched = true;
					// With the regex's IgnoreCase and this lowercasing, "applydisplaysetup( Merge2
					// )" yields "Merge2", which becomes "merge2" and selects Merge2. Every
					// accepted case overwrites the initial value, so that value never reaches the
					// adapters.
					switch(setupMode.ToLower())
					{
						case "singlenofeature":
							newUsage = DesktopUsageMode.SingleNoFeature;
							break;
						case "single":
							newUsage = DesktopUsageMode.SingleFeatureOnSecond;
							break;
						case "merge2":
							newUsage = DesktopUsageMode.Merge2;
							break;
						case "merge3":
							newUsage = DesktopUsageMode.Merge3;
							break;
						case "merge4x1":
							newUsage = DesktopUsageMode.Merge4x1;
							break;
						case "merge2x2":
							newUsage = DesktopUsageMode.Merge2x2;
							break;
						case "clone":
							newUsage = DesktopUsageMode.Clone;
							break;
						default:
							SetupPostProcessing.LogMessage("ApplyDisplaySetup command - unknown display setup: " + setupMode);
							matched			= false;
							break;
					}

					if(matched)
					{					
						// Adapters that fail the compatibility check are only logged and skipped;
						// they do not make the command return false.
						ArrayList helpers = new ArrayList();
						foreach(IAdapter adapter in adapters)
						{
							// Make sure the adapter is compatible.
							if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
							{
                                DesktopUsageModeConverter helper = new DesktopUsageModeConverter(PowerDeskCompatibleAdapter.FromAdapter(adapter), false);
								helpers.Add(helper);
							}
							else
							{
								string message = string.Format("ApplyDisplaySetup command - adapter \"{0}\"has no display attached to the desktop and can't be processed by this command. Use the AttachDisplay() command first.", adapter);
								SetupPostProcessing.LogMessage(message);
							}
						}

						// Set the desktop usage
						status = true;
						// Status was just reset to true. Each converter that does not list the
						// mode clears it, but the loop goes on, so the remaining converters still
						// get the new mode.
						foreach(DesktopUsageModeConverter helper in helpers)
						{
							if(Array.IndexOf(helper.SupportedDesktopUsageMode, newUsage) != -1)
							{
								helper.CurrentDesktopUsageMode = newUsage;
							}
							else
							{
								status = false;
								string message = string.Format("ApplyDisplaySetup: the specified display setup \"{0}\" is not supported by adapter {1}.", setupMode, helper.Adapter);
								SetupPostProcessing.LogMessage(message);
							
							}
						}

						// Get all the objects to apply
						ArrayList applyList = new ArrayList();
						// Every converter is asked for its objects, including any that rejected
						// the mode. Null results are skipped, and all objects go into one Apply
						// call.
						foreach(DesktopUsageModeConverter helper in helpers)
						{
							IApplicable[] applyables = helper.GetObjectsToApply();
							if(applyables != null)
							{
								applyList.AddRange(applyables);
							}
						}
						// A false result from Applier.Apply makes the whole command report
						// failure, even if every converter accepted the mode.
						bool appliedOnAllAdapter = Applier.Apply((IApplicable[])applyList.ToArray(typeof(IApplicable)));
						if(!appliedOnAllAdapter)
						{
							status = false;
							string message = string.Format("ApplyDisplaySetup command - application of the \"{0}\" display setup to all adapters failed.", setupMode);
							SetupPostProcessing.LogMessage(message);
						}
					}
				}
				else
				{
					SetupPostProcessing.LogMessage("ApplyDisplaySetup command failed to parse: " + command);
				}
			}
			else
			{
				SetupPostProcessing.LogMessage("ApplyDisplaySetup command failed to parse: " + command);
			}
			return status;
		}

		#endregion
	}
}
