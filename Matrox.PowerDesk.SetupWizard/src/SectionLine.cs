/*
 * Parses one INI line into an entry and an optional comment that follows the \* token. A trailing
 * \| token marks the line as continuing on the next, and entries that contain '=' are split into a
 * name and a value.
 */
using System;

namespace Matrox.PowerDesk.SetupWizard
{
	public class SectionLine 
	{
		public SectionLine(string rawLine)
		{
			// An empty line leaves every field at its empty default.
			if(rawLine.Length == 0)
				return;

			// Example: "Name = Value \* note" gives the comment " note" and, after trimming, the
			// entry "Name = Value".
			int commentPos = rawLine.IndexOf(sCommentToken);
			if (commentPos != mEndPos)
			{
				mComment = rawLine.Substring(commentPos+sCommentToken.Length);
				mEntry = rawLine.Substring(0, commentPos);
			}
			else
				mEntry = rawLine.Substring(0, rawLine.Length);

			mEntry = mEntry.Trim();

			if(mEntry.EndsWith(sMultiLineToken))
			{
				mContinuesOnNextLine = true;
				mEntry = mEntry.Substring(0, mEntry.Length-sMultiLineToken.Length);
				mEntry = mEntry.Trim();
			}

			InitAssignment();
		}

		public SectionLine(SectionLine sectionLine)
		{
			// The fields start empty, so the += calls copy the source line; assignment parsing is
			// then run again on the copied entry.
			mEntry += sectionLine.mEntry;
			mComment += sectionLine.mComment;

			mContinuesOnNextLine = sectionLine.mContinuesOnNextLine;
			InitAssignment();
		}

		/// <summary>
		/// Changes and returns the left operand rather than building a new line, so ExtractLines
		/// keeps reusing the same accumulator object.
		/// </summary>
		public static SectionLine operator +(SectionLine sectionLine1, SectionLine sectionLine2)
		{
			sectionLine1.mEntry += sectionLine2.Entry;
			sectionLine1.mComment = sectionLine2.Comment;

			sectionLine1.mContinuesOnNextLine = sectionLine2.mContinuesOnNextLine;
			sectionLine1.InitAssignment();
			return sectionLine1;
		}

		public bool Empty
		{
			get{return mEntry.Length == 0 && mComment.Length == 0;}
		}

		public bool ContinuesOnNextLine
		{
			get{return mContinuesOnNextLine;}
		}
		public string Entry
		{
			get{return mEntry;}
		}

		public string Comment
		{
			get{return mComment;}
		}

		public bool IsAssignment
		{
			get{return mIsAssignment;}
		}

		public string AssignmentName
		{
			get{return mAssignmentName;}
		}

		public string AssignmentValue
		{
			get{return mAssignmentValue;}
		}

		public void Clear()
		{
			mEntry = "";
			mComment = "";
			mAssignmentName = "";
			mAssignmentValue = "";
			mContinuesOnNextLine = false;
			mIsAssignment = false;
		}


		private void InitAssignment()
		{
			// An '=' counts only when no quote comes before it. In "Name = Value" the name is
			// "Name " and the value " Value", with spaces kept; in "\"a=b\"" nothing is split.
			int posOfEqual = mEntry.IndexOf('=');
			int posOfQuote = mEntry.IndexOf('"');
			mIsAssignment = false;
			mAssignmentName = "";
			mAssignmentValue = "";

			if(posOfEqual != mEndPos)
			{
				if(posOfQuote == mEndPos || posOfQuote > posOfEqual)
				{
					mIsAssignment = true;
					mAssignmentName = mEntry.Substring(0, posOfEqual);
					mAssignmentValue = mEntry.Substring(posOfEqual+1);
				}
			}

		}

		#region Variables

		private static string sMultiLineToken = "\\|";
		private static string sCommentToken = "\\*";
		readonly int mEndPos = -1;
		private bool mContinuesOnNextLine = false;
		private string mEntry = "";
		private string mComment = "";
		private bool mIsAssignment = false;
		private string mAssignmentName = "";
		private string mAssignmentValue = "";

		#endregion
	}
}
