#region Using directives
using System;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Microsoft.Win32;
#endregion

namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// Hook feature configuring where dialogs are centered on the desktop.
	/// </summary>
	public class CenterDialog: BasicHookFeature
	{
		/// <summary>
		/// The constant string identifying this key.
		/// </summary>
		public const string CenterDialogString = "CenterDialog";

        /// <summary>
        /// The field starts at InWindow, but Update falls back to InMouseOutput when the key is
        /// missing. The two defaults differ.
        /// </summary>
        private CenterDialog_Policy mDlgPolicy = CenterDialog_Policy.InWindow;
		private int mOutput = 0;
		private int mDisplay = 1;
		/// <summary>
		/// The constructor of the CenterDialog class
		/// </summary>
		public CenterDialog( HookMgr hookManager ) : base( hookManager , CenterDialogString) { }

		/// <summary>
		/// Option to define how the dialog will be centered
		/// </summary>
        public CenterDialog_Policy Policy
		{
		    get { return mDlgPolicy; }
		    set { mDlgPolicy = value; }
		}

		/// <summary>
		/// Gets or sets the Display.
		/// </summary>
		/// <value>The Display.</value>
		public int Display
		{
			get
			{
				return mDisplay;
			}
			set
			{
				mDisplay = value;
			}
		}

        /// <summary>
        /// Gets or sets the Output.
        /// </summary>
        /// <value>The Output.</value>
        public int Output
        {
            get
            {
                return mOutput;
            }
            set
            {
                mOutput = value;
            }
        }
        /// <summary>
        /// Updates the members of this class with the registry
        /// </summary>
        public override void Update() 
        {
            try
            {
                // The cast requires the stored value to be an int. Any other registry type throws
                // and resets the field to the default 1.
                mDisplay = (int) GetKeyValue( DisplayString, 1);
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                mDisplay = 1;
            }

            try
            {
                mOutput = (int) GetKeyValue( OutputString, 0);
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                mOutput = 0;
            }

            try
            {
                // An integer stored outside the enum range is not rejected; the cast keeps the
                // undefined value.
                mDlgPolicy = (CenterDialog_Policy)GetKeyValue(PolicyString, (int)CenterDialog_Policy.InMouseOutput);
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                mDlgPolicy = CenterDialog_Policy.InWindow;
            }

            // Local fields are read before the base class update runs.
            base.Update();
        }

        /// <summary>
        /// Saves the current configuration to the registry
        /// </summary>
        public override void SaveToRegistry() 
        {
            SetKeyValue( DisplayString , mDisplay );
            SetKeyValue( OutputString , mOutput );
            SetKeyValue( PolicyString, (int)mDlgPolicy );
            base.SaveToRegistry();
        }

        /// <summary>
        /// Values are saved to the registry as integers, so reordering these members changes the
        /// meaning of settings that are already stored.
        /// </summary>
        public enum CenterDialog_Policy
        {
            InWindow = 0,
            InMouseOutput,
            InParentOutput,
            InOutput
        }
	}
}
