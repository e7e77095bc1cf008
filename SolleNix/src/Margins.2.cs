/*
 * Holds four non-negative integer margins (left, top, right, bottom) with value equality and a
 * comma-separated text form. Every constructor and setter rejects a negative side with
 * ArgumentOutOfRangeException, so an instance never holds one. MarginsConverter parses the text
 * form back and lets the designer expand and serialize instances.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;


namespace SolleNix
{
	[Serializable]
	[TypeConverter(typeof(SolleNix.MarginsConverter))]
	public class Margins
	{
		#region Accessors
		/// <summary>
		/// Each setter throws before assigning, so a rejected value leaves the previous one in
		/// place.
		/// </summary>
		public int Left
		{
			get{return mLeft;}
			set
			{
				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException("Left", value,"Margin member must be 0 or positive");
				}
				mLeft = value;
			}
		}
		public int Top
		{
			get{return mTop;}
			set
			{
				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException("Top", value,"Margin member must be 0 or positive");
				}
				mTop = value;
			}
		}
		public int Right
		{
			get{return mRight;}
			set
			{
				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException("Right", value,"Margin member must be 0 or positive");
				}
				mRight = value;
			}
		}
		public int Bottom
		{
			get{return mBottom;}
			set
			{
				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException("Bottom", value,"Margin member must be 0 or positive");
				}
				mBottom = value;
			}
		}
		#endregion
		#region members
		private int mLeft;
		private int mTop;
		private int mRight;
		private int mBottom;
		#endregion
		#region Constructors
		public Margins()
		{
			mLeft = 0;
			mTop = 0;
			mRight = 0;
			mBottom = 0;
		}
		/// <summary>
		/// Arguments are checked in the order left, top, right, bottom, and only the first negative
		/// one is reported.
		/// </summary>
		public Margins(int left, int top, int right, int bottom)
		{
			if(left < 0 )
			{
				throw new System.ArgumentOutOfRangeException("left", left,"Margin member must be 0 or positive");
			}
			if( top < 0)
			{
				throw new System.ArgumentOutOfRangeException("top", top,"Margin member must be 0 or positive");
			}
			if(right < 0 )
			{
				throw new System.ArgumentOutOfRangeException("right", right,"Margin member must be 0 or positive");
			}
			if( bottom < 0 )
			{
				throw new System.ArgumentOutOfRangeException("bottom", bottom,"Margin member must be 0 or positive");
			}

			mLeft = left;
			mTop = top;
			mRight = right;
			mBottom = bottom;
		}
		#endregion
		#region overrides
		/// <summary>
		/// Compares the four fields; null or any object that is not a Margins gives false.
		/// </summary>
		public override bool Equals(object src)
		{
			Margins srcMargins;

			srcMargins = src as Margins;
			if(null != srcMargins)
			{
				return srcMargins.mLeft == mLeft
					&& srcMargins.mTop == mTop
					&& srcMargins.mRight == mRight
					&& srcMargins.mBottom == mBottom;
			}
			return false;
		}

		/// <summary>
		/// XORs the four fields, so equal instances hash alike, while different ones can collide:
		/// (1, 2, 3, 4) gives 1^2^3^4 = 4, the same as (4, 0, 0, 0).
		/// </summary>
		public override int GetHashCode() 
		{
			return mLeft.GetHashCode()
				^ mTop.GetHashCode()
				^ mRight.GetHashCode() 
				^ mBottom.GetHashCode();
		}

		/// <summary>
		/// Produces text such as "5, 0, 10, 2", the form that MarginsConverter.ConvertFrom parses
		/// back.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(Left);
			sb.Append(", ");
			sb.Append(Top);
			sb.Append(", ");
			sb.Append(Right);
			sb.Append(", ");
			sb.Append(Bottom);

			return sb.ToString();
		}
		#endregion
	}
}
