/*
 * Holds one shared resource manager for the Strings resources of this assembly.
 */
using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk.SetupWizard
{
    class StaticManagers
    {
        public static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.SetupWizard.Strings",
                Assembly.GetExecutingAssembly());
    }
}
