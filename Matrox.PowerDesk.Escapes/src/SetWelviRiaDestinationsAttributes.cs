/*
 * Builds a destinations-set request whose setters write into the input block of a
 * SetFeatureDestinationsAttributes: Filtering at offset 28 and the four mode fields from 1056 to
 * 1068. Each setter also ORs its bit into the mask at offset 24. Apply, Test and Reset pass
 * straight through, and AppliedAttributes reads the first Int32 of the output block.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Wraps a destinations-set request for filtering and mode, with the mode written at 1056 to
	/// 1068.
	/// </summary>
	public class SetWelviRiaDestinationsAttributes
	{
		public const Int32 ATTRIBID_DEST_WELVIRIA_FILTERING				= 1 << 0;
		public const Int32 ATTRIBID_DEST_WELVIRIA_MODE					= 1 << 1;

		/// <summary>
		/// Filtering codes are single bits (NONE is 1, BILINEAR is 2), so a value of 0 names
		/// neither.
		/// </summary>
		public const Int32	WELVIRIA_FILTERING_NONE						= 1 << 0;
		public const Int32	WELVIRIA_FILTERING_BILINEAR					= 1 << 1;

		public SetWelviRiaDestinationsAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fDestinations
		) {
			// Every setter and getter below dereferences this object's blocks, so it must be
			// created first.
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
			// Compare this result against the ATTRIBID_DEST_WELVIRIA_ bits.
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}

		public unsafe Int32 Filtering
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 28)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_WELVIRIA_FILTERING;
			}
		}
		/// <summary>
		/// All four mode fields are written together under one mask bit, so set the whole
		/// DisplayMode.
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
				 *(Int32*) ( (byte*)mpoAttributes.mpoIn +24)		|= ATTRIBID_DEST_WELVIRIA_MODE;
				}
			}

		}

		private SetFeatureDestinationsAttributes	mpoAttributes;
	//	end class SetWelviRiaDestinationsAttributes
	}
//	end namespace
}
