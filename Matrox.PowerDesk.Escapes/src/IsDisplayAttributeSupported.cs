/*
 * Sends one escape at construction asking whether a display attribute is supported. The Supported
 * property reads the answer from the unmanaged output buffer. Dispose or the finalizer releases
 * both buffers.
 */
namespace Matrox.PowerDesk.Escapes {
	/// <summary>
	/// Reports whether a display attribute is supported; true only when the first output int is
	/// exactly 1.
	/// </summary>
	public class IsDisplayAttributeSupported	 {
		private Escape mpoEscape;
		private unsafe IsDisplayAttributeSupportedIn* mpoIn;
		private unsafe IsDisplayAttributeSupportedOut* mpoOut;

		public unsafe System.Boolean Supported {
			get {return *((System.Int32 *)	mpoOut) == 1 ? true : false;}
		}
		/// <summary>
		/// SuppressFinalize precedes Release so the finalizer does not free the buffers again.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}

		unsafe public IsDisplayAttributeSupported(string psAttachedDisplayName, int lAttributeID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsDisplayAttributeSupportedIn*)Escape.AllocBuffer(sizeof(IsDisplayAttributeSupportedIn));
			mpoOut = (IsDisplayAttributeSupportedOut*)Escape.AllocBuffer(sizeof(IsDisplayAttributeSupportedOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISDISPLAYATTRIBUTESUPPORTED, sizeof(IsDisplayAttributeSupportedIn), sizeof(IsDisplayAttributeSupportedOut));
			// The ID must be in the input buffer, after its header, before Call sends it.
			mpoIn->lAttributeID = lAttributeID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsDisplayAttributeSupported()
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
