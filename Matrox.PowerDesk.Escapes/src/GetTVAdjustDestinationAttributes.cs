using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Reads TV adjustment state for a single destination from the output block.
	/// </summary>
	public class GetTVAdjustDestinationAttributes
	{
		public const Int32 ATTRIBID_DEST_ADJUST_TV_BOUNDINGRECT		=1<<0;
		public const Int32 ATTRIBID_DEST_ADJUST_TV_DISPLAYRECT		=1<<1;
		public const Int32 ATTRIBID_DEST_ADJUST_TV_OVERSCAN			=1<<2;


		public GetTVAdjustDestinationAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		iDestination
		) {
			mpoAttributes = new GetFeatureDestinationAttributes(psAttachedDisplayName,hFeature,iDestination);
		}
		/// <summary>
		/// The area the display rectangle may be placed in: Left, Top, Right, Bottom at 4 to 16.
		/// </summary>
		public unsafe System.Drawing.Rectangle BoundingRect
		{
			get {
				Int32* pRect = (Int32*)((byte*)mpoAttributes.mpoOut + 4);
				return System.Drawing.Rectangle.FromLTRB(pRect[0], pRect[1], pRect[2], pRect[3]);
			}
		}
		/// <summary>
		/// Left, Top, Right, Bottom at 20 to 32, where SetTVAdjustDestinationsAttributes writes
		/// them at 44 to 56.
		/// </summary>
		public unsafe System.Drawing.Rectangle DisplayRect
		{
			get {
				Int32* pRect = (Int32*)((byte*)mpoAttributes.mpoOut + 20);
				return System.Drawing.Rectangle.FromLTRB(pRect[0], pRect[1], pRect[2], pRect[3]);
			}
		}
		/// <summary>
		/// Any nonzero Int32 at offset 36 counts as true.
		/// </summary>
		public unsafe Boolean Overscan
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return 0 != *(Int32*)((byte*)mpoAttributes.mpoOut + 36); 
			}
		}

		private GetFeatureDestinationAttributes	mpoAttributes;
	//	end clas GetTVAdjustDestinationAttributes
	}
//	end namespace
}
