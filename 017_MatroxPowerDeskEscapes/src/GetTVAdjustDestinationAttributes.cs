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
