/*
 * Reads zoom source settings through a GetFeatureSourceAttributes query built for one feature
 * handle and source. It picks the rectangle and panning style out of that object's output buffer
 * by Int32 offset, and makes no driver call of its own.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class GetZoomSourceAttributes
	{
		public const int ATTRIBID_SRC_ZOOM_SOURECRECT = 0x00000001;
		public const int ATTRIBID_SRC_ZOOM_PANNINGSTYLE = 0x00000002;

		public const int DHZOOM_PANNINGSTYLE_NONE = 0x00000001;
		public const int DHZOOM_PANNINGSTYLE_EDGE = 0x00000002;
		public const int DHZOOM_PANNINGSTYLE_CENTER = 0x00000003;

		private GetFeatureSourceAttributes mpoAttributes;

		public GetZoomSourceAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 iSource )
		{
			mpoAttributes = new GetFeatureSourceAttributes( psAttachedDisplayName, hFeature, iSource );
		}

		//
		// Retrieved information properties...
		//

		/// <summary>
		/// Slots 1 to 4 hold Left, Top, Right and Bottom, relative to the source display.
		/// </summary>
		public unsafe Rectangle SourceRect { get { return ( Rectangle.FromLTRB( *((Int32*)(mpoAttributes.mpoOut) + 1), *((Int32*)(mpoAttributes.mpoOut) + 2), *((Int32*)(mpoAttributes.mpoOut) + 3), *((Int32*)(mpoAttributes.mpoOut) + 4) ) ); } }
		/// <summary>
		/// Slot 5, just past the four rectangle edges, is returned as a raw Int32, exactly as the
		/// driver left it.
		/// </summary>
		public unsafe int PanningStyle { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 5) ); } }
	}
}
