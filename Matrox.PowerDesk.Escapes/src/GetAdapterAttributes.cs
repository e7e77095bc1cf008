/*
 * Queries the display driver once, at construction, for a chosen set of adapter attributes and
 * serves the answers through read-only properties. The constructor allocates unmanaged input and
 * output buffers, stamps the escape header, fills the input with a de-duplicated list of up to 32
 * attribute IDs and its count, and sends it through an Escape bound to the given display. Every
 * property reads straight from the output buffer, so the values stay those of that single call.
 * Dispose or the finalizer frees both buffers, and no property may be read after that.
 */
namespace Matrox.PowerDesk.Escapes {
	public class GetAdapterAttributes {
		/// <summary>
		/// Bound to the attached display name; the constructor's call is its only use here.
		/// </summary>
		private Escape mpoEscape;
		private unsafe GetAdapterAttributesIn* mpoIn;
		private unsafe GetAdapterAttributesOut* mpoOut;

		/// <summary>
		/// Asks the driver for the given attributes; the ids are the caller's attribute enum values.
		/// </summary>
		public unsafe GetAdapterAttributes(System.String psAttachedDisplayName, System.Array aAttributeIDs) {
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetAdapterAttributesIn*)Escape.AllocBuffer(sizeof(GetAdapterAttributesIn));
			mpoOut = (GetAdapterAttributesOut*)Escape.AllocBuffer(sizeof(GetAdapterAttributesOut));
			// The header records the function code and both buffer sizes, and it is written before
			// any ID and before the call.
			Escape.InitHeader(mpoIn, EscapeFunction.GETADAPTERATTRIBUTES, sizeof(GetAdapterAttributesIn), sizeof(GetAdapterAttributesOut));
			// Each id is listed once from int 4; the count is int 3.
			foreach (System.Object oAttributeID in aAttributeIDs) {
				System.Int32 lAttributeID = System.Convert.ToInt32(oAttributeID);
				// Duplicates and anything past 32 IDs are dropped silently: for IDs 5, 5, 7 the
				// loop writes 5 at int 4 and 7 at int 5 and leaves the count at 2.
				if ((IsAttributeRequested(lAttributeID) == false) && (mpoIn->lCount < 32)) {
					((System.Int32 *) mpoIn)[4 + mpoIn->lCount] = lAttributeID;
					mpoIn->lCount++;
				}
			}
			// This is the only driver call; the properties read its result afterwards and never
			// refresh it.
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}
		/// <summary>
		/// Frees the unmanaged buffers if Dispose was never called.
		/// </summary>
		~GetAdapterAttributes() {
			this.Release();
		}
		/// <summary>
		/// Nulling the pointers after freeing keeps the fields from holding addresses of released
		/// memory.
		/// </summary>
		private unsafe void Release() {
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}

