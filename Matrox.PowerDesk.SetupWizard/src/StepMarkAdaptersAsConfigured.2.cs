/*
 * Wizard task that, when executed, has FormSetupWizard mark the adapters it was given as
 * configured; it contributes no applicable objects and Undo does nothing.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepMarkAdaptersAsConfigured : IWizardTask
    {
        private IMatroxAdapter[] mAdapters;
        private float mOrder;

        public StepMarkAdaptersAsConfigured(IMatroxAdapter[] adapters, float order)
        {
            // Copies the array so later changes to the caller's array do not alter which adapters
            // are marked.
            mAdapters = (IMatroxAdapter[]) adapters.Clone();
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
            FormSetupWizard.MarkAdaptersAsConfigured(mAdapters);
        }

        public void Undo()
        {
        }

        #endregion
    }
}
