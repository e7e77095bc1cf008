/*
 * Sets the TheatreVue source rectangle for the sources in fSources through a
 * SetFeatureSourcesAttributes request. The setter fills offsets 28 to 40 and ORs mask bit 1 at
 * offset 24. Apply, Reset and Test pass through to the request.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Matrox.PowerDesk.Escapes
{
	public class SetTheatreVueSourcesAttributes
	{
		public const Int32 ATTRIBID_SRC_THEATREVUE_SOURCERECT				= 1;
		public SetTheatreVueSourcesAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fSources
		) {
			mpoAttributes = new SetFeatureSourcesAttributes(psAttachedDisplayName,hFeature,fSources);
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
		/// Left goes to 28, Top to 32, Right to 36 and Bottom to 40, with Right and Bottom taken as
		/// X+Width and Y+Height. Rectangle(0, 0, 640, 480) stores 0, 0, 640, 480.
		/// </summary>
		public unsafe Rectangle  SourceRect
		{
			set{
				*(Int32*) ( (byte*)mpoAttributes.mpoIn +40) = value.Bottom;
				*(Int32*) ( (byte*)mpoAttributes.mpoIn +28) = value.Left;
				*(Int32*) ( (byte*)mpoAttributes.mpoIn +36) = value.Right;
				*(Int32*) ( (byte*)mpoAttributes.mpoIn +32) = value.Top;
				*(Int32*) ( (byte*)mpoAttributes.mpoIn +24) |= ATTRIBID_SRC_THEATREVUE_SOURCERECT ; 
			}
		}
		/// <summary>
		/// Apply, Reset and Test all return the request's result unchanged, marshalled as one byte.
		/// </summary>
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
		
		private SetFeatureSourcesAttributes	mpoAttributes;
	//	end class SetTheatreVueSourcesAttributes
	}
//	end namespace
}
