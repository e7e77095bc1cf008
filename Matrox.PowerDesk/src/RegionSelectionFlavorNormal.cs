using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// Shows the selection as a translucent blue fill with a dark border, composed off screen and
	/// copied to the form.
	/// </summary>
	public class RegionSelectionFlavorNormal : RegionSelectionFlavor
	{
		// Attributs
		Brush						mBrush = null;
		Pen							mPen = null;
		Graphics					mWorkingRegionGraphic = null;
		Bitmap						mWorkingBitmap = null;

		#region Constructors
		public RegionSelectionFlavorNormal( Form form, Rectangle selectableArea, float aspectRatio, bool preserveSelectionImage) :base(form, selectableArea, aspectRatio, preserveSelectionImage)
		{
		}
		#endregion


		#region Public Functions
		unsafe protected override void InitSpecific()
		{
			mBrush						= new SolidBrush( Color.FromArgb( 100, Color.LightBlue ) );
			mPen						= new Pen( Color.FromArgb( 200, Color.DarkBlue ), 3 );
			mPen.Alignment				= System.Drawing.Drawing2D.PenAlignment.Outset;

			// Alpha is forced to opaque because a screen copy can have undefined alpha, which
			// would let the translucent overlay show through.
			if( mBackupBitmap.PixelFormat.Equals( PixelFormat.Format32bppArgb) || mBackupBitmap.PixelFormat.Equals( PixelFormat.Format32bppPArgb) )
			{
				// To lock bits, the image must be PixelFormat32bppARGB, or PixelFormat32bppPARGB
				BitmapData bitmapData		= mBackupBitmap.LockBits( new Rectangle(0,0, mBackupBitmap.Width, mBackupBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				// We get a pointer to the beginning of the Alpha blend of the first pixel
				Byte* pixel = ( (Byte*) bitmapData.Scan0.ToPointer() ) + 0x00000003;

				Int32 width					= bitmapData.Width;
				Int32 height				= bitmapData.Height;
				Int32 col_bytes				= width * 4;
				// Stride may exceed width*4, so the padding is skipped at the end of every row.
				Int32 padding				= bitmapData.Stride - col_bytes;

				// alpha value lock to 255 (i.e.: non transparent)
				for(Int32 i = 0; i < height; i++)
				{
					for(Int32 j = 0; j < width; j++)
					{
						*pixel				= 0xFF;
						//move pointer to next (alpha value of next pixel)
						pixel				+= 4;
					}
					//apply padding to get to the beginning of the next row
					pixel					+= padding;
				}
				mBackupBitmap.UnlockBits( bitmapData);	
			}

			// Cloned after the alpha fix so the working copy starts opaque too.
			mWorkingBitmap				= (Bitmap) mBackupBitmap.Clone();

			mWorkingRegionGraphic		= Graphics.FromImage( mWorkingBitmap );
		}

		protected override void DisposeSpecific()
		{
			if( mBrush != null )
			{
				mBrush.Dispose();
				mBrush								= null;
			}

			if( mPen != null )
			{
				mPen.Dispose();
				mPen								= null;
			}
			
			if( mWorkingBitmap != null )
			{
				mWorkingBitmap.Dispose();
				mWorkingBitmap = null;
			}

			mWorkingRegionGraphic.Dispose();
		}

		protected override void MouseDownSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
		}

		protected override void MouseMoveSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
			DisplaySelectionRectangle();
		}

		protected override void MouseUpSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
			// Restores the clean screen image so no overlay is left behind when the form closes.
			mRealRegionGraphic.DrawImage( mBackupBitmap, 0, 0);
		}

		protected override void KeyUpSpecificFlavorHandling(object sender, KeyEventArgs e)
		{
			DisplaySelectionRectangle();
		}
		protected override void KeyDownSpecificFlavorHandling(object sender, KeyEventArgs e)
		{
			DisplaySelectionRectangle();
		}
		#endregion

		#region Internal Functions
		void DisplaySelectionRectangle()
		{
			// Each frame starts from the clean backup, so earlier overlays are erased without
			// tracking them.
			mWorkingRegionGraphic.DrawImage( mBackupBitmap, 0, 0);

			// The previous bounds are kept so the repaint also covers the area the shrinking
			// selection leaves.
			Rectangle prevRect				= new Rectangle( mSelectionRectangle.Location, mSelectionRectangle.Size );
			mSelectionRectangle.X			= mSource.X - (int)mPen.Width;
			mSelectionRectangle.Y			= mSource.Y - (int)mPen.Width;
			// The bounds include the outset pen on both sides, so only this region needs to be
			// repainted.
			mSelectionRectangle.Width		= mSource.Width - 1 + ((int)mPen.Width * 2);
			mSelectionRectangle.Height		= mSource.Height - 1 + ((int)mPen.Width * 2);

			// Draw a light blue rectangle with a dark blue border with some transparency
			mWorkingRegionGraphic.DrawRectangle( mPen, mSource.X - 1, mSource.Y - 1, mSource.Width + 1, mSource.Height + 1);
			mWorkingRegionGraphic.FillRectangle( mBrush, mSource.X, mSource.Y ,mSource.Width,
				mSource.Height );

			// Display the just made modification.
			Rectangle unionRect				= new Rectangle();
			if( prevRect.IsEmpty )
			{
				unionRect					= mSelectionRectangle;
			}
			else
				unionRect					= Rectangle.Union( mSelectionRectangle, prevRect );

			// Grow the area by one pixel so the edge pixels are redrawn too.
			unionRect.Height				+= 1;
			unionRect.Width					+= 1;

			mRealRegionGraphic.DrawImage( mWorkingBitmap, unionRect.X, unionRect.Y, unionRect, GraphicsUnit.Pixel);
		}
		#endregion
	}
}
