using System;
using System.IO;
using System.Collections;

namespace Matrox.PowerDesk.SetupWizard {

    /// <summary>
    ///  Public class that contents the name of an ini section and a collection of
    ///  the lines contained by this section.
    /// </summary>
    public class Section
    {
        /// <summary>
        ///  Defines the type of the ini source.
        /// </summary>
        public enum IniSourceType
        {
            /// <summary>
            ///  Specifies that the ini source is the full path to the file on disk.
            /// </summary>
            IniPath = 1,

            /// <summary>
            ///  Specifies that the ini source is a string that contains the content of
            ///  the ini file.
            /// </summary>
            IniContent = 2
        }

        #region Variables
        private string mName;
        private string mIniSource;
        private string mIniRetrieved;
        private string mIniContent;
        private IniSourceType mSourceType;

        // Constants
        readonly int mEndPos = -1;
        /// <summary>
        /// Compared against the lower-cased entry, so the directive is recognised in any letter
        /// case, for example "#Include&lt;Extra&gt;".
        /// </summary>
        readonly string mIncludePrefix = "#include<";
        readonly string mIncludeSuffix = ">";

        // support for recursive include
        private ArrayList mSectionNameHistory = new ArrayList();

        // lines contained in this section
        private ArrayList mLines = new ArrayList();

        #endregion

        #region Properties
        /// <summary>
        ///  Returns the name of the ini section.
        /// </summary>
        public string Name
        {
            get 
            { 
                return mName; 
            }
        }

        /// <summary>
        ///  Returns a collection of SectionLine objects.
        /// </summary>
        public ArrayList SectionLines
        {
            get 
            { 
                return mLines; 
            }
        }
        #endregion

        /// <summary>
        ///  Creates a new Section object.
        /// </summary>
        /// <param name="sectionName">
        ///  The name of the section. You should not put [ ] on it.
        /// </param>
        /// <param name="setupIniFilePath">
        ///  The full path to the ini file you want to parse.
        /// </param>
        /// <returns>
        ///  A new Section object with the specified name and ini source.
        /// </returns>
        public static Section FromFile(string sectionName, string setupIniFilePath)
        {
            return new Section(sectionName, setupIniFilePath, IniSourceType.IniPath);
        }


        /// <summary>
        ///  Creates a new Section object.
        /// </summary>
        /// <param name="sectionName">
        ///  The name of the section. You should not put [ ] on it.
        /// </param>
        /// <param name="setupIniContent">
        ///  The content of the ini file. A #include<> is supported not only for the
        ///  secondary section specifed but also for all the section with the given 
        ///  ini content.
        /// </param>
        /// <returns>
        ///  A new Section object with the specified name and ini source.
        /// </returns>
        public static Section FromString(string sectionName, string setupIniContent)
        {
            return new Section(sectionName, setupIniContent, IniSourceType.IniContent);
        }
        
        
        #region private

        /// <summary>
        ///  Private constructor called by public static methods.
        /// </summary>
        private Section(string sectionName, string iniSource, IniSourceType sourceType)
        {
            mName = sectionName;
            mIniSource = iniSource;
            mIniContent = iniSource;
            mSourceType = sourceType;

            // Lower-cases the name, the source and the content. With a file source, Init reads the
            // file afterwards and lower-cases the content read from disk there.
            LowerCaseStrings();     // we need this to be able to find '#include'

            Init();
        }

        /// <summary>
        ///  Private constructor used by Include mechanism.
        /// </summary>
        private Section(string sectionName, string iniSource, IniSourceType sourceType, ArrayList sectionNameHistory)
        {
            mName = sectionName;
            mIniSource = iniSource;
            mIniContent = iniSource;
            mSourceType = sourceType;
            // The history list is shared with the including Section, not copied. Names added by
            // nested includes stay in it, so a section included twice from different places is
            // also rejected.
            mSectionNameHistory = sectionNameHistory;

            LowerCaseStrings();     // we need this to be able to find '#include'

            Init();
        }

        /// <summary>
        ///  Converts all strings in lower case. We always want to deal with lower cases.
        /// </summary>
        private void LowerCaseStrings()
        {
            mName = mName.ToLower();
            mIniSource = mIniSource.ToLower();
            mIniContent = mIniContent.ToLower();
        }

        /// <summary>
        ///  Retrieves the lines for this section.
        /// </summary>
        private void Init()
        {
            // Recorded before includes are processed, so a section that includes itself is
            // detected right away.
            mSectionNameHistory.Add(mName);

            // read the content
            if (mSourceType == IniSourceType.IniContent)
            {
                mIniContent = mIniSource;
            }
            else
            {
                ReadIniContent();
                mIniContent = mIniRetrieved.ToLower();
            }

            // extract the raw lines (including conditionals)
            ExtractLines();

            // process #include directive
            ProcessIncludeStatements();
        }

        /// <summary>
        ///  Reads the content of the ini file on the disk.
        /// </summary>
        private void ReadIniContent()
        {
            try
            {
                if (File.Exists(mIniSource))
                {
                    using (StreamReader sr = new StreamReader(mIniSource))
                    {
                        mIniRetrieved = sr.ReadToEnd();
                    }
                }
                else
                {
                    throw new SectionException(
                        "Unable to open the \"" + mIniSource + "\" INI file.");
                }
            }
            catch
            {
                throw new SectionException(
                    "Unable to get information on the \"" + mIniSource + "\" INI file.");
            }
        }

