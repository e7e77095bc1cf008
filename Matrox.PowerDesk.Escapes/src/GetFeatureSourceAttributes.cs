/*
 * Fetches the attributes of one source of a feature. The constructor stores the handle and source
 * index and calls the driver once. Both buffers stay reachable through the public pointers until
 * the finalizer frees them.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Makes the query and holds its pointers. The public fields let callers read the driver's
	/// structures directly.
	/// </summary>
	internal class GetFeatureSourceAttributes
	{
		/// <summary>
		/// Public, so the input stays readable after the constructor has sent it.
		/// </summary>
		unsafe public GetFeatureSourceAttributesIn *mpoIn;
		unsafe public GetFeatureSourceAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

		unsafe public GetFeatureSourceAttributes(string psAttachedDisplayName, uint hFeature, int iSource)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureSourceAttributesIn*)Escape.AllocBuffer(sizeof(GetFeatureSourceAttributesIn));
			mpoOut = (GetFeatureSourceAttributesOut*)Escape.AllocBuffer(sizeof(GetFeatureSourceAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATURESOURCEATTRIBUTES, sizeof(GetFeatureSourceAttributesIn), sizeof(GetFeatureSourceAttributesOut));
			mpoIn->hFeature = (int)hFeature;
			// iSource is a single index, in the same way that the destination counterpart takes
			// one index.
			mpoIn->lSource = iSource;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureSourceAttributes()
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
