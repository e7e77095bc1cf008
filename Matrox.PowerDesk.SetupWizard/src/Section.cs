/*
 * Reads one named section of INI text, given either as a file path or as the text itself, into a
 * list of SectionLine objects. Construction does all the work. It loads the text, cuts out the
 * section's CRLF-separated lines, merges continuation lines, and replaces each #include<Name>
 * entry in place with the lines of section [Name], read recursively from the same source. A name
 * list shared across the whole include chain makes any repeated section throw
 * RecursiveInclusionException.
 */
using System;
using System.IO;
using System.Collections;

namespace Matrox.PowerDesk.SetupWizard
{
	public class Section
	{
		public enum IniSourceType
		{
			IniPath = 0x01,
			IniContent
		};

		/// <summary>
		/// The section name is matched literally, so it must include its brackets, as in "[Setup]";
		/// text passed to FromString must use CRLF line breaks.
		/// </summary>
		public static Section FromFile(string sectionName, string setupIniFilePath)
		{
			return new Section(sectionName, setupIniFilePath, IniSourceType.IniPath);
		}

		public static Section FromString(string sectionName, string setupIniContent)
		{
			return new Section(sectionName, setupIniContent, IniSourceType.IniContent);
		}

		private Section(string sectionName, string iniSource, IniSourceType sourceType)
		{
			mName = sectionName;
			mIniSource = iniSource;
			mIniContent = iniSource;
			mSourceType = sourceType;

			Init();
		}

		private Section(string sectionName, string iniSource, IniSourceType sourceType, ArrayList sectionNameHistory)
		{
			mName = sectionName;
			mIniSource = iniSource;
			mIniContent = iniSource;
			mSourceType = sourceType;
			// The caller's history list is kept by reference, so names added by nested includes
			// are seen by every section in the chain.
			mSectionNameHistory = sectionNameHistory;

			Init();
		}

		private void Init()
		{
			mSectionNameHistory.Add(mName);

			if(mSourceType == IniSourceType.IniContent)
				mIniContent = mIniSource;	
			else 
			{
				ReadIniContent();
				mIniContent = mIniRetrieved;
			}
			ExtractLines();
			ProcessIncludeStatements();
		}

		private void ReadIniContent()
		{
			// Every failure, including the missing-file exception thrown below, is caught and
			// rethrown as the generic SectionException, so callers only ever see the second
			// message.
			try
			{
				if (File.Exists(mIniSource))
				{
					using(StreamReader textReader = new StreamReader(mIniSource))
					{
						mIniRetrieved = textReader.ReadToEnd();
				    }
				}
				else
				{
					throw new SectionException("Unable to open the \"" + mIniSource + "\" INI file.");
				}
			}
			catch
			{
				throw new SectionException("Unable to get information on the \"" + mIniSource + "\" INI file.");
			}

		}

		private void GetSectionContent(ArrayList rawLines)
		{
			rawLines.Clear();

			string lineReturn = "\r\n";

			// The name must start a line. In "[A]\r\nx=1\r\n[B]\r\ny=2", "[B]" is found at 8 and
			// moved to 10. A name not found after a CRLF is accepted only at offset 0, the start
			// of the text.
			int startSectionPos = mIniContent.IndexOf("\r\n" + mName);

			if (startSectionPos != mEndPos)
			{
				startSectionPos += lineReturn.Length;	// To bypass the \r\n just found ;
			}
			else
			{
				startSectionPos = mIniContent.IndexOf(mName);

				if (startSectionPos != 0)
				{
					startSectionPos = mEndPos;
				}
			}
			
			if (startSectionPos != mEndPos)
			{
				// Continuing the example, the header line of "[B]" ends at 13, so the values start
				// at 15; a section ends just after the CRLF that comes before the next line
				// starting with '['.
				int startSectionLinesPos = mIniContent.IndexOf(lineReturn, startSectionPos); // go to the first value/pair
				if (startSectionLinesPos != mEndPos)
				{
					startSectionLinesPos += lineReturn.Length;

					int endSectionLinesPos = mIniContent.IndexOf(lineReturn + "[", startSectionLinesPos - lineReturn.Length ); // look for the beginning of the next section

					string sectionLinesContent;
					if (endSectionLinesPos != mEndPos)
					{
						endSectionLinesPos += lineReturn.Length;	// so the \r\n is included
						sectionLinesContent = mIniContent.Substring(startSectionLinesPos, endSectionLinesPos - startSectionLinesPos);
					}
					else
						sectionLinesContent = mIniContent.Substring(startSectionLinesPos);

					int currentPos = 0;
					int totalLinesLength = mEndPos;
					// Splits on CRLF and adds any trailing piece without CRLF after the loop; for
					// "[A]" the content "x=1\r\n" gives the single line "x=1".
					while ((totalLinesLength = sectionLinesContent.IndexOf(lineReturn, currentPos)) != mEndPos)
					{
						string line = sectionLinesContent.Substring(currentPos, totalLinesLength-currentPos);
						rawLines.Add(line);
						
						currentPos = totalLinesLength + lineReturn.Length;
					}
					if(currentPos < sectionLinesContent.Length)
					{
						string lastLine = sectionLinesContent.Substring(currentPos);
						rawLines.Add(lastLine);
					}	
				}
			}
		}

