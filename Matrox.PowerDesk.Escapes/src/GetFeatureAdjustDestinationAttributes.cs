/*
 * Decodes a destination's feature-adjust attributes from the raw output buffer of a
 * GetFeatureDestinationAttributes that the constructor builds. The buffer holds an int at byte 4
 * for the fixed-resolution setting. A table of 43 mode records of 48 bytes each runs from byte 8
 * to byte 2072. The selected mode follows at byte 2072 in the same record layout: width, height,
 * depth and refresh ints, then 32 property bytes.
 */
namespace Matrox.PowerDesk.Escapes {
    public class GetFeatureAdjustDestinationAttributes {
		public const int ATTRIBID_DEST_FEATUREADJUST_FIXEDRESOLUTION = 1;
		public const int ATTRIBID_DEST_FEATUREADJUST_MODE = 2;
		public const int FEATUREADJUST_FIXEDRES_OFF = 1;
		public const int FEATUREADJUST_FIXEDRES_ON = 2;
		private GetFeatureDestinationAttributes mpoAttributes;
		public GetFeatureAdjustDestinationAttributes(System.String psAttachedDisplayName,
												System.UInt32 hFeature,
												System.Int32 iDestination) {
			mpoAttributes = new GetFeatureDestinationAttributes(psAttachedDisplayName, hFeature, iDestination);
		}
		public unsafe System.Int32 FixedResolution {
			get {
				// Int index 1 is byte offset 4 of the output buffer.
				return ((System.Int32 *)mpoAttributes.mpoOut)[1];
			}
		}
		public unsafe System.Array SupportedModes {
			get {
				int nMode;
				DisplayModeEx[]	oModes;
				int nParam;
				int nIndex;
				System.Byte*	pModes;
				System.Byte*	pOut;
				nMode = 0;
				// The first pass counts records with a nonzero width int so the array can be
				// sized; 43 iterations of 48 bytes cover bytes 8 to 2072.
				pModes = (System.Byte*)mpoAttributes.mpoOut + 8;
				nIndex = 43;
				do {
					if (*(System.Int32*)pModes != 0)
						nMode++;
					pModes += 48;
				} while (--nIndex > 0);
				oModes = new DisplayModeEx[nMode];
				nMode = 0;
				nIndex = 0;
				// The second pass steps through the same records as byte offsets from the buffer
				// start, so int index 2 lands on each record's width. It must skip exactly the
				// zero-width records the first pass skipped, or nMode would run past the array;
				// three nonzero records give an array of three.
				pOut = (System.Byte*)mpoAttributes.mpoOut;
				do {
					if (((System.Int32*)(pOut + nIndex))[2] != 0) {
						oModes[nMode] = new DisplayModeEx();
						oModes[nMode].iDisplayWidth = ((System.Int32*)(pOut + nIndex))[2];
						oModes[nMode].iDisplayHeight = ((System.Int32*)(pOut + nIndex))[3];
						oModes[nMode].iPixelDepth = ((System.Int32*)(pOut + nIndex))[4];
						oModes[nMode].iRefreshRate = ((System.Int32*)(pOut + nIndex))[5];
						oModes[nMode].modeProperties = new System.Int32[32];
						nParam = 0;
						do {
							// pOut is a byte pointer, so this reads single bytes from record
							// offset 16 onward and widens each into an int.
							oModes[nMode].modeProperties[nParam] = (pOut + nIndex + 24)[nParam];
							nParam++;
						} while (nParam < 32);
						nMode++;
					}
					nIndex += 48;
				} while (nIndex < 48 * 43);
				return oModes;
			}
		}
		public unsafe DisplayModeEx SelectedMode {
			get {
				DisplayModeEx	oMode = new DisplayModeEx();
				int	i ;
				GetFeatureDestinationAttributesOut* pout = mpoAttributes.mpoOut;
				// Byte 2072 is just past the 43-record table, and the layout here matches one
				// table record.
				System.Byte* pSelMode = (System.Byte*)pout + 2072;
				oMode.iDisplayWidth = ((System.Int32*)pSelMode)[0];
				oMode.iDisplayHeight = ((System.Int32*)pSelMode)[1];
				oMode.iPixelDepth = ((System.Int32*)pSelMode)[2];
				oMode.iRefreshRate = ((System.Int32*)pSelMode)[3];
				System.Int32[] modeProperties = new int [32];
				oMode.modeProperties = modeProperties;
				for (i=0; i < 32; i++)
					modeProperties [i] = pSelMode[16 + i];
				return oMode;
			}
		}
	}
}
