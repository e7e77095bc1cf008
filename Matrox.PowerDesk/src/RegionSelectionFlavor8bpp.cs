/*
 * Draws the selection rectangle as reversible frames for 8bpp. Drawing the same frame twice
 * restores the screen, so mLast remembers the frame currently shown, with X = -1 meaning none.
 * While the base class reports a drag, mouse moves and key events erase the old frame and draw the
 * current mSource. Mouse up erases the last frame, and mouse down resets the marker without
 * drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Matrox.PowerDesk 
{
	/// <summary>
	/// This flavor of RegionSelection supports 8bpp.
	/// </summary>
	public class RegionSelectionFlavor8bpp:RegionSelectionFlavor
	{
		// Save the produced region.
		private Rectangle mLast = new Rectangle();

		public RegionSelectionFlavor8bpp(Form form, Rectangle selectableArea, float aspectRatio, bool preserveSelectionImage):base(form,selectableArea,aspectRatio,preserveSelectionImage)
		{
		}

		protected override void InitSpecific()
		{
			// -1 in X and Y marks that no frame is on screen yet.
			mLast.X = -1;
			mLast.Y = -1;
		}

		protected override void DisposeSpecific()
		{
		}

		protected override void MouseDownSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
			// Only resets the marker; nothing is erased at the start of a new drag.
			mLast.X = -1;
			mLast.Y = -1;
		}

		protected override void MouseMoveSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
			UpdateSelectionRectangle();
		}

		protected override void MouseUpSpecificFlavorHandling(object sender, MouseEventArgs e)
		{
			// Redrawing the remembered frame removes it, leaving the screen as it was before the
			// drag.
			if(mLast.X != -1)
			{
				DrawReversibleRectangle(mLast);
			}
			mLast.X = -1;
			mLast.Y = -1;
		}

		protected override void KeyUpSpecificFlavorHandling(object sender, KeyEventArgs e)
		{
			UpdateSelectionRectangle();
		}

		protected override void KeyDownSpecificFlavorHandling(object sender, KeyEventArgs e)
		{
			UpdateSelectionRectangle();
		}

		private void UpdateSelectionRectangle()
		{
			if(mIsDragging)
			{
				if(mLast.X != -1)
				{
					DrawReversibleRectangle(mLast);
				}
				// Rectangle is a struct, so mLast keeps a copy of the frame that was drawn, which
				// is later redrawn to erase it even if mSource has changed.
				mLast = mSource;
				DrawReversibleRectangle(mSource);
			}
		}

		private void DrawReversibleRectangle(Rectangle rectangle)
		{
			// A thick gray reversible frame in screen coordinates; drawing it again at the same
			// place erases it.
			ControlPaint.DrawReversibleFrame(rectangle, Color.Gray, FrameStyle.Thick);
		}
	}
}
