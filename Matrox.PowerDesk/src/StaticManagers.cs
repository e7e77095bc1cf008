/*
 * Holds one shared ResourceManager for the localized strings embedded in the executing assembly.
 */
using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk
{
	internal class StaticManagers
	{
	public StaticManagers() {
		}

	public static ResourceManager
			StringManager	= new ResourceManager(	"Matrox.PowerDesk.Strings", 
													Assembly.GetExecutingAssembly() );
	}
}
