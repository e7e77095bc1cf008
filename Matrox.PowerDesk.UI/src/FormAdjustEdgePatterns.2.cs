/*
 * Paints a borderless form over the whole area of one display as a backdrop of visual aids for
 * adjusting the edges between its outputs. The backdrop is a blue vertical gradient. Over it go
 * the aids switched on by the flags given to SetEdgeAdjustmentAids: rulers on the borders, output
 * identifiers and diagonal reference lines across the joins between neighbouring outputs. Once
 * loaded, the form waits for the first idle moment and then opens a FormAdjustEdge that it owns.
 * Closing that FormAdjustEdge closes this form too. Every call that changes the aids invalidates
 * the form so that Paint draws it again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	///		Form encapsulating the FormAdjustEdge, and overviewing all the output in order to display the edge 
	///		adjustment aids as specified.
	/// </summary>
	public class FormAdjustEdgePatterns : System.Windows.Forms.Form
	{
		// Required designer variable
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Display this form covers; it supplies the area, the adapter settings with the output
		/// grid, and the attached outputs used by the reference lines.
		/// </summary>
		private IPowerDeskCompatibleDisplay mPDeskDisplay = null;
        /// <summary>
        /// Starts as an empty list and is replaced by each call to HightLightEdgeAdjustmentsAids.
        /// </summary>
        private ArrayList mAttachedOutputs = new ArrayList();
		/// <summary>
		/// Stays null until the first Application.Idle after Load, so it does not exist during the
		/// constructor or Load.
		/// </summary>
		private FormAdjustEdge mFormAdjustEdge = null;
		private DisplayOutputsIdentifier mDisplayOutputIdentifier = null;
        /// <summary>
        /// Flags enum left at its default of zero until SetEdgeAdjustmentAids is called, so every
        /// bit test in Paint fails and only the gradient is drawn.
        /// </summary>
        private EdgeAdjustmentAids mEdgeAdjustmentAids;

        public FormAdjustEdgePatterns(IPowerDeskCompatibleDisplay pDeskDisplay)
        {
			mPDeskDisplay = pDeskDisplay;

            // Double buffering with all painting done in WM_PAINT draws the full-screen gradient
            // and its overlays off-screen in one pass, with no separate background erase.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Created once and reused on every paint that has the OutputIdentifiers flag set.
            mDisplayOutputIdentifier = new DisplayOutputsIdentifier(mPDeskDisplay);

            InitializeComponent();
        }

        private void FormAdjustEdgePatterns_Load(object sender, EventArgs e)
        {
            // Makes the form cover exactly the display's area; StartPosition is Manual in
            // InitializeComponent, so Windows keeps this Location.
            Size = ((IAttachedDisplay)mPDeskDisplay).Area.Size;
            Location = ((IAttachedDisplay)mPDeskDisplay).Area.Location;

			// Once the application is idle, create and show the FormAdjustEdge owned by this form.
            Application.Idle += new EventHandler(AppIdleHandler);
        }

		private void AppIdleHandler(Object sender, EventArgs args)
		{
			// Application.Idle fires each time the message queue empties, so the handler removes
			// itself first and the FormAdjustEdge is created only once.
			Application.Idle -= new EventHandler(this.AppIdleHandler);

			// This form is passed in, which lets the FormAdjustEdge call back into it, for example
			// through SetEdgeAdjustmentAids.
			mFormAdjustEdge = new FormAdjustEdge(mPDeskDisplay, this);
			mFormAdjustEdge.Closed += new EventHandler(FormAdjustEdge_Closed);
			// As an owned form it stays above this full-screen owner, so the controls are not
			// hidden by the pattern.
			mFormAdjustEdge.Owner = this;
			mFormAdjustEdge.Show();
		}

		private void FormAdjustEdge_Closed(object sender, EventArgs e)
		{
			// The pattern form lives only as long as the FormAdjustEdge it opened.
			Close();
		}

        private void FormAdjustEdgePatterns_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The black start and end colours are placeholders, because the InterpolationColors
            // set below replace them.
            System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.Black, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

            System.Drawing.Drawing2D.ColorBlend ccb = new System.Drawing.Drawing2D.ColorBlend(3);
            // ccb, ccb1 and ccb2 all refer to the same ColorBlend object, so the colours and
            // positions end up on one blend. With positions 0, 0.5 and 1 the fill is light blue
            // (200,200,255) at the top and bottom and darker blue (128,128,255) in the middle.
            System.Drawing.Drawing2D.ColorBlend ccb2 = ccb;
            ccb2.Colors = new System.Drawing.Color[]{Color.FromArgb(200, 200, 255), Color.FromArgb(128, 128, 255), Color.FromArgb(200, 200, 255)};
            System.Drawing.Drawing2D.ColorBlend ccb1 = ccb;
            ccb1.Positions = new float[]{0.0f, 0.5f, 1.0f};
            lgb.InterpolationColors = ccb;

            // The gradient is drawn first, so every aid below is painted over it. Aids later in
            // this method are painted over earlier ones.
            e.Graphics.FillRectangle(lgb, ClientRectangle);

            lgb.Dispose();

            // Ruler Top and Bottom
            if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.HorizontalRulers) == EdgeAdjustmentAids.HorizontalRulers)
            {
                // Each horizontal ruler is a 40 px strip across the full width, at the top with
                // ticks pointing down and at the bottom with ticks pointing up.
                DrawRuler(e.Graphics, new Rectangle(0,0, ClientSize.Width, 40), RulerOrientation.Horizontal, TicksDirection.Down);
                DrawRuler(e.Graphics, new Rectangle(0,ClientRectangle.Bottom - 40, ClientSize.Width, 40), RulerOrientation.Horizontal, TicksDirection.Up);
            }

            // Ruler Left and Right
            if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.VerticalRulers) == EdgeAdjustmentAids.VerticalRulers)
            {
                // Vertical rulers are 40 px strips on the left and right edges. Where they overlap
                // the horizontal rulers in the corners, they are painted on top of them.
                DrawRuler(e.Graphics, new Rectangle(0,0, 40, ClientSize.Height), RulerOrientation.Vertical, TicksDirection.Right);
                DrawRuler(e.Graphics, new Rectangle(ClientRectangle.Right - 40,0, 40, ClientSize.Height), RulerOrientation.Vertical, TicksDirection.Left);
            }
            
            if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.OutputIdentifiers) == EdgeAdjustmentAids.OutputIdentifiers)
            {
                mDisplayOutputIdentifier.IdentifyOutputs(e.Graphics, IdentificationPosition.Center);
            }

            // Draw Lines for reference on horizontal edges
            if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges) == EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges)
            {
                // The number of lines drawn depends on the output grid in the adapter settings,
                // not on which outputs are highlighted.
                DrawLinesForHorizontalEdges(e.Graphics);
            }

            // Draw Lines for reference on vertical edges
            if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges) == EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges)
            {
                DrawLinesForVerticalEdges(e.Graphics);
            }
        }

        /// <summary>
        /// Invalidate schedules a repaint, so the new aid set appears on the next Paint and not
        /// straight away.
        /// </summary>
        public void SetEdgeAdjustmentAids(EdgeAdjustmentAids aids)
        {
            mEdgeAdjustmentAids = aids;
            Invalidate();
        }

        // Highlight Attached Output that is being used by the Edge Adjustments of the Main Form
        public void HightLightEdgeAdjustmentsAids(ArrayList attachedOutputs)
        {
            // Repaints so that any drawing based on the new list is updated.
            mAttachedOutputs = attachedOutputs;
            Invalidate();
        }

        // Draw lines for reference on horizontal edges
        private void DrawLinesForHorizontalEdges(Graphics g)
        {
            // The output grid comes from the first layout of the adapter's display setup. iWidth
            // is the number of columns and iHeight the number of rows, and AttachedOutputs is
            // indexed row by row as column + row * width.
            IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDeskDisplay.PowerDeskCompatibleAdapter);
            int width = settings.DisplaySetup.oLayouts[0].iWidth;
            int height = settings.DisplaySetup.oLayouts[0].iHeight;

            // The loop visits every pair of vertically adjacent outputs. For a 2x2 grid, i only
            // takes the value 0, and j = 0 and 1 join output 0 to output 2 and output 1 to output
            // 3.
            for (int i = 0; i < height - 1; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    Rectangle r = mPDeskDisplay.AttachedOutputs[j + (i * width)].Area;
                    Rectangle r2 = mPDeskDisplay.AttachedOutputs[j + ((i + 1) * width)].Area;

                    // A new 3 px dark blue pen is made and disposed for each line.
                    Pen p = new Pen(Color.FromArgb(0, 40, 144), 3);

                    // Each line runs from 80 px inside the left edge of the lower output, at its
                    // mid-height, up to 80 px inside the right edge of the upper output. The line
                    // therefore crosses the horizontal edge diagonally.
                    g.DrawLine(p, new Point(r2.Left + 80, r2.Top + r2.Height/2), new Point(r.Right - 80, r.Top + r.Height/2));

                    p.Dispose();
                }
            }
        }

        // Draw lines for reference on vertical edges
        private void DrawLinesForVerticalEdges(Graphics g)
        {
            IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDeskDisplay.PowerDeskCompatibleAdapter);
            int width = settings.DisplaySetup.oLayouts[0].iWidth;
            int height = settings.DisplaySetup.oLayouts[0].iHeight;

            // This is the mirror of the horizontal case: i walks the columns up to the last but
            // one and j walks the rows. Each output is paired with its right neighbour, so in a
            // 2x1 grid outputs 0 and 1 are joined.
            for (int i = 0; i < width - 1; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    Rectangle r = mPDeskDisplay.AttachedOutputs[i + (j * width)].Area;
                    Rectangle r2 = mPDeskDisplay.AttachedOutputs[i + 1 + (j * width)].Area;

                    Pen p = new Pen(Color.FromArgb(0, 40, 144), 3);

                    // Each line runs from 80 px below the top of the left output, at its
                    // horizontal centre, to 80 px above the bottom of the right output. The line
                    // crosses the vertical edge diagonally.
                    g.DrawLine(p, new Point(r.Left + r.Width/2, r.Top + 80), new Point(r2.Left + r2.Width/2, r2.Bottom - 80));

                    p.Dispose();
                }
            }
        }

        // Draw ruler on an precised area with the specification
        private void DrawRuler(Graphics g, Rectangle area, RulerOrientation rulerOrientation, TicksDirection ticksDirection)
		{
            // Tick positions start at 0 and are not offset by area.Left or area.Top, so they line
            // up with the area only because every caller passes an area that starts at 0 along the
            // ruler.
            if (rulerOrientation == RulerOrientation.Horizontal)
            {
                //Determine the length of the main ticks.
                int tickX;
                // With the 40 px strips used in Paint, tickLength is 20. A downward ruler at the
                // top puts its baseline at y = 10, its main ticks down to 30, its intermediate
                // ticks down to 20 and its fine ticks down to 15.
                int tickLength = (area.Height / 2);
                int tickXFine, tickXLoFine, tickXLoLoFine;
                if (ticksDirection == TicksDirection.Down)
                {
                    tickX = area.Top + (area.Height / 4);
                    tickXFine = tickX + tickLength;
                    tickXLoFine = tickX + (tickLength / 2);
                    tickXLoLoFine = tickX + (tickLength / 4);
                }
                else
                {
                    // An upward ruler measures from the bottom instead. For the bottom strip the
                    // baseline is 10 px above the form's bottom and the ticks reach up to 30 px
                    // above it.
                    tickX = area.Bottom - (area.Height / 4);
                    tickXFine = tickX - tickLength;
                    tickXLoFine = tickX - (tickLength / 2);
                    tickXLoLoFine = tickX - (tickLength / 4);
                }

                g.DrawLine(Pens.Black, area.Left, tickX, area.Right, tickX);

                using (Font font = new Font("Arial", 8))
                {
                    using (StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical))
                    {
                        // A main tick every 20 px, labelled with its pixel offset: 0, 20, 40, and
                        // so on.
                        for (int i = 0; i < area.Width; i += 20)
                        {
                            g.DrawLine(Pens.Black, i, tickX, i, tickXFine);			// Main Ticks
                            string unit = i.ToString();
                            // The label is measured with the same vertical StringFormat used to
                            // draw it, so size matches the rotated text. The 200 is the layout
                            // width passed to MeasureString.
                            SizeF size = g.MeasureString(unit, font, 200, format);
                            PointF point;
                            if (ticksDirection == TicksDirection.Down)
                            {
                                // The label is centred on its tick and placed 5 px past the tick's
                                // end. Below the tick it starts at tickXFine + 5. Above the tick
                                // it is moved up by its own height so that it ends 5 px before the
                                // tick.
                                point = new PointF(i - size.Width/2, tickXFine + 5);
                            }
                            else
                            {
                                point = new PointF(i - size.Width/2, tickXFine - size.Height - 5);
                            }
                            g.DrawString(unit, font, Brushes.Black, point, format);		// Unit string
                        }
                    }
                }

                // Intermediate ticks at 10, 30, 50 and so on fall midway between the labelled
                // ticks.
                for (int i = 10; i < area.Width; i += 20)
                {
                    g.DrawLine(Pens.Black, i, tickX, i, tickXLoFine);				// Intermediate ticks
                }

                // Fine ticks fall every 10 px starting at 5, so together with the other ticks
                // there is a mark every 5 px.
                for (int i = 5; i < area.Width; i += 10)						// Fine ticks
                {
                    g.DrawLine(Pens.Black, i, tickX, i, tickXLoLoFine);			
                }
            }
			else
			{
				//Determine the length of the main ticks.
				int tickY;
				// Same layout turned sideways: for a 40 px wide strip the baseline sits 10 px in
				// from the outer edge and the ticks reach 20, 10 and 5 px beyond it toward the
				// screen centre.
				int tickLength = (area.Width / 2);
                int tickYFine, tickYLoFine, tickYLoLoFine;
                if (ticksDirection == TicksDirection.Right)
                {
                    tickY = area.Left + (area.Width / 4);
                    tickYFine = tickY + tickLength;
                    tickYLoFine = tickY + (tickLength / 2);
                    tickYLoLoFine = tickY + (tickLength / 4);
                }
                else
                {
                    tickY = area.Right - (area.Width / 4);
                    tickYFine = tickY - tickLength;
                    tickYLoFine = tickY - (tickLength / 2);
                    tickYLoLoFine = tickY - (tickLength / 4);
                }

				g.DrawLine(Pens.Black, tickY, area.Top, tickY, area.Bottom);
				
				using (Font font = new Font("Arial", 8))
				{
					// A default StringFormat keeps the labels horizontal on the vertical rulers,
					// centred vertically on each tick.
					using (StringFormat format = new StringFormat())
					{
						for (int i = 0; i < area.Height; i += 20)
						{
							g.DrawLine(Pens.Black, tickY, i, tickYFine, i);
							string unit = i.ToString();
							SizeF size = g.MeasureString(unit, font, 200, format);
                            PointF point;
                            if (ticksDirection == TicksDirection.Right)
                            {
                                point = new PointF(tickYFine + 5, i - size.Height / 2);
                            }
                            else
                            {
                                // On the right-hand ruler the label is moved left by its measured
                                // width so that it ends 5 px before the tick.
                                point = new PointF(tickYFine - size.Width - 5, i - size.Height / 2);
                            }
							g.DrawString(unit, font, Brushes.Black, point, format);
						}
					}
				}

				for (int i = 10; i < area.Height; i += 20)
				{
					g.DrawLine(Pens.Black, tickY, i, tickYLoFine, i);
				}

				for (int i = 5; i < area.Height; i += 10)
				{
					g.DrawLine(Pens.Black, tickY, i, tickYLoLoFine, i);			
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdjustEdgePatterns));
            this.SuspendLayout();
            
            // 
            // FormAdjustEdgePatterns
            // 
            this.ClientSize = new System.Drawing.Size(1612, 864);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdjustEdgePatterns";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Adjust Edge Overlap";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormAdjustEdgePatterns_Paint);
            this.Load += new System.EventHandler(this.FormAdjustEdgePatterns_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
