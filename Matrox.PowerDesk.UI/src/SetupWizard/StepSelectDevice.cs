using System;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>Performs selecting an adapter in a DeviceSelector.</summary>
	internal class StepSelectDevice 
		: IWizardTask, IWizardStep
	{
		/// <summary>The adapter to select when the step is executed. It is encapsulated in a MatroxAdapter object.</summary>
		private IMatroxAdapter mAdapter;
		/// <summary> The previous device selected in the DeviceSelector object before performing the Execute method.
		/// If no device is selected, it is null.
		/// </summary>
		private IMatroxAdapter mPreviousAdapter;
		/// <summary>The DeviceSelector in which to select the adapter.</summary>
		private DeviceSelector mSelector;

		/// <summary>The order in the process in floating point. E.g.: first step is at 1.1, second at 1.2, etc.</summary>
		private float mOrder;

		/// <summary>Indicates whether the display changed event is routed to the DisplayChanged member.</summary>
		private bool mEventRegistred;

		/// <summary>Initializes new instance of StepSelectDevice class.</summary>
		/// <param name="adapter">Adapter whom to select when the step is executed.</param>
		/// <param name="selector">DeviceSelector object to select in the selection.</param>
		/// <param name="order">The order in the process in floating point. E.g.: first step is at 1.1, second at 1.2, etc.</param>
		public StepSelectDevice(IMatroxAdapter adapter, DeviceSelector selector, float order)
		{
			mAdapter = adapter;
			mSelector = selector;
			mOrder = order;
		}

		/// <summary>Always returns an empty array.</summary>
		public IApplicable[] ObjectsToApply
		{
			get
			{
				return new IApplicable[0];
			}
		}

		/// <summary>The order in the process in floating point. E.g.: first step is at 1.1, second at 1.2, etc.</summary>
		public float ApplicationOrder
		{
			get
			{
				return mOrder;
			}
		}

		/// <summary>Selects the adapter.</summary>
		public void Execute()
		{
			if (!mEventRegistred)
			{
				// Registered once so later display changes reselect the adapter; the flag keeps
				// repeated Execute calls from adding the handler twice.
				CustomSystemEvents.DisplayChanged += DisplayChanged;

				mEventRegistred = true;
			}
			// Anything selected that is not an IAdapter is recorded as null, so Undo then clears
			// the selection instead of restoring it.
			if (mSelector.SelectedDevice as IAdapter == null)
			{
				mPreviousAdapter = null;
			}
			else
			{
				// Runs on every Execute, so the remembered adapter is whatever was selected just
				// before the latest call.
				mPreviousAdapter = MatroxAdapter.FromAdapter((IAdapter)mSelector.SelectedDevice);
			}
			mSelector.SelectedDevice = mAdapter;
		}

		/// <summary>Sets the previous adapter selection  to the DeviceSelector object specified to the constructor.</summary>
		public void Undo()
		{
			if (mEventRegistred)
			{
				// Unsubscribed before restoring so the restore cannot trigger a reselect.
				CustomSystemEvents.DisplayChanged -= DisplayChanged;

				mEventRegistred = false;
			}
			mSelector.SelectedDevice = mPreviousAdapter;
		}

		/// <summary>Event handler for when the display has been changed.</summary>
		private void DisplayChanged(object sender, EventArgs args)
		{
			// Reselects the adapter whenever the display configuration changes.
			mSelector.SelectedDevice = mAdapter;
		}
	}
}