		/// <summary>
		/// Properties without the Default suffix read the current values block, oValues; their
		/// Default twins read oDefaults from the same output.
		/// </summary>
		public unsafe System.Int32 BusMastering			{ get {return mpoOut->oValues.lBusMastering;} }
		public unsafe System.Int32 AGPSpeed				{ get {return mpoOut->oValues.lAGPSpeed;} }
		/// <summary>
		/// The AGP speeds the board can run at, as ints.
		/// </summary>
		public unsafe System.Array SupportedAGPSpeeds {
			get {
				// The length comes from the driver's count, and a count of 0 yields an empty
				// array. The copy leaves nothing pointing into the unmanaged buffer.
				System.Int32[] alSpeeds = new System.Int32[mpoOut->lSupportedAGPSpeeds];
				for (System.Int32 i = 0; i < alSpeeds.Length; i++)
					alSpeeds[i] = mpoOut->alSupportedAGPSpeeds[i];
				return alSpeeds;
			}
		}
		/// <summary>
		/// The value is converted into a managed DisplaySetup, so the result stays usable after
		/// Dispose.
		/// </summary>
		public unsafe DisplaySetup SelectedDisplaySetup	{ get {return ToDisplaySetup(&mpoOut->oValues.oDisplaySetup);} }
		public unsafe System.Array SupportedDisplaySetups {
			get {
				DisplaySetup[] aoSetups = new DisplaySetup[mpoOut->lSupportedDisplaySetups];
				for (System.Int32 i = 0; i < aoSetups.Length; i++)
					aoSetups[i] = ToDisplaySetup((DrvDisplaySetup*) mpoOut->aoSupportedDisplaySetups + i);
				return aoSetups;
			}
		}
		/// <summary>
		/// Any nonzero driver value reads as true, not only 1.
		/// </summary>
		public unsafe System.Boolean Registered			{ get {return mpoOut->oValues.bRegister != 0;} }
		public unsafe System.Int32 DX10BitsFrameBuffer	{ get {return mpoOut->oValues.lDX10BitsFrameBuffer;} }
		public unsafe System.Int32 DX10BitsFrameBufferDefault	{ get {return mpoOut->oDefaults.lDX10BitsFrameBuffer;} }
		public unsafe System.Int32 DXFullScreenAntiAliasing	{ get {return mpoOut->oValues.lDXFullScreenAntiAliasing;} }
		public unsafe System.Int32 DXFullScreenAntiAliasingDefault	{ get {return mpoOut->oDefaults.lDXFullScreenAntiAliasing;} }
		public unsafe System.Int32 DXTextureFiltering	{ get {return mpoOut->oValues.lDXTextureFiltering;} }
		public unsafe System.Int32 DXTextureFilteringDefault	{ get {return mpoOut->oDefaults.lDXTextureFiltering;} }
		public unsafe System.Int32 DXFlipOnVBlank		{ get {return mpoOut->oValues.lDXFlipOnVBlank;} }
		public unsafe System.Int32 DXFlipOnVBlankDefault	{ get {return mpoOut->oDefaults.lDXFlipOnVBlank;} }
		public unsafe System.Int32 DXPolygonOffsetMethod	{ get {return mpoOut->oValues.lDXPolygonOffsetMethod;} }
		public unsafe System.Int32 DXPolygonOffsetMethodDefault	{ get {return mpoOut->oDefaults.lDXPolygonOffsetMethod;} }
		public unsafe System.Int32 Desktop10bits		{ get {return mpoOut->oValues.lDesktop10bits;} }
		public unsafe System.Int32 Desktop10bitsDefault	{ get {return mpoOut->oDefaults.lDesktop10bits;} }
		public unsafe System.Int32 DesktopLineAntiAliasing	{ get {return mpoOut->oValues.lDesktopLineAntiAliasing;} }
		public unsafe System.Int32 DesktopLineAntiAliasingDefault	{ get {return mpoOut->oDefaults.lDesktopLineAntiAliasing;} }
		public unsafe System.Int32 DesktopTextAntiAliasingGamma	{ get {return mpoOut->oValues.lDesktopTextAntiAliasingGamma;} }
		public unsafe System.Int32 MotionComp			{ get {return mpoOut->oValues.lMotionComp;} }
		public unsafe System.Int32 MotionCompDefault	{ get {return mpoOut->oDefaults.lMotionComp;} }
		public unsafe System.Int32 OverlaySupport		{ get {return mpoOut->oValues.lOverlaySupport;} }
		public unsafe System.Int32 OverlaySupportDefault	{ get {return mpoOut->oDefaults.lOverlaySupport;} }
		public unsafe System.Int32 AllowPortraitModes	{ get {return mpoOut->oValues.lAllowPortraitModes;} }
		public unsafe System.Int32 SetPitchToWidthYV12	{ get {return mpoOut->oValues.lSetPitchToWidthYV12;} }
		public unsafe System.Int32 SetPitchToWidthYV12Default	{ get {return mpoOut->oDefaults.lSetPitchToWidthYV12;} }
		public unsafe System.Int32 SetPitchToWidthYUY2	{ get {return mpoOut->oValues.lSetPitchToWidthYUY2;} }
		public unsafe System.Int32 SetPitchToWidthYUY2Default	{ get {return mpoOut->oDefaults.lSetPitchToWidthYUY2;} }
		public unsafe System.Int32 FlipOverlayOnVSync	{ get {return mpoOut->oValues.lFlipOverlayOnVSync;} }
		public unsafe System.Int32 FlipOverlayOnVSyncDefault	{ get {return mpoOut->oDefaults.lFlipOverlayOnVSync;} }
		public unsafe System.Int32 OGLStereoEnabled		{ get {return mpoOut->oValues.lOGLStereoEnabled;} }
		public unsafe System.Int32 OGLStereoEnabledDefault	{ get {return mpoOut->oDefaults.lOGLStereoEnabled;} }
		public unsafe System.Int32 DoubleBufferedDesktop	{ get {return mpoOut->oValues.lDoubleBufferedDesktop;} }
		public unsafe System.Int32 DoubleBufferedDesktopDefault	{ get {return mpoOut->oDefaults.lDoubleBufferedDesktop;} }

