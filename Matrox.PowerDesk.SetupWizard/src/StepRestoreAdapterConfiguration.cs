/*
 * Wizard task that, when executed, restores the monitor combination of the configured adapter and
 * stores it back into the same AdapterConfiguration; it has no objects to apply.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepRestoreAdapterConfiguration : IWizardTask
	{
		private AdapterConfiguration mConfig;
		private float mOrder;

		// ----------------------------------------------------
		public StepRestoreAdapterConfiguration(AdapterConfiguration config, float order)
		{
			mConfig = config;
			mOrder = order;
		}

		// ----------------------------------------------------
		public IApplicable[] ObjectsToApply
		{
			get { return new IApplicable[0]; }
		}

		// ----------------------------------------------------
		public float ApplicationOrder
		{
			get { return mOrder; }
		}

		// ----------------------------------------------------
		public void Execute()
		{
			// The result replaces whatever Monitors held before, and Undo leaves it in place.
			mConfig.Monitors = MonitorCombination.Restore(mConfig.Adapter);
		}

		public void Undo()
		{
		}
	}
}
