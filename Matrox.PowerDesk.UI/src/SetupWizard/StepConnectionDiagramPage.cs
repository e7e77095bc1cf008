/*
 * Wraps the connection-diagram page, built from the adapter configuration, as a wizard step that
 * is always displayed and applies nothing itself. The order given at construction is reported back
 * as its application order.
 */
using System.Windows.Forms;


namespace Matrox.PowerDesk.UI.SetupWizard
{
    internal class StepConnectionDiagramPage : IWizardUIStep
    {
        public StepConnectionDiagramPage( AdapterConfiguration config, float order )
        {
            mPage = new PageConnectionDiagram( config );
            mOrder = order;
        }

        #region IApplicableEntity Members

        public IApplicable[] ObjectsToApply
        {
            // A new empty array is returned on each get, so this step adds no objects when the
            // wizard applies its changes.
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }

        #endregion

        #region IWizardUIStep Members

        public Control Page
        {
            get { return mPage; }
        }

        public string Title
        {
            // The title is looked up through the string manager on each get rather than cached.
            get { return StaticManagers.StringManager.GetString( "PageConnectionDiagram.Title" ); }
        }

        public bool ShouldBeDisplayed
        {
            get { return true; }
        }

        #endregion

        #region private members

        private float mOrder;
        private Control mPage;

        #endregion
    }
}
