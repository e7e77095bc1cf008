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

	}
}
