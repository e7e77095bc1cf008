/*
 * Sets zoom filtering on a feature's destinations through a wrapped
 * SetFeatureDestinationsAttributes request. It writes the setting into the input buffer and passes
 * Test, Reset and Apply straight through.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class SetZoomDestinationsAttributes
	{
		public const int ATTRIBID_DEST_ZOOM_FILTERING = 0x00000001;

		public const int DHZOOM_FILTERING_NONE = 0x00000001;
		public const int DHZOOM_FILTERING_BILINEAR = 0x00000002;

		private SetFeatureDestinationsAttributes mpoAttributes;

		public SetZoomDestinationsAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fDestinations )
		{
			mpoAttributes = new SetFeatureDestinationsAttributes( psAttachedDisplayName, hFeature, fDestinations );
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
		/// <summary>
		/// Slot 0 of the wrapped output is read as the bit mask of applied attributes.
		/// </summary>
		public unsafe Int32 AppliedAttributes { get { return ( *(Int32*)mpoAttributes.mpoOut ); } }

		//
		// Input properties...
		//

		public unsafe Int32 Filtering
		{
			// The filtering value, for example DHZOOM_FILTERING_BILINEAR (2), goes whole into slot
			// 7, while slot 6 gets only bit 1 ORed in.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 7) = value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_DEST_ZOOM_FILTERING;
			}
		}
	}
}
