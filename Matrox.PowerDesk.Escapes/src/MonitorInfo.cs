/*
 * Reads the description of the monitor on one output of a display through one escape call made by
 * the constructor. The properties then decode the output block at fixed byte offsets: the type and
 * flag ints, the EDID bytes, two IDs, a preferred mode and a zero-terminated list of supported
 * modes. Arrays and DisplayMode objects are built afresh on each read, so they stay usable after
 * Dispose or the finalizer frees the blocks. The nested KnownMonitorType and Properties classes
 * give other names to the same constants.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes {
    public partial class MonitorInfo {
        /// <summary>
        /// Flag values are separate bits, so MonitorFlags of 3 means both adjustable and features
        /// adjustable.
        /// </summary>
        public const int MONITORINFOFLAG_ADJUSTABLE = 1;
        public const int MONITORINFOFLAG_FEATURESADJUSTABLE = 2;
        /// <summary>
        /// Type values are whole codes from 1 to 5, compared for equality rather than masked.
        /// </summary>
        public const int MONITORINFOTYPE_UNKNOWN = 1;
        public const int MONITORINFOTYPE_CRT = 2;
        public const int MONITORINFOTYPE_TV = 3;
        public const int MONITORINFOTYPE_FLATPANEL = 4;
        public const int MONITORINFOTYPE_HDTV = 5;

        /// <summary>
        /// The MONITORINFOTYPE_* values under the names MonitorType is compared with.
        /// </summary>
        public class KnownMonitorType {
            public const int UNKNOWN = MONITORINFOTYPE_UNKNOWN;
            public const int CRT = MONITORINFOTYPE_CRT;
            public const int DigitalTelevision = MONITORINFOTYPE_TV;
            public const int DirectFlatDigitalPanel = MONITORINFOTYPE_FLATPANEL;
            public const int DigitalHighDefinitionTelevision = MONITORINFOTYPE_HDTV;
        }

        /// <summary>
        /// The MONITORINFOFLAG_* bits of MonitorFlags.
        /// </summary>
        public class Properties {
            /// <summary>
            /// Test these against MonitorFlags with &amp;; for example 2 &amp; ADJUSTABLE is 0.
            /// </summary>
            public const int ADJUSTABLE = MONITORINFOFLAG_ADJUSTABLE;
            public const int FEATUREADJUSTABLE = MONITORINFOFLAG_FEATURESADJUSTABLE;
        }

        /// <summary>
        /// Test with MONITORINFOFLAG_* bits. MonitorType, at byte 4, holds one MONITORINFOTYPE_*
        /// value.
        /// </summary>
        unsafe public int MonitorFlags {
            get {
                return *(int*) ((byte*) this.mpoOut + 8);
            }
        }

        unsafe public int MonitorType {
            get {
                return *(int*) ((byte*) this.mpoOut + 4);
            }
        }

        /// <summary>
        /// Uses the byte count the driver stored at byte 12 and copies that many bytes starting at
        /// byte 16.
        /// </summary>
        unsafe public Array EDID {
            get {
                int lI;
                // The byte count at byte 12 sets the array length; a negative count makes the
                // array creation throw OverflowException.
                byte[] abEDID = new byte[(lI = *(int*) ((byte*) this.mpoOut + 8 + 4))];

                // The count is read again from the block on every pass, and no call changes the
                // block in between, so the loop bound matches the array length.
                for (lI = 0; lI < *(int*) ((byte*) this.mpoOut + 8 + 4); lI++) {
                    abEDID[lI] = *(byte*) ((byte*) this.mpoOut + 8 + 4 + 4 + lI);
                }

                return abEDID;
            }
        }

        /// <summary>
        /// Byte 272, directly after the 264-byte region that begins at byte 8.
        /// </summary>
        unsafe public int MonitorID {
            get {
                return *(int*) ((byte*) this.mpoOut + 264 + 4 + 4);
            }
        }

        unsafe public int InputIndex {
            get {
                // Byte 276, the int after MonitorID.
                return *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4);
            }
        }

        /// <summary>
        /// Four ints at bytes 280, 284, 288 and 292: width, height, depth, refresh.
        /// </summary>
        unsafe public DisplayMode PreferredMode {
            get {
                DisplayMode objPreferredMode = new DisplayMode();
                objPreferredMode.iDisplayWidth = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4);
                objPreferredMode.iDisplayHeight = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4);
                objPreferredMode.iPixelDepth = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4);
                objPreferredMode.iRefreshRate = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4);
                return objPreferredMode;
            }
        }

        /// <summary>
        /// Modes are 16-byte records starting at byte 296. The loop stops when a record's height
        /// field (byte 300 + offset) is zero, or after 12 records (192 / 16).
        /// </summary>
        unsafe public DisplayMode[] SupportedModes {
            get {
                int lI;
                DisplayMode objSupportedMode;
                ArrayList objListSupportedModes = new ArrayList();

                // Record n starts at byte 296 + 16n with the width first; the test looks at the
                // height 4 bytes in, so the first record's height is at 300 and the second's at
                // 316.
                for (lI = 0; *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + lI) != 0; lI += 16) {
                    objSupportedMode = new DisplayMode();
                    objSupportedMode.iDisplayWidth = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + lI);
                    objSupportedMode.iDisplayHeight = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + lI);
                    objSupportedMode.iPixelDepth = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + lI);
                    objSupportedMode.iRefreshRate = *(int*) ((byte*) this.mpoOut + 264 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + lI);
                    objListSupportedModes.Add( objSupportedMode );

                    // After the record at offset 176, the twelfth, the loop stops even if later
                    // heights are nonzero.
                    if (lI >= 192 - 16) {
                        break;
                    }
                }

                // When the first height is zero the list is empty and an empty array is returned,
                // not null.
                return (DisplayMode[]) objListSupportedModes.ToArray( typeof(DisplayMode) );
            }
        }

        private Escape mpoEscape;

        unsafe private GetMonitorInfoIn*
            mpoIn;

        unsafe private GetMonitorInfoOut*
            mpoOut;

        unsafe public MonitorInfo(string psAttachedDisplayName, int iOutput) {
            this.mpoEscape = new Escape( psAttachedDisplayName );
            this.mpoIn = (GetMonitorInfoIn*) Escape.AllocBuffer( sizeof(GetMonitorInfoIn) );
            this.mpoOut = (GetMonitorInfoOut*) Escape.AllocBuffer( sizeof(GetMonitorInfoOut) );
            Escape.InitHeader( this.mpoIn, EscapeFunction.GETMONITORINFO, sizeof(GetMonitorInfoIn), sizeof(GetMonitorInfoOut) );
            // The output index is the only request field; the call follows at once, so every
            // property reflects the time of construction.
            this.mpoIn->lOutputIndex = iOutput;
            this.mpoEscape.Call( (BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut );
        }

        ~MonitorInfo() {
            this.Release();
        }

        unsafe private void Release() {
            Escape.FreeBuffer( this.mpoIn );
            Escape.FreeBuffer( this.mpoOut );
            this.mpoIn = null;
            this.mpoOut = null;
        }

        public void Dispose() {
            GC.SuppressFinalize( this );
            // Properties must not be read after this, since Release leaves the block pointers
            // null.
            this.Release();
        }
    }
}
