/*
 * Holds one shared ResourceManager for the assembly's Strings resources, from which every caption,
 * name and message text here is looked up.
 */
using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk.PixelTouch
{
    internal class StaticManagers
    {
        #region Public Fields

        public static ResourceManager StringManager =
            new ResourceManager(
            "Matrox.PowerDesk.PixelTouch.Strings", 
            Assembly.GetExecutingAssembly());

        #endregion
    }
}
