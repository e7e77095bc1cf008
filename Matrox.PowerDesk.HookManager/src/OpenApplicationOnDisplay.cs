/*
 * Keeps the default display and output used when opening applications. Update loads them through
 * the base class and SaveToRegistry writes them back, each followed by the base method. Display
 * defaults to 1 and Output to 0 in the field initializers, the GetKeyValue defaults and the catch
 * fallbacks alike.
 */
using System;

namespace Matrox.PowerDesk.Hooks 
{
	/// <summary>
	/// OpenApplicationOnDisplay class.
	/// Defines the behavior for the OpenApplicationOnDisplay feature.
    /// </summary>
    public class OpenApplicationOnDisplay : BasicHookFeature
	{
        /// <summary>
        /// The name of the feature (for registry purposes).
        /// </summary>
        public const string OpenApplicationOnDisplayString = "OpenApplicationOnDisplay";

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

		public OpenApplicationOnDisplay(HookMgr hookManager) : base(hookManager, OpenApplicationOnDisplayString)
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
                // The unboxing cast throws for a stored value that is not an integer; the catch
                // logs it and restores the default, and Output is still read because it has its
                // own try.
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

            // Proceed with base update
            base.Update();
        }
        
        /// <summary>
        /// Saves all feature parameters in the registry.
        /// </summary>
		public override void SaveToRegistry()
        {
            // Written as plain integers, the form Update reads, so a save followed by an update
            // returns the same numbers.
            SetKeyValue(DisplayString, mDisplay);
            SetKeyValue(OutputString, mOutput);

            // Proceed with base method
            base.SaveToRegistry ();
        }

        #region Private data
            /// <summary>
            /// Default display value
            /// </summary>
            private int mDisplay = 1;

            /// <summary>
            /// Default output value
            /// </summary>
            private int mOutput = 0;
        #endregion
    }
}
