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

	}
}
