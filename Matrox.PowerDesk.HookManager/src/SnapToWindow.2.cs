using System;

using Matrox.PowerDesk.Hooks.Messages;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks {
	/// <summary>
	/// Adds a snap threshold on top of the base Enabled setting.
	/// </summary>
	public class SnapToWindow : BasicHookFeature {
		public const string SnapToWindowString = "SnapToWindow";
		/// <summary>
		/// Stored under the value name "Treshold"; renaming this constant would lose existing saved
		/// thresholds.
		/// </summary>
		protected const string ThresholdString = "Treshold";
		protected const int DefaultThreshold = 15;

		int mThreshold = DefaultThreshold;
		public SnapToWindow(HookMgr hookManager) : base(hookManager, "SnapToWindow") {}

		/// <summary>
		/// Provides access to the snap threshold value.
		/// </summary>
		public int Threshold {
			get { return mThreshold; }
			set { mThreshold = value; }
		}

		/// <summary>
		/// Reads the Snap To Window hook's persisted settings from the registry.
		/// </summary>
		public override void Update() {
			try {
				// The threshold is not range-checked; a missing value or one that is not an int
				// gives 15.
				mThreshold = (int)GetKeyValue(ThresholdString, DefaultThreshold);
			} catch (Exception ex) {
				Log.WriteException(ex);
				mThreshold = DefaultThreshold;
			}
			base.Update();
		}

		/// <summary>
		/// Writes the Snap To Window hook's persisted settings to the registry.
		/// </summary>
		public override void SaveToRegistry() {
			SetKeyValue(ThresholdString, mThreshold);
			base.SaveToRegistry();
		}
	}
}
