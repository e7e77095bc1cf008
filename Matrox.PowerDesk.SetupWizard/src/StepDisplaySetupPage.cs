/*
 * Wraps the display-settings page as a wizard UI step. The constructor builds a PageDisplaySetup
 * from the adapter configuration and keeps it together with a float order. What to apply and
 * whether to show the step are both decided by that page: the stored Control is cast back to
 * PageDisplaySetup on each read. The title comes from the string manager.
 */
using Matrox.PowerDesk.Devices;
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Represents a page of the Setup wizard where the user can set display settings (e.g. resolution).
    /// </summary>
    class StepDisplaySetupPage : IWizardUIStep
    {
        /// <summary>
        /// Typed as Control, but it only ever holds the PageDisplaySetup created in the
        /// constructor, so the casts below always succeed.
        /// </summary>
        private Control mPage;
        private float mOrder;

        /// <summary>
        /// Constructs a new instance based on SetupWizardConfiguration
        /// </summary>
        /// <param name="config">Adapter configuration.</param>
        /// <param name="order">Step global order.</param>
        public StepDisplaySetupPage(AdapterConfiguration config, float order)
        {
            mPage = new PageDisplaySetup(config);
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
                // The page is asked on every read and nothing is cached, so each read returns what
                // the page reports at that moment.
                return ((PageDisplaySetup)mPage).GetObjectsToApply();
            }
        }

        /// <summary>
        /// Indicates the order in which the operations are applied.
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
        /// Returns an instance of a Wizard page.
        /// </summary>
        /// <returns></returns>
        public Control Page
        {
            get
            {
                return mPage;
            }
        }

        /// <summary>
        /// Title of the page.
        /// </summary>
        /// <returns></returns>
        public string Title
        {
            get
            {
                return StaticManagers.StringManager.GetString("PageDisplaySetup.Title");
            }
        }

        /// <summary>
        /// Indicates how the page should be loaded in the wizard.
        /// </summary>
        public bool ShouldBeDisplayed
        {
            get
            {
                // The page alone decides visibility; this step adds no condition of its own.
                return ((PageDisplaySetup)mPage).ShouldBeDisplayed;
            }
        }
    }
}
