/*
 * Draws a background image over the panel's back color, either at one of five anchored spots or
 * tiled across the client area. The Watermark and WatermarkLocation setters store their value and
 * invalidate the panel, so every change reaches OnPaintBackground on the next paint.
 * OnPaintBackground clears to the back color and places the image from the current client size. It
 * draws only where the invalid region touches the image, and it hands tiling to TileWatermark.
 * WndProc forces a full repaint after scrolling, and Dispose releases the stored image, so the
 * panel owns any image assigned to it.
 */
namespace SolleNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PanelWatermark : UserControl
    {
        #region Private Fields

        // Windows messages each of which results in horzontal or vertical
        // scrolling
        const int WM_HSCROLL = 0x0114;
        const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Null means no watermark; the panel disposes the image stored here when it is disposed,
        /// so an image used elsewhere is disposed along with it.
        /// </summary>
        private Image mWatermark;
        private WatermarkImageLocation mWatermarkLocation;

        #endregion

        #region Public Constructors

        public PanelWatermark()
        {
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together send all background and
            // foreground painting through the control's own handlers into an off-screen buffer,
            // which avoids flicker when the watermark is redrawn.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Lets BackColor carry transparency. ResizeRedraw below repaints the whole client area
            // on resize, which the anchored and tiled placements need because they depend on the
            // client size.
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true );
            base.SetStyle(ControlStyles.ResizeRedraw, true );
            base.SetStyle(ControlStyles.ContainerControl, true );
			InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='Watermark']/Watermark/Property/*" />
        [Description("Determines the image shown as a watermark.")]
        [Category("Appearance")]
        public Image Watermark
        {
            get
            {
                return mWatermark;
            }
            set
            {
                mWatermark = value;
                // Invalidating queues a repaint, so the new image appears without the caller
                // forcing one.
                this.Invalidate();
            }
        }

        /// <summary>
        /// ResetX and ShouldSerializeX follow the designer naming pattern: the property grid uses
        /// them to reset the value and to decide whether to write it to generated code.
        /// </summary>
        public void ResetWatermark()
        {
            mWatermark = null;
            this.Invalidate();
        }

        public bool ShouldSerializeWatermark()
        {
            return (mWatermark != null);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='Watermark']/WatermarkLoc/Property/*" />
        [Description("Determines the Location of the watermark in the panel.")]
        [Category("Appearance")]
        public WatermarkImageLocation WatermarkLocation
        {
            get
            {
                return mWatermarkLocation;
            }
            set
            {
                mWatermarkLocation = value;
                this.Invalidate();
            }
        }

        public void ResetWatermarkLocation()
        {
            // BottomRight is treated as the default: reset sets it, and
            // ShouldSerializeWatermarkLocation leaves it out of generated code.
            mWatermarkLocation = WatermarkImageLocation.BottomRight;
            this.Invalidate();
        }

        public bool ShouldSerializeWatermarkLocation()
        {
            return (mWatermarkLocation != WatermarkImageLocation.BottomRight);
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (mWatermark != null)
            {
                mWatermark.Dispose();
                mWatermark = null;
            }
            base.Dispose(disposing);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='Watermark']/OnPaintBackground/Method/*" />
        protected override void OnPaintBackground(PaintEventArgs args)
        {
            // If the display cannot show BackColor exactly, the nearest color fills the background
            // and the watermark is not drawn at all.
            Color closestColor = args.Graphics.GetNearestColor(BackColor);
            if (closestColor.ToArgb() != this.BackColor.ToArgb())
            {
                args.Graphics.Clear(closestColor);
            }
            else
            {
                args.Graphics.Clear(this.BackColor);
                if (mWatermark != null)
                {
                    // Starts at 0,0 with the image's size, which serves as the TopLeft placement
                    // because that case is absent from the switch below.
                    Rectangle theWatermarkRectangle = new Rectangle(0, 0, mWatermark.Width, mWatermark.Height);
                    switch (mWatermarkLocation)
                    {
                        case WatermarkImageLocation.TopRight:
                            theWatermarkRectangle.Location = new Point(this.ClientRectangle.Right - mWatermark.Width, 0);
                            break;
                        case WatermarkImageLocation.BottomLeft:
                            theWatermarkRectangle.Location = new Point(0, this.ClientRectangle.Bottom - mWatermark.Height);
                            break;
                        case WatermarkImageLocation.BottomRight:
                            // For a 300x200 client and a 64x32 image this gives 236,168; a client
                            // smaller than the image gives negative coordinates and the image is
                            // cut off.
                            theWatermarkRectangle.Location = new Point(this.ClientRectangle.Right - mWatermark.Width, this.ClientRectangle.Bottom - mWatermark.Height);
                            break;
                        case WatermarkImageLocation.Center:
                            // ClientRectangle always starts at 0,0, so Bottom equals Height here;
                            // with a 300x200 client and a 64x32 image the image goes at 118,84.
                            theWatermarkRectangle.Location = new Point((this.ClientRectangle.Width - mWatermark.Width) / 2, (this.ClientRectangle.Bottom - mWatermark.Height) / 2);
                            break;
                        case WatermarkImageLocation.Tiled:
                            // Tiled covers the whole client area, so any invalid region leads to
                            // drawing.
                            theWatermarkRectangle = this.ClientRectangle;
                            break;
                    }
                    // Skips drawing when the invalid region does not touch the image, such as a
                    // repaint of the top-left corner with a BottomRight watermark.
                    if (args.ClipRectangle.IntersectsWith(theWatermarkRectangle))
                    {
                        switch (mWatermarkLocation)
                        {
                            case WatermarkImageLocation.TopLeft:
                            case WatermarkImageLocation.TopRight:
                            case WatermarkImageLocation.BottomLeft:
                            case WatermarkImageLocation.BottomRight:
                            case WatermarkImageLocation.Center:
                                {
                                    // The image is drawn at its own pixel size; DrawImageUnscaled
                                    // does not stretch it to the rectangle.
                                    args.Graphics.DrawImageUnscaled(mWatermark, theWatermarkRectangle);
                                    break;
                                }
                            case WatermarkImageLocation.Tiled:
                                {
                                    TileWatermark(args.Graphics);
                                    break;
                                }
                        }
                    }
                }
            }
        }

        protected override void WndProc(ref Message message)
        {
            // The base handler performs the scroll first; Refresh then repaints the whole panel at
            // once, so the watermark is redrawn at its client-relative place instead of moving
            // with the scrolled pixels.
            base.WndProc(ref message);
            switch (message.Msg)
            {   
                case WM_HSCROLL:
                case WM_VSCROLL:
                    {
                        this.Refresh();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        #endregion

        #region Private Methods

        private void TileWatermark(Graphics g)
        {
            // The column and row counts round up so the last partial tile reaches the edge: 300/64
            // gives 5 columns and 200/32 gives 7 rows, and the Graphics clips the overflow.
            int x = (int)Math.Ceiling((double)this.ClientRectangle.Width/mWatermark.Width);
            int y = (int)Math.Ceiling((double)this.ClientRectangle.Height/mWatermark.Height);
            for (int j = 0; j < y; j++)
            {
                for (int i = 0; i < x; i++)
                {
                    // Every tile is drawn whatever the clip rectangle is; GDI+ discards the pixels
                    // that fall outside it.
                    g.DrawImageUnscaled(mWatermark, i*mWatermark.Width, j*mWatermark.Height);
                }
            }
        }
        
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
