/*
 * Builds a TheatreVue destination change on a SetFeatureDestinationsAttributes request. The
 * setters write filtering at offset 28, the mode at 1056 to 1068 and the orientation at 1088, and
 * each ORs its bit into the mask at offset 24. Apply, Reset and Test forward to the request, and
 * AppliedAttributes reads the first Int32 of the output block.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	public class SetTheatreVueDestinationsAttributes
	{
		public const Int32 ATTRIBID_DEST_THEATREVUE_FILTERING				= 1 << 0;
		public const Int32 ATTRIBID_DEST_THEATREVUE_MODE					= 1 << 1;
		public const Int32 ATTRIBID_DEST_THEATREVUE_ORIENTATION				= 1 << 2;

		public const Int32 THEATREVUE_ORIENTATION_0							= 1;
		public const Int32 THEATREVUE_ORIENTATION_90						= 2;
		public const Int32 THEATREVUE_ORIENTATION_180						= 3;
		public const Int32 THEATREVUE_ORIENTATION_270						= 4;

		public const Int32	THEATREVUE_FILTERING_NONE						= 1 << 0;
		public const Int32	THEATREVUE_FILTERING_BILINEAR					= 1 << 1;

		public SetTheatreVueDestinationsAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fDestinations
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
			get{ return mpoAttributes.CompletionTasks;}
		}
		public unsafe Int32 AppliedAttributes
		{
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}
		/// <summary>
		/// Offset 28 takes one of the THEATREVUE_FILTERING values, 1 or 2.
		/// </summary>
		public unsafe Int32 Filtering
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 28)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_THEATREVUE_FILTERING;
			}
		}
		/// <summary>
		/// Mode fields go to 1056 to 1068 in width, height, depth, refresh order. The output layout
		/// read by the get class starts the selected mode at 1032, so those offsets cannot be
		/// reused here.
		/// </summary>
		public unsafe DisplayMode SelectedMode
		{
			set{
				DisplayMode toMode = value;
				unsafe
				{
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +1056) = toMode.iDisplayWidth	;
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +1060) = toMode.iDisplayHeight	;
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +1064) = toMode.iPixelDepth	;
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +1068) = toMode.iRefreshRate	;
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +24)		|= ATTRIBID_DEST_THEATREVUE_MODE;
				}
			}

		}
		/// <summary>
		/// Offset 1088 takes a THEATREVUE_ORIENTATION code from 1 to 4, and the value is not
		/// checked.
		/// </summary>
		public unsafe Int32   SelectedOrientation
		{
			set{
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +1088) =   value;
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +24)		|= ATTRIBID_DEST_THEATREVUE_ORIENTATION;
			}

		}
		private SetFeatureDestinationsAttributes	mpoAttributes;
	//	end class SetTheatreVueDestinationsAttributes
	}
//	end namespace
}
