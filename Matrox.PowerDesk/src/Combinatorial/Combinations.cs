using System;
using System.Collections;


namespace Combinatorial
{
  /// <summary>
  /// A class that will provide all M combinations of N objects. Combinations differs from permutations
  /// because the order of the returned elements doesn't matter. For example, {1, 2} and {2, 1} are two distinct 
  /// permutations of two objects but they represent the same combination. As a consequence, given 4 objects
  /// ({1, 2, 3, 4}), there are 12 permutations of 2 objects (the class size) but only 6 combinations of two objects.
  /// </summary>
  public class Combinations : CombinatorialBase
  {
    #region Constructors
    /// <summary>
    /// Constructor, where is provided the array of objects which will be used to generate the combinations.
    /// </summary>
    /// <param name="arrayObjects">An array of objects.</param>
    /// <param name="classSize">The provided class size.</param>
    public Combinations (Array arrayObjects, int classSize) : base(arrayObjects, classSize)
    { // Constructor.
    } // Combinations (Array arrayObjects)

    /// <summary>
    /// Constructor, where is provided the list of objects which will be used to generate the combinations.
    /// </summary>
    /// <param name="listObjects">A list of objects.</param>
    /// <param name="classSize">The provided class size.</param>
    public Combinations (IList listObjects, int classSize) : base(listObjects, classSize)
    { // Constructor.
    } // Combinations (IList listObjects)

    /// <summary>
    /// Constructor, where is provided the enumerator which will be used to generate the combinations.
    /// </summary>
    /// <param name="enumeratorObjects">A enumerator of objects.</param>
    /// <param name="classSize">The provided class size.</param>
    public Combinations (IEnumerator enumeratorObjects, int classSize) : base(enumeratorObjects, classSize)
    { // Constructor.
    } // Combinations (IEnumerator enumeratorObjects)

    #endregion Constructors

    #region Function that implements the next in base
    /// <summary>
    /// Generate the next combination in order.
    /// </summary>
    /// <remarks>
    /// The rightmost index that can still be incremented is incremented by one; the indices at its right
    /// are then set to consecutive values following it. When no index can be incremented, all combinations
    /// have been generated.
    /// </remarks>
    /// <param name="returnDuplicate">Whether a copy of the current indices is returned instead of the indices themselves.</param>
    /// <returns>The indices of the next combination, or an empty array when there is none left.</returns>
    protected override int[] GetNextIndices (bool returnDuplicate)
    {
      // The first call returns the starting combination. Every later call derives the next one
      // from the current indices.
      if (!base.Initialized)
      { // For first iteration (GetNext called for the first time).
        return base.GetFirstIndices(false);
      }

      // mClass is a sentinel meaning "no position can still be incremented".
      int lIdxBeginLoop = mClass;
      int[] lArrayCurrentIndices = base.GetArrayIndices();
      // Step B1, find beginning of incrementation for next combinations
      for (int i = lArrayCurrentIndices.Length - 1; i >= 0; --i)
			{
        // Position i may go up to mMaxIndex - (mClass - 1 - i) so that the positions to its right
        // still fit. With mMaxIndex 3 and mClass 2, position 0 may reach 2 and position 1 may
        // reach 3.
        if (lArrayCurrentIndices[i] < mMaxIndex - (mClass - 1 - i))
        {
          lIdxBeginLoop = i;
          break;
        }
			}

      if (lIdxBeginLoop == mClass) // No index can be incremented.
      {
				return new int[0];
      }
			
      lArrayCurrentIndices[lIdxBeginLoop] += 1;
      // Refilling the right-hand positions with consecutive values keeps the indices strictly
      // increasing. For 4 items taken 2 at a time, this yields 01, 02, 03, 12, 13, 23 and then an
      // empty array.
      for (int j = lIdxBeginLoop + 1; j < lArrayCurrentIndices.Length; ++j)
      {
        lArrayCurrentIndices[j] = lArrayCurrentIndices[j - 1] + 1;
      } // for j

      // Without the copy, the caller holds the array that the next call modifies in place.
      if (returnDuplicate) 
        return (int[])lArrayCurrentIndices.Clone(); // Return a copy so that the current indices are safe.
      else return lArrayCurrentIndices;

    } // GetNextIndices (bool returnDuplicate)

    #endregion Function that implements the next in base

  } // class Combinations
} // namespace Combinatorial
