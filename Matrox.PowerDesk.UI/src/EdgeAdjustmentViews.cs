/*
 * Defines the options for edge adjustment views: combinable aids to draw, ruler orientation, the
 * side that ticks point to, and where output identifiers are placed.
 */
using System;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Each value is a single bit, so values combine: OutputIdentifiers | HorizontalRulers is
    /// 0x0005, and None is the empty set.
    /// </summary>
    [Flags]
    public enum EdgeAdjustmentAids
    {
        None = 0,
        OutputIdentifiers = 0x0001,
        VerticalRulers = 0x0002,
        HorizontalRulers = 0x0004,
        DiagonalsLinesForVerticalEdges = 0x0008,
        DiagonalsLinesForHorizontalEdges = 0x0010,
    }

	#region RulerOrientation
	public enum RulerOrientation
	{
		Vertical	= 0,
		Horizontal	= 1
	}
	#endregion

	#region TicksDirection
	public enum TicksDirection 
	{
		Down	= 0,
		Up		= 1,
		Left	= 2,
		Right	= 3
	}
	#endregion

	#region IdentificationPosition
	public enum IdentificationPosition
	{
		UpperLeft	= 0,
		Center		= 1
	}

	#endregion
}
