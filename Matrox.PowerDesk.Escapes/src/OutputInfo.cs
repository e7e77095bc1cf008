/*
 * Queries the placement and capabilities of one output of a display through one escape call made
 * by the constructor. The properties read the output block at fixed offsets: a support flag at
 * byte 4, two rectangles built from left, top, right and bottom ints, and two bitmasks for the
 * OUTPUTCAP_* and OUTPUTPROP_* constants. Nothing calls the driver again, so a fresh instance is
 * needed for current values.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class OutputInfo {
        /// <summary>
        /// Capability values are single bits; for example Capabilities of 12 means usable for both
        /// desktop and features, without overlay or gamma ramp.
        /// </summary>
        public const int OUTPUTCAP_OVERLAY = 1;
        public const int OUTPUTCAP_GAMMARAMP = 2;
        public const int OUTPUTCAP_USABLE_FOR_DESKTOP = 4;
        public const int OUTPUTCAP_USABLE_FOR_FEATURES = 8;

        /// <summary>
        /// True only when the driver wrote 1 at byte 4.
        /// </summary>
        unsafe public bool Supported {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return *(int*) ((byte*) this.mpoOut + 4) == 1;
            }
        }

        /// <summary>
        /// Left, top, right and bottom ints at bytes 8 to 20. FromLTRB derives the size, so 0, 0,
        /// 1024, 768 gives 1024 by 768.
        /// </summary>
        unsafe public Rectangle Area {
            get {
                // FromLTRB computes width as right minus left and height as bottom minus top, so
                // reversed edges give a negative size rather than an exception.
                return Rectangle.FromLTRB( *(int*) ((byte*) this.mpoOut + 4 + 4), *(int*) ((byte*) this.mpoOut + 4 + 4 + 4), *(int*) ((byte*) this.mpoOut + 4 + 4 + 4 + 4), *(int*) ((byte*) this.mpoOut + 4 + 4 + 4 + 4 + 4) );
            }
        }

        /// <summary>
        /// Same layout as Area, read from bytes 24 to 36.
        /// </summary>
        unsafe public Rectangle VisibleArea {
            get {
                return Rectangle.FromLTRB( *(int*) ((byte*) this.mpoOut + 4 + 4 + 16), *(int*) ((byte*) this.mpoOut + 4 + 4 + 16 + 4), *(int*) ((byte*) this.mpoOut + 4 + 4 + 16 + 4 + 4), *(int*) ((byte*) this.mpoOut + 4 + 4 + 16 + 4 + 4 + 4) );
            }
        }

        /// <summary>
        /// A bitmask at byte 40; test it with the OUTPUTCAP_* constants.
        /// </summary>
        unsafe public int Capabilities {
            get {
                return *(int*) ((byte*) this.mpoOut + 4 + 4 + 16 + 16);
            }
        }

        /// <summary>
        /// A bitmask at byte 44; test it with the OUTPUTPROP_* constants.
        /// </summary>
        unsafe public int Properties {
            get {
                return *(int*) ((byte*) this.mpoOut + 4 + 4 + 16 + 16 + 4);
            }
        }

        /// <summary>
        /// Property bits combine the same way: 5 means overlay tracking is needed and video is
        /// running.
        /// </summary>
        public const int OUTPUTPROP_NEED_OVERLAYTRACKING = 1;
        public const int OUTPUTPROP_USED_FOR_FEATURE = 2;
        public const int OUTPUTPROP_VIDEO_RUNNING = 4;
        private Escape mpoEscape;

        unsafe private GetOutputInfoIn*
            mpoIn;

        unsafe private GetOutputInfoOut*
            mpoOut;

        public void Dispose() {
            GC.SuppressFinalize( this );
            // Finalization is suppressed first so the finalizer does not free the blocks a second
            // time.
            this.Release();
        }

        unsafe public OutputInfo(string psAttachedDisplayName, int iOutput)
        {
            mpoEscape = new Escape(psAttachedDisplayName);
            mpoIn = (GetOutputInfoIn*)Escape.AllocBuffer(sizeof(GetOutputInfoIn));
            mpoOut = (GetOutputInfoOut*)Escape.AllocBuffer(sizeof(GetOutputInfoOut));
            Escape.InitHeader(mpoIn, EscapeFunction.GETOUTPUTINFO, sizeof(GetOutputInfoIn), sizeof(GetOutputInfoOut));
            // The output index must be set before the call, which happens here and nowhere else.
            mpoIn->lOutputIndex = iOutput;
            mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
        }

        ~OutputInfo()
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
