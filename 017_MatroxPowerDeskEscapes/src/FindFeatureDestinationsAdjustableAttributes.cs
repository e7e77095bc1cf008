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

	}
}
