/*
 * Reads a feature destination's clone-method and prescale settings. It wraps a
 * GetFeatureDestinationAttributes query made with the same arguments and picks fixed Int32 slots
 * out of its output buffer.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetCloneDestinationAttributes
	{
		public const int ATTRIBID_DEST_CLONE_METHOD = 0x00000001;
		public const int ATTRIBID_DEST_CLONE_USEPRESCALE = 0x00000002;

		public const int CLONE_METHOD_MAXPERF = 0x00000001;
		public const int CLONE_METHOD_MAXQUALITY = 0x00000002;

		private GetFeatureDestinationAttributes mpoAttributes;

		public GetCloneDestinationAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 iDestination )
		{
			mpoAttributes = new GetFeatureDestinationAttributes( psAttachedDisplayName, hFeature, iDestination );
		}

		//
		// Retrieved information properties...
		//

		public unsafe Int32 Method { get { return ( *((Int32*)(mpoAttributes.mpoOut) + 1) ); } }
		/// <summary>
		/// Any nonzero value in slot 2 counts as true, not only 1.
		/// </summary>
		public unsafe Boolean AllowPreScale { get { return ( (*((Int32*)(mpoAttributes.mpoOut) + 2)) != 0 ); } }
	}
}
