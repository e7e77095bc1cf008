using System;
using System.Collections;
using Matrox.PowerDesk.Devices;
using System.Text.RegularExpressions;

namespace Matrox.PowerDesk.Command
{
    #region TVStandard
    /// <summary>
    /// Standard.
    /// </summary>
    [CommandLineOrderAttribute(1)]
    public class TVStandardCommandLine : MarshalByRefObject, ICommandLine
    {
        #region ICommandLine Members

        /// <summary>
        /// Parse the command-line arguments and set the TV standard.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        void ICommandLine.ParseCommandLine(string[] args)
        {
            // The value must be word characters only; an empty value matches the pattern but fits
            // no enum name, so nothing is set.
            Regex regex = new Regex(@"/TVStandard[(](?<standard>\w*)[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            foreach (string arg in args)
            {
                // Verify if the argument is '/TVStandard(...)'.
                if (regex.IsMatch(arg))
                {
                    // Store the argument value.
                    string value = regex.Match(arg).Result("${standard}").ToLower();

                    // Look through the enumeration 'TVStandard' for a matching value.
                    foreach (TVStandard standard in Enum.GetValues(typeof(TVStandard)))
                    {
                        // Compared ignoring case against the enum member names; a match applies
                        // that standard and stops searching for this argument.
                        if (standard.ToString().ToLower() == value)
                        {
                            // Each matching argument applies on its own, so several TVStandard
                            // switches apply in turn and the last one is left in effect.
                            SetStandard(standard);
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        private void SetStandard(TVStandard standard)
        {
            // Settings are collected so that all outputs are applied in a single Apply call
            // instead of one call per output.
            ArrayList applicables = new ArrayList();

            // Get the list of outputs from all the main adapters.
            foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
            {
                // Loop over each output.
                foreach (IOutput output in adapter.Outputs)
                {
                    // Get the OutputSettings.
                    IOutputSettings outputSettings = OutputSettings.FromOutput(output);

                    // Verify that the OutputSettings setting 'TVStandard' is adjustable.
                    if (outputSettings.IsAdjustable(OutputSettingsId.TVStandard))
                    {
                        // Verify that the standard is supported.
                        if (Array.IndexOf(outputSettings.SupportedTVStandards, standard) != -1)
                        {
                            // Change the standard setting.
                            outputSettings.TVStandard = standard;

                            // Add the OutputSettings to the applicables ArrayList.
                            applicables.Add(outputSettings);
                        }
                    }
                }
            }

            // When no output both allows adjusting the standard and supports this one, nothing is
            // applied.
            if (applicables.Count > 0)
            {
                // Apply all the OutputSettings.
                Applier.Apply(this, (IApplicable[]) applicables.ToArray(typeof (IApplicable)));
            }
        }
    }
    #endregion
}
