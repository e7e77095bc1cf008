/*
 * Sends an enable flag through a driver escape for one attached display. The constructor allocates
 * the native input and output blocks and fills the header once. Each Enable assignment rewrites
 * only the flag and calls the escape, and Dispose or the finalizer frees both blocks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes;

public partial class WndObjectSetup
{
	private EscapeDDRAW mpoEscape;

	private unsafe IN_WINDOWTRACK* mpoIn;

	private unsafe OUT_WINDOWTRACK* mpoOut;

	public unsafe bool Enable
	{
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			// The driver takes an int flag, 1 or 0; the property is write-only, never read back.
			mpoIn->fEnable = value ? 1 : 0;
			mpoEscape.Call(mpoIn, mpoOut);
		}
	}

	public unsafe WndObjectSetup(string psAttachedDisplayName)
	{
		mpoEscape = new EscapeDDRAW(psAttachedDisplayName);
		mpoIn = (IN_WINDOWTRACK*)Escape.AllocBuffer(sizeof(IN_WINDOWTRACK));
		mpoOut = (OUT_WINDOWTRACK*)Escape.AllocBuffer(sizeof(OUT_WINDOWTRACK));
		Escape.InitHeader(mpoIn, EscapeFunction.WNDOBJECTSETUP, sizeof(IN_WINDOWTRACK), sizeof(OUT_WINDOWTRACK));
		// The caller id is set only here, so every Enable call reuses it.
		mpoIn->ulCallerID = (uint)EWNDTRACK_CALLERID.WNDTRACK_CALLERID_DDRAW;
	}

	~WndObjectSetup()
	{
		ReleaseNative();
	}

	private unsafe void ReleaseNative()
	{
		Escape.FreeBuffer(mpoIn);
		Escape.FreeBuffer(mpoOut);
		mpoIn = null;
		mpoOut = null;
		mpoEscape?.Release();
	}

	public void Dispose()
	{
		// Suppressing finalization stops the finalizer from freeing the blocks a second time.
		GC.SuppressFinalize(this);
		ReleaseNative();
	}
}
