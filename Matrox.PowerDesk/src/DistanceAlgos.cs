/*
 * Computes squared Euclidean distances, with no square root, between a rectangle and a point or
 * between two rectangles. Only the gap along each axis counts, so the results are suited to
 * comparing which item is nearest.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk
{
	public class DistanceAlgos 
	{
		public static int RectToPointDistance(Rectangle rect, Point point)
		{
			int xInc = 0, yInc = 0;

			// A point inside the rectangle gives 0. A point on Right or Bottom falls outside
			// Contains but matches no branch below, so it also gives 0.
			if (rect.Contains(point))
			{
				return 0;
			}

			if (point.X < rect.Left)
			{
				xInc = (rect.Left - point.X) * (rect.Left - point.X);
			}
			else if (point.X > rect.Right)
			{
				xInc = (point.X - rect.Right) * (point.X - rect.Right);
			}

			if (point.Y < rect.Top)
			{
				yInc = (rect.Top - point.Y) * (rect.Top - point.Y);
			}
			else if (point.Y > rect.Bottom)
			{
				yInc = (point.Y - rect.Bottom) * (point.Y - rect.Bottom);
			}

			// For example, rect (0,0,100,50) and point (103,54) give 3²+4²=25.
			return xInc + yInc;
		}

		public static int RectToRectDistance(Rectangle rectA, Rectangle rectB)
		{
			int xInc = 0, yInc = 0;

			// Rectangles that overlap or touch on an axis add 0 for that axis. For example, A
			// (200,0,10,10) against B (0,0,100,100) gives (200-100)²=10000.
			if (rectA.Left > rectB.Right)
			{
				xInc = (rectA.Left - rectB.Right) * (rectA.Left - rectB.Right);
			}
			else if (rectA.Right < rectB.Left)
			{
			    xInc = (rectB.Left - rectA.Right) * (rectB.Left - rectA.Right);
			}

			if (rectA.Top > rectB.Bottom)
			{
				yInc = (rectA.Top - rectB.Bottom) * (rectA.Top - rectB.Bottom);
			}
			else if (rectA.Bottom < rectB.Top)
			{
				yInc = (rectB.Top - rectA.Bottom) * (rectB.Top - rectA.Bottom);
			}

			return xInc + yInc;
		}
	}
}
