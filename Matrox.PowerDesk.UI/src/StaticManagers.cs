/*
 * Holds one shared ResourceManager that reads the UI's localized strings from the Strings
 * resources embedded in this assembly.
 */
using System.Reflection;
using System.Resources;

namespace Matrox.PowerDesk.UI
{
    internal class StaticManagers
    {
        public static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.UI.Strings", Assembly.GetExecutingAssembly());
    }
}
