using Matrox.PowerDesk.Hooks.Messages;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	/// The WndSaveRestorePosHook is an encapsulation of the PowerDesk WndSaveRestorePos features. The registry
	/// strings it uses are kept externally (shared by all HookFeatures).
	/// </summary>
	public class WndSaveRestorePos : BasicHookFeature {
		/// <summary>
		/// WindowPositionString names a subkey under this feature's key, and the version 4
		/// migration deletes it.
		/// </summary>
		public const string WndSaveRestorePosString = "WndSaveRestorePos";
		public const string WindowPositionString = "WindowPosition";

		/// <summary>
		/// Returns the WndSaveRestorePos hook feature object
		/// </summary>
		public WndSaveRestorePos(HookMgr hookManager) : base(hookManager, "WndSaveRestorePos") {}
	}
}
