/*
 * Exceptions raised while reading a section. The recursive-inclusion variant builds a report
 * naming the repeated section and the sequence of inclusion, and appends it to the message.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.SetupWizard
{
	[Serializable]
	public class SectionException:Exception
	{
		public SectionException():base()
		{
		}

		public SectionException(string message): base(message)
		{
		}

		public SectionException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}

	[Serializable]
	public class RecursiveInclusionException:SectionException
	{
		private string mRecursiveInclusionHistory = "";
		public RecursiveInclusionException():base()
		{
		}

		public RecursiveInclusionException(string message): base(message)
		{
		}

		public RecursiveInclusionException(string message, Exception innerException) : base(message, innerException)
		{
		}
		
		/// <summary>
		/// For "[B]" with history [A], [B], the report starts "Section [[B]] is referenced more
		/// than once" and then lists one history name per line, because the name passed in already
		/// carries brackets.
		/// </summary>
		public RecursiveInclusionException(string recursiveSectionName, ArrayList sectionNameHistory):base("")
		{
			mRecursiveInclusionHistory = "Section [";
			mRecursiveInclusionHistory += recursiveSectionName;
			mRecursiveInclusionHistory += "] is referenced more than once. Sequence of inclusion is:\r\n";

			foreach(string historyEntry in sectionNameHistory)
			{
				mRecursiveInclusionHistory += historyEntry + "\r\n";
			}
		}
		#region overrides for methods and properties

		public override string Message
		{
			get
			{
				string mergedMessage = base.Message;

				// Only the history constructor fills the report; with the other constructors
				// Message is the base message unchanged.
				if(mRecursiveInclusionHistory.Length > 0)
					mergedMessage += "\r\n" + mRecursiveInclusionHistory;

				return mergedMessage;
			}
		}	

		#endregion
	}
}
