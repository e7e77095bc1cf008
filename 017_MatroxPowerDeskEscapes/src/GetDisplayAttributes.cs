using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class GetDisplayAttributes {
        private Escape mpoEscape;

        unsafe private GetDisplayAttributesIn*
            mpoIn;

        unsafe private GetDisplayAttributesOut*
            mpoOut;

        /// <summary>
        /// Scans the 32 four-byte slots of the requested-attribute list, from byte 16 up to byte
        /// 140 of the input block, and stops at the first slot equal to the ID. It returns false
        /// when no slot matches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool IsAttributeRequested(int lAttributeID) {
            int lI;
            bool bRetVal = false;

            for (lI = 16; lI < 144; lI += 4) {
                bRetVal = *(int*) ((byte*) this.mpoIn + lI) == lAttributeID;

                if (bRetVal) {
                    break;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Reads the same 32-slot list in the input block as IsAttributeRequested, so both return
        /// the same answer for a given ID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool IsAttributeRetrieved(int lAttributeID) {
            int lI;
            bool bRetVal = false;

            for (lI = 16; lI < 144; lI += 4) {
                bRetVal = *(int*) ((byte*) this.mpoIn + lI) == lAttributeID;

                if (bRetVal) {
                    break;
                }
            }

            return bRetVal;
        }

        public void Dispose() {
            GC.SuppressFinalize( this );
            this.Release();
        }
    }
}
