/*
 * Reads a feature destination's zoom filtering setting from Int32 slot 1 of a wrapped
 * GetFeatureDestinationAttributes query made with the same arguments. The value is returned as is,
 * for comparison with the DHZOOM_FILTERING_ constants.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetZoomDestinationAttributes
	{
		public const int ATTRIBID_DEST_ZOOM_FILTERING = 0x00000001;

		public const int DHZOOM_FILTERING_NONE = 0x00000001;
		public const int DHZOOM_FILTERING_BILINEAR = 0x00000002;

		private GetFeatureDestinationAttributes mpoAttributes;

		public GetZoomDestinationAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 iDestination )
		{
			mpoAttributes = new GetFeatureDestinationAttributes( psAttachedDisplayName, hFeature, iDestination );
		}

		//
		// Retrieved information properties...
		//

		public unsafe int Filtering { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 1) ); } }
	}
}
