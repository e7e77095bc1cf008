/*
 * Sends one ISFEATURESUPPORTED request for a feature ID when constructed, and keeps the reply in
 * an unmanaged output buffer that Supported reads and the finalizer frees.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only a first output Int32 of exactly 1 counts as supported.
	/// </summary>
	public class IsFeatureSupported
	{
		Escape mpoEscape;
		unsafe IsFeatureSupportedIn* mpoIn;
		unsafe IsFeatureSupportedOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Boolean Supported { get { return ( *(Int32*)mpoOut == 1 ); } }

		unsafe public IsFeatureSupported(string psAttachedDisplayName, int lFeatureID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsFeatureSupportedIn*)Escape.AllocBuffer(sizeof(IsFeatureSupportedIn));
			mpoOut = (IsFeatureSupportedOut*)Escape.AllocBuffer(sizeof(IsFeatureSupportedOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISFEATURESUPPORTED, sizeof(IsFeatureSupportedIn), sizeof(IsFeatureSupportedOut));
			mpoIn->lFeatureID = lFeatureID;
			// The request is sent here only, so later reads of Supported reuse this reply; a
			// changed driver state needs a new instance.
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsFeatureSupported()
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
