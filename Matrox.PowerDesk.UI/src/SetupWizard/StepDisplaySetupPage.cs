/*
 * Wraps a display setup page as a wizard step. The constructor builds the page from an adapter
 * configuration and stores its order, and the step properties either pass through to that page or
 * return a localized title.
 */
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class StepDisplaySetupPage : IWizardUIStep
	{

		public StepDisplaySetupPage(AdapterConfiguration config, float order)
		{
			mPage = new PageDisplaySetup(config);
			mOrder = order;
		}

		public IApplicable[] ObjectsToApply 
		{
			get
			{
				// mPage is assigned only in the constructor, so it is always a PageDisplaySetup
				// and this cast cannot fail.
				return ((PageDisplaySetup) mPage).GetObjectsToApply();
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
				return StaticManagers.StringManager.GetString("PageDisplaySetup.Title");
			}
		}

		public bool ShouldBeDisplayed
		{
			get
			{
				return ((PageDisplaySetup) mPage).ShouldBeDisplayed;
			}
		}

		Control mPage;
		float mOrder;
	}
}
