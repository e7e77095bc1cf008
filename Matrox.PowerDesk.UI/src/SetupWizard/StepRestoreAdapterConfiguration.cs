/*
 * Wizard step that has no objects to apply. Execute restores the adapter's monitor combination
 * into the shared AdapterConfiguration, and Undo does nothing. ApplicationOrder returns the order
 * passed to the constructor.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    internal class StepRestoreAdapterConfiguration : IWizardTask, IWizardStep
    {
        private AdapterConfiguration mConfig;
        private float mOrder;

        public StepRestoreAdapterConfiguration(AdapterConfiguration config, float order)
        {
            mConfig = config;
            mOrder = order;
        }

        public IApplicable[] ObjectsToApply
        {
            get
            {
                // Returns a new empty array on each read, so the step contributes no objects to
                // apply.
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
            // Restore monitor combination
            mConfig.Monitors = MonitorCombination.Restore(mConfig.Adapter);
        }

        public void Undo()
        {
        }

    }

}
