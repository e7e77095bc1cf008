using Matrox.PowerDesk.Hooks.Messages;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	///		An encapsulation of the PowerDesk WindowShade feature.
	/// </summary>
	public class WindowShade : BasicHookFeature {
		public const string WindowShadeString = "WindowShade";

		/// <summary>
		/// Uses only the base Enabled setting.
		/// </summary>
		public WindowShade(HookMgr hookManager) : base(hookManager, "WindowShade") {}
	}
}
