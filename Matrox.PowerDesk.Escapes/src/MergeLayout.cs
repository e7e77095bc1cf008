/*
 * A layout size and a four-byte output sequence, all zeroed at construction.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class MergeLayout
	{
		public int iWidth;

		public int iHeight;

		public byte[] aiOutputSequence;

		public MergeLayout()
		{
			iWidth = 0;
			iHeight = 0;
			aiOutputSequence = new byte[4];
		}
	}
}
