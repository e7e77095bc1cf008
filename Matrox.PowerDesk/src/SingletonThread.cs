/*
 * Lets callers run delegates on the thread that called Initialize. Initialize creates a Control
 * with a handle on that thread and registers it with Singleton under a fixed name. Invoke marshals
 * the callback through Control.Invoke, and fetches the registered control from Singleton when
 * Initialize was never called here.
 */
namespace Matrox.PowerDesk
{
  using System;
  using System.Windows.Forms;

  using StaticManagers = Matrox.PowerDesk.StaticManagers;

  public sealed class SingletonThread
  {
    #region Private Members
    static Control sControl;
    #endregion

    #region Constructor
    internal SingletonThread() { }
    #endregion

    #region Static Methods
    public static void Initialize()
    {
      if (sControl == null)
      {
        sControl = new Control();
        sControl.CreateControl();

        Singleton.GetInstance(
          "PowerDesk.SingletonThread.Control",
          new SingletonCreator(CreateControl),
          new object[1]);
      }
    }
    #endregion

    #region Public Methods
    public static System.MarshalByRefObject CreateControl(object[] args)
    {
      return sControl;
    }

    public static object Invoke(Delegate callback, object[] args)
    {
      if (sControl == null)
      {
        sControl = (Control)Singleton.GetInstance("PowerDesk.SingletonThread.Control", null, null);
      }

      return sControl.Invoke(callback, args);
    }
    #endregion
  }
}
