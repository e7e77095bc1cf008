using System;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Carries the completion tasks a display's driver asked for.
    /// </summary>
    public class CompletionTaskEventArgs : EventArgs
    {
        private IPowerDeskCompatibleDisplay mDisplay;
        private ICompletionTask[]           mCompletionTasks;

        public CompletionTaskEventArgs(IPowerDeskCompatibleDisplay display, ICompletionTask[] completionTasks)
        {
            mDisplay            = display;
            mCompletionTasks    = completionTasks;
        }

        /// <summary>
        /// The display whose driver asked for the tasks.
        /// </summary>
        public IPowerDeskCompatibleDisplay Display
        {
            get
            {
                return mDisplay;
            }
        }

        public ICompletionTask[] CompletionTasks
        {
            get
            {
                return mCompletionTasks;
            }
        }
    }
}
