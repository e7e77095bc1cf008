namespace Matrox.PowerDesk.Escapes {
    /// <summary>
    /// Wraps a SetFeatureDestinationsAttributes and exposes the fixed resolution attribute as a
    /// typed setter over its raw input buffer.
    /// </summary>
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
		public System.Array CompletionTasks {
			get {
				return mpoAttributes.CompletionTasks;
			}
		}
		public unsafe System.Int32	AppliedAttributes { 
			get { 
				return *((System.Int32*)mpoAttributes.mpoOut);
			}
		}
		public unsafe System.Int32 FixedResolution {
			// Value goes to input int 7, and bit 1 in int 6 marks it as set; bits already in int 6
			// are kept.
			set {
				((System.Int32 *)mpoAttributes.mpoIn)[7] = value;
				((System.Int32 *)mpoAttributes.mpoIn)[6] |= ATTRIBID_DEST_FEATUREADJUST_FIXEDRESOLUTION;
			}
		}
	}
}
