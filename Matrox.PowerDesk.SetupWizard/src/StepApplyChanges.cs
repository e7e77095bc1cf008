/*
 * Runs the wizard's final apply stage: it sorts a private copy of the wizard steps by application
 * order, collects each step's objects to apply and hands them to Applier.Apply in batches. A step
 * type carrying an ApplyNowAttribute whose GetApplyNow returns true flushes everything collected
 * so far, its own objects included, before later steps are read. Whatever remains is applied in
 * one last call, possibly with an empty array.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace Matrox.PowerDesk.SetupWizard
{

	internal class StepApplyChanges : IWizardTask
	{
		private float					mOrder;
		private IWizardStep[]			mWizardSteps;

		/// <summary>
		/// Initiailizes the apply changes step.  This step applies all of the object results on the wizard.
		/// </summary>
		/// <param name="wizardSteps">An array of wizard step objects.</param>
		/// <param name="order">The order to run the apply changes step.</param>
		public StepApplyChanges(IWizardStep[] wizardSteps, float order)
		{
			// Clone makes a shallow copy of the array, so the in-place sort in Execute never
			// reorders the caller's array.
			mWizardSteps			= (IWizardStep[])wizardSteps.Clone();
			mOrder					= order;
		}

		/// <summary>
		/// this step does not have any listerner steps because it should never need to be visible
		/// meaning apply changes should never be done again since nothing has changed since apply
		/// </summary>
		public IApplicable[] ObjectsToApply
		{
			get { return new IApplicable[0]; }
		}


		/// <summary>
		/// This property indicates the ordering of apply changes within PowerDesk wizard
		/// </summary>
		public float ApplicationOrder
		{
			get { return mOrder; }
		}

		/// <summary>
		/// Executes the apply changes step.
		/// </summary>
		public void Execute()
		{
            ArrayList objectsToApply = new ArrayList();
            // Array.Sort is not stable, so steps whose orders compare equal may be applied in any
            // relative order.
            Array.Sort(mWizardSteps, new StepComparerByOrder());
            foreach( IWizardStep wizardStep in mWizardSteps)
			{
                bool applyNow = false;
                // Only the first ApplyNowAttribute found on the step's runtime type is read.
                Attribute[] customAttributes = Attribute.GetCustomAttributes(wizardStep.GetType());
                foreach (Attribute attribute in customAttributes)
                {
                    ApplyNowAttribute applyNowAttribute = attribute as ApplyNowAttribute;
                    if( applyNowAttribute != null)
                    {
                        applyNow = applyNowAttribute.GetApplyNow();
                        break;
                    }
                }                

				IApplicable[] applicables = wizardStep.ObjectsToApply;
				// A step returning null contributes nothing instead of making AddRange fail.
				if( applicables != null)
				{
					objectsToApply.AddRange(applicables);
				}
				if( applyNow == true)
				{
					// The batch holds objects from every earlier step not yet flushed, in sorted
					// step order.
					Applier.Apply(this, (IApplicable[])objectsToApply.ToArray(typeof(IApplicable)));

                  	applyNow = false;
                	objectsToApply.Clear();
            	}
        	}

            //and apply them
            Applier.Apply(this, (IApplicable[])objectsToApply.ToArray(typeof(IApplicable)));
		}

		/// <summary>
		/// Undoes the apply changes step.
		/// </summary>
		public void Undo()
		{
		}


	}

	internal class StepComparerByOrder : IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
            IWizardStep xStep = x as IWizardStep;
            IWizardStep yStep = y as IWizardStep;

            // Null or non-step entries sort before real steps and compare equal to each other.
            if (xStep == null)
            {
                if ( yStep == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if( yStep == null  )
                {
                    return 1;
                }
            }

            // Multiplying by 1000 before the cast keeps differences down to 0.001; smaller ones
            // truncate to 0. Example: orders 2.5 and 2.25 give 250, while 1.0005 and 1.0 give 0
            // and count as equal.
            return (int)((xStep.ApplicationOrder-yStep.ApplicationOrder)*1000);
		}

		#endregion
	}
}
