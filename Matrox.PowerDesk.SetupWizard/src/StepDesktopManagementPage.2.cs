/*
 * Wraps a PageDesktopManagement as a wizard step that is always displayed. The page is created
 * once in the constructor, and each read of ObjectsToApply asks it for a new applicable built from
 * the controls' current state, so the result reflects whatever the user has set at the moment it
 * is read.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepDesktopManagementPage : IWizardUIStep
    {
        private Control mPage;
        private float mOrder;

        public StepDesktopManagementPage(float order)
        {
            mPage = new PageDesktopManagement();
            mOrder = order;
        }

        #region IWizardStep Members

        public IApplicable[] ObjectsToApply
        {
            get
            {
                return ((PageDesktopManagement)mPage).GetObjectsToApply();
            }
        }

        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }

        public Control Page
        {
            get
            {
                return mPage;
            }
        }

        public string Title
        {
            get
            {
                // Looked up by key from the shared string resources on every read.
                return StaticManagers.StringManager.GetString("PageDesktopManagement.Title");
            }
        }

        public bool ShouldBeDisplayed
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
