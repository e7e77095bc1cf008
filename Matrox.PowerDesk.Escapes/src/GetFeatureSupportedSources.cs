/*
 * Asks, through an escape on the named attached display, which source combinations a feature
 * supports. The request is sent during construction, SourcesCombinations reads the results, and
 * the finalizer releases the native buffers.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class GetFeatureSupportedSources
	{
		Escape mpoEscape;
		unsafe GetFeatureSupportedSourcesIn*  mpoIn;
		unsafe GetFeatureSupportedSourcesOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList SourcesCombinations
		{
			// Entries are kept as signed Int32 values, read from Int32 slot 1 up to slot uiCount.
			// Each read returns a new list.
			get
			{
				ArrayList				   poCombos;
				GetFeatureSupportedSourcesOut* pmpoOut;
				int						   iLoop;

				poCombos = new ArrayList();

				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poCombos.Add( ((Int32*)pmpoOut)[iLoop + 1] );

				return ( poCombos );
			}
		}

		unsafe public GetFeatureSupportedSources(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureSupportedSourcesIn*)Escape.AllocBuffer(sizeof(GetFeatureSupportedSourcesIn));
			mpoOut = (GetFeatureSupportedSourcesOut*)Escape.AllocBuffer(sizeof(GetFeatureSupportedSourcesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATURESUPPORTEDSOURCES, sizeof(GetFeatureSupportedSourcesIn), sizeof(GetFeatureSupportedSourcesOut));
			mpoIn->hFeature = (int)hFeature;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureSupportedSources()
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
