/*
 * Fetches driver capabilities, properties, package version and a re-enable count through one
 * GETDRIVERINFO escape in the constructor. Each property reads the stored unmanaged reply, and the
 * finalizer frees both buffers.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class DriverInfo
	{
		/// <summary>
		/// Capability bits, tested against Capabilities with a bitwise AND. For example,
		/// Capabilities 0x3 means TurboGL support and dual head are both available.
		/// </summary>
		public const int DRIVERCAPS_NONE				= 0x00000000;
		public const int DRIVERCAPS_TURBOGL_SUPPORT		= 0x00000001;
		public const int DRIVERCAPS_DUALHEAD_AVAILABLE	= 0x00000002;
		public const int DRIVERCAPS_VIRTUALHEAD_AVAILABLE	= 0x00000004;

		/// <summary>
		/// Bit tested against Properties.
		/// </summary>
		public const int DRIVERPROP_DX_FULLSCREEN		= 0x00000001;
		public const int PACKAGETYPEID_GENERIC			= 0;
		public const int PACKAGETYPEID_MEDICAL			= 1;

		unsafe private Escape mpoEscape;
		unsafe private	GetDriverInfoIn		*mpoIn;
		unsafe private	GetDriverInfoOut	*mpoOut;

		unsafe public int Capabilities
		{
			get
			{
				return mpoOut->lCaps;
			}
		}
		unsafe public int Properties
		{
			get
			{
				return mpoOut->Properties;
			}
		}
		unsafe public string PackageVersion
		{
			get
			{
				// Reads a null-terminated 8-bit string from achVersion.
				return new string((sbyte *)&mpoOut->achVersion);
			}
		}
		unsafe public int ReenableDisplayCount
		{
			get
			{
				return mpoOut->lReenableDisplayCount;
			}
		}

		unsafe public DriverInfo(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetDriverInfoIn*)Escape.AllocBuffer(sizeof(GetDriverInfoIn));
			mpoOut = (GetDriverInfoOut*)Escape.AllocBuffer(sizeof(GetDriverInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETDRIVERINFO, sizeof(GetDriverInfoIn), sizeof(GetDriverInfoOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~DriverInfo()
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
}
