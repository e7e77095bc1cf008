/*
 * Plain integer width, height, pixel depth and refresh rate of one mode.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class DisplayMode
	{
		public int iDisplayWidth;

		public int iDisplayHeight;

		public int iPixelDepth;

		public int iRefreshRate;
	}
}
