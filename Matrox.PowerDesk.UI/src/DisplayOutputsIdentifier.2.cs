namespace Matrox.PowerDesk.UI
{
	using Matrox.PowerDesk.Devices;
	using Matrox.PowerDesk.Devices.Util;

	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;

	//**************************************************************************
	//
	// FILE NAME:
	//   DisplayOutputsIdentifier.cs
	//
	//
	// CLASS NAME:
	//   DisplayOutputsIdentifier
	//
	//**************************************************************************


	//--------------------------------------------------------------
	/// <summary>
	/// This class can be used to identify all output on a display.
	/// </summary>
	//--------------------------------------------------------------
	public class DisplayOutputsIdentifier
	{

		//---------------------------------------
		// private member variables
		//---------------------------------------
		private IPowerDeskCompatibleDisplay mPDeskDisplay;
		private UserFriendlyOutputIndexTranslator mIndexTranslator;


		//---------------------------------------------------
		/// <summary>
		/// Constructor for a DisplayOutputsIdentifier.
		/// It can be used to identify all outputs on a
		/// given display state.
		/// </summary>
		/// <param name="pdDisplay">
		/// Display state that is to be used when identifying
		/// outputs.
		/// </param>
		//---------------------------------------------------
		public DisplayOutputsIdentifier( IPowerDeskCompatibleDisplay pdDisplay )
		{
			mPDeskDisplay = pdDisplay;
			mIndexTranslator = new UserFriendlyOutputIndexTranslator( mPDeskDisplay );
		}



		//---------------------------------------------------
		/// <summary>
		/// Identify the outputs on all displays using
		/// the supplied graphics context, centered at the
		/// supplied position.
		/// </summary>
		/// 
		/// <param name="graphics">
		/// Graphics context that is to be used when
		/// identifying the outputs.
		/// </param>
		/// 
		/// <param name="position">
		/// Enum indicating where on the outputs the identification
		/// is to be placed.  You can specify that the identification
		/// is to be UL (upper left) or Center.
		/// </param>
		//---------------------------------------------------
		public void IdentifyOutputs( Graphics graphics, IdentificationPosition position )
		{
			Brush brush = new SolidBrush( Color.DarkBlue );
			Font font = new Font( "Arial", 72 );

			foreach( IAttachedOutput attachedOutput in mPDeskDisplay.AttachedOutputs )
			{
				Rectangle monitorArea = attachedOutput.Area;

				// Output areas are in global desktop coordinates, while the graphics context is
				// relative to the display, so each area is shifted by the display's origin.
				Rectangle displayArea = ((IAttachedDisplay)attachedOutput.PowerDeskCompatibleDisplay).Area;
				monitorArea.Offset( -displayArea.X,
									-((IAttachedDisplay)attachedOutput.PowerDeskCompatibleDisplay).Area.Y );

				int userFriendlyOutputIndex = 0;
				// The raw output index is mapped to a user-facing index, which is then shown as a
				// single character.
				mIndexTranslator.GetUserFriendlyIndex( ((IOutput)(attachedOutput)).Index, ref userFriendlyOutputIndex );
				String cursorText = Conversions.IntIndexToChar( userFriendlyOutputIndex ).ToString();

				SizeF textSizeF = graphics.MeasureString( cursorText, font );
				// Adding half a pixel before ToSize rounds the measured size to the nearest pixel
				// instead of truncating it.
				textSizeF.Width += 0.5f;
				textSizeF.Height += 0.5f;
				Size textSize = textSizeF.ToSize();


				int textPosX = 0;
				int textPosY = 0;

				if( position == IdentificationPosition.Center )
				{
					// With any position other than Center or UL the text stays at the display
					// origin.
					textPosX = monitorArea.X + attachedOutput.Area.Width/2 - textSize.Width/2;
					textPosY = monitorArea.Y + attachedOutput.Area.Height/2 - textSize.Height/2;
				}
				else if ( position == IdentificationPosition.UL )
				{
					textPosX = monitorArea.X;
					textPosY = monitorArea.Y;
				}
				Rectangle textRectangle = new Rectangle( textPosX, textPosY,
															textSize.Width, textSize.Height );



				// This must run before DrawString, since it may move textRectangle and draws the
				// disc that the letter sits on.
				DrawTextBackground( graphics, monitorArea, ref textRectangle );

				graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				graphics.DrawString( cursorText, font, brush, textRectangle );
			}

			font.Dispose();
			brush.Dispose();
		}

		private void DrawTextBackground( Graphics g,
										Rectangle boundingRectangle,
										ref Rectangle textRectangle )
		{
			// The disc is centred on the text box and its radius is half the box diagonal, so the
			// disc fully covers the text's corners; e.g. a 100x120 box gives radius (int)156.2/2 =
			// 78.
			Point center = new Point( textRectangle.Left + textRectangle.Width/2,
										textRectangle.Top + textRectangle.Height/2 );
			int radius = (int)( Math.Sqrt( textRectangle.Width * textRectangle.Width + textRectangle.Height * textRectangle.Height ) )/2;

			// Only the left and top edges are clamped: the disc and text are pushed right or down
			// until the disc lies inside the screen, which matters for the upper-left position,
			// where the text starts at the screen corner.
			if ( center.X - radius < boundingRectangle.Left )
			{
				int offsetX = boundingRectangle.Left + radius - center.X;
				textRectangle.Offset( offsetX, 0 );
				center.X += offsetX;
			}
			if ( center.Y - radius < boundingRectangle.Top )
			{
				int offsetY = boundingRectangle.Top + radius - center.Y;
				textRectangle.Offset( 0, offsetY );
				center.Y += offsetY;
			}

			// Forty points approximate the circle; every surround colour is fully transparent
			// white, so the gradient fades from solid white at the centre to nothing at the rim.
			Point[] points = new Point[40];
			byte[] types = new byte[ 40 ];
			Color[] colors = new Color[ 40 ];
			for ( int i = 0; i < points.Length; i++ )
			{
				points[i].X = center.X + (int)( radius * Math.Cos( 2 * Math.PI * i/points.Length ) );
				points[i].Y = center.Y + (int)( radius * Math.Sin( 2 * Math.PI * i/points.Length ) );
				types[i] = (byte)PathPointType.Line;
				colors[i] = Color.FromArgb( 0, Color.White );
			}
			// The path needs a start marker on its first point; all other points are line
			// segments.
			types[0] = (byte)PathPointType.Start;

			GraphicsPath path = new GraphicsPath( points, types );
			PathGradientBrush brush = new PathGradientBrush( path );
			brush.CenterColor = Color.White;
			brush.SurroundColors = colors;

			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPath( brush, path );
			path.Dispose();
			brush.Dispose();
		}

		//---------------------------------------
		//	Properties
		//---------------------------------------
		public UserFriendlyOutputIndexTranslator IndexTranslator
		{
			get { return( mIndexTranslator ); }
		}
	}
}
