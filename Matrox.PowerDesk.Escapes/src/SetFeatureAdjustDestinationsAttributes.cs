/*
 * Fills the input buffer of a SetFeatureDestinationsAttributes for feature-adjust attributes and
 * forwards Apply, Reset and Test to it. Each setter writes its value at a fixed offset and ORs its
 * own flag bit into int 6. Setters can therefore be combined in any order before Apply.
 */
namespace Matrox.PowerDesk.Escapes {
    public class SetFeatureAdjustDestinationsAttributes {
		public const int ATTRIBID_DEST_FEATUREADJUST_FIXEDRESOLUTION = 1;
		public const int ATTRIBID_DEST_FEATUREADJUST_MODE = 2;
		public const int FEATUREADJUST_FIXEDRES_OFF = 1;
		public const int FEATUREADJUST_FIXEDRES_ON = 2;
		private SetFeatureDestinationsAttributes mpoAttributes;
		public SetFeatureAdjustDestinationsAttributes(System.String psAttachedDisplayName,
												System.UInt32 hFeature,
												System.Int32 fDestinations) {
			mpoAttributes = new SetFeatureDestinationsAttributes(psAttachedDisplayName, hFeature, fDestinations);
		}
		public System.Boolean Apply() {
			return mpoAttributes.Apply();
		}
		public System.Boolean Reset() {
			return mpoAttributes.Reset();
		}
		public System.Boolean Test() {
			return mpoAttributes.Test();
		}
		public gcDrvCompletionTask[] CompletionTasks {
			get {
				return mpoAttributes.CompletionTasks;
			}
		}
		public unsafe System.Int32	AppliedAttributes { 
			get { 
				// Reads the first int of the wrapped output buffer.
				return *((System.Int32*)mpoAttributes.mpoOut);
			}
		}
		public unsafe System.Int32 FixedResolution {
			// Stores the value as given in int 7, without checking it against the OFF and ON
			// constants, then flags it with bit 1 in int 6.
			set {
				((System.Int32 *)mpoAttributes.mpoIn)[7] = value;
				((System.Int32 *)mpoAttributes.mpoIn)[6] |= ATTRIBID_DEST_FEATUREADJUST_FIXEDRESOLUTION;
			}
		}
		public unsafe DisplayModeEx SelectedMode {
			// Written at input byte 2096, where GetFeatureAdjustDestinationAttributes reads it back
			// at 2072: width, height, depth and refresh, then one byte per mode property. Bit 2 in
			// int 6 marks it as set.
			set {
				System.Byte* pSelMode = (System.Byte*)mpoAttributes.mpoIn + 2096;
				System.Int32 i;
				((System.Int32*)pSelMode)[0] = value.iDisplayWidth;
				((System.Int32*)pSelMode)[1] = value.iDisplayHeight;
				((System.Int32*)pSelMode)[2] = value.iPixelDepth;
				((System.Int32*)pSelMode)[3] = value.iRefreshRate;
				// Property arrays shorter than 32 are padded with zeros, and longer ones are cut
				// at 32. An array of length 5 fills bytes 0 to 4 and zeroes bytes 5 to 31.
				for (i = 0; i < 32; i++)
					pSelMode[16 + i] = (System.Byte)(i < value.modeProperties.Length ? value.modeProperties[i] : 0);
				((System.Int32 *)mpoAttributes.mpoIn)[6] |= ATTRIBID_DEST_FEATUREADJUST_MODE;
			}
		}
	}
}
