using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Reads the version word and the signature word from the driver's output buffer.
	/// </summary>
	public class QueryVersion
	{
		/// <summary>
		/// Compare Signature with this value to tell whether the reply came from the expected
		/// driver.
		/// </summary>
		public const int MATROXSIG=0x1a1a49f8;
		public const int ESCAPEVERSION_CURRENT=1; 

		unsafe private Escape mpoEscape;
		unsafe private QueryVersionIn *mpoIn;
		unsafe private QueryVersionOut *mpoOut;

		public static Hashtable poQueriedVersions = new Hashtable();

		unsafe public int Version
		{
			get 
			{
				return *( int* ) mpoOut;
			}
		}

		unsafe public int Signature
		{
			get
			{
				// The signature is the second 32-bit word of the output, just after the version.
				return ( ( int* ) mpoOut )[1];
			}
		}

	}
}
