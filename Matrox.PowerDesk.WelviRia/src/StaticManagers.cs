/*
 * Shares one resource manager that the plug-in, hotkey items and messages use for localized
 * strings.
 */
using System.Reflection;
using System.Resources;

namespace Matrox.PowerDesk.WelviRia
{
	class StaticManagers
	{
		static internal ResourceManager StringManager = new ResourceManager( "Matrox.PowerDesk.WelviRia.Strings", Assembly.GetExecutingAssembly() );
	}
}
