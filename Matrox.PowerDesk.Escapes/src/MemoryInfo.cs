/*
 * Reads the memory type and size through one GETMEMORYINFO escape in the constructor. Type and
 * Size read the stored reply, and the finalizer frees both buffers.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class MemoryInfo
	{
		/// <summary>
		/// Each type is a single bit. For example, a Type of 0x100 matches MEMORYTYPE_SDRAM_DDR,
		/// tested with AND or equality.
		/// </summary>
		public const int MEMORYTYPE_WRAM				= 0x00000001;
		public const int MEMORYTYPE_SDRAM				= 0x00000002;
		public const int MEMORYTYPE_SGRAM_SSTL_8MB		= 0x00000004;
		public const int MEMORYTYPE_SGRAM_SSTL_16MB		= 0x00000008;
		public const int MEMORYTYPE_SGRAM_LVTTL_8MB		= 0x00000010;
		public const int MEMORYTYPE_SGRAM_LVTTL_16MB	= 0x00000020;
		public const int MEMORYTYPE_SGRAM_32MB			= 0x00000040;
		public const int MEMORYTYPE_SGRAM				= 0x00000080;
		public const int MEMORYTYPE_SDRAM_DDR			= 0x00000100;
		public const int MEMORYTYPE_SGRAM_DDR			= 0x00000200;
		public const int MEMORYTYPE_FCRAM				= 0x00000400;
		public const int MEMORYTYPE_FCRAM_DDR			= 0x00000800;


		unsafe private Escape mpoEscape;
		unsafe private	GetMemoryInfoIn	*mpoIn;
		unsafe private	GetMemoryInfoOut	*mpoOut;

		unsafe public int Type
		{
			get
			{
				return mpoOut->lMemoryType;
				
			}
		}

		unsafe public int Size
		{
			get
			{
				// Size is simply the first 32-bit word of the reply buffer.
				return *( int* ) mpoOut;
				
			}
		}

		unsafe public MemoryInfo(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetMemoryInfoIn*)Escape.AllocBuffer(sizeof(GetMemoryInfoIn));
			mpoOut = (GetMemoryInfoOut*)Escape.AllocBuffer(sizeof(GetMemoryInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETMEMORYINFO, sizeof(GetMemoryInfoIn), sizeof(GetMemoryInfoOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~MemoryInfo()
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
