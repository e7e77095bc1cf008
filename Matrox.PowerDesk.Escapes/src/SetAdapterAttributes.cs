/*
 * Collects adapter attribute changes in an unmanaged input buffer and sends them to the driver on
 * demand. The constructor only allocates the buffers and stamps the header. Each setter writes its
 * value at a fixed input int, appends the attribute ID once to the list at ints 5 to 36, and bumps
 * the count at int 4. Test and Apply both send the same buffer through CallDriver, differing only
 * in the flag at int 3, and neither clears the list, so later calls resend every attribute set so
 * far. CompletionTasks reads the output left by the latest call.
 */
namespace Matrox.PowerDesk.Escapes {
	public partial class SetAdapterAttributes {
		/// <summary>
		/// Next free slot in the ID list at input ints 5 to 36; each new ID takes one slot.
		/// </summary>
		private System.Int32				m_iSetAttributesIndex;
		private Escape						mpoEscape;
		private unsafe SetAdapterAttributesIn* mpoIn;
		private unsafe SetAdapterAttributesOut* mpoOut;

		/// <summary>
		/// Sends nothing; no request reaches the driver until Test or Apply.
		/// </summary>
		public unsafe SetAdapterAttributes(System.String psAttachedDisplayName) {
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetAdapterAttributesIn*)Escape.AllocBuffer(sizeof(SetAdapterAttributesIn));
			mpoOut = (SetAdapterAttributesOut*)Escape.AllocBuffer(sizeof(SetAdapterAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.SETADAPTERATTRIBUTES, sizeof(SetAdapterAttributesIn), sizeof(SetAdapterAttributesOut));
		}
		/// <summary>
		/// Frees the buffers when Dispose was not called.
		/// </summary>
		~SetAdapterAttributes() {
			this.Release();
		}
		/// <summary>
		/// Nulls the pointers after freeing so the fields do not keep addresses of released memory.
		/// </summary>
		private unsafe void Release() {
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}

		/// <summary>
		/// Sends the collected attributes for real; they remain listed in the buffer afterwards.
		/// </summary>
		public System.Boolean Apply() {return CallDriver(false);}
		/// <summary>
		/// Uses the same buffer as Apply with the test flag set, so a Test followed by Apply sends
		/// identical attributes.
		/// </summary>
		public System.Boolean Test() {return CallDriver(true);}

