#region Using Directives

using System;

#endregion

namespace Combinatorial
{
	/// <summary>
	/// Summary description for Variations.
	/// </summary>
	public class Variations : CombinatorialBase	{

		/// <summary>
		/// Holds positions into mArrayIndicesCombination; it is walked through every lexicographic
		/// order before the next combination is taken.
		/// </summary>
		private int[] mArrayIndicesPermutation;

		private int[] mArrayIndicesCombination;

		/// <summary>
		/// True while the current combination still has permutations left; cleared once they run
		/// out so the next call moves to the next combination.
		/// </summary>
		private bool mPermutateNow = true;

		public Variations(Array arrayObjects, int classSize)
			: base (arrayObjects, classSize) {
			mArrayIndicesPermutation = new int[classSize];
			mArrayIndicesCombination = new int[classSize];
		}		

		public Variations(System.Collections.IList listObjects, int classSize)
			: base (listObjects, classSize) {
			mArrayIndicesPermutation = new int[classSize];
			mArrayIndicesCombination = new int[classSize];
		}		

		public Variations(System.Collections.IEnumerator enumeratorObjects, int classSize)
			: base (enumeratorObjects, classSize) {
			mArrayIndicesPermutation = new int[classSize];
			mArrayIndicesCombination = new int[classSize];
		}		

		private void FirstIndicesPermutation() {
			for(int i=0; i<mArrayIndicesPermutation.Length; i++) {
				mArrayIndicesPermutation[i] = i;
			}
		}

		/// <summary>
		/// Resets both index arrays to 0..K-1, so the first result is the first combination in its
		/// first order.
		/// </summary>
		protected override int[] GetFirstIndices(bool returnDuplicate) {		

			// initial the indices as 0, 1, 2, ..., K-1 such that
			// its lexicographical order is 0
			FirstIndicesPermutation();
			mPermutateNow = true;

			// initial the indices as 0, 1, 2, ..., K-1
			for(int i=0;i<mArrayIndicesCombination.Length;i++) {
				mArrayIndicesCombination[i] = i;
			}

			return base.GetFirstIndices(returnDuplicate);
		}

		/// <summary>
		/// Each call yields the next ordered selection, or an empty array at the end. For 3 items
		/// taken 2, the order is 01, 10, 02, 20, 12, 21.
		/// </summary>
		protected override int[] GetNextIndices(bool returnDuplicate) {
			if(!Initialized) {
				return GetFirstIndices(false);
			}

			if(mPermutateNow) {

				// This is the algorithm of permutation in lexicographical order
				int[] tempIndices = GetNextIndicesPermutation(returnDuplicate);

				if(tempIndices.Length != 0) {
					return tempIndices;
				}
				else {
					mPermutateNow = false;
				}
			}

			// This is the algorithm of combination, find the position which 
			// the number should be added one
			int increamentPosition = mClass;
			// The rightmost position that can still grow. Position i may reach at most
			// mMaxIndex-(mClass-1-i), leaving room for the larger values that follow it.
			for(int i=mArrayIndicesCombination.Length-1; i>=0; i--)
			{
				if(mArrayIndicesCombination[i] < mMaxIndex - (mClass-1-i))
				{
					increamentPosition = i;
					break;
				}
			}

			// reach the end, return empty indices
			if(increamentPosition == mClass) {
				return new int[0];
			}

			// the number of the increament position increase one, and all previous
			// numbers might change to make the condition : first number of combination's 
			// indice is less than second number of combination's indice less than
			// ... to be established
			mArrayIndicesCombination[increamentPosition]++;
			// Positions after the incremented one are refilled with consecutive values, which
			// keeps the combination strictly increasing.
			for(int i=increamentPosition+1; i<mArrayIndicesCombination.Length; i++) {
				mArrayIndicesCombination[i] = mArrayIndicesCombination[i-1] + 1;
			}
					
			// set the start of next permutation
			mPermutateNow = true;
			// The new combination is first returned in its identity order, so its permutations
			// start fresh on the next call.
			FirstIndicesPermutation();

			// retreive the next combination
			int[] tempArray = GetArrayIndices();
			Array.Copy(mArrayIndicesCombination, tempArray, mClass);
			
			if (returnDuplicate) {
				return (int[])tempArray.Clone();
			}
			else {
				return tempArray;
			}
		}

		/// <summary>
		/// Advances mArrayIndicesPermutation to the next lexicographic order and maps it through
		/// the current combination. Returns an empty array once the order is fully descending.
		/// </summary>
		protected int[] GetNextIndicesPermutation(bool returnDuplicate) {

			int tempArraySize = mArrayIndicesPermutation.Length-1;

			// scan for a position that this number is smaller than next number
			int tempPosition = mClass;
			// Finds the rightmost ascent. If there is none, tempPosition stays at mClass, which
			// marks that all orders are used.
			for(int i=tempArraySize-1; i>=0; i--) {							
				if (mArrayIndicesPermutation[i] < mArrayIndicesPermutation[i+1]) {
					tempPosition = i;
					break;
				}
			}	
						
			// scan for a position of which that the number is larger than mArrayIndicesPermutation[tempPosition]
			int tempPosition2 = tempArraySize;
			for(int i=tempPosition2; i>tempPosition; i--) {
				if (mArrayIndicesPermutation[i] > mArrayIndicesPermutation[tempPosition]) {                                                                
					tempPosition2 = i;
					break;
				}
			}

			// mPosition2 is last position then no more permutation
			if (tempPosition == mClass) {
				// This check must stay after the second scan. When no ascent is found, that scan
				// ran with tempPosition equal to mClass.
				return new int[0];
			}
			
			// swap mPosition1 and mPosition2
			int tempValue = mArrayIndicesPermutation[tempPosition];
			mArrayIndicesPermutation[tempPosition] = mArrayIndicesPermutation[tempPosition2];
			mArrayIndicesPermutation[tempPosition2] = tempValue;

			// then reverse the list after mPosition1 ( mPosition1 to length-1 )
			// reverse : 1,2,3,4 -> 4,3,2,1
			for(int i=tempPosition+1, j=tempArraySize; i<j; i++, j--) {
				tempValue = mArrayIndicesPermutation[i];
				mArrayIndicesPermutation[i] = mArrayIndicesPermutation[j];
				mArrayIndicesPermutation[j] = tempValue;
			}

			int[] tempArrayIndices = GetArrayIndices();
			for(int i=0; i<mClass; i++)
			{
				int tempIndex = mArrayIndicesPermutation[i];
				// The permutation holds slots of the combination, not item indices, so each slot
				// is translated here.
				tempArrayIndices[i] = mArrayIndicesCombination[tempIndex];
			}

			if (returnDuplicate) {
				return (int[])tempArrayIndices.Clone();
			}
			else {
				return tempArrayIndices;
			}
		}

	}
}
