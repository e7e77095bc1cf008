/*
 * Asks the driver once, in the constructor, whether a feature ID is supported. It uses the same
 * ISFEATURESUPPORTED request and buffer types as IsFeatureSupported. Supported then reads the
 * stored reply, and the finalizer frees both unmanaged buffers.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Support is reported only when the first output Int32 equals exactly 1; any other value means
	/// unsupported.
	/// </summary>
	public class GetFeatureSupport
	{
		Escape mpoEscape;
		unsafe IsFeatureSupportedIn* mpoIn;
		unsafe IsFeatureSupportedOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Boolean Supported { get { return ( *(Int32*)mpoOut == 1 ); } }

		unsafe public GetFeatureSupport(string psAttachedDisplayName, int lFeatureID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsFeatureSupportedIn*)Escape.AllocBuffer(sizeof(IsFeatureSupportedIn));
			mpoOut = (IsFeatureSupportedOut*)Escape.AllocBuffer(sizeof(IsFeatureSupportedOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISFEATURESUPPORTED, sizeof(IsFeatureSupportedIn), sizeof(IsFeatureSupportedOut));
			mpoIn->lFeatureID = lFeatureID;
			// This is the only driver call, and Supported never queries again, so a fresh answer
			// needs a new instance.
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureSupport()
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
