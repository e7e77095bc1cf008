/*
 * Fetches a caller-chosen set of display attributes from the driver with one escape call made in
 * the constructor, then exposes the answers as read-only properties. The constructor builds the
 * request list in the unmanaged input block and sends it. It keeps both blocks until Dispose or
 * the finalizer frees them. No property calls the driver again, so the values are a snapshot taken
 * at construction. Flag attributes become true for any nonzero value, and list attributes are
 * copied into new int arrays sized by counts the driver writes. Mode and overlap values are copied
 * into new DisplayMode and EdgeOverlap objects that stay valid after the blocks are freed.
 */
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
        /// Asks the driver for the given attributes; the ids are the caller's attribute enum values.
        /// </summary>
        unsafe public GetDisplayAttributes(string psAttachedDisplayName, Array aAttributeIDs) {
            this.mpoEscape = new Escape( psAttachedDisplayName );
            this.mpoIn = (GetDisplayAttributesIn*) Escape.AllocBuffer( sizeof(GetDisplayAttributesIn) );
            this.mpoOut = (GetDisplayAttributesOut*) Escape.AllocBuffer( sizeof(GetDisplayAttributesOut) );
            Escape.InitHeader( this.mpoIn, EscapeFunction.GETDISPLAYATTRIBUTES, sizeof(GetDisplayAttributesIn), sizeof(GetDisplayAttributesOut) );

            // Each id is listed once from byte 16; the count is at byte 12.
            foreach (object objAttributeID in aAttributeIDs) {
                // Convert.ToInt32 accepts boxed enum values and other IConvertible numbers; an
                // element that cannot be converted throws, and the constructor stops before the
                // driver call.
                int lAttributeID = Convert.ToInt32( objAttributeID );

                // Duplicates and any ID past the 32nd are dropped without error; for example the
                // array 6, 6, 7 gives a count of 2, with 6 at byte 16 and 7 at byte 20.
                if (!this.IsAttributeRequested( lAttributeID ) && this.mpoIn->lCount < 32) {
                    *(int*) ((byte*) this.mpoIn + 16 + this.mpoIn->lCount * 4) = lAttributeID;
                    // The count advances after the write, so it always names the next free slot.
                    this.mpoIn->lCount++;
                }
            }

            // This is the only driver call; the properties below just read what it wrote.
            this.mpoEscape.Call( (BasicEscapeIn*) this.mpoIn, (BasicEscapeOut*) this.mpoOut );
        }

        ~GetDisplayAttributes() {
            this.Release();
        }

        unsafe private void Release() {
            Escape.FreeBuffer( this.mpoIn );
            Escape.FreeBuffer( this.mpoOut );
            this.mpoIn = null;
            this.mpoOut = null;
        }

        unsafe public bool LargeCursors {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bLargeCursors != 0; }
        }

        unsafe public bool ColorCursors {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bColorCursors != 0; }
        }

        unsafe public bool AlphaCursors {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bAlphaCursors != 0; }
        }

        unsafe public bool DeviceBitmapCaching {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bDeviceBitmapCaching != 0; }
        }

        unsafe public bool AlternateFillPolygons {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bAlternateFillPolygons != 0; }
        }

        /// <summary>
        /// Integer attributes are returned exactly as the driver wrote them, with no range check.
        /// </summary>
        unsafe public int PivotOrientation {
            get { return this.mpoOut->oValues.lPivotOrientation; }
        }

        /// <summary>
        /// A new array is built on each read; a count of zero gives an empty array.
        /// </summary>
        unsafe public Array SupportedPivotOrientations {
            get { return ToArray( this.mpoOut->alSupportedPivotOrientations, this.mpoOut->lSupportedPivotOrientations ); }
        }

        unsafe public int PivotStyle {
            get { return this.mpoOut->oValues.lPivotStyle; }
        }

        unsafe public Array SupportedPivotStyles {
            get { return ToArray( this.mpoOut->alSupportedPivotStyles, this.mpoOut->lSupportedPivotStyles ); }
        }

        unsafe public int UseGrayPalette {
            get { return this.mpoOut->oValues.lUseGrayPalette; }
        }

        unsafe public int GrayPaletteMode {
            get { return this.mpoOut->oValues.lGrayPaletteMode; }
        }

        unsafe public Array SupportedGrayPaletteModes {
            get { return ToArray( this.mpoOut->alSupportedGrayPaletteModes, this.mpoOut->lSupportedGrayPaletteModes ); }
        }

        unsafe public int UseKiloGray {
            get { return this.mpoOut->oValues.lUseKiloGray; }
        }

        unsafe public int UseColors {
            get { return this.mpoOut->oValues.lUseColors; }
        }

        unsafe public bool UseEdgeOverlapAdjustments {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->oValues.bUseEdgeOverlapAdjustments != 0; }
        }

        /// <summary>
        /// Read from a separate output field rather than from oValues, copying the four mode fields
        /// one by one.
        /// </summary>
        unsafe public DisplayMode EdgeOverlapReferenceMode {
            get {
                DisplayMode objMode = new DisplayMode();
                objMode.iDisplayWidth = this.mpoOut->oEdgeOverlapReferenceMode.iDisplayWidth;
                objMode.iDisplayHeight = this.mpoOut->oEdgeOverlapReferenceMode.iDisplayHeight;
                objMode.iPixelDepth = this.mpoOut->oEdgeOverlapReferenceMode.iPixelDepth;
                objMode.iRefreshRate = this.mpoOut->oEdgeOverlapReferenceMode.iRefreshRate;
                return objMode;
            }
        }

        /// <summary>
        /// Passes the address of the overlap inside the output block; ToEdgeOverlap copies it out
        /// at once.
        /// </summary>
        unsafe public EdgeOverlap OverlapA {
            get { return ToEdgeOverlap( &this.mpoOut->oValues.oOverlapA ); }
        }

        unsafe public EdgeOverlap OverlapB {
            get { return ToEdgeOverlap( &this.mpoOut->oValues.oOverlapB ); }
        }

        unsafe public EdgeOverlap OverlapC {
            get { return ToEdgeOverlap( &this.mpoOut->oValues.oOverlapC ); }
        }

        unsafe public EdgeOverlap OverlapM {
            get { return ToEdgeOverlap( &this.mpoOut->oValues.oOverlapM ); }
        }

        /// <summary>
        /// Stored beside oValues in the output block, not inside it.
        /// </summary>
        unsafe public bool ReorderingSupport {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.mpoOut->bReorderingSupport != 0; }
        }

        /// <summary>
        /// Copies lCount ints from the block into a managed array; a negative count makes the array
        /// creation throw OverflowException.
        /// </summary>
        unsafe private static int[] ToArray(int* plValues, int lCount) {
            int[] alValues = new int[lCount];

            for (int lI = 0; lI < lCount; lI++) {
                alValues[lI] = plValues[lI];
            }

            return alValues;
        }

        /// <summary>
        /// Copying the three fields into a managed object keeps the result usable after Release
        /// frees the output block.
        /// </summary>
        unsafe private static EdgeOverlap ToEdgeOverlap(DrvEdgeOverlap* poOverlap) {
            EdgeOverlap objOverlap = new EdgeOverlap();
            objOverlap.iOverlap = poOverlap->iOverlap;
            objOverlap.iMaxOverlap = poOverlap->iMaxOverlap;
            objOverlap.iGranularity = poOverlap->iGranularity;
            return objOverlap;
        }

        /// <summary>
        /// Scans the 32 four-byte slots of the requested-attribute list, from byte 16 up to byte
        /// 140 of the input block, and stops at the first slot equal to the ID. It returns false
        /// when no slot matches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool IsAttributeRequested(int lAttributeID) {
            int lI;
            bool bRetVal = false;

            // Bytes 16 through 140 are exactly the slots the constructor can fill, since it stops
            // at a count of 32: 16 + 31 * 4 = 140.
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
            // Finalization is suppressed first so the blocks are not freed twice; properties must
            // not be read afterwards, because the block pointers are then null.
            GC.SuppressFinalize( this );
            this.Release();
        }
    }
}