		private void ExtractLines()
		{
			ArrayList rawLines = new ArrayList();
			GetSectionContent(rawLines);

			ArrayList sectionRawLines = new ArrayList();
			foreach(string rawLine in rawLines)
			{
				if(rawLine.Length > 0)
					sectionRawLines.Add(new SectionLine(rawLine));
			}

			// The accumulator is reused: each finished logical line is copied into mLines and the
			// accumulator is cleared, and an unfinished continuation left at the end is still
			// kept.
			SectionLine currentSectionLine = new SectionLine("");
			foreach(SectionLine sectionLine in sectionRawLines)
			{
				currentSectionLine += sectionLine;

				if(!currentSectionLine.ContinuesOnNextLine)
				{
					mLines.Add(new SectionLine(currentSectionLine));		
					currentSectionLine.Clear();
				}
			}
			if(!currentSectionLine.Empty)
				mLines.Add(new SectionLine(currentSectionLine));						
		}

		private void ProcessIncludeStatements()
		{
			// Edits go to a copy so that inserts and removals do not invalidate the foreach over
			// mLines.
			ArrayList sectionLines = (ArrayList)mLines.Clone();

			foreach(SectionLine sectionLine in mLines)
			{
				string entry = sectionLine.Entry;
				if(entry.StartsWith(mIncludePrefix) && entry.EndsWith(mIncludeSuffix))
				{
					string sectionToBeIncludedInBrakets = "[" + entry.Substring(mIncludePrefix.Length, entry.Length - mIncludePrefix.Length - mIncludeSuffix.Length) + "]";

					// The history is never shortened, so a section included twice anywhere in the
					// tree throws, not only a section that forms a cycle.
					foreach(string sectionName in mSectionNameHistory)
					{
						if(sectionName == sectionToBeIncludedInBrakets)
							throw new RecursiveInclusionException(sectionToBeIncludedInBrakets, mSectionNameHistory);
					}
					Section sectionToBeIncluded = new Section(sectionToBeIncludedInBrakets, mIniSource, mSourceType, mSectionNameHistory);
					// IndexOf finds the include line by reference. The included lines, whose own
					// includes are already expanded, go in its place, and the include line is then
					// removed.
					int index = sectionLines.IndexOf(sectionLine);
					for(int i = 0; i < sectionToBeIncluded.SectionLines.Count; i++)
					{
						sectionLines.Insert(index + i, sectionToBeIncluded.SectionLines[i]);
					}
					sectionLines.Remove(sectionLine);
				}
			}

			mLines = sectionLines;
		}

		public string Name
		{
			get{return mName;}
		}

		public ArrayList SectionLines
		{
			get{ return mLines;}
		}

		#region Variables

		private string mName;
		private string mIniSource;
		private string mIniRetrieved;
		private string mIniContent;
		readonly int mEndPos = -1;
		readonly string mIncludePrefix = "#include<";
		readonly string mIncludeSuffix = ">";
		private Section.IniSourceType mSourceType;
		private ArrayList mSectionNameHistory = new ArrayList();

		ArrayList mLines = new ArrayList();
		
		#endregion
	}
}
