/*
 * Keeps the wizard from continuing until every Matrox adapter is PowerDesk-compatible. Execute
 * attaches the first display of each incompatible adapter to the desktop, then clears
 * WizardCanProceed if any adapter is still incompatible. The first run subscribes to display
 * changes so the check repeats, and Undo removes that subscription.
 */
#region using directives ////////////////////////////////////////////////////////////////////////
using System;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;
#endregion

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepEnsureAdaptersAreReachable : IWizardTask
	{
		private WizardConfiguration mWizardConfiguration;
		private IMatroxAdapter[] mAdapters;
		private float mOrder;
		private bool mEventRegistred;
		

		public StepEnsureAdaptersAreReachable(IMatroxAdapter[] adapters, float order, WizardConfiguration wizardConfiguration)
		{
			mWizardConfiguration = wizardConfiguration;
			mAdapters = adapters;
			mOrder = order;
		}

		#region IWizardTask Members

		public IApplicable[] ObjectsToApply
		{
			get 
			{
				return new IApplicable[0];
			}
		}

		public float ApplicationOrder
		{
			get 
			{
				return mOrder;
			}
		}

		public void Execute()
		{
			// The flag stops repeated Execute calls, including those made from DisplayChanged,
			// from adding the handler more than once.
			if (!mEventRegistred)
			{
				CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
				mEventRegistred = true;
			}
			mWizardConfiguration.WizardCanProceed = true;
			foreach (IMatroxAdapter adapter in mAdapters)
			{
				if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					IDisplay display = adapter.Displays[0];

					if (!display.AttachedToDesktop)
					{
						display.AttachToDesktop();
					}
				}
			}
			// Compatibility is checked again after the attach attempts; with an empty adapter list
			// WizardCanProceed stays true.
			foreach (IMatroxAdapter adapter in mAdapters)
			{
				if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					mWizardConfiguration.WizardCanProceed = false;
					return;
				}
			}	
			return;
		}

		public void Undo()
		{
			if (mEventRegistred)
			{
				// A new delegate for the same instance and method compares equal, so this removes
				// the handler added in Execute.
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				mEventRegistred = false;
			}
		}
		#endregion

		private void DisplayChanged(object sender, EventArgs args)
		{
			this.Execute();
		}

	}
}
