using System;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Wraps a driver query; the supported attribute bits sit in the first Int32 of the output
	/// buffer.
	/// </summary>
	public class FindFeatureSourceSupportedAttributes
	{
		Escape mpoEscape;
		/// <summary>
		/// The output buffer is read as raw Int32 slots, so its layout must match what the driver
		/// writes.
		/// </summary>
		unsafe FindFeatureSourceSupportedAttributesIn* mpoIn;
		unsafe FindFeatureSourceSupportedAttributesOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe Int32 SupportedAttributes { get { return *(Int32*)mpoOut; } }
	}
}
