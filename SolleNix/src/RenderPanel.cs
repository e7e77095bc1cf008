/*
 * A panel whose background painting can be switched off and whose painting can be double-buffered
 * through control styles.
 */
using System.Windows.Forms;

namespace SolleNix
{
    public class RenderPanel : Panel
    {
        private bool mDoubleBuffered = false;
        private bool mAllowBkgndDraw = true;

        public RenderPanel()
            : base()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // When switched off the background is never erased, so the paint code must cover the
            // whole area.
            if (mAllowBkgndDraw)
            {
                base.OnPaintBackground(pe);
            }
        }

        public void AllowBackgroundPaint(bool allow)
        {
            mAllowBkgndDraw = allow;
        }

        public bool DoubleBuffered
        {
            get { return mDoubleBuffered; }
            set
            {
                mDoubleBuffered = value;
                // Both styles are set together, so all painting happens in WM_PAINT into an
                // off-screen buffer.
                SetStyle(ControlStyles.AllPaintingInWmPaint, value);
                SetStyle(ControlStyles.DoubleBuffer, value);
            }
        }
    }
}
