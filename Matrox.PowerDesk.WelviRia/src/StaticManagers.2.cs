using System.Reflection;
using System.Resources;

namespace Matrox.PowerDesk.WelviRia
{
	/// <summary>
	/// Holds the resource manager shared by this assembly for localized strings.
	/// </summary>
	internal class StaticManagers
	{
		/// <summary>
		/// The resource manager used to retrieve strings for internationalization.
		/// </summary>		
		internal static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.WelviRia.Strings", Assembly.GetExecutingAssembly());
	}
}
