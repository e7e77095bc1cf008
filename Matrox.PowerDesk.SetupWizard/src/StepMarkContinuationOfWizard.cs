/*
 * Wizard task that records, for each adapter, whether the wizard should continue for it, by
 * writing a boolean setting through UserSharedSettings when executed; it adds no applicable
 * objects and Undo does nothing.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepMarkContinuationOfWizard : IWizardTask
    {
        private IMatroxAdapter[] mAdapters;
        private float mOrder;
        private bool mContinueWizard;

        public StepMarkContinuationOfWizard(IMatroxAdapter[] adapters, float order, bool continueWizard)
        {
            // Array copied so the set of adapters is fixed when the task is created.
            mAdapters = (IMatroxAdapter[]) adapters.Clone();
            mOrder = order;
            this.mContinueWizard = continueWizard;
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
            // One setting per adapter, keyed by "Wizard.ContinueWizard" followed by the adapter's
            // UniqueId, all with the same value; an empty adapter array writes nothing.
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                UserSharedSettings.SettingsEditor.SetSetting(
                    "Wizard.ContinueWizard" + adapter.UniqueId, mContinueWizard);
            }
        }

        public void Undo()
        {
        }

        #endregion
    }
}
