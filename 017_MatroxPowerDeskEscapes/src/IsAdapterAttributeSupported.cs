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

		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Finalize();
		}
	}
}
