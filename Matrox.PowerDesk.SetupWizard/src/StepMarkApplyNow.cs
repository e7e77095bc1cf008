/*
 * Wizard task whose only effect is its ApplyNow(true) attribute. Execute and Undo do nothing and
 * it contributes no objects, so it acts as a marker at its given order.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// GetApplyNow on this attribute returns true.
	/// </summary>
	[ApplyNowAttribute( true )]
	internal class StepMarkApplyNow : IWizardTask
	{
		#region private variables
		private float mOrder;
		#endregion

		public StepMarkApplyNow(float order)
		{
			mOrder = order;
		}

		#region IWizardStep Members

		public IApplicable[] ObjectsToApply
		{
			get { return new IApplicable[ 0 ]; }
		}

		
public float ApplicationOrder
		{
			get { return mOrder; }
		}

		#endregion

		#region IWizardTask Members

		public void Execute()
		{
		}

		public void Undo()
		{
		}

		#endregion

	}
}
