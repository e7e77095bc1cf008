/*
 * A wizard task that, when executed, serializes the adapter's monitor combination from the given
 * configuration. It has nothing to apply, and Undo leaves the serialized data unchanged.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    class StepSerializeAdapterConfiguration : IWizardTask
    {
        private AdapterConfiguration mConfig;
        private float mOrder;

        public StepSerializeAdapterConfiguration(AdapterConfiguration config, float order)
        {
            mConfig = config;
            mOrder = order;
        }

        public Matrox.PowerDesk.IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        /// <summary>
        /// Writes the configured adapter together with its monitors through
        /// MonitorCombination.Serialize.
        /// </summary>
        public void Execute()
        {
            MonitorCombination.Serialize(mConfig.Adapter, mConfig.Monitors);
        }

        public void Undo()
        {
        }
    }
}
