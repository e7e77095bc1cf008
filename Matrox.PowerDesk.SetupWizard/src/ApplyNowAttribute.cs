/*
 * Class-level attribute holding one apply-now flag, set once in the constructor and read back
 * through GetApplyNow.
 */
using System;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// A class can carry at most one of these, so each class has a single flag value.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    [Serializable]
    public sealed class ApplyNowAttribute : Attribute
    {
        #region private variables

        private bool mApplyNow = false;

        #endregion

        public ApplyNowAttribute( bool applyNow )
        {
            mApplyNow = applyNow;
        }

        public bool GetApplyNow()
        {
            return mApplyNow;
        }
    }
}
