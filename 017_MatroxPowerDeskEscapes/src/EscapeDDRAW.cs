using System;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Escapes
{
  internal partial class EscapeDDRAW
  {
    		/// <summary>
    		/// Returns the stored mpsDisplay value unchanged.
    		/// </summary>
    		public String DisplayName
		{
			get
			{
				return this.mpsDisplay;
			}
		}
    		private string mpsDisplay;
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Release();
		}
	}
}
