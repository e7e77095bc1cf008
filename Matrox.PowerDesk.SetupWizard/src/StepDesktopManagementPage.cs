/*
 * Wraps one settings page as a wizard step: the constructor builds the page once, Page hands out
 * that same instance, and ObjectsToApply asks it for settings on each read, so a late read
 * captures the latest choices.
 */
using System.Text;
using Matrox.PowerDesk.ResourceManager;
using Matrox.PowerDesk.Core.PlugIns;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepDesktopManagementPage : IWizardUIStep
    {
        #region Member variables
        private System.Windows.Forms.Control mPage;         
        private float                        mOrder;        
        #endregion

        #region Constructors
        public StepDesktopManagementPage(float order)
        {
            mPage = new PageDesktopManagement();
            mOrder = order;
        }
        #endregion

        #region IWizardUIStep member
        public IApplicable[] ObjectsToApply
        {
            // The cast always holds because the constructor always stores a PageDesktopManagement
            // in mPage.
            get { return ((PageDesktopManagement)mPage).GetObjectsToApply(); }
        }
        #endregion

        #region IWizardStep members
        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        public System.Windows.Forms.Control Page
        {
            get { return mPage; }
        }

        public string Title
        {
            get 
            {
                // Looked up on every read of Title, using a fixed resource key.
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
