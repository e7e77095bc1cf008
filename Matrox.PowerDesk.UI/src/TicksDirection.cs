/*
 * Four tick directions, Down, Up, Left and Right, numbered 0 to 3.
 */
namespace Matrox.PowerDesk.UI
{
	public enum TicksDirection
	{	
		Down	= 0,
		Up		= 1,
		Left	= 2,
		Right	= 3
	}
}
