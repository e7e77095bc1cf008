/*
 * Sends one driver escape that passes an application name to the display named at construction.
 * The constructor allocates both native buffers and writes the request header once. Delete reuses
 * those buffers on every call, and the finalizer frees them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes;

public class DeleteAppHints
{
	private Escape mpoEscape;

	private unsafe DeleteAppHintsIn* mpoIn;

	private unsafe DeleteAppHintsOut* mpoOut;

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Delete(string p_szAppName)
	{
		IntPtr val = Marshal.StringToHGlobalAnsi(p_szAppName);
		// The ANSI copy of the name goes to byte offset 12 of the input buffer, capped at 1024
		// bytes, and is freed straight after the copy.
		CRuntime.strcpy_s((sbyte*)mpoIn + 12, 1024u, (sbyte*)val.ToPointer());
		Marshal.FreeHGlobal(val);
		mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		// Success means the first int of the output buffer equals 1.
		return *(int*)mpoOut == 1;
	}

	unsafe public DeleteAppHints(string psAttachedDisplayName)
	{
		mpoEscape = new Escape(psAttachedDisplayName);
		mpoIn = (DeleteAppHintsIn*)Escape.AllocBuffer(sizeof(DeleteAppHintsIn));
		mpoOut = (DeleteAppHintsOut*)Escape.AllocBuffer(sizeof(DeleteAppHintsOut));
		Escape.InitHeader(mpoIn, EscapeFunction.DELETEAPPHINTS, sizeof(DeleteAppHintsIn), sizeof(DeleteAppHintsOut));
	}

	~DeleteAppHints()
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
