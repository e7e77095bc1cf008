/*
 * Sets the zoom source rectangle and panning style for a feature's sources by writing Int32 slots
 * of a wrapped SetFeatureSourcesAttributes request. Slots 7 to 11 use the same order (Left, Top,
 * Right, Bottom, panning style) that GetZoomSourceAttributes reads from slots 1 to 5.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class SetZoomSourcesAttributes
	{
		public const int ATTRIBID_SRC_ZOOM_SOURECRECT = 0x00000001;
		public const int ATTRIBID_SRC_ZOOM_PANNINGSTYLE = 0x00000002;

		public const int DHZOOM_PANNINGSTYLE_NONE = 0x00000001;
		public const int DHZOOM_PANNINGSTYLE_EDGE = 0x00000002;
		public const int DHZOOM_PANNINGSTYLE_CENTER = 0x00000003;

		private SetFeatureSourcesAttributes mpoAttributes;

		public SetZoomSourcesAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fSources )
		{
			mpoAttributes = new SetFeatureSourcesAttributes( psAttachedDisplayName, hFeature, fSources );
		}

		//
		// Escape methods...
		//

		public Boolean Apply() { return ( mpoAttributes.Apply() ); }
		public Boolean Reset() { return ( mpoAttributes.Reset() ); }

		public Boolean Test() { return ( mpoAttributes.Test() ); }

		//
		// Retrieved information properties...
		//

		public gcDrvCompletionTask[] CompletionTasks { get { return ( mpoAttributes.CompletionTasks ); } }
		public unsafe Int32 AppliedAttributes { get { return ( *(Int32*)mpoAttributes.mpoOut ); } }

		//
		// Input properties...
		//

		public unsafe Rectangle SourceRect
		{
			// Edges go to slots 7 to 10 as Left, Top, Right, Bottom. Right and Bottom are X +
			// Width and Y + Height, so Rectangle(10, 20, 100, 50) writes 10, 20, 110, 70.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 10) = value.Bottom;
				*((Int32*)(mpoAttributes.mpoIn) + 7) = value.Left;
				*((Int32*)(mpoAttributes.mpoIn) + 9) = value.Right;
				*((Int32*)(mpoAttributes.mpoIn) + 8) = value.Top;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_ZOOM_SOURECRECT;
			}
		}

		public unsafe Int32 PanningStyle
		{
			// Setting both properties leaves slot 6 at 1 | 2 = 3.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 11) =  value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_ZOOM_PANNINGSTYLE;
			}
		}
	}
}
