using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only holds pointers. The public fields let callers read the driver's structures directly.
	/// </summary>
	internal class GetFeatureSourceAttributes
	{
		unsafe public GetFeatureSourceAttributesIn *mpoIn;
		unsafe public GetFeatureSourceAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

	}
}
