/*
 * Wraps a mode and TV standard page, built from an adapter configuration, as a wizard step. The
 * page supplies the objects to apply, and the step reports the order it was given, a localized
 * title, and that it is always shown.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepModeAndTVStandardPage : IWizardUIStep
	{
		protected System.Windows.Forms.Control mPage = null;

		// used to order different applications of different ui steps 
		protected float mOrder;

		public StepModeAndTVStandardPage(AdapterConfiguration config, float order)
		{
			mPage = new PageModeAndTVStandard(config);
			mOrder = order;
		}

		#region IAttributesApplier

		public IApplicable[] ObjectsToApply
		{
			get
			{
				// The cast always holds because the constructor stores a PageModeAndTVStandard in
				// mPage.
				return ((PageModeAndTVStandard)mPage).GetObjectsToApply();
			}
		}

		#endregion

		#region IWizardStep

		public float ApplicationOrder
		{
			get
			{
				return mOrder;
			}
		}

		public System.Windows.Forms.Control Page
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
				return StaticManagers.StringManager.GetString("PageModeAndTVStandard.Title");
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
