/*
 * Requests a handle for a feature ID with a single driver call made in the constructor. The
 * properties then read words from the reply, and the finalizer frees both buffers.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// FeatureHandle is meaningful only when HandleValid reports 1 in word 0.
	/// </summary>
	public class CreateFeatureHandle
	{
		
		unsafe private Escape mpoEscape;
		unsafe private CreateFeatureHandleIn *mpoIn;
		unsafe private CreateFeatureHandleOut *mpoOut;
		
		#region Public properties

		public unsafe bool HandleValid
        {
			get 
			{
				// Compares against exactly 1, so any other status, including 0, reads as invalid.
				return ( *( int* ) mpoOut == 1 );
			}
		}

		public unsafe uint FeatureHandle
		{
			get 
			{
				// Word 1 is reinterpreted as unsigned, so an int of -1 comes back as 0xFFFFFFFF.
				return ( ( uint ) ( ( int* ) mpoOut )[1 ] );
			}
		}
 
	
		#endregion

		unsafe public CreateFeatureHandle(string psAttachedDisplayName, int lFeatureID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (CreateFeatureHandleIn*)Escape.AllocBuffer(sizeof(CreateFeatureHandleIn));
			mpoOut = (CreateFeatureHandleOut*)Escape.AllocBuffer(sizeof(CreateFeatureHandleOut));
			Escape.InitHeader(mpoIn, EscapeFunction.CREATEFEATUREHANDLE, sizeof(CreateFeatureHandleIn), sizeof(CreateFeatureHandleOut));
			mpoIn->lFeatureID = lFeatureID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~CreateFeatureHandle()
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
