/*
 * Switches the selected device to one adapter as an undoable wizard task. It remembers the
 * previous selection and runs the switch again each time the display configuration changes, until
 * Undo unsubscribes and restores the earlier device.
 */
using System;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepSelectDevice: IWizardTask
	{
		IMatroxAdapter mAdapter;
		IMatroxAdapter mPreviousAdapter;
		DeviceSelector mSelector;
		float mOrder;
		private bool mEventRegistred = false;

		public StepSelectDevice(IMatroxAdapter adapter, DeviceSelector selector, float order)
		{
			mAdapter = adapter;
			mSelector = selector;
			mOrder  = order;
		}

		#region IWizardTask Members
	
		public IApplicable[] ObjectsToApply
		{
			get{return new IApplicable[0];}
		}

		public float ApplicationOrder
		{
			get{return mOrder;}
		}

		public void Execute()
		{

			bool firstRun = !mEventRegistred;
// We need to register to the Display Changed event to make sure all succeeded.
			if (!mEventRegistred)
			{
				// The flag stops repeated Execute calls, including those made from DisplayChanged,
				// from subscribing the handler twice.
				CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
				mEventRegistred = true;
			}

			// Only an IAdapter selection is converted with FromAdapter; any other selection is
			// remembered as null, and Undo then sets the selection to null.
			if (firstRun)
			{
				IAdapter adapter = mSelector.SelectedDevice as IAdapter;
				if (adapter != null)
					mPreviousAdapter = MatroxAdapter.FromAdapter(adapter);
				else
					mPreviousAdapter = null;
			}

			mSelector.SelectedDevice = mAdapter;
		}

		public void Undo()
		{

			if (mEventRegistred)
			{
				// Removing a fresh delegate instance works because delegates with the same target
				// and method compare equal.
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				mEventRegistred = false;
			}

			mSelector.SelectedDevice = mPreviousAdapter;
		}

		private void DisplayChanged(object sender, EventArgs args)
		{
			Execute(); // Retry to change the adapter
		}



		#endregion
	}
}
