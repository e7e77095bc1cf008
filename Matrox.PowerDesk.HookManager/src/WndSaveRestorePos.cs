/*
 * Feature for saving and restoring window positions; it passes its name, WndSaveRestorePos, to the
 * base class and adds only the Authorized value, read with the base settings.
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
        public const string WndSaveRestoreAuthorized = "Authorized";

        /// <summary>
        /// Gets whether the feature is offered; only a stored Authorized value of 1 authorizes it.
        /// </summary>
        public bool Authorized {get{return mAuthorized;}}

        public WndSaveRestorePos(HookMgr hookManager)
            : base(hookManager, WndSaveRestorePosString)
        {
        }

        /// <summary>
        /// Update member data from the registry.
        /// </summary>
        public override void Update()
        {
            int auth = 0;

            try
            {
                auth = (int)GetKeyValue(WndSaveRestoreAuthorized, 0);
            }
            catch (System.Exception exception)
            {
                Log.WriteException(exception);
            }

            mAuthorized = auth == 1;

            // Proceed with base update
            base.Update();
        }

        private bool mAuthorized = false;
    }
}
