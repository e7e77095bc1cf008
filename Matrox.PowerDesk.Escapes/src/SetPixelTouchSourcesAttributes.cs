/*
 * Collects PixelTouch source settings into a SetFeatureSourcesAttributes request for the sources
 * given by fSources. Each setter writes its value at a fixed offset of the input block and ORs its
 * bit into the mask at offset 24. Apply, Reset and Test pass through, and AppliedAttributes reads
 * the first output Int32.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class SetPixelTouchSourcesAttributes
	{
		/// <summary>
		/// Mask bits 1, 2 and 4, one for each of the three setters.
		/// </summary>
		public const Int32 ATTRIBID_SRC_PIXELTOUCH_SUPZOOMS	= 1 << 0;
		public const Int32 ATTRIBID_SRC_PIXELTOUCH_CURZOOM	= 1 << 1;
		public const Int32 ATTRIBID_SRC_PIXELTOUCH_ORIGIN	= 1 << 2;
		/// <summary>
		/// Zoom values are single bits, 2 and 4, so SupportedZoomFactors can combine them: both
		/// together give 6.
		/// </summary>
		public const Int32 PIXELTOUCH_ZOOMx2			= 1 << 1;
		public const Int32 PIXELTOUCH_ZOOMx4			= 1 << 2 ;

		public SetPixelTouchSourcesAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fSources
		) {
			mpoAttributes = new SetFeatureSourcesAttributes(psAttachedDisplayName,hFeature,fSources);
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
			get{ return mpoAttributes.CompletionTasks;}
		}
		public unsafe Int32 AppliedAttributes
		{
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}
		public unsafe Int32 SupportedZoomFactors
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 28)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_SRC_PIXELTOUCH_SUPZOOMS;
			}
		}
		public unsafe Int32 ZoomFactor
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 32)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_SRC_PIXELTOUCH_CURZOOM;
			}
		}
		/// <summary>
		/// X goes to 36 and Y to 40, and a single bit covers both, so this setter always writes the
		/// pair together.
		/// </summary>
		public unsafe Point Origin
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 36)		= value.X;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 40)		= value.Y;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_SRC_PIXELTOUCH_ORIGIN;
			}
		}
		private SetFeatureSourcesAttributes mpoAttributes;
	//	end class SetPixelTouchSourcesAttributes
	}
//	end namespace
}
