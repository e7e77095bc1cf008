using System;
using System.Collections;


namespace Combinatorial
{
  /// <summary>
  /// Base class of the combinatorial enumerators. It holds the objects, the class size and the current
  /// indices; each derived class tells which indices come next, and every element returned by Current
  /// is an array holding the objects found at those indices.
  /// </summary>
  public abstract class CombinatorialBase : IEnumerator
  {
    #region Constructors
    /// <summary>
    /// Constructor, where is provided the array of objects.
    /// </summary>
    /// <param name="arrayObjects">An array of objects.</param>
    /// <param name="classSize">The class size, or -1 for the number of objects.</param>
    protected CombinatorialBase (Array arrayObjects, int classSize) : this(arrayObjects.GetEnumerator(), classSize)
    { // Constructor.
    } // CombinatorialBase (Array arrayObjects, int classSize)

    /// <summary>
    /// Constructor, where is provided the list of objects.
    /// </summary>
    /// <param name="listObjects">A list of objects.</param>
    /// <param name="classSize">The class size, or -1 for the number of objects.</param>
    protected CombinatorialBase (IList listObjects, int classSize) : this(listObjects.GetEnumerator(), classSize)
    { // Constructor.
    } // CombinatorialBase (IList listObjects, int classSize)

    /// <summary>
    /// Constructor, where is provided the enumerator of objects.
    /// </summary>
    /// <param name="enumeratorObjects">An enumerator of objects.</param>
    /// <param name="classSize">The class size, or -1 for the number of objects.</param>
    protected CombinatorialBase (IEnumerator enumeratorObjects, int classSize)
    { // Constructor.
      ArrayList lObjects = new ArrayList();
      while (enumeratorObjects.MoveNext())
      {
        lObjects.Add(enumeratorObjects.Current);
      }
      mObjects = lObjects.ToArray();
      mClass = (classSize < 0) ? mObjects.Length : classSize;
      mMaxIndex = mObjects.Length - 1;
      mArrayIndices = new int[mClass];
    } // CombinatorialBase (IEnumerator enumeratorObjects, int classSize)

    #endregion Constructors

    #region Functions used by the derived classes
    /// <summary>
    /// Whether the first indices were generated.
    /// </summary>
    protected bool Initialized
    {
      get { return mInitialized; }
    }

    /// <summary>
    /// The current indices themselves (not a copy).
    /// </summary>
    protected int[] GetArrayIndices ()
    {
      return mArrayIndices;
    }

    /// <summary>
    /// Set the indices to 0, 1, ..., class size - 1. An empty array is returned when the class size
    /// is larger than the number of objects.
    /// </summary>
    /// <param name="returnDuplicate">Whether a copy of the indices is returned instead of the indices themselves.</param>
    protected virtual int[] GetFirstIndices (bool returnDuplicate)
    {
      mInitialized = true;
      if (mClass > mObjects.Length)
      {
        return new int[0];
      }
      for (int i = 0; i < mClass; ++i)
      {
        mArrayIndices[i] = i;
      }
      if (returnDuplicate)
        return (int[])mArrayIndices.Clone();
      else return mArrayIndices;
    } // GetFirstIndices (bool returnDuplicate)

    /// <summary>
    /// Generate the next indices in order, or an empty array when there is none left.
    /// </summary>
    protected abstract int[] GetNextIndices (bool returnDuplicate);

    #endregion Functions used by the derived classes

    #region IEnumerator
    /// <summary>
    /// Move to the next element; false once all elements were returned.
    /// </summary>
    public bool MoveNext ()
    {
      int[] lIndices = GetNextIndices(false);
      if (lIndices.Length == 0)
      {
        mCurrent = null;
        return false;
      }
      mCurrent = new object[lIndices.Length];
      for (int i = 0; i < lIndices.Length; ++i)
      {
        mCurrent[i] = mObjects[lIndices[i]];
      }
      return true;
    } // MoveNext ()

    /// <summary>
    /// The objects of the current element, as an array.
    /// </summary>
    public object Current
    {
      get
      {
        if (mCurrent == null)
          throw new InvalidOperationException("The enumeration has not started or is finished.");
        return mCurrent.Clone();
      }
    }

    /// <summary>
    /// Start the enumeration again.
    /// </summary>
    public void Reset ()
    {
      mInitialized = false;
      mCurrent = null;
    }
    #endregion IEnumerator

    #region Members
    /// <summary>
    /// The class size: the number of objects in each element.
    /// </summary>
    protected int mClass;
    /// <summary>
    /// The largest index into the objects.
    /// </summary>
    protected int mMaxIndex;

    private object[] mObjects;
    private int[] mArrayIndices;
    private bool mInitialized;
    private object[] mCurrent;
    #endregion Members

  } // class CombinatorialBase
} // namespace Combinatorial
