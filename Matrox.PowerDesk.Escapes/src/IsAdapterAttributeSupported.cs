/*
 * Asks the driver, during construction, whether one adapter attribute is supported. The answer is
 * left in an unmanaged output buffer for the Supported property to read. Either Dispose or the
 * finalizer releases both buffers.
 */
namespace Matrox.PowerDesk.Escapes {
	/// <summary>
	/// Reports whether an adapter attribute is supported; true only when the first output int is
	/// exactly 1.
	/// </summary>
	public class IsAdapterAttributeSupported	 {
		private Escape mpoEscape;
		private unsafe IsAdapterAttributeSupportedIn* mpoIn;
		private unsafe IsAdapterAttributeSupportedOut* mpoOut;

		public unsafe System.Boolean Supported {
			get {return *((System.Int32 *)	mpoOut) == 1 ? true : false;}
		}

		/// <summary>
		/// Suppressing finalization first keeps the finalizer from freeing the buffers a second
		/// time.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}

		unsafe public IsAdapterAttributeSupported(string psAttachedDisplayName, int lAttributeID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsAdapterAttributeSupportedIn*)Escape.AllocBuffer(sizeof(IsAdapterAttributeSupportedIn));
			mpoOut = (IsAdapterAttributeSupportedOut*)Escape.AllocBuffer(sizeof(IsAdapterAttributeSupportedOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISADAPTERATTRIBUTESUPPORTED, sizeof(IsAdapterAttributeSupportedIn), sizeof(IsAdapterAttributeSupportedOut));
			// The attribute ID is written once the header is initialized and before the buffer is
			// sent by Call.
			mpoIn->lAttributeID = lAttributeID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsAdapterAttributeSupported()
		{
			Release();
		}

		unsafe private void Release()
		{
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}
	}
}
