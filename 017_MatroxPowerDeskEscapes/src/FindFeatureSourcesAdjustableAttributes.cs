using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The adjustable attribute mask is output word 0. It is valid only after the escape has run.
	/// </summary>
	public class FindFeatureSourcesAdjustableAttributes
	{
		unsafe private Escape mpoEscape;
		unsafe private FindFeatureSourcesAdjustableAttributesIn *mpoIn;
		unsafe private FindFeatureSourcesAdjustableAttributesOut *mpoOut;
		
		#region Public properties

		unsafe public int AdjustableAttributes
		{
			get 
			{
				return  ( *( int* ) mpoOut );
			}
		}

		#endregion

	}
}
