/*
 * Asks the driver for its escape version and signature through one QUERYVERSION escape in the
 * constructor. Version is reply word 0 and Signature is word 1. Supported combines the two checks.
 */
using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class QueryVersion
	{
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
				return ( ( int* ) mpoOut )[1];
			}
		}

		unsafe public QueryVersion(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (QueryVersionIn*)Escape.AllocBuffer(sizeof(QueryVersionIn));
			mpoOut = (QueryVersionOut*)Escape.AllocBuffer(sizeof(QueryVersionOut));
			Escape.InitHeader(mpoIn, EscapeFunction.QUERYVERSION, sizeof(QueryVersionIn), sizeof(QueryVersionOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~QueryVersion()
		{
			Release();
		}

		unsafe private void Release()
		{
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}

		/// <summary>
		/// True when the reply carries the expected signature and at least the current escape version.
		/// </summary>
		unsafe public bool Supported
		{
			get
			{
				// Example: a matching signature with Version 1 gives true. Version 0, or any other
				// signature, gives false.
				return Signature == MATROXSIG && Version >= ESCAPEVERSION_CURRENT;
			}
		}
	}
}
