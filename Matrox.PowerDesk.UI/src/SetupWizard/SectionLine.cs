/*
 * Parses one line of a section-style text file into an entry and a trailing comment, flags a
 * trailing continuation token, and splits the entry at its first '=' into a name and a value.
 * Continued lines are joined by the copy constructor or operator+, which append text and reparse
 * the assignment.
 */
using System;

using Microsoft.Win32;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	public class SectionLine
	{
		#region Constructor(s)
		public SectionLine(string rawLine)
		{
			// An empty string keeps every field at its "" or false default; a null line throws
			// here.
			if (rawLine.Length == 0) return;

			int commandIndex = rawLine.IndexOf(sCommentToken);
			if (commandIndex != mEndPos)
			{
				// The comment token is two characters long, so the comment starts two past it. For
				// example, "A=1 \* note" gives comment " note" and entry "A=1 " before trimming.
				mComment = rawLine.Substring(commandIndex+2);
				mEntry = rawLine.Substring(0, commandIndex);
			}
			else 
			{
				mEntry = rawLine;
			}

			mEntry = mEntry.Trim();

			if (mEntry.EndsWith(sMultiLineToken))
			{
				mContinuesOnNextLine = true;
				// Drops the continuation token and trims again, so "Key = a \|" becomes "Key = a"
				// and ContinuesOnNextLine is true.
				mEntry = mEntry.Substring(0, mEntry.Length-sMultiLineToken.Length);
				mEntry = mEntry.Trim();
			}

			InitAssignment();
		}

		public SectionLine(SectionLine sectionLine)
		{
			// Appending to the empty defaults copies the other line's entry and comment.
			mEntry += sectionLine.mEntry;
			mComment += sectionLine.mComment;
			mContinuesOnNextLine = sectionLine.mContinuesOnNextLine;

			InitAssignment();
		}
		#endregion

		#region Operator(s)
		/// <summary>
		/// Modifies and returns the left operand, appending the right operand's entry and comment
		/// to its own and taking the right operand's continuation flag.
		/// </summary>
		public static SectionLine operator+(SectionLine sectionLine1, SectionLine sectionLine2)
		{
			sectionLine1.mEntry += sectionLine2.Entry;
			sectionLine1.mComment += sectionLine2.Comment;
			sectionLine1.mContinuesOnNextLine = sectionLine2.mContinuesOnNextLine;

			// Reparses the joined entry, which has no separator, so "A=1," plus "2" yields value
			// "1,2".
			sectionLine1.InitAssignment();

			return sectionLine1;
		}
		#endregion

		#region Properties
		public bool Empty
		{
			get { return (mEntry.Length == 0 && mComment.Length == 0); }
		}

		public bool ContinuesOnNextLine
		{
			get { return mContinuesOnNextLine; }
		}

		public string Entry
		{
			get { return mEntry; }
		}

		public string Comment
		{
			get { return mComment; }
		}

		public bool IsAssignment
		{
			get { return mIsAssignment; }
		}

		public string AssignmentName
		{
			get { return mAssignmentName; }
		}

		public string AssignmentValue
		{
			get { return mAssignmentValue; }
		}
		#endregion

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
			int assignmentIndex = mEntry.IndexOf('=');
			int stringTokenIndex = mEntry.IndexOf('"');
			// A line counts as an assignment only if '=' exists and any double quote comes after
			// it. "Name = 5" gives name "Name " and value " 5", both untrimmed. An entry like
			// "x"=1, whose quote precedes '=', is not an assignment.
			if (assignmentIndex != mEndPos && (stringTokenIndex == mEndPos || stringTokenIndex > assignmentIndex))
			{
				mIsAssignment = true;
				mAssignmentName = mEntry.Substring(0, assignmentIndex);
				mAssignmentValue = mEntry.Substring(assignmentIndex + 1);
			}
		}

		/// <summary>
		/// The value IndexOf returns when nothing is found.
		/// </summary>
		readonly private int mEndPos = -1;

		static private string sMultiLineToken = "\\|";
		static private string sCommentToken = "\\*";

		private string mEntry = "";
		private string mComment = "";

		private string mAssignmentName = "";
		private string mAssignmentValue = "";

		private bool mContinuesOnNextLine = false;
		private bool mIsAssignment = false;
	}
}
