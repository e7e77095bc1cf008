/*
 * Reports which attributes of a feature can be adjusted on the chosen destinations. The
 * constructor sends one request carrying the handle and destination mask and keeps the reply.
 * AdjustableAttributes reinterprets the start of the output buffer as an int. Each instance holds
 * two unmanaged buffers until the finalizer frees them.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The adjustable attribute mask for destinations is output word 0 and is read without calling
	/// the driver.
	/// </summary>
	public class FindFeatureDestinationsAdjustableAttributes
	{
		unsafe private Escape mpoEscape;
		unsafe private FindFeatureDestinationsAdjustableAttributesIn *mpoIn;
		unsafe private FindFeatureDestinationsAdjustableAttributesOut *mpoOut;
		
		#region Public properties

		unsafe public int AdjustableAttributes
		{
			get 
			{
				return *( int* ) mpoOut;
			}
		}

		#endregion

		unsafe public FindFeatureDestinationsAdjustableAttributes(string psAttachedDisplayName, uint hFeature, int fDestinations)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (FindFeatureDestinationsAdjustableAttributesIn*)Escape.AllocBuffer(sizeof(FindFeatureDestinationsAdjustableAttributesIn));
			mpoOut = (FindFeatureDestinationsAdjustableAttributesOut*)Escape.AllocBuffer(sizeof(FindFeatureDestinationsAdjustableAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES, sizeof(FindFeatureDestinationsAdjustableAttributesIn), sizeof(FindFeatureDestinationsAdjustableAttributesOut));
			mpoIn->oRequest.hFeature = (int)hFeature;
			// The mask is forwarded without checks, so the driver receives whatever value the
			// caller gives, including zero.
			mpoIn->oRequest.fOutputs = fDestinations;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~FindFeatureDestinationsAdjustableAttributes()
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
