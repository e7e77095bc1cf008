/*
 * Reads a display adapter's BIOS version and feature bits through one GETBIOSINFO driver escape
 * made in the constructor. The constructor allocates unmanaged request and reply buffers, writes
 * the request header with both buffer sizes, and calls the driver. The two properties only read
 * the stored reply and never call the driver again. The finalizer frees both buffers.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class BiosInfo
	{
		public const int BIOSFEATUREMASK_SYNCONGREEN		= 0x00000001;
		/// <summary>
		/// Mask Features with this and compare the result with the TV_ values below. For example,
		/// Features 0x0A masked with 0x1C gives 0x08, which is BIOSFEATURE_TV_PAL.
		/// </summary>
		public const int BIOSFEATUREMASK_TV					= 0x0000001C;
		public const int BIOSFEATURE_TV_OFF					= 0x00000000;
		public const int BIOSFEATURE_TV_NTSC				= 0x00000004;
		public const int BIOSFEATURE_TV_PAL					= 0x00000008;
		public const int BIOSFEATUREMASK_CABLETYPE			= 0x00000060;
		public const int BIOSFEATURE_CABLE_COMP_SVHS		= 0x00000000;
		public const int BIOSFEATURE_CABLE_SCART_RGB		= 0x00000020;
		public const int BIOSFEATURE_CABLE_SCART_COMP		= 0x00000040;

		unsafe private Escape mpoEscape;
		unsafe private	GetBiosInfoIn	*mpoIn;
		unsafe private	GetBiosInfoOut	*mpoOut;

		unsafe public string Version
		{
			get
			{
				// Reads a null-terminated 8-bit string from the start of achBiosVersion in the
				// reply buffer.
				return new string((sbyte *)&mpoOut->achBiosVersion);
			}
		}

		unsafe public int Features
		{
			get
			{
				return mpoOut->lBiosFeature;
			}
		}

		unsafe public BiosInfo(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetBiosInfoIn*)Escape.AllocBuffer(sizeof(GetBiosInfoIn));
			mpoOut = (GetBiosInfoOut*)Escape.AllocBuffer(sizeof(GetBiosInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETBIOSINFO, sizeof(GetBiosInfoIn), sizeof(GetBiosInfoOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~BiosInfo()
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
