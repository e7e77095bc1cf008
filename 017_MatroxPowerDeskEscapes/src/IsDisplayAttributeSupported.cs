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
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Finalize();
		}
	}
}
