using System;
using System.Collections;
using System.IO;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Encapsulates a specific section of an INI file which follows the MIL INI format.
	/// </summary>
	public class Section
	{
		// Creates a new Section instance based on a specific section in a file.
		public static Section FromFile(string sectionName, string setupIniFilePath) 
		{
			// The file path is kept as the source so that included sections are read again from
			// the same file.
			return new Section(sectionName, setupIniFilePath, IniSourceType.IniPath);
		}

		// Creates a new Section instance based on a section in a string.
		public static Section FromString(string sectionName, string setupIniContent) 
		{
			// The whole text is kept as the source, so each included section is searched in this
			// same string.
			return new Section(sectionName, setupIniContent, IniSourceType.IniContent);
		}

		// The type of source for a section (i.e. whether the source is the path to a
		// file or a string that contains the content of an INI file.
		public enum IniSourceType
		{
			IniPath=1,
			IniContent
		};

		// This constructor just delegates the initialization process.
		private Section(string sectionName, string iniSource, IniSourceType sourceType) 
		{
			mName = sectionName;
			mIniSource = iniSource;
			mIniContent = iniSource;
			mSourceType = sourceType;

			// Section names and content are lowercased, so lookups and "#include" matching ignore
			// case; returned lines are lowercase too.
			LowerCaseStrings();

			// Initialiaze this section.
			Init();
		}

		// This constructor just delegates the initialization process. This is used for
		// when an "#include" statement is processed.
		private Section(string sectionName, string iniSource, IniSourceType sourceType, ArrayList sectionNameHistory)
		{
			mName = sectionName;
			mIniSource = iniSource;
			mIniContent = iniSource;
			mSourceType = sourceType;
			// The history list is shared by the whole include chain rather than copied, so every
			// nested section sees every name added before it.
			mSectionNameHistory = sectionNameHistory;

			LowerCaseStrings();

			// Initialiaze this section.
			Init();
		}

		// Converts all the internally stored strings to lowercase.
		private void LowerCaseStrings()
		{
			mName = mName.ToLower();
			mIniSource = mIniSource.ToLower();
			mIniContent = mIniContent.ToLower();
		}

		// Initializes all the internal structures on which parsing depends.
		private void Init()
		{
			// Add this section name to the history (it is used to track "#include" statements
			// to avoid getting into recursive loops).
			mSectionNameHistory.Add(mName);

			// If all the content is already a string, then there is no need to read the file.
			if (mSourceType == IniSourceType.IniContent)
			{
				mIniContent = mIniSource;
			}
			// Otherwise, read the INI file's content in.
			else
			{
				ReadIniContent();

				// The raw text is kept in mIniRetrieved and only the lowercased copy is searched.
				mIniContent = mIniRetrieved.ToLower();
			}

			// Extract all the lines of the specified section.
			ExtractLines();

			// Process "#include" statements.
			ProcessIncludeStatements();
		}

		// Reads the INI file's content.
		private void ReadIniContent()
		{
			try
			{
				if (File.Exists(mIniSource))
				{
					using(StreamReader streamReader = new StreamReader(mIniSource))
					{
						mIniRetrieved = streamReader.ReadToEnd();
					}
				}
				else
				{
					throw new SectionException("Unable to open the \"" + mIniSource + "\" INI file.");
				}
			}
			catch
			{
				// Any failure here, including the "not found" exception above, is replaced by this
				// more general SectionException.
				throw new SectionException("Unable to get information on the \"" + mIniSource + "\" INI file.");
			}
		}

		// Retrieves all the raw individual lines in the section.
		private void GetSectionContent(ArrayList rawLines)
		{
			rawLines.Clear();

			string newline = "\r\n";

			// Searches for an index of the ini section name. This search is first tried to find a complete line (assume
			// a carriage-return and a newline precedes the section name). However, for the first line
			// of the ini file, the complete line search fails so we need to see if we find the section name at the beginning.
			int sectionPos = mIniContent.IndexOf(newline + mName);
			// A miss on "\r\n" + name falls back to a plain search, which counts only if the name
			// starts the text at position 0.
			if (sectionPos == mEndPos)
			{
				// The name includes its brackets, such as "[setup]", so a match at position 0 is
				// the section header.
				sectionPos = mIniContent.IndexOf(mName);

				if (sectionPos != 0)
				{
					// No match.
					sectionPos = mEndPos;
				}
			}
			else
			{
				// Skip the newline.
				sectionPos += newline.Length;
			}

			// Processes the section.
			if (sectionPos != mEndPos)
			{
				// Determines section's starting position.
				int startingSectionPos = mIniContent.IndexOf(newline, sectionPos);
				// A header on the last line with no line break after it yields no lines at all.
				if (startingSectionPos != mEndPos)
				{
					// Skip the newline.
					startingSectionPos += newline.Length;

					// Try to find where the starting of the next section is (if any).
					int endingSectionPos = mIniContent.IndexOf(newline + "[", startingSectionPos - newline.Length);

					string sectionContent;
					// The end position keeps the "\r\n" before the next "[" so the last line of
					// this section stays whole.
					if (endingSectionPos != mEndPos)
					{
						// Adjust for the length of the end of the line.
						endingSectionPos += newline.Length;

						sectionContent = mIniContent.Substring(startingSectionPos, endingSectionPos - startingSectionPos);
					}
					else
					{
						// There is no next section.
						sectionContent = mIniContent.Substring(startingSectionPos);
					}

					// Splits the raw content by lines.
					int currentPos = 0;
					// Lines are split only on "\r\n"; a bare "\n" stays inside a line.
					while((endingSectionPos = sectionContent.IndexOf(newline, currentPos)) != mEndPos)
					{
						string rawLine = sectionContent.Substring(currentPos, endingSectionPos - currentPos);

						rawLines.Add(rawLine);

						// Skip the newline.
						currentPos = endingSectionPos + newline.Length;
					}

					// Special case for the last line.
					if (currentPos < sectionContent.Length)
					{
						string rawLine = sectionContent.Substring(currentPos);

						rawLines.Add(rawLine);
					}
				}
			}

			// "rawLines" now contains all the lines.
		}

		// Extracts all the lines of the section. After this method is done, all the properties
		// should be populated. Note that after this method is done all the strings are converted
		// to lowercase by default.
		private void ExtractLines()
		{
			ArrayList rawLines = new ArrayList();

			GetSectionContent(rawLines);

			// Accounts for empty lines (i.e. they are ignored).
			ArrayList nonEmptyLines = new ArrayList();
			foreach(string rawLine in rawLines)
			{
				// Empty lines are dropped before merging, so they neither end nor break a
				// continuation.
				if (rawLine.Length > 0)
				{
					nonEmptyLines.Add(new SectionLine(rawLine));
				}
			}

			// Processes the lines for continued lines.
			SectionLine mergedLine = new SectionLine("");
			foreach(SectionLine nonEmptyLine in nonEmptyLines)
			{
				// Add the lines together until the continuation ends.
				mergedLine += nonEmptyLine;

				// If the current line doesn't continue on the next one anymore, save the result.
				if (!mergedLine.ContinuesOnNextLine)
				{
					// All the pieces were merged together, save the result.
					mLines.Add(new SectionLine(mergedLine));

					// Reset the temporary merging line.
					mergedLine.Clear();
				}
			}

			// Remaining line that is not empty.
			if (!mergedLine.Empty)
			{
				// All the pieces were merged together, save the result.
				mLines.Add(new SectionLine(mergedLine));
			}
		}

		// Processes "#include" statements.
		private void ProcessIncludeStatements()
		{
			// Make a safe copy of the lines at this point in time.
			ArrayList newLines = (ArrayList)mLines.Clone();

			// Checks for "#include" statements.
			foreach(SectionLine currentLine in mLines)
			{
				// Only the entry part of a merged line is checked for an include.
				string lineEntry = currentLine.Entry;

				// Checks for the "#include" statement.
				if (lineEntry.StartsWith(mIncludePrefix) && lineEntry.EndsWith(mIncludeSuffix))
				{
					// The section name to be included.
					string sectionIncludedName = "[" + lineEntry.Substring(mIncludePrefix.Length, (lineEntry.Length - mIncludePrefix.Length - mIncludeSuffix.Length)) + "]";

					// Look in the history of inclusion to ensure we don't process a section
					// more than once.
					foreach(string recursiveSectionName in mSectionNameHistory)
					{
						// Included names are compared with their brackets, such as "[common]",
						// matching how names enter the history.
						if (recursiveSectionName == sectionIncludedName)
						{
							// A name already in the history means a loop, and also a second
							// include of the same section.
							throw new RecursiveInclusionException(sectionIncludedName, mSectionNameHistory);
						}
					}

					// Parses the included section.
					Section includedSection = new Section(sectionIncludedName, mIniSource, mSourceType, mSectionNameHistory);

					// Inserts them at the location of the "#include" line in chronological order.
					int includePos = newLines.IndexOf(currentLine);

					// Lines are inserted before the "#include" line in their own order, and it is
					// removed after.
					for(int i=0; i<includedSection.SectionLines.Count; i++)
					{
						newLines.Insert(includePos + i, includedSection.SectionLines[i]);
					}

					// Removes the "#include" line now that it was processed.
					newLines.Remove(currentLine);
				}
			}

			// Replaces the lines.
			mLines = newLines;
		}

		// The name of the ini section this instance wraps.
		public string Name
		{
			get
			{
				return this.mName;
			}
		}

		// All the raw lines for the section. Each line instance takes into account
		// that some lines can be continued on the next one.
		public ArrayList SectionLines
		{
			get
			{
				return this.mLines;
			}
		}

		// Constants.
		private readonly int mEndPos = -1;
		/// <summary>
		/// Compared against lowercased text, so only the lowercase spelling of this prefix matches.
		/// </summary>
		private readonly string mIncludePrefix = "#include<";
		private readonly string mIncludeSuffix = ">";

		// Variables.
		private string mName;
		private string mIniSource;
		private string mIniRetrieved = null;
		private string mIniContent;
		private IniSourceType mSourceType;
		/// <summary>
		/// Holds every section name opened in this parse, starting with this one.
		/// </summary>
		private ArrayList mSectionNameHistory = new ArrayList();
		private ArrayList mLines = new ArrayList();
	}

	/// <summary>
	/// This class is thrown when an "#include" statement creates an infinite loop.
	/// </summary>
	[Serializable()]
	public class RecursiveInclusionException : SectionException 
	{
		public RecursiveInclusionException() 
		{
		}

		public RecursiveInclusionException(string message) : base(message)
		{
		}

		public RecursiveInclusionException(string message, System.Exception innerException) : base(message, innerException) 
		{
		}

		/// <summary>
		/// The section name is stored as given; if it already has brackets, it shows in the message
		/// with doubled brackets.
		/// </summary>
		public RecursiveInclusionException(string recursiveSectionName, ArrayList sectionNameHistory) : base("")
		{
			mRecursiveInclusionHistory = "Section [";
			mRecursiveInclusionHistory += recursiveSectionName;
			mRecursiveInclusionHistory += "] is referenced more than once. Sequence of inclusion is:\r\n";

			foreach(string section in sectionNameHistory)
			{
				mRecursiveInclusionHistory += section + "\r\n";
			}
		}

		public override string Message
		{
			get
			{
				string message = base.Message;

				// Only the constructor taking a history fills this, so the other constructors give
				// the plain base message.
				if (mRecursiveInclusionHistory.Length > 0)
					message += "\r\n" + mRecursiveInclusionHistory;

				return message;
			}
		}

		private string mRecursiveInclusionHistory = "";
	}
}