		/// <summary>
		/// Every setter follows one pattern: store the value at its own input int, add the
		/// attribute ID to the list only once, and increment the count at int 4 with it.
		/// </summary>
		public unsafe System.Int32 BusMastering	{
			set {
				((System.Int32 *) mpoIn)[37] = value;
				// Example: setting BusMastering then AGPSpeed writes 1 at int 5 and 2 at int 6,
				// leaves the index at 2 and raises int 4 twice. Setting BusMastering again only
				// overwrites int 37.
				if (IsAttributeAlreadySpecified(1) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 1;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 	AGPSpeed {
			set {
				((System.Int32 *) mpoIn)[38] = value;
				if (IsAttributeAlreadySpecified(2) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 2;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		/// <summary>
		/// Each layout takes 3 ints starting at int 40: width, height, then 4 signed bytes of
		/// output sequence in the third int.
		/// </summary>
		public unsafe DisplaySetup SelectedDisplaySetup {
			set {
				System.Int32 lIndex;
				System.Int32 lIndex2;
				System.Int32 lIndex3;
				
				((System.Int32 *) mpoIn)[39] = value.iNumLayouts;
				((System.Int32 *) mpoIn)[52] = value.fOutputsReservedForFeatures;
				// lIndex2 walks the first int of each 3-int layout: 40, 43, 46 and 49 for up to 4
				// layouts, ending at int 51 just before the flags at int 52. Layouts past
				// iNumLayouts keep whatever the buffer held.
				for (lIndex = 0, lIndex2 = 40; lIndex < value.iNumLayouts; lIndex++, lIndex2 += 3) {
					((System.Int32 *) mpoIn)[lIndex2] = value.oLayouts[lIndex].iWidth;
					((System.Int32 *) mpoIn)[lIndex2 + 1] = value.oLayouts[lIndex].iHeight;
					// (lIndex2 << 2) turns the int index into a byte offset, and + 8 skips width
					// and height. For the first layout this gives bytes 168 to 171, which is int
					// 42.
					for (lIndex3 = 0; lIndex3 < 4; lIndex3++)
						((System.SByte *) mpoIn)[(lIndex2 << 2) + 8 + lIndex3] = (System.SByte) value.oLayouts[lIndex].aiOutputSequence[lIndex3];
				}
				if (IsAttributeAlreadySpecified(3) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 3;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}

		/// <summary>
		/// Stores a one-byte Boolean in the first byte of int 53; the other three bytes of that int
		/// are not written.
		/// </summary>
		public unsafe System.Boolean Register {
			set {
				*((System.Boolean *) ((System.Int32 *) mpoIn + 53)) = value;
				if (IsAttributeAlreadySpecified(4) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 4;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DX10BitsFrameBuffer {
			set {
				((System.Int32 *) mpoIn)[54] = value;
				if (IsAttributeAlreadySpecified(5) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 5;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DXFullScreenAntiAliasing {
			set {
				((System.Int32 *) mpoIn)[55] = value;
				if (IsAttributeAlreadySpecified(6) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 6;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DXTextureFiltering {
			set {
				((System.Int32 *) mpoIn)[56] = value;
				if (IsAttributeAlreadySpecified(7) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 7;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DXFlipOnVBlank {
			set {
				((System.Int32 *) mpoIn)[57] = value;
				if (IsAttributeAlreadySpecified(8) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 8;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DXPolygonOffsetMethod {
			set {
				((System.Int32 *) mpoIn)[58] = value;
				if (IsAttributeAlreadySpecified(9) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 9;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 Desktop10bits {
			set {
				((System.Int32 *) mpoIn)[59] = value;
				if (IsAttributeAlreadySpecified(10) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 10;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DesktopLineAntiAliasing {
			set {
				((System.Int32 *) mpoIn)[60] = value;
				if (IsAttributeAlreadySpecified(11) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 11;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 DesktopTextAntiAliasingGamma {
			set {
				((System.Int32 *) mpoIn)[61] = value;
				if (IsAttributeAlreadySpecified(12) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 12;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 MotionComp {
			set {
				((System.Int32 *) mpoIn)[62] = value;
				if (IsAttributeAlreadySpecified(13) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 13;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 OverlaySupport {
			set {
				((System.Int32 *) mpoIn)[63] = value;
				if (IsAttributeAlreadySpecified(14) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 14;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		/// <summary>
		/// Attribute IDs do not follow the field order here; this one uses ID 18 while its
		/// neighbours use 14 and 15.
		/// </summary>
		public unsafe System.Int32 AllowPortraitModes {
			set {
				((System.Int32 *) mpoIn)[64] = value;
				if (IsAttributeAlreadySpecified(18) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 18;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 SetPitchToWidthYV12 {
			set {
				((System.Int32 *) mpoIn)[65] = value;
				if (IsAttributeAlreadySpecified(15) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 15;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		/// <summary>
		/// This setter lists ID 20, though its value sits at int 66, between the slots of IDs 15
		/// and 16.
		/// </summary>
		public unsafe System.Int32 SetPitchToWidthYUY2 {
			set {
				((System.Int32 *) mpoIn)[66] = value;
				if (IsAttributeAlreadySpecified(20) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 20;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 FlipOverlayOnVSync {
			set {
				((System.Int32 *) mpoIn)[67] = value;
				if (IsAttributeAlreadySpecified(16) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 16;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		public unsafe System.Int32 OGLStereoEnabled {
			set {
				((System.Int32 *) mpoIn)[68] = value;
				if (IsAttributeAlreadySpecified(17) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 17;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}
		/// <summary>
		/// ID 19 goes with int 69, the last value slot.
		/// </summary>
		public unsafe System.Int32 DoubleBufferedDesktop {
			set {
				((System.Int32 *) mpoIn)[69] = value;
				if (IsAttributeAlreadySpecified(19) == false) {
					((System.Int32 *) mpoIn)[5 + m_iSetAttributesIndex] = 19;
					m_iSetAttributesIndex++;
					((System.Int32 *) mpoIn)[4]++;
				}
			}
		}

		/// <summary>
		/// Output holds 1024 task records of 10 ints each, starting at int 33; a record whose task
		/// ID is zero is skipped.
		/// </summary>
		public unsafe gcDrvCompletionTask[] CompletionTasks {
			get {
				System.Collections.ArrayList	oTasks;
				int i;

				oTasks = new System.Collections.ArrayList();
				// i is the record's offset from int 33, so record k starts at int 33 + 10k. The
				// second record's task ID is at int 43 and its output index at int 52.
				for (i=0; i < 1024*10; i += 10) {
					if (((System.Int32 *) mpoOut)[33 + i] != 0) {
						gcDrvCompletionTask taskDriver = new gcDrvCompletionTask();
						taskDriver.lTaskID = ((System.Int32 *) mpoOut)[33 + i];
						// The task output index is the last used int of the record, at offset 9,
						// after the change data at offsets 1 to 5.
						taskDriver.poTaskInfo.ulOutputIndex = ((System.Int32 *) mpoOut)[42 + i];
						// Offsets 6 to 8 of each record are not read.
						taskDriver.poTaskInfo.poChange.ulOutputIndex = ((System.Int32 *) mpoOut)[34 + i];
						taskDriver.poTaskInfo.poChange.poMode.iDisplayWidth = ((System.Int32 *) mpoOut)[35 + i];
						taskDriver.poTaskInfo.poChange.poMode.iDisplayHeight = ((System.Int32 *) mpoOut)[36 + i];
						taskDriver.poTaskInfo.poChange.poMode.iPixelDepth = ((System.Int32 *) mpoOut)[37 + i];
						taskDriver.poTaskInfo.poChange.poMode.iRefreshRate = ((System.Int32 *) mpoOut)[38 + i];
						oTasks.Add(taskDriver);
					}
				}
				// Records keep their buffer order, and if every task ID is zero the result is an
				// empty array. The result is only meaningful after Test or Apply has filled the
				// output.
				return (gcDrvCompletionTask[])oTasks.ToArray(typeof(gcDrvCompletionTask));
			}
		}
		/// <summary>
		/// Sends the listed attributes with the test flag at int 3; the driver answers 1 in output
		/// int 0 when it accepts them.
		/// </summary>
		private unsafe System.Boolean CallDriver(System.Boolean bTest) {
			((System.Int32 *) mpoIn)[3] = bTest ? 1 : 0;
			// The input, including the ID list and every value set so far, is sent unchanged apart
			// from the flag.
			mpoEscape.Call((BasicEscapeIn *) mpoIn, (BasicEscapeOut *) mpoOut);
			// Any output value other than exactly 1 gives false.
			return ((System.Int32 *) mpoOut)[0] == 1 ? true : false;
		}
		/// <summary>
		/// Searches the whole ID list, ints 5 to 36, so an attribute set again is not listed twice.
		/// </summary>
		private unsafe System.Boolean IsAttributeAlreadySpecified(System.Int32 lAttributeID) {
			System.Int32 i;
			System.Boolean	bFound = false;
			
			// Example: with 1 at int 5 and 2 at int 6, a search for 2 stops at i=6 and returns
			// true.
			for (i = 5; ((i < 37) && (bFound == false)); i++)
				bFound = ((System.Int32 *) mpoIn)[i] == lAttributeID ? true : false;
			
			return bFound;
		}
		/// <summary>
		/// SuppressFinalize comes first so the finalizer will not free the buffers again.
		/// </summary>
		public void Dispose() {
            System.GC.SuppressFinalize(this);
            this.Release();
		}
	}
}
