/*
 * Reads PixelTouch source settings. It wraps a GetFeatureSourceAttributes query built from the
 * same arguments: slots 1 and 2 of its output buffer give the zoom values, and slots 3 and 4 give
 * the origin.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class GetPixelTouchSourceAttributes
	{
		public const int ATTRIBID_SRC_PIXELTOUCH_SUPZOOMS = 0x00000001;
		public const int ATTRIBID_SRC_PIXELTOUCH_CURZOOM = 0x00000002;
		public const int ATTRIBID_SRC_PIXELTOUCH_ORIGIN = 0x00000004;

		public const int PIXELTOUCH_ZOOMx2 = 0x00000002;
		public const int PIXELTOUCH_ZOOMx4 = 0x00000004;

		private GetFeatureSourceAttributes mpoAttributes;

		public GetPixelTouchSourceAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 iSource )
		{
			mpoAttributes = new GetFeatureSourceAttributes( psAttachedDisplayName, hFeature, iSource );
		}

		//
		// Retrieved information properties...
		//

		public unsafe int SupportedZoomFactors { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 1) ); } }
		public unsafe int ZoomFactor { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 2) ); } }
		public unsafe Point Origin
		{
			get
			{
				GetFeatureSourceAttributesOut*	pmpoOut;

				// The cast to the output struct type serves only as a base for Int32 indexing.
				// Slot 3 becomes the X of the Point and slot 4 becomes its Y.
				pmpoOut = (GetFeatureSourceAttributesOut*)mpoAttributes.mpoOut;

				return ( new Point( *((Int32*)pmpoOut + 3), *((Int32*)pmpoOut + 4) ) );
			}
		}
	}
}
