/*
 * Fetches the instance handles for a feature ID through an escape on the named attached display.
 * Construction sends the request at once. FeatureHandles then copies the handles from the native
 * output buffer, which the finalizer frees.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class GetFeatureInstanceHandles
	{
		Escape mpoEscape;
		unsafe GetFeatureInstanceHandlesIn* mpoIn;
		unsafe GetFeatureInstanceHandlesOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Array FeatureHandles
		{
			// Handles start at Int32 slot 1, and uiCount of them are read, so a count of 0 gives
			// an empty array. The result is typed as UInt32[] and is built anew on every read.
			get
			{
				ArrayList					   poFeatureHandles;
				GetFeatureInstanceHandlesOut* pmpoOut;
				Int32						   iLoop;

				poFeatureHandles = new ArrayList();

				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poFeatureHandles.Add( (UInt32)((Int32*)pmpoOut)[iLoop + 1] );

				return ( poFeatureHandles.ToArray( typeof( UInt32 ) ) );
			}
		}

		unsafe public GetFeatureInstanceHandles(string psAttachedDisplayName, int lFeatureID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureInstanceHandlesIn*)Escape.AllocBuffer(sizeof(GetFeatureInstanceHandlesIn));
			mpoOut = (GetFeatureInstanceHandlesOut*)Escape.AllocBuffer(sizeof(GetFeatureInstanceHandlesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATUREINSTANCEHANDLES, sizeof(GetFeatureInstanceHandlesIn), sizeof(GetFeatureInstanceHandlesOut));
			mpoIn->lFeatureID = lFeatureID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureInstanceHandles()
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
