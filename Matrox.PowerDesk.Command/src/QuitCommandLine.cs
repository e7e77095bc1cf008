using System;
using Matrox.PowerDesk.Devices;
using System.Windows.Forms;


namespace Matrox.PowerDesk.Command
{
    #region Quit Command Line
    /// <summary>
    /// Quit the PowerDesk application.
    /// </summary>
    [CommandLineOrderAttribute(9999)]
    public class QuitCommandLine : MarshalByRefObject, ICommandLine
    {
        #region ICommandLine Members

        /// <summary>
        /// Parse the command-line arguments and quit the PowerDesk application on '/quit' or '-quit'.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        void ICommandLine.ParseCommandLine(string[] args)
        {
            // Every argument is checked, so a quit switch anywhere in the list triggers the exit,
            // and a repeated switch calls Exit again.
            foreach(string arg in args)
            {
                string tempArg = arg.ToLower();

                // Lower-casing first makes the match case-insensitive; the switch must be the
                // whole argument, with no value attached.
                if ((tempArg.CompareTo("/quit") == 0) || (tempArg.CompareTo("-quit") == 0))
                {
                    // A second start calls in on a remoting thread: the forms are closed on theirs.
                    SingletonThread.Invoke(new MethodInvoker(Application.Exit), null);
                }
            }
        }
        #endregion
    }
    #endregion
}
