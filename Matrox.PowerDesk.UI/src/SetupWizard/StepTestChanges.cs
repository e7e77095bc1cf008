using System;
using System.Collections;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// A test step.  Runs test display mode to see if new setup works.
	/// </summary>
	internal class StepTestChanges : IWizardTask
	{
        #region Members
        private WizardConfiguration mWizardConfiguration;
        private IWizardStep[] mWizardSteps;
        private float mOrder;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StepTestChanges"/> class.
        /// </summary>
        /// <param name="wizardSteps">Steps in the wizard.</param>
        /// <param name="order">The order.</param>
        /// <param name="wizardConfiguration">The wizard configuration.</param>
        public StepTestChanges(IWizardStep[] wizardSteps, float order, WizardConfiguration wizardConfiguration)
        {
            mWizardConfiguration = wizardConfiguration;
            // Shallow copy, so the in-place sort in Execute does not reorder the caller's array.
            mWizardSteps = (IWizardStep[])wizardSteps.Clone();
            mOrder = order;
        }
        #endregion

		#region IWizardPreApplyStep Members

        #region ObjectsToApply
        /// <summary>
        /// Gets an array of IApplicable objects that must be applied prior to running the wizard.
        /// </summary>
        public IApplicable[] ObjectsToApply
        {
            get
            {
                return new IApplicable[] { 
                };
            }
        }
        #endregion

        #region ApplicationOrder
        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }
        #endregion

        #endregion

		#region IWizardStep Members

		#region Execute
		/// <summary>
		/// Walks the steps in order and gathers their applicables into batches. A step marked
		/// ApplyNow closes the current batch, including its own objects, and that batch is tested
		/// right away. Whatever remains is tested at the end. For example, with steps A,
		/// B[ApplyNow], C, the tests run on {A,B} and then on {C}.
		/// </summary>
		public void Execute()
		{
			ArrayList applicationList = new ArrayList();

			// Sort the steps by order.
			Array.Sort(mWizardSteps, new StepComparerByOrder());

			// Reset first, then OR-ed over every batch, so a single batch needing a restart sets
			// the flag.
			mWizardConfiguration.RebootRequired = false;

			foreach (IWizardStep step in mWizardSteps)
			{
				// Only the first ApplyNowAttribute found is used.
				object[] attribs = Attribute.GetCustomAttributes(step.GetType());
				bool applyNow = false;

				foreach (object attrib in attribs)
				{
					ApplyNowAttribute infoAttrib = attrib as ApplyNowAttribute;
					if (infoAttrib != null) 
					{
						applyNow = infoAttrib.GetApplyNow();
						break;
					}
				}

				IApplicable[] applicables = step.ObjectsToApply;
				// A step returning null adds nothing to the batch.
				if (applicables != null)
				{
					applicationList.AddRange(applicables);
				}

				if (applyNow)
				{
					// Test all states gathered since the previous applyNow and continue....
					bool rebootRequired;
					Applier.Test((IApplicable[]) applicationList.ToArray(typeof(IApplicable)), false, out rebootRequired);
					mWizardConfiguration.RebootRequired |= rebootRequired;
					applyNow = false;
					applicationList.Clear();
				}
			}

            // finally, test everything else...
            bool rebootRequired2;
            // Runs even when the list is empty, for example when the last step was ApplyNow.
            Applier.Test((IApplicable[])applicationList.ToArray(typeof(IApplicable)), false, out rebootRequired2);
            mWizardConfiguration.RebootRequired |= rebootRequired2;
		}
		#endregion
		#region Undo
        /// <summary>
		/// Undoes the work of <see cref="Execute"/>.
		/// </summary>
		public void Undo()
		{
		}
		#endregion

		#endregion
	}
}
