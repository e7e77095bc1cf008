/*
 * Shows a clickable image that switches between two pictures: the highlighted image while the
 * pointer is over it or it has focus, and the normal image otherwise. Mouse, focus and property
 * changes update a flag or an image field and then call UpdateImage. UpdateImage picks the image
 * and repaints only when that choice changes. While enabled, a click, Enter on key down or Space
 * on key up raises Click. A disabled control draws its image at half opacity.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SolleNix
{
	public class LinkButton : Control
	{
		public LinkButton ()
		{
			// With user painting, double buffering and all painting done in WM_PAINT, OnPaint
			// draws the whole surface itself, and ResizeRedraw repaints the stretched image after
			// a resize.
			SetStyle (ControlStyles.SupportsTransparentBackColor, true);
			SetStyle (ControlStyles.ResizeRedraw, true);
			SetStyle (ControlStyles.AllPaintingInWmPaint, true);
			SetStyle (ControlStyles.UserPaint, true);
			SetStyle (ControlStyles.DoubleBuffer, true);
		}

		Image mNormalImage;

		[Category("Appearance"), Description("Determines the image shown when the control does not have the focus and the mouse is not over the control.")]
		public Image NormalImage
		{
			get { return mNormalImage; }
			set
			{
				mNormalImage = value;
				UpdateImage ();
			}
		}

		public void ResetNormalImage ()
		{
			mNormalImage = null;
			UpdateImage ();
		}

		/// <summary>
		/// The Windows Forms designer finds this method and ResetNormalImage by name, so an unset
		/// image is not written into designer code.
		/// </summary>
		public bool ShouldSerializeNormalImage ()
		{
			return mNormalImage != null;
		}

		Image mHighlightImage;

		[Category("Appearance"), Description("Determines the image shown when the control has the focus or the mouse is over the control.")]
		public Image HighlightedImage
		{
			get { return mHighlightImage; }
			set
			{
				mHighlightImage = value;
				UpdateImage ();
			}
		}

		public void ResetHighlightedImage ()
		{
			mHighlightImage = null;
			UpdateImage ();
		}

		public bool ShouldSerializeHighlightedImage ()
		{
			return mHighlightImage != null;
		}

		protected override void OnMouseEnter (EventArgs args)
		{
			mMouseInside = true;
			UpdateImage ();
			base.OnMouseEnter (args);
		}

		protected override void OnMouseLeave (EventArgs args)
		{
			mMouseInside = false;
			UpdateImage ();
			base.OnMouseLeave (args);
		}

		protected override void OnGotFocus (EventArgs args)
		{
			mFocused = true;
			UpdateImage ();
			base.OnGotFocus (args);
		}

		protected override void OnLostFocus (EventArgs args)
		{
			mFocused = false;
			UpdateImage ();
			base.OnLostFocus (args);
		}

		protected override void OnKeyDown (KeyEventArgs args)
		{
			base.OnKeyDown(args);
			if(Enabled && args.KeyCode == Keys.Return)
			{
				OnClick(new EventArgs());
			}
		}

		protected override void OnKeyUp (KeyEventArgs args)
		{
			base.OnKeyUp(args);
			if(Enabled && args.KeyCode == Keys.Space)
			{
				OnClick(new EventArgs());
			}
		}

		/// <summary>
		/// Either flag being true selects the highlighted image in UpdateImage.
		/// </summary>
		bool mMouseInside;
		bool mFocused;

		/// <summary>
		/// Focusing first means a mouse click also sets mFocused, so the highlight stays after the
		/// pointer leaves.
		/// </summary>
		protected override void OnClick (EventArgs e)
		{
			Focus ();
			base.OnClick (e);
		}


		Image mCurrentImage;

		void UpdateImage ()
		{
			// Without a highlighted image, the normal image is used even when hovered or focused.
			// For example, focused with HighlightedImage null shows NormalImage.
			Image new_image = (mMouseInside || mFocused) && mHighlightImage != null ? mHighlightImage : mNormalImage;
			if (mCurrentImage != new_image)
			{
				mCurrentImage = new_image;
				Invalidate ();
			}
		}

		protected override void OnSizeChanged (EventArgs args)
		{
			base.OnSizeChanged (args);
			Invalidate ();
		}

		protected override void OnPaint (PaintEventArgs args)
		{
			if (DesignMode)
			{
				Rectangle rect = ClientRectangle;
				// Inset by one pixel so the outline's right and bottom edges fall inside the
				// client area.
				rect.Inflate (-1, -1);
				args.Graphics.DrawRectangle (Pens.Black, rect);
			}

			if (mCurrentImage != null)
			{
				Graphics g = args.Graphics;
				if (Enabled)
				{
					g.DrawImage (mCurrentImage, ClientRectangle);
				}
				else
				{
					// This is an identity matrix except for an alpha scale of 0.5, so a fully
					// opaque pixel is drawn at half opacity.
					float[][] matrix_items =
							{
								new float[] {1, 0, 0, 0, 0},
								new float[] {0, 1, 0, 0, 0},
								new float[] {0, 0, 1, 0, 0},
								new float[] {0, 0, 0, .5f, 0},
								new float[] {0, 0, 0, 0, 1}
							};
					ColorMatrix matrix = new ColorMatrix (matrix_items);
					ImageAttributes attributes = new ImageAttributes ();
					attributes.SetColorMatrix (matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					g.DrawImage (mCurrentImage, ClientRectangle, 0, 0, mCurrentImage.Width, mCurrentImage.Height, GraphicsUnit.Pixel, attributes);
					attributes.Dispose ();
				}
			}
			base.OnPaint (args);
		}

		void InitializeComponent ()
		{
			SuspendLayout ();
			Font = new Font ("Tahoma", 8.25f);
			ForeColor = SystemColors.WindowText;
            ResumeLayout (false);
        }
	}
}
