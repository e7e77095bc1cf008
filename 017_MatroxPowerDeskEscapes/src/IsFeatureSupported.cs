using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Only a first output Int32 of exactly 1 counts as supported.
	/// </summary>
	public class IsFeatureSupported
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
