using System;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Allows the users to order how the QuickDesks show up in the QuickDesk
    /// Manager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]    
    public sealed class QuickDeskOrderAttribute : Attribute
    {
        /// <summary>
        /// Creates a new instance of the QuickDeskOrderAttribute.
        /// </summary>
        /// <param name="order">Order of that will be applied to the 
        /// QuickDesk.
        /// </param>
        public QuickDeskOrderAttribute(float order)
        {
            // The order is stored exactly as given, with no range check, so negative, NaN and
            // infinite values are kept. Being a float, a new entry can later be slotted between
            // two existing ones.
            mOrder = order;
        }

        /// <summary>Order that was applied to the QuickDesk. </summary>
        public float Order { get { return mOrder; } }

        // Private members.
        private float mOrder;
    }
}
