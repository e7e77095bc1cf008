/*
 * Wraps the welcome page, built from the given adapter list, as a wizard UI step. The step is
 * always displayed, adds nothing to apply and reports the sort position it was given when
 * constructed. Its title comes from the string manager.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepWelcomePage: IWizardUIStep
	{
		#region Variables

		private System.Windows.Forms.Control mPage;
		private float mOrder;

		#endregion

		public StepWelcomePage(IMatroxAdapter[] adapters,float order)
		{
			mPage = new PageWelcome(adapters);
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

		public System.Windows.Forms.Control Page
		{
			get{return mPage;}
		}

		public string Title
		{
			get{return StaticManagers.StringManager.GetString("PageWelcome.Title");}
		}

		public bool ShouldBeDisplayed
		{
			get{return true;}
		}

		#endregion
	}
}
