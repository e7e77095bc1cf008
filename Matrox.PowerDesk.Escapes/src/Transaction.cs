/*
 * Brackets driver escapes with TRANSACTION begin and end calls. The constructor prepares the
 * buffers only. Begin and End each write their ID into request word 3 and call the driver. Success
 * means reply word 0 equals the literal 1, rather than DrvGeneric.RETURNCODE.SUCCESS.
 */
using System;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class Transaction
	{
		/// <summary>
		/// Written into request word 3: 0 for Begin, 1 for End.
		/// </summary>
		public const int TRANSACTIONID_BEGIN	= 0;
		public const int TRANSACTIONID_END	= 1;

		unsafe private Escape mpoEscape;
		unsafe private TransactionIn *mpoIn;
		unsafe private TransactionOut *mpoOut;

		unsafe public Boolean Begin()
		{
			( ( int* ) mpoIn ) [3] = TRANSACTIONID_BEGIN;
			
			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*)mpoOut );

			return ( ( ( int* ) mpoOut )[0] == 1 ); // success='1'
		}

		unsafe public Boolean End()
		{
			( ( int* ) mpoIn ) [3] = TRANSACTIONID_END;
			
			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*)mpoOut );

			return ( ( ( int* ) mpoOut )[0] == 1 ); // success='1'
		}

		unsafe public Transaction(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (TransactionIn*)Escape.AllocBuffer(sizeof(TransactionIn));
			mpoOut = (TransactionOut*)Escape.AllocBuffer(sizeof(TransactionOut));
			Escape.InitHeader(mpoIn, EscapeFunction.TRANSACTION, sizeof(TransactionIn), sizeof(TransactionOut));
		}

		~Transaction()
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
	}
}
