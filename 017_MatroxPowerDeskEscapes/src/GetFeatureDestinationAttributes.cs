using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only holds the buffer pointers. The pointers are public so that callers can fill in fields
	/// directly.
	/// </summary>
	internal class GetFeatureDestinationAttributes
	{
		unsafe public GetFeatureDestinationAttributesIn *mpoIn;
		unsafe public GetFeatureDestinationAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

    }
}
