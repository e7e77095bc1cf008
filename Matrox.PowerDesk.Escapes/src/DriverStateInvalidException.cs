/*
 * Defines an exception for an invalid driver state, derived from ApplicationException, with three
 * constructors.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class DriverStateInvalidException : ApplicationException
	{
		/// <summary>
		/// Passes poInner to the base class, where it becomes InnerException.
		/// </summary>
		public DriverStateInvalidException(string psMessage, Exception poInner)
			: base(psMessage, poInner)
		{
		}

		public DriverStateInvalidException(string psMessage)
			: base(psMessage)
		{
		}

		public DriverStateInvalidException()
		{
		}
	}
}
