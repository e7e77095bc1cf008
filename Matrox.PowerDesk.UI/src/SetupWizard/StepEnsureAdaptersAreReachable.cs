/*
 * Attaches the first display of each adapter that fails the compatibility check, then clears the
 * wizard's proceed flag if any adapter still fails. Execute subscribes once to display-change
 * events and reruns itself on every change, keeping the flag current; Undo removes that
 * subscription.
 */
using System;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    internal class StepEnsureAdaptersAreReachable : IWizardTask
    {
        public StepEnsureAdaptersAreReachable(
            IMatroxAdapter[] adapters,
            float order,
            WizardConfiguration wizardConfiguration)
        {
            mWizardConfiguration = wizardConfiguration;
            mAdapters = adapters;
            mOrder = order;
        }

        #region IApplicableEntity Members

        public IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }

        #endregion

        #region IWizardTask Members

        public void Execute()
        {
            // The flag keeps the handler from being added again when Execute reruns from
            // DisplayChanged.
            if (!mEventRegistred)
            {
                CustomSystemEvents.DisplayChanged += new System.EventHandler(DisplayChanged);
                mEventRegistred = true;
            }

            // The flag starts true and is only cleared by the second loop.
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

            // The check is repeated after the attach attempts because attaching may change an
            // adapter's compatibility. For example, with two adapters where one still fails, the
            // flag ends false.
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    mWizardConfiguration.WizardCanProceed = false;
                    break;
                }
            }
        }

        public void Undo()
        {
            if (mEventRegistred)
            {
                // A new delegate still removes the subscription because delegates compare equal by
                // target and method.
                CustomSystemEvents.DisplayChanged -= new System.EventHandler(DisplayChanged);
                mEventRegistred = false;
            }
        }

        private void DisplayChanged(object sender, System.EventArgs args)
        {
            // Each display change reruns the whole check.
            Execute();
        }

        #endregion

        #region Private members

        private WizardConfiguration mWizardConfiguration;
        private IMatroxAdapter[] mAdapters;
        private float mOrder;

        private bool mEventRegistred;

        #endregion
    }
}
