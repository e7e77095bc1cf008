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
				return ( *( int* ) mpoOut == 1 );
			}
		}

		public unsafe uint FeatureHandle
		{
			get 
			{
				return ( ( uint ) ( ( int* ) mpoOut )[1 ] );
			}
		}
 
	
		#endregion

	}
}
