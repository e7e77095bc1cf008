/*
 * Asks the driver, as soon as the object is built, whether one adapter attribute can be adjusted.
 * The raw answer stays in an unmanaged output buffer, which the Adjustable property reads. Dispose
 * or the finalizer frees the input and output buffers.
 */
namespace Matrox.PowerDesk.Escapes {
	/// <summary>
	/// Reports whether an adapter attribute can be adjusted; true only when the first output int is
	/// exactly 1.
	/// </summary>
	public class IsAdapterAttributeAdjustable	 {
		private Escape mpoEscape;
		private unsafe IsAdapterAttributeAdjustableIn* mpoIn;
		private unsafe IsAdapterAttributeAdjustableOut* mpoOut;

		public unsafe System.Boolean Adjustable {
			get {return *((System.Int32 *)	mpoOut) == 1 ? true : false;}
		}
		/// <summary>
		/// SuppressFinalize comes first so the finalizer will not release the buffers again.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}

		unsafe public IsAdapterAttributeAdjustable(string psAttachedDisplayName, int lAttributeID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsAdapterAttributeAdjustableIn*)Escape.AllocBuffer(sizeof(IsAdapterAttributeAdjustableIn));
			mpoOut = (IsAdapterAttributeAdjustableOut*)Escape.AllocBuffer(sizeof(IsAdapterAttributeAdjustableOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISADAPTERATTRIBUTEADJUSTABLE, sizeof(IsAdapterAttributeAdjustableIn), sizeof(IsAdapterAttributeAdjustableOut));
			// The ID goes in after the header is stamped and before Call sends the buffer.
			mpoIn->lAttributeID = lAttributeID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsAdapterAttributeAdjustable()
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
