using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Opens the source query; it exposes the source rectangle.
	/// </summary>
	public class GetWelviRiaSourceAttributes
	{
		public const Int32 ATTRIBID_SRC_WELVIRIA_SOURCERECT				= 1;
		public GetWelviRiaSourceAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		iSource
		) {
			mpoAttributes = new GetFeatureSourceAttributes(psAttachedDisplayName,hFeature,iSource);
		}

		/// <summary>
		/// Left, Top, Right, Bottom at 4 to 16, relative to the source display.
		/// </summary>
		public unsafe System.Drawing.Rectangle SourceRect
		{
			get {
				Int32* pRect = (Int32*)((byte*)mpoAttributes.mpoOut + 4);
				return System.Drawing.Rectangle.FromLTRB(pRect[0], pRect[1], pRect[2], pRect[3]);
			}
		}

		private GetFeatureSourceAttributes	mpoAttributes;
	//	end class GetWelviRiaSourceAttributes
	}
//	end namespace
}