		/// <summary>
		/// Builds a managed display setup from the driver's record: width, height and four signed
		/// bytes of output sequence per layout.
		/// </summary>
		private static unsafe DisplaySetup ToDisplaySetup(DrvDisplaySetup* poSetup) {
			DisplaySetup oSetup = new DisplaySetup();
			// Takes the address of oLayout0 and indexes from it, treating oLayout0 and the three
			// records after it as one array of 4.
			DrvMergeLayout* poLayouts = &poSetup->oLayout0;
			System.Int32 lIndex;
			System.Int32 lIndex2;

			oSetup.iNumLayouts = poSetup->iNumLayouts;
			oSetup.fOutputsReservedForFeatures = poSetup->fOutputsReservedForFeatures;
			// All 4 layouts are copied, whatever iNumLayouts says.
			for (lIndex = 0; lIndex < 4; lIndex++) {
				oSetup.oLayouts[lIndex].iWidth = poLayouts[lIndex].iWidth;
				oSetup.oLayouts[lIndex].iHeight = poLayouts[lIndex].iHeight;
				// The cast from a signed byte reinterprets the bits in an unchecked context, so a
				// driver value of -1 becomes 255.
				for (lIndex2 = 0; lIndex2 < 4; lIndex2++)
					oSetup.oLayouts[lIndex].aiOutputSequence[lIndex2] = (System.Byte) poLayouts[lIndex].aiOutputSequence[lIndex2];
			}
			return oSetup;
		}

		/// <summary>
		/// Scans input ints 4 to 35 for the ID and stops at the first match.
		/// </summary>
		private unsafe System.Boolean IsAttributeRequested(System.Int32 lAttributeID) {
			System.Int32 i;
			System.Boolean	bFound = false;

			// Example: with ints 4 and 5 holding 7 and 3, a search for 3 fails at i=4 and matches
			// at i=5, and the loop ends there.
			for (i = 4; ((i < 36) && (bFound == false)); i++)
				bFound = ((System.Int32 *) mpoIn)[i] == lAttributeID ? true : false;
			
			return bFound;
		}
		/// <summary>
		/// Scans the input ints 4 to 35, the same range as IsAttributeRequested, and stops at the
		/// first match.
		/// </summary>
		private unsafe System.Boolean IsAttributeRetrieved(System.Int32 lAttributeID) {
			System.Int32 i;
			System.Boolean	bFound = false;
			
			for (i = 4; ((i < 36) && (bFound == false)); i++)
				bFound = ((System.Int32 *) mpoIn)[i] == lAttributeID ? true : false;
			
			return bFound;
		}
		/// <summary>
		/// SuppressFinalize runs first so the finalizer cannot free the same buffers a second time.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}
	}
}
