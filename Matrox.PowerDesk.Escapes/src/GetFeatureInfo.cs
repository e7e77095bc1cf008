/*
 * Reads a feature's state for a handle with one driver call in the constructor. The reply is five
 * ints: validity, enabled flag, type, source mask and destination mask. Each property reads its
 * word straight from the output buffer.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The fields are valid only when HandleValid is true. The feature flag uses 1 for enabled.
	/// </summary>
	public class GetFeatureInfo
	{
		unsafe private Escape mpoEscape;
		unsafe private GetFeatureInfoIn *mpoIn;
		unsafe private GetFeatureInfoOut *mpoOut;
		
		#region Public properties

		public unsafe bool HandleValid
        {
			get 
			{
				return ( *( int* ) mpoOut == 1 );
			}
		}

		public unsafe bool FeatureEnabled
		{
			get 
			{
				// Like HandleValid, this tests for exactly 1, so any other nonzero value counts as
				// disabled.
				return ( ( ( int* ) mpoOut )[1] == 1 );
			}
		}

		public unsafe int FeatureType
		{
			get 
			{
				// Words 2 to 4 are returned as they are, without checking HandleValid first.
				return ( ( int* ) mpoOut )[2];
			}
		}

		public unsafe int Sources
		{
			get 
			{
				return ( ( int* ) mpoOut )[3];
			}
		}

		public unsafe int Destinations
		{
			get 
			{
				return ( ( int* ) mpoOut )[4];
			}
		}

		#endregion

		unsafe public GetFeatureInfo(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeatureInfoIn*)Escape.AllocBuffer(sizeof(GetFeatureInfoIn));
			mpoOut = (GetFeatureInfoOut*)Escape.AllocBuffer(sizeof(GetFeatureInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATUREINFO, sizeof(GetFeatureInfoIn), sizeof(GetFeatureInfoOut));
			mpoIn->hFeature = (int)hFeature;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetFeatureInfo()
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
