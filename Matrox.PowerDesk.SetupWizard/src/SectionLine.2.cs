using System;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Contains a parsed version of section entries and exposes a friendlier interface for 
    /// accessing some of the information.
    /// </summary>
    public class SectionLine
    {
        #region members
        /// <summary>
        /// Two-character token, a backslash then a pipe, that marks a line continued on the next
        /// line.
        /// </summary>
        private static string        sMultiLineToken = "\\|";
        /// <summary>
        /// Two-character token, a backslash then an asterisk, that starts a comment; everything
        /// after it is the comment text.
        /// </summary>
        private static string        sCommentToken   = "\\*";
        private        bool          mContinuesOnNextLine;
        private        bool          mIsAssignment;
        /// <summary>
        /// Sentinel matching the -1 that String.IndexOf returns when nothing is found.
        /// </summary>
        private readonly int         mEndPos = -1;
        private        string        mEntry = "";
        private        string        mComment = "";
        private        string        mAssignmentName = "";
        private        string        mAssignmentValue = "";
        #endregion

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="rawLine">The unparsed section entry (as appears in the .ini file.</param>
        public SectionLine (string rawLine)
        {
            // An empty line keeps every field at its empty default, so Empty reports true and
            // IsAssignment false.
            if (rawLine.Length == 0) { return; }
            
            // See if there is a comment
            int commentPos = rawLine.IndexOf (sCommentToken);
            // Skips the two characters of the comment token, so "a=1 \*note" stores the comment as
            // "note".
            if (commentPos != mEndPos) { mComment = rawLine.Substring (commentPos + 2); }

            // Set mEntry = to the entry (if there is a comment, cut it out)
            mEntry = (commentPos != mEndPos) ? rawLine.Substring (0, commentPos) : rawLine;

            // Clean it up of white spaces
            mEntry = mEntry.Trim ();

            // If the line ends with a '|', it means the line continues, 
            // after the comment, of course!
            if (mEntry.EndsWith (sMultiLineToken))
            {
                // The continuation token is only looked for after the comment is cut off and the
                // entry trimmed, so "a=1 \| \*note" still continues.
                mContinuesOnNextLine = true;
                // Drops the token, then trims again so the space before it is not kept in the
                // entry.
                mEntry = mEntry.Substring (0, mEntry.Length - sMultiLineToken.Length);
                mEntry = mEntry.Trim();
            }
            
            //Extract assignment info if there is.
            InitAssignment ();
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="sectionLine">The source</param>
        public SectionLine (SectionLine sectionLine)
        {
            // Only the raw parts are copied; the assignment fields are rebuilt from the entry
            // below rather than copied.
            mEntry              = sectionLine.mEntry;
            mComment            = sectionLine.mComment;
            mContinuesOnNextLine= sectionLine.mContinuesOnNextLine;
            InitAssignment ();
        }

        //
        // The ordering is important: left is what we write to and right is what we copy from.
        //
        /// <summary>
        /// Join.
        /// </summary>
        /// <param name="sectionLine1">Destination.</param>
        /// <param name="sectionLine2">Source.</param>
        /// <returns>The destination.</returns>
        public static SectionLine operator + (SectionLine sectionLine1, SectionLine sectionLine2)
        {
            //Copy all the info we have right now.
            sectionLine1.mEntry               = sectionLine1.mEntry + sectionLine2.Entry;
            // The left operand is changed in place and returned, so "a + b" changes a; b's entry is
            // appended to a's, and a's comment is replaced by b's.
            sectionLine1.mComment             = sectionLine2.Comment;
            // The continuation flag follows the source, so the result continues only if the
            // right-hand line did.
            sectionLine1.mContinuesOnNextLine = sectionLine2.mContinuesOnNextLine;

            //Parse our new info
            sectionLine1.InitAssignment ();

            return sectionLine1;
        }

        /// <summary>
        /// Reports whether the section entry is empty.
        /// </summary>
        public bool Empty
        {
            // A line holding only a comment is not empty.
            get { return mEntry.Length == 0 && mComment.Length == 0; }
        }

        /// <summary>
        /// Reports whether the section entry continues on next line.
        /// </summary>
        public bool ContinuesOnNextLine
        {
            get { return mContinuesOnNextLine; }
        }

        /// <summary>
        /// The entry part of the section entry.  Does not include the comment.
        /// </summary>
        public string Entry
        {
            get { return mEntry; }
        }

        /// <summary>
        /// The comment part of the section entry.  Does not include the entry.
        /// </summary>
        public string Comment
        {
            get { return mComment; }
        }
        
        /// <summary>
        /// Reports whether it is an assignment.
        /// E.g. "NumberOfColors = 32" has an AssignmentName of
        /// "NumberOfColors" with AssignmentValue of "32".
        /// </summary>
        public bool IsAssignment
        {
            get { return mIsAssignment; }
        }

        /// <summary>
        /// The name used for assignment
        /// E.g. "NumberOfColors = 32" has an AssignmentName of
        /// "NumberOfColors" with AssignmentValue of "32".
        /// </summary>
        public string AssignmentName
        {
            get { return mAssignmentName; }
        }
  
        /// <summary>
        /// The value assignment.
        /// E.g. "NumberOfColors = 32" has an AssignmentName of
        /// "NumberOfColors" with AssignmentValue of "32".
        /// </summary>
        public string AssignmentValue
        {
            get { return mAssignmentValue; }
        }

        /// <summary>
        /// Clear all the entries and comments.
        /// </summary>
        public void Clear()
        {
            mEntry              = "";
            mComment            = "";
            mAssignmentName     = "";
            mAssignmentValue    = "";
            // Resets every field, unlike the parse path, which leaves assignment fields untouched
            // when no '=' is found.
            mContinuesOnNextLine= false;
            mIsAssignment       = false;
        }

        /// <summary>
        /// Initialize the assignment.
        /// </summary>
        private void InitAssignment ()
        {
            // Only the first '=' splits, so "a=b=c" gives name "a" and value "b=c".
            int eqPos    = mEntry.IndexOf ('=');
            // A '"' before the '=' means the '=' sits inside a quoted string, so the line is not
            // treated as an assignment.
            int quotePos = mEntry.IndexOf ('"');
            
            //if we found a '=' and we don't have a containing '"' or if there is one, then it must be after
            if (eqPos != mEndPos && (quotePos == mEndPos || quotePos > eqPos))
            {
                mIsAssignment    = true;
                // Name and value are not trimmed: "NumberOfColors = 32" yields "NumberOfColors "
                // and " 32".
                mAssignmentName  = mEntry.Substring (0, eqPos);
                mAssignmentValue = mEntry.Substring (eqPos + 1);
            }
        }
    }
}
