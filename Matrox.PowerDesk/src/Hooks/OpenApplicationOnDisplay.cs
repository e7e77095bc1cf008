/*
 * A hook feature that holds a display number and an output index, loaded from and saved to its key
 * values through BasicHookFeature helpers. Update reads both, falling back to 1 and 0 when a read
 * throws, and SaveToRegistry writes both before the base save.
 */
namespace Matrox.PowerDesk.Hooks {
    using System;
    using System.Windows.Forms;
    public class OpenApplicationOnDisplay: BasicHookFeature {
        public const String OpenApplicationOnDisplayString="OpenApplicationOnDisplay";
        int mDisplay=1;
        int mOutput;

		public OpenApplicationOnDisplay (HookMgr hookManager) : base(hookManager, OpenApplicationOnDisplayString) {
		}

        public int Display { 
            get { return mDisplay; }
            set { mDisplay = value; }
        }

        public int Output { 
            get { return mOutput; }
            set { mOutput = value; }
        }

        public override void Update() {
          try {
            // A missing or non-int value makes the cast throw; it is logged and the display falls
            // back to 1.
            this.mDisplay = (int)GetKeyValue(DisplayString, 1);
          }
          catch (Exception ex) {
            Log.WriteException(ex);
            this.mDisplay = 1;
          }

          try {
            this.mOutput  = (int)GetKeyValue(OutputString, 0);
          }
          catch (Exception ex) {
            Log.WriteException(ex);
            this.mOutput = 0;
          }

          // The base update runs after both fields are loaded.
          base.Update();
        }

	    public override void SaveToRegistry() {
	      SetKeyValue(DisplayString, mDisplay);
	      SetKeyValue(OutputString, mOutput);
	    
	      base.SaveToRegistry();
	    }
    }
}
