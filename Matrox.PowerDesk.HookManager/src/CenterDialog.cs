/*
 * Settings for centering dialog boxes: a policy that chooses where a dialog is centered, plus a
 * display id and an output index. Update reads all three from the feature's registry subkey before
 * calling the base to read Enabled. SaveToRegistry writes them back in the same way.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Security.Cryptography;

namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// Enable/Disable Center Dialog Boxes functionality.
	/// </summary>
	public class CenterDialog : BasicHookFeature
	{
		public enum CenterDialog_Policy {InWindow = 0, InMouseOutput, InParentOutput, InOutput};

		public const string CenterDialogString = "CenterDialog";

		private CenterDialog_Policy mDlgPolicy = CenterDialog_Policy.InWindow;
		private int mDisplay = 1;
		private int mOutput = 0;

		public CenterDialog(HookMgr hookManager):base(hookManager, CenterDialogString)
		{
		}

		#region Properties
		/// <summary>
		/// 0 : Center the Dialog Box into Parent Window (Normal operation)
		/// 1 : Center the Dialog Box into Current Mouse Ouput
		/// 2 : Center the Dialog Box into Parent Output
		/// 3 : Center the Dialog Box into by choosing Desktop and Output Index (i.e. 1,0)
		/// </summary>
		public CenterDialog_Policy Policy
		{
			get { return mDlgPolicy; }
			set { mDlgPolicy = value;}
		}

		/// <summary>
		/// Windows Display Id.
		/// </summary>
		public int Display
		{
			set { mDisplay = value; }
			get { return mDisplay;  }
		}

		/// <summary>
		/// Output relative to desktop.
		/// </summary>
		public int Output
		{
			set { mOutput = value; }
			get { return mOutput;  }
		}
		#endregion Properties

		public override void Update()
		{
			try
			{
				// A missing value gives display 1; a value that is not a DWORD is logged and also
				// falls back to 1.
				mDisplay   = (int) GetKeyValue(DisplayString, 1);
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				mDisplay   = 1;
			}

			try
			{
				mOutput = (int) GetKeyValue(OutputString, 0);
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				mOutput = 0;
			}

			try
			{
				// A missing value yields InMouseOutput (1), while a value that cannot be unboxed
				// as int falls back to InWindow; any stored integer, even outside 0 to 3, is kept
				// as it is.
				mDlgPolicy = (CenterDialog_Policy) GetKeyValue(PolicyString, (int)CenterDialog_Policy.InMouseOutput);
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				mDlgPolicy = CenterDialog_Policy.InWindow;
			}

			base.Update();
		}

		public override void SaveToRegistry()
		{
			SetKeyValue(DisplayString, mDisplay);
			SetKeyValue(OutputString, mOutput);
			// The enum is written as its int so that Update's unboxing cast can read it back.
			SetKeyValue(PolicyString, (int) mDlgPolicy);

			base.SaveToRegistry();
		}
	}
}
