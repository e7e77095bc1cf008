/*
 * Fetches the attributes of one destination of a feature. The constructor builds the request from
 * the handle and a single destination index, calls the driver, and leaves the reply in mpoOut. The
 * class has no properties of its own, so the reply can be reached only through the public pointer
 * fields.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Makes the query and holds its buffer pointers. The pointers are public so that callers can
	/// fill in fields directly.
	/// </summary>
	internal class GetFeatureDestinationAttributes
	{
		unsafe public GetFeatureDestinationAttributesIn *mpoIn;
		unsafe public GetFeatureDestinationAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

        unsafe public GetFeatureDestinationAttributes(string psAttachedDisplayName, uint hFeature, int iDestination)
        {
            mpoEscape = new Escape(psAttachedDisplayName);
            mpoIn = (GetFeatureDestinationAttributesIn*)Escape.AllocBuffer(sizeof(GetFeatureDestinationAttributesIn));
            mpoOut = (GetFeatureDestinationAttributesOut*)Escape.AllocBuffer(sizeof(GetFeatureDestinationAttributesOut));
            Escape.InitHeader(mpoIn, EscapeFunction.GETFEATUREDESTINATIONATTRIBUTES, sizeof(GetFeatureDestinationAttributesIn), sizeof(GetFeatureDestinationAttributesOut));
            mpoIn->hFeature = (int)hFeature;
            // Takes one destination index rather than a mask, unlike the Find and Set variants.
            mpoIn->lDestination = iDestination;
            mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
        }

        ~GetFeatureDestinationAttributes()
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
