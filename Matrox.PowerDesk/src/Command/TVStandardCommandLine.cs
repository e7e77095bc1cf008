/*
 * Reads /TVStandard(name) arguments, matches the name case-insensitively against TVStandard
 * values, and sets that standard on every output of every compatible adapter that can adjust and
 * supports it. The changed settings are then applied together in one Applier.Apply call.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Command
{
	[CommandLineOrder(1)]
	public class TVStandardCommandLine : MarshalByRefObject, ICommandLine
	{

        public TVStandardCommandLine()
		{
		}

		void ICommandLine.ParseCommandLine(string[] args)
		{
			Regex r = new Regex(@"/TVStandard[(](?<standard>\w*)[)]", (RegexOptions.Compiled | RegexOptions.IgnoreCase));
            
			foreach (string arg in args) 
			{
				if (r.IsMatch(arg)) 
				{
					// For example, "/tvstandard(NTSC)" gives "ntsc", which is compared with each
					// lowercased enum name.
					string standard = r.Match(arg).Result("${standard}").ToLower();
					foreach (TVStandard s in Enum.GetValues(typeof(TVStandard))) 
					{
						if (s.ToString().ToLower() == standard) 
						{
							this.SetStandard(s);
							// Each matching argument calls SetStandard separately, so several
							// arguments are applied in turn.
							break;
						}
					}
				}
			}
		}

		private void SetStandard(TVStandard standard)
		{
            ArrayList adjustables = new ArrayList();
            
            foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				foreach (IOutput output in adapter.Outputs)
				{
					IOutputSettings settings = OutputSettings.FromOutput(output);
					// Outputs that cannot adjust the TV standard or do not list it are left
					// unchanged.
					if ((settings.IsAdjustable(OutputSettingsId.TVStandard)) &&
                        (Array.IndexOf(settings.SupportedTVStandards, standard) != -1))
					{
						settings.TVStandard = standard;
						adjustables.Add(settings);
					}
				}
			}
            
            // Nothing is applied when no output accepted the standard.
            if (adjustables.Count > 0)
                Applier.Apply(this, (IApplicable[])adjustables.ToArray(typeof(IApplicable)));
		}

	}

}
