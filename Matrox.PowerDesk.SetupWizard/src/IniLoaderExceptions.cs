using System;
using System.Collections;

namespace Matrox.PowerDesk.SetupWizard {

    /// <summary>
    ///  Exception class for the setup wizard ini files engine.
    /// </summary>
    [Serializable]
    public class SectionException : Exception 
    {
        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        public SectionException()
            : base()
        {
        }

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        /// <param name="message">
        ///  A string that describes the Exception.
        /// </param>
        public SectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        /// <param name="message">
        ///  A string that describes the Exception.
        /// </param>
        /// <param name="innerException">
        ///  Indicate the source of the Exception.
        /// </param>
        public SectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }


    /// <summary>
    ///  Exception class for the setup wizard ini files include mechanism.
    /// </summary>
    
    [Serializable]
    public class RecursiveInclusionException : SectionException
    {
        /// <summary>
        /// The text listing the chain of included names. Message appends it only when it is not
        /// empty.
        /// </summary>
        private string mRecursiveInclusionHistory = "";

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        public RecursiveInclusionException()
            : base()
        {
        }

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        /// <param name="message">
        ///  A string that describes the Exception.
        /// </param>
        public RecursiveInclusionException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        /// <param name="message">
        ///  A string that describes the Exception.
        /// </param>
        /// <param name="innerException">
        ///  Indicate the source of the Exception.
        /// </param>
        public RecursiveInclusionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        ///  Constructs the Exception.
        /// </summary>
        /// <param name="recursiveSectionName">
        ///  The name of the recursive section that is included by the 
        ///  #include<> mechanism.
        /// </param>
        /// <param name="sectionNameHistory">
        ///  The section name history that is provided by Section internals.
        /// </param>
        public RecursiveInclusionException(string recursiveSectionName, ArrayList sectionNameHistory)
            : base("")
        {
            // The base message is empty, so Message returns a CRLF followed by this history. The
            // list holds every section visited so far, in the order they were visited.
            mRecursiveInclusionHistory = "Section [" + recursiveSectionName + "] is referenced more than once. Sequence of inclusion is:\r\n";

            foreach(string s in sectionNameHistory)
            {
                mRecursiveInclusionHistory += s + "\r\n";
            }
        }

        /// <summary>
        ///  We override the Message property to have an output that is not using 
        ///  "\\n".
        /// </summary>
        public override string Message
        {
            get
	        {
                // Message is overridden so that the history text is appended, separated by a CRLF,
                // after the base message.
                string msg = base.Message;

                if (mRecursiveInclusionHistory.Length > 0)
                    msg += "\r\n" + mRecursiveInclusionHistory;

                return msg;
	        }
        }
    }
}
