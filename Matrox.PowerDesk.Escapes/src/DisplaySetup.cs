/*
 * Holds four pre-created merge layouts, so no slot starts null, a layout count starting at 0, and
 * a reserved-outputs integer.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class DisplaySetup
	{
		public int iNumLayouts;

		public MergeLayout[] oLayouts;

		public int fOutputsReservedForFeatures;

		public DisplaySetup()
		{
			iNumLayouts = 0;
			int index = 0;
			MergeLayout[] layouts = new MergeLayout[4];
			oLayouts = layouts;
			// The length check guards the do-while, which runs its body once before testing.
			if (0 < layouts.GetLength(0))
			{
				do
				{
					oLayouts[index] = new MergeLayout();
					index++;
				}
				while (index < oLayouts.GetLength(0));
			}
			fOutputsReservedForFeatures = 0;
		}
	}
}
