/*
 * Reads a board's identity, bus location and hardware details through one GETBOARDINFO driver
 * escape issued in the constructor. Construction allocates the unmanaged request and reply
 * buffers, writes the header with both sizes, and calls the driver. Every property reads a field
 * of that stored reply, so the values reflect the moment the object was built. The finalizer frees
 * both buffers and nulls the pointers.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class BoardInfo
	{
		/// <summary>
		/// These values are compared against EngineID. Every constant here has the same high 16
		/// bits, 0x102B, and they differ only in the low part.
		/// </summary>
		public const int ENGINEID_STORM			= 0x102B0519;
		public const int ENGINEID_HURRICANE		= 0x102B051A;
		public const int ENGINEID_MISTRAL_PCI	= 0x102B051B;
		public const int ENGINEID_CHINOOK		= 0x102B051E;
		public const int ENGINEID_MISTRAL_AGP	= 0x102B051F;
		public const int ENGINEID_TWISTER_PCI	= 0x102B1000;
		public const int ENGINEID_TWISTER_AGP	= 0x102B1001;
		public const int ENGINEID_ECLIPSE_PCI	= 0x102B0520;
		public const int ENGINEID_ECLIPSE_AGP	= 0x102B0521;
		public const int ENGINEID_TOUCAN_AGP	= 0x102B0525;
		public const int ENGINEID_CONDORPLUS_AGP= 0x102B2527;
		public const int ENGINEID_PARHELIA_AGP	= 0x102B0527;
		public const int ENGINEID_PARHELIA_AGP_8X = 0x102B0528;
		public const int ENGINEID_SUNDOG		= 0x102B2537;
		public const int ENGINEID_SUNEX			= 0x102B2538;
		/// <summary>
		/// Candidate values for HostInterface. These are plain values, not masks to combine.
		/// </summary>
		public const int HOSTINTERFACE_PCI		= 0x00000001;
		public const int HOSTINTERFACE_AGP		= 0x00000002;
		/// <summary>
		/// Single-bit flags, tested with a bitwise AND. For example, a value of 0x5 has both
		/// PANELLINK (0x1) and DUALHEAD (0x4) set.
		/// </summary>
		public const int HARDWAREFEATURE_PANELLINK = 0x00000001;
		public const int HARDWAREFEATURE_TVTUNER = 0x00000002;
		public const int HARDWAREFEATURE_DUALHEAD = 0x00000004;
		unsafe private Escape mpoEscape;
		unsafe private	GetBoardInfoIn	*mpoIn;
		unsafe private	GetBoardInfoOut	*mpoOut;

		unsafe public string DeviceName
		{
			get
			{
				// Reads a null-terminated string starting at byte 0 of the reply, so the device
				// name occupies the very start of the reply layout.
				return new string((sbyte *)mpoOut);
			}
		}
		unsafe public int EngineID
		{
			get
			{
				return mpoOut->lEngineID;
			}
		}

		unsafe public int HostInterface
		{
			get
			{
				return mpoOut->lHostIface;
			}
		}

		unsafe public string SerialNumber
		{
			get
			{
				// Reads the serial number as a null-terminated 8-bit string from achSerialNumber.
				return new string((sbyte *)&mpoOut->achSerialNumber);
			}
		}
		unsafe public int BusNumber
		{
			get
			{
				return mpoOut->lBusNumber;
			}
		}
		unsafe public int ChipRevision
		{
			get
			{
				return mpoOut->lChipRevision;
			}
		}
		unsafe public int DeviceNumber
		{
			get
			{
				return mpoOut->lDeviceNumber;
			}
		}
		unsafe public int ProductID
		{
			get
			{
				return mpoOut->lProductID;
			}
		}
		unsafe public int SubsysID
		{
			get
			{
				return mpoOut->lSubsysID;
			}
		}
		unsafe public int OnBoardFeatures
		{
			get
			{
				return mpoOut->lOnBoardFeatures;
			}
		}
		unsafe public int AddOnFeatures
		{
			get
			{
				return mpoOut->lAddOnFeatures;
			}
		}
		unsafe public int OutputCount
		{
			get 
			{
				// Reply field lOutputs, read as stored at construction.
				return mpoOut->lOutputs;
			}
		}

		unsafe public BoardInfo(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetBoardInfoIn*)Escape.AllocBuffer(sizeof(GetBoardInfoIn));
			mpoOut = (GetBoardInfoOut*)Escape.AllocBuffer(sizeof(GetBoardInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETBOARDINFO, sizeof(GetBoardInfoIn), sizeof(GetBoardInfoOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~BoardInfo()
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
