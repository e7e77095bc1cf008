/*
 * Five public integers for default, current, minimum, maximum and step, all zero at construction.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class ProcAmpSettings
	{
		public int iDefault;

		public int iCurrent;

		public int iMin;

		public int iMax;

		public int iStep;

		public ProcAmpSettings()
		{
			iDefault = 0;
			iCurrent = 0;
			iMin = 0;
			iMax = 0;
			iStep = 0;
		}
	}
}
