/*
 * Makes sure every given adapter that is not PowerDesk-compatible has its first display attached
 * to the Windows desktop. It then records in the shared WizardConfiguration whether that held.
 * Execute subscribes once to CustomSystemEvents.DisplayChanged, so any later desktop change reruns
 * the same attach-and-check pass and refreshes WizardCanProceed. Undo removes that subscription.
 * The step applies nothing itself: its effect happens at once in Execute.
 */
using Matrox.PowerDesk.Devices;
using System;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// This step ensure that all the specified adapters are reachable.
    /// A display attached to the desktop is required on all these adapters to consider them as reachable any time.
    /// Compatible adapters do not need a display attached to the desktop.
    /// <para/>
    /// WizardConfiguration.WizardCanProceed will indicate if adapters are still all reachable.
    /// </summary>
    class StepEnsureAdaptersAreReachable : IWizardTask
    {
        /// <summary>
        /// Shared with other steps; this step writes only WizardCanProceed.
        /// </summary>
        private WizardConfiguration mWizardConfiguration;
        private Matrox.PowerDesk.Devices.IMatroxAdapter[] mAdapters;
        private float mOrder;
        /// <summary>
        /// Keeps Execute from adding a second handler when it runs again, whether the wizard calls
        /// it or the DisplayChanged handler does.
        /// </summary>
        private bool mEventRegistred = false;

        /// <summary>
        /// Constructs a new instance based on SetupWizardConfiguration
        /// </summary>
        /// <param name="adapters">Adapters to check.</param>
        /// <param name="order">Step global order.</param>
        /// <param name="wizardConfiguration">running wizard configuration instance.</param>
        public StepEnsureAdaptersAreReachable(Matrox.PowerDesk.Devices.IMatroxAdapter[] adapters, float order, WizardConfiguration wizardConfiguration)
        {
            mWizardConfiguration = wizardConfiguration;
            mAdapters = adapters;
            mOrder = order;
        }

        /// <summary>
        /// Returns the list of objects to be applied among the chosen steps.
        /// </summary>
        /// <returns></returns>
        public IApplicable[] ObjectsToApply
        {
            get
            {
                return new IApplicable[] { };
            }
        }

        /// <summary>
        /// Indicates the order in which the operations are applied.
        /// </summary>
        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }

        }

        /// <summary>
        /// Performs the task.
        /// </summary>
        public void Execute()
        {
            //We need to be aware of changes to the desktop when a WindowsMonitor is attached/detached.
            if (!mEventRegistred)
            {
                // Subscribing comes before the checks, so a run that ends with WizardCanProceed
                // false still listens for later desktop changes that may fix it.
                CustomSystemEvents.DisplayChanged +=
                    new EventHandler(DisplayChanged);
                mEventRegistred = true;
            }

            // Starts true, and the second loop clears it at the first failing adapter. With an
            // empty adapter array, or only compatible adapters, it stays true.
            mWizardConfiguration.WizardCanProceed = true;

            foreach (IMatroxAdapter adapter in mAdapters)
            {
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    // Only Displays[0] is considered, both here and in the check below.
                    IDisplay display = adapter.Displays[0];

                    //If not already attached, attach a display to the windows desktop to make sure the adapater will be reachable.
                    if (!display.AttachedToDesktop)
                    {
                        display.AttachToDesktop();
                    }
                }
            }

            // A second pass re-reads the state because the attach attempt may not have taken
            // effect. For example, with non-compatible adapters A then B, if B's display is still
            // detached, WizardCanProceed becomes false and the method returns. Compatible adapters
            // are skipped, as in the first loop.
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    if (adapter.Displays[0].AttachedToDesktop == false)
                    {
                        mWizardConfiguration.WizardCanProceed = false;
                        return;
                    }

                }
            }
            return;
        }

        /// <summary>
        /// Undoes what was done by the task.
        /// </summary>
        public void Undo()
        {
            if (mEventRegistred)
            {
                // Removing a freshly built delegate works because delegate equality compares
                // target and method, so it matches the one added in Execute.
                CustomSystemEvents.DisplayChanged -=
                    new EventHandler(DisplayChanged);
                mEventRegistred = false;
            }
        }

        /// <summary>
        /// Reexecute the step whenever the desktop changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void DisplayChanged(object sender, EventArgs args)
        {
            // Reruns the whole Execute on every desktop change; mEventRegistred keeps this from
            // subscribing again.
            Execute();
        }
    }
}
