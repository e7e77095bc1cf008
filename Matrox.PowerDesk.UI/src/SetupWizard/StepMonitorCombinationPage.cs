using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Describes a step that lets the end user adjust the head combination
	/// </summary>
	internal class StepMonitorCombinationPage : IWizardUIStep
	{
        #region Members
        /// <summary>
        /// Holds the monitor-combination page, which is created once in the constructor.
        /// </summary>
        private Control mPage;
        private float mOrder;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StepMonitorCombinationPage"/> class.
        /// </summary>
        /// <param name="config">config.</param>
        /// <param name="order">The order.</param>
        public StepMonitorCombinationPage(AdapterConfiguration config, float order)
        {
            // The configuration is passed to the page itself. This step contributes no
            // applicables.
            mPage = new PageMonitorCombination(config);
            mOrder = order;
        }
        #endregion

		#region IWizardPreApplyStep Members
		#region ObjectsToApply
		public IApplicable[] ObjectsToApply
		{
			get
			{
				// Always empty, so testing contributes nothing for this step.
				return new IApplicable[] { 
				};
			}
		}
		#endregion
		#region ApplicationOrder
		public float ApplicationOrder
		{
			get
			{
				return mOrder;
			}
		}
		#endregion
		#endregion
		#region IWizardStep Members

		#region Page
		public Control Page
		{
			get
			{
				return mPage;
			}
		}
		#endregion
		#region Title
		public string Title
		{
			get
			{
				return StaticManagers.StringManager.GetString("PageMonitorCombination.Title");
			}
		}
		#endregion
		/// <summary>
		/// Gets a value indicating whether this <see cref="IWizardStep"/> should be displayed.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if it must be displayed; otherwise, <c>false</c>.
		/// </value>
		public bool ShouldBeDisplayed
		{
			get
			{
				// Shown unconditionally, whatever the adapter configuration.
				return true;
			}
		}
		#endregion
	}
}
