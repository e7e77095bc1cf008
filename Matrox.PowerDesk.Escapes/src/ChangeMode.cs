/*
 * Pairs an output index with a display mode, both zeroed at construction.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class ChangeMode
	{
		public int ulOutputIndex;

		public DisplayMode poMode;

		public ChangeMode()
		{
			ulOutputIndex = 0;
			poMode = new DisplayMode();
		}
	}
}
