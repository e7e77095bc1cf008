/*
 * Hook feature named "SnapToWindow" that adds an integer snapping threshold to BasicHookFeature.
 * The threshold is loaded and saved under the "Treshold" key, with a default of 15.
 */
namespace Matrox.PowerDesk.Hooks
{
  using System;
  using System.Windows.Forms;

  using Matrox.PowerDesk;
  using Matrox.PowerDesk.Win32Wrapper;

  using Win32Hook     = Matrox.PowerDesk.Hooks.Win32Hook;
  using Win32Message  = Matrox.PowerDesk.Win32Wrapper.Win32Message;
  using Win32Display  = Matrox.PowerDesk.Win32Wrapper.Win32Display;

  public class SnapToWindow : BasicHookFeature
  {
    public const string SnapToWindowString = "SnapToWindow";
    protected const string ThresholdString = "Treshold";
    protected const int DefaultThreshold = 15;

    public SnapToWindow(HookMgr hookManager) : base(hookManager, SnapToWindowString) 
    {
    }

    public int Threshold
    {
      get { return mThreshold; }
      // A new value is kept only in memory until SaveToRegistry writes it.
      set { mThreshold = value; }
    }

    /// <summary>
    /// Any exception while reading or casting the stored value is logged, and the threshold falls
    /// back to 15 before the base update runs.
    /// </summary>
    public override void Update()
    {
      try
      {
        mThreshold = (int) GetKeyValue(ThresholdString, DefaultThreshold);
      }
      catch (System.Exception e)
      {
        Log.WriteException(e);
        mThreshold = DefaultThreshold;
      }

      base.Update();
    }

    public override void SaveToRegistry()
    {
      SetKeyValue(ThresholdString, mThreshold);
      base.SaveToRegistry ();
    }

    private int mThreshold = DefaultThreshold;
  }
}
