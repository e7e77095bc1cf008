/*
 * Asks the driver whether one attribute of one output of a display can be adjusted, using a single
 * escape call in the constructor. The attribute ID and output index must be in the input block
 * before that call. Adjustable only reads the answer afterwards, so each question needs a new
 * instance. Dispose or the finalizer frees the two unmanaged blocks.
 */
using System;
using System.Runtime.InteropServices;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Escapes
{
  public partial class IsOutputAttributeAdjustable
  {
    		/// <summary>
    		/// True only when the driver wrote exactly 1 in the first int of the output block.
    		/// </summary>
    		unsafe public bool Adjustable
		{
			[return: MarshalAs(UnmanagedType.U1)]get
			{
				return (*((int*)this.mpoOut + 0) == 1);
			}
		}
		private Escape mpoEscape;
		unsafe private IsOutputAttributeAdjustableIn* mpoIn;
		unsafe private IsOutputAttributeAdjustableOut* mpoOut;
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// Finalization is suppressed first so the blocks are not freed twice.
			this.Release();
		}

		unsafe public IsOutputAttributeAdjustable(string psAttachedDisplayName, int lAttributeID, int iOutput)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsOutputAttributeAdjustableIn*)Escape.AllocBuffer(sizeof(IsOutputAttributeAdjustableIn));
			mpoOut = (IsOutputAttributeAdjustableOut*)Escape.AllocBuffer(sizeof(IsOutputAttributeAdjustableOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISOUTPUTATTRIBUTEADJUSTABLE, sizeof(IsOutputAttributeAdjustableIn), sizeof(IsOutputAttributeAdjustableOut));
			mpoIn->lAttributeID = lAttributeID;
			mpoIn->lOutputIndex = iOutput;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsOutputAttributeAdjustable()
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
