/*
 * Edge adjustment aids as bit flags: each member is its own bit, so they combine, e.g.
 * VerticalRulers | HorizontalRulers = 6.
 */
using System;

namespace Matrox.PowerDesk.UI
{
	[Flags]
	public enum EdgeAdjustmentAids
	{
		None							=	0,
		OutputIdentifiers				= 	1,
		VerticalRulers					=	2,
		HorizontalRulers				=	4,
		DiagonalsLinesForVerticalEdges	=	8,
		DiagonalsLinesForHorizontalEdges=	16
	}
}
