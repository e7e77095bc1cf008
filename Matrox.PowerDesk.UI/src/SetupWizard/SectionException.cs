using System;

namespace Matrox.PowerDesk.UI.SetupWizard {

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

}
