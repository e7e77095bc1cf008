/*
 * Sends an escape request on the named attached display asking which attributes a feature supports
 * for a set of sources. The constructor allocates the native input and output buffers, fills the
 * header and request, and makes the call at once, so SupportedAttributes can be read as soon as
 * construction returns. The finalizer frees both buffers.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class FindFeatureSourceSupportedAttributes
	{
		Escape mpoEscape;
		unsafe FindFeatureSourceSupportedAttributesIn* mpoIn;
		unsafe FindFeatureSourceSupportedAttributesOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Int32 SupportedAttributes { get { return *(Int32*)mpoOut; } }

		unsafe public FindFeatureSourceSupportedAttributes(string psAttachedDisplayName, uint hFeature, int fSources)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (FindFeatureSourceSupportedAttributesIn*)Escape.AllocBuffer(sizeof(FindFeatureSourceSupportedAttributesIn));
			mpoOut = (FindFeatureSourceSupportedAttributesOut*)Escape.AllocBuffer(sizeof(FindFeatureSourceSupportedAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.FINDFEATURESOURCESUPPORTEDATTRIBUTES, sizeof(FindFeatureSourceSupportedAttributesIn), sizeof(FindFeatureSourceSupportedAttributesOut));
			// The unsigned handle is cast to int for the request field. In the default unchecked
			// context, values above Int32.MaxValue keep their bit pattern and become negative.
			mpoIn->oRequest.hFeature = (int)hFeature;
			mpoIn->oRequest.fOutputs = fSources;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~FindFeatureSourceSupportedAttributes()
		{
			Release();
		}

		unsafe private void Release()
		{
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}
	}
}
