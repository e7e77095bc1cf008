/*
 * Lifetime plug-in that, once started, handles the CompletionTasksPending event of the
 * HardwareNotifications plug-in by running the pending completion tasks in order.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.DriverNotify;


namespace Matrox.PowerDesk.Tasks
{
    internal class AutonomousCompletionTasks : MarshalByRefObject, ILifetimePlugIn
    {
        #region ILifetimePlugIn Members

        bool ILifetimePlugIn.Initialize()
        {
            return (true);
        }


        bool ILifetimePlugIn.Start()
        {
            // Start needs HardwareNotifications to be available through PluginInstances, since its
            // event is subscribed here.
            HardwareNotifications notifications = (HardwareNotifications)PluginInstances.GetPlugin(typeof(HardwareNotifications));
            notifications.CompletionTasksPending += new HardwareNotifications.CompletionTasksPendingHandler(TaskRequest);
            return (true);
        }


        void ILifetimePlugIn.Stop()
        {
        }

        #endregion

        private void TaskRequest(object sender, CompletionTaskEventArgs e)
        {
            // The tasks are copied into an ArrayList and passed to PerformTasksSanityCheck; the
            // loop then runs that list rather than e.CompletionTasks.
            ArrayList unsortedArray = new ArrayList();
            unsortedArray.AddRange(e.CompletionTasks);
            CompletionTask.PerformTasksSanityCheck(unsortedArray);

            foreach (ICompletionTask task in unsortedArray)
            {
                // Execution stops at the first task that returns false; later tasks are not run.
                if (!task.Execute())
                {
                    break;
                }
            }
        }
    }
}
