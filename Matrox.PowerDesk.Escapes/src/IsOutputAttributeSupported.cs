/*
 * Tells whether the display's driver supports a given attribute on a given output. The constructor
 * sets up both unmanaged blocks, writes the attribute ID and output index, and makes the only
 * driver call. Supported reads the stored reply without calling again, so asking about another
 * attribute or output takes a new instance.
 */
using System;
using System.Runtime.InteropServices;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Escapes
{
  public partial class IsOutputAttributeSupported
  {
    		/// <summary>
    		/// True only when the driver wrote exactly 1 in the first int of the output block.
    		/// </summary>
    		unsafe public bool Supported
		{
			[return: MarshalAs(UnmanagedType.U1)]get
			{
				return (*((int*)this.mpoOut + 0) == 1);
			}
		}
		private Escape mpoEscape;
		unsafe private IsOutputAttributeSupportedIn* mpoIn;
		unsafe private IsOutputAttributeSupportedOut* mpoOut;
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Release();
		}

		unsafe public IsOutputAttributeSupported(string psAttachedDisplayName, int lAttributeID, int iOutput)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsOutputAttributeSupportedIn*)Escape.AllocBuffer(sizeof(IsOutputAttributeSupportedIn));
			mpoOut = (IsOutputAttributeSupportedOut*)Escape.AllocBuffer(sizeof(IsOutputAttributeSupportedOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISOUTPUTATTRIBUTESUPPORTED, sizeof(IsOutputAttributeSupportedIn), sizeof(IsOutputAttributeSupportedOut));
			mpoIn->lAttributeID = lAttributeID;
			mpoIn->lOutputIndex = iOutput;
			// Both request fields are written before this call because the driver reads them from
			// the input block.
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsOutputAttributeSupported()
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
