/*
 * Wizard task that, when executed, hands its own copy of the chosen adapters to FormSetupWizard to
 * be marked as configured. It contributes no objects to apply and reports the order it was built
 * with.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepMarkAdaptersAsConfigured : IWizardTask
    {
        #region private variables
        private IMatroxAdapter[] mAdapters;
        private float mOrder;
        #endregion

        public StepMarkAdaptersAsConfigured(IMatroxAdapter[] adapters, float order )
        {
            // The copy is shallow, so later changes to the caller's array do not change which
            // adapters get marked. A null array throws here.
            mAdapters = (IMatroxAdapter[]) adapters.Clone();
            mOrder = order;
        }

        #region IWizardStep Members

        public IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[ 0 ]; }
        }

        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        #endregion

        #region IWizardTask Members

        public void Execute()
        {
            FormSetupWizard.MarkAdaptersAsConfigured( mAdapters );
        }

                public void Undo()
        {
        }

        
#endregion
    }
}
