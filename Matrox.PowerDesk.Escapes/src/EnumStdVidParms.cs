/*
 * Lists the standard video timings the driver offers for one output of a display, one entry per
 * index. The constructor opens the escape, allocates both unmanaged blocks, fills the header and
 * stores the output index, but makes no driver call. The first call happens when Index is set.
 * Each Index set writes the index at byte 28 of the input block and calls the driver, which
 * refills the output block that IndexValid and every timing property read. The constants are bit
 * values for callers to test mode and signal fields with.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class EnumStdVidParms {
        /// <summary>
        /// Bit flags. PAL is 0, so test the TV format by masking with MODETYPE_TVOUT_FORMATMASK: a
        /// result of 2 means NTSC, 0 means PAL.
        /// </summary>
        public const int MODETYPE_TVOUT = 1;
        public const int MODETYPE_TVOUT_FORMATMASK = 2;
        public const int MODETYPE_TVOUT_NTSC = 2;
        public const int MODETYPE_TVOUT_PAL = 0;
        /// <summary>
        /// The flags from 16 up are single bits that combine with the TV bits, so 1 | 2 | 16 = 19
        /// means TV out, NTSC and MODETYPE_USE_2ND_CRTC.
        /// </summary>
        public const int MODETYPE_USE_2ND_CRTC = 16;
        public const int MODETYPE_USE_CCIR_656 = 32;
        public const int MODETYPE_DISABLE = 64;
        public const int MODETYPE_CLONE_FEATURE_ENABLED = 128;

        unsafe public bool IndexValid {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return *(int*) this.mpoOut == 1;
            }
        }

        /// <summary>
        /// Signal mode bits can be combined. For example, 5 means interlaced with positive
        /// horizontal sync.
        /// </summary>
        public const int VIDSIGNALMODE_INTERLACED = 1;

        public const int VIDSIGNALMODE_OVERSCAN = 2;

        public const int VIDSIGNALMODE_HSYNCPOLPOS = 4;

        /// <summary>
        /// Likewise 8 | 4 = 12 means both sync polarities positive and not interlaced.
        /// </summary>
        public const int VIDSIGNALMODE_VSYNCPOLPOS = 8;

        /// <summary>
        /// Timing fields are consecutive ints from byte 4 of the output block. Their units are
        /// given by the name suffixes.
        /// </summary>
        unsafe public int VRefresh_Hz {
            get {
                return *(int*) ((byte*) this.mpoOut + 4);
            }
        }

        unsafe public int HRefresh_kHz {
            get {
                return *(int*) ((byte*) this.mpoOut + 8);
            }
        }

        unsafe public int PixelClock_kHz {
            get {
                return *(int*) ((byte*) this.mpoOut + 12);
            }
        }

        unsafe public int HFrontPorch_Pix {
            get {
                return *(int*) ((byte*) this.mpoOut + 16);
            }
        }

        unsafe public int HSync_Pix {
            get {
                return *(int*) ((byte*) this.mpoOut + 20);
            }
        }

        unsafe public int HBackPorch_Pix {
            get {
                return *(int*) ((byte*) this.mpoOut + 24);
            }
        }

        unsafe public int HOverscan_Pix {
            get {
                return *(int*) ((byte*) this.mpoOut + 28);
            }
        }

        unsafe public int VFrontPorch_Lines {
            get {
                return *(int*) ((byte*) this.mpoOut + 32);
            }
        }

        unsafe public int VSync_Lines {
            get {
                return *(int*) ((byte*) this.mpoOut + 36);
            }
        }

        unsafe public int VBackPorch_Lines {
            get {
                return *(int*) ((byte*) this.mpoOut + 40);
            }
        }

        unsafe public int VOverscan_Lines {
            get {
                return *(int*) ((byte*) this.mpoOut + 44);
            }
        }

        unsafe public int SignalMode {
            get {
                // A combination of VIDSIGNALMODE_* bits at byte 48, the last timing field.
                return *(int*) ((byte*) this.mpoOut + 48);
            }
        }

        private Escape mpoEscape;

        unsafe private EnumStdVidParmsIn*
            mpoIn;

        unsafe private EnumStdVidParmsOut*
            mpoOut;

        /// <summary>
        /// Setting the index calls the driver at once, so every timing property then reflects the
        /// standard at this index.
        /// </summary>
        unsafe public int Index {
            get {
                // Returns the index last written here, not a value from the driver.
                return *(int*) ((byte*) this.mpoIn + 28);
            }

            set {
                *(int*) ((byte*) this.mpoIn + 28) = value;
                // The driver reuses the same output block, so the timings of the previous index
                // can no longer be read from this instance.
                this.mpoEscape.Call((BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut);
            }
        }

        public void Dispose() {
            // Finalization is suppressed first so the finalizer does not free the blocks a second
            // time.
            GC.SuppressFinalize( this );
            this.Release();
        }

        unsafe public EnumStdVidParms(string psAttachedDisplayName, int iOutput)
        {
            mpoEscape = new Escape(psAttachedDisplayName);
            mpoIn = (EnumStdVidParmsIn*)Escape.AllocBuffer(sizeof(EnumStdVidParmsIn));
            mpoOut = (EnumStdVidParmsOut*)Escape.AllocBuffer(sizeof(EnumStdVidParmsOut));
            Escape.InitHeader(mpoIn, EscapeFunction.ENUMSTDVIDPARMS, sizeof(EnumStdVidParmsIn), sizeof(EnumStdVidParmsOut));
            // The output index stays fixed for the life of the instance; querying another output
            // needs a new instance.
            mpoIn->lOutputIndex = iOutput;
        }

        ~EnumStdVidParms()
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
