/*
 * Bundles a mode change, a cursor position and an output index, creating both objects so neither
 * starts null.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class TaskInfo
	{
		public ChangeMode poChange;

		public SetCursorPosInfo poCursorPos;

		public int ulOutputIndex;

		public TaskInfo()
		{
			poChange = new ChangeMode();
			poCursorPos = new SetCursorPosInfo();
			ulOutputIndex = 0;
		}
	}
}
