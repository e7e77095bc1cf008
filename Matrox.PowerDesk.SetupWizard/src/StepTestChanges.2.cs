/*
 * Wizard task that tests the objects of all wizard steps in order and records in the
 * WizardConfiguration whether any test needs a reboot. Steps are sorted with StepComparerByOrder
 * and their ObjectsToApply are gathered into a batch. A step whose type carries an
 * ApplyNowAttribute returning true closes the batch, which is tested at once.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepTestChanges : IWizardTask
	{
		private WizardConfiguration mWizardConfiguration;
		IWizardStep[] mWizardSteps;
		private float mOrder;

		// ----------------------------------------------------
		public StepTestChanges(IWizardStep[] wizardSteps, float order, WizardConfiguration wizardConfiguration)
		{
			mWizardConfiguration = wizardConfiguration;
			// Sorting in Execute works on this shallow copy, so the caller's array keeps its
			// order.
			mWizardSteps = (IWizardStep[])wizardSteps.Clone();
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
		public void Execute()
		{
			ArrayList objectsToTest = new ArrayList();
			Array.Sort(mWizardSteps, new StepComparerByOrder());

			// Reset before testing, then only ORed with each batch's result, so it ends true if
			// any batch needed a shutdown.
			mWizardConfiguration.RebootRequired = false;
			foreach(IWizardStep step in mWizardSteps)
			{
				Attribute[] attributes = Attribute.GetCustomAttributes(step.GetType());
				bool applyObjects=false;
				foreach(Attribute attribute in attributes)
				{
					ApplyNowAttribute applyNow = attribute as ApplyNowAttribute;
					if(applyNow != null)
					{
						// Only the first ApplyNowAttribute found on the step's type is used.
						applyObjects = applyNow.GetApplyNow();
						break;
					}
				}

				IApplicable[] appliers = step.ObjectsToApply;
				if(appliers != null)
					objectsToTest.AddRange(appliers);
				
				if (applyObjects)
				{
					bool shutdownRequired;
					Applier.Test((IApplicable[])objectsToTest.ToArray(typeof(IApplicable)), false, out shutdownRequired);
					mWizardConfiguration.RebootRequired = shutdownRequired || mWizardConfiguration.RebootRequired;
					applyObjects = false;
					objectsToTest.Clear();
				}
			}
			{
				// Tests what remains after the last flush, even an empty batch. With steps A, B
				// and C where only B's type says apply now, the first Test gets A's and B's
				// objects and this one gets C's.
				bool shutdownRequired2;
				Applier.Test((IApplicable[])objectsToTest.ToArray(typeof(IApplicable)), false, out shutdownRequired2);
				mWizardConfiguration.RebootRequired = shutdownRequired2 || mWizardConfiguration.RebootRequired;
			}
		}

		public void Undo()
		{
		}
	}
}
