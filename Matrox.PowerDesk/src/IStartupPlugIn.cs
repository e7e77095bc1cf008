namespace Matrox.PowerDesk
{
    /// <summary>
    /// Interface for a simple Plug-In that will execute once at startup.
    /// </summary>
    public interface IStartupPlugIn
    {
        /// <summary>
        /// Runs the required task.
        /// </summary>
        void Run();
    }
}
