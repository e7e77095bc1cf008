/*
 * Builds one SETOUTPUTATTRIBUTES request for a single output of a display and sends it to the
 * driver, either as a test or for real, reading completion tasks from the reply. Setters write a
 * value at a fixed offset and list the attribute's id on first use. Here the id count is at byte
 * 20, the 32 id slots run from byte 24 to 151, and values start at byte 152. The output index is
 * fixed at construction, so each instance targets one output.
 */
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes {
    public partial class SetOutputAttributes {
        /// <summary>
        /// Writes the standard at byte 152. On a fresh object the first assignment lists id 1 in
        /// slot 0 at byte 24 and raises the count at byte 20 to 1; later assignments only overwrite
        /// the value.
        /// </summary>
        unsafe public int TVStandard {
            set {
                *(int*) ((byte*) this.mpoIn + 152) = value;

                if (!this.IsAttributeAlreadySpecified(1)) {
                    *(int*) ((byte*) this.mpoIn + 24 + this.m_iSetAttributesIndex * 4) = 1;
                    this.m_iSetAttributesIndex++;
                    *(int*) ((byte*) this.mpoIn + 20) += 1;
                }
            }
        }

        /// <summary>
        /// Next free id slot, bumped together with the count at byte 20 so the two stay equal.
        /// </summary>
        private int m_iSetAttributesIndex;

        private Escape mpoEscape;

        unsafe private SetOutputAttributesIn*
            mpoIn;

        unsafe private SetOutputAttributesOut*
            mpoOut;

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Apply() {
            // The attribute list persists across calls, so a Test followed by Apply sends the same
            // request with only the flag changed.
            return this.CallDriver( false );
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Test() {
            return this.CallDriver( true );
        }

        /// <summary>
        /// Decodes the reply like SetDisplayAttributes does. It reads 1024 records of 40 bytes from
        /// byte 4 and keeps each one whose int at 4 + lI + 128 is nonzero. Output index, change
        /// output index and mode fields sit at the same offsets from that id.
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
                        objCompletionTask.poTaskInfo.ulOutputIndex = *(int*) ((byte*) this.mpoOut + 4 + lI + 164);
                        objCompletionTask.poTaskInfo.poChange.ulOutputIndex = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iDisplayWidth = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iDisplayHeight = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iPixelDepth = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4 + 4);
                        objCompletionTask.poTaskInfo.poChange.poMode.iRefreshRate = *(int*) ((byte*) this.mpoOut + 4 + lI + 128 + 4 + 4 + 4 + 4 + 4);
                        objListTasks.Add( objCompletionTask );
                    }
                }

                return (gcDrvCompletionTask[])objListTasks.ToArray( typeof(gcDrvCompletionTask) );
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool IsAttributeAlreadySpecified(int lAttributeID) {
            int lI;
            bool bRetVal = false;

            // Compares all 32 slots from byte 24 to 148 and stops at the first match.
            for (lI = 24; lI < 152; lI += 4) {
                bRetVal = *(int*) ((byte*) this.mpoIn + lI) == lAttributeID;

                if (bRetVal) {
                    break;
                }
            }

            return bRetVal;
        }

        unsafe public SetOutputAttributes(string psAttachedDisplayName, int iOutput) {
            this.mpoEscape = new Escape( psAttachedDisplayName );
            this.mpoIn = (SetOutputAttributesIn*) Escape.AllocBuffer( sizeof(SetOutputAttributesIn) );
            this.mpoOut = (SetOutputAttributesOut*) Escape.AllocBuffer( sizeof(SetOutputAttributesOut) );
            Escape.InitHeader( this.mpoIn, EscapeFunction.SETOUTPUTATTRIBUTES, sizeof(SetOutputAttributesIn), sizeof(SetOutputAttributesOut) );
            // Written once here; setters never touch it, so Test and Apply always address this
            // output.
            this.mpoIn->lOutputIndex = iOutput;
        }

        ~SetOutputAttributes() {
            this.Release();
        }

        /// <summary>
        /// Leaves both pointers null, so setters, Test, Apply and CompletionTasks must not run
        /// afterwards.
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
            // The reply overwrites mpoOut, so CompletionTasks reads what the most recent Test or
            // Apply returned.
            this.mpoEscape.Call( (BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut );
            return *(int*) this.mpoOut == 1;
        }

        public void Dispose() {
            // Suppresses the finalizer first, so the buffers are freed only by this call.
            GC.SuppressFinalize( this );
            this.Release();
        }
    }
}
