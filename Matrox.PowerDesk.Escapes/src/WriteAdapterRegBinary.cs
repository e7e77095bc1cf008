/*
 * Dispose stops the runtime from finalizing this object and then runs ReleaseNative itself.
 */
using System;
using System.Runtime.CompilerServices;

namespace Matrox.PowerDesk.Escapes;

public partial class WriteAdapterRegBinary
{
	private Escape mpoEscape;

	private string mpsAttachedDisplayName;

	public void Dispose()
	{
		GC.SuppressFinalize(this);
		ReleaseNative();
	}
}
