/*
 * Defines ApplyNowAttribute, which StepApplyChanges reads from a step's class to decide where to
 * flush its pending applicables, and StepMarkApplyNow, a task that only carries that attribute set
 * to true. Placing it in the step list at a given order makes everything gathered up to it be
 * applied before later steps run.
 */
using System;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.SetupWizard
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplyNowAttribute : Attribute
    {
        private bool mApplyNow;
        public ApplyNowAttribute(bool applyNow)
        {
            mApplyNow = applyNow;
        }

        public bool GetApplyNow()
        {
            return mApplyNow;
        }
    };

    /// <summary>
    /// The attribute is the only effect of this class; Execute and Undo are empty and it adds no
    /// objects.
    /// </summary>
    [ApplyNowAttribute(true)]
    internal class StepMarkApplyNow : IWizardTask
    {
        private float mOrder;

        public StepMarkApplyNow(float order)
        {
            mOrder = order;
        }

        #region IWizardTask Members

        public IApplicable[] ObjectsToApply
        {
            get
            {
                return new IApplicable[0];
            }
        }

        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }

        public void Execute()
        {
        }

        public void Undo()
        {
        }
        #endregion
    }
}
