/*
 * Wraps the monitor-combination page as a wizard UI step. The page is built once from the adapter
 * configuration, and the step is always displayed. It adds nothing to apply and reports the sort
 * position it was given when constructed.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepMonitorCombinationPage: IWizardUIStep
	{
		#region Variables

		private Control mPage;
		private float mOrder;

		#endregion

		public StepMonitorCombinationPage(AdapterConfiguration config, float order)
		{
			mPage = new PageMonitorCombination(config);
			mOrder  = order;
		}

		#region IWizardUIStep Members

		public IApplicable[] ObjectsToApply
		{
			get{return new IApplicable[0];}
		}

		public float ApplicationOrder
		{
			get{return mOrder;}
		}

		public Control Page
		{
			get{return mPage;}
		}

		public string Title
		{
			get
			{
				return StaticManagers.StringManager.GetString("PageMonitorCombination.Title");
			}
		}

		public bool ShouldBeDisplayed
		{
			get{return true;}
		}

		#endregion
	}
}
