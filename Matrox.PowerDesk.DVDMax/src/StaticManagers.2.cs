using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk.DVDMax
{
	/// <summary>
	/// This holds one shared ResourceManager that all hotkey classes use for localized strings.
	/// </summary>
	internal class StaticManagers
	{
		// Various managers used by class and their inheritants
		public static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.DVDMax.Strings", Assembly.GetExecutingAssembly());
	}
}
