/*
 * Tests the settings of all wizard steps in batches. The steps are sorted, and their applicable
 * objects are gathered in that order. A step whose type carries an ApplyNowAttribute returning
 * true sends the batch gathered so far, its own objects included, to Applier.Test before later
 * steps add more. What remains is tested at the end, and RebootRequired on the shared
 * configuration is true if any batch reported it.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepTestChanges: IWizardTask
	{
		private WizardConfiguration mWizardConfiguration;
		private IWizardStep[] mWizardSteps;
		private float mOrder;

		public StepTestChanges(IWizardStep[] wizardSteps, float order, WizardConfiguration wizardConfiguration)
		{
			mWizardConfiguration = wizardConfiguration;
			// The array is cloned so that sorting it in Execute does not reorder the caller's
			// array.
			mWizardSteps = (IWizardStep[])wizardSteps.Clone();
			mOrder = order;
		}

		#region IWizardTask Members

		public IApplicable[] ObjectsToApply
		{
			get{return new IApplicable[0];}
		}

		public float ApplicationOrder
		{
			get{return mOrder;}
		}

		public void Execute()
		{
			ArrayList objectsToApply = new ArrayList();

			Array.Sort(mWizardSteps, new StepComparerByOrder());


			// Reset first so that a value left from an earlier run does not survive; each batch
			// result is OR'd in below.
			mWizardConfiguration.RebootRequired = false;

			foreach(IWizardStep step in mWizardSteps) 
			{
				Attribute[] attributes = Attribute.GetCustomAttributes(step.GetType());
				//find out if step need to be applied
				//before the next step
				bool applyNow = false;
				// Only the first ApplyNowAttribute found on the step's type is consulted.
				foreach(Attribute attribute in attributes)
				{
					ApplyNowAttribute applyNowAttribute = attribute as ApplyNowAttribute;
					if(applyNowAttribute != null)
					{
						applyNow = applyNowAttribute.GetApplyNow();
						break;
					}
				}

				// Add the object to apply to the list of object to apply.
				IApplicable[] applicables = step.ObjectsToApply;
				if(applicables != null)
					objectsToApply.AddRange(applicables);

				// Example: for steps A, B (apply now) and C, the objects of A and B are tested
				// together here, and those of C in the final call.
				if(applyNow)
				{
				//apply steps and attributes that need to be applyd before
				//the next step
					bool rebootRequired;
					Applier.Test((IApplicable[])(objectsToApply.ToArray(typeof(IApplicable))), false, out rebootRequired);
					mWizardConfiguration.RebootRequired = rebootRequired || mWizardConfiguration.RebootRequired;
					applyNow = false;
					objectsToApply.Clear();
				}

			}
		
			//apply all objects that need to be applyd at the end
			bool configChanged;
			Applier.Test((IApplicable[])(objectsToApply.ToArray(typeof(IApplicable))), false, out configChanged);
			mWizardConfiguration.RebootRequired = configChanged || mWizardConfiguration.RebootRequired;
		}

		public void Undo()
		{
		}

		#endregion
	}
}
