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
		/// Checks the 32 ID slots from byte 20 to byte 144. lI &gt;&gt; 2 turns the byte offset
		/// into an int index, so byte 20 becomes element 5.
		/// </summary>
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
		/// <summary>
		/// Reads the same list as IsAttributeRequested, so both return the same answer for a given
		/// ID.
		/// </summary>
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
