/*
 * Fills an AdapterConfiguration's DesktopUsageMode with the mode its adapter currently uses, but
 * only once and only when the adapter is PowerDesk-compatible. Execute may be called repeatedly.
 * After the first successful read, later calls leave the configuration untouched, so edits made
 * since then survive. Undo does nothing.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Initialize the passed AdapterConfiguration with the current state from the passed MatroxAdapter.
    /// </summary>
    class StepInitializeAdapterConfiguration : IWizardTask
    {
        private AdapterConfiguration mConfig;
        private float mOrder;
        /// <summary>
        /// Set only after a successful read. For a non-compatible adapter it stays false, so every
        /// Execute retests compatibility and leaves the configuration as it is.
        /// </summary>
        private bool mInitDone = false;

        public StepInitializeAdapterConfiguration(AdapterConfiguration config, float order)
        {
            mConfig = config;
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
        /// Indicates the order in which objects are applied.
        /// </summary>
        /// <returns></returns>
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
            if (!mInitDone)
            {
                if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
                {
                    IPowerDeskCompatibleAdapter comp = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
                    DesktopUsageModeConverter converter = new DesktopUsageModeConverter(comp, false);
                    // The converter is built on the compatible view of the adapter, and only its
                    // current mode is copied into the configuration.
                    mConfig.DesktopUsageMode = converter.CurrentDesktopUsageMode;
                    mInitDone = true;
                }
            }
        }

        /// <summary>
        /// Undoes what was done by the task.
        /// </summary>
        public void Undo()
        {
        }
    }
}
