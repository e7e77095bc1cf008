/*
 * Hook feature that reads from its "WndSaveRestorePos" key values whether saving and restoring
 * window positions is authorized, and refreshes the cached flag each time Update runs.
 */
namespace Matrox.PowerDesk.Hooks
{
    using System;

    public class WndSaveRestorePos : BasicHookFeature
    {
        #region Constants
        public const string WndSaveRestorePosString   = "WndSaveRestorePos";
        public const string WindowPositionString      = "WindowPosition";
        public const string WndSaveRestoreAuthorized  = "Authorized";
        #endregion

        #region Attributes
        private bool mAuthorized;
        #endregion

        #region Constructor
        public WndSaveRestorePos(HookMgr hookManager) : base(hookManager, WndSaveRestorePosString) { }
        #endregion

        #region Properties
        public bool Authorized
        {
            get
            {
                return mAuthorized;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Only a stored value of exactly 1 authorizes. A missing value defaults to 0, and any read
        /// or cast failure is logged and leaves auth at 0, so Authorized becomes false.
        /// </summary>
        public override void Update()
        {
            int auth = 0;

            try
            {
                auth = (int)GetKeyValue(WndSaveRestoreAuthorized, 0);
            }
            catch (Exception e)
            {
                Matrox.PowerDesk.Log.WriteException(e);
            }

            mAuthorized = auth == 1;
        }
        #endregion
    }
}
