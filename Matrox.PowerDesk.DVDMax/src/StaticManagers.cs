/*
 * Loads the plug-in's localized strings once, from the Strings resource embedded in this assembly.
 */
using System.Reflection;
using System.Resources;

namespace Matrox.PowerDesk.DVDMax
{
  internal class StaticManagers
  {
    public static ResourceManager StringManager;
    
    static StaticManagers()
    {
      StringManager = new ResourceManager( "Matrox.PowerDesk.DVDMax.Strings", Assembly.GetExecutingAssembly() );
    }
  }
}
