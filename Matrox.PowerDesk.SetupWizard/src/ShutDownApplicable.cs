/*
 * Supplies an applicable item with no attribute appliers. Its state applier always reports itself
 * set and dirty, and on both Test and Apply it hands back a single driver completion task with
 * task ID 15 for the first display in Display.All. StepSwitchToValidConfigIfNeeded adds one of
 * these when ShutdownRequired is set.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class ShutDownApplicable : IApplicable
	{
		#region Private classes
		private class ShutDownStateApplier : IStateApplier
		{
			#region IStateApplier Members

			public bool State
			{
				get
				{
					return true;
				}
			}

			public bool IsDirty
			{
				get
				{
					return true;
				}
			}

			/// <summary>
			/// Test builds the same task as Apply, so testing and applying yield identical
			/// completion work.
			/// </summary>
			public bool Test(out ICompletionTask [] tasks)
			{
				gcDrvCompletionTask task = new gcDrvCompletionTask();

				task.lTaskID = 15;

				tasks = new ICompletionTask[]{ CompletionTask.FromDriverData(Display.All[0], task) };

				return true;
			}

			public bool Apply(out ICompletionTask [] tasks)
			{
				gcDrvCompletionTask task = new gcDrvCompletionTask();

				task.lTaskID = 15;

				tasks = new ICompletionTask[]{ CompletionTask.FromDriverData(Display.All[0], task) };

				return true;
			}

			public void Reset()
			{
			}
			#endregion
		}
		#endregion

		private ShutDownApplicable.ShutDownStateApplier mStateApplier;

		public ShutDownApplicable()
		{
			mStateApplier = new ShutDownStateApplier();
		}

		#region IApplicable Members
		IStateApplier IApplicable.StateApplier
		{
			get
			{
				return mStateApplier;
			}
		}

		IAttributesApplier [] IApplicable.AttributesAppliers
		{
			get
			{
				return new IAttributesApplier[0];
			}
		}

		void IApplicable.OnCompletion(object sender, bool stateApplier, bool attributesApplied)
		{
		}
		#endregion
	}
}
