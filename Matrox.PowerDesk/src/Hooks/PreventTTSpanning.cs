using Matrox.PowerDesk;


namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// The hook class for the Prevent Tool Tip Spanning fuction.
	/// </summary>
	public class PreventTTSpanning : BasicHookFeature
	{
		public const string PreventToolTipSpanningString = "PreventToolTipSpanning";

		/// <summary>
		/// The feature name is also the registry subkey that holds this feature's values.
		/// </summary>
		public PreventTTSpanning (HookMgr hookManager) : base (hookManager, PreventToolTipSpanningString)
		{}
	}
}
