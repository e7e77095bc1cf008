using System;
using System.Text.RegularExpressions;
using System.Collections;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    /// <summary>
    /// Setup command that applies a TV standard to the outputs of the adapters.
    /// </summary>
    internal class ApplyTvStandardCommand : ISetupCommand
    {
        // e.g. ApplyTvStandard(NTSC)
        private Regex mRegEx = new Regex(
            @"^ApplyTvStandard\s*\(\s*(?<TvStandard>\w*)\s*\)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Determines whether the specified command matches this command class.
        /// </summary>
        /// <param name="command">The command to match</param>
        /// <returns>True if it does match, false otherwise.</returns>
        public bool IsMatch(string command)
        {
            return mRegEx.IsMatch(command);
        }

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="command">The exact command to be executed</param>
        /// <param name="adapters">The adapters that will process the command</param>
        /// <returns>True if succeeded, false otherwise</returns>
        public bool Execute(string command, IAdapter[] adapters)
        {
            bool success = false;

          	Match m = mRegEx.Match(command);

			if (m.Success)
			{
                //retrieve tv standard string
				string tvStandard = m.Result("${TvStandard}");

				// The \w* group can match nothing, as in "ApplyTvStandard()"; an empty name is
				// logged as a parse failure.
				if (tvStandard.Length > 0)
				{
                    //convert string to enumeration
                    TVStandard tvStd = TVStandard.NTSC;
					bool tvStdFound = true;
					// Only NTSC, PAL and PAL60 are accepted, in any letter case; any other name is
					// logged and the command returns false.
					switch (tvStandard.ToUpper())
					{
						case "NTSC":
							tvStd = TVStandard.NTSC;
							break;

						case "PAL":
							tvStd = TVStandard.PAL;
							break;

						case "PAL60":
							tvStd = TVStandard.PAL60;
							break;

						default:
							tvStdFound = false;
							break;
					}

					if (tvStdFound)
					{
						#region Apply Auxiliary Displays

						//find the outputs that support TV standards
						ArrayList outputSettingsForTVStd = new ArrayList();
						// Starts true once the standard is known; any adapter or output failure
						// below sets it false, but the remaining adapters are still processed.
						success = true;

						foreach (IAdapter adapter in adapters)
						{
                            if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                            {
                                //find Output 1, the only configurable output for TV Standard
                                bool tvStandardSupported = false;
                                // Only the first output whose TV standard is adjustable is
                                // collected for each adapter; the others are not checked.
                                foreach (IOutput output in PowerDeskCompatibleAdapter.FromAdapter(adapter).Outputs)
                                {
                                    IOutputSettings oSettings = OutputSettings.FromOutput(output);

                                    //check the status of the adjustable property.  This
                                    //is more likely to succeed than the TV standard itself
                                    //due to timing constraints.  The timing check is not done
                                    //because it shouldn't count for failure in this case.
                                    if (oSettings.IsAdjustable(OutputSettingsId.TVStandard))
                                    {
                                        outputSettingsForTVStd.Add(oSettings);
                                        tvStandardSupported = true;
                                        break;
                                    }
                                }

                                if (!tvStandardSupported)
                                {
                                    success = false;

                                    string logMessage = string.Format(
                                        "ApplyTvStandard command - adapter \"{0}\" does not support TV standard configuration.",
                                        adapter);

                                    SetupPostProcessing.LogMessage(logMessage);
                                }
                            }
                            else
                            {
                                success = false;

                                string logMessage = string.Format(
                                    "ApplyTvStandard command - adapter \"{0}\""
                                    + "has no display attached to the desktop and can't be processed "
                                    + "by this command. Use the AttachDisplay() command first.",
                                    adapter);

                                SetupPostProcessing.LogMessage(logMessage);
                            }
						}

						//set the tvStandard setting
						foreach (IOutputSettings outputSettings in outputSettingsForTVStd)
						{
							// An output that does not list the requested standard keeps its
							// current one, but it is still passed to Apply below.
							if (Array.IndexOf(outputSettings.SupportedTVStandards, tvStd) != -1)
							{
								outputSettings.TVStandard = tvStd;
							}
							else
							{
								success = false;

								string logMessage = string.Format(
									"ApplyTvStandard command - adapter \"{0}\" does not support the \"{1}\" TV standard requested.",
									outputSettings.Output.PowerDeskCompatibleAdapter,
									tvStandard);

								SetupPostProcessing.LogMessage(logMessage);
							}
						}

						//apply the tvStandard value on all displays
						bool applied = Applier.Apply( (IApplicable[])outputSettingsForTVStd.ToArray(typeof(IApplicable)) );

						if (!applied)
						{
							success = false;
							string logMessage = string.Format(
								"ApplyTvStandard command - application of the \"{0}\" TV Standard to all adapters failed.",
								tvStandard);

							SetupPostProcessing.LogMessage(logMessage);
						}
						#endregion
					}
					else
					{
						//unrecognized tv standard in command
						SetupPostProcessing.LogMessage("ApplyTvStandard command failed - unknown TV standard: " + tvStandard);
					}
				}
				else
				{
					//tv standard not found in command
					SetupPostProcessing.LogMessage("ApplyTvStandard command failed to parse: " + command);
				}
			}
			else
			{
				//command itself failed to parse which should not happen since we've checked for witch commands to call with IsMatch()
				SetupPostProcessing.LogMessage("ApplyTvStandard command failed to parse: " + command);
			}
            return success;
        }
    }
}
