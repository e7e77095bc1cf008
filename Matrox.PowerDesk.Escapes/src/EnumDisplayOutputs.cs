/*
 * Enumerates a display's outputs one index at a time through a driver escape. The constructor
 * opens an escape on the named display, allocates unmanaged input and output blocks and fills the
 * input header. It then sets EnumIndex to 0, which makes the first driver call. Every later
 * EnumIndex set rewrites the output block that IndexValid and OutputIndex read, so both describe
 * the last index set.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class EnumDisplayOutputs {
        /// <summary>
        /// The driver writes 1 in the first int of the output block when the enumerated index
        /// refers to an existing output.
        /// </summary>
        unsafe public bool IndexValid {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return *(int*) this.mpoOut == 1;
            }
        }

        unsafe public int OutputIndex {
            get {
                // Second int of the output block; check IndexValid for the same index before
                // relying on it.
                return *(int*) ((byte*) this.mpoOut + 4);
            }
        }

        private Escape mpoEscape;

        unsafe private EnumDisplayOutputsIn*
            mpoIn;

        unsafe private EnumDisplayOutputsOut*
            mpoOut;

        /// <summary>
        /// Setting the index calls the driver at once, so IndexValid and OutputIndex afterwards
        /// describe this index.
        /// </summary>
        unsafe public int EnumIndex {
            get {
                return *(int*) ((byte*) this.mpoIn + 12);
            }

            set {
                *(int*) ((byte*) this.mpoIn + 12) = value;
                this.mpoEscape.Call((BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut);
            }
        }

        public void Dispose() {
            // Finalization is suppressed first so the finalizer does not free the blocks again
            // after Dispose.
            GC.SuppressFinalize( this );
            this.Release();
        }

        unsafe public EnumDisplayOutputs(string psAttachedDisplayName)
        {
            mpoEscape = new Escape(psAttachedDisplayName);
            mpoIn = (EnumDisplayOutputsIn*)Escape.AllocBuffer(sizeof(EnumDisplayOutputsIn));
            mpoOut = (EnumDisplayOutputsOut*)Escape.AllocBuffer(sizeof(EnumDisplayOutputsOut));
            Escape.InitHeader(mpoIn, EscapeFunction.ENUMDISPLAYOUTPUTS, sizeof(EnumDisplayOutputsIn), sizeof(EnumDisplayOutputsOut));
            // Assigning through the property, not the raw offset, makes the first driver call, so
            // the output block is filled before any read.
            EnumIndex = 0;
        }

        ~EnumDisplayOutputs()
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
