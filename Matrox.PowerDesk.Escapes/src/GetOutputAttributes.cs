/*
 * Builds one GETOUTPUTATTRIBUTES request for a single output and sends it to the display's driver
 * inside the constructor. Read-only properties then decode the driver's answer from the output
 * buffer. Both unmanaged buffers live from construction until Dispose or the finalizer frees them,
 * so the properties are only usable before that.
 */
using System;
using System.Runtime.InteropServices;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Escapes
{
  public partial class GetOutputAttributes
  {
    		private Escape mpoEscape;
		unsafe private GetOutputAttributesIn* mpoIn;
		unsafe private GetOutputAttributesOut* mpoOut;
		/// <summary>
		/// Asks the driver for the given attributes of one output; the ids are the caller's
		/// attribute enum values.
		/// </summary>
		unsafe public GetOutputAttributes(string psAttachedDisplayName, int iOutput, Array aAttributeIDs)
		{
			this.mpoEscape = new Escape(psAttachedDisplayName);
			this.mpoIn = (GetOutputAttributesIn*)Escape.AllocBuffer(sizeof(GetOutputAttributesIn));
			this.mpoOut = (GetOutputAttributesOut*)Escape.AllocBuffer(sizeof(GetOutputAttributesOut));
			Escape.InitHeader(this.mpoIn, EscapeFunction.GETOUTPUTATTRIBUTES, sizeof(GetOutputAttributesIn), sizeof(GetOutputAttributesOut));
			this.mpoIn->lOutputIndex = iOutput;
			// Each id is listed once from byte 20; the count is at byte 16.
			foreach (object oAttributeID in aAttributeIDs)
			{
				// Each element may be an enum value or any other value Convert.ToInt32 accepts.
				int lAttributeID = Convert.ToInt32(oAttributeID);
				// Duplicates are skipped, and the list holds at most 32 ids in the slots from byte
				// 20 to 147. With ids 3, 3, 7 the count ends at 2, and the slots hold 3 and then
				// 7.
				if (!this.IsAttributeRequested(lAttributeID) && this.mpoIn->lCount < 32)
				{
					*((int*)this.mpoIn + 5 + this.mpoIn->lCount) = lAttributeID;
					this.mpoIn->lCount++;
				}
			}
			// This is the only call to the driver, so fresh values need a new instance.
			this.mpoEscape.Call((BasicEscapeIn*)this.mpoIn, (BasicEscapeOut*)this.mpoOut);
		}
		~GetOutputAttributes()
		{
			this.Release();
		}
		unsafe private void Release()
		{
			Escape.FreeBuffer(this.mpoIn);
			Escape.FreeBuffer(this.mpoOut);
			this.mpoIn = null;
			this.mpoOut = null;
		}
		unsafe public int TVStandard
		{
			get
			{
				return this.mpoOut->lTVStandard;
			}
		}
		unsafe public Array SupportedTVStandards
		{
			get
			{
				// The driver's count sizes the copy; a count of zero gives an empty array.
				int[] alStandards = new int[this.mpoOut->lSupportedTVStandards];
				for (int lI = 0; lI < alStandards.Length; lI++)
				{
					alStandards[lI] = this.mpoOut->alSupportedTVStandards[lI];
				}
				return alStandards;
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]unsafe private bool IsAttributeRequested(int lAttributeID)
		{
			bool bRetVal = false;
			for (int lI = 20; lI < 148; lI += 4)
			{
				bRetVal = (*((int*)this.mpoIn + (lI >> 2)) == lAttributeID);
				if (bRetVal)
				{
					break;
				}
			}
			return bRetVal;
		}
		[return: MarshalAs(UnmanagedType.U1)]unsafe private bool IsAttributeRetrieved(int lAttributeID)
		{
			bool bRetVal = false;
			for (int lI = 20; lI < 148; lI += 4)
			{
				bRetVal = (*((int*)this.mpoIn + (lI >> 2)) == lAttributeID);
				if (bRetVal)
				{
					break;
				}
			}
			return bRetVal;
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Release();
		}
	}
}
