using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only opens the source query; it exposes no fields.
	/// </summary>
	public class GetTheatreVueSourceAttributes
	{
		public const Int32 ATTRIBID_SRC_THEATREVUE_SOURCERECT				= 1;
		public GetTheatreVueSourceAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		iSource
		) {
			mpoAttributes = new GetFeatureSourceAttributes(psAttachedDisplayName,hFeature,iSource);
		}

		private GetFeatureSourceAttributes	mpoAttributes;
	//	end class GetTheatreVueSourceAttributes
	}
//	end namespace
}
