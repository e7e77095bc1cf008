/*
 * Values set through SourceRect stay in the wrapped object's input buffer until Apply, Test or
 * Reset is called on it. AppliedAttributes then reads the first int of its output buffer.
 */
namespace Matrox.PowerDesk.Escapes {
    /// <summary>
    /// Wraps a SetFeatureSourcesAttributes and exposes the WelviRia source rectangle as a typed
    /// property over its raw input buffer.
    /// </summary>
    public class SetWelviRiaSourcesAttributes {
		public const int ATTRIBID_SRC_WELVIRIA_SOURCERECT = 1;
		private SetFeatureSourcesAttributes mpoAttributes;
		public SetWelviRiaSourcesAttributes(System.String psAttachedDisplayName,
												System.UInt32 hFeature,
												System.Int32 fSources) {
			mpoAttributes = new SetFeatureSourcesAttributes(psAttachedDisplayName, hFeature, fSources);
		}
		public gcDrvCompletionTask[] CompletionTasks {
			get {
				return mpoAttributes.CompletionTasks;
			}
		}
		public unsafe System.Int32	AppliedAttributes { 
			get { 
				return *((System.Int32*)mpoAttributes.mpoOut);
			}
		}
		public unsafe System.Drawing.Rectangle SourceRect {
			// Stores the edges as ints 7 to 10 in Left, Top, Right, Bottom order, whatever order
			// the assignments run in. Right and Bottom are X+Width and Y+Height, so Rectangle(10,
			// 20, 100, 50) writes 10, 20, 110, 70. Bit 1 in int 6 marks the rectangle as set.
			set {
				((System.Int32 *)mpoAttributes.mpoIn)[10] = value.Bottom;
				((System.Int32 *)mpoAttributes.mpoIn)[7] = value.Left;
				((System.Int32 *)mpoAttributes.mpoIn)[9] = value.Right;
				((System.Int32 *)mpoAttributes.mpoIn)[8] = value.Top;
				((System.Int32 *)mpoAttributes.mpoIn)[6] |= ATTRIBID_SRC_WELVIRIA_SOURCERECT;
			}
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
	}
}
