/*
 * A lifetime plug-in whose only work happens in Initialize, which runs Applier's post-reboot tasks
 * and then returns true; Start and Stop do nothing.
 */
using System;
using System.Windows;
using Matrox.PowerDesk.Tasks;

namespace Matrox.PowerDesk.Tasks
{
	internal class CompletionTasksAtReboot : MarshalByRefObject, ILifetimePlugIn 
	{
		public CompletionTasksAtReboot ()
		{
			// no need
		}
		#region ILifetimePlugIn Members

		bool ILifetimePlugIn.Initialize()
		{
            Applier.ExecutePostRebootTasks ();

            return true;
		}

		bool ILifetimePlugIn.Start()
		{
            // No need

            return true;
		}

		void ILifetimePlugIn.Stop()
		{
            // No need
		}

		#endregion
	}
}
