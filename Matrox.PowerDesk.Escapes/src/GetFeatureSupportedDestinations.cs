/*
 * Queries, through an escape on the named attached display, which destination combinations a
 * feature supports. The constructor sends the request right away. DestinationsCombinations reads
 * the returned values from the native output buffer, which is freed only by the finalizer.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class GetFeatureSupportedDestinations
	{
		Escape mpoEscape;
		unsafe GetFeatureSupportedDestinationsIn*  mpoIn;
		unsafe GetFeatureSupportedDestinationsOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList DestinationsCombinations
		{
			// Each entry stays a signed Int32 rather than being converted to UInt32. uiCount
			// entries are read starting at slot 1, so a count of 2 yields slots 1 and 2.
			get
			{
				ArrayList					   poCombos;
				GetFeatureSupportedDestinationsOut* pmpoOut;
				int							   iLoop;

				poCombos = new ArrayList();

				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poCombos.Add( ((Int32*)pmpoOut)[iLoop + 1] );

				return ( poCombos );
			}
		}

		unsafe public GetFeatureSupportedDestinations(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureSupportedDestinationsIn*)Escape.AllocBuffer(sizeof(GetFeatureSupportedDestinationsIn));
			mpoOut = (GetFeatureSupportedDestinationsOut*)Escape.AllocBuffer(sizeof(GetFeatureSupportedDestinationsOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATURESUPPORTEDDESTINATIONS, sizeof(GetFeatureSupportedDestinationsIn), sizeof(GetFeatureSupportedDestinationsOut));
			mpoIn->hFeature = (int)hFeature;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureSupportedDestinations()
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
