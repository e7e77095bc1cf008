/*
 * Wraps one Escape bound to a display name and forwards window-tracking input and output buffers
 * to it, recast to the basic escape header types. Release or Dispose drops that Escape, so Call
 * must not follow either.
 */
using System;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Escapes
{
  internal partial class EscapeDDRAW
  {
    		public String DisplayName
		{
			get
			{
				return this.mpsDisplay;
			}
		}
    		private string mpsDisplay;
		private Escape mpoEscape;

		public EscapeDDRAW(string psAttachedDisplayName)
		{
			this.mpsDisplay = psAttachedDisplayName;
			this.mpoEscape = new Escape(psAttachedDisplayName);
		}

		/// <summary>
		/// The window tracking setup reaches the display's driver through the same escape path.
		/// </summary>
		unsafe public void Call(IN_WINDOWTRACK* poIn, OUT_WINDOWTRACK* poOut)
		{
			this.mpoEscape.Call((BasicEscapeIn*)poIn, (BasicEscapeOut*)poOut);
		}

		public void Release()
		{
			this.mpoEscape = null;
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Release();
		}
	}
}
