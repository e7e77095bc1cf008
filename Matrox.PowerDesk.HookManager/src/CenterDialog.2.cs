using System;
using Matrox.PowerDesk.Hooks.Messages;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	/// // The centerdialog hook is an encapsulation of the PowerDesk CenterDialog features. The registry
	/// // strings it uses are kept externally (shared by all HookFeatures).
	/// </summary>
	public class CenterDialog : BasicHookFeature {
		public const string CenterDialogString = "CenterDialog";

		CenterDialog_Policy mDlgPolicy;
		public enum CenterDialog_Policy {
			InWindow		= 0,
			InMouseOutput	= 1,
			InParentOutput	= 2,
			InOutput		= 3
		}

		int mOutput;
		int mDisplay = 1;
		/// <summary>
		/// Display defaults to 1, Output to 0, and Policy to InMouseOutput when unset.
		/// </summary>
		public CenterDialog(HookMgr hookManager) : base(hookManager, "CenterDialog") {}

		/// <summary>
		/// Provides access to the saved Policy (In Window, In Mouse Output, etc...) setting.
		/// </summary>
		public CenterDialog_Policy Policy {
			get { return mDlgPolicy; }
			set { mDlgPolicy = value; }
		}
		
		public int Display {
			get { return mDisplay; }
			set { mDisplay = value; }
		}

		public int Output {
			get { return mOutput; }
			set { mOutput = value; }
		}

		/// <summary>
		/// Reads the CenterDialog hook's persisted settings from the registry.
		/// </summary>
		public override void Update() {
			try {
				mDisplay = (int)GetKeyValue(DisplayString, 1);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mDisplay = 1;
			}
			try {
				mOutput = (int)GetKeyValue(OutputString, 0);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mOutput = 0;
			}
			try {
				// The cast accepts any stored int, even one outside the enum. A missing value
				// gives InMouseOutput, but a stored value of the wrong type gives InWindow, so the
				// two defaults differ.
				mDlgPolicy = (CenterDialog_Policy)GetKeyValue(PolicyString, (int)CenterDialog_Policy.InMouseOutput);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mDlgPolicy = CenterDialog_Policy.InWindow;
			}
			base.Update();
		}

		/// <summary>
		/// Writes the CenterDialog hook's persisted settings to the registry.
		/// </summary>
		public override void SaveToRegistry() {
			SetKeyValue(DisplayString, mDisplay);
			SetKeyValue(OutputString, mOutput);
			SetKeyValue(PolicyString, (int)mDlgPolicy);
			base.SaveToRegistry();
		}
    }
}
