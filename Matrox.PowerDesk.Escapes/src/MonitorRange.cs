/*
 * Minimum and maximum horizontal and vertical frequencies plus a width and height, all zero at
 * construction; SetMonitorRange copies them into its driver buffer.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class MonitorRange
	{
		public int iMinHoriFreq;

		public int iMaxHoriFreq;

		public int iMinVertiFreq;

		public int iMaxVertiFreq;

		public int iWidth;

		public int iHeight;

		public MonitorRange()
		{
			iMinHoriFreq = 0;
			iMaxHoriFreq = 0;
			iMinVertiFreq = 0;
			iMaxVertiFreq = 0;
			iWidth = 0;
			iHeight = 0;
		}
	}
}
