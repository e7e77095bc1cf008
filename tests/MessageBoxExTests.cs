/*
 * Checks that MessageBoxEx.ShowWithDetails returns the result of the button clicked. A Windows
 * Forms timer clicks the button while the box is shown modally.
 */
using System.Linq;
using System.Windows.Forms;
using SolleNix;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    public class MessageBoxExTests
    {
        // Clicks the named button of the message box once it is shown.
        static DialogResultEx ShowAndClick(string buttonName, MessageBoxExButtons buttons)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while
            // ShowWithDetails blocks in its modal loop. Every 200 ms it looks at the newest open
            // form.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                // Find also searches nested controls. The click happens only when exactly one
                // visible match exists, and the timer is stopped first so it cannot click twice.
                Control[] found = form == null ? new Control[0] : form.Controls.Find(buttonName, true);
                if (found.Length == 1 && found[0].Visible)
                {
                    timer.Stop();
                    ((IButtonControl)found[0]).PerformClick();
                }
            };
            timer.Start();
            return MessageBoxEx.ShowWithDetails("Text", "Details", "Caption", buttons, MessageBoxIcon.Question);
        }

        [Fact]
        public void ReturnsTheButtonClicked()
        {
            // The button named ImageLinkNo is expected to give DialogResultEx.No.
            Assert.Equal(DialogResultEx.No, ShowAndClick("ImageLinkNo", MessageBoxExButtons.YesNoCancel));
        }
    }
}
