/*
 * Output index and X and Y positions, all defaulting to zero.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class SetCursorPosInfo
	{
		public int ulOutputIndex;

		public int ulXPos;

		public int ulYPos;
	}
}
