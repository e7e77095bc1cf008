/*
 * Feature for saving and restoring window positions; it passes its name, WndSaveRestorePos, to the
 * base class and adds no behaviour of its own.
 */
using Microsoft.Win32;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Hooks;

namespace Matrox.PowerDesk.Hooks
{
    /// <summary>
    /// WndSaveRestorePos class.
    /// Defines the beaviours for the WndSaveRestorePos feature.
    /// </summary>
    /// <remarks>
    /// This is a very simple derived class because the feature does not need feature specific commands.
    /// </remarks>
    public class WndSaveRestorePos : BasicHookFeature
    {
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string WndSaveRestorePosString = "WndSaveRestorePos";
        /// <summary>
        /// HookMgr's version 4 step deletes this subtree from HKCU using a literal path ending in
        /// WndSaveRestorePos\WindowPosition, so renaming either constant means changing that path
        /// too.
        /// </summary>
        public const string WindowPositionString = "WindowPosition"; // used for the WindowPosition sub tree in the registry.
                                                                     // This contains all the saved window positions for the feature.

        public WndSaveRestorePos(HookMgr hookManager)
            : base(hookManager, WndSaveRestorePosString)
        {
        }
    }
}
