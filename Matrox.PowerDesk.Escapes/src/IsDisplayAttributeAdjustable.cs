/*
 * Sends one escape at construction asking whether a display attribute can be adjusted. The
 * Adjustable property reads the answer from the unmanaged output buffer. The input and output
 * buffers are freed by Dispose or, failing that, by the finalizer.
 */
namespace Matrox.PowerDesk.Escapes {
	/// <summary>
	/// Reports whether a display attribute can be adjusted; true only when the first output int is
	/// exactly 1.
	/// </summary>
	public class IsDisplayAttributeAdjustable	 {
		private Escape mpoEscape;
		private unsafe IsDisplayAttributeAdjustableIn* mpoIn;
		private unsafe IsDisplayAttributeAdjustableOut* mpoOut;

		public unsafe System.Boolean Adjustable {
			get {return *((System.Int32 *)	mpoOut) == 1 ? true : false;}
		}
		/// <summary>
		/// Finalization is suppressed before Release so the buffers are never freed twice.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}

		unsafe public IsDisplayAttributeAdjustable(string psAttachedDisplayName, int lAttributeID)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (IsDisplayAttributeAdjustableIn*)Escape.AllocBuffer(sizeof(IsDisplayAttributeAdjustableIn));
			mpoOut = (IsDisplayAttributeAdjustableOut*)Escape.AllocBuffer(sizeof(IsDisplayAttributeAdjustableOut));
			Escape.InitHeader(mpoIn, EscapeFunction.ISDISPLAYATTRIBUTEADJUSTABLE, sizeof(IsDisplayAttributeAdjustableIn), sizeof(IsDisplayAttributeAdjustableOut));
			// Set after InitHeader has stamped the header and before Call, which sends the
			// request.
			mpoIn->lAttributeID = lAttributeID;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~IsDisplayAttributeAdjustable()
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
