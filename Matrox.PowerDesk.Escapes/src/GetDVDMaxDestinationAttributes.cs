/*
 * Reads DVDMax destination settings. It wraps a GetFeatureDestinationAttributes query built from
 * the same arguments and reads Int32 slots 1 and 2 of its output buffer as the aspect ratio and
 * video-running values.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetDVDMaxDestinationAttributes
	{
		public const int ATTRIBID_DEST_DVDMAX_ASPECTRATIO = 0x00000001;
		public const int ATTRIBID_DEST_DVDMAX_VIDEORUNNING = 0x00000002;
		public const int ATTRIBID_DEST_DVDMAX_TOGGLESTREAM = 0x00000004;

		public const int DVDMAX_ASPECTRATIO_4X3 = 87381;
		public const int DVDMAX_ASPECTRATIO_16X9 = 116508;

		private GetFeatureDestinationAttributes mpoAttributes;

		public GetDVDMaxDestinationAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fSources )
		{
			mpoAttributes = new GetFeatureDestinationAttributes( psAttachedDisplayName, hFeature, fSources );
		}

		//
		// Retrieved information properties...
		//

		public unsafe int AspectRatio { get {return ( *((Int32*)(mpoAttributes.mpoOut) + 1) ); }}

		/// <summary>
		/// Returned as the raw Int32, with no conversion to a Boolean.
		/// </summary>
		public unsafe int VideoRunning { get {return ( *((Int32*)(mpoAttributes.mpoOut) + 2) ); }}
	}
}
