/*
 * Window-shade feature that only supplies its registry name, WindowShade, to the base class and
 * keeps all base behaviour as it is.
 */
namespace Matrox.PowerDesk.Hooks 
{
	/// <summary>
	/// WindowShade class.
	/// </summary>
    /// <remarks>
    /// This is a very simple derived class because the feature does not need feature specific commands.
    /// </remarks>
    public class WindowShade : BasicHookFeature
    {
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string WindowShadeString = "WindowShade";

        public WindowShade(HookMgr hookManager)
            : base(hookManager, WindowShadeString)
        {
        }
    }
}
