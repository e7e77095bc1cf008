/*
 * A wizard step that shows the closing PageFinish page, built from the wizard configuration. It is
 * always displayed, has nothing to apply and takes its title from the string manager.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    class StepFinishPage : IWizardUIStep
    {
        private Control mPage;
        private float mOrder;

        public StepFinishPage(float order,WizardConfiguration wizardConfiguration)
        {
            mPage = new PageFinish(wizardConfiguration);
            mOrder = order;
        }

        /// <summary>
        /// Returns an empty array, so the wizard applies nothing for this step.
        /// </summary>
        public Matrox.PowerDesk.IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        public Control Page
        {
            get { return mPage; }
        }

        public string Title
        {
            get { return StaticManagers.StringManager.GetString(@"PageFinish.Title"); }
        }

        public bool ShouldBeDisplayed
        {
            get { return true; }
        }
    }
}
