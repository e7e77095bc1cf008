/*
 * Paints a large character on each output of a display, either centred on the output or at its
 * top-left corner, over a white radial glow. IdentifyOutputs takes each attached output's area and
 * moves it into display-relative coordinates. It then asks the translator for the output's
 * user-facing index, converts that index to a character, and measures and places it.
 * DrawTextBackground paints the glow and nudges the text box inside the output, and only then is
 * the character drawn.
 */
using System;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;

namespace Matrox.PowerDesk.UI
{
#region DisplayOutputsIdentifier
	/// <summary>
	/// This class allows to drawn identification number to the distinct outputs of specified display.
	/// </summary>
    public class DisplayOutputsIdentifier
    {
        #region private data members
	    IPowerDeskCompatibleDisplay	mPDeskDisplay	= null;
        UserFriendlyOutputIndexTranslator mIndexTranslator = null;
        #endregion

        #region constructor
	    /// <summary>
	    /// Initializes a new instance of the <see cref="DisplayOutputsIdentifier"/> class.
	    /// </summary>
	    /// <param name="pdDisplay">The PowerDesk compatible display to use for this DisplayOutputsIdentifier</param>
	    public DisplayOutputsIdentifier(IPowerDeskCompatibleDisplay pdDisplay)
	    {
		    mPDeskDisplay = pdDisplay;
            // The translator is built once for the display and reused on every paint;
            // IndexTranslator exposes it.
            mIndexTranslator = new UserFriendlyOutputIndexTranslator(mPDeskDisplay);
	    }
        #endregion
        #region public methods
	    /// <summary>
	    /// Show the outputs indentifications
	    /// </summary>
	    /// <remarks>THIS FUNCTION MUST BE CALLED IN THE PAINT METHOD OF A CONTROL</remarks>
        public void IdentifyOutputs(System.Drawing.Graphics graphics, IdentificationPosition position)
        {
            System.Drawing.Brush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
            System.Drawing.Font bigFont = new System.Drawing.Font("Arial", 72);
            foreach (IAttachedOutput output in mPDeskDisplay.AttachedOutputs)
            {
                System.Drawing.Rectangle outputBounds = output.Area;
                // Output areas are in desktop coordinates; subtracting the display's own origin
                // makes them relative to the display, the space the Graphics is drawn in. For a
                // display at (1920,0), an output at (2880,0,960,1080) becomes (960,0,960,1080).
                outputBounds.Offset(-output.PowerDeskCompatibleDisplay.Area.X, -output.PowerDeskCompatibleDisplay.Area.Y);
                int index = 0;
                // index is passed by ref and stays 0 if the translator does not set it.
                mIndexTranslator.GetUserFriendlyIndex(output.Index, ref index);
                string displayIndex = Conversions.IntIndexToChar(index).ToString();
                System.Drawing.SizeF indexSize = graphics.MeasureString(displayIndex, bigFont);
                // ToSize truncates, so adding 0.5 first rounds to the nearest pixel: a width of
                // 71.6 becomes 72.
                indexSize.Width += 0.5f;
                indexSize.Height += 0.5f;
                System.Drawing.Size outputTextSize = indexSize.ToSize();
                int x = 0;
                int y = 0;
                // Centre example: output (960,0,960,1080) with text 72x110 gives x = 960+480-36 =
                // 1404 and y = 0+540-55 = 485. Any other position leaves x and y at 0, the
                // display's top-left corner.
                if (position == IdentificationPosition.Center)
                {
                    x = outputBounds.X + output.Area.Width / 2 - outputTextSize.Width / 2;
                    y = outputBounds.Y + output.Area.Height / 2 - outputTextSize.Height / 2;
                }
                else if (position == IdentificationPosition.UpperLeft)
                {
                    x = outputBounds.X;
                    y = outputBounds.Y;
                }
                System.Drawing.Rectangle textBounds = new System.Drawing.Rectangle(x, y, outputTextSize.Width, outputTextSize.Height);
                // textBounds is passed by ref because the glow may shift it; the string is then
                // drawn at the shifted place.
                DrawTextBackground(graphics, outputBounds, ref textBounds);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                graphics.DrawString(displayIndex, bigFont, textBrush, textBounds);
            }
            bigFont.Dispose();
            textBrush.Dispose();
        }

        private void DrawTextBackground(System.Drawing.Graphics g, System.Drawing.Rectangle boundingRectangle, ref System.Drawing.Rectangle textRectangle)
        {
            // The glow is a circle around the text box whose radius is half the box's diagonal, so
            // it covers the box's corners.
            System.Drawing.Point center = new System.Drawing.Point(textRectangle.Left + textRectangle.Width / 2, textRectangle.Top + textRectangle.Height / 2);
            int radius = (int)(Math.Sqrt((double)textRectangle.Width * textRectangle.Width + (double) textRectangle.Height * textRectangle.Height) / 2);

            int offsetLeft;
            int offsetTop;

            // Only the left and top edges of the output are checked; when the circle would cross
            // one, circle and text move right or down until the circle touches that edge. Example:
            // an 80x110 box at (0,0) has centre (40,55) and radius 68, so it moves 28 right and 13
            // down.
            if (center.X - radius < boundingRectangle.Left)
            {
                offsetLeft = boundingRectangle.Left + radius - center.X;
                textRectangle.Offset(offsetLeft, 0);
                center.X += offsetLeft;
            }
            if (center.Y - radius < boundingRectangle.Top)
            {
                offsetTop = boundingRectangle.Top + radius - center.Y;
                textRectangle.Offset(0, offsetTop);
                center.Y += offsetTop;
            }

            // The circle is approximated by 40 points; in the point-type array, 0 marks the start
            // of the figure and 1 a line to each following point.
            System.Drawing.Point[] pointsArray = new System.Drawing.Point[40];
            byte[] ptsByte = new byte[40];
            System.Drawing.Color[] colorsArray = new System.Drawing.Color[40];

            for(int i = 0; i < pointsArray.Length; ++i)
            {
                pointsArray[i].X = center.X + (int)(radius * Math.Cos(i * Math.PI * 2 / pointsArray.Length));
                pointsArray[i].Y = center.Y + (int)(radius * Math.Sin(i * Math.PI * 2 / pointsArray.Length));

                ptsByte[i] = 1;
                // Every rim point gets fully transparent white while the centre is opaque white,
                // so the brush fades out from the middle.
                colorsArray[i] = System.Drawing.Color.FromArgb(0, System.Drawing.Color.White);
            }
            ptsByte[0] = 0;

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(pointsArray, ptsByte);

		    System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
		    brush.CenterColor = System.Drawing.Color.White;
		    brush.SurroundColors = colorsArray;
            // This anti-aliasing stays set on the caller's Graphics after the call, as does the
            // text rendering hint set in IdentifyOutputs.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		    g.FillPath(brush,path);
		    path.Dispose();
		    brush.Dispose();
        }
        #endregion
        #region public properties
        public UserFriendlyOutputIndexTranslator IndexTranslator
        {
            get
            {
                return mIndexTranslator;
            }
        }
        #endregion
    }
    #endregion
}
