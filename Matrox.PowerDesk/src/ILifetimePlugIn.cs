namespace Matrox.PowerDesk
{    
    /// <summary>
    /// Interface for a life-time QuickDesk Plug-In.  The plug-in is loaded at
    /// the same time as the QuickDesk Manager, which is CD-ROM startup.
    /// </summary>
    public interface ILifetimePlugIn
    {
        /// <summary>
        /// Initialize the plug-in.  This is like a constructor but it will
        /// be called before Start().  You should allocated any resource
        /// that do not depend on the operating system being ready in this
        /// method.
        /// </summary>
        /// <returns>True if the initialization  was successful.</returns>
        bool Initialize();
        
        /// <summary>
        /// All Initialize() calls were processed by Quick Desk Manager. The
        /// plug-in does its work here. You must have another thread running
        /// to prevent blocking the main thread.
        /// </summary>
        /// <returns> true if the thread started correctly</returns>
        bool Start();

        /// <summary> Notification that QuickDesk is exiting</summary>
        void Stop();

    }
}
