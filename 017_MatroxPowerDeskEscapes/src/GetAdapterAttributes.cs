namespace Matrox.PowerDesk.Escapes {
	public class GetAdapterAttributes {
		private Escape mpoEscape;
		private unsafe GetAdapterAttributesIn* mpoIn;
		private unsafe GetAdapterAttributesOut* mpoOut;

		/// <summary>
		/// Scans input ints 4 to 35 for the ID and stops at the first match.
		/// </summary>
		private unsafe System.Boolean IsAttributeRequested(System.Int32 lAttributeID) {
			System.Int32 i;
			System.Boolean	bFound = false;

			for (i = 4; ((i < 36) && (bFound == false)); i++)
				bFound = ((System.Int32 *) mpoIn)[i] == lAttributeID ? true : false;
			
			return bFound;
		}
		/// <summary>
		/// Scans the input ints 4 to 35, the same range as IsAttributeRequested, and stops at the
		/// first match.
		/// </summary>
		private unsafe System.Boolean IsAttributeRetrieved(System.Int32 lAttributeID) {
			System.Int32 i;
			System.Boolean	bFound = false;
			
			for (i = 4; ((i < 36) && (bFound == false)); i++)
				bFound = ((System.Int32 *) mpoIn)[i] == lAttributeID ? true : false;
			
			return bFound;
		}
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Finalize();
		}
	}
}
