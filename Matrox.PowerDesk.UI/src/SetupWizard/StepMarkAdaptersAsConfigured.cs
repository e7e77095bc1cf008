using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Marks the specified adapters as having completed their configuration
	/// </summary>
	internal class StepMarkAdaptersAsConfigured : IWizardTask
	{
        #region Members
        private IMatroxAdapter[] mAdapters;
        private float mOrder;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StepMarkAdaptersAsConfigured"/> class.
        /// </summary>
        /// <param name="adapters">The adapters to mark.</param>
        /// <param name="order">The order.</param>
        public StepMarkAdaptersAsConfigured(IMatroxAdapter[] adapters, float order)
        {
            // Shallow copy, so later changes to the caller's array do not change which adapters
            // get marked.
            mAdapters = (IMatroxAdapter[])adapters.Clone();
            mOrder = order;
        }
        #endregion

        #region IWizardPreApplyStep Members
        #region ApplicationOrder
        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }
        #endregion

        public IApplicable[] ObjectsToApply
		{
			get
			{
				// Always empty, so this task takes no part in the test batches.
				return new IApplicable[] { 
				};
			}
		}
		#endregion

		#region IWizardStep Members
		#region Execute
		/// <summary>
		/// Delegates the marking to FormSetupWizard, using the adapter set captured at
		/// construction.
		/// </summary>
		public void Execute()
		{
            FormSetupWizard.MarkAdaptersAsConfigured(mAdapters);
		}
		#endregion
		#region Undo
		/// <summary>
		/// Empty, so any marking done by Execute stays in place.
		/// </summary>
		public void Undo()
		{
		}
		#endregion

		#endregion
	}
}
