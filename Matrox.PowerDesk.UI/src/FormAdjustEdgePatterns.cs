/*
 * Fills the whole display area with a full-screen alignment pattern and keeps it up while the edge
 * adjustment dialog is open. Loading the form sizes it to the display and waits for the first idle
 * moment to open that dialog as an owned window. When the dialog closes, this form closes too.
 * Painting always draws a vertical gradient and then adds rulers, output labels and diagonal seam
 * lines, each only when its flag is set in mEdgeAdjustmentAids. The dialog changes those flags
 * through SetEdgeAdjustmentAids, which triggers a repaint.
 */
namespace Matrox.PowerDesk.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Matrox.PowerDesk.Devices;

	public class FormAdjustEdgePatterns : System.Windows.Forms.Form
	{
		/// <summary>
		/// Display whose area sizes the form and whose attached outputs give the screen rectangles
		/// used for the seam lines.
		/// </summary>
		private IPowerDeskCompatibleDisplay				mPDeskDisplay		= null;
		private FormAdjustEdge							mFormAdjustEdge		= null;
		private DisplayOutputsIdentifier					mDisplayOutputIdentifier = null;
		/// <summary>
		/// Bit flags chosen by the dialog. Each set flag adds one layer to the paint pass, and None
		/// draws only the background.
		/// </summary>
		private EdgeAdjustmentAids							mEdgeAdjustmentAids	= EdgeAdjustmentAids.None;
        private System.Collections.ArrayList               mAttachedOutputs    = new System.Collections.ArrayList();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAdjustEdgePatterns(IPowerDeskCompatibleDisplay pDeskDisplay)
		{
			mPDeskDisplay = pDeskDisplay;
			// Double buffering with all painting in WM_PAINT and user painting keeps the large
			// full-screen repaint from flickering when the aids are toggled.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			// Built once from the same display so that Paint can label the outputs without
			// creating it again on each repaint.
			mDisplayOutputIdentifier = new DisplayOutputsIdentifier(mPDeskDisplay);

			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAdjustEdgePatterns));
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(2304, 864);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAdjustEdgePatterns";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Adjust Edge Overlap";
			this.Load += new System.EventHandler(this.FormAdjustEdgePatterns_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormAdjustEdgePatterns_Paint);

		}

		private void FormAdjustEdgePatterns_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer's fixed client size, so the pattern covers exactly the display
			// area wherever it sits on the desktop.
			this.Size      = mPDeskDisplay.Area.Size;
			this.Location  = mPDeskDisplay.Area.Location;
			
			// Opening the dialog is put off until the message loop goes idle, so the pattern form
			// is shown before the dialog that is owned by it.
			Application.Idle += new System.EventHandler(AppIdleHandler);
		}

		private void AppIdleHandler(object sender, System.EventArgs args)
		{
			// Unsubscribing first makes the handler run once, so later idle events open no further
			// dialogs.
			Application.Idle -= new System.EventHandler(AppIdleHandler);

			mFormAdjustEdge = new FormAdjustEdge(mPDeskDisplay, this);
			mFormAdjustEdge.Closed += new System.EventHandler(this.FormAdjustEdge_Closed);
			// Making this form the owner keeps the dialog above the full-screen pattern.
			mFormAdjustEdge.Owner   = this;
			mFormAdjustEdge.Show();  
		}

		private void FormAdjustEdge_Closed(object sender, System.EventArgs e)
		{
			// Closing the dialog is the only path shown that closes the pattern form.
			Close();
		}

		private void FormAdjustEdgePatterns_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draw background
			LinearGradientBrush backgroundBrush = new LinearGradientBrush(this.ClientRectangle, Color.Black, Color.Black, LinearGradientMode.Vertical);
			// The brush's two black colours are only placeholders, because InterpolationColors
			// replaces them. The result is light blue at the top and bottom edges and darker blue
			// at the middle.
			ColorBlend blend = new ColorBlend(3);
			blend.Colors    = new Color[3] {Color.FromArgb(200, 200, 255),
											Color.FromArgb(128, 128, 255),
											Color.FromArgb(200, 200, 255)};
			blend.Positions = new float[3] {0f, 0.5f, 1f};
			backgroundBrush.InterpolationColors = blend;
			e.Graphics.FillRectangle(backgroundBrush, this.ClientRectangle);
			backgroundBrush.Dispose();

			// Draw rulers
			if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.HorizontalRulers) == EdgeAdjustmentAids.HorizontalRulers)
			{
				// Each ruler sits in a 40-pixel band along a window edge, with its ticks pointing
				// into the window: the top band points down and the bottom band points up.
				DrawRuler(e.Graphics, new Rectangle(0, 0, this.ClientSize.Width, 40), RulerOrientation.Horizontal, TicksDirection.Down);
				DrawRuler(e.Graphics, new Rectangle(0, this.ClientRectangle.Bottom - 40, this.ClientSize.Width, 40), RulerOrientation.Horizontal, TicksDirection.Up);
			}
			if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.VerticalRulers) == EdgeAdjustmentAids.VerticalRulers)
			{
				DrawRuler(e.Graphics, new Rectangle(0, 0, 40, this.ClientSize.Height), RulerOrientation.Vertical, TicksDirection.Right);
				DrawRuler(e.Graphics, new Rectangle(this.ClientRectangle.Right - 40, 0, 40, this.ClientSize.Height), RulerOrientation.Vertical, TicksDirection.Left);
			}
			// Draw output identifiers
			if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.OutputIdentifiers) == EdgeAdjustmentAids.OutputIdentifiers)
			{
				// The labels are drawn after the rulers, so where they overlap the labels appear
				// on top.
				mDisplayOutputIdentifier.IdentifyOutputs(e.Graphics, IdentificationPosition.Center);
			}
			// Draw lines for horizontal edges
			if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges) == EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges)
			{
				DrawLinesForHorizontalEdges(e.Graphics);
			}
			// Draw lines for vertical edges
			if ((mEdgeAdjustmentAids & EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges) == EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges)
			{
				DrawLinesForVerticalEdges(e.Graphics);
			}
		}

		public void SetEdgeAdjustmentAids(EdgeAdjustmentAids aids)
		{
			mEdgeAdjustmentAids = aids;
			// Invalidate only requests a repaint, so calling this several times quickly still
			// gives one Paint that uses the latest flags.
			this.Invalidate();
		}

        public void HightLightEdgeAdjustmentsAids(System.Collections.ArrayList attachedOutputs)
		{
            // Stores the caller's list itself, not a copy, and requests a repaint.
            mAttachedOutputs = attachedOutputs;
			this.Invalidate();
		}

		private void DrawLinesForHorizontalEdges(System.Drawing.Graphics g)
		{
			IPowerDeskCompatibleAdapterSettings adapterSettings  = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDeskDisplay.PowerDeskCompatibleAdapter);
			// Only the first layout's grid size is used. AttachedOutputs is read in row-major
			// order (index x + y * gridWidth), so it must hold at least gridWidth * gridHeight
			// entries.
			int gridWidth  = adapterSettings.DisplaySetup.oLayouts[0].iWidth;
			int gridHeight = adapterSettings.DisplaySetup.oLayouts[0].iHeight;
			// The loop runs over every pair of vertically adjacent screens. With a 3x2 grid it
			// joins 0 with 3, 1 with 4 and 2 with 5.
			for (int y = 0; y < (gridHeight - 1); y ++)
			{
				for (int x = 0; x < gridWidth; x ++)
				{
					System.Drawing.Rectangle startRect = mPDeskDisplay.AttachedOutputs[x + y * gridWidth].Area;
					System.Drawing.Rectangle endRect   = mPDeskDisplay.AttachedOutputs[x + (y + 1) * gridWidth].Area;
					Pen pen = new Pen(Color.FromArgb(0, 40, 144), 3);
					// The line runs from 80 px inside the left edge of the lower screen at
					// mid-height to 80 px inside the right edge of the upper screen. It crosses
					// the horizontal seam at a slant, so any overlap shows as a break in the line.
					g.DrawLine(pen, new Point(endRect.Left + 80, endRect.Top + endRect.Height / 2), new Point(startRect.Right - 80, startRect.Top + startRect.Height / 2));
					pen.Dispose();
				}
			}
		}

		private void DrawLinesForVerticalEdges(System.Drawing.Graphics g)
		{
			IPowerDeskCompatibleAdapterSettings adapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDeskDisplay.PowerDeskCompatibleAdapter);
			int gridWidth  = adapterSettings.DisplaySetup.oLayouts[0].iWidth;
			int gridHeight = adapterSettings.DisplaySetup.oLayouts[0].iHeight;
			// The loop runs over every pair of horizontally adjacent screens. In a 3x2 grid, x = 0
			// and y = 1 joins index 3 with index 4.
			for (int x = 0; x < (gridWidth - 1); x ++)
			{
				for (int y = 0; y < gridHeight; y ++)
				{
					System.Drawing.Rectangle startRect = mPDeskDisplay.AttachedOutputs[x + y * gridWidth].Area;
					System.Drawing.Rectangle endRect   = this.mPDeskDisplay.AttachedOutputs[(x + 1) + y * gridWidth].Area;
					Pen pen = new Pen(Color.FromArgb(0, 40, 144), 3);
					// The line runs from the centre of the left screen, 80 px below its top, to
					// the centre of the right screen, 80 px above its bottom, so it crosses the
					// vertical seam at a slant.
					g.DrawLine(pen, new Point(startRect.Left + startRect.Width / 2, startRect.Top + 80), new Point(endRect.Left + endRect.Width / 2, endRect.Bottom - 80));
					pen.Dispose();
				}
			}
		}
		
		private void DrawRuler(Graphics g, Rectangle area, RulerOrientation rulerOrientation, TicksDirection ticksDirection)
		{
			if (rulerOrientation == RulerOrientation.Horizontal)
			{
				int rulerTop;
				// Big ticks span half the band. For the 40-pixel band, bigTickHeight is 20.
				int bigTickHeight        = area.Height * 1 / 2;
				int rulerMarksYmin;
				int bigTicksYmax;
				int middleTicksYmax;
				int smallTicksYmax;

				if (ticksDirection == TicksDirection.Down)
				{
					// The baseline sits a quarter of the band in from the tick side. With Down and
					// a band at top 0: baseline 10, big ticks end at 30, middle ticks at 20 and
					// small ticks at 15.
					rulerTop         = area.Top + area.Height * 1 / 4;
					rulerMarksYmin   = rulerTop;
					bigTicksYmax     = rulerTop + bigTickHeight;
					middleTicksYmax  = rulerTop + bigTickHeight * 1 / 2;
					smallTicksYmax   = rulerTop + bigTickHeight * 1 / 4;
				}
				else
				{
					// With Up and a band bottom of 864, the baseline is 854 and big ticks rise to
					// 834.
					rulerTop        = area.Bottom - area.Height * 1 / 4;
					rulerMarksYmin  = rulerTop;
					bigTicksYmax    = rulerTop - bigTickHeight;
					middleTicksYmax = rulerTop - bigTickHeight * 1 / 2;
					smallTicksYmax  = rulerTop - bigTickHeight * 1 / 4;
				}

				g.DrawLine(Pens.Black, area.Left, rulerTop, area.Right, rulerTop);
				using (Font rulerFont = new Font("Arial", 8))
				using (StringFormat rulerStringFormat = new StringFormat(StringFormatFlags.DirectionVertical))
				{
					// Tick coordinates count from zero, not from area.Left, so the labels read as
					// client pixels. Both callers pass bands that start at x = 0.
					for (int i = 0 ; i < area.Width ; i += 20)
					{
						g.DrawLine(Pens.Black, i, rulerMarksYmin, i, bigTicksYmax);
						string strTick = i.ToString();
						// The 200-pixel layout width only bounds the measurement. The result is
						// used to centre the vertical text on its tick.
						SizeF tickSize = g.MeasureString(strTick, rulerFont, 200, rulerStringFormat);
						PointF pointToDrawAt;
						if (ticksDirection == TicksDirection.Down)
						{
							pointToDrawAt = new PointF(i - tickSize.Width / 2, bigTicksYmax + 5);
						}
						else
						{
							// For upward ticks, the label is placed its own height plus 5 px above
							// the tick's end, so the text does not run into the tick.
							pointToDrawAt = new PointF(i - tickSize.Width / 2, bigTicksYmax - tickSize.Height - 5);
						}
						g.DrawString(strTick, rulerFont, Brushes.Black, pointToDrawAt, rulerStringFormat);
					}
				}
				// Middle ticks fall at 10, 30, 50 and so on, halfway between the labelled 20-pixel
				// ticks.
				for (int i = 10 ; i < area.Width ; i += 20)
				{
					g.DrawLine(Pens.Black, i, rulerMarksYmin, i, middleTicksYmax);
				}
				// Small ticks fall at 5, 15, 25 and so on, which never coincide with the middle or
				// big ticks.
				for (int i = 5 ; i < area.Width ; i += 10)
				{
					g.DrawLine(Pens.Black, i, rulerMarksYmin, i, smallTicksYmax);
				}
			}
			else
			{
				int rulerLeft;
				int bigTickWidth = area.Width * 1 / 2;
				int bigTicksXmax;
				int middleTicksXmax;
				int smallTicksXmax;
				if (ticksDirection == TicksDirection.Right)
				{
					// Mirrors the horizontal case. In a 40-pixel band at x = 0, the baseline is at
					// 10 and big ticks end at 30.
					rulerLeft      = area.Left + area.Width * 1 / 4;
					bigTicksXmax   = rulerLeft + bigTickWidth;
					middleTicksXmax = rulerLeft + bigTickWidth * 1 / 2;
					smallTicksXmax  = rulerLeft + bigTickWidth * 1 / 4;
				}
				else
				{
					rulerLeft      = area.Right - area.Width * 1 / 4;
					bigTicksXmax   = rulerLeft - bigTickWidth;
					middleTicksXmax = rulerLeft - bigTickWidth * 1 / 2;
					smallTicksXmax  = rulerLeft - bigTickWidth * 1 / 4;
				}
				g.DrawLine(Pens.Black, rulerLeft, area.Top, rulerLeft, area.Bottom);
				using (Font rulerFont = new Font("Arial", 8))
				using (StringFormat rulerStringFormat = new StringFormat())
				{
					for (int i = 0 ; i < area.Height ; i += 20)
					{
						g.DrawLine(Pens.Black, rulerLeft, i, bigTicksXmax, i);
						string strTick = i.ToString();
						SizeF tickSize = g.MeasureString(strTick, rulerFont, 200, rulerStringFormat);
						PointF pointToDrawAt;
						if (ticksDirection == TicksDirection.Right)
						{
							pointToDrawAt = new PointF(bigTicksXmax + 5, i - tickSize.Height / 2);
						}
						else
						{
							// For leftward ticks the label is right-aligned: its measured width
							// plus 5 px is subtracted from the tick's end.
							pointToDrawAt = new PointF(bigTicksXmax - tickSize.Width - 5, i - tickSize.Height / 2);
						}
						g.DrawString(strTick, rulerFont, Brushes.Black, pointToDrawAt, rulerStringFormat);
					}
				}
				for (int i = 10 ; i < area.Height ; i += 20)
				{
					g.DrawLine(Pens.Black, rulerLeft, i, middleTicksXmax, i);
				}
				// The vertical bands start at y = 0, so these tick rows line up with the ones
				// drawn in the loops above.
				for (int i = 5 ; i < area.Height ; i += 10)
				{
					g.DrawLine(Pens.Black, rulerLeft, i, smallTicksXmax, i);
				}
			}
		}
	}
}
