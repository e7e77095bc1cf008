/*
 * Exposes one shared resource manager that reads the wizard's localized strings from this
 * assembly.
 */
using System.Resources;
using System.Reflection;


namespace Matrox.PowerDesk.SetupWizard {
  internal class StaticManagers {
    public static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.SetupWizard.Strings", Assembly.GetExecutingAssembly());
  }
}
