/*
 * Handles the ApplyTvStandard script command, which sets one TV standard (NTSC, PAL or PAL60) on
 * every adapter. Execute parses the name and, for each compatible adapter, picks the first output
 * whose settings report the TV standard as adjustable. It sets the standard on those settings
 * objects that list it as supported and commits all of them in one Applier.Apply call. Any adapter
 * that is incompatible, has no adjustable output or lacks the standard is logged and makes the
 * command return false, though the remaining adapters are still processed.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// ISetupCommand implementation that apply a specific TV standard
	/// to all available adapters if possible.
	/// </summary>
	internal class ApplyTvStandardCommand : ISetupCommand
	{
		/// <summary>
		/// This is a simple command that applies a TV standard to all
		/// the adapters this desktop is running on...
		/// 
		/// ApplyTvStandard(mode)
		/// 
		/// Example: 
		/// 
		/// ApplyTvStandard(NTSC)
		/// ApplyTvStandard(PAL)
		/// ApplyTvStandard(PAL60)
		/// </summary>
		/// <param name="command"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public bool Execute(String command, IAdapter[] adapters)
		{
			bool iApplyTvStandardSucceeded = false;
			Match match = mRegEx.Match(command);
			if(match.Success)
			{
				// \w* allows an empty name, as in "ApplyTvStandard()", which the length check
				// routes to the parse-failure log.
				String tvStandard = match.Result("${TvStandard}");
				if(tvStandard.Length > 0)
				{
					TVStandard currentTVStandard = (TVStandard)TVStandard.NTSC;
					bool notInteressting = true;
					// Names are upper-cased before comparing, so "pal60" selects PAL60; anything
					// else clears notInteressting and leads to the unknown-standard log.
					switch(tvStandard.ToUpper())
					{
						case "NTSC": currentTVStandard = (TVStandard)TVStandard.NTSC;
							break;
						case "PAL": currentTVStandard = (TVStandard)TVStandard.PAL;
							break;
						case "PAL60": currentTVStandard = (TVStandard)TVStandard.PAL60;
							break;
						default: notInteressting = false;
							break;
					}
					if(notInteressting)
					{
						ArrayList outputSettingsArray = new ArrayList();
						// Set true before the adapter loops so each later problem can clear it;
						// once cleared, nothing sets it back to true.
						iApplyTvStandardSucceeded = true;
						// Instanciate and configure each output setting object
						foreach(IAdapter adapter in adapters)
						{
							if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
							{
								bool adapterSupportTVStandardConfig = false;
								foreach(IOutput currentOutput in PowerDeskCompatibleAdapter.FromAdapter(adapter).Outputs)
								{
									IOutputSettings currentOutputSettings = OutputSettings.FromOutput(currentOutput);
									// Only the first output with an adjustable TV standard is
									// collected per adapter; the break leaves any further outputs
									// of that adapter unchanged.
									if(currentOutputSettings.IsAdjustable(OutputSettingsId.TVStandard))
									{
										outputSettingsArray.Add(currentOutputSettings);
										adapterSupportTVStandardConfig = true;
										break;
									}
								}
								// An adapter reaches this check with the flag still false only
								// when none of its outputs allowed the TV standard to be adjusted.
								if(!adapterSupportTVStandardConfig)
								{
									iApplyTvStandardSucceeded = false;
									String errorString = String.Format("ApplyTvStandard command - adapter \"{0}\" does " + 
										"not support TV standard configuration.", adapter);
									SetupPostProcessing.LogMessage(errorString);
								}
							}
							else
							{
								iApplyTvStandardSucceeded = false;
								String errorString = String.Format("ApplyTvStandard command - adapter \"{0}\"" + 
									"has no display attached to the desktop and can't be processed by this " + 
									"command. Use the AttachDisplay() command first.", adapter);
								SetupPostProcessing.LogMessage(errorString);
							}
						}

						// Set the requested TV standard on each output that supports it...
						foreach(IOutputSettings currentOutputSettings in outputSettingsArray)
						{
							// A settings object that lacks the standard keeps its current value,
							// but it is still passed to Applier.Apply below along with the others.
							if(Array.IndexOf(currentOutputSettings.SupportedTVStandards, currentTVStandard) != -1)
							{
								currentOutputSettings.TVStandard = currentTVStandard;
							}
							else
							{
								iApplyTvStandardSucceeded = false;
								String errorString = String.Format("ApplyTvStandard command - adapter \"{0}\" does " + 
									"not support the \"{1}\" TV standard requested.", 
									currentOutputSettings.Output.PowerDeskCompatibleAdapter, tvStandard);
								SetupPostProcessing.LogMessage(errorString);
							}
						}

						// Apply the changes to all adapters where possible...
						if(!Applier.Apply((IApplicable[])outputSettingsArray.ToArray(typeof(IApplicable))))
						{
							// Mark the command as failed...
							iApplyTvStandardSucceeded = false;
							String errorString = String.Format("ApplyTvStandard command - application of the " +
								"\"{0}\" TV Standard to all adapters failed.", tvStandard);
							SetupPostProcessing.LogMessage(errorString);
						}
					} // END if(notInteressting)
					else
					{
						// Reached for a matched but unrecognised name such as "SECAM", after no
						// adapter has been touched.
						SetupPostProcessing.LogMessage("ApplyTvStandard command failed - unknown TV standard: " + tvStandard);
						iApplyTvStandardSucceeded = false;
					}
				} // END if(tvStandard.Length > 0)
				else
				{
					SetupPostProcessing.LogMessage("ApplyTvStandard command failed to parse: " + command);
					iApplyTvStandardSucceeded = false;
				}
			} // END if(match.Success)
			else
			{
				SetupPostProcessing.LogMessage("ApplyTvStandard command failed to parse: " + command);
				iApplyTvStandardSucceeded = false;
			}
			
			return iApplyTvStandardSucceeded;
		}

		#region Internal members

		public bool IsMatch(String command)
		{
			return mRegEx.IsMatch(command);
		}

		private Regex mRegEx = new Regex(@"^ApplyTvStandard\s*\(\s*(?<TvStandard>\w*)\s*\)$",
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		#endregion // END Internal members
	}
}
