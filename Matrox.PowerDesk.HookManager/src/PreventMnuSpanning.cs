/*
 * Menu-spanning feature that adds only its registry name, PreventMenuSpanning, to the base class;
 * it overrides nothing, so enabling, loading and saving all come from BasicHookFeature unchanged.
 */
namespace Matrox.PowerDesk.Hooks
{
    /// <summary>
    /// PreventMnuSpanning class.
    /// </summary>
    /// <remarks>
    /// This is a very simple derived class because the feature does not need feature specific commands.
    /// </remarks>
    public class PreventMnuSpanning : BasicHookFeature
    {
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string PreventMenuSpanningString = "PreventMenuSpanning";

        public PreventMnuSpanning(HookMgr hookManager)
            : base(hookManager, PreventMenuSpanningString)
        {
        }
    }
}
