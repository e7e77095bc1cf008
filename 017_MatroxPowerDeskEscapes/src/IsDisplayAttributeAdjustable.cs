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
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Finalize();
		}

	}
}
