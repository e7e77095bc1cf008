/*
 * Wraps the finish page as a wizard step that is always shown, is titled from the string resources
 * and contributes nothing to apply; the order given at construction is reported as its application
 * order.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepFinishPage : IWizardUIStep
	{
		private Control mPage;
		private float mOrder;

		// ----------------------------------------------------
		public StepFinishPage(float order, WizardConfiguration wizardConfiguration)
		{
			mPage = new PageFinish(wizardConfiguration);
			mOrder = order;
		}

		// ----------------------------------------------------
		public IApplicable[] ObjectsToApply
		{
			// A new empty array on each call, so callers never receive null.
			get { return new IApplicable[0]; }
		}

		// ----------------------------------------------------
		public float ApplicationOrder
		{
			get { return mOrder; }
		}

		// ----------------------------------------------------
		public Control Page
		{
			get { return mPage; }
		}

		// ----------------------------------------------------
		public string Title
		{
			get { return StaticManagers.StringManager.GetString("PageFinish.Title"); }
		}

		// ----------------------------------------------------
		public bool ShouldBeDisplayed
		{
			get { return true; }
		}
	}
}
