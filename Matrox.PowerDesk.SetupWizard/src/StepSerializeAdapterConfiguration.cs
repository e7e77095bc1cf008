/*
 * Wizard task that, when executed, serializes an adapter's monitor combination through
 * MonitorCombination.Serialize, using the configuration given at construction; it adds no
 * applicable objects and Undo does nothing.
 */
namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepSerializeAdapterConfiguration : IWizardTask
    {
        private float mOrder;
        private AdapterConfiguration mConfig;

        public StepSerializeAdapterConfiguration(AdapterConfiguration config, float order)
        {
            mConfig = config;
            mOrder = order;
        }

        public IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        public void Execute()
        {
            // The configuration's Adapter and Monitors are read here at execution time, not when
            // the task is built.
            MonitorCombination.Serialize(mConfig.Adapter, mConfig.Monitors);
        }

        public void Undo()
        {
        }
    }
}
