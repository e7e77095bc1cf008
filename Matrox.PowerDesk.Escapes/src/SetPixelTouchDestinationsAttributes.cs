/*
 * Collects PixelTouch destination settings into the input block of a
 * SetFeatureDestinationsAttributes request and forwards Test, Reset and Apply to it. Each setter
 * writes an Int32 at offset 28, 32 or 36 and ORs its bit into the mask at offset 24.
 * AppliedAttributes reads the first Int32 of the output block.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	public class SetPixelTouchDestinationsAttributes
	{
		/// <summary>
		/// These mask bits are 1&lt;&lt;16 to 1&lt;&lt;18, that is 65536, 131072 and 262144, not
		/// the low bits the other feature classes use.
		/// </summary>
		public const Int32 ATTRIBID_DEST_PIXELTOUCH_SUPPORTEDTYPES		= 1 << 16;
		public const Int32 ATTRIBID_DEST_PIXELTOUCH_CURTYPE				= 1 << 17;
		public const Int32 ATTRIBID_DEST_PIXELTOUCH_PANNINGSTYLE		= 1 << 18;
		public const Int32 PIXELTOUCH_TYPE_HARDWARE						= 1 << 0;
		public const Int32 PIXELTOUCH_PANNINGSTYLE_NONE					= 1 << 0;
		public const Int32 PIXELTOUCH_PANNINGSTYLE_EDGE					= 1 << 1;
		/// <summary>
		/// CENTER is 3, not a single-bit value like NONE (1) and EDGE (2).
		/// </summary>
		public const Int32 PIXELTOUCH_PANNINGSTYLE_CENTER				= 3;

		public SetPixelTouchDestinationsAttributes(
			String	psAttachedDisplayName,
			UInt32	hFeature,
			Int32	fDestinations
		) {
			mpoAttributes = new SetFeatureDestinationsAttributes(psAttachedDisplayName,hFeature,fDestinations);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Apply()
		{
			return mpoAttributes.Apply();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Reset()
		{
			return mpoAttributes.Reset();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Test()
		{
			return mpoAttributes.Test();
		}
		public gcDrvCompletionTask[] CompletionTasks
		{
			get{return mpoAttributes.CompletionTasks;}
		}
		public unsafe Int32 AppliedAttributes
		{
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}
		/// <summary>
		/// Stored unchecked. PIXELTOUCH_TYPE_HARDWARE (1) is the only type value defined here.
		/// </summary>
		public unsafe Int32 SupportedZoomTypes
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 28)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_PIXELTOUCH_SUPPORTEDTYPES;
			}
		}
		public unsafe Int32 ZoomType
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 32)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_PIXELTOUCH_CURTYPE;
			}
		}

		/// <summary>
		/// Offset 36 takes one of the PIXELTOUCH_PANNINGSTYLE values.
		/// </summary>
		public unsafe Int32 PanningStyle
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 36)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_PIXELTOUCH_PANNINGSTYLE;
			}
		}
		private SetFeatureDestinationsAttributes	mpoAttributes;
	//	end class SetPixelTouchDestinationsAttributes
	}
//	end namespace
}
