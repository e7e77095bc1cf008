using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk.TheatreVue
{
    /// <summary>
    /// Static containers for the different managers.
    /// </summary>
	internal class StaticManagers
	{
		public StaticManagers()
		{
		}

        /// <summary>
        /// Created once for the type; every hotkey string comes from this resource set in the
        /// executing assembly.
        /// </summary>
        internal static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.TheatreVue.Strings", Assembly.GetExecutingAssembly());  
		
	}
}
