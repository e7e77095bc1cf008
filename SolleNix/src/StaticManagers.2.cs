using System.Resources;
using System.Reflection;

namespace SolleNix
{
   public class StaticManagers
   {
      public StaticManagers()
      {
      }

      /// <summary>
      /// Shared lookup of the SolleNix.Strings resources in this assembly.
      /// </summary>
      public static ResourceManager StringManager = new ResourceManager("SolleNix.Strings",Assembly.GetExecutingAssembly());
   }
}
