/*
 * Four integer edges of a rectangle: left, top, right, bottom.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class gcRECT
	{
		public int left;

		public int top;

		public int right;

		public int bottom;
	}
}