        /// <summary>
        ///  Retrieves the lines contained by the ini section.
        /// </summary>
        private void GetSectionContent(ArrayList rawLines)
        {
            rawLines.Clear();

            string newLine = "\r\n";    // ini file is saved in dos newlines "\r\n"

            string s = mIniContent;     // entire content

            // Searches for the name after a CRLF so it must start a line. Example: "[a]" is not
            // matched inside "x[a]". A name given without brackets gets them added here; included
            // names get them added in ProcessIncludeStatements.
            string header = mName.StartsWith("[") ? mName : "[" + mName + "]";
            int i = s.IndexOf("\r\n" + header);

            if (i != mEndPos)
            {
                i += newLine.Length;
            }
            else
            {
                // With no CRLF before it, the name is accepted only at offset 0, which is the
                // first line of the content. Any other position counts as not found.
                i = s.IndexOf(header);

                if (i != 0)
                {
                    // not found
                    i = mEndPos;
                }
            }

            if (i != mEndPos)
            {
                // section name found
                //
                int j = s.IndexOf(newLine, i);

                // A section header with no CRLF after it, meaning it is on the last line of the
                // content, yields no lines at all.
                if (j != mEndPos)
                {
                    j += newLine.Length;

                    // The next section starts at a CRLF followed by "[". The content stops just
                    // after that CRLF, so the section's last line keeps its terminator.
                    int k = s.IndexOf(newLine + "[", j - newLine.Length);      // find next section

                    string configurations;

                    if (k != mEndPos)
                    {
                        // careful, we want to add section name at the end!!!
                        k += newLine.Length;

                        // last Substring means there is no other section after
                        configurations = s.Substring(j, k - j);
                    }
                    else
                    {
                        configurations = s.Substring(j);
                    }

                    // now configurations is the content of section "mName" in mIniContent
                    // we want to gets all raw lines

                    int p = 0;
                    int q = mEndPos;

                    while (((q = configurations.IndexOf(newLine, p)) != mEndPos))
                    {
                        // raw line
                        string rawLine = configurations.Substring(p, q - p);

                        rawLines.Add(rawLine);

                        p = q + newLine.Length;     // new offset
                    }

                    if (p < configurations.Length)
                    {
                        // got the last line;

                        string rawLine = configurations.Substring(p);

                        rawLines.Add(rawLine);
                    }
                }
            }
        }

        /// <summary>
        ///  Extract each line of the section.
        /// </summary>
        private void ExtractLines()
        {
            ArrayList rawLines = new ArrayList();

            GetSectionContent(rawLines);

            ArrayList sectionLines = new ArrayList();

            // construct sectionLines from rawLines

            foreach(string s in rawLines)
            {
                // Blank lines are dropped before continuations are joined, so a blank line does
                // not end a backslash-continued line.
                if (s.Length > 0)
                {
                    sectionLines.Add(new SectionLine(s));
                }
            }

            // look for '\' newlines

            SectionLine sl = new SectionLine("");

            foreach(SectionLine l in sectionLines)
            {
                sl += l;

                if (!sl.ContinuesOnNextLine)
                {
                    // add the clone of this line
                    mLines.Add(new SectionLine(sl));

                    // new sectionLine for next lines
                    sl.Clear();
                }
            }

            // add the last line if necessary

            if (!sl.Empty)
            {
                mLines.Add(new SectionLine(sl));
            }
        }

        /// <summary>
        ///  Process #include directive.
        /// </summary>
        private void ProcessIncludeStatements()
        {
            // Changes are made to a clone because mLines cannot be modified while the foreach
            // enumerates it.
            ArrayList prevLines = (ArrayList)mLines.Clone();

            foreach(SectionLine line in mLines)
            {
                string entry = line.Entry;

                if (entry.StartsWith(mIncludePrefix) && entry.EndsWith(mIncludeSuffix))
                {
                    // Example: the entry "#include<common>" becomes the section name "[common]".
                    string includedSectionName = "[" + entry.Substring(mIncludePrefix.Length, 
                                                                       entry.Length - mIncludePrefix.Length - mIncludeSuffix.Length) + "]";

                    // check that we did not already include this section name (recussion)
                    foreach(string s in mSectionNameHistory)
                    {
                        if (s == includedSectionName)
                        {
                            // retrieving the history of recursive declaration
                            throw new RecursiveInclusionException(includedSectionName, 
                                                                  mSectionNameHistory);
                        }
                    }

                    // get the lines of the included section
                    Section section = new Section(includedSectionName, mIniSource, mSourceType, mSectionNameHistory);
                    
                    // must use a bridge to remove the 'include' line
                    int idx = prevLines.IndexOf(line);

                    // insert the included section at the 'include' position
                    for(int i=0; i<section.SectionLines.Count; i++)
                    {
                        prevLines.Insert(idx + i, section.SectionLines[i]);
                    }

                    // remove the 'include' line
                    prevLines.Remove(line);
                }
            }

            mLines = prevLines;
        }
        #endregion
    }
}
