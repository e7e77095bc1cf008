/*
 * Asks the display driver for one proc amp setting, chosen by output index, category and ID. The
 * constructor allocates zeroed In and Out buffers, fills the header and request fields, and sends
 * the escape at once. Supported and ProcAmp then only read what the driver left in the Out buffer,
 * and the finalizer frees both buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	public class GetProcAmp
	{
		private Escape mpoEscape;

		private unsafe GetProcAmpIn* mpoIn;

		private unsafe GetProcAmpOut* mpoOut;

		public unsafe ProcAmpData ProcAmp
		{
			get
			{
				GetProcAmpOut* output = mpoOut;
				// Reads five ints after the leading status int, passing them in the order current,
				// default, minimum, maximum, increment.
				return new ProcAmpData(*(int*)((nint)output + 4), *(int*)((nint)output + 8), *(int*)((nint)output + 12), *(int*)((nint)output + 16), *(int*)((nint)output + 20));
			}
		}

		public unsafe bool Supported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Only a status value of exactly 1 counts as supported.
				return *(int*)mpoOut == 1;
			}
		}

		unsafe public GetProcAmp(string psAttachedDisplayName, int iOutput, int iCategory, int iProcAmpID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetProcAmpIn*)Escape.AllocBuffer(sizeof(GetProcAmpIn));
			mpoOut = (GetProcAmpOut*)Escape.AllocBuffer(sizeof(GetProcAmpOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETPROCAMP, sizeof(GetProcAmpIn), sizeof(GetProcAmpOut));
			mpoIn->lOutputIndex = iOutput;
			mpoIn->lCategory = iCategory;
			mpoIn->lProcAmpID = iProcAmpID;
			// This is the only escape call. Call throws DriverStateInvalidException when no device
			// context opens or the driver returns zero or less.
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetProcAmp()
		{
			Release();
		}

		unsafe private void Release()
		{
			// FreeBuffer ignores null pointers, so after this nulling a second Release frees
			// nothing.
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}
	}
}
