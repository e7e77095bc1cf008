/*
 * Wraps PageFinish as the wizard's closing UI step. It passes the page the shared wizard
 * configuration so the page can read the reboot flag. The step applies nothing, always asks to be
 * shown, and takes its title from the string manager.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Represents the concluding page of the Setup wizard.
    /// </summary>
    class StepFinishPage : IWizardUIStep
    {
        /// <summary>
        /// Holds the PageFinish built in the constructor; Page returns it unchanged.
        /// </summary>
        private Control mPage;
        private float mOrder;

        /// <summary>
        /// Constructs a new instance based on SetupWizardConfiguration
        /// </summary>
        /// <param name="order">Step global order.</param>
        /// <param name="wizardConfiguration">Wizard configuration context.</param>
        public StepFinishPage(float order, WizardConfiguration wizardConfiguration)
        {
            mPage = new PageFinish(wizardConfiguration);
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
                // A new empty array on each read: the closing page contributes no changes of its
                // own.
                return new IApplicable[] { };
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
                return StaticManagers.StringManager.GetString("PageFinish.Title");
            }
        }

        /// <summary>
        /// Indicates how the page should be loaded in the wizard.
        /// </summary>
        public bool ShouldBeDisplayed
        {
            get
            {
                // Unlike the display page, this step is shown whatever the configuration holds.
                return true;
            }
        }
    }
}
