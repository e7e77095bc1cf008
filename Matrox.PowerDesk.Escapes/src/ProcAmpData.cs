/*
 * Fixed default, minimum, maximum and increment around a current value that callers may change;
 * the constructor sets all five.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class ProcAmpData
	{
		private int mCurrent;

		private int mDefault;

		private int mMinimum;

		private int mMaximum;

		private int mIncrement;

		public int Current
		{
			get
			{
				return mCurrent;
			}
			// No check against Minimum, Maximum or Increment is made, so any int is kept.
			set
			{
				mCurrent = value;
			}
		}

		public int Default => mDefault;

		public int Minimum => mMinimum;

		public int Maximum => mMaximum;

		public int Increment => mIncrement;

		public ProcAmpData(int iCurrent, int iDefault, int iMinimum, int iMaximum, int iIncrement)
		{
			mCurrent = iCurrent;
			mDefault = iDefault;
			mMinimum = iMinimum;
			mMaximum = iMaximum;
			mIncrement = iIncrement;
		}
	}
}
