/*
 * Asks, through an escape on the named attached display, for the stack of features at one
 * destination. The constructor fills the request and makes the call immediately. Features later
 * copies the returned handles out of the native output buffer, which stays allocated until the
 * finalizer frees it.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class GetFeatureDestinationStack
	{
		Escape mpoEscape;
		unsafe GetFeatureDestinationStackIn* mpoIn;
		unsafe GetFeatureDestinationStackOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList Features
		{
			// Item i sits in Int32 slot i + 1 of the output buffer, after the leading slot. With
			// uiCount 3, slots 1, 2 and 3 are copied, each reinterpreted as UInt32. Every read
			// builds a fresh list.
			get
			{
				ArrayList		   poFeatures;
				GetFeatureDestinationStackOut* pmpoOut;
				int				   iLoop;

				poFeatures = new ArrayList();

				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poFeatures.Add( (UInt32)((Int32*)pmpoOut)[iLoop + 1] );

				return ( poFeatures );
			}
		}

		unsafe public GetFeatureDestinationStack(string psAttachedDisplayName, int iDestination)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureDestinationStackIn*)Escape.AllocBuffer(sizeof(GetFeatureDestinationStackIn));
			mpoOut = (GetFeatureDestinationStackOut*)Escape.AllocBuffer(sizeof(GetFeatureDestinationStackOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATUREDESTINATIONSTACK, sizeof(GetFeatureDestinationStackIn), sizeof(GetFeatureDestinationStackOut));
			mpoIn->lDestination = iDestination;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureDestinationStack()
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
