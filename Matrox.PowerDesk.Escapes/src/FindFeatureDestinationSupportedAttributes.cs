/*
 * Queries which attributes a feature supports on a set of destinations. The constructor does the
 * whole exchange once: it allocates the buffers, fills the header, stores the handle and
 * destination mask, and calls the driver. SupportedAttributes only reads the stored reply, so a
 * new instance is needed to see later changes.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Returns the supported attribute mask from output word 0 of the last driver call.
	/// </summary>
	public class FindFeatureDestinationSupportedAttributes
	{
		unsafe private Escape mpoEscape;
		unsafe private FindFeatureDestinationSupportedAttributesIn *mpoIn;
		unsafe private FindFeatureDestinationSupportedAttributesOut *mpoOut;
		
		#region Public properties

		public unsafe int SupportedAttributes
		{
			get 
			{
				return  ( *( int* ) mpoOut ) ;
			}
		}

		#endregion

		unsafe public FindFeatureDestinationSupportedAttributes(string psAttachedDisplayName, uint hFeature, int fDestinations)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (FindFeatureDestinationSupportedAttributesIn*)Escape.AllocBuffer(sizeof(FindFeatureDestinationSupportedAttributesIn));
			mpoOut = (FindFeatureDestinationSupportedAttributesOut*)Escape.AllocBuffer(sizeof(FindFeatureDestinationSupportedAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES, sizeof(FindFeatureDestinationSupportedAttributesIn), sizeof(FindFeatureDestinationSupportedAttributesOut));
			// In the default unchecked context the uint handle keeps its bits when cast to int, so
			// 0x80000000 is stored as a negative int.
			mpoIn->oRequest.hFeature = (int)hFeature;
			mpoIn->oRequest.fOutputs = fDestinations;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~FindFeatureDestinationSupportedAttributes()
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
