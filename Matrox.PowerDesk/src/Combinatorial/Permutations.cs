/*
 * Steps a set of element indices through their permutations in lexicographic order, relying on the
 * base class for the starting indices, the current index array and the sentinel mClass. The first
 * call, made before Initialized is true, yields the base's first indices. Each later call
 * rearranges the current indices into the next ordering and yields an empty array once no larger
 * ordering exists. The array and list constructors pass their element count to the base, and the
 * enumerator constructor passes -1 in its place.
 */
using System;
using System.Collections;


namespace Combinatorial
{
    public class Permutations : CombinatorialBase
    {
        public Permutations(Array arrayObjects) : base(arrayObjects, arrayObjects.Length)
        {
        }

        public Permutations(IList listObjects) : base(listObjects, listObjects.Count)
        {
        }

        public Permutations(IEnumerator enumeratorObjects) : base(enumeratorObjects, -1)
        {
        }

        protected override int[] GetNextIndices(bool returnDuplicate)
        {
            if (!Initialized)
            {
                return this.GetFirstIndices(false);
            }

            int[] currentIndices = this.GetArrayIndices();
            int end = currentIndices.Length - 1;
            int k = this.mClass;

            // Scans from the right for the last position k where an index is smaller than its
            // right neighbour; if every pair is descending, k keeps the value of mClass.
            for (int i = (end - 1); i >= 0; i--)
            {
                if (currentIndices[i] < currentIndices[i + 1])
                {
                    k = i;
                    break;
                }
            }

            int j = end;

            // Finds the rightmost index after k that is larger than the one at k, which is the
            // smallest larger value because the tail past k is descending.
            for (int i = j; i > k; i--)
            {
                if (currentIndices[i] > currentIndices[k])
                {
                    j = i;
                    break;
                }
            }

            // No ascending pair was found, so the current ordering is the last one and an empty
            // array marks the end.
            if (k == mClass)
            {
                return new int[] { };
            }

            // Swap k and j
            int temp = currentIndices[k];
            currentIndices[k] = currentIndices[j];
            currentIndices[j] = temp;

            // Reversing the tail after k turns it from descending to ascending; e.g. [0,2,1] has
            // k=0 and j=2, the swap gives [1,2,0] and the reversal gives [1,0,2].
            for (int i = (k + 1), q = end; i < q; i++, q--)
            {
                temp = currentIndices[i];
                currentIndices[i] = currentIndices[q];
                currentIndices[q] = temp;
            }

            // A clone gives the caller an array separate from the one that was just rearranged.
            if (returnDuplicate)
            {
                return (int[])currentIndices.Clone();
            }

            return currentIndices;
        }
    }
}
