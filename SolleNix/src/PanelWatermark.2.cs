/*
 * Paints its own background: it clears to the back color and, when an image is set, draws it at a
 * corner, centred, or tiled over the client area. Setting Watermark or WatermarkLocation
 * invalidates the control so the next paint uses the new value. The Reset and ShouldSerialize
 * pairs let the designer restore and persist both properties. After each horizontal or vertical
 * scroll message the control repaints fully, so the watermark is redrawn in client coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SolleNix
{
    /// <summary>
    /// A simple control that can show an image in the background.
    /// </summary>
    public class PanelWatermark : UserControl
    {
        #region Constructors / Destructors
        /// <summary>
        /// UserPaint with AllPaintingInWmPaint routes background painting through OnPaintBackground
        /// during WM_PAINT. DoubleBuffer reduces flicker. ResizeRedraw repaints on every resize,
        /// because corner and centre positions depend on the client size.
        /// </summary>
        public PanelWatermark()
		{
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ContainerControl, true);
            InitializeComponent();
		}
        #endregion

        #region Properties (Public)
        /// <summary>
        /// The image shown in the background.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines the image shown as a watermark.")]
        public Image Watermark
        {
            get { return mWatermark; }
            set
            {
                mWatermark = value;
                Invalidate();
            }
        }
        /// <summary>
        /// A null image counts as the default, so it is not serialized and resetting clears it.
        /// </summary>
        public void ResetWatermark()
        {
            mWatermark = null;
            Invalidate();
        }
        public bool ShouldSerializeWatermark()
        {
            return mWatermark != null;
        }

        /// <summary>
        /// Where the image is placed for display.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines the Location of the watermark in the panel.")]
        public WatermarkImageLocation WatermarkLocation
        {
            get { return mWatermarkLocation; }
            set
            {
                mWatermarkLocation = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Both Reset and ShouldSerialize treat BottomRight as the designer default, so they must
        /// stay in agreement.
        /// </summary>
        public void ResetWatermarkLocation()
        {
            mWatermarkLocation = WatermarkImageLocation.BottomRight;
            Invalidate();
        }
        public bool ShouldSerializeWatermarkLocation()
        {
            return mWatermarkLocation != WatermarkImageLocation.BottomRight;
        }
        #endregion

        #region Methods (Overridden)
        protected override void OnPaintBackground(PaintEventArgs args)
        {
            // If the device maps BackColor to a different palette colour, the background is filled
            // with that colour and the watermark is not drawn at all.
            Color nearestColor = args.Graphics.GetNearestColor(BackColor);

            if ( nearestColor.ToArgb() != BackColor.ToArgb() )
            {
                // In web mode, Clear(myColor) uses the color of the pallet that is selected.
                // GetNearestColor returns what the pallet color will be in such mode.
                args.Graphics.Clear(nearestColor);
            }
            else
            {
                args.Graphics.Clear(BackColor);

                if (mWatermark != null)
                {
                    // The rectangle starts at the origin with the image size, so TopLeft, which
                    // has no case here, keeps (0,0). For a 300x200 client and a 100x50 image,
                    // BottomRight gives (200,150) and Center gives (100,75).
                    Rectangle watermarkRectangle = new Rectangle( 0, 0, mWatermark.Width, mWatermark.Height );
                    switch ( mWatermarkLocation )
                    {
                        case WatermarkImageLocation.TopRight :
                            watermarkRectangle.Location = new Point( ClientRectangle.Right - mWatermark.Width, 0 );
                            break;
                        case WatermarkImageLocation.BottomLeft :
                            watermarkRectangle.Location = new Point( 0, ClientRectangle.Bottom - mWatermark.Height );
                            break;
                        case WatermarkImageLocation.BottomRight :
                            watermarkRectangle.Location = new Point( ClientRectangle.Right - mWatermark.Width, ClientRectangle.Bottom - mWatermark.Height );
                            break;
                        case WatermarkImageLocation.Center :
                            watermarkRectangle.Location = new Point( (ClientRectangle.Width - mWatermark.Width)/2, (ClientRectangle.Bottom - mWatermark.Height)/2 );
                            break;
                        case WatermarkImageLocation.Tiled :
                            // For tiling, the whole client area is the target, so any clip region
                            // inside the client triggers a redraw of the tiles.
                            watermarkRectangle = ClientRectangle;
                            break;
                    }

                    // Drawing is skipped when the area being repainted does not touch the image,
                    // which avoids redrawing it for unrelated invalidations.
                    if ( args.ClipRectangle.IntersectsWith( watermarkRectangle ) )
                    {
                        switch ( mWatermarkLocation )
                        {
                            case WatermarkImageLocation.BottomRight :
                            case WatermarkImageLocation.BottomLeft :
                            case WatermarkImageLocation.TopLeft :
                            case WatermarkImageLocation.TopRight :
                            case WatermarkImageLocation.Center :
                                args.Graphics.DrawImageUnscaled( mWatermark, watermarkRectangle );
                                break;

                            case WatermarkImageLocation.Tiled :
                                TileWatermark( args.Graphics );
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base handler runs first so the scroll is applied. Refresh then repaints
        /// synchronously over the scrolled content.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            base.WndProc (ref message);

            switch ( message.Msg )
            {
                case WM_HSCROLL :
                case WM_VSCROLL :
                    Refresh();
                    break;
            }
        }
        #endregion

        #region Helpers
        private void TileWatermark( Graphics g )
        {
            // Ceiling counts partial tiles. A 250-pixel-wide client with a 100-pixel image gives 3
            // columns, and the last one is clipped at the edge.
            int columnNumber = (int) Math.Ceiling( ClientRectangle.Width/(double)Watermark.Width );
            int rowNumber = (int) Math.Ceiling( ClientRectangle.Height/(double)Watermark.Height );
            for ( int rowIndex = 0; rowIndex < rowNumber; rowIndex++ )
            {
                for ( int columnIndex = 0; columnIndex < columnNumber; columnIndex++ )
                {
                    g.DrawImageUnscaled( Watermark, columnIndex*Watermark.Width, rowIndex*Watermark.Height );
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            SuspendLayout();
			Font = new System.Drawing.Font("Tahoma", 8.25f);
			Name = "PanelWatermark";
            ResumeLayout(false);
        }
        #endregion

        #region Variables (Private)
        /// <summary>
        /// These are the Win32 message identifiers for horizontal and vertical scroll-bar
        /// notifications, matched in WndProc.
        /// </summary>
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private Image                     mWatermark;
        private WatermarkImageLocation    mWatermarkLocation;
        #endregion
    }
}
