/*
 * Holds four non-negative integer sides, left, top, right and bottom. Both the setters and the
 * four-argument constructor reject any negative value with ArgumentOutOfRangeException. Equality
 * compares all four values, the hash combines them, and ToString lists them comma-separated in
 * that order. MarginsConverter is attached as its type converter.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace SolleNix
{
    [Serializable()]
    [TypeConverter(typeof(MarginsConverter))]
    public class Margins
    {
        private int mLeft;
        private int mTop;
        private int mRight;
        private int mBottom;

        public int Left 
        {
            get 
            {
                return mLeft;
            }
            set
            {
                // Zero is allowed; the exception names the property and carries the rejected
                // value.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Left", value, "Margin member must be 0 or positive");
                }
                mLeft = value;
            }
        }

        public int Top 
        {
            get 
            {
                return mTop;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Top", value, "Margin member must be 0 or positive");
                }
                mTop = value;
            }
        }

        public int Right 
        {
            get 
            {
                return mRight;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Right", value, "Margin member must be 0 or positive");
                }
                mRight = value;
            }
        }

        public int Bottom 
        {
            get 
            {
                return mBottom;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Bottom", value, "Margin member must be 0 or positive");
                }
                mBottom = value;
            }
        }

        public Margins()
        {
            mLeft = 0;
            mTop = 0;
            mRight = 0;
            mBottom = 0;
        }

        public Margins(int left, int top, int right, int bottom)
        {
            // All four values are checked before any field is assigned; the exception names the
            // offending parameter in lower case, unlike the setters.
            if (left < 0)
                throw new ArgumentOutOfRangeException("left", left, "Margin member must be 0 or positive");

            if (top < 0)
                throw new ArgumentOutOfRangeException("top", top, "Margin member must be 0 or positive");

            if (right < 0)
                throw new ArgumentOutOfRangeException("right", right, "Margin member must be 0 or positive");

            if (bottom < 0)
                throw new ArgumentOutOfRangeException("bottom", bottom, "Margin member must be 0 or positive");

            mLeft = left;
            mTop = top;
            mRight = right;
            mBottom = bottom;
        }

        public override bool Equals(object src)
        {
            // as yields null both for null and for any other type, so both compare unequal; a
            // derived instance with the same four values compares equal.
            Margins target = src as Margins;
            if (target != null)
            {
                bool sameParameters = ((target.mLeft == mLeft) && (target.mTop == mTop) && (target.mRight == mRight) && (target.mBottom == mBottom));
                return sameParameters;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // XOR gives equal margins equal hashes, but since an int hashes to itself, swapped
            // sides collide: (1, 2, 0, 0) and (2, 1, 0, 0) both hash to 3.
            return mLeft.GetHashCode () ^  mTop.GetHashCode() ^  mRight.GetHashCode() ^  mBottom.GetHashCode();
        }


        public override string ToString()
        {
            // Produces, for example, "1, 2, 3, 4" for left 1, top 2, right 3 and bottom 4.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(this.Left);
            builder.Append(", ");
            builder.Append(this.Top);
            builder.Append(", ");
            builder.Append(this.Right);
            builder.Append(", ");
            builder.Append(this.Bottom);
            string builtString = builder.ToString();
            return builtString;
        }
    }
}
