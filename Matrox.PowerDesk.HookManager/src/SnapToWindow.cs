/*
 * Keeps the snap threshold in pixels: Update reads it with a fallback to DefaultThreshold,
 * SaveToRegistry writes it, and each then defers to the base method.
 */
using System;

namespace Matrox.PowerDesk.Hooks 
{
	/// <summary>
	/// SnapToWindow class.
	/// Defines the behavior for the SnapToWindow feature.
    /// </summary>
    public class SnapToWindow : BasicHookFeature
	{
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string SnapToWindowString = "SnapToWindow";

        /// <summary>
        /// Threshold in pixel for window snapping.
        /// </summary>
        public int Threshold {get{return mThreshold;} set{mThreshold = value;}}

		public SnapToWindow(HookMgr hookManager) : base(hookManager, SnapToWindowString)
		{
		}

        /// <summary>
        /// Update member data from the registry.
        /// </summary>
        public override void Update()
        {
            // Get values from registry
            try
            {
                // No range check is made, so any stored integer, even 0 or a negative one, becomes
                // the threshold; a value that is not an integer makes the cast throw, and the
                // catch uses 15.
                mThreshold = (int)GetKeyValue(ThresholdString, DefaultThreshold);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mThreshold = DefaultThreshold; //default value
            }

            // Proceed with base update
            base.Update();
        }
        
        /// <summary>
        /// Saves all feature parameters in the registry.
        /// </summary>
		public override void SaveToRegistry()
        {
            // Written under the same value name that Update reads, so stored data keeps being
            // found as long as ThresholdString is unchanged.
            SetKeyValue(ThresholdString, mThreshold);

            // Proceed with base method
            base.SaveToRegistry ();
        }


        ////========================================////
        /// Private data                              ///
        ////========================================////
        #region Private data
            /// <summary>
            /// Feature command
            /// </summary>
            protected const string ThresholdString = "Treshold";

            /// <summary>
            /// Default threshold value (for SnapToWindow)
            /// </summary>
            protected const int DefaultThreshold = 15;
            /// <summary>
            /// Starts at 15, the same value Update falls back to, so a feature that has not been
            /// updated already has the default.
            /// </summary>
            private int mThreshold = DefaultThreshold;
        #endregion
    }
}
