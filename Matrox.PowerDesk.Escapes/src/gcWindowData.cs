/*
 * A window handle with a rectangle the constructor creates, so it starts non-null.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class gcWindowData
	{
		public nint hWindow;

		public gcRECT pRectWindow;

		public gcWindowData()
		{
			pRectWindow = new gcRECT();
		}
	}
}
