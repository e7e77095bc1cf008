using System;

namespace Matrox.PowerDesk.Hooks
{
    /// <summary>
    /// Provides BasicHookFeature Construction and allows to set
    /// WindowShade Feature alone.
    /// </summary>
    public class WindowShade : BasicHookFeature
    {
        #region Constants

        public const String WindowShadeString = "WindowShade";

        #endregion

        /// <summary>
        /// Registers the hook feature with the manager under the fixed name WindowShadeString.
        /// </summary>
        public WindowShade(HookMgr hookManager) :
            base(hookManager, WindowShadeString)
        {
        }
    }
}
