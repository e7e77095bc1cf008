/*
 * Reads DVDMax source settings. It wraps a GetFeatureSourceAttributes query built from the same
 * arguments, and the properties read Int32 slots 1 to 4 of its output buffer, leaving slot 0
 * unread.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetDVDMaxSourceAttributes
	{
		public const int ATTRIBID_SRC_DVDMAX_PRESERVECROPPING = 0x00000001;
		public const int ATTRIBID_SRC_DVDMAX_PRESERVEASPECTRATIO = 0x00000002;
		public const int ATTRIBID_SRC_DVDMAX_SYNCMETHOD = 0x00000004;
		public const int ATTRIBID_SRC_DVDMAX_CHANGEFIELDORDER = 0x00000008;

		public const int DVDMAX_ASPECTRATIO_DONT_PRESERVE = 0x00000001;
		public const int DVDMAX_ASPECTRATIO_USECLIPSIZE = 0x00000002;
		public const int DVDMAX_ASPECTRATIO_USEWNDSIZE = 0x00000003;
		public const int DVDMAX_ASPECTRATIO_PRESERVESOURCESIZE = 0x00000004;

		public const int DVDMAX_SYNCMETHOD_ONPAGEFLIP = 0x00000001;
		public const int DVDMAX_SYNCMETHOD_ONLOCKUNLOCK = 0x00000002;

		private GetFeatureSourceAttributes mpoAttributes;

		/// <summary>
		/// fSources is passed on unchanged as the source argument of the wrapped query.
		/// </summary>
		public GetDVDMaxSourceAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fSources )
		{
			mpoAttributes = new GetFeatureSourceAttributes( psAttachedDisplayName, hFeature, fSources );
		}

		//
		// Retrieved information properties...
		//

		public unsafe Boolean PreserveCropping { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 1) == 1 ); } }
		/// <summary>
		/// Returned raw, to be matched against the DVDMAX_ASPECTRATIO_ constants rather than
		/// treated as a flag.
		/// </summary>
		public unsafe Int32 PreserveAspectRatio
		{
			get { return ( *((Int32*)(mpoAttributes.mpoOut) + 2) ); }
		}
		public unsafe Int32 SyncMethod { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 3) ); } }

		/// <summary>
		/// Like PreserveCropping, this is true only when the slot holds exactly 1, so a value such
		/// as 2 reads as false.
		/// </summary>
		public unsafe Boolean ChangeFieldOrder { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 4)== 1 ); } }
	}
}
