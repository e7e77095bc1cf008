/*
 * Builds a TV-adjust change for a set of destinations on a SetFeatureDestinationsAttributes
 * request. The setters write the display rectangle and the overscan flag into the input block and
 * OR their bits into the mask at offset 24. Test, Reset and Apply forward to the request.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class SetTVAdjustDestinationsAttributes
	{
		public const Int32 ATTRIBID_DEST_ADJUST_TV_BOUNDINGRECT		=1<<0;
		public const Int32 ATTRIBID_DEST_ADJUST_TV_DISPLAYRECT		=1<<1;
		public const Int32 ATTRIBID_DEST_ADJUST_TV_OVERSCAN			=1<<2;


		public SetTVAdjustDestinationsAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fDestinations
		) {
			mpoAttributes = new SetFeatureDestinationsAttributes(psAttachedDisplayName,hFeature,fDestinations);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Test()
		{
			return mpoAttributes.Test();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Reset()
		{
			return mpoAttributes.Reset();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Apply()
		{
			return mpoAttributes.Apply();
		}
		public gcDrvCompletionTask[] CompletionTasks
		{
			get{ return mpoAttributes.CompletionTasks;}
		}
		public unsafe Int32 AppliedAttributes
		{
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}
		/// <summary>
		/// Writes edges, not a size: Left to 44, Top to 48, Right to 52 and Bottom to 56. Right and
		/// Bottom are X+Width and Y+Height, so Rectangle(10, 20, 100, 50) stores 10, 20, 110, 70.
		/// </summary>
		public unsafe Rectangle DisplayRect
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 44)		= value.Left;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 56)		= value.Bottom;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 52)		= value.Right ;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 48)		= value.Top ;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_TV_DISPLAYRECT;
			}
		}
		/// <summary>
		/// Stores 1 or 0 at offset 60 and sets mask bit 4 either way.
		/// </summary>
		public unsafe Boolean Overscan
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 60)		= ( value ? 0x00000001 : 0x00000000 );
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_TV_OVERSCAN;
			}
		}
		private SetFeatureDestinationsAttributes					mpoAttributes;
	//	end class SetTVAdjustDestinationsAttributes
	}
//	end namespace
}
