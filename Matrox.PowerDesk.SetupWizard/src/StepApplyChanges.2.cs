/*
 * Applies the wizard steps' changes in step order, split into batches at steps whose class carries
 * ApplyNowAttribute(true). Execute sorts a private copy of the steps, gathers each step's
 * IApplicable objects, hands the batch to Applier.Apply whenever a flagged step is reached, and
 * finally applies whatever is left.
 */
using System;
using System.Collections;

using System.Collections.Generic;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class StepApplyChanges : IWizardTask
    {
        private IWizardStep[] mWizardSteps;
        private float mOrder;

        public StepApplyChanges(IWizardStep[] wizardSteps, float order)
        {
            // Shallow copy, so sorting in Execute never reorders the caller's array.
            mWizardSteps = (IWizardStep[]) wizardSteps.Clone();
            mOrder = order;
        }

        #region IWizardTask Members

        public IApplicable[] ObjectsToApply
        {
            get { return new IApplicable[0]; }
        }

        public float ApplicationOrder
        {
            get { return mOrder; }
        }

        public void Execute()
        {
            ArrayList applicableSteps = new ArrayList();

            Array.Sort(mWizardSteps, new StepComparerByOrder());

            foreach (IWizardStep step in mWizardSteps)
            {
                // Only the first ApplyNowAttribute found counts; a step without one never ends a
                // batch.
                Attribute[] attributes = Attribute.GetCustomAttributes(step.GetType());
                bool applyNow = false;
                foreach (Attribute attrib in attributes)
                {
                    ApplyNowAttribute validAttrib = attrib as ApplyNowAttribute;
                    if (validAttrib != null)
                    {
                        applyNow = validAttrib.GetApplyNow();
                        break;
                    }
                }

                // A flagged step's own objects join the list before the flush, so they go out in
                // that batch; e.g. steps A, B (flagged), C give Apply(A, B) then Apply(C).
                IApplicable[] objects = step.ObjectsToApply;
                if (objects != null)
                {
                    applicableSteps.AddRange(objects);
                }

                if (applyNow)
                {
                    Applier.Apply(this, (IApplicable[]) applicableSteps.ToArray(typeof(IApplicable)));
                    applyNow = false;
                    applicableSteps.Clear();
                }
            }

            // Runs even when the list is empty, for instance when the last step was flagged.
            Applier.Apply(this, (IApplicable[]) applicableSteps.ToArray(typeof(IApplicable)));
        }

        public void Undo()
        {
        }

        #endregion
    }
}
