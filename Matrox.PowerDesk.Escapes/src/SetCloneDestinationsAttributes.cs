/*
 * Sets clone options on a feature's destinations by writing into a wrapped
 * SetFeatureDestinationsAttributes request. Each setter stores its value in a fixed Int32 slot and
 * ORs its ATTRIBID bit into slot 6. Test, Reset and Apply pass straight through to the wrapped
 * object.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class SetCloneDestinationsAttributes
	{
		public const int ATTRIBID_DEST_CLONE_METHOD = 0x00000001;
		public const int ATTRIBID_DEST_CLONE_USEPRESCALE = 0x00000002;

		public const int CLONE_METHOD_MAXPERF = 0x00000001;
		public const int CLONE_METHOD_MAXQUALITY = 0x00000002;

		private SetFeatureDestinationsAttributes mpoAttributes;

		public SetCloneDestinationsAttributes( String psAttachedDisplayName, UInt32 hFeature, Int32 fDestinations )
		{
			mpoAttributes = new SetFeatureDestinationsAttributes( psAttachedDisplayName, hFeature, fDestinations );
		}

		//
		// Escape methods...
		//

		public Boolean Test() { return ( mpoAttributes.Test() ); }
		public Boolean Reset() { return ( mpoAttributes.Reset() ); }

		public Boolean Apply() { return ( mpoAttributes.Apply() ); }

		//
		// Retrieved information properties...
		//

		public gcDrvCompletionTask[] CompletionTasks { get { return ( mpoAttributes.CompletionTasks ); } }
		/// <summary>
		/// Slot 0 of the output holds the bit mask of attributes the driver applied.
		/// </summary>
		public unsafe Int32 AppliedAttributes { get { return ( *(Int32*)mpoAttributes.mpoOut ); } }

		//
		// Input properties...
		//

		public unsafe Int32 Method
		{
			// The method value goes to slot 7. Setting it twice keeps the last value, and the flag
			// bit stays set either way.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 7) = value;
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_DEST_CLONE_METHOD;
			}
		}

		public unsafe Boolean AllowPreScale
		{
			// The flag is stored as 1 or 0 in slot 8. If Method is also set, slot 6 holds 1 | 2 =
			// 3.
			set
			{
				*((Int32*)(mpoAttributes.mpoIn) + 8) = ( value ? 1 : 0 );
				*((Int32*)(mpoAttributes.mpoIn) + 6) |= ATTRIBID_DEST_CLONE_USEPRESCALE;
			}
		}
	}
}
