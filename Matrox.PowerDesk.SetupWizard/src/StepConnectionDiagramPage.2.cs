using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.Resources;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// Summary description for StepConnectionDiagramPage.
	/// </summary>
	internal class StepConnectionDiagramPage : IWizardUIStep, IWizardStep
	{
        /// <summary>
        /// Passed in by the caller and returned as ApplicationOrder.
        /// </summary>
        private float mOrder;
        private Control mPage;

		public StepConnectionDiagramPage (AdapterConfiguration config, float order)
		{
            // The page is created once per step and reused each time it is shown, so it shares
            // this config.
            mPage = new PageConnectionDiagram (config);
            mOrder = order;
        }

        #region IWizardUIStep Members

        /// <summary>
        /// Call Apply for each of these objects.
        /// In some cases there is nothing to apply in this step.
        /// Consider document.Apply() as an example.
        /// </summary>
        public IApplicable[] ObjectsToApply
        {
            // This page only shows the diagram, so it gives nothing to apply; a new empty array is
            // returned on each call.
            get { return new IApplicable[0]; }
        }

        /// <summary>
        /// Apply orders for this step.
        /// </summary>
        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        #endregion

        #region IUIWizardStep Members

        /// <summary>
        /// Returns the UI for this step.
        /// </summary>
        public Control Page
        {
            get { return mPage; }
        }

        /// <summary>
        /// The title to be displayed.
        /// </summary>
        public string Title
        {
            // The title is looked up on every call, so it follows the current string resources.
            get { return StaticManagers.StringManager.GetString ("PageConnectionDiagram.Title"); }
        }
        
        /// <summary>
        /// Returns true if this step should be displayed.
        /// </summary>
        public bool ShouldBeDisplayed
        {
            // This step is always shown, whatever the configuration.
            get { return true; }
        }

        #endregion
    }
}
