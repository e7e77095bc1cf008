using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only opens the source query; it exposes no fields.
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

		private GetFeatureSourceAttributes	mpoAttributes;
	//	end class GetWelviRiaSourceAttributes
	}
//	end namespace
}
