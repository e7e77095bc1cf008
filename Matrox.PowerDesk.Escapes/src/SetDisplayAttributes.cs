/*
 * Collects display attribute changes in one unmanaged SETDISPLAYATTRIBUTES request and sends it to
 * the display's driver, either as a test or for real. Each setter writes its value at a fixed byte
 * offset. The first time a setter runs, it also appends the attribute's id to a list whose count
 * sits at byte 16, so the request carries both the values and the ids that were set. Test and
 * Apply send the same buffer and differ only in a flag. CompletionTasks decodes the driver's
 * reply. The buffers live until Dispose or the finalizer frees them.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class SetDisplayAttributes {
        /// <summary>
        /// Next free slot in the id list. It rises by one with each distinct id and is bumped
        /// together with the count at byte 16, so the two stay equal.
        /// </summary>
        private int m_iSetAttributesIndex;

        private Escape mpoEscape;

        /// <summary>
        /// Request layout: header written by InitHeader, test flag at byte 12, id count at byte 16,
        /// 32 id slots from byte 20 to 147, and attribute values from byte 148 onward.
        /// </summary>
        unsafe private SetDisplayAttributesIn*
            mpoIn;

        /// <summary>
        /// Reply buffer: CallDriver reads the first int as the accept code, and CompletionTasks
        /// reads task records starting at byte 4.
        /// </summary>
        unsafe private SetDisplayAttributesOut*
            mpoOut;

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Apply() {
            // Attributes set earlier stay listed after a call, so a Test followed by Apply sends
            // exactly the same set.
            return this.CallDriver( false );
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Test() {
            return this.CallDriver( true );
        }

        /// <summary>
        /// Writes 1 or 0 at byte 148. On a fresh object, the first assignment puts id 1 in slot 0
        /// at byte 20 and makes the count 1. A second assignment only overwrites the value.
        /// </summary>
        unsafe public bool LargeCursors {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 148) = value ? 1 : 0;

                // Every setter guards its id this way. There are 16 distinct ids (1 to 15 and 18),
                // so at most 16 of the 32 slots can ever fill.
                if (!this.IsAttributeAlreadySpecified(1)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 1;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// If LargeCursors was set first, id 2 goes to slot 1 at byte 20 + 1 * 4 = 24. The list
        /// follows the order of first assignment, not id order.
        /// </summary>
        unsafe public bool ColorCursors {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 152) = value ? 1 : 0;

                if (!this.IsAttributeAlreadySpecified(2)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 2;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public bool AlphaCursors {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 156) = value ? 1 : 0;

                if (!this.IsAttributeAlreadySpecified(3)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 3;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public bool DeviceBitmapCaching {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 160) = value ? 1 : 0;

                if (!this.IsAttributeAlreadySpecified(4)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 4;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public bool AlternateFillPolygons {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 164) = value ? 1 : 0;

                if (!this.IsAttributeAlreadySpecified(5)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 5;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// The int setters store the value as given, with no range check; only the id bookkeeping
        /// matches the bool setters.
        /// </summary>
        unsafe public int PivotOrientation {
            set {
                *(int*) ((byte*) this.mpoIn + 168) = value;

                if (!this.IsAttributeAlreadySpecified(6)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 6;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public int PivotStyle {
            set {
                *(int*) ((byte*) this.mpoIn + 172) = value;

                if (!this.IsAttributeAlreadySpecified(7)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 7;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public int UseGrayPalette {
            set {
                *(int*) ((byte*) this.mpoIn + 176) = value;

                if (!this.IsAttributeAlreadySpecified(8)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 8;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public int GrayPaletteMode {
            set {
                *(int*) ((byte*) this.mpoIn + 180) = value;

                if (!this.IsAttributeAlreadySpecified(9)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 9;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public int UseKiloGray {
            set {
                *(int*) ((byte*) this.mpoIn + 184) = value;

                if (!this.IsAttributeAlreadySpecified(10)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 10;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// Stored at byte 188, between UseKiloGray and the edge-overlap flag, yet its id is 18, so
        /// offsets and ids do not rise in step here.
        /// </summary>
        unsafe public int UseColors {
            set {
                *(int*) ((byte*) this.mpoIn + 188) = value;

                if (!this.IsAttributeAlreadySpecified(18)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 18;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// Writes 1 or 0 at byte 192 under id 11, right after UseColors' value.
        /// </summary>
        unsafe public bool UseEdgeOverlapAdjustments {
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                *(int*) ((byte*) this.mpoIn + 192) = value ? 1 : 0;

                if (!this.IsAttributeAlreadySpecified(11)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 11;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// Each overlap takes three ints, written from the highest offset down: granularity at 204,
        /// max overlap at 200, overlap at 196 for OverlapA. All three are listed under a single id.
        /// </summary>
        unsafe public EdgeOverlap OverlapA {
            set {
                *(int*) ((byte*) this.mpoIn + 204) = value.iGranularity;
                *(int*) ((byte*) this.mpoIn + 200) = value.iMaxOverlap;
                *(int*) ((byte*) this.mpoIn + 196) = value.iOverlap;

                if (!this.IsAttributeAlreadySpecified(12)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 12;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// Same three-int layout 12 bytes further on, from 208 to 216, under id 13. OverlapC and
        /// OverlapM follow at 220 and 232 under ids 14 and 15.
        /// </summary>
        unsafe public EdgeOverlap OverlapB {
            set {
                *(int*) ((byte*) this.mpoIn + 216) = value.iGranularity;
                *(int*) ((byte*) this.mpoIn + 212) = value.iMaxOverlap;
                *(int*) ((byte*) this.mpoIn + 208) = value.iOverlap;

                if (!this.IsAttributeAlreadySpecified(13)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 13;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public EdgeOverlap OverlapC {
            set {
                *(int*) ((byte*) this.mpoIn + 228) = value.iGranularity;
                *(int*) ((byte*) this.mpoIn + 224) = value.iMaxOverlap;
                *(int*) ((byte*) this.mpoIn + 220) = value.iOverlap;

                if (!this.IsAttributeAlreadySpecified(14)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 14;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        unsafe public EdgeOverlap OverlapM {
            set {
                *(int*) ((byte*) this.mpoIn + 240) = value.iGranularity;
                *(int*) ((byte*) this.mpoIn + 236) = value.iMaxOverlap;
                *(int*) ((byte*) this.mpoIn + 232) = value.iOverlap;

                if (!this.IsAttributeAlreadySpecified(15)) {
                    *(int*) ((byte*) this.mpoIn + 20 + this.m_iSetAttributesIndex * 4) = 15;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 16) += 1;
                }
            }
        }

        /// <summary>
        /// Scans 1024 records of 40 bytes (40960 / 40) starting at byte 4 of the reply. A record is
        /// kept when the int at 4 + lI + 128 is nonzero; for example, the second record, lI = 40,
        /// has its id at byte 172. Zero-id records are skipped rather than ending the scan, and if
        /// none is found an empty array results.
        /// </summary>
        unsafe public gcDrvCompletionTask[] CompletionTasks {
            get {
                int lI;
                gcDrvCompletionTask objCompletionTask;
                ArrayList objListTasks = new ArrayList();

                for (lI = 0; lI < 40960; lI += 40) {
                    if (*(int*) ((byte*) this.mpoOut + 4 + lI + 128) != 0) {
                        objCompletionTask = new gcDrvCompletionTask();
                        objCompletionTask.lTaskID = *(int*) ((byte*) this.mpoOut + 4 + lI + 128);
                        // The task's output index sits 36 bytes after the id, in the record's last
                        // int. The change's output index and the mode's width, height, depth and
                        // refresh rate follow the id at 4-byte steps from +4 to +20.
                        objCompletionTask.poTaskInfo.ulOutputIndex = *(int*) ((byte*) this.mpoOut + 4 + lI + 164);
                        objCompletionTask.poTaskInfo.poChange.ulOutputIndex = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iDisplayWidth = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iDisplayHeight = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iPixelDepth = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iRefreshRate = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4 + 4 + 4);
                        objListTasks.Add( objCompletionTask );
                    }
                }

                // Passing the element type makes ToArray return a typed array, kept in buffer
                // order.
                return (gcDrvCompletionTask[])objListTasks.ToArray( typeof(gcDrvCompletionTask) );
            }
        }

        /// <summary>
        /// Compares all 32 slots from byte 20 to 144, not just the filled ones, and stops at the
        /// first match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool IsAttributeAlreadySpecified(int lAttributeID) {
            int lI;
            bool bRetVal = false;

            for (lI = 20; lI < 148; lI += 4) {
                bRetVal = *(int*) ((byte*) this.mpoIn + lI) == lAttributeID;

                if (bRetVal) {
                    break;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Nothing is sent here; the driver is reached only through Test or Apply.
        /// </summary>
        unsafe public SetDisplayAttributes(string psAttachedDisplayName) {
            this.mpoEscape = new Escape( psAttachedDisplayName );
            this.mpoIn = (SetDisplayAttributesIn*) Escape.AllocBuffer( sizeof(SetDisplayAttributesIn) );
            this.mpoOut = (SetDisplayAttributesOut*) Escape.AllocBuffer( sizeof(SetDisplayAttributesOut) );
            Escape.InitHeader( this.mpoIn, EscapeFunction.SETDISPLAYATTRIBUTES, sizeof(SetDisplayAttributesIn), sizeof(SetDisplayAttributesOut) );
        }

        /// <summary>
        /// Frees the unmanaged buffers when Dispose was never called.
        /// </summary>
        ~SetDisplayAttributes() {
            this.Release();
        }

        /// <summary>
        /// Leaves both pointers null, so the setters, CompletionTasks, Test and Apply must not run
        /// after it.
        /// </summary>
        unsafe private void Release() {
            Escape.FreeBuffer( this.mpoIn );
            Escape.FreeBuffer( this.mpoOut );
            this.mpoIn = null;
            this.mpoOut = null;
        }

        /// <summary>
        /// Sends the listed attributes with the test flag at byte 12; the driver answers 1 in the
        /// first output int when it accepts them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool CallDriver([MarshalAs(UnmanagedType.U1)] bool bTest) {
            *(int*) ((byte*) this.mpoIn + 12) = bTest ? 1 : 0;
            // The reply is written into mpoOut, so CompletionTasks reflects whichever call ran
            // last.
            this.mpoEscape.Call( (BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut );
            return *(int*) this.mpoOut == 1;
        }

        /// <summary>
        /// Suppresses the finalizer before releasing, so this call alone frees the buffers.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize( this );
            this.Release();
        }
    }
}
