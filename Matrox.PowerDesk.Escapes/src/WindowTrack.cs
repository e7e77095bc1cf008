/*
 * Queries and updates window tracking through one driver escape on the display named at
 * construction. The constructor sizes the input buffer for MAXWINDOWS window records and writes
 * the header once. PID and UpdateWindowList each set a request type (1 or 2) in the shared input
 * buffer before calling the escape.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes;

public partial class WindowTrack
{
	private Escape mpoEscape;

	private unsafe WndTrackIn* mpoIn;

	private unsafe WndTrackOut* mpoOut;

	public unsafe int PID
	{
		get
		{
			// The type field stays set until the next call writes its own.
			mpoIn->type = 1;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
			return mpoOut->dwProcessId;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool UpdateWindowList(string processName, gcWindowData[] pWndData, int iItemCount)
	{
		mpoIn->type = 2;
		int num = 0;
		// At most 9 characters are copied, which leaves index num free for the terminator. For
		// example, a 12-character name keeps its first 9 characters, and ProcessName[9] is set to
		// 0.
		if (processName.Length < 10)
		{
			num = processName.Length;
		}
		else
		{
			num = 9;
		}
		int num2 = 0;
		if (0 < num)
		{
			do
			{
				// The (sbyte) cast keeps only the low byte of each UTF-16 char.
				mpoIn->ProcessName[num2] = (sbyte)processName[num2];
				num2++;
			}
			while (num2 < num);
		}
		mpoIn->ProcessName[num] = 0;
		int num3 = 0;
		// The caller must keep iItemCount within pWndData.Length and MAXWINDOWS, because records
		// are written to consecutive slots starting at data.
		if (0 < iItemCount)
		{
			var items = &mpoIn->data;
			do
			{
				items[num3].hWindow = pWndData[num3].hWindow;
				items[num3].pRectWindow.bottom = pWndData[num3].pRectWindow.bottom;
				items[num3].pRectWindow.left = pWndData[num3].pRectWindow.left;
				items[num3].pRectWindow.right = pWndData[num3].pRectWindow.right;
				items[num3].pRectWindow.top = pWndData[num3].pRectWindow.top;
				num3++;
			}
			while (num3 < iItemCount);
		}
		mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		// A value of 1 in the first int of the output buffer counts as success.
		return *(int*)mpoOut == 1;
	}

	public void Dispose()
	{
		GC.SuppressFinalize(this);
		ReleaseNative();
	}

	unsafe public WindowTrack(string psAttachedDisplayName)
	{
		mpoEscape = new Escape(psAttachedDisplayName);
		// The window records follow one another from mpoIn->data, MAXWINDOWS of them.
		int iSizeIn = sizeof(WndTrackIn) + (WndTrackIn.MAXWINDOWS - 1) * sizeof(WNDDATA);
		mpoIn = (WndTrackIn*)Escape.AllocBuffer(iSizeIn);
		mpoOut = (WndTrackOut*)Escape.AllocBuffer(sizeof(WndTrackOut));
		Escape.InitHeader(mpoIn, EscapeFunction.WINDOWTRACK, iSizeIn, sizeof(WndTrackOut));
	}

	~WindowTrack()
	{
		ReleaseNative();
	}

	unsafe private void ReleaseNative()
	{
		Escape.FreeBuffer(mpoIn);
		Escape.FreeBuffer(mpoOut);
		// The pointers are cleared once both buffers have been freed.
		mpoIn = null;
		mpoOut = null;
	}
}
