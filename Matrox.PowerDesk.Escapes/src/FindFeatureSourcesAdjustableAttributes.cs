/*
 * Mirrors the destination query for sources. The constructor places the handle and the source mask
 * in the request and calls the driver once, and AdjustableAttributes returns the first word of the
 * reply. The buffers stay allocated until the finalizer calls Release.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The adjustable attribute mask is output word 0. It is valid only after the escape has run.
	/// </summary>
	public class FindFeatureSourcesAdjustableAttributes
	{
		unsafe private Escape mpoEscape;
		unsafe private FindFeatureSourcesAdjustableAttributesIn *mpoIn;
		unsafe private FindFeatureSourcesAdjustableAttributesOut *mpoOut;
		
		#region Public properties

		unsafe public int AdjustableAttributes
		{
			get 
			{
				return  ( *( int* ) mpoOut );
			}
		}

		#endregion

		unsafe public FindFeatureSourcesAdjustableAttributes(string psAttachedDisplayName, uint hFeature, int fSources)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (FindFeatureSourcesAdjustableAttributesIn*)Escape.AllocBuffer(sizeof(FindFeatureSourcesAdjustableAttributesIn));
			mpoOut = (FindFeatureSourcesAdjustableAttributesOut*)Escape.AllocBuffer(sizeof(FindFeatureSourcesAdjustableAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.FINDFEATURESOURCESADJUSTABLEATTRIBUTES, sizeof(FindFeatureSourcesAdjustableAttributesIn), sizeof(FindFeatureSourcesAdjustableAttributesOut));
			mpoIn->oRequest.hFeature = (int)hFeature;
			// The source mask goes into the field named fOutputs, the same request slot that the
			// destination queries use for their mask.
			mpoIn->oRequest.fOutputs = fSources;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~FindFeatureSourcesAdjustableAttributes()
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
