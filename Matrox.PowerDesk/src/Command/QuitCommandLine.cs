/*
 * Scans the command-line arguments and calls Application.Exit when any of them equals /quit or
 * -quit, ignoring case; every other argument is ignored.
 */
using System;
using System.Windows.Forms;

namespace Matrox.PowerDesk.Command
{	
	[CommandLineOrderAttribute(9999)]
	public class QuitCommandLine : MarshalByRefObject, ICommandLine
	{
		public QuitCommandLine()
		{
		}

		void ICommandLine.ParseCommandLine(string [] args)
		{
			foreach (string arg in args)
			{
				string lower = arg.ToLower();
				if (lower.CompareTo("/quit") == 0 || lower.CompareTo("-quit") == 0)
				{
					Application.Exit();
				}
			}
		}
	}
}
