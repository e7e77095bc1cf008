/*
 * Holds the maximize-spanning settings: the policy that chooses where a window is maximized, a
 * default display and output, and whether the Shift and Control keys are processed. Update reloads
 * each value through the base class's GetKeyValue, falls back to a default on any error, and then
 * calls the base Update. SaveToRegistry writes the values back and then calls the base save. The
 * field initializers, the GetKeyValue defaults and the catch fallbacks all hold the same defaults,
 * so the state is the same before a load and after a load with nothing stored.
 */
using System;

namespace Matrox.PowerDesk.Hooks 
{
	/// <summary>
	/// MaxView class.
	/// Defines the behavior for the MaximizedWindowSpanning feature.
    /// </summary>
    public class MaxView : BasicHookFeature
	{
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string MaxViewString = "MaxView";

        /// <summary>
        /// Where a window is maximized.
        /// </summary>
        public enum MaxViewPolicy
        {
            /// <summary>
            /// Stored as integers under PolicyString, so these numbers must stay fixed.
            /// </summary>
            InDisplay = 0,
            InOutput = 1,
            InParentOutput = 2
        }
        
        /// <summary>
        /// Possible maximization policy.
        /// </summary>
        public MaxViewPolicy Policy {get{return mPolicy;} set{mPolicy = value;}}

        /// <summary>
        /// The display to use by default (as defined by the registry). 
        /// Ex: value = 2 for display #2.
        /// </summary>
        public int Display {get{return mDisplay;} set{mDisplay = value;}}

        /// <summary>
        /// The output to use by default (as defined by the registry by logical output ID number -- 0,1,2,3...). 
        /// Ex: value = 1 for second output
        /// </summary>
        public int Output {get{return mOutput;} set{mOutput = value;}}

        /// <summary>
        /// Gets or sets whether or not the feature shall intercept the SHIFT function.
        /// </summary>
        public bool ProcessShift {get{return mProcessShift;} set{mProcessShift = value;}}

        /// <summary>
        /// Gets or sets whether or not the feature shall intercept the CONTROL function.
        /// </summary>
        public bool ProcessControl {get{return mProcessControl;} set{mProcessControl = value;}}


		public MaxView(HookMgr hookManager) : base(hookManager, MaxViewString)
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
                // Any non-zero stored number means true, so a stored 2 reads as true and is
                // written back as 1; each value has its own try, so one bad entry does not stop
                // the others from loading.
                mProcessControl = 0 != (int)GetKeyValue(ProcessControlString, 0);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mProcessControl = false; //default value
            }

            try
            {
                // The default of 1 turns Shift processing on when nothing is stored, matching the
                // field initializer.
                mProcessShift = 0 != (int)GetKeyValue(ProcessShiftString, 1);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mProcessShift = true; //default value
            }

            try
            {
                // The unboxing cast throws for a stored value that is not an integer, and the
                // catch then restores display 1.
                mDisplay = (int)GetKeyValue(DisplayString, 1);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mDisplay = 1; //default value
            }

            try
            {
                mOutput = (int)GetKeyValue(OutputString, 0);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mOutput = 0; //default value
            }

            try
            {
                // The default is passed as an int to match stored integers; the cast accepts any
                // integer, so a stored 5 is kept as MaxViewPolicy value 5 rather than replaced by
                // the default.
                mPolicy = (MaxViewPolicy)GetKeyValue(PolicyString, (int)MaxViewPolicy.InParentOutput);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                mPolicy = MaxViewPolicy.InParentOutput; // Default value
            }

            // Proceed with base update
            base.Update();
        }
        
        /// <summary>
        /// Saves all feature parameters in the registry.
        /// </summary>
		public override void SaveToRegistry()
        {
            // Booleans become 1 or 0, the form that Update turns back with 0 != value.
            int shiftKey = mProcessShift ? 1 : 0;
            int controlKey = mProcessControl ? 1 : 0;
            SetKeyValue(OutputString, mOutput);
            SetKeyValue(DisplayString, mDisplay);
            // The policy is saved as its number so that Update can cast it back.
            SetKeyValue(PolicyString, (int)mPolicy);
            SetKeyValue(ProcessShiftString, shiftKey);
            SetKeyValue(ProcessControlString, controlKey);

            // Proceed with base method
            base.SaveToRegistry ();
        }


        ////========================================////
        /// Private data                              ///
        ////========================================////
        #region Private data
            /// <summary>
            /// Default policy value (for MaxView )
            /// </summary>
            private MaxViewPolicy mPolicy = MaxViewPolicy.InParentOutput;

            /// <summary>
            /// Default display value (for MaxView )
            /// </summary>
            private int mDisplay = 1;

            /// <summary>
            /// Default output value (for MaxView )
            /// </summary>
            private int mOutput = 0;

            /// <summary>
            /// Feature command
            /// </summary>
            protected const string ProcessControlString = "ProcessControl";
            /// <summary>
            /// Value names for the two key options; changing them would stop existing stored values
            /// from being found.
            /// </summary>
            protected const string ProcessShiftString = "ProcessShift";

            /// <summary>
            /// Shift key intercepted and control key not intercepted by default in the maximization feature
            /// </summary>
            private bool mProcessShift = true;
            private bool mProcessControl = false;
        #endregion
    }
}
