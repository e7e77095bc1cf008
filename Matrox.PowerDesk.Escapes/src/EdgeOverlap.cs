/*
 * Three integers for an overlap, its maximum and granularity, all starting at zero.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class EdgeOverlap
	{
		public int iOverlap;

		public int iMaxOverlap;

		public int iGranularity;

		public EdgeOverlap()
		{
			iOverlap = 0;
			iMaxOverlap = 0;
			iGranularity = 0;
		}
	}
}
