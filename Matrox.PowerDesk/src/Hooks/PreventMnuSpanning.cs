/*
 * Hook feature registered with the hook manager under the name "PreventMenuSpanning". Its
 * behaviour all comes from BasicHookFeature; the constructor only supplies that name.
 */
namespace Matrox.PowerDesk.Hooks
{
  using System.Windows.Forms;

  using Matrox.PowerDesk;
  using Matrox.PowerDesk.Win32Wrapper;
  using Matrox.PowerDesk.Devices;
  using Matrox.PowerDesk.Escapes;

  using Win32Hook     = Matrox.PowerDesk.Hooks.Win32Hook;
  using Win32Message  = Matrox.PowerDesk.Win32Wrapper.Win32Message;
  using Win32Display  = Matrox.PowerDesk.Win32Wrapper.Win32Display;

  public class PreventMnuSpanning : BasicHookFeature
  {
    public PreventMnuSpanning(HookMgr hookManager) : base(hookManager, PreventMenuSpanningString)
    {
    }

    public const string PreventMenuSpanningString = "PreventMenuSpanning";
  }
}
