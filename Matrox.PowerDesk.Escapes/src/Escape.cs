using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Wraps one display through its name; the module handle field is shared by all instances.
	/// </summary>
	public class Escape
	{
		/// <summary>
		/// The ExtEscape number the driver answers; the function itself is named in the In header
		/// (see BasicEscape.cs).
		/// </summary>
		public const int DRIVERESCAPE = 0x7A10;
		private const int QUERYESCSUPPORT = 8;

		private static unsafe HINSTANCE__* m_hmodExtHandler;

		private string mpsDisplay;

		public string DisplayName => mpsDisplay;

		public Escape(string psAttachedDisplayName)
		{
			mpsDisplay = psAttachedDisplayName;
		}

		/// <summary>
		/// Sends one escape to the display's driver. The In header must hold the function and the
		/// sizes of both buffers.
		/// </summary>
		public unsafe void Call(BasicEscapeIn* poIn, BasicEscapeOut* poOut)
		{
			IntPtr hDC = CreateDC(null, mpsDisplay, null, IntPtr.Zero);
			if (hDC == IntPtr.Zero)
				throw new DriverStateInvalidException("No device context for display " + mpsDisplay);

			int iResult;
			try
			{
				iResult = ExtEscape(hDC, DRIVERESCAPE, poIn->ulSizeIn, poIn, poIn->ulSizeOut, poOut);
			}
			finally
			{
				DeleteDC(hDC);
			}
			if (iResult <= 0)
				throw new DriverStateInvalidException("Escape " + poIn->ulFunction + " failed on display " + mpsDisplay);
		}

		/// <summary>
		/// True when the display's driver answers the driver escape.
		/// </summary>
		public static unsafe bool IsSupported(string psAttachedDisplayName)
		{
			IntPtr hDC = CreateDC(null, psAttachedDisplayName, null, IntPtr.Zero);
			if (hDC == IntPtr.Zero)
				return false;

			try
			{
				int iEscape = DRIVERESCAPE;
				return ExtEscape(hDC, QUERYESCSUPPORT, sizeof(int), &iEscape, 0, null) > 0;
			}
			finally
			{
				DeleteDC(hDC);
			}
		}

		/// <summary>
		/// Allocates a zeroed buffer for an In or Out structure.
		/// </summary>
		internal static unsafe void* AllocBuffer(int iSize)
		{
			byte* pBuffer = (byte*)Marshal.AllocHGlobal(iSize).ToPointer();
			for (int i = 0; i < iSize; i++)
				pBuffer[i] = 0;
			return pBuffer;
		}

		internal static unsafe void FreeBuffer(void* pBuffer)
		{
			if (pBuffer != null)
				Marshal.FreeHGlobal(new IntPtr(pBuffer));
		}

		/// <summary>
		/// Fills the 12-byte header of an In buffer.
		/// </summary>
		internal static unsafe void InitHeader(void* poIn, int lFunction, int iSizeIn, int iSizeOut)
		{
			((BasicEscapeIn*)poIn)->ulSizeIn = iSizeIn;
			((BasicEscapeIn*)poIn)->ulFunction = lFunction;
			((BasicEscapeIn*)poIn)->ulSizeOut = iSizeOut;
		}

		[DllImport("Gdi32.dll", EntryPoint = "CreateDCW", CharSet = CharSet.Unicode)]
		private static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

		[DllImport("Gdi32.dll")]
		private static extern bool DeleteDC(IntPtr hDC);

		[DllImport("Gdi32.dll")]
		private static extern unsafe int ExtEscape(IntPtr hDC, int nEscape, int cbInput, void* lpszInData, int cbOutput, void* lpszOutData);
	}

	/// <summary>
	/// Module handle type of the escape handler.
	/// </summary>
	internal struct HINSTANCE__
	{
		public int unused;
	}

	internal class CRuntime
	{
		/// <summary>
		/// Copies a zero-terminated ANSI string into a buffer of uiSize bytes, always terminating
		/// it; a longer string is cut.
		/// </summary>
		internal static unsafe int strcpy_s(sbyte* pDestination, uint uiSize, sbyte* pSource)
		{
			uint i;
			for (i = 0; i + 1 < uiSize && pSource[i] != 0; i++)
				pDestination[i] = pSource[i];
			pDestination[i] = 0;
			return 0;
		}
	}
}
