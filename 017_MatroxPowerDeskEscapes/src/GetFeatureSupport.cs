using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Support is reported only when the first output Int32 equals exactly 1; any other value means
	/// unsupported.
	/// </summary>
	public class GetFeatureSupport
	{
		Escape mpoEscape;
		unsafe IsFeatureSupportedIn* mpoIn;
		unsafe IsFeatureSupportedOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Boolean Supported { get { return ( *(Int32*)mpoOut == 1 ); } }
	}
}
