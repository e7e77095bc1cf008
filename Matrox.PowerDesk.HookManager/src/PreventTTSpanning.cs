/*
 * Tooltip-spanning feature that adds only its registry name, PreventToolTipSpanning, to the base
 * class; it overrides nothing, so enabling, loading and saving all come from BasicHookFeature
 * unchanged.
 */
namespace Matrox.PowerDesk.Hooks 
{
	/// <summary>
	/// PreventTTSpanning class.
	/// </summary>
    /// <remarks>
    /// This is a very simple derived class because the feature does not need feature specific commands.
    /// </remarks>
    public class PreventTTSpanning : BasicHookFeature
    {
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string PreventToolTipSpanningString = "PreventToolTipSpanning";

        public PreventTTSpanning(HookMgr hookManager)
            : base(hookManager, PreventToolTipSpanningString)
        {
        }
    }
}
