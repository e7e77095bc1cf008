/*
 * Lets the user drag out a rectangle over a screen area covered by a form, with subclasses doing
 * the drawing through the abstract hooks. The constructor stores the area and options, brings the
 * pointer inside the area and loads the selection cursor. Init then fits the form to the area,
 * snapshots its pixels into mBackupBitmap, calls InitSpecific and confines the pointer. The public
 * mouse and key handlers keep mSource, the selection in form client coordinates, in step with the
 * pointer and call the matching hook after each update; holding Ctrl locks it to mAspectRatio. A
 * left-button release or Escape ends the selection and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk
{
	public abstract class RegionSelectionFlavor
	{
		abstract protected void InitSpecific();
		abstract protected void DisposeSpecific();
		abstract protected void MouseDownSpecificFlavorHandling(object sender, System.Windows.Forms.MouseEventArgs e);
		abstract protected void MouseMoveSpecificFlavorHandling(object sender, System.Windows.Forms.MouseEventArgs e);
		abstract protected void MouseUpSpecificFlavorHandling(object sender, System.Windows.Forms.MouseEventArgs e);
		abstract protected void KeyUpSpecificFlavorHandling(object sender, System.Windows.Forms.KeyEventArgs e);
		abstract protected void KeyDownSpecificFlavorHandling(object sender, System.Windows.Forms.KeyEventArgs e);

		protected Graphics			mRealRegionGraphic = null;
		protected Graphics			mBackupRegionGraphic = null;
		protected Bitmap			mBackupBitmap = null;
		protected Point				mMouseOrigin = new Point(0,0);
		protected Rectangle			mSelectionRectangle = new Rectangle(0,0,0,0);
		protected Rectangle			mSource = new Rectangle(0,0,0,0);
		protected Rectangle			mOriginClipCursor = new Rectangle(0,0,0,0);
		protected Rectangle			mSelectableArea = new Rectangle(0,0,0,0);
		protected Form				mForm = null;
		protected bool				mIsDragging = false;
		/// <summary>
		/// mControlIsPressed selects the fixed-aspect calculation. mControlIsAlreadyPressed keeps a
		/// held, auto-repeating Ctrl from redoing the KeyDown work.
		/// </summary>
		protected bool				mControlIsPressed = false;
		protected bool				mControlIsAlreadyPressed = false;
		protected Cursor			mSelCursor = null;
		protected bool				mPreserveSelectionImage = false;
		protected ToolTip			mToolTip = new ToolTip();
		protected Bitmap			mSelectedBitmap = null;
		/// <summary>
		/// Width divided by height; for example, 1.5 turns a 60-wide selection into one 40 high.
		/// </summary>
		protected float				mAspectRatio = 0.0f;

		#region Constructors
		public RegionSelectionFlavor( Form form, Rectangle selectableArea, float aspectRatio, bool preserveSelectionImage)
		{
			mForm = form;
			mPreserveSelectionImage = preserveSelectionImage;
			mSelectableArea = selectableArea;
			mAspectRatio = aspectRatio;

			// Moves a pointer lying outside the area to the area's centre, so the drag starts
			// inside the region that Init clips to. For example, an area at (100, 50) sized 800 x
			// 600 gives (500, 350).
			if( !selectableArea.Contains( Control.MousePosition ) )
			{
				Point p = new Point( selectableArea.Right - (selectableArea.Width / 2) ,
					selectableArea.Bottom - (selectableArea.Height / 2) );
				System.Windows.Forms.Cursor.Position = p;
			}

			// Initializes the Tool Tip Manager.
			String toolTipMsg			= StaticManagers.StringManager.GetString( "DesktopAreaSelection.Tooltip" );
			mToolTip.SetToolTip( mForm, toolTipMsg);

			mSelCursor					= new Cursor( GetType().Module.Assembly.GetManifestResourceStream( "Matrox.PowerDesk.Selection.cur") );
		}
		#endregion

		/// <summary>
		/// Converts to screen coordinates: Init places the form at mSelectableArea.Location, so
		/// adding that location back translates mSource. For example, mSource (10, 20, 30 x 40)
		/// with the area at (100, 50) gives (110, 70, 30 x 40). After Escape both are zeroed, so
		/// this is an empty rectangle.
		/// </summary>
		public Rectangle SelectedArea
		{
			get
			{
				Rectangle returnValue = new Rectangle(mSource.X + mSelectableArea.X, 
					mSource.Y + mSelectableArea.Y, mSource.Width, mSource.Height);

				return returnValue;
			}
		}

		/// <summary>
		/// Null unless preserveSelectionImage was set and the selection ended with a left-button
		/// release.
		/// </summary>
		public Image SelectedImage
		{
			get
			{
				return mSelectedBitmap;
			}
		}

		#region Public Functions
		public void Init()
		{
			if( mForm.Visible )
			{
				mForm.Cursor				= Cursors.WaitCursor;
				mForm.Size					= mSelectableArea.Size;
				mForm.Location				= mSelectableArea.Location;
				mRealRegionGraphic			= Graphics.FromHwnd( mForm.Handle );

				// We need to backup the Real Region of the screen, to be used when we move our selection.
				mBackupBitmap				= new Bitmap( mSelectableArea.Width, mSelectableArea.Height, 
					mRealRegionGraphic );
				mBackupRegionGraphic		= Graphics.FromImage( mBackupBitmap );

				// A Graphics object cannot draw while an HDC obtained through GetHdc is held, so
				// both are released right after the copy.
				IntPtr hSrc					= mRealRegionGraphic.GetHdc();
				IntPtr hDest				= mBackupRegionGraphic.GetHdc();

				// Backup the Real Region of the screen ...
				Win32Gdi.BitBlt(hDest, 0, 0, mBackupBitmap.Width, mBackupBitmap.Height, hSrc,
					0, 0, 0x00CC0020);

				mRealRegionGraphic.ReleaseHdc( hSrc );
				mBackupRegionGraphic.ReleaseHdc( hDest );

				// Runs after the snapshot exists, so a subclass can build its own images from
				// mBackupBitmap.
				InitSpecific();

				mForm.Cursor				= mSelCursor;

				// We remember the Cursor attributs so we can replace them when we're done selecting.
				mOriginClipCursor			= Cursor.Clip;
				Cursor.Clip					= mSelectableArea;
				mToolTip.Active				= true;
			}
			else
			{
				// A hidden call before any visible one leaves the clip as it is, because
				// mOriginClipCursor is still empty then.
				if( !mOriginClipCursor.IsEmpty )
					Cursor.Clip					= mOriginClipCursor;
				mToolTip.Active				= false;
			}
		}

		public void Dispose()
		{
			// Free unmanaged resources.
			if( mBackupBitmap != null )
			{
				mBackupBitmap.Dispose();
				mBackupBitmap							= null;
			}

			if( mSelCursor != null )
			{
				mSelCursor.Dispose();
				mSelCursor								= null;
			}

			mRealRegionGraphic.Dispose();
			mBackupRegionGraphic.Dispose();
			DisposeSpecific();
			mToolTip.Dispose();
		}

		public void MouseDownHandler( object sender, MouseEventArgs e )
		{
			switch( e.Button )
			{
				case MouseButtons.Left : 
				{
					// Only the left button starts a drag. The pointer position at the press, in
					// client coordinates, becomes the anchor corner for every later rectangle.
					mIsDragging			= true;
					mMouseOrigin		= mForm.PointToClient( Control.MousePosition );
					mToolTip.Active		= false;
					MouseDownSpecificFlavorHandling(sender, e);
				}
				return;

				default :
					break;
			}
		}

		public void MouseMoveHandler( object sender, MouseEventArgs e )
		{
			// e.Button is a set of flags, so moving with the left button plus another button does
			// not equal Left and is ignored.
			switch( e.Button )
			{
				case MouseButtons.Left :
				{
					if( mIsDragging )
					{
						// The order matters: the hook draws from the new mSource, and then
						// UpdateMousePosition may pull the pointer onto that rectangle's edge.
						ComputeSourceRectangle();
						MouseMoveSpecificFlavorHandling(sender, e);
						UpdateMousePosition();
					}
				}
				break;

				case MouseButtons.None :
					break;

				default :
					break;
			}
		}

		public void MouseUpHandler( object sender, MouseEventArgs e )
		{
			switch( e.Button )
			{
				case MouseButtons.Left :
				{
					mIsDragging					= false;
					ComputeSourceRectangle();

					if( mPreserveSelectionImage )
					{
						// The Bitmap constructor makes a scaled copy of the whole snapshot at the
						// selection size. DrawImage then overwrites it with just the mSource
						// pixels placed at 0, 0.
						mSelectedBitmap					= new Bitmap( mBackupBitmap, mSource.Width, mSource.Height );
						Graphics graph					= Graphics.FromImage( mSelectedBitmap );
						graph.DrawImage( mBackupBitmap, 0,0,mSource, GraphicsUnit.Pixel);
						graph.Dispose();
					}

					MouseUpSpecificFlavorHandling(sender, e);
					mForm.Close();
				}
					return;
				case MouseButtons.None :
					break;
			}
		}

		public void KeyUpHandler( object sender, KeyEventArgs e )
		{
			// Releasing any key while Ctrl is not held ends fixed-aspect mode. During a drag, the
			// rectangle is then recomputed freely from the same origin and redrawn.
			if( !e.Control )
			{
				mControlIsPressed			= false;
				mControlIsAlreadyPressed	= false; // Control has been released, so we reset the attribut mControlIsAlreadyPressed.

				if( mIsDragging )
				{
					ComputeSourceRectangle();
					KeyUpSpecificFlavorHandling(sender, e);
				}
			}
		}

		public void KeyDownHandler( object sender, KeyEventArgs e )
		{
			if( ( e.Modifiers & System.Windows.Forms.Keys.Control ) != 0 )
			{
				mControlIsPressed				= true;

				if( mIsDragging )
				{
					// Key auto-repeat sends repeated KeyDown events while Ctrl is held. This flag
					// limits the recompute and redraw to the first event until KeyUpHandler clears
					// it.
					if( !mControlIsAlreadyPressed )
					{
						mControlIsAlreadyPressed	= true;
						// The mouse position hasn't been saved because we are in Mouse Down mode. Update the Source Rectangle !
						ComputeSourceRectangle();
						KeyDownSpecificFlavorHandling(sender, e);
						UpdateMousePosition();
					}
				}
			}
			// If the ESC key is pressed...
			if( e.KeyCode == Keys.Escape)
			{
				// Zeroing both fields makes SelectedArea empty. The snapshot is then drawn back
				// over the form to remove the selection drawing before the form closes.
				mSource						= new Rectangle(0,0,0,0);
				mSelectableArea				= new Rectangle(0,0,0,0);
				mRealRegionGraphic.DrawImage( mBackupBitmap, 0, 0);
				mForm.Close();
			}
		}
		#endregion
		#region Internal Functions
		void ComputeSourceRectangle()
		{
			Point endPoint = mForm.PointToClient( Control.MousePosition );

			// Determine the Source rectangle size according to the Mouse position (endPoint).
			if( mControlIsPressed )
				mSource		= CalculateFixedAspectSourceRect( mMouseOrigin, endPoint );
			else
				mSource		= CalculateSourceRect( mMouseOrigin, endPoint );
		}

		/// <summary>
		/// Orders the two corners and adds 1 to Right and Bottom so the pixel under the pointer is
		/// included. For example, origin (10, 10) and ending (5, 20) give left 5, top 10, right 11
		/// and bottom 21, a 6 x 11 rectangle; a click without movement gives 1 x 1.
		/// </summary>
		Rectangle CalculateSourceRect(Point origin, Point ending)
		{
			Rectangle retval;
			Int32	actualLeft		= 0;
			Int32	actualRight		= 0;
			Int32	actualBottom	= 0;
			Int32	actualTop		= 0;

			if( ending.X > origin.X)
			{
				actualLeft		= origin.X;
				actualRight		= ending.X;
			}
			else
			{
				actualLeft		= ending.X;
				actualRight		= origin.X;
			}

			if( ending.Y > origin.Y)
			{
				actualTop		= origin.Y;
				actualBottom	= ending.Y;
			}
			else
			{
				actualTop		= ending.Y;
				actualBottom	= origin.Y;
			}

			actualBottom++;
			actualRight++;

			retval				= Rectangle.FromLTRB(actualLeft, actualTop, actualRight, actualBottom);

			return retval;
		}

		Rectangle CalculateFixedAspectSourceRect(Point origin, Point ending)
		{
			Rectangle retVal;
			Rectangle initialRect			= CalculateSourceRect( origin, ending );
			bool	clipped					= false;

			Int32	actualLeft		= 0;
			Int32	actualRight		= 0;
			Int32	actualBottom	= 0;
			Int32	actualTop		= 0;

			// get the new Bottom
			if( mAspectRatio <= ((float)initialRect.Width / (float)initialRect.Height) )
			{
				actualLeft		= initialRect.Left;
				actualRight		= initialRect.Right;

				// The new edge grows away from the origin in the drag direction. A drag with no
				// vertical movement takes the else branch and grows upward.
				if( ending.Y > origin.Y )
				{
					actualTop		= initialRect.Top;
					actualBottom	= initialRect.Top +
						(int)( (float)initialRect.Width * (1/mAspectRatio)  ); 
				}
				else
				{
					actualBottom	= initialRect.Bottom;
					actualTop		= initialRect.Bottom - 
						(int)( (float)initialRect.Width * (1/mAspectRatio)  );	
				}

				// If the Bottom is out of bounds, clip it and compute a new Left/Right to respect the defined AspectRatio.
				if( actualBottom > mForm.ClientRectangle.Bottom )
				{
					actualBottom	= mForm.ClientRectangle.Bottom;
					clipped			= true;
				}

				if( actualTop < mForm.ClientRectangle.Top )
				{
					actualTop		= mForm.ClientRectangle.Top;
					clipped			= true;
				}

				// After the height is clipped to the client area, the width is recomputed from it
				// on the side away from the origin, so the ratio still holds. For example, ratio 2
				// clipped to 30 high gives a width of 60 from the anchored edge.
				if( clipped )
				{
					if( ending.X > origin.X )
						actualRight = initialRect.Left +
							(int)( (float)(actualBottom - actualTop) * mAspectRatio);
					else
						actualLeft = initialRect.Right - 
							(int)( (float)(actualBottom - actualTop) * mAspectRatio);	
				}
			}else{ // Get the new Right
				actualTop		= initialRect.Top;
				actualBottom	= initialRect.Bottom;

				if( ending.X > origin.X )
				{
					actualLeft		= initialRect.Left;
					actualRight		= initialRect.Left + (int)( (float)initialRect.Height * 
						mAspectRatio);
				}
				else
				{
					actualRight		= initialRect.Right;
					actualLeft		= initialRect.Right - 
						(int)( (float)initialRect.Height * mAspectRatio);
				}

				// If the Right is out of bounds, clip it and compute a new Top/Bottom to respect the defined AspectRatio.
				if( actualLeft < mForm.ClientRectangle.Left )
				{
					actualLeft		= mForm.ClientRectangle.Left;
					clipped			= true;
				}

				if( actualRight > mForm.ClientRectangle.Right )
				{
					actualRight		= mForm.ClientRectangle.Right;
					clipped			= true;
				}

				// The same correction for the other axis: the height becomes the clipped width /
				// mAspectRatio, measured from the edge next to the origin.
				if( clipped )
				{
					if( ending.Y > origin.Y )
						actualBottom = initialRect.Top + 
							(int)( (float)( actualRight - actualLeft) * (1/mAspectRatio) );
					else
						actualTop = initialRect.Bottom - 
							(int)( (float)( actualRight - actualLeft) * (1/mAspectRatio) );
				}
			}

			retVal		= Rectangle.FromLTRB( actualLeft, actualTop, actualRight, actualBottom);

			return retVal;
		}

		/// <summary>
		/// Acts only in fixed-aspect mode when mSource touches an edge of the client rectangle. It
		/// moves the pointer onto the rectangle so the pointer stays at the dragged corner, and it
		/// sets the position only when that actually changes.
		/// </summary>
		void UpdateMousePosition()
		{
			Point endPoint = mForm.PointToClient( Control.MousePosition );

			// If we're pressing the Control and if we are at a boundary, then compute the new Cursor position,
			// to force the aspect ratio.
			if( mControlIsPressed )
			{
				System.Drawing.Point newFixedAspectCursorPosition;
				if( ( mSource.Bottom == mForm.ClientRectangle.Bottom || 
					mSource.Top == mForm.ClientRectangle.Top ||
					mSource.Left == mForm.ClientRectangle.Left ||
					mSource.Right == mForm.ClientRectangle.Right ) )
				{
					// Compute new Mouse Position to respect the fix aspect ratio.
					newFixedAspectCursorPosition	= CalculateNewCursorPosition( endPoint, mSource );

					if( newFixedAspectCursorPosition.X != endPoint.X 
						|| newFixedAspectCursorPosition.Y != endPoint.Y )
					{
						// Convert the calculated point from Form's Client Coordonate to Screen Coordonate.
						newFixedAspectCursorPosition	= mForm.PointToScreen( newFixedAspectCursorPosition );
						Cursor.Position					= newFixedAspectCursorPosition;
					}
				}
			}
		}

		/// <summary>
		/// Clamps the point into the rectangle's horizontal and vertical ranges. For example, (250,
		/// 90) with Left 0, Top 0, Right 200 and Bottom 100 gives (200, 90).
		/// </summary>
		Point CalculateNewCursorPosition(Point ending, Rectangle fixedAspectRect)
		{
			System.Drawing.Point retVal		= new Point(0,0);
			retVal.X						= ending.X;
			retVal.Y						= ending.Y;

			if( ending.X < fixedAspectRect.Left )
				retVal.X					= fixedAspectRect.Left;

			if( ending.X > fixedAspectRect.Right )
				retVal.X					= fixedAspectRect.Right;

			if( ending.Y < fixedAspectRect.Top )
				retVal.Y					= fixedAspectRect.Top;

			if( retVal.Y > fixedAspectRect.Bottom )
				retVal.Y					= fixedAspectRect.Bottom;

			return retVal;
		}
		#endregion
	}
}
