/*
 * Sets DVDMax destination attributes by writing into the wrapped SetFeatureDestinationsAttributes
 * In buffer and forwarding Apply, Reset and Test to it. Each setter stores its value and ORs its
 * bit into the sent-attributes mask at int 6.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class SetDVDMaxDestinationsAttributes
	{
		public const int ATTRIBID_DEST_DVDMAX_ASPECTRATIO = 0x00000001;
		public const int ATTRIBID_DEST_DVDMAX_VIDEORUNNING = 0x00000002;
		public const int ATTRIBID_DEST_DVDMAX_TOGGLESTREAM = 0x00000004;

		public const int DVDMAX_ASPECTRATIO_4X3 = 87381;
		public const int DVDMAX_ASPECTRATIO_16X9 = 116508;

		private SetFeatureDestinationsAttributes mpoAttributes;

		public SetDVDMaxDestinationsAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fSources )
		{
			mpoAttributes = new SetFeatureDestinationsAttributes( psAttachedDisplayName, hFeature, fSources );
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
		/// Out int 0, the applied-attributes mask.
		/// </summary>
		public unsafe Int32 AppliedAttributes { get { return ( *(Int32*)mpoAttributes.mpoOut ); } }

		//
		// Input properties...
		//

		public unsafe int AspectRatio
		{
			// In int 7 is byte 28, the first attribute field.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 7) = value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_DEST_DVDMAX_ASPECTRATIO;
			}
		}

		/// <summary>
		/// In int 9 is byte 36; the flag is stored as 1 or 0.
		/// </summary>
		public unsafe Boolean ToggleStream
		{
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 9) = ( value ? 1 : 0 );
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_DEST_DVDMAX_TOGGLESTREAM;
			}
		}
	}
}
