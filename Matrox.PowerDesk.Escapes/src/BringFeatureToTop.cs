/*
 * Asks the driver to bring a feature, given by its handle, to the top on a set of destinations.
 * The constructor allocates both buffers, fills the header and request, and makes the first call.
 * Bring repeats that call with the same input, and the finalizer frees the buffers.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Call Bring before reading DestinationsBroughtToTop. The count is only the first output word
	/// of the most recent call.
	/// </summary>
	public class BringFeatureToTop
	{
		unsafe private Escape mpoEscape;
		unsafe private BringFeatureToTopIn *mpoIn;
		unsafe private BringFeatureToTopOut *mpoOut;

		unsafe public void Bring ()
		{

			// Resends the request as the constructor built it, so the handle and destination mask
			// stay the same on every call.
			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*) mpoOut);
		}

		#region Public properties

		unsafe public int DestinationsBroughtToTop
		{
			get 
			{
				return *( int* ) mpoOut;
			}
		}

		#endregion

		unsafe public BringFeatureToTop(string psAttachedDisplayName, uint hFeature, int fDestinations)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (BringFeatureToTopIn*)Escape.AllocBuffer(sizeof(BringFeatureToTopIn));
			mpoOut = (BringFeatureToTopOut*)Escape.AllocBuffer(sizeof(BringFeatureToTopOut));
			Escape.InitHeader(mpoIn, EscapeFunction.BRINGFEATURETOTOP, sizeof(BringFeatureToTopIn), sizeof(BringFeatureToTopOut));
			mpoIn->oRequest.hFeature = (int)hFeature;
			mpoIn->oRequest.fOutputs = fDestinations;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~BringFeatureToTop()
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
