/*
 * A LinkLabel that turns its mnemonic key into a Click while selectable, and exposes a point test
 * ImageLink uses to tell link-text clicks from blank-area clicks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolleNix
{
    /// <summary>
    /// An internal subclass of the LinkLabel control providing mnemonic key support.
    /// This class is an enablement class necessary for the solution to work.
    /// </summary>
    class LinkLabelWithMnemonic : LinkLabel
    {
        // Processes mnemonic key when CanSelect is true and IsMnemonic return true.
        protected override bool ProcessMnemonic(char charCode)
        {
            if (CanSelect && Control.IsMnemonic(charCode, Text))
            {
                this.OnClick(new EventArgs());
                return true;
            }
            return false;
        }

        public bool PointInLink(Point pt)
        {
            // Exposes the protected PointInLink(int, int), which yields the Link under a
            // label-relative point or null.
            return (this.PointInLink(pt.X, pt.Y) != null);
        }
    }
}
