/*
 * Maps a user-mode event handle to a kernel event through the MAPUSEREVENT escape, and later
 * unmaps it. The constructor prepares the buffers without calling the driver. Map writes its
 * action into request word 3 and the user handle into word 4. Unmap writes its action into word 3
 * and the kernel handle into word 5. The reply holds status, kernel event, a handle count, and
 * then pairs of handle and type.
 */
using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class MapUserEvent
	{
		public const int KERNELHANDLEID_COMPLETIONTASKSPENDING         = 0;
        public const int KERNELHANDLEID_CONFIGURATIONCHANGED           = 1;
        public const int KERNELHANDLEID_HARDWARECAPABILITIESCHANGED    = 2;
		public const int KERNELHANDLEID_FLIPOVERLAYNEEDED              = 3;
		public const int KERNELHANDLEID_PANNINGNEEDED                  = 4;
		public const int KERNELHANDLEID_PANLOCKNEEDED                  = 5;

		unsafe private Escape mpoEscape;
		unsafe private MapUserEventIn *mpoIn;
		unsafe private MapUserEventOut *mpoOut;

		/// <summary>
		/// rhKernelEvent must point to writable memory. roKernelHandles is appended to, not
		/// cleared, and must be non-null whenever the reply's count is above zero.
		/// </summary>
		unsafe public bool Map ( uint hUserEvent, uint* rhKernelEvent, ArrayList roKernelHandles )
		{
			( ( int* ) mpoIn )[3] = ( int ) DrvGeneric.ACTIONS.MAP;
			( ( int* ) mpoIn )[4] = ( int ) hUserEvent;

			mpoEscape.Call ( ( BasicEscapeIn* ) mpoIn, ( BasicEscapeOut*) mpoOut);

			*rhKernelEvent = ( uint ) ( ( int* ) mpoOut )[1];

			// With a count of 2, this reads handles from words 3 and 5 and types from words 4 and
			// 6.
			for ( int i = 0; i < ( ( int* ) mpoOut )[2]; i++ )
			{
				gcKernelHandle oKernelHandle = new gcKernelHandle ();
					
				oKernelHandle.hKernelHandle     = ( uint ) ( ( int* ) mpoOut )[2 * i + 3 ];
				oKernelHandle.iKernelHandleType = ( ( int* ) mpoOut )[2 * i + 4];

				roKernelHandles.Add ( oKernelHandle );
			}

			// Status is checked only after the outputs are written, so they are filled even when
			// the call reports failure.
			return ( ( ( int* ) mpoOut )[0] == ( int ) DrvGeneric.RETURNCODE.SUCCESS );
		}
		
        unsafe public Boolean Unmap ( uint hKernelEvent )
		{
			( ( int* ) mpoIn )[3] = ( int ) DrvGeneric.ACTIONS.UNMAP;
			( ( int* ) mpoIn )[5] = ( int ) hKernelEvent;

			mpoEscape.Call ( ( BasicEscapeIn* ) mpoIn, ( BasicEscapeOut*) mpoOut);

			return ( ( ( int* ) mpoOut )[0] == ( int ) DrvGeneric.RETURNCODE.SUCCESS );
		}

		unsafe public MapUserEvent(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (MapUserEventIn*)Escape.AllocBuffer(sizeof(MapUserEventIn));
			mpoOut = (MapUserEventOut*)Escape.AllocBuffer(sizeof(MapUserEventOut));
			Escape.InitHeader(mpoIn, EscapeFunction.MAPUSEREVENT, sizeof(MapUserEventIn), sizeof(MapUserEventOut));
		}

		~MapUserEvent()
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
