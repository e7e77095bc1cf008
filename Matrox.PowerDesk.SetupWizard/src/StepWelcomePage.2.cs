/*
 * Wraps the welcome page as a wizard step that is always shown, is titled from the string
 * resources and contributes nothing to apply; the page is built at construction from the adapters
 * passed in.
 */
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepWelcomePage : IWizardUIStep
	{
		private Control mPage;
		private float mOrder;

		// ----------------------------------------------------
		public StepWelcomePage(IMatroxAdapter[] adapters, float order)
		{
			// Built once here, so the adapter rows on the page reflect the array given now.
			mPage = new PageWelcome(adapters);
			mOrder = order;
		}

		// ----------------------------------------------------
		public IApplicable[] ObjectsToApply
		{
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
			get { return StaticManagers.StringManager.GetString("PageWelcome.Title"); }
		}

		// ----------------------------------------------------
		public bool ShouldBeDisplayed
		{
			get { return true; }
		}
	}
}
