/*
 * Sends a proc-amp value for one output, category and ID. The constructor fills the header and
 * those three fields without calling the driver. The caller sets ProcAmp, which writes input word
 * 6, and then calls Apply, which runs the escape and reports success when output word 0 equals 1.
 */
using System;
using System.Collections;
using System.Security;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Wraps the driver's proc-amp escape. The input and output buffers are raw pointers, so every
	/// access depends on the driver's structure layout.
	/// </summary>
	public class SetProcAmp
	{
		unsafe private Escape mpoEscape;
		unsafe private SetProcAmpIn *mpoIn;
		unsafe private SetProcAmpOut *mpoOut;

		unsafe public bool Apply()
		{
			return CallDriver(false);
		}

		unsafe public bool Test()
		{
			return true;
		}

		#region Public properties

		/// <summary>
		/// Write-only. The value is stored in the input buffer and is reused by every later Apply
		/// until it is set again.
		/// </summary>
		unsafe public int ProcAmp
		{
			set 
			{
				( ( int* ) mpoIn )[6] = value;
			}
		}


		unsafe public gcDrvCompletionTask[] CompletionTasks
		{
			get 
			{
				ArrayList oList = new ArrayList();
				return (gcDrvCompletionTask[])oList.ToArray ( typeof ( gcDrvCompletionTask ) );
			}
		}


		#endregion

		#region Private methods

		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private bool CallDriver ( [MarshalAs(UnmanagedType.U1)] bool bTest )
		{
			mpoEscape.Call ( ( BasicEscapeIn* ) mpoIn, ( BasicEscapeOut* ) mpoOut );
	
			bool bResult;

			// Only a reply of exactly 1 counts as success, so 0 or any other code gives false.
			if (*( int* ) mpoOut == 1)
			{
				bResult = true;
			}
			else
			{
				bResult = false;
			}

			return bResult;
		}

			
		#endregion


		unsafe public SetProcAmp(string psAttachedDisplayName, int iOutput, int iCategory, int iProcAmpID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetProcAmpIn*)Escape.AllocBuffer(sizeof(SetProcAmpIn));
			mpoOut = (SetProcAmpOut*)Escape.AllocBuffer(sizeof(SetProcAmpOut));
			Escape.InitHeader(mpoIn, EscapeFunction.SETPROCAMP, sizeof(SetProcAmpIn), sizeof(SetProcAmpOut));
			// These three fields keep their values for the life of the instance. Only the word set
			// through ProcAmp changes between calls.
			mpoIn->lOutputIndex = iOutput;
			mpoIn->lCategory = iCategory;
			mpoIn->lProcAmpID = iProcAmpID;
		}

		~SetProcAmp()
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
