using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Describes a step that displays the list of Matrox devices found in the system
	/// </summary>
	internal class StepWelcomePage : IWizardUIStep
	{
        #region Members
        /// <summary>
        /// The page is built once, here, and the same control is returned on every visit to the
        /// step.
        /// </summary>
        private Control mPage;
        private float mOrder;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StepWelcomePage"/> class.
        /// </summary>
        /// <param name="adapters">adapters.</param>
        /// <param name="order">The order.</param>
        public StepWelcomePage(IMatroxAdapter[] adapters, float order)
        {
            // The adapter list is only handed to the page for display. This step contributes
            // nothing to apply.
            mPage = new PageWelcome(adapters);
            mOrder = order;
        }
        #endregion

        #region IWizardPreApplyStep Members
        #region ObjectsToApply
        public IApplicable[] ObjectsToApply
        {
            get
            {
                // Always empty, so this step adds nothing to the batches that StepTestChanges
                // tests.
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
                // Position of this step when steps are sorted with StepComparerByOrder.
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
                return StaticManagers.StringManager.GetString("PageWelcome.Title");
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
                // The welcome page is shown unconditionally, even when the adapter list is empty.
                return true;
            }
        }
        #endregion
    }
}
