/*
 * Paints one of two images stretched over the whole client area. Hover or keyboard focus selects
 * the highlighted image when one is set, and otherwise the normal image shows. UpdateImage keeps
 * the chosen image in mCurrentImage and repaints only when that choice changes. OnPaint fades the
 * image at half alpha while the control is disabled and draws a frame in the designer. A Space key
 * release raises Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SolleNix
{
    /// <summary>
    /// LinkButton control that can be used to display an image that toggles from a different control state.
    /// </summary>
    public class LinkButton : Control
    {
        private Image mNormalImage = null;
        private Image mHighlightImage = null;
        /// <summary>
        /// The image OnPaint draws; UpdateImage sets it from the other two and nothing else assigns
        /// it.
        /// </summary>
        private Image mCurrentImage = null;
        /// <summary>
        /// Hover and focus are tracked separately so the highlight stays while either holds; for
        /// example, a focused button keeps it after the pointer leaves.
        /// </summary>
        private bool mMouseInside = false;
        private bool mFocused = false;

        /// <summary>
        /// LinkButton default constructor.
        /// </summary>
        public LinkButton()
        {
            // Owner painting with double buffering avoids flicker when the image swaps, and
            // ResizeRedraw repaints the stretched image on every size change.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #region Properties

        [Category("Appearance")]
        [Description("Determines the image shown when the control does not have the focus and the mouse is not over the control.")]
        /// <summary>
        /// Gets or sets the normal image of the LinkButton.
        /// </summary>
        public Image NormalImage
        {
            get { return mNormalImage; }
            set
            {
                // UpdateImage reselects the current image, so a change shows at once if the
                // control is already in the matching state.
                mNormalImage = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Used to reset the image property to its default value which is none.
        /// </summary>
        public void ResetNormalImage()
        {
            mNormalImage = null;
            UpdateImage();
        }

        /// <summary>
        /// Determines if the Image has been changed from its default value.
        /// </summary>
        /// <returns>true, if the Image has been set</returns>
        public bool ShouldSerializeNormalImage()
        {
            return !(mNormalImage == null);
        }

        [Category("Appearance")]
        [Description("Determines the image shown when the control has the focus or the mouse is over the control.")]
        /// <summary>
        /// Gets or sets the highlighted image of the LinkButton.
        /// </summary>
        public Image HighlightedImage
        {
            get { return mHighlightImage; }
            set
            {
                mHighlightImage = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Used to reset the image property to its default value which is none.
        /// </summary>
        public void ResetHighlightedImage()
        {
            mHighlightImage = null;
            UpdateImage();
        }

        /// <summary>
        /// Determines if the Image has been changed from its default value.
        /// </summary>
        /// <returns>true, if the Image has been set</returns>
        public bool ShouldSerializeHighlightedImage()
        {
            return !(mHighlightImage == null);
        }
        #endregion

        #region Events

        /// <summary>
        /// Processes the mouse enter event.
        /// </summary>
        /// <param name="args">EventArgs instance.</param>
        protected override void OnMouseEnter(EventArgs args)
        {
            // The state is updated before the base call, so MouseEnter handlers already see the
            // new image selected.
            mMouseInside = true;
            UpdateImage();
            base.OnMouseEnter(args);
        }

        /// <summary>
        /// Processes the mouse leave event.
        /// </summary>
        /// <param name="args">EventArgs instance.</param>
        protected override void OnMouseLeave(EventArgs args)
        {
            mMouseInside = false;
            UpdateImage();
            base.OnMouseLeave(args);
        }

        /// <summary>
        /// Processes the focus got event.
        /// </summary>
        /// <param name="args">EventArgs instance.</param>
        protected override void OnGotFocus(EventArgs args)
        {
            mFocused = true;
            UpdateImage();
            base.OnGotFocus(args);
        }

        /// <summary>
        /// Processes the focus lost event.
        /// </summary>
        /// <param name="args">EventArgs instance.</param>
        protected override void OnLostFocus(EventArgs args)
        {
            mFocused = false;
            UpdateImage();
            base.OnLostFocus(args);
        }

        protected override void OnKeyUp(KeyEventArgs args)
        {
            base.OnKeyUp(args);
            // KeyCode ignores modifiers, so Shift+Space also clicks. Acting on key up raises Click
            // once per press, and a disabled control ignores it.
            if (this.Enabled && args.KeyCode == Keys.Space)
            {
                this.OnClick(new EventArgs());
            }
        }

        /// <summary>
        /// Called to update the current image (mCurrentImage).  Used when focus is gained or lost as well as when the mouse enteres and leaves the control.
        /// </summary>
        private void UpdateImage()
        {
            Image image;
            // The highlighted image is used while the control is hovered or focused, but only if
            // one is set; otherwise the normal image shows in every state, so a focused button
            // with no highlighted image shows the normal image.
            if ((mMouseInside || mFocused) && mHighlightImage != null)
            {
                image = mHighlightImage;
            }
            else
            {
                image = mNormalImage;
            }

            // Repaints only when the chosen image actually changes, so repeated enter or focus
            // events cost nothing.
            if (mCurrentImage != image)
            {
                mCurrentImage = image;
                Invalidate();
            }
        }

        /// <summary>
        /// Processes the control's size changed event.
        /// </summary>
        /// <param name="args">EventArgs instance.</param>
        protected override void OnSizeChanged(EventArgs args)
        {
            base.OnSizeChanged(args);
            Invalidate();
        }


        /// <summary>
        /// Processes the control's paint event.
        /// </summary>
        /// <param name="args">PaintEventArgs instance.</param>
        protected override void OnPaint(PaintEventArgs args)
        {
            // In the designer a black frame marks the bounds, since an image-less control is
            // otherwise invisible. Shrinking by one pixel keeps the frame inside: DrawRectangle
            // covers width + 1 pixels, so a 100 by 50 client gives a rectangle at (1, 1) sized 98
            // by 48 whose right edge falls on x 99.
            if (this.DesignMode)
            {
                Rectangle noImages = ClientRectangle;
                noImages.Inflate(-1, -1);
                args.Graphics.DrawRectangle(Pens.Black, noImages);
            }

            if (mCurrentImage != null)
            {
                Graphics grap = args.Graphics;
                if (this.Enabled)
                {
                    // The image is stretched to fill the whole client area, ignoring its aspect
                    // ratio.
                    grap.DrawImage(mCurrentImage, ClientRectangle);
                }
                else
                {
                    // The image is faded on every paint instead of from a cached copy: the matrix
                    // keeps red, green and blue and halves alpha, so an opaque pixel at 255 is
                    // drawn at about 127.
                    float[][] matrixItems = {
                    new float[] {1,0,0,0,0},
                    new float[] {0,1,0,0,0},
                    new float[] {0,0,1,0,0},
                    new float[] {0,0,0,.5f,0},
                    new float[] {0,0,0,0,1}};
                    System.Drawing.Imaging.ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                    System.Drawing.Imaging.ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                    // The full source image, measured in pixels, is stretched into the client area
                    // as in the enabled case.
                    grap.DrawImage(mCurrentImage,
                                    ClientRectangle, //destination rectangle 
                                    0, 0, // x and y: upper-left corner of source rectangle
                                    mCurrentImage.Width, // width of source rectangle
                                    mCurrentImage.Height, // height of source rectangle
                                    GraphicsUnit.Pixel,  // measure source rectangle in pixels
                                    imageAttributes);
                    imageAttributes.Dispose();
                }
            }
            base.OnPaint(args);
        }
        #endregion
    }
}
