/*
 * Reads PixelTouch destination settings. It wraps a GetFeatureDestinationAttributes query built
 * from the same arguments and returns Int32 slots 1 to 3 of its output buffer unconverted.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetPixelTouchDestinationAttributes
	{
		public const int ATTRIBID_DEST_PIXELTOUCH_SUPPORTEDTYPES = 0x00010000;
		public const int ATTRIBID_DEST_PIXELTOUCH_CURTYPE = 0x00020000;
		public const int ATTRIBID_DEST_PIXELTOUCH_PANNINGSTYLE = 0x00040000;

		public const int PIXELTOUCH_TYPE_HARDWARE	= 0x00000001;

		public const int PIXELTOUCH_PANNINGSTYLE_NONE = 0x1;
		public const int PIXELTOUCH_PANNINGSTYLE_EDGE = 0x2;
		public const int PIXELTOUCH_PANNINGSTYLE_CENTER = 0x3;

		private GetFeatureDestinationAttributes mpoAttributes;

		public GetPixelTouchDestinationAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 iDestination )
		{
			mpoAttributes = new GetFeatureDestinationAttributes( psAttachedDisplayName, hFeature, iDestination );
		}

		//
		// Retrieved information properties...
		//

		public unsafe int SupportedZoomTypes { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 1) ); } }
		/// <summary>
		/// Slots 1, 2 and 3 are read independently, and nothing checks the current type in slot 2
		/// against the supported set in slot 1.
		/// </summary>
		public unsafe int ZoomType { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 2) ); } }
		public unsafe int PanningStyle { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 3) ); } }
	}
}
