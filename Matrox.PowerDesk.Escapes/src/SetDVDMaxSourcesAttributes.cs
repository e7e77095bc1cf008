/*
 * Sets DVDMax options on a feature's sources through a wrapped SetFeatureSourcesAttributes
 * request. The four setters write slots 7 to 10 and mark what they set in the slot 6 mask, and the
 * setters themselves make no driver call.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class SetDVDMaxSourcesAttributes
	{
		/// <summary>
		/// These are distinct bits (1, 2, 4, 8), so they can be ORed together in slot 6. The
		/// DVDMAX_ constants below are whole values stored in a slot instead.
		/// </summary>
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

		private SetFeatureSourcesAttributes mpoAttributes;

		public SetDVDMaxSourcesAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fSources )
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
		/// <summary>
		/// Slot 0 of the wrapped output is read as the applied-attributes mask, which can be tested
		/// against the ATTRIBID_SRC_DVDMAX bits.
		/// </summary>
		public unsafe Int32 AppliedAttributes { get { return ( *(Int32*)mpoAttributes.mpoOut ); } }

		//
		// Input properties...
		//

		public unsafe Boolean PreserveCropping
		{
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 7) = ( value ? 1 : 0 );
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_DVDMAX_PRESERVECROPPING;
			}
		}

		public unsafe Int32 PreserveAspectRatio
		{
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 8) =  value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_DVDMAX_PRESERVEASPECTRATIO;
			}
		}

		public unsafe Int32 SyncMethod
		{
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 9) =  value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_DVDMAX_SYNCMETHOD;
			}
		}

		/// <summary>
		/// Setting only PreserveCropping and ChangeFieldOrder leaves slot 6 at 1 | 8 = 9, and slots
		/// 8 and 9 are not written by this class.
		/// </summary>
		public unsafe Boolean ChangeFieldOrder
		{
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 10) = ( value ? 1 : 0 );
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_SRC_DVDMAX_CHANGEFIELDORDER;
			}
		}
	}
}
