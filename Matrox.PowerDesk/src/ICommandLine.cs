namespace Matrox.PowerDesk
{
    /// <summary>
    /// Inteface for a command line parser.
    /// </summary>
    public interface ICommandLine
    {
        /// <summary>
        /// Parses the command line.
        /// </summary>
        /// <param name="args">Properties defined on the command line.
        /// </param>
        void ParseCommandLine(string[] args);
    }
}
