using System;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// There is a good description of EDID in the Wikipedia article EDID.
	/// http://www.wikipedia.org/
	/// </summary>
	public class EdidParser
	{
		// Constants 
		private const int EDID_LENGTH          = 0x100;  

		// Structure offsets
		private const int EDID_HEADER          =    0;
		private const int EDID_HEADER_END      =    7;
		private const int ID_MANUFACTURER_NAME =    8;
		private const int ID_MANUFACTURER_NAME_END= 9;
		private const int ID_MODEL             = 0x0A;
		private const int ID_SERIAL_NUMBER     = 0x0C;
		private const int MANUFACTURE_WEEK	   = 0x10;
		private const int MANUFACTURE_YEAR	   = 0x11;
		private const int FEATURE_SUPPORT	   = 0x18;

		private const int UNKNOWN_DESCRIPTOR    =   -1;
		private const int DETAILED_TIMING_BLOCK =   -2;
		private const int MONITOR_NAME			=  252;
		private const int MONITOR_SERIALNUMBER	=  255;
		private const int MONITOR_LIMITS		=  253;
		private const int DETAILED_TIMING_DESCRIPTIONS_START = 0x36;
		private const int DETAILED_TIMING_DESCRIPTION_SIZE   = 0x12;  // 18 bytes
		private const int NO_DETAILED_TIMING_DESCRIPTIONS = 4;	
		private const int DESCRIPTOR_DATA   = 0x05;

		#region data members
		private System.Collections.Hashtable mManufacturers;
		
		private byte[] mEdid     = null;
		private bool mValid		 = false;
		
		private bool mGtfCompliant = false;

		private string mIDManufacturerName = "";
		private string mIDProductCode = "";
		private string mManufacturer = "";
		private string mModel = "";
		private string mSerialNumber = "";
		private int mManufactureWeek = 0;
		private int mManufactureYear = 0;
		#endregion

		#region descriptors
		private byte[] EDID_V1_DESCRIPTOR_FLAG = new byte[2];
		private byte[] EDID_V1_HEADER = new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
		#endregion

		/// <summary>
		/// Throws only for a null buffer or one that is not exactly 256 bytes. A 256-byte buffer
		/// that fails parsing does not throw: DataValid is false and every property keeps its
		/// default (empty strings, zeros, false).
		/// </summary>
		public EdidParser (byte[] edid)
		{
			if (edid == null)
				throw new ArgumentNullException("edid");

			if (edid.Length != EDID_LENGTH)
				throw new ArgumentException("The length of the EDID is not the one expected");

			InitialiseManufacturerHashtable();
			mEdid  = edid;
			
			//Try to parse the edid
			mValid = ParseEdidVersion1();
		}

		#region private methods
		/// <summary>
		/// The steps run in a fixed order: checksum, then header, then fields. Nothing is read into
		/// the fields unless both checks pass, so a rejected buffer leaves all properties at their
		/// defaults.
		/// </summary>
		private bool ParseEdidVersion1()
		{
			byte checksum = 0;
			// Byte addition wraps, so this is the sum of all 256 bytes modulo 256. For example,
			// bytes summing to 0x1300 leave a low byte of 0 and pass.
			for (uint i = 0; i < EDID_LENGTH; ++i)
				checksum += mEdid[i];

			if (checksum != 0x00)
				return false;

			if (!MatchesSubArray(mEdid, EDID_HEADER, EDID_V1_HEADER))
				return false;

			mManufactureWeek = GetManufactureWeek(MANUFACTURE_WEEK);
			mManufactureYear = GetManufactureYear(MANUFACTURE_YEAR);
			mGtfCompliant	 = GetGTFSupport(FEATURE_SUPPORT);

			// Checking upto a max of 4 descriptor blocks
			// or until we get both fields - Product Name and
			// Serial Num (non default)
			bool bFoundName = false;
			bool bFoundSerialNum = false;
			uint uOffset = DETAILED_TIMING_DESCRIPTIONS_START;
			// There are four 18-byte descriptors, at 0x36, 0x48, 0x5A and 0x6C. The loop stops
			// early only once both a name and a serial are found. Until then, a later name or
			// serial descriptor overwrites an earlier one.
			for (uint i=0; i<NO_DETAILED_TIMING_DESCRIPTIONS; ++i, uOffset += DETAILED_TIMING_DESCRIPTION_SIZE)
			{
				if (BlockType(uOffset) == MONITOR_NAME)
				{
					mModel = GetMonitorName(uOffset);
					bFoundName = true;
				}

				if (BlockType(uOffset) == MONITOR_SERIALNUMBER)
				{
					mSerialNumber = Get13BytesSerialNumber(uOffset);
					bFoundSerialNum = true;
				}

				if (bFoundName && bFoundSerialNum) 
					break;
			}

			// This fallback runs when no serial descriptor was found, and also when the one found
			// was empty (first data byte 0x0A).
			if (mSerialNumber.Length == 0)
				mSerialNumber = GetDefaultSerialNumber(ID_SERIAL_NUMBER);

			mIDManufacturerName = GetIDManufacturerName(ID_MANUFACTURER_NAME);
			mIDProductCode = GetIDProductCode(ID_MODEL);

			// When there is no name descriptor, the model becomes the letter code plus the hex
			// product code, for example "DEL" + "A05" = "DELA05".
			if (mModel.Length == 0)
				mModel = mIDManufacturerName + mIDProductCode;

			mManufacturer = GetManufacturerName(mIDManufacturerName);

			return true;
		}

		/// <summary>
		/// Read manufacturer name
		/// the name is compressed in 2 bytes
		/// the result is up to 3 letters (1 letter encoded on 5 bits)
		/// </summary>
		/// <param name="offset">offset to name in EDID buffer</param>
		/// <returns>language codes for manufacturer name</returns>
		private string GetIDManufacturerName(uint offset)
		{
			string result = "";
			// The big-endian 16-bit value holds three 5-bit letters, where 1 = 'A'. Bit 15 is
			// ignored. For example, 0x10AC splits into 4, 5 and 12, giving "DEL". A field of 0
			// gives '@'.
			ushort value = Combine_HI_8LO(mEdid[offset], mEdid[offset + 1]);
			result += (char)(((value >> 10) & 0x1F) + 'A' - 1);
			result += (char)(((value >> 5) & 0x1F) + 'A' - 1);
			result += (char)((value & 0x1F) + 'A' - 1);

			return result;
		}

		/// <summary>
		/// Read monitor product code
		/// Identifies the device
		/// </summary>
		/// <param name="offset">offset to product code in EDID buffer</param>
		/// <returns>product code</returns>
		private string GetIDProductCode(uint offset)
		{
			string result = "";
			// The high byte comes first and neither byte is zero-padded. Bytes 0x05 (low) and 0xA0
			// (high) give "A05", not "A005". Different codes can therefore produce the same
			// string.
			result = mEdid[offset + 1].ToString("X", System.Globalization.CultureInfo.InvariantCulture)  + 
				     mEdid[offset].ToString("X",     System.Globalization.CultureInfo.InvariantCulture);
			return result;
		}

		/// <summary>
		/// Read monitor name
		/// Monitor's name
		/// Max of 13 ascii characters represented in the descriptor block on 18 bytes
		///   - 5 byte header
		///   - 13 byte ascii name
		///   - termination byte ('\n' - 0x0A)
		/// termination byte not guaranteed - use 13 bytes max
		/// </summary>
		/// <param name="offset">offset to monitor name in blocks</param>
		/// <returns>monitor name</returns>
		private string GetMonitorName(uint offset)
		{
			// This reads at most 13 bytes, starting 5 bytes into the descriptor. It stops early at
			// 0x0A. Each byte is cast straight to a char, so no code page is applied.
			string result = "";
			uint data_offset = offset + DESCRIPTOR_DATA;
			uint nName = 0;
			while (nName < 13) 
			{
				if (mEdid[data_offset] == 0x0A) // read up to terminating char and quit
					break;
				result += (char)mEdid[data_offset];
				nName++;
				data_offset++;
			}
			return result;
		}

		private bool GetGTFSupport(uint offset)
		{
			return ((mEdid[offset] & 0x01) == 1);
		}

		/// <summary>
		/// Read serial number
		/// Monitor's serial number
		/// Max of 13 ascii characters represented in the descriptor block on 18 bytes
		///   - 5 byte header
		///   - 13 byte ascii serial number
		///   - termination byte ('\n' - 0x0A)
		/// termination byte not guaranteed - use 13 bytes max
		/// </summary>
		/// <param name="offset">offset to serial number in blocks</param>
		/// <returns>monitor serial number</returns>
		private string Get13BytesSerialNumber(uint offset)
		{
			// This is the same rule as GetMonitorName: at most 13 bytes, stopping at 0x0A, each
			// byte cast to a char.
			string result = "";
			uint data_offset = offset + DESCRIPTOR_DATA;
			uint nSerial = 0;
			while (nSerial < 13)
			{
				if (mEdid[data_offset] == 0x0A) // read up to terminating char and quit
					break;
				result += (char)mEdid[data_offset];
				nSerial++;
				data_offset++;
			}
			return result;
		}

		/// <summary>
		/// Read serial number
		/// Monitor's serial number
		/// block0: offset=0x0C
		///   4 bytes - serial number
		///   least significant byte first
		///   block1: offset=0x4A, block2: 0x8C - serial number (ASCII)
		/// </summary>
		private string GetDefaultSerialNumber(uint offset)
		{
			// The four bytes are little-endian and go into a signed int. A set top bit gives a
			// negative string: bytes 01 00 00 80 give "-2147483647".
			int serialNumber = 0;
			for (uint i = 0; i < 4; i++)
			{
				serialNumber |= mEdid[offset + i] << (8 * (int)i);
			}
			return serialNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Block 2 is described by a descriptor block conforming
		/// to the format described in Section 3.10.1. Flag bytes
		/// separate individual descriptive blocks from the timing
		/// details and are identified by the values listed in Table
		/// 3.17.
		/// </summary>
		private int BlockType(uint offset)
		{
			// The result is either the descriptor tag byte (252 name, 253 limits, 255 serial) or
			// one of the negative constants. A negative value never equals a tag, so such a block
			// is skipped by the caller.
			if (mEdid[offset] == EDID_V1_DESCRIPTOR_FLAG[0] && mEdid[offset + 1] == EDID_V1_DESCRIPTOR_FLAG[1])
			{
				if (mEdid[offset + 2] != 0x00)
				{ 
					return UNKNOWN_DESCRIPTOR;
				}
				else
				{
					return mEdid[offset + 3];
				}
			}
			else
			{
				return DETAILED_TIMING_BLOCK;
			}

		}

		private string GetManufacturerName(string idManufactureName)
		{
			// An unknown three-letter code yields an empty Manufacturer, not an exception.
			if (mManufacturers != null && mManufacturers.ContainsKey(idManufactureName))
			{
				return (string)mManufacturers[idManufactureName];
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Manufacture Year
		/// The count of offset bytes is actually a 1990 offset
		/// offset + 1990 deduces actual year
		/// </summary>
		private int GetManufactureYear(uint offset)
		{
			// The byte range 0..255 maps to the years 1990..2245. The value is not validated.
			return ((int)(mEdid[offset]   + 1990));
		}

		/// <summary>
		/// Manufacture week
		/// </summary>
		/// <returns>Manufacture week</returns>
		private int GetManufactureWeek(uint offset)
		{
			// The raw byte is returned unchecked, so values outside 1..53 pass through.
			return ((int)mEdid[offset]);
		}

		private ushort Combine_HI_8LO(uint hi, uint lo)
		{
			// Both arguments come from single bytes, so the result always fits in 16 bits.
			return (ushort)((hi << 8) | lo);
		}  

		/// <summary>
		/// Search if a subarray in within ab bigger array
		/// </summary>
		/// <param name="source">The larger array</param>
		/// <param name="sourceStartIndex">start index in the source array to start the search</param>
		/// <param name="subArray">array to search</param>
		/// <returns>true if matches, false otherwise</returns>
		private bool MatchesSubArray(byte[] source, int sourceStartIndex, byte[] subArray)
		{
			// This returns true if subArray occurs at any position from sourceStartIndex onward,
			// not only exactly at it. An empty subArray matches as soon as sourceStartIndex <=
			// source.Length.
			for (int i = sourceStartIndex; i <= source.Length - subArray.Length; i++)
			{
				int j = 0;
				for (; j < subArray.Length; j++)
				{
					if (source[i + j] != subArray[j])
						break; //not the subArray
				}
				if (j == subArray.Length)
					return true; // found it!
			}
			return false; // did not find it
		}

		private void InitialiseManufacturerHashtable()
		{
			// Hashtable.Add throws on a duplicate key, so each code may appear only once. Several
			// codes may map to the same name.
			mManufacturers = new System.Collections.Hashtable();
			mManufacturers.Add("AOC","AOC International (U.S.A.), Ltd.");
			mManufacturers.Add("API","Acer");
			mManufacturers.Add("APP","Apple Computer, Inc.");
			mManufacturers.Add("AST","AST");
			mManufacturers.Add("MAX","Maxdata Computer GmbH");   
			mManufacturers.Add("BRG","Bridge Information Co.,Ltd");
			mManufacturers.Add("CPQ","COMPAQ");
			mManufacturers.Add("CTX","CTX - Chuntex Electronic");
			mManufacturers.Add("CPC","Daewoo");
			mManufacturers.Add("DWE","Daewoo");
			mManufacturers.Add("DEC","DEC");
			mManufacturers.Add("DEL","Dell Computer Corp.");
			mManufacturers.Add("DPC","Delta Electronics, Inc.");
			mManufacturers.Add("ECS","ELITEGROUP Computer Systems");
			mManufacturers.Add("EIZ","EIZO NANAO");   
			mManufacturers.Add("ENC","EIZO NANAO");
			mManufacturers.Add("NAN","EIZO NANAO");
			mManufacturers.Add("ELS","Elsa AG");
			mManufacturers.Add("CCP","EPSON");
			mManufacturers.Add("EHJ","EPSON");
			mManufacturers.Add("SEC","EPSON");
			mManufacturers.Add("FPA","FUJITSU");
			mManufacturers.Add("FUJ","FUJITSU");
			mManufacturers.Add("FCM","Funai Electric Company of Taiwan");
			mManufacturers.Add("GWY","Gateway");
			mManufacturers.Add("HSL","Hansol Electronics");
			mManufacturers.Add("HIT","Hitachi");
			mManufacturers.Add("HTC","Hitachi");
			mManufacturers.Add("HWP","Hewlett Packard");
			mManufacturers.Add("HEI","Hyundai Electronics Industries Co., Ltd");
			mManufacturers.Add("IBM","IBM");
			mManufacturers.Add("ICL","Fujitsu ICL");
			mManufacturers.Add("IVM","Iiyama");
			mManufacturers.Add("IOD","I-O DATA DEVICE,INC.");
			mManufacturers.Add("KDS","Korea Data Systems");
			mManufacturers.Add("GSM","LG");
			mManufacturers.Add("MAG","MAG");
			mManufacturers.Add("MIR","miro Computer Products AG");
			mManufacturers.Add("MTC","MITAC");
			mManufacturers.Add("MEL","NEC-MITSUBISHI ELECTRIC VISUAL SYSTEMS");
			mManufacturers.Add("MDD","MODIS");
			mManufacturers.Add("NEC","NEC");
			mManufacturers.Add("ADI","ADI");
			mManufacturers.Add("NOK","NOKIA");
			mManufacturers.Add("OKI","OKI");
			mManufacturers.Add("PBN","Packard Bell");
			mManufacturers.Add("MEI","Panasonic");
			mManufacturers.Add("PHL","Philips Consumer Electronics Co.");
			mManufacturers.Add("PLB","PLB Monitor,Inc");
			mManufacturers.Add("PGS","Princeton Graphic Systems");
			mManufacturers.Add("PTS","Proview Technology Corp.");
			mManufacturers.Add("REL","Relisys");
			mManufacturers.Add("SAM","Samsung");
			mManufacturers.Add("SDI","Samsung");
			mManufacturers.Add("STN","SAMTRON");
			mManufacturers.Add("SIB","SANYO");
			mManufacturers.Add("SGX","Silicon Graphics");
			mManufacturers.Add("SML","Smile International Corp.");
			mManufacturers.Add("SNY","SONY Corporation");
			mManufacturers.Add("STC","Sampo");
			mManufacturers.Add("TAT","Tatung");
			mManufacturers.Add("TAX","Taxan");
			mManufacturers.Add("TEA","TEAC");
			mManufacturers.Add("TOS","Toshiba");
			mManufacturers.Add("TTK","TOTOKU");
			mManufacturers.Add("TRL","Royal Information Company");
			mManufacturers.Add("TVM","TVM");
			mManufacturers.Add("UNM","Unisys");
			mManufacturers.Add("OQI","ViewSonic");
			mManufacturers.Add("VSC","ViewSonic");
		}

		#endregion

		#region public properties

		/// <summary>
		/// Returns the Manufacturer Name Associated with Plug and Play Device ID.
		/// </summary>
		public string Manufacturer { get { return mManufacturer; } }

		/// <summary>
		/// Returns the monitor name, or the ID manufacturer name followed
		/// by the ID product code when no monitor name is present.
		/// </summary>
		public string Model { get { return mModel; } } 

		/// <summary>
		/// Returns the ID manufacturer name: three letter code
		/// </summary>
		public string IDManufacturerName { get { return mIDManufacturerName; } } 

		/// <summary>
		/// Returns the ID product code - Identifies display type
		/// </summary>
		public string IDProductCode { get { return mIDProductCode; } } 

		/// <summary>
		/// Returns the ID manufacturer name: three letter code
		/// </summary>
		public string IDManufacturer { get { return mIDManufacturerName; } } 

		/// <summary>
		/// Returns the ID serial number - Identifies the display serial number
		/// </summary>
		public string SerialNumber { get { return mSerialNumber; } } 

		public int ManufactureWeek { get { return mManufactureWeek; } }

		public int ManufactureYear { get { return mManufactureYear; } }

		/// <summary>
		/// Whether or not the display supports GTF
		/// </summary>
		public bool GtfCompliant { get { return mGtfCompliant; } }

		/// <summary>
		/// True if the EDID passed in the constructor is valid.
		/// </summary>
		public bool DataValid { get { return mValid; } }

		#endregion
	}
}
