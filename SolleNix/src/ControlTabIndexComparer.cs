/*
 * Orders controls by ascending TabIndex for ArrayList.Sort in the multi-column panel. The
 * arguments are cast with as, and the method returns the difference of their tab indexes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SolleNix
{
    /// <summary>
    /// Compares two Control objects by their Tab Order.
    /// </summary>
    internal class ControlTabIndexComparer : IComparer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlTabIndexComparer"/> class.
        /// </summary>
        public ControlTabIndexComparer()
        {
        }

        /// <summary>
        /// Compares two controls by their tab index.
        /// </summary>
        /// <param name="x">The first Control instance to compare.</param>
        /// <param name="y">The second Control instance to compare.</param>
        /// <returns>Negative value if x &lt; y, Zero if x == y, Positive value if x &gt; y.</returns>
        public int Compare(object x, object y)
        {
            Control cX = x as Control;
            Control cY = y as Control;

            if (x == null)
            {
                throw new ArgumentException("First object in comparison is not a Control.", "x");
            }
            if (y == null)
            {
                throw new ArgumentException("Second object in comparison is not a Control.", "y");
            }

            // Subtraction yields a negative, zero or positive result; ArrayList.Sort is not
            // stable, so controls sharing a tab index may come out in either order.
            return cX.TabIndex - cY.TabIndex;
        }
    }
}
