using System;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Allows the users to order how the CommandLine objects are evaluated in a
    /// given Plug-In.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]    
    public sealed class CommandLineOrderAttribute : Attribute
    {
        /// <summary>
        /// Creates a new instance of the CommandLineOrderAttribute.
        /// </summary>
        /// <param name="order">Order of that will be applied to the 
        /// CommandLine.
        /// </param>
        public CommandLineOrderAttribute(float order)
        {
            // The value is kept unvalidated, so NaN, infinities and duplicates pass through. A
            // float lets a new handler be placed between two existing ones without renumbering the
            // others.
            mOrder = order;
        }

        /// <summary>Order that was applied to the CommandLine. </summary>
        public float Order { get { return mOrder; } }

        // Private members.
        private float mOrder;
    }
}
